namespace Phoenix.Model.Dal.Repositories
{
    using System.Linq;

    using NHibernate;
    using NHibernate.Linq;

    using Phoenix.Model.Bll.Domain;
    using Phoenix.Model.Bll.Interface;

    /// <summary>
    /// Manages repository.
    /// </summary>
    public class PathologyTypeRepository : Repository<PathologyType>, IPathologyTypeRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PathologyTypeRepository"/> class.
        /// </summary>
        public PathologyTypeRepository()
            : base("PathologyType", "Title")
        {
        }

        /// <summary>
        /// Determines whether the specified item is referenced.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is referenced.</returns>
        public override bool IsReferenced(PathologyType item)
        {
            // A type is in use while at least one pathology points to it, whether or not any
            // patient uses that pathology.
            return (from p in Session.Linq<Pathology>()
                    where p.Type == item
                    select p).Count() > 0;
        }
    }
}
