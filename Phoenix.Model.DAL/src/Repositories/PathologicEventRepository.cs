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
    /// Manages the repository.
    /// </summary>
    public class PathologicEventRepository : Repository<PathologicEvent>, IPathologicEventRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PathologicEventRepository"/> class.
        /// </summary>
        public PathologicEventRepository()
            : base("PathologicEvent", "StartDate")
        {
        }

        /// <summary>
        /// Find pathologies by specific type.
        /// </summary>
        /// <param name="type">The pathology type.</param>
        /// <returns>List of pathologies with specific type.</returns>
        public IList<Pathology> FindByType(PathologyType type)
        {
            // A null type is rejected before querying. This lookup returns pathologies of the
            // type, not pathologic events.
            Assert.IsNotNull(type, "The type shouldn't be null for the pathology search on type.");

            // Matches by the type entity, so a pathology with no type never matches.
            return (from pathology in Session.Linq<Pathology>()
                    where pathology.Type == type
                    select pathology).ToList();
        }

        /// <summary>
        /// Determines whether the specified item is referenced by any object or not.
        /// For a pathologic event, one must go through the patients to check if the event is referenced in theirs.
        /// </summary>
        /// <param name="item">The entity.</param>
        /// <returns>True if the item is referenced.</returns>
        public override bool IsReferenced(PathologicEvent item)
        {
            // Referenced when any patient's pathology collection contains this event.
            return (from p in Session.Linq<Patient>()
                    where p.Pathologies.Contains(item)
                    select p).Count() > 0;
        }
    }
}
