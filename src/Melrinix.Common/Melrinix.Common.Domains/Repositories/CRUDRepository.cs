/*
 * Adds removal to the create, read and update repository by handing models straight to the data
 * query's Remove and RemoveRange. Like the other writes, it does not call SaveChanges itself.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Data;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Repositories
{
    public abstract class CRUDRepository<T> : CRURepository<T>, ICRUDRepository<T> where T : IModel
    {
        public CRUDRepository(IDataAccessor dataAccessor) : base(dataAccessor)
        {
        }

        public void Remove(T model)
        {
            DataAccessor.GetDataQuery<T>().Remove(model);
        }

        public void RemoveRange(IEnumerable<T> models)
        {
            DataAccessor.GetDataQuery<T>().RemoveRange(models);
        }
    }
}
