/*
 * Output buckets of DiffBy; every default is an empty array, and Add on it throws.
 */
namespace Pelratia.Shared.Extensions;

public class Diff<T>
{
    public ICollection<T> Added { get; set; } = Array.Empty<T>();
    public ICollection<T> Modified { get; set; } = Array.Empty<T>();
    public ICollection<T> Removed { get; set; } = Array.Empty<T>();
}
