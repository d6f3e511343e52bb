// Stand-in for the app's backend server, which this project does not hold: its settings and its
// in-memory store. One lock guards the whole store; every service does its work inside Store.Run.
using System.Security.Cryptography;
using Grpc.Core;
using Pelratia.Shared.Model;

namespace Pelratia.Backend;

/// <summary>
/// The stand-in's own settings (appsettings.json): where it listens, which user names are admins and
/// supporters, the catalogue site's address for game links, the announcements it shows, and each
/// place's own account (PlaceAccounts: place slug → user name; that user's collection is the place's)
/// and its operating hours (PlaceHours: place slug → time zone and weekly open spans, as TimeSchedule).
/// </summary>
public sealed class BackendSettings
{
    public int Port { get; set; } = 5443;
    public List<string> Admins { get; set; } = [];
    public List<string> Supporters { get; set; } = [];
    public string CatalogueSite { get; set; } = "";
    public string PlaySite { get; set; } = "";
    public List<AnnouncementSetting> Announcements { get; set; } = [];
    // Keyed by place slug, which places match whatever its case.
    public Dictionary<string, string> PlaceAccounts { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, TimeSchedule> PlaceHours { get; set; } = new(StringComparer.OrdinalIgnoreCase);
}

/// <summary>
/// An announcement shown on each day from From to To (both included); a missing end is open.
/// </summary>
public sealed class AnnouncementSetting
{
    public AnnouncementType Type { get; set; } = AnnouncementType.Info;
    public string Title { get; set; } = "";
    public string Text { get; set; } = "";
    public string? LinkUrl { get; set; }
    public string? LinkText { get; set; }
    public DateOnly? From { get; set; }
    public DateOnly? To { get; set; }
}

public sealed class Account
{
    public int Id;
    public string Username = "";
    /// <summary>The SHA-256 lowercase hex string the client sends, stored and compared as it is.</summary>
    public string Password = "";
    public string? DisplayName, Email, BggUsername;
    public DiceAvatar? Avatar;
    public int CollectionRef;
    /// <summary>The badges an admin gave, one per type.</summary>
    public readonly List<Badge> Badges = [];
    public readonly HashSet<int> Friends = [], Outgoing = [], Followed = [];
    public readonly List<string> SecretKeys = [];

    /// <summary>
    /// The avatar is the stand-in's placeholder picture (it has no avatar generator); its address names
    /// the avatar's seed, which is the user's name until they pick one: the client reads a name in the
    /// address as the default avatar.
    /// </summary>
    public User ToUser() => new()
    {
        Ref = Id, CollectionRef = CollectionRef, Name = DisplayName ?? Username,
        Image = "images/placeholder.svg?seed=" + (Avatar is { Seed: not "" } ? Avatar.Seed : DisplayName ?? Username),
    };
}

public sealed class CollectionRecord
{
    public int Id;
    public OwnerRef Owner = new();
    public readonly List<int> Instances = [];
}

public sealed class PollRecord
{
    public int Id, Owner;
    public string Title = "";
    public PollSettings Settings = new();
    public readonly List<int> Metas = [];
    /// <summary>Each voter's games, best first.</summary>
    public readonly Dictionary<int, List<int>> Votes = [];

    public Poll ToPoll() => new()
    {
        Ref = Id,
        Title = Title,
        Settings = Settings.Clone(),
        Results =
        {
            Metas.Select(meta => new PollResult
            {
                MetaRef = meta,
                Votes = { Votes.Where(v => v.Value.Contains(meta)).Select(v => new PollVote { UserRef = v.Key, Rank = v.Value.IndexOf(meta) + 1 }) },
            }),
        },
    };
}

public static class Fail
{
    public static RpcException NotFound(string detail) => new(new Status(StatusCode.NotFound, detail));
    public static RpcException Denied(string detail) => new(new Status(StatusCode.PermissionDenied, detail));
    public static RpcException Invalid(string detail) => new(new Status(StatusCode.InvalidArgument, detail));
    public static RpcException Exists(string detail) => new(new Status(StatusCode.AlreadyExists, detail));
    public static RpcException Unauthenticated() => new(new Status(StatusCode.Unauthenticated, "Please sign in first"));
}

public sealed class Store
{
    private readonly object gate = new();
    private readonly Dictionary<object, int> lastIds = [];

    public Store(Catalogue catalogue, BackendSettings settings)
    {
        Catalogue = catalogue;
        Settings = settings;
        foreach (var game in catalogue.Games) Games[game.Ref] = game.Clone();
        lastIds[Games] = Games.Keys.DefaultIfEmpty().Max();
    }

    public Catalogue Catalogue { get; }
    public BackendSettings Settings { get; }
    public Dictionary<int, Account> Accounts { get; } = [];
    public Dictionary<string, int> RefreshTokens { get; } = [];
    public Dictionary<string, (int User, DateTime Expires)> BearerTokens { get; } = [];
    public Dictionary<int, CollectionRecord> Collections { get; } = [];
    public Dictionary<int, GameMeta> Games { get; } = [];
    public Dictionary<int, GameInstance> Instances { get; } = [];
    public Dictionary<int, int> InstanceCollection { get; } = [];
    public Dictionary<int, GameEvent> Events { get; } = [];
    public Dictionary<int, PollRecord> Polls { get; } = [];
    public Dictionary<int, HaulingList> HaulingLists { get; } = [];
    public Dictionary<int, Place> Places { get; } = [];

    /// <summary>
    /// Runs one call's work under the store's lock. Replies must hold copies (Clone) of stored
    /// messages, since they are written out after the lock is released.
    /// </summary>
    public Task<T> Run<T>(Func<T> work)
    {
        lock (gate) return Task.FromResult(work());
    }

    public int NextId(object table) => lastIds[table] = lastIds.GetValueOrDefault(table) + 1;

    public static string NewToken() => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32));

    /// <summary>
    /// The account of the call's bearer token; Unauthenticated without a valid one.
    /// </summary>
    public Account Caller(ServerCallContext context)
    {
        var header = context.RequestHeaders.GetValue("authorization");
        if (header is null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) throw Fail.Unauthenticated();
        if (!BearerTokens.TryGetValue(header["Bearer ".Length..].Trim(), out var token) || token.Expires <= DateTime.UtcNow
            || !Accounts.TryGetValue(token.User, out var account)) throw Fail.Unauthenticated();
        return account;
    }

    public bool IsAdmin(Account account) => Settings.Admins.Contains(account.Username, StringComparer.OrdinalIgnoreCase);

    public Account Account(int id) => Accounts.TryGetValue(id, out var account) ? account : throw Fail.NotFound($"No user {id}");

    public Account? FindAccount(string username) =>
        Accounts.Values.FirstOrDefault(a => string.Equals(a.Username, username.Trim(), StringComparison.OrdinalIgnoreCase));

    public GameMeta Game(int id) => Games.TryGetValue(id, out var game) ? game : throw Fail.NotFound($"No game {id}");

    public CollectionRecord NewCollection(OwnerRef owner)
    {
        var collection = new CollectionRecord { Id = NextId(Collections), Owner = owner };
        Collections[collection.Id] = collection;
        return collection;
    }

    /// <summary>
    /// The collection, if the caller may change it: a user's own, or a place's for whoever manages the place.
    /// </summary>
    public CollectionRecord Changeable(Account caller, int collectionRef)
    {
        if (!Collections.TryGetValue(collectionRef, out var collection)) throw Fail.NotFound($"No collection {collectionRef}");
        var allowed = collection.Owner.OwnerCase == OwnerRef.OwnerOneofCase.UserRef
            ? collection.Owner.UserRef == caller.Id
            : Places.TryGetValue(collection.Owner.PlaceRef, out var place) && ManagesPlace(caller, place);
        return allowed ? collection : throw Fail.Denied("This collection is not yours");
    }

    /// <summary>
    /// The place's own account (the user whose collection is the place's collection) or an admin.
    /// </summary>
    public bool ManagesPlace(Account caller, Place place) => caller.CollectionRef == place.CollectionRef || IsAdmin(caller);

    /// <summary>
    /// The user the settings name as the place's own account (PlaceAccounts, by slug), if that user has an account.
    /// </summary>
    public Account? PlaceAccount(string slug) =>
        Settings.PlaceAccounts.TryGetValue(slug, out var username) ? FindAccount(username) : null;

    /// <summary>
    /// The operating hours the settings give the place (PlaceHours, by slug); none when they give none.
    /// </summary>
    public TimeSchedule? PlaceHours(string slug) =>
        Settings.PlaceHours.GetValueOrDefault(slug)?.Clone();

    /// <summary>
    /// The place whose own account the settings name this user, if that place exists.
    /// </summary>
    public Place? PlaceOfAccount(string username) =>
        Places.Values.FirstOrDefault(p => Settings.PlaceAccounts.TryGetValue(p.Slug, out var account)
            && string.Equals(account, username, StringComparison.OrdinalIgnoreCase));

    public GameInstance AddInstance(CollectionRecord collection, GameMeta game, Source source)
    {
        var instance = new GameInstance
        {
            Ref = NextId(Instances), MetaRef = game.Ref, ExternalRef = game.ExternalId, Source = source,
            AddedDate = DateTime.UtcNow.ToString("yyyy-MM-dd"), Searchable = true,
        };
        Instances[instance.Ref] = instance;
        InstanceCollection[instance.Ref] = collection.Id;
        collection.Instances.Add(instance.Ref);
        return instance;
    }

    public void RemoveInstance(int id)
    {
        if (InstanceCollection.Remove(id, out var collection)) Collections[collection].Instances.Remove(id);
        Instances.Remove(id);
    }

    public GameInstanceRef InstanceRef(int id)
    {
        var instance = Instances[id];
        return new() { InstanceRef = id, MetaRef = instance.MetaRef, Owner = Collections[InstanceCollection[id]].Owner.Clone(), Searchable = instance.Searchable };
    }

    public IEnumerable<GameInstance> InstancesOf(int collectionRef) =>
        Collections.TryGetValue(collectionRef, out var collection) ? collection.Instances.Select(i => Instances[i]) : [];

    /// <summary>How many collections hold at least one copy of the game.</summary>
    public int OwnerCount(int metaRef) => Collections.Values.Count(c => c.Instances.Any(i => Instances[i].MetaRef == metaRef));

    /// <summary>
    /// Builds a bulk reply: each requested id once, unknown ids left out, and NotFound when the
    /// request names a single id that is unknown (the client calls First() on single-id replies).
    /// </summary>
    public static List<T> Bulk<T>(IEnumerable<int> ids, Func<int, T?> find, string what) where T : class
    {
        var distinct = ids.Distinct().ToList();
        var found = distinct.Select(find).OfType<T>().ToList();
        if (distinct.Count == 1 && found.Count == 0) throw Fail.NotFound($"No {what} {distinct[0]}");
        return found;
    }
}
