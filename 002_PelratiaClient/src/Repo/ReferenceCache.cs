/*
 * Holds values keyed by their integer Identifier, and every read and write takes a lock on the
 * dictionary. Because the field is static, all instances created for the same TValue share one
 * dictionary, so a new ReferenceCache<Place> sees everything any other one added. Lookups take an
 * IRef and use only its Identifier.
 */
using Pelratia.Shared.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Pelratia.Client.Repo
{
    public class ReferenceCache<TValue> : IEnumerable<TValue> where TValue : IRef<TValue>
    {
        private static Dictionary<int, TValue>? cache;

        public ReferenceCache()
        {
            if (cache is null)
                cache = new();
        }

        public void Add(TValue value)
        {
            lock (cache!)
            {
                // Assigning through the indexer replaces a value already stored under the same
                // identifier instead of throwing on a duplicate.
                cache[value.Identifier] = value;
            }
        }

        public void AddRange(IEnumerable<TValue> items)
        {
            lock (cache!)
            {
                foreach (var item in items)
                {
                    cache[item.Identifier] = item;
                }
            }
        }

        public TValue Get(IRef<TValue> key)
        {
            lock (cache!)
            {
                // Returns default, which is null for reference types, when the identifier is
                // absent; PlaceRepo tests for null to detect a miss.
                return cache.GetValueOrDefault(key.Identifier)!;
            }
        }

        /// <summary>
        /// Splits keys into cached values and the references still to fetch; a duplicate key
        /// appears twice in whichever list it falls into.
        /// </summary>
        public (IEnumerable<TValue>, IEnumerable<IRef<TValue>>) GetValues(IEnumerable<IRef<TValue>> keys)
        {
            var found = new List<TValue>();
            var notFound = new List<IRef<TValue>>();
            
            lock (cache!)
            {
                foreach (var key in keys)
                {
                    if (cache.TryGetValue(key.Identifier, out var value))
                    {
                        found.Add(value);
                    } 
                    else
                    {
                        notFound.Add(key);
                    }
                }
            }

            return (found, notFound);
        }

        public bool Remove(IRef<TValue> key)
        {
            lock (cache!)
            {
                return cache.Remove(key.Identifier);
            }
        }

        public int RemoveRange(IEnumerable<IRef<TValue>> keys)
        {
            int count = 0;
            lock (cache!)
            {
                foreach (var key in keys )
                {
                    if (cache.Remove(key.Identifier))
                        count++;
                }
            }
            return count;
        }

        public void Clear()
        {
            lock (cache!)
            {
                cache.Clear();
            }
        }

        /// <summary>
        /// Enumerates a list copy of the values, so later changes to the cache do not affect an
        /// enumeration in progress.
        /// </summary>
        public IEnumerator<TValue> GetEnumerator() => cache!.Values.ToList().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => cache!.Values.ToList().GetEnumerator();
    }
}
