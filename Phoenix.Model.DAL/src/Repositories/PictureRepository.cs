namespace Phoenix.Model.Dal.Repositories
{
    using NHibernate.Linq;

    using Phoenix.Model.Bll.Domain;
    using Phoenix.Model.Bll.Interface;

    /// <summary>
    /// Manages repository.
    /// </summary>
    public class PictureRepository : Repository<Picture>, IPictureRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PictureRepository"/> class.
        /// </summary>
        public PictureRepository()
            : base("Picture", "InsertDate")
        {
        }

        /// <summary>
        /// Get a picture by its Id.
        /// </summary>
        /// <param name="id">Id of the entity to return.</param>
        /// <returns>Instance of Picture with given Id.</returns>
        public Picture GetById(long id)
        {
            // Session.Get returns null when no picture has that id; the cast also yields null
            // rather than throwing.
            return Session.Get(typeof(Picture), id) as Picture;

        }

        /// <summary>
        /// Determines whether the specified item is referenced.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if the item is referenced.</returns>
        public override bool IsReferenced(Picture item)
        {
            // Every picture is reported as referenced, so any caller that checks this before
            // deleting will refuse to delete a picture.
            return true;
        }
    }
}
