namespace Pelratia.Shared.Extensions;

using System.Collections.Generic;

/// <summary>
/// Compares two lists by key and reports added, modified and removed items. Each list is enumerated
/// several times, and the lookups make the cost O(old × new).
/// </summary>
public static class EnumerableExtensions
{
    public static Diff<T> DiffBy<T, TKey>(
        this IEnumerable<T> oldVals,   // existing data
        IEnumerable<T> newVals,        // new data
        Func<T, TKey> keySelector)     // extracts the unique id
        where TKey : struct
    {
        var added = new List<T>();
        var modified = new List<T>();
        var removed = new List<T>();

        // Find added + modified
        foreach (var nv in newVals)
        {
            if (nv is null) continue;

            // First old item with the same key. Duplicate keys in the new list each add that same
            // old item again.
            var ov = oldVals.FirstOrDefault(ov =>
                keySelector(ov).Equals(keySelector(nv)));

            // Modified holds the old item, not the new one, so callers needing the updated values
            // must look them up by key.
            if (ov != null)
                modified.Add(ov);   // existed in both → treat as "modified"
            else
                added.Add(nv);      // exists only in new list
        }

        // Find removed (exists in old but not in new)
        foreach (var ov in oldVals)
        {
            // Removed is computed separately from the first loop, so an old key absent from the
            // new list lands here only.
            if (!newVals.Any(n => keySelector(n).Equals(keySelector(ov))))
            {
                removed.Add(ov);
            }
        }

        return new Diff<T>
        {
            Added = added,
            Modified = modified,
            Removed = removed
        };
    }
}
