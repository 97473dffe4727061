using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using Phoenix.Model.Dal.Helpers;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// The template class for all nHibernate data management
    /// </summary>
    /// <typeparam name="T">The generic type of the entity</typeparam>
    public abstract class Repository<T> : IRepository<T>, IDisposable
    {
        protected string EntityName { get; private set; }
        private readonly string orderField;

        protected ISession Session { get; private set; }
        protected ITransaction Transaction { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Repository{T}" /> class.
        /// </summary>
        protected Repository(string entityName, string orderField)
        {
            EntityName = entityName;
            // The session is captured once at construction, so a repository keeps using whatever
            // session was current when it was created.
            Session = OrmManager.Session;
            this.orderField = orderField;
        }

        /// <summary>
        /// Saves the entity in the datasource.
        /// </summary>
        /// <param name="item">Item to save</param>
        public virtual void Create(T item)
        {
            Session.Save(item);
            // Flushing right away makes the insert hit the database now rather than at some later
            // flush.
            Session.Flush();
        }

        /// <summary>
        /// Saves a list of items in the datasource.
        /// </summary>
        /// <param name="items">List of items to save</param>
        public void Create(IList<T> items)
        {
            // Single-item Create has no transaction, but the list version wraps every save in one,
            // so a failure partway rolls the whole batch back.
            BeginTransaction();
            try
            {
                foreach (var item in items)
                {
                    Session.Save(item);
                }
                CommitTransaction();
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Create the new or update an existing the entity in the datasource.
        /// </summary>
        /// <param name="item">Item to create or update</param>
        public void CreateOrUpdate(T item)
        {
            Session.SaveOrUpdate(item);
            Session.Flush();
        }

        /// <summary>
        /// Create the new or update an existing list of items
        /// </summary>
        /// <param name="items">List of items to create or update</param>
        public void CreateOrUpdate(IList<T> items)
        {
            BeginTransaction();
            try
            {
                foreach (var item in items)
                {
                    Session.SaveOrUpdate(item);
                }
                CommitTransaction();
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Deletes the specified item from the database.
        /// </summary>
        /// <param name="item">Item to delete</param>
        public void Delete(T item)
        {
            try
            {
                BeginTransaction();
                Session.Delete(item);
                CommitTransaction();
                Session.Flush();
            }
            catch (Exception)
            {
                // On failure the running query is cancelled and the transaction rolled back before
                // the exception is rethrown to the caller.
                Session.CancelQuery();
                RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Deletes the specified list of items from the database.
        /// </summary>
        /// <param name="items">List of items to delete</param>
        public void Delete(IList<T> items)
        {
            BeginTransaction();
            try
            {
                foreach (var item in items)
                {
                    Session.Delete(item);
                }
                CommitTransaction();
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
            Session.Flush();
        }

        /// <summary>Performs implementation-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
        public void Dispose()
        {
            // Disposing a repository disposes the shared session, which every other repository
            // also uses.
            Session.Dispose();
            if (Transaction != null)
                Transaction.Dispose();
        }

        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns> An enumerable collection of all items of #T </returns>
        public List<T> GetAllRows()
        {
            return Session.Linq<T>().ToList();
        }

        /// <summary>
        /// Gets all rows in the given OrderType.
        /// </summary>
        /// <param name="orderBy">The id or the name of the order</param>
        /// <returns>An enumerable of #T in the given order.</returns>
        public List<T> GetAllRows(OrderBy orderBy)
        {
            // orderField and EntityName are pasted into the HQL text, not bound as parameters;
            // orderBy supplies the direction word, e.g. "FROM Doctor p ORDER BY LastName
            // Ascending".
            var queryString = String.Format(
                "FROM {0} p ORDER BY {1} {2}",
                EntityName,
                orderField,
                orderBy);
            var query = Session.CreateQuery(queryString);
            // The cast relies on the list that the query returns being a List<T>; any other IList
            // would throw here.
            return (List<T>)query.List<T>();
        }

        /// <summary>
        /// Order a given list of items by a property.
        /// </summary>
        /// <param name="list">The list to order.</param>
        /// <param name="propertyName">The property on which order.</param>
        public void Order(IList<T> list, string propertyName)
        {
            // Sorting reads the property by reflection on each element; an unknown name finds no
            // property and throws. The sorted copy is then written back so the caller's list is
            // reordered in place.
            var ordered = list.OrderBy(e => e.GetType().GetProperty(propertyName).GetValue(e, null)).ToList();
            for (var i = 0; i < ordered.Count; i++)
                list[i] = ordered[i];
        }
        
        /// <summary>
        /// Updates the given item in the database.
        /// </summary>
        /// <param name="item">The item to modify.</param>
        public virtual void Update(T item)
        {
            // An item that is not attached to this session, such as one read in an earlier
            // session, is merged into it.
            if (Session.Contains(item))
            {
                Session.Update(item);
            }
            else
            {
                Session.Merge(item);
            }
            Session.Flush();
        }

        public void Update(IList<T> items)
        {
            BeginTransaction();
            try
            {
                foreach (var item in items)
                {
                    if (Session.Contains(item))
                        Session.Update(item);
                    else
                        Session.Merge(item);
                }
                CommitTransaction();
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
        }

        public abstract Boolean IsReferenced(T item);

        /// <summary>
        /// Transaction is overwritten here, so nested Begin calls lose track of the outer
        /// transaction.
        /// </summary>
        protected void BeginTransaction()
        {
            Transaction = Session.BeginTransaction();
        }

        protected void CommitTransaction()
        {
            // Flush before commit so all pending changes are sent inside the transaction.
            Session.Flush();
            Transaction.Commit();
        }

        /// <summary>
        /// The session's items no longer match the database after a rollback, so they are evicted;
        /// an item read before is stored again through Update.
        /// </summary>
        protected void RollbackTransaction()
        {
            Transaction.Rollback();
            Session.Clear();
        }
    }
}
