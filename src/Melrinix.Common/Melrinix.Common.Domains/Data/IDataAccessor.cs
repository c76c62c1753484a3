/*
 * Gives access to stored data by model type. GetDataQuery returns a queryable set that also
 * accepts adds, updates and removals, and the accessor's own SaveChanges is a separate call that
 * returns a count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Data
{
    public interface IDataAccessor
    {
        IDataQuery<T> GetDataQuery<T>() where T : IModel;

        int SaveChanges();
    }

    public interface IDataQuery<T> : IQueryable<T> where T : IModel
    {
        void Add(T model);
        void AddRange(IEnumerable<T> models);

        void Update(T model);
        void UpdateRange(IEnumerable<T> models);

        void Remove(T model);
        void RemoveRange(IEnumerable<T> models);
    }
}
