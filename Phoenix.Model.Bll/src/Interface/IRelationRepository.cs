/*
 * A disposable repository of relations, adding nothing beyond IRepository.
 */
using System;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IRelationRepository : IRepository<Relation>, IDisposable
    {
    }
}
