/*
 * DoctorType repository that adds a Search taking a DoctorType instance as its criterion.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IDoctorTypeRepository : IRepository<DoctorType>, IDisposable
    {
        IList<DoctorType> Search(DoctorType criterion);
    }
}
