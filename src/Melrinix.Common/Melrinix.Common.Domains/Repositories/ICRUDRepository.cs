/*
 * Adds removal of one model or a collection to the create, read and update repository contract.
 */
using Melrinix.Common.Domains.Models;
using System.Collections.Generic;

namespace Melrinix.Common.Domains.Repositories
{
    public interface ICRUDRepository<T> : ICRURepository<T> where T : IModel
    {
        #region Delete

        void Remove(T model);
        void RemoveRange(IEnumerable<T> models);

        #endregion
    }
}
