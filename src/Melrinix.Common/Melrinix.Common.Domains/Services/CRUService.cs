/*
 * Adds updates through Operate, so null or empty input is rejected and the change is saved unless
 * ExplicitSaveChanges is set. Repo is cast to ICRURepository on each call, which throws
 * InvalidCastException if the given repository has no update support.
 */
using Melrinix.Common.Domains.Models;
using Melrinix.Common.Domains.Repositories;
using System.Collections.Generic;

namespace Melrinix.Common.Domains.Services
{
    public abstract class CRUService<T> : CRService<T>, ICRUService<T> where T : IModel
    {
        protected CRUService(ICRRepository<T> repo) : base(repo)
        {
        }

        #region Update

        public virtual void Update(T model)
        {
            Operate(model, (_model) => ((ICRURepository<T>)Repo).Update(_model));
        }

        public virtual void UpdateAll(IEnumerable<T> models)
        {
            Operate(models, (_models) => ((ICRURepository<T>)Repo).UpdateRange(_models));
        }

        #endregion
    }
}
