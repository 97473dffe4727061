using System;
using System.Linq;
using NHibernate.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines repository for medical card data management.
    /// </summary>
    public class MedicalCardRepository : Repository<MedicalCard>, IMedicalCardRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>MedicalCardRepository</code>.
        /// </summary>
        public MedicalCardRepository()
            : base("MedicalCard", "Title")
        {
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(MedicalCard item)
        {
            // A medical card counts as referenced when any patient holds it.
            return (from p in Session.Linq<Patient>() where p.MedicalCards.Contains(item) select p).Count() > 0;
        }
    }
}
