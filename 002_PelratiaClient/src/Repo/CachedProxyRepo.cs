/*
 * Wraps an IAsyncFetcher with its own ReferenceCache so repeated lookups by reference can skip the
 * server. Both Get overloads read the cache first unless forceRefresh is set, fetch only what is
 * missing, and add fetched values to the cache before handing them out. The single Get caches a
 * result only when it is not null, while the bulk Get adds everything the fetcher returned.
 * GetBulk drains the bulk stream into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelratia.Shared.Interfaces;

namespace Pelratia.Client.Repo
{
    public class CachedProxyRepo<TValue>
        where TValue : IRef<TValue>
    {
        /// <summary>
        /// Created empty in the constructor and owned by this instance, so two repos over the same
        /// fetcher share no entries.
        /// </summary>
        private readonly ReferenceCache<TValue> cache;
        private readonly IAsyncFetcher<TValue> fetcher;

        public CachedProxyRepo(IAsyncFetcher<TValue> fetcher)
        {
            this.fetcher = fetcher ?? throw new ArgumentNullException(nameof(fetcher));
            this.cache = new ReferenceCache<TValue>();
        }

        /// <summary>
        /// A cached value is returned only when the cache gives a non-null one. With forceRefresh
        /// true the cache is not read, but a non-null fetched value is still added to it.
        /// </summary>
        public async Task<TValue?> Get(IRef<TValue> key, bool forceRefresh = false)
        {
            // Try cache first.
            if (!forceRefresh)
            {
                TValue? value = cache.Get(key);
                if (value != null)
                {
                    return value;
                }
            }

            // Request from source and add.
            TValue fetched = await this.fetcher.FetchAsync(key);

            // The fetchers return null for a missing item, which is not cached.
            if (fetched != null)
                this.cache.Add(fetched);
            return fetched;
        }

        /// <summary>
        /// Duplicates are dropped by Identifier before any lookup, so keys a, a, b give one lookup
        /// each for a and b. Cached values are yielded before fetched ones, so the output order can
        /// differ from the key order.
        /// </summary>
        public async IAsyncEnumerable<TValue> Get(IEnumerable<IRef<TValue>> keys, bool forceRefresh = false)
        {
            // Remove any duplicates.
            keys = keys.DistinctBy(r => r.Identifier);

            // Try cache.
            IEnumerable<IRef<TValue>> references = keys;
            // GetValues returns the values it holds and, as the new references, the keys still to
            // request. With forceRefresh true, every distinct key stays in references.
            if (!forceRefresh)
            {
                (IEnumerable<TValue> cachedValues, references) = this.cache.GetValues(keys);

                // Read cached values.
                foreach (TValue value in cachedValues)
                {
                    yield return value;
                }
            }

            // Test if we need to request anything.
            if (!references.Any())
            {
                // This is reached when every key was cached or no keys were passed, and no request
                // is sent.
                yield break;
            }

            // Request the rest.
            IEnumerable<TValue> fetched = await this.fetcher.FetchBulkAsync(references);

            // Add to cache.
            this.cache.AddRange(fetched);

            // Everything the fetcher returned is yielded after the cached values, whether or not
            // it matches a requested key.
            foreach (TValue value in fetched)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Awaits the whole stream, so the returned list holds cached values followed by fetched
        /// ones.
        /// </summary>
        public async Task<IEnumerable<TValue>> GetBulk(IEnumerable<IRef<TValue>> keys, bool forceRefresh = false)
        {
            // Prepare list.
            List<TValue> values = new();

            // Wait for resolution.
            await foreach (TValue value in this.Get(keys, forceRefresh))
            {
                values.Add(value);
            }

            return values;
        }
    }
}
