/*
 * Drug repository with three Search overloads: by name text, by title with a DrugType, or by
 * DrugType alone.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IDrugRepository : IRepository<Drug>, IDisposable
    {
        IList<Drug> Search(string withName);

        IList<Drug> Search(string title, DrugType type);

        IList<Drug> Search(DrugType type);
    }
}
