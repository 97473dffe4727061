/*
 * Stores prescriptions, treats one as referenced when a patient holds it, and picks a patient's
 * prescriptions by creation date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Criterion;
using NHibernate.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    public class PrescriptionRepository : Repository<Prescription>, IPrescriptionRepository
    {
        public PrescriptionRepository() : base("Prescription", "CreationDate") { }

        /// <summary>
        /// True when any patient's Prescriptions collection contains the item.
        /// </summary>
        public override bool IsReferenced(Prescription item)
        {
            return Session.Linq<Patient>().Where(p => p.Prescriptions.Contains(item)).Count() > 0;
        }

        /// <summary>
        /// Filters the patient's collection in memory, not through a query. Both bounds are
        /// inclusive, so a prescription created exactly at end is kept, and results follow the
        /// collection's order.
        /// </summary>
        public List<Prescription> Search(Patient patient, DateTime start, DateTime end)
        {
            var result = new List<Prescription>();
            foreach (Prescription prescription in patient.Prescriptions)
            {
                if (prescription.CreationDate >= start && prescription.CreationDate <= end)
                    result.Add(prescription);
            }

            return result;
        }
    }
}
