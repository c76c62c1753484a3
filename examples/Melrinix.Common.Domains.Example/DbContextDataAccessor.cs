/*
 * Adapts an EF Core DbContext to the IDataAccessor and IDataQuery<T> abstractions. The accessor
 * hands out one DbSetDataQuery per model type, and each wraps a set of the same shared context, so
 * changes staged through any of them are written together by the accessor's SaveChanges. LINQ
 * composed on a DbSetDataQuery runs through EF Core's own query provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Data;
using Melrinix.Common.Domains.Models;
using Microsoft.EntityFrameworkCore;

namespace Melrinix.Common.Domains.Example
{
    public class DbContextDataAccessor : IDataAccessor
    {
        protected readonly DbContext Context;

        public DbContextDataAccessor(DbContext context)
        {
            Context = context;
        }

        public IDataQuery<T> GetDataQuery<T>() where T : IModel
        {
            // Built by reflection because T here need not be a class, while DbSetDataQuery
            // requires one; a value-type T makes MakeGenericType throw at run time.
            return (IDataQuery<T>)Activator.CreateInstance(typeof(DbSetDataQuery<>).MakeGenericType(typeof(T)), Context);
        }

        public int SaveChanges()
        {
            return Context.SaveChanges();
        }
    }

    public class DbSetDataQuery<T> : IDataQuery<T> where T : class, IModel
    {
        protected readonly DbSet<T> Set;

        public DbSetDataQuery(DbContext context)
        {
            Set = context.Set<T>();
        }

        public Type ElementType => ((IQueryable<T>)Set).ElementType;
        public Expression Expression => ((IQueryable<T>)Set).Expression;
        public IQueryProvider Provider => ((IQueryable<T>)Set).Provider;

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Set).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Add, Update and Remove only stage changes in the context's change tracker; nothing
        /// reaches the store until SaveChanges.
        /// </summary>
        public void Add(T model) => Set.Add(model);
        public void AddRange(IEnumerable<T> models) => Set.AddRange(models);

        public void Update(T model) => Set.Update(model);
        public void UpdateRange(IEnumerable<T> models) => Set.UpdateRange(models);

        public void Remove(T model) => Set.Remove(model);
        public void RemoveRange(IEnumerable<T> models) => Set.RemoveRange(models);
    }
}
