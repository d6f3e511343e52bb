/*
 * Keeps objects in a static process-wide dictionary under increasing numeric ids and hands out
 * encoded string keys for them. Retrieve leaves the entry in place, while Consume removes it.
 */
using Pelratia.Shared.Utilities;

namespace Pelratia.Client.Shared;

public static class StateContainer
{
  private static readonly Dictionary<long, object> cache = new();
  private static long count = 0;

  const string ENCODING_KEY = "STATE";

  public static string Save(object state)
  {
    // The pre-increment makes 1 the first id, and each Save gets a new one.
    var current = ++count;
    cache[current] = state;

    return MIdEncoder.Encode(current, ENCODING_KEY, 5);
  }

  public static T Retrieve<T>(string key) where T : class
  {
    var realKey = MIdEncoder.Decode(key, ENCODING_KEY);

    // A missing key yields null, but an entry of a different type throws on the cast.
    if (cache.TryGetValue(realKey, out var state))
      return (T)state;

    return null;
  }

  public static T Consume<T>(string key) where T : class
  {
    var realKey = MIdEncoder.Decode(key, ENCODING_KEY);

    if (cache.TryGetValue(realKey, out var state))
    {
      cache.Remove((realKey));
      return (T)state;
    }

    return null;
  }
}
