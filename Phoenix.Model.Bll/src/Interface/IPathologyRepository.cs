/*
 * Pathology repository that adds a Search filtering on a given PathologyType.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IPathologyRepository : IRepository<Pathology>, IDisposable
    {
        IList<Pathology> Search(PathologyType pathologyType);
    }
}
