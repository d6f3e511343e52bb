/*
 * Streams game metadata matches for a query, with a default cap of ten results.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public interface IAsyncSearchProvider
{
    IAsyncEnumerable<GameMeta> Search(string query, int resultLimit = 10);
}
