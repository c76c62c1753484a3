/*
 * Adds removal of a single model or a collection to the update-capable service contract.
 */
using Melrinix.Common.Domains.Models;
using Melrinix.Common.Domains.Repositories;
using System.Collections.Generic;

namespace Melrinix.Common.Domains.Services
{
    public interface ICRUDService<T> : ICRUService<T> where T : IModel
    {
        #region Delete

        void Remove(T model);
        void RemoveAll(IEnumerable<T> models);

        #endregion
    }
}
