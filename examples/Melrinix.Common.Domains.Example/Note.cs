/*
 * Note entity; EF Core uses Id as its key by convention, and reads hide notes with Deleted set.
 */
using System;
using Melrinix.Common.Domains.Models;

namespace Melrinix.Common.Domains.Example
{
    public class Note : IModel
    {
        public string Id { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public string Text { get; set; }
    }
}
