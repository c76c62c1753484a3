/*
 * Contract for the create-and-read service. Writes save on their own unless ExplicitSaveChanges is
 * true, in which case SaveChangesIfImplicit returns zero and SaveChanges must be called directly.
 * Reads cover lookup by id and paged listings.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Services
{
    public interface ICRService<T> where T : IModel
    {
        bool ExplicitSaveChanges { get; set; }

        #region Create

        void Add(T model);
        void Add(IEnumerable<T> models);

        #endregion

        #region Read

        T Get(string id);
        T GetEvenIfDeleted(string id);
        IEnumerable<T> GetAll(int offset);
        IEnumerable<T> GetWithDeleted(int offset);

        #endregion

        #region Save Changes

        int SaveChanges();
        int SaveChangesIfImplicit();

        #endregion
    }
}
