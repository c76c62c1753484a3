/*
 * Command-line demo in which each argument becomes a note; the notes are saved, listed newest
 * first, then edited and removed before being listed again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrinix.Common.Domains.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            NoteService service = new NoteService(new NoteRepository(new DbContextDataAccessor(new NotesContext("notes"))));
            List<Note> notes = args.Select((_text) => new Note { Id = Guid.NewGuid().ToString(), CreatedAt = DateTimeOffset.UtcNow, Text = _text }).ToList();

            try
            {
                // With no arguments the list is empty, and Add throws ArgumentNullException for
                // empty input, so the usage line is printed and the exit code is 1.
                service.Add(notes);
            }
            catch (ArgumentNullException)
            {
                Console.Error.WriteLine("usage: Melrinix.Common.Domains.Example <note text> [<note text> ...]");
                return 1;
            }

            Print("Notes, newest first:", service.GetAll(0));

            // With one argument the first and last note are the same, so it is updated and then
            // removed, which leaves the second listing empty.
            notes[0].Text += " (done)";
            service.Update(notes[0]);
            service.Remove(notes[notes.Count - 1]);

            Print("After updating the first and removing the last:", service.GetAll(0));
            return 0;
        }

        private static void Print(string heading, IEnumerable<Note> notes)
        {
            Console.WriteLine(heading);

            foreach (Note note in notes)
                Console.WriteLine("  " + note.Text);
        }
    }
}
