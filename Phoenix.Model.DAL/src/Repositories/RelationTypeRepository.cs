/*
 * Repository for RelationType entities that blocks removal checks only through patients' family
 * relations.
 */
using System;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using NHibernate.Linq;
using System.Linq;

namespace Phoenix.Model.Dal.Repositories
{
   public class RelationTypeRepository : Repository<RelationType>, IRelationTypeRepository
   {
         public RelationTypeRepository(): base("RelationType","Title")
         {}

         /// <summary>
         /// A type is referenced when at least one patient has a family-member relation whose Type
         /// is this item.
         /// </summary>
         public override bool IsReferenced(RelationType item)
         {
             return Session.Linq<Patient>()
                .Where(patient => patient.FamilyMembers.Any(relation => relation.Type == item))
                .Count() > 0;
         }
   }
}     /* Phoenix.Model.Dal.Repositories */
