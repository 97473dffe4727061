/*
 * A disposable BMI repository that adds a search taking an example record.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IBmiRepository : IRepository<BMI>, IDisposable
    {
        IList<BMI> Search(BMI criterion);
    }
}
