/*
 * KeywordGroup repository that adds RemoveAll, which takes no arguments.
 */
using System;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IKeywordGroupRepository : IRepository<KeywordGroup>, IDisposable
    {
        void RemoveAll();
    }
}
