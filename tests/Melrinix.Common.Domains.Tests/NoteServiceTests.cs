/*
 * xUnit tests that drive NoteService and NoteRepository against an EF Core in-memory store. Each
 * test writes through one service and usually reads back through a fresh one, so only data that
 * was actually saved is seen. Helpers build notes with two-digit ids, minute-apart timestamps and
 * a chosen number of deleted ones. The assertions fix pages of 25 notes taken at the given offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melrinix.Common.Domains.Example;
using Xunit;

namespace Melrinix.Common.Domains.Tests
{
    public class NoteServiceTests
    {
        private static readonly DateTimeOffset Start = new DateTimeOffset(2026, 1, 1, 0, 0, 0, TimeSpan.Zero);
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own store, while
        /// every context made within that test shares it.
        /// </summary>
        private readonly string DatabaseName = Guid.NewGuid().ToString();

        [Fact]
        public void AddOneAndAddMany_AreSaved()
        {
            NoteService service = NewService();
            List<Note> notes = NewNotes(3, 0);

            service.Add(notes[0]);
            service.Add(notes.Skip(1));

            Assert.Equal(TextsFrom(2, 0), Texts(NewService().GetAll(0)));
        }

        [Fact]
        public void Get_HidesDeleted_GetEvenIfDeleted_ReturnsIt()
        {
            NewService().Add(NewNotes(2, 1));
            NoteService service = NewService();

            Assert.Equal("note 00", service.Get("00").Text);
            Assert.Null(service.Get("01"));
            Assert.Equal("note 01", service.GetEvenIfDeleted("01").Text);
        }

        [Fact]
        public void GetAll_PagesNewestFirst_WithoutDeleted()
        {
            NoteService service = new NoteService(Seed(40, 5));

            // Seed(40, 5) leaves notes 35 to 39 deleted, so 35 live notes remain: offset 0 gives
            // note 34 down to note 10, and offset 25 gives the last ten.
            Assert.Equal(TextsFrom(34, 10), Texts(service.GetAll(0)));
            Assert.Equal(TextsFrom(9, 0), Texts(service.GetAll(25)));
            Assert.Equal(TextsFrom(39, 15), Texts(service.GetWithDeleted(0)));
        }

        [Fact]
        public void FilteredOrderedAndSelectedReads_LeaveDeletedOutBeforePaging()
        {
            NoteRepository repo = Seed(40, 5);
            NoteService service = new NoteService(repo);
            Expression<Func<Note, bool>> notNewest = (_note) => _note.Text != "note 34";
            Expression<Func<Note, bool>> all = (_note) => true;

            // Dropping note 34 and the deleted notes must happen before paging: filtering only the
            // 25 newest would leave note 33 down to note 15, which is 19 notes instead of 25.
            Assert.Equal(TextsFrom(33, 9), Texts(service.GetFiltered(notNewest, 0)));
            Assert.Equal(TextsFrom(33, 9), Texts(service.GetFilteredAndOrdered(notNewest, (_note) => _note.CreatedAt, 0)));
            Assert.Equal(TextsFrom(33, 9), repo.GetSelectedFields(notNewest, (_note) => _note.Text, 0));
            // Ordering by text still yields newest first here, so ordered reads sort by their key
            // in descending order.
            Assert.Equal(TextsFrom(34, 10), Texts(service.GetOrdered((_note) => _note.Text, 0)));

            Assert.Equal(TextsFrom(39, 15), Texts(repo.GetFilteredWithDeleted(all, 0)));
            Assert.Equal(TextsFrom(39, 15), Texts(repo.GetFilteredAndOrderedWithDeleted(all, (_note) => _note.Text, 0)));
            Assert.Equal(TextsFrom(39, 15), repo.GetSelectedFieldsWithDeleted(all, (_note) => _note.Text, 0));
            Assert.Equal(TextsFrom(39, 15), Texts(repo.GetOrderedWithDeleted((_note) => _note.Text, 0)));
        }

        [Fact]
        public void UpdateAndUpdateAll_AreSaved()
        {
            NewService().Add(NewNotes(3, 0));
            NoteService service = NewService();

            service.Update(new Note { Id = "00", CreatedAt = Start, Text = "changed 00" });
            service.UpdateAll(new[] { "01", "02" }.Select((_id) => new Note { Id = _id, CreatedAt = Start, Text = "changed " + _id }).ToList());

            // All updated notes share one CreatedAt, so the newest-first order is a tie and the
            // texts are sorted before comparing.
            Assert.Equal(new[] { "changed 00", "changed 01", "changed 02" }, NewService().GetWithDeleted(0).Select((_note) => _note.Text).OrderBy((_text) => _text));
        }

        [Fact]
        public void RemoveAndRemoveAll_AreSaved()
        {
            NoteService service = NewService();
            List<Note> notes = NewNotes(4, 0);
            service.Add(notes);

            service.Remove(notes[0]);
            service.RemoveAll(notes.Skip(2));

            // Removed notes are gone even from GetWithDeleted, so removal takes the rows out
            // rather than flagging them.
            Assert.Equal(TextsFrom(1, 1), Texts(NewService().GetWithDeleted(0)));
        }

        [Fact]
        public void ExplicitSaveChanges_DefersTheSave()
        {
            NoteService service = NewService();
            service.ExplicitSaveChanges = true;

            service.Add(NewNotes(1, 0)[0]);

            // With the flag set, Add only stages the note; a fresh context over the same store
            // sees nothing until SaveChanges, which reports one entry written.
            Assert.Empty(NewService().GetAll(0));
            Assert.Equal(1, service.SaveChanges());
            Assert.Single(NewService().GetAll(0));
        }

        [Fact]
        public void RunInSingleTransaction_SavesOnceAndRestoresTheFlag()
        {
            CountingNoteService service = new CountingNoteService(NewRepository());
            List<Note> notes = NewNotes(4, 0);

            service.AddBoth(notes[0], notes[1]);

            // Both adds share one SaveChanges call, counted through the override, and the flag
            // returns to false afterwards.
            Assert.Equal(1, service.Saves);
            Assert.False(service.ExplicitSaveChanges);
            Assert.Equal(TextsFrom(1, 0), Texts(NewService().GetAll(0)));

            // Add(null) throws inside the transaction, yet the flag is still reset; a flag that
            // was already true stays true afterwards.
            Assert.Throws<ArgumentNullException>(() => service.AddBoth(null, null));
            Assert.False(service.ExplicitSaveChanges);

            service.ExplicitSaveChanges = true;
            service.AddBoth(notes[2], notes[3]);
            Assert.True(service.ExplicitSaveChanges);
        }

        [Fact]
        public void NullOrEmptyInput_ThrowsArgumentNullException()
        {
            NoteService service = NewService();

            // The cast picks the single-note overload; empty lists and lists holding a null throw
            // the same exception.
            Assert.Throws<ArgumentNullException>(() => service.Add((Note)null));
            Assert.Throws<ArgumentNullException>(() => service.Update(null));
            Assert.Throws<ArgumentNullException>(() => service.Remove(null));
            Assert.Throws<ArgumentNullException>(() => service.Add(new List<Note>()));
            Assert.Throws<ArgumentNullException>(() => service.UpdateAll(new List<Note> { NewNotes(1, 0)[0], null }));
        }

        #region Helpers

        private NoteRepository NewRepository()
        {
            // Each call builds a new context, and so a new change tracker, over the test's shared
            // named store.
            return new NoteRepository(new DbContextDataAccessor(new NotesContext(DatabaseName)));
        }

        private NoteService NewService()
        {
            return new NoteService(NewRepository());
        }

        private NoteRepository Seed(int count, int deleted)
        {
            NoteRepository repo = NewRepository();
            repo.Add(NewNotes(count, deleted));
            repo.SaveChanges();
            return repo;
        }

        // Notes a minute apart, the newest "deleted" of them with Deleted set.
        private static List<Note> NewNotes(int count, int deleted)
        {
            // Ids and texts use the same two-digit number, so NewNotes(2, 1) gives live note 00
            // and deleted note 01, matching the Get("01") check.
            return Enumerable.Range(0, count).Select((_i) => new Note { Id = _i.ToString("00"), CreatedAt = Start.AddMinutes(_i), Text = "note " + _i.ToString("00"), Deleted = _i >= count - deleted }).ToList();
        }

        private static string[] TextsFrom(int newest, int oldest)
        {
            // Gives newest-first texts for an inclusive range: TextsFrom(2, 0) gives note 02, note
            // 01, note 00; a newest value below oldest minus one makes Range throw.
            return Enumerable.Range(oldest, newest - oldest + 1).Reverse().Select((_i) => "note " + _i.ToString("00")).ToArray();
        }

        private static string[] Texts(IEnumerable<Note> notes)
        {
            return notes.Select((_note) => _note.Text).ToArray();
        }

        private class CountingNoteService : NoteService
        {
            public int Saves;

            public CountingNoteService(NoteRepository repo) : base(repo)
            {
            }

            /// <summary>
            /// Counts every save, including the one made by RunInSingleTransaction, since that call
            /// goes through this override.
            /// </summary>
            public override int SaveChanges()
            {
                Saves++;
                return base.SaveChanges();
            }

            public void AddBoth(Note first, Note second)
            {
                RunInSingleTransaction(() =>
                {
                    Add(first);
                    Add(second);
                });
            }
        }

        #endregion
    }
}
