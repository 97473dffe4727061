/*
 * Prescription repository that searches one patient's prescriptions between two DateTime bounds
 * and returns a concrete List.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IPrescriptionRepository : IRepository<Prescription>, IDisposable
    {
        List<Prescription> Search(Patient patient, DateTime from, DateTime to);
    }
}
