/*
 * A disposable repository of drug types, adding nothing beyond IRepository.
 */
using System;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IDrugTypeRepository : IRepository<DrugType>, IDisposable
    {
    }
}
