/*
 * Patient repository that adds lookup by long ID, search by an example Patient,
 * ClearFromRepository and GetDebugPatient.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IPatientRepository : IRepository<Patient>, IDisposable
    {
        void ClearFromRepository(Patient patient);

        Patient GetById(long id);

        Patient GetDebugPatient();

        IList<Patient> Search(Patient criterion);
    }
}
