/*
 * Chainable query steps for the repositories: a soft-delete filter that keeps rows whose Deleted
 * flag is false, newest-first ordering on CreatedAt, and offset paging. Each step returns a new
 * IQueryable, and the whole chain runs once when it is enumerated.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Data
{
    public static class DataQueryExtensions
    {
        public static IQueryable<T> GetWithNoDeleted<T>(this IQueryable<T> query) where T : IModel
        {
            return query.Where(x => x.Deleted == false);
        }

        public static IQueryable<T> GetWithDefaultOrder<T>(this IQueryable<T> query, int offset, int limit) where T : IModel
        {
            return query.OrderByDescending(x => x.CreatedAt).GetWithSkipAndTake(offset, limit);
        }

        public static IQueryable<T> GetWithSkipAndTake<T>(this IQueryable<T> query, int offset, int limit) where T : IModel
        {
            // Offset counts rows, not pages: with offset 25 and limit 25, the first 25 rows are
            // skipped and rows 26 to 50 are returned.
            return query.Skip(offset).Take(limit);
        }

        public static IQueryable<T> GetOrderedWithNoDeleted<T>(this IQueryable<T> query, Expression<Func<T, object>> orderByDescending, int offset, int limit) where T : IModel
        {
            // Deleted rows are removed before the sort and the paging, so each page holds up to
            // limit live rows.
            return query.GetWithNoDeleted().OrderByDescending(orderByDescending).GetWithSkipAndTake(offset, limit);
        }
    }
}
