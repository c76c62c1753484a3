/*
 * Adds updates to the create-and-read repository by forwarding one model or a collection to the
 * data query's Update or UpdateRange without saving. CRUDRepository builds removal on top of it.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Data;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Repositories
{
    public abstract class CRURepository<T> : CRRepository<T>, ICRURepository<T> where T : IModel
    {
        public CRURepository(IDataAccessor dataAccessor) : base(dataAccessor)
        {
        }

        public void Update(T model)
        {
            DataAccessor.GetDataQuery<T>().Update(model);
        }

        public void UpdateRange(IEnumerable<T> models)
        {
            DataAccessor.GetDataQuery<T>().UpdateRange(models);
        }
    }
}
