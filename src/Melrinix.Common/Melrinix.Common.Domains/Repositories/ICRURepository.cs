/*
 * Adds updates of one model or a collection to the create-and-read repository contract.
 */
using Melrinix.Common.Domains.Models;
using System.Collections.Generic;

namespace Melrinix.Common.Domains.Repositories
{
    public interface ICRURepository<T> : ICRRepository<T> where T : IModel
    {
        #region Update

        void Update(T model);
        void UpdateRange(IEnumerable<T> models);

        #endregion
    }
}
