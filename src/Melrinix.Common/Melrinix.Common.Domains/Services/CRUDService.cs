/*
 * Adds removal to the update-capable service by casting Repo to ICRUDRepository. The constructor
 * accepts any ICRRepository, so a repository without removal fails with InvalidCastException only
 * when Remove or RemoveAll runs. Saving follows the Operate rules.
 */
using Melrinix.Common.Domains.Models;
using Melrinix.Common.Domains.Repositories;
using System.Collections.Generic;

namespace Melrinix.Common.Domains.Services
{
    public abstract class CRUDService<T> : CRUService<T>, ICRUDService<T> where T : IModel
    {
        public CRUDService(ICRRepository<T> repo) : base(repo)
        {
        }

        #region Delete

        public void Remove(T model)
        {
            Operate(model, (_model) => ((ICRUDRepository<T>)Repo).Remove(_model));
        }

        public void RemoveAll(IEnumerable<T> models)
        {
            Operate(models, (_models) => ((ICRUDRepository<T>)Repo).RemoveRange(_models));
        }

        #endregion
    }
}
