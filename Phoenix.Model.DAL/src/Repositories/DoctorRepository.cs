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
    /// Defines repository operations for doctor data management.
    /// </summary>
    public class DoctorRepository : Repository<Doctor>, IDoctorRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>DoctorRepository</code>.
        /// </summary>
        public DoctorRepository()
            : base("Doctor", "LastName")
        {
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(Doctor item)
        {
            // A doctor counts as referenced when any patient lists it among its doctors.
            return (from p in Session.Linq<Patient>() where p.Doctors.Contains(item) select p).Count() > 0;
        }

        /// <summary>
        /// Searches for doctors that fits the given criterions.
        /// </summary>
        /// <param name="criterion">The criterions of the search.</param>
        /// <returns>A list of doctors that correspond to the searched criterions.</returns>
        [Obsolete("Replace this method by a new one more staight forward")]
        public IList<Doctor> Search(Doctor criterion)
        {
            //Patient to the special case where the last(family) name is an aserisk.
            if (criterion.LastName == "*")
                return GetAllRows(OrderBy.ASC); 
            // An asterisk as last name returns every doctor sorted by last name instead of
            // filtering.
            return RegularSearch(criterion);
        }

        /// <summary>
        /// Performs the search of doctors given the search criterions.
        /// </summary>
        /// <param name="criterion">The criterions of the search.</param>
        /// <returns>A list of doctors that correspond to the searched criterions.</returns>
        private IList<Doctor> RegularSearch(Doctor criterion)
        {
            Assert.IsNotNull(criterion, "criterion"); //Asserts that the criterion  is valid 

            var queryString = "FROM Doctor p WHERE p.LastName LIKE :LastName AND p.FirstName LIKE :FirstName";
            // Null or empty names become empty strings, so with the trailing "%" they match any
            // value.
            var firstName = !string.IsNullOrEmpty(criterion.FirstName) ? criterion.FirstName : string.Empty;
            var lastName = !string.IsNullOrEmpty(criterion.LastName) ? criterion.LastName : string.Empty;
            // The speciality filter is applied only when one is given and not empty.
            if (criterion.Specialisation != null && !criterion.Specialisation.IsEmpty) //If no doctor type specified...
            {
                queryString += " AND p.Specialisation = :DoctorType" ; //...don't add this criterion in the query
            }
            queryString += " ORDER BY p.LastName";
            var query = Session.CreateQuery(queryString); //Create the search query
            query.SetParameter("FirstName", firstName + "%"); //Set the parameter of the query.
            // Only the last name is upper-cased, which assumes last names are stored in upper
            // case; the first name is matched as typed. Both are prefix matches, e.g. "du" matches
            // "DUPONT".
            query.SetParameter("LastName", lastName.ToUpper() + "%"); //Set the parameter of the query.
            if (criterion.Specialisation != null && !criterion.Specialisation.IsEmpty)//If no doctor type specified...
            {
                query.SetParameter("DoctorType", criterion.Specialisation);//...don't add this parameter in the query
            }
            return query.List<Doctor>(); //Execute the query
        }
    }
}
