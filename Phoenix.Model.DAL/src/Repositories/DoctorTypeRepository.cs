using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Phoenix.Contracts;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines the repository operations for doctors type data management.
    /// </summary>
    public class DoctorTypeRepository : Repository<DoctorType>, IDoctorTypeRepository
    {
        /// <summary>
        /// Initialized an instance of type <code>DoctorTypeRepository</code>.
        /// </summary>
        public DoctorTypeRepository()
            : base("DoctorType", "Title")
        { }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(DoctorType item)
        {
            // A speciality counts as referenced when at least one doctor has it.
            return (from doctor in Session.Linq<Doctor>() where doctor.Specialisation == item select doctor).Count() > 0;
        }

        /// <summary>
        /// Searches for doctor types that fits the given criterion.
        /// </summary>
        /// <param name="criterion">The criteria for searching.</param>
        /// <returns>A list of doctor that fits the criterion.</returns>
        public IList<DoctorType> Search(DoctorType criterion)
        {
            // Null is rejected; otherwise the result is matched by equality with the criterion, so
            // it holds that entity at most.
            Assert.IsTrue(criterion != null, "The criterion of the search can't be null!");
            return Session.Linq<DoctorType>().Where(d => d == criterion).ToList();
        }
    }
}
