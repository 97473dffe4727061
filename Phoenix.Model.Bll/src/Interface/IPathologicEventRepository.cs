/*
 * PathologicEvent repository whose FindByType takes a PathologyType and returns Pathology items,
 * not PathologicEvent.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IPathologicEventRepository : IRepository<PathologicEvent>, IDisposable
    {
        IList<Pathology> FindByType(PathologyType type);
    }
}
