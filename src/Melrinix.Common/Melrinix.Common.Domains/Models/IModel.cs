/*
 * The common shape of every stored model, used for lookup, soft-delete filtering and ordering.
 */
using System;

namespace Melrinix.Common.Domains.Models
{
    public interface IModel
    {
        string Id { get; }
        bool Deleted { get; }
        DateTimeOffset CreatedAt { get; }
    }
}
