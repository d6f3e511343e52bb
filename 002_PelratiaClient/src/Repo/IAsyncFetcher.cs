/*
 * Generic async lookup of values by typed reference, one at a time with a nullable result, or in
 * bulk.
 */
using Pelratia.Shared.Interfaces;

namespace Pelratia.Client.Repo;

public interface IAsyncFetcher<TValue>
{
    Task<TValue?> FetchAsync(IRef<TValue> key);
    Task<IEnumerable<TValue>> FetchBulkAsync(IEnumerable<IRef<TValue>> keys);
}
