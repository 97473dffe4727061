/*
 * Repository for RelationType entities that takes its behaviour from the generic Repository base,
 * handing the base constructor the strings "RelationType" and "Title".
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Dal.Repositories;

namespace Phoenix.Model.Bll.Interface
{
    public class FamilyLinkTypeRepository : Repository<RelationType>, IFamilyLinkTypeRepository
    {
        public FamilyLinkTypeRepository() : base("RelationType", "Title")
        {
        }

        public override IList<RelationType> Search(RelationType criterion)
        {
            throw new NotImplementedException("The search feature is not yet implemented!");
        }
    }
}
