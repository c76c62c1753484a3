/*
 * Create and read operations for one model type over an IDataAccessor. Every call takes a fresh
 * query from GetDataQuery, adds a predicate, a descending sort key and a fixed page of Limit rows,
 * and returns it as an IEnumerable. Methods without WithDeleted or EvenIfDeleted in their name
 * drop soft-deleted rows before sorting and paging; the others keep them. Adds go straight to the
 * data query, and SaveChanges is a separate call forwarded to the accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Data;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Repositories
{
    public abstract class CRRepository<T> : ICRRepository<T> where T : IModel
    {
        protected readonly IDataAccessor DataAccessor;
        /// <summary>
        /// This is the page size for every read. For example, offset 0 returns rows 1 to 25, and
        /// offset 25 returns rows 26 to 50.
        /// </summary>
        protected readonly int Limit = 25;

        public CRRepository(IDataAccessor dataAccessor)
        {
            DataAccessor = dataAccessor;
        }

        #region Create

        public void Add(T model)
        {
            DataAccessor.GetDataQuery<T>().Add(model);
        }

        public void Add(IEnumerable<T> models)
        {
            DataAccessor.GetDataQuery<T>().AddRange(models);
        }

        #endregion

        #region Read

        public T Get(string id)
        {
            // Returns the default of T when no live row has this id, which includes the case where
            // the only match is soft-deleted.
            return DataAccessor.GetDataQuery<T>().GetWithNoDeleted().FirstOrDefault(x => x.Id == id);
        }

        public T GetEvenIfDeleted(string id)
        {
            // This is the same lookup without the Deleted filter, so soft-deleted rows are found
            // too.
            return DataAccessor.GetDataQuery<T>().FirstOrDefault(x => x.Id == id);
        }

        public IEnumerable<T> GetAll(int offset)
        {
            // AsEnumerable does not run the query. It runs when the caller enumerates the result,
            // and each enumeration queries again.
            return DataAccessor.GetDataQuery<T>().GetWithNoDeleted().GetWithDefaultOrder(offset, Limit).AsEnumerable();
        }

        public IEnumerable<T> GetWithDeleted(int offset)
        {
            // The always-true predicate makes this the unfiltered form of
            // GetFilteredAndOrderedQuery, sorted newest first and keeping soft-deleted rows.
            return GetFilteredAndOrderedQuery(x => true, x => x.CreatedAt, offset).AsEnumerable();
        }

        public IEnumerable<T> GetFiltered(Expression<Func<T, bool>> predicate, int offset)
        {
            return GetFilteredAndOrdered(predicate, x => x.CreatedAt, offset);
        }

        public IEnumerable<T> GetFilteredWithDeleted(Expression<Func<T, bool>> predicate, int offset)
        {
            return GetFilteredQuery(predicate, offset).AsEnumerable();
        }

        public IEnumerable<T> GetFilteredAndOrdered(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByDescending, int offset)
        {
            // The caller's predicate and the Deleted filter both apply before Skip/Take, so rows
            // filtered out never take up a place on a page.
            return DataAccessor.GetDataQuery<T>().Where(predicate).GetOrderedWithNoDeleted(orderByDescending, offset, Limit).AsEnumerable();
        }

        public IEnumerable<T> GetFilteredAndOrderedWithDeleted(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByDescending, int offset)
        {
            return GetFilteredAndOrderedQuery(predicate, orderByDescending, offset).AsEnumerable();
        }

        public IEnumerable<T> GetOrdered(Expression<Func<T, object>> orderByDescending, int offset)
        {
            return DataAccessor.GetDataQuery<T>().GetOrderedWithNoDeleted(orderByDescending, offset, Limit).AsEnumerable();
        }
        
        public IEnumerable<T> GetOrderedWithDeleted(Expression<Func<T, object>> orderByDescending, int offset)
        {
            return GetFilteredAndOrderedQuery(x => true, orderByDescending, offset).AsEnumerable();
        }

        public IEnumerable<U> GetSelectedFields<U>(Expression<Func<T, bool>> predicate, Expression<Func<T, U>> selector, int offset)
        {
            // The selector runs after paging, so the page of up to 25 rows is picked from whole
            // models sorted by CreatedAt and only then projected.
            return DataAccessor.GetDataQuery<T>().Where(predicate).GetOrderedWithNoDeleted(x => x.CreatedAt, offset, Limit).Select(selector).AsEnumerable();
        }

        public IEnumerable<U> GetSelectedFieldsWithDeleted<U>(Expression<Func<T, bool>> predicate, Expression<Func<T, U>> selector, int offset)
        {
            return GetFilteredAndOrderedQuery(predicate, x => x.CreatedAt, offset).Select(selector).AsEnumerable();
        }

        #endregion

        #region Save Changes

        public int SaveChanges()
        {
            // The accessor's SaveChanges takes no model type, so it is not limited to changes made
            // through this repository.
            return DataAccessor.SaveChanges();
        }

        #endregion

        #region Helpers

        private IQueryable<T> GetFilteredQuery(Expression<Func<T, bool>> predicate, int offset)
        {
            // Fixes the sort key to CreatedAt, newest first. Soft-deleted rows are kept.
            return GetFilteredAndOrderedQuery(predicate, x => x.CreatedAt, offset);
        }

        private IQueryable<T> GetFilteredAndOrderedQuery(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByDescending, int offset)
        {
            // This is the shared core of the WithDeleted reads: it applies no Deleted filter, only
            // the caller's predicate, the descending sort and a Skip/Take of Limit rows.
            return DataAccessor.GetDataQuery<T>().Where(predicate).OrderByDescending(orderByDescending).GetWithSkipAndTake(offset, Limit);
        }

        #endregion
    }
}
