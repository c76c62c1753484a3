/*
 * Note service: CRUDService<Note> over a NoteRepository, adding nothing of its own.
 */
using Melrinix.Common.Domains.Services;

namespace Melrinix.Common.Domains.Example
{
    public class NoteService : CRUDService<Note>
    {
        public NoteService(NoteRepository repo) : base(repo)
        {
        }
    }
}
