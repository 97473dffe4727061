using System;
using System.Linq;
using NHibernate.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Repository for insurances, ordered by title when all rows are listed.
    /// </summary>
    public class InsuranceRepository : Repository<Insurance>, IInsuranceRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>InsuranceRepository</code> class.
        /// </summary>
         
        public InsuranceRepository()
            : base("Insurance", "Title")
        {
        }
        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(Insurance item)
        {
            // An insurance counts as referenced when any patient has it.
            return (from p in Session.Linq<Patient>() where p.Insurance == item select p).Count() > 0;
        }
    }
}
