/*
 * Persists and queries Patient entities through the base repository's NHibernate session. Create
 * first saves each doctor, and Update saves each doctor and medical card, in that session before
 * delegating to the base, so those associated objects are written along with the patient. Search
 * sends a last name of exactly "*" to a full ascending listing and anything else to an HQL query
 * built from whichever criterion fields are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Criterion;
using NHibernate.Linq;
using Phoenix.Contracts;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    public class PatientRepository : Repository<Patient>, IPatientRepository
    {
        public PatientRepository() : base("Patient","LastName")
        {
        }

        /// <summary>
        /// Only calls the patient's own clear methods; this method makes no session call.
        /// </summary>
        public void ClearFromRepository(Patient patient)
        {
            patient.ClearDoctors();
            patient.ClearFamily();
        }
        
        public override void Create(Patient item)
        {
            foreach (var doctor in item.Doctors)
            {
                // Save the doctors of a patient into the database!
                Session.SaveOrUpdate(doctor);            
            }

            base.Create(item);
        }

        /// <summary>
        /// Session.Load returns a proxy without querying, so an unknown id surfaces as an exception
        /// only when the proxy is first used.
        /// </summary>
        public Patient GetById(long id)
        {
            return Session.Load<Patient>(id);
        }

        /// <summary>
        /// Always false, so a patient is never reported as referenced.
        /// </summary>
        public override bool IsReferenced(Patient item)
        {
            return false;
        }

        [Obsolete("Replace this method by a new one more staight forward")]
        public IList<Patient> Search(Patient criterion)
        {
            if (criterion.LastName == "*")
            {
                return GetAllRows(OrderBy.ASC);
            }
            return RegularSearch(criterion);
        }

        private IList<Patient> RegularSearch(Patient criterion)
        {
            Assert.IsTrue(criterion != null, "The criterion of the search is null!");
            // Placeholders that are only bound when the matching criterion date is set.
            DateTime? dateOfBirth = new DateTime();
            DateTime? inscriptionDate = new DateTime();
            var hql = "FROM Patient p WHERE p.LastName LIKE :LastName AND p.FirstName LIKE :FirstName ";

            // A null or empty name becomes empty, so its pattern is just "%" and matches every
            // value.
            var firstName = !string.IsNullOrEmpty(criterion.FirstName) ? criterion.FirstName : string.Empty;
            var lastName = !string.IsNullOrEmpty(criterion.LastName) ? criterion.LastName : string.Empty;

            if (criterion.DateOfBirth > DateTime.MinValue)
            {
                dateOfBirth = criterion.DateOfBirth;
                hql += "AND p.DateOfBirth = :DateOfBirth ";
            }
            if (criterion.InscriptionDate > DateTime.MinValue)
            {
                inscriptionDate = criterion.InscriptionDate;
                hql += "AND p.InscriptionDate = :InscriptionDate";
            }
            // The leading space keeps ORDER BY apart from the inscription clause, which ends
            // without a space.
            hql += " ORDER BY p.LastName";

            var query = Session.CreateQuery(hql);
            query.SetParameter<string>("FirstName", firstName + "%");
            // The last name is upper-cased before the wildcard: "dum" becomes "DUM%". The first
            // name keeps its case.
            query.SetParameter<string>("LastName", lastName.ToUpper() + "%");
            if (criterion.DateOfBirth > DateTime.MinValue)
                query.SetParameter<DateTime?>("DateOfBirth", dateOfBirth);
            if (criterion.InscriptionDate != DateTime.MinValue)
                query.SetParameter<DateTime?>("InscriptionDate", inscriptionDate);

            return query.List<Patient>();
        }

        public override void Update(Patient item)
        {
            foreach (var doctor in item.Doctors)
            {
                Session.SaveOrUpdate(doctor);
            }

            foreach (var medicalCard in item.MedicalCards)
            {
                Session.SaveOrUpdate(medicalCard);
            }

            base.Update(item);
        }

        /// <summary>
        /// Returns the first patient whose first and last names equal fixed values, or null when
        /// none matches.
        /// </summary>
        public Patient GetDebugPatient()
        {            
            var criterion = new Patient { FirstName = "Marc-Olivier", LastName = "DUMONT" };
            
            return Session.Linq<Patient>().Where(patient => patient.FirstName == criterion.FirstName && patient.LastName == criterion.LastName).FirstOrDefault();
        }
    }
}   /* namespace Phoenix.Model.Dal.Repositories */
