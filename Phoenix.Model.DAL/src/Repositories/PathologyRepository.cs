namespace Phoenix.Model.Dal.Repositories
{
    using System.Collections.Generic;
    using System.Linq;

    using NHibernate;
    using NHibernate.Linq;
    using Phoenix.Contracts;
    using Phoenix.Model.Bll.Domain;
    using Phoenix.Model.Bll.Interface;

    /// <summary>
    /// Manages repository.
    /// </summary>
    public class PathologyRepository : Repository<Pathology>, IPathologyRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PathologyRepository"/> class.
        /// </summary>
        public PathologyRepository()
            : base("Pathology", "Title")
        {
        }

        /// <summary>
        /// Determines whether the specified item is referenced.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is referenced.</returns>
        public override bool IsReferenced(Pathology item)
        {
            // Looks through every patient's pathologic events for one that points at this
            // pathology. Pathologies that no patient event uses can be deleted.
            return (from p in Session.Linq<Patient>()
                    from pe in p.Pathologies
                    where pe.Pathology == item
                    select pe).Count() > 0;
        }

        /// <summary>
        /// Search for pathology.
        /// </summary>
        /// <param name="pathologyType">Needed pathology type.</param>
        /// <returns>List of pathology.</returns>
        public IList<Pathology> Search(PathologyType pathologyType)
        {
            // A null type is rejected before the emptiness check, which would otherwise
            // dereference it.
            Assert.IsNotNull(pathologyType, "pathologyType");

            // An empty type returns an empty new list without querying the database.
            if (pathologyType.IsEmpty)
            {
                return new List<Pathology>();
            }

            // Matches pathologies whose type is exactly this type.
            return (from p in Session.Linq<Pathology>()
                    where p.Type == pathologyType
                    select p).ToList();
        }
    }
}
