/*
 * Contract for creating, reading and saving one model type, implemented by CRRepository. Reads
 * take a row offset and return one page. Plain names skip soft-deleted rows, while the WithDeleted
 * and EvenIfDeleted variants include them. Predicates, sort keys and selectors are expression
 * trees that are composed into the IQueryable, and orderByDescending always sorts largest or
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Repositories
{
    public interface ICRRepository<T> where T : IModel
    {
        #region Create

        void Add(T model);
        void Add(IEnumerable<T> models);

        #endregion

        #region Read

        T Get(string id);
        T GetEvenIfDeleted(string id);
        IEnumerable<T> GetAll(int offset);
        IEnumerable<T> GetWithDeleted(int offset);
        IEnumerable<T> GetFiltered(Expression<Func<T, bool>> predicate, int offset);
        IEnumerable<T> GetFilteredWithDeleted(Expression<Func<T, bool>> predicate, int offset);
        IEnumerable<T> GetOrdered(Expression<Func<T, object>> orderByDescending, int offset);
        IEnumerable<T> GetOrderedWithDeleted(Expression<Func<T, object>> orderByDescending, int offset);
        IEnumerable<T> GetFilteredAndOrdered(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByDescending, int offset);
        IEnumerable<T> GetFilteredAndOrderedWithDeleted(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByDescending, int offset);
        IEnumerable<U> GetSelectedFields<U>(Expression<Func<T, bool>> predicate, Expression<Func<T, U>> selector, int offset);
        IEnumerable<U> GetSelectedFieldsWithDeleted<U>(Expression<Func<T, bool>> predicate, Expression<Func<T, U>> selector, int offset);

        #endregion

        #region Save Changes

        /// <summary>
        /// Add does not call this, so the caller or a service has to.
        /// </summary>
        int SaveChanges();

        #endregion
    }
}
