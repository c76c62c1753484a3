/*
 * Binds the generic CRUD repository to Note, passing the data accessor on to CRUDRepository.
 */
using Melrinix.Common.Domains.Data;
using Melrinix.Common.Domains.Repositories;

namespace Melrinix.Common.Domains.Example
{
    public class NoteRepository : CRUDRepository<Note>
    {
        public NoteRepository(IDataAccessor dataAccessor) : base(dataAccessor)
        {
        }
    }
}
