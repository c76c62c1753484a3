/*
 * Service layer over an ICRRepository that checks input, forwards reads and writes, and decides
 * when to save. Every write goes through Operate, which rejects null or empty input, runs the
 * repository call, and then saves unless ExplicitSaveChanges is set. ExplicitSaveChanges is
 * mutable state on the instance. RunInSingleTransaction raises it for the length of an action, so
 * a group of writes is saved by one SaveChanges at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Models;
using Melrinix.Common.Domains.Repositories;

namespace Melrinix.Common.Domains.Services
{
    public abstract class CRService<T> : ICRService<T> where T : IModel
    {
        protected ICRRepository<T> Repo;

        /// <summary>
        /// It is false by default, so each write saves at once. Set it to true to batch writes and
        /// call SaveChanges yourself.
        /// </summary>
        public bool ExplicitSaveChanges { get; set; }

        public CRService(ICRRepository<T> repo)
        {
            Repo = repo;
        }

        #region Create

        public virtual void Add(T model)
        {
            Operate(model, (_model) => Repo.Add(_model));
        }

        public virtual void Add(IEnumerable<T> models)
        {
            Operate(models, (_models) => Repo.Add(_models));
        }

        #endregion

        #region Read

        public virtual T Get(string id)
        {
            return Repo.Get(id);
        }

        public virtual T GetEvenIfDeleted(string id)
        {
            return Repo.GetEvenIfDeleted(id);
        }

        public virtual IEnumerable<T> GetAll(int offset)
        {
            return Repo.GetAll(offset);
        }

        public virtual IEnumerable<T> GetWithDeleted(int offset)
        {
            return Repo.GetWithDeleted(offset);
        }

        public virtual IEnumerable<T> GetFiltered(Expression<Func<T, bool>> predicate, int offset)
        {
            return Repo.GetFiltered(predicate, offset);
        }

        public virtual IEnumerable<T> GetOrdered(Expression<Func<T, object>> orderByDescending, int offset)
        {
            return Repo.GetOrdered(orderByDescending, offset);
        }

        public virtual IEnumerable<T> GetFilteredAndOrdered(Expression<Func<T, bool>> predicate, Expression<Func<T, object>> orderByDescending, int offset)
        {
            return Repo.GetFilteredAndOrdered(predicate, orderByDescending, offset);
        }

        #endregion

        #region Save Changes

        public virtual int SaveChanges()
        {
            return Repo.SaveChanges();
        }

        public virtual int SaveChangesIfImplicit()
        {
            if (!ExplicitSaveChanges)
                return SaveChanges();

            // Zero here means this call saved nothing, because saving is left to the caller.
            return 0;
        }

        #endregion

        #region Helpers

        protected virtual void RunInSingleTransaction(Action action)
        {
            // The previous flag is restored in finally, even when the action throws. A throw skips
            // the final SaveChanges. A nested call still saves when its own action ends, because
            // it calls SaveChanges whatever the flag says.
            bool explicitSaveChanges = ExplicitSaveChanges;
            ExplicitSaveChanges = true;
            try
            {
                action.Invoke();
                SaveChanges();
            }
            finally
            {
                ExplicitSaveChanges = explicitSaveChanges;
            }
        }

        protected virtual void Operate(IEnumerable<T> models, Action<IEnumerable<T>> action)
        {
            // Validation runs first, so null never reaches the repository. If the repository call
            // throws, the save after it is not reached.
            EnsureNotNull(models);
            action.Invoke(models);
            SaveChangesIfImplicit();
        }

        protected virtual void Operate(T model, Action<T> action)
        {
            EnsureNotNull(model);
            action.Invoke(model);
            SaveChangesIfImplicit();
        }

        protected static void EnsureNotNull(T model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
        }

        protected static void EnsureNotNull(IEnumerable<T> models)
        {
            // An empty collection throws the same ArgumentNullException as null, and so does any
            // null element, all before the action sees the collection.
            if (models == null || !models.Any())
                throw new ArgumentNullException(nameof(models));

            foreach (T model in models)
                EnsureNotNull(model);
        }

        #endregion
    }
}
