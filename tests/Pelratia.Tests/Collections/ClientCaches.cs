using Pelratia.Client.Repo;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Collections;

/// <summary>
/// The client's reference caches are static, and each test starts a new backend whose ids start again
/// at 1: a test that reads collections or game instances starts with empty caches.
/// </summary>
internal static class ClientCaches
{
    public static void Clear()
    {
        new ReferenceCache<Collection>().Clear();
        new ReferenceCache<GameInstance>().Clear();
        new ReferenceCache<GameMeta>().Clear();
        new ReferenceCache<User>().Clear();
    }
}
