using BoardGamer.BoardGameGeek;
using BoardGamer.BoardGameGeek.BoardGameGeekXmlApi2;
using Grpc.Core;
using Pelratia.Shared;
using Pelratia.Shared.Auth;
using Pelratia.Shared.Import;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Backend;

/// <summary>Rules of the backend stand-in that the client's code relies on.</summary>
public class BackendRulesTests
{
    [Fact]
    public async Task CallsThatNeedAnAccountAnswerUnauthenticatedWithoutAValidBearerToken()
    {
        await using var host = await BackendHost.StartAsync();
        var friends = new FriendService.FriendServiceClient(host.Channel);

        var none = await Assert.ThrowsAsync<RpcException>(() => friends.GetFriendsAsync(new()).ResponseAsync);
        var forged = await Assert.ThrowsAsync<RpcException>(() => friends.GetFriendsAsync(new(), new Metadata { { "Authorization", "Bearer nope" } }).ResponseAsync);
        var (_, bearer) = await host.SignUpAsync("ada");

        Assert.Equal(StatusCode.Unauthenticated, none.StatusCode);
        Assert.Equal(StatusCode.Unauthenticated, forged.StatusCode);
        Assert.Empty((await friends.GetFriendsAsync(new(), bearer)).Friends);
        // Public reads need no token.
        Assert.Single((await new GameService.GameServiceClient(host.Channel).GetAsync(new GameGetRequest { Id = { 1 } })).Games);
    }

    [Fact]
    public async Task ThePasswordIsTheClientsSha256HexStoredAndComparedAsSuch()
    {
        await using var host = await BackendHost.StartAsync();
        var accounts = new AccountService.AccountServiceClient(host.Channel);
        var auth = new AuthService.AuthServiceClient(host.Channel);

        var (signedIn, bearer) = await host.SignUpAsync("ada", "correct horse");
        var taken = await Assert.ThrowsAsync<RpcException>(() => accounts.CreateAsync(new AccountCreateRequest { Username = "ADA", Password = BackendHost.Hash("x") }).ResponseAsync);
        var plain = await Assert.ThrowsAsync<RpcException>(() => accounts.CreateAsync(new AccountCreateRequest { Username = "bob", Password = "correct horse" }).ResponseAsync);
        var wrong = await Assert.ThrowsAsync<RpcException>(() => auth.AuthenticateAsync(new AuthRequest { Username = "ada", Password = BackendHost.Hash("wrong horse") }).ResponseAsync);
        var refreshed = await auth.RefreshTokenAsync(new RefreshTokenRequest { Token = signedIn.User.Token });
        var unknown = await Assert.ThrowsAsync<RpcException>(() => auth.RefreshTokenAsync(new RefreshTokenRequest { Token = new RefreshToken { Value = "nope" } }).ResponseAsync);

        Assert.Equal(("ada", AuthRole.User), (signedIn.User.Username, signedIn.User.Role));
        Assert.InRange(new DateTime(signedIn.Token.ExpirationTick), DateTime.UtcNow, DateTime.UtcNow.AddDays(1));
        Assert.Equal(StatusCode.AlreadyExists, taken.StatusCode);
        Assert.Equal(StatusCode.InvalidArgument, plain.StatusCode);
        Assert.Equal(StatusCode.PermissionDenied, wrong.StatusCode);
        Assert.NotEqual(signedIn.Token.Value, refreshed.Token.Value);
        Assert.Equal(StatusCode.PermissionDenied, unknown.StatusCode);

        await accounts.UpdatePasswordAsync(new UpdatePasswordRequest { OldPassword = BackendHost.Hash("correct horse"), NewPassword = BackendHost.Hash("battery staple") }, bearer);
        await auth.AuthenticateAsync(new AuthRequest { Username = "ada", Password = BackendHost.Hash("battery staple") });
        var deleted = await accounts.DeleteAccountAsync(new DeleteAccountRequest { Username = "ada", Password = BackendHost.Hash("battery staple") }, bearer);
        Assert.Equal(signedIn.User.Id, deleted.Ref);
        await Assert.ThrowsAsync<RpcException>(() => auth.AuthenticateAsync(new AuthRequest { Username = "ada", Password = BackendHost.Hash("battery staple") }).ResponseAsync);
    }

    [Fact]
    public async Task BulkReadsReturnEachItemOnceAndNotFoundForAnUnknownSingleId()
    {
        await using var host = await BackendHost.StartAsync();
        var (ada, bearer) = await host.SignUpAsync("ada");
        var me = (await new AccountService.AccountServiceClient(host.Channel).MeAsync(new(), bearer)).User;
        var added = await new CollectionService.CollectionServiceClient(host.Channel).AddAsync(
            new CollectionAddRequest { CollectionRef = me.CollectionRef, Games = { new GameMeta { Ref = 2 }, new GameMeta { Ref = 1 } } }, bearer);

        var games = await new GameService.GameServiceClient(host.Channel).GetAsync(new GameGetRequest { Id = { 2, 1, 2, 424242 } });
        var users = await new UserService.UserServiceClient(host.Channel).GetUsersAsync(new UsersGetRequest { Users = { ada.User.Id, ada.User.Id } });
        var collections = await new CollectionService.CollectionServiceClient(host.Channel).GetAsync(new CollectionGetRequest { Refs = { me.CollectionRef, me.CollectionRef } });
        var instances = await new InstanceService.InstanceServiceClient(host.Channel).GetInstanceAsync(new InstanceGetRequest { Instances = { added.Games.Select(g => g.Ref), added.Games.Select(g => g.Ref) } });
        var missing = await Assert.ThrowsAsync<RpcException>(() => new UserService.UserServiceClient(host.Channel).GetUsersAsync(new UsersGetRequest { Users = { 424242 } }).ResponseAsync);

        Assert.Equal([2, 1], added.Games.Select(g => g.MetaRef));
        Assert.Equal([2, 1], games.Games.Select(g => g.Ref));
        Assert.Equal("ada", Assert.Single(users.Users).Name);
        Assert.Equal(added.Games.Select(g => g.Ref), Assert.Single(collections.Collections).Games.Select(g => g.InstanceRef));
        Assert.Equal(2, instances.Games.Count);
        Assert.Equal(StatusCode.NotFound, missing.StatusCode);
    }

    [Fact]
    public async Task OnlyAnAdminNamedInTheSettingsCreatesPlaces()
    {
        await using var host = await BackendHost.StartAsync();
        var places = new PlaceService.PlaceServiceClient(host.Channel);
        var (boss, bossBearer) = await host.SignUpAsync("boss");
        var (_, adaBearer) = await host.SignUpAsync("ada");
        var create = new PlaceCreateRequest { Details = new PlaceSettings { Slug = "dice-den", Title = "Dice Den", Type = PlaceType.Cafe } };

        var denied = await Assert.ThrowsAsync<RpcException>(() => places.CreateAsync(create, adaBearer).ResponseAsync);
        var created = (await places.CreateAsync(create, bossBearer)).Place;
        var again = await Assert.ThrowsAsync<RpcException>(() => places.CreateAsync(create, bossBearer).ResponseAsync);
        var bySlug = (await places.GetAsync(new PlaceGetRequest { Slug = "dice-den" })).Place;
        var collection = (await new CollectionService.CollectionServiceClient(host.Channel).GetAsync(new CollectionGetRequest { Refs = { created.CollectionRef } })).Collections[0];

        Assert.Equal(AuthRole.Admin, boss.User.Role);
        Assert.Equal(StatusCode.PermissionDenied, denied.StatusCode);
        Assert.Equal(StatusCode.AlreadyExists, again.StatusCode);
        Assert.Equal(created, bySlug);
        Assert.Equal(created.Ref, collection.Owner.PlaceRef);
    }

    [Fact]
    public async Task CatalogueSiteSearchThingAndImportComputeFromTheCatalogueData()
    {
        await using var host = await BackendHost.StartAsync();
        var site = new BoardGameGeekXmlApi2Client(new HttpClient(host.Server.CreateHandler()) { BaseAddress = host.Server.BaseAddress });
        var (_, bearer) = await host.SignUpAsync("ada");
        var me = (await new AccountService.AccountServiceClient(host.Channel).MeAsync(new(), bearer)).User;
        var import = new ImportService.ImportServiceClient(host.Channel);

        var search = await site.SearchAsync(new SearchRequest("cat", "boardgame"));
        var thing = (await site.GetThingAsync(new ThingRequest([91001], stats: true))).Result.Single();
        // A game found on the site, not yet stored here (Ref -1), is matched to the catalogue by its external id.
        var added = await new CollectionService.CollectionServiceClient(host.Channel).AddAsync(
            new CollectionAddRequest { CollectionRef = me.CollectionRef, Games = { new GameMeta { Ref = -1, ExternalId = 91006, Title = "Lantern Harbour" } } }, bearer);
        var diff = (await import.FetchDifAsync(new FetchDiffRequest { Username = "meeple_mia" }, bearer)).Differences;
        var resolved = await import.ResolveDiffAsync(new ResolveDiffRequest { Actions = { diff } }, bearer);

        Assert.Contains("Cattle Drive", search.Result.Items.Select(i => i.Name));
        Assert.Equal(("Catacomb Cartographers", 1, 4, 2.6), (thing.Name, thing.MinPlayers, thing.MaxPlayers, thing.Statistics!.Ratings!.AverageWeight));
        Assert.Equal(6, Assert.Single(added.Games).MetaRef);
        Assert.Equal([ImportDiff.DiffTypeOneofCase.Added, ImportDiff.DiffTypeOneofCase.Exists, ImportDiff.DiffTypeOneofCase.Added], diff.Select(d => d.DiffTypeCase));
        Assert.Equal((2, 1), (resolved.Added.Count, resolved.Ignored));
        var unknown = await Assert.ThrowsAsync<RpcException>(() => import.FetchDifAsync(new FetchDiffRequest { Username = "nobody-there" }, bearer).ResponseAsync);
        Assert.Equal(StatusCode.NotFound, unknown.StatusCode);
    }
}
