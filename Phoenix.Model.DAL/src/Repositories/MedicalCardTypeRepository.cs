namespace Phoenix.Model.Dal.Repositories
{
    using System.Linq;

    using NHibernate.Linq;

    using Phoenix.Model.Bll.Domain;
    using Phoenix.Model.Bll.Interface;

    /// <summary>
    /// Manages repository.
    /// </summary>
    public class MedicalCardTypeRepository : Repository<MedicalCardType>, IMedicalCardTypeRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MedicalCardTypeRepository"/> class.
        /// </summary>
        public MedicalCardTypeRepository()
            : base("MedicalCardType", "Title")
        {
        }

        /// <summary>
        /// Determines whether the specified item is referenced.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>true, if the item is referenced.</returns>
        public override bool IsReferenced(MedicalCardType item)
        {
            // Counts every medical card across all patients whose type is this item, so a card
            // type in use by any patient's card blocks deletion.
            return (from p in Session.Linq<Patient>()
                    from c in p.MedicalCards
                    where c.Type == item
                    select c).Count() > 0;
        }
    }
}
