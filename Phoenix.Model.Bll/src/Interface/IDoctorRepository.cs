/*
 * Doctor repository that adds a Search taking a Doctor instance as its criterion.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IDoctorRepository : IRepository<Doctor>, IDisposable
    {    
        IList<Doctor> Search(Doctor criterion);
    }
}
