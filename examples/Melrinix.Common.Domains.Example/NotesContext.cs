/*
 * EF Core context that keeps notes in an in-memory database chosen by name; contexts built with
 * the same name see the same data, which the tests rely on.
 */
using Microsoft.EntityFrameworkCore;

namespace Melrinix.Common.Domains.Example
{
    public class NotesContext : DbContext
    {
        private readonly string DatabaseName;

        public NotesContext(string databaseName)
        {
            DatabaseName = databaseName;
        }

        public DbSet<Note> Notes { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseInMemoryDatabase(DatabaseName);
        }
    }
}
