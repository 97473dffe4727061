/*
 * Repository for Relation entities whose IsReferenced always returns false, so no relation is
 * reported as referenced.
 */
using NHibernate.Criterion;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    public class RelationRepository : Repository<Relation>, IRelationRepository
    {
        public RelationRepository() : base("Relation", "Patient") { }

        public override bool IsReferenced(Relation item)
        {
            return false;
        }
    }
}
