/*
 * Adds updates of a single model or a collection to the create-and-read service contract.
 */
using Melrinix.Common.Domains.Models;
using Melrinix.Common.Domains.Repositories;
using System.Collections.Generic;

namespace Melrinix.Common.Domains.Services
{
    public interface ICRUService<T> : ICRService<T> where T : IModel
    {
        #region Update

        void Update(T model);
        void UpdateAll(IEnumerable<T> models);

        #endregion
    }
}
