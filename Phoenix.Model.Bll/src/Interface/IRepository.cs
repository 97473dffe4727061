/*
 * Generic contract shared by the domain repositories: single and batch Create, Update,
 * CreateOrUpdate and Delete, full reads with optional ASC or DESC order, IsReferenced, and Order
 * by a property name.
 */
using System;
using System.Collections.Generic;

namespace Phoenix.Model.Bll.Interface
{

    public enum OrderBy
    {
        ASC,
        DESC
    }

    public interface IRepository<T> : IDisposable
    {
        void Create(T item);

        void Create(IList<T> items);

        void CreateOrUpdate(T item);

        void CreateOrUpdate(IList<T> items);

        void Delete(T item);

        void Delete(IList<T> items);

        List<T> GetAllRows();

        List<T> GetAllRows(OrderBy orderBy);

        bool IsReferenced(T item);

        void Order(IList<T> list, string propertyName);

        void Update(T item);

        void Update(IList<T> items);
    }
}
