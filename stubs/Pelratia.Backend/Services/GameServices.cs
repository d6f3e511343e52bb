// Stand-in for the app's backend server, which this project does not hold: games, collections,
// game instances and the import from the catalogue site.
using Grpc.Core;
using Pelratia.Shared;
using Pelratia.Shared.Import;
using Pelratia.Shared.Model;

namespace Pelratia.Backend;

public sealed class GameApi(Store store) : GameService.GameServiceBase
{
    public override Task<GameGetReply> Get(GameGetRequest request, ServerCallContext context) => store.Run(() =>
        new GameGetReply { Games = { Store.Bulk(request.Id, id => store.Games.GetValueOrDefault(id)?.Clone(), "game") } });

    /// <summary>A link to the game's page on the catalogue site, and to an online table where the catalogue lists one.</summary>
    public override Task<GameGetResourcesReply> GetResources(GameGetResourcesRequest request, ServerCallContext context) => store.Run(() =>
    {
        var game = store.Game(request.Id);
        var reply = new GameGetResourcesReply();
        if (game.ExternalId > 0 && store.Settings.CatalogueSite != "")
            reply.Resources.Add(new Resource { Type = ResourceType.Boardgamegeek, Source = store.Settings.CatalogueSite + game.ExternalId });
        if (store.Catalogue.ByExternalId(game.ExternalId)?.Online is { } online && store.Settings.PlaySite != "")
            reply.Resources.Add(new Resource
            {
                Type = ResourceType.Tabletopia, Source = store.Settings.PlaySite + game.ExternalId,
                Tags = { online == "free" ? ResourceTag.Free : ResourceTag.Premium },
            });
        return reply;
    });

    /// <summary>The copies of the game in the caller's collection and in their friends' (searchable ones only).</summary>
    public override Task<GameGetKnownInstancesReply> GetKnownInstances(GameGetKnownInstancesRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        store.Game(request.Id);
        var mine = store.InstancesOf(me.CollectionRef);
        var friends = me.Friends.SelectMany(f => store.InstancesOf(store.Accounts[f].CollectionRef)).Where(i => i.Searchable);
        return new GameGetKnownInstancesReply { Instances = { mine.Concat(friends).Where(i => i.MetaRef == request.Id).Select(i => store.InstanceRef(i.Ref)) } };
    });

    /// <summary>MOSTOWNED: games by how many collections own them, ties by id; Value is that count.</summary>
    public override Task<GameGetListReply> GetList(GameGetListRequest request, ServerCallContext context) => store.Run(() =>
    {
        if (request.Type != GameListType.Mostowned) throw Fail.Invalid($"Unknown list {request.Type}");
        var ranked = store.Games.Keys.Select(id => (Id: id, Owners: store.OwnerCount(id)))
            .OrderByDescending(e => e.Owners).ThenBy(e => e.Id).Take(request.Limit > 0 ? request.Limit : 100);
        return new GameGetListReply { Entries = { ranked.Select((e, i) => new GameListEntry { Id = e.Id, Rank = i + 1, Value = e.Owners }) } };
    });
}

public sealed class CollectionApi(Store store) : CollectionService.CollectionServiceBase
{
    public override Task<CollectionGetReply> Get(CollectionGetRequest request, ServerCallContext context) => store.Run(() =>
        new CollectionGetReply { Collections = { Store.Bulk(request.Refs, id => store.Collections.GetValueOrDefault(id) is { } c ? ToMessage(c) : null, "collection") } });

    /// <summary>
    /// Adds a copy of each game, in the request's order. A game not yet stored (Ref -1) is matched to
    /// the catalogue by its external id, or else stored as it was sent.
    /// </summary>
    public override Task<CollectionAddReply> Add(CollectionAddRequest request, ServerCallContext context) => store.Run(() =>
    {
        var collection = store.Changeable(store.Caller(context), request.CollectionRef);
        var games = request.Games.Select(Resolve).ToList();
        return new CollectionAddReply { Games = { games.Select(g => store.AddInstance(collection, g, Source.Native).Clone()) } };
    });

    public override Task<CollectionUpdateReply> Update(CollectionUpdateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var collection = store.Changeable(store.Caller(context), request.CollectionRef);
        foreach (var (instance, sent) in request.Games.Select(g => (Own(collection, g.Ref), g)).ToList())
        {
            instance.Comment = sent.Comment;
            instance.Language = sent.Language;
            instance.Group = sent.Group;
            instance.Searchable = sent.Searchable;
        }
        return new CollectionUpdateReply();
    });

    public override Task<CollectionRemoveReply> Remove(CollectionRemoveRequest request, ServerCallContext context) => store.Run(() =>
    {
        var collection = store.Changeable(store.Caller(context), request.CollectionRef);
        foreach (var id in request.Games.Select(g => Own(collection, g.Ref).Ref).ToList()) store.RemoveInstance(id);
        return new CollectionRemoveReply();
    });

    private Collection ToMessage(CollectionRecord c) =>
        new() { Ref = c.Id, Owner = c.Owner.Clone(), Games = { c.Instances.Select(store.InstanceRef) } };

    private GameInstance Own(CollectionRecord collection, int id)
    {
        if (!store.InstanceCollection.TryGetValue(id, out var owner)) throw Fail.NotFound($"No game instance {id}");
        return owner == collection.Id ? store.Instances[id] : throw Fail.Denied($"Game instance {id} is not in this collection");
    }

    private GameMeta Resolve(GameMeta sent)
    {
        if (sent.Ref > 0) return store.Game(sent.Ref);
        if (sent.ExternalId > 0 && store.Games.Values.FirstOrDefault(g => g.ExternalId == sent.ExternalId) is { } known) return known;
        if (string.IsNullOrWhiteSpace(sent.Title)) throw Fail.Invalid("A new game needs a title");
        var game = sent.Clone();
        game.Ref = store.NextId(store.Games);
        store.Games[game.Ref] = game;
        return game;
    }
}

public sealed class InstanceApi(Store store) : InstanceService.InstanceServiceBase
{
    public override Task<InstanceGetReply> GetInstance(InstanceGetRequest request, ServerCallContext context) => store.Run(() =>
        new InstanceGetReply { Games = { Store.Bulk(request.Instances, id => store.Instances.GetValueOrDefault(id)?.Clone(), "game instance") } });
}

public sealed class ImportApi(Store store) : ImportService.ImportServiceBase
{
    /// <summary>
    /// Compares the catalogue-site user's games with the caller's collection: owned there only is
    /// Added, in both is Exists, imported here (source catalogue site) but gone there is Removed.
    /// A user name the catalogue site does not know (or none) is NotFound, as the site answers it.
    /// </summary>
    public override Task<FetchDiffReply> FetchDif(FetchDiffRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var reply = new FetchDiffReply();
        if (!store.Catalogue.Users.TryGetValue(request.Username.Trim(), out var there)) throw Fail.NotFound($"No user '{request.Username.Trim()}' on the catalogue site");
        var here = store.InstancesOf(me.CollectionRef).ToList();
        foreach (var externalId in there.Distinct())
        {
            var title = store.Catalogue.ByExternalId(externalId)?.Title ?? "";
            var instance = here.FirstOrDefault(i => store.Games[i.MetaRef].ExternalId == externalId);
            reply.Differences.Add(instance is null
                ? new ImportDiff { Added = new GameDiffAdded { ExternalId = externalId }, Title = title }
                : new ImportDiff { Exists = new GameDiffNone { InstanceId = instance.Ref }, Title = title });
        }
        foreach (var instance in here.Where(i => i.Source == Source.Boardgamegeek && !there.Contains(store.Games[i.MetaRef].ExternalId)))
            reply.Differences.Add(new ImportDiff { Removed = new GameDiffRemoved { InstanceId = instance.Ref }, Title = store.Games[instance.MetaRef].Title });
        return reply;
    });

    /// <summary>
    /// Adds and removes what the actions say. Exists actions, games the catalogue does not hold and
    /// games already in the collection are counted as Ignored.
    /// </summary>
    public override Task<ResolveDiffReply> ResolveDiff(ResolveDiffRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        if (request.Actions.Count > 100) throw Fail.Invalid("At most 100 actions a request");
        var collection = store.Changeable(me, me.CollectionRef);
        var removals = request.Actions.Where(a => a.DiffTypeCase == ImportDiff.DiffTypeOneofCase.Removed).Select(a => a.Removed.InstanceId);
        if (removals.Any(id => store.InstanceCollection.TryGetValue(id, out var owner) && owner != collection.Id))
            throw Fail.Denied("Only your own games can be removed");
        var reply = new ResolveDiffReply();
        foreach (var action in request.Actions)
        {
            switch (action.DiffTypeCase)
            {
                case ImportDiff.DiffTypeOneofCase.Added:
                    var game = store.Games.Values.FirstOrDefault(g => g.ExternalId == action.Added.ExternalId && store.Catalogue.ByExternalId(g.ExternalId) is not null);
                    if (game is null || collection.Instances.Any(i => store.Instances[i].MetaRef == game.Ref)) reply.Ignored++;
                    else reply.Added.Add(store.InstanceRef(store.AddInstance(collection, game, Source.Boardgamegeek).Ref));
                    break;
                case ImportDiff.DiffTypeOneofCase.Removed:
                    var id = action.Removed.InstanceId;
                    if (!store.InstanceCollection.ContainsKey(id)) { reply.Ignored++; break; }
                    reply.Removed.Add(store.InstanceRef(id));
                    store.RemoveInstance(id);
                    break;
                default:
                    reply.Ignored++;
                    break;
            }
        }
        return reply;
    });
}
