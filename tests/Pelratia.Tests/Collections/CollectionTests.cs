/*
 * Exercises the game collection end to end: the client's ICollectionManager, the GameCollection
 * module's ModuleState with its Submit, and the rendered MudBlazor pages and dialogs. Each test
 * starts its own in-process app and signs up a fresh user, so collections never leak between
 * tests. Games are taken from the seeded catalogue by Ref; a GameMeta with Ref -1 and an
 * ExternalId is a catalogue game the server does not hold yet. Most tests change state on the
 * client and then read it back from the server, often with forceRefresh, so that client caches
 * cannot hide a missing save.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using Pelratia.Client.AppState;
using Pelratia.Client.Components.GameDetail;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Model;
using Pelratia.Client.Modules.GameCollection;
using Pelratia.Client.Pages;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Shared;
using Pelratia.Shared.Model;
using EntityModifications = Pelratia.Client.Modules.GameCollection.GameCollection.ModuleState.EntityModifications;

namespace Pelratia.Tests.Collections;

public class CollectionTests
{
    [Fact]
    public async Task GamesFoundOnTheCatalogueSiteAreAddedReadBackAndOneIsRemoved()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var manager = app.Get<ICollectionManager>();

        // The search provider lists catalogue matches; as checked below, they come back with Ref
        // -1, that is, not yet stored.
        var found = await app.Get<IAsyncSearchProvider>().Search("cat").ToListAsync();
        var picked = found.Where(g => g.Title is "Cattle Drive" or "Copper Catapults").ToArray();
        var added = (await manager.Add(picked)).ToList();
        var both = await manager.Get();
        // Only Copper Catapults must remain, which pins down which copy Add returned first.
        await manager.Remove(added[0]);
        var left = await manager.Get();

        Assert.All(picked, g => Assert.Equal(-1, g.Ref));
        Assert.Equal(["Cattle Drive", "Copper Catapults"], both.Select(e => e.Meta.Title).Order());
        Assert.Equal("Copper Catapults", Assert.Single(left).Meta.Title);
    }

    [Fact]
    public async Task SubmitAddsNewRowsThenUpdatesTheEditedOnesThenRemovesTheDeletedOnes()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var manager = app.Get<ICollectionManager>();
        await manager.Add(new GameMeta { Ref = 2 }, new GameMeta { Ref = 4 });
        // ModuleState wraps each stored copy in an editable row for the signed-in user.
        var state = new GameCollection.ModuleState(GlobalState.CurrentUser, await manager.Get());

        var kept = state.Entities.Single(e => e.Info.Title == "Cattle Drive");
        kept.Group = "Favourites";
        kept.Instance.Comment = "Lent to Sam";
        var gone = state.Entities.Single(e => e.Info.Title == "Copper Catapults");
        // Deleting takes two steps here: the row leaves Entities and goes into Deleted, which is
        // what Submit removes on the server.
        state.Entities.Remove(gone);
        state.Deleted.Add(gone);
        // Two new rows: the first left as found, the second hidden before saving.
        var plain = new EntityModifications(new GameMeta { Ref = -1, ExternalId = 91006, Title = "Lantern Harbour" });
        var hidden = new EntityModifications(new GameMeta { Ref = -1, ExternalId = 91009, Title = "Midnight Ferry" });
        hidden.Instance.Hidden = true;
        state.Entities.AddRange([plain, hidden]);

        // Submit reports success with true; afterwards the server must hold the old copy with its
        // edits and both new games.
        Assert.True(await state.Submit(manager));
        var after = (await manager.Get()).ToDictionary(e => e.Meta.Title);

        Assert.Equal(["Cattle Drive", "Lantern Harbour", "Midnight Ferry"], after.Keys.Order());
        Assert.Equal(("Favourites", "Lent to Sam"), (after["Cattle Drive"].Game.Group, after["Cattle Drive"].Game.Comment));
        Assert.False(after["Lantern Harbour"].Game.Hidden);
        // The Hidden flag set on the new row before saving is kept when the row is created.
        Assert.True(after["Midnight Ferry"].Game.Hidden);
    }

    [Fact]
    public async Task AResetRowIsSavedWithoutTheGroupGivenBeforeTheReset()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var manager = app.Get<ICollectionManager>();
        await manager.Add(new GameMeta { Ref = 2 });
        var state = new GameCollection.ModuleState(GlobalState.CurrentUser, await manager.Get());

        var row = state.Entities.Single();
        row.Group = "Favourites";
        // Reset drops the pending group, so the saved copy must keep its empty group.
        row.Reset();
        await state.Submit(manager);

        // forceRefresh skips the client's cache, so the group is read from the server.
        Assert.Equal("", (await app.Get<CachedProxyRepo<GameInstance>>().Get(row.Instance, forceRefresh: true)).Group);
    }

    [Fact]
    public async Task UpdateIsDisabledUntilTheCollectionHasLoadedAndWhileItSaves()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        app.Render<MudPopoverProvider>();
        // Assigned inside the dispatcher lambda below; Click reads it when it runs.
        IRenderedComponent<CollectionPage> page = null;
        Task Click() => page.Find(".mud-button-filled-primary").ClickAsync(new());

        // On the renderer's own thread the page's calls cannot finish between the clicks.
        await app.Renderer.Dispatcher.InvokeAsync(() =>
        {
            page = app.Render<CollectionPage>();
            // This first click falls before the collection has loaded and must be ignored.
            return Click();
        });
        // Loading is done once the primary button reads Update.
        page.WaitForAssertion(() => Assert.Equal("Update", page.Find(".mud-button-filled-primary").TextContent));
        // One unsaved row is added straight to the module's state for the double click to save.
        page.FindComponent<GameCollection>().Instance.State.Entities.Add(new EntityModifications(new GameMeta { Ref = 2 }));
        // Both clicks run in one dispatcher turn, so the second lands while the first save is
        // still running.
        await app.Renderer.Dispatcher.InvokeAsync(() => Task.WhenAll(Click(), Click()));

        // A single stored copy after both clicks is the test's evidence that the second click
        // saved nothing.
        Assert.Single(await app.Get<ICollectionManager>().Get(forceRefresh: true));
    }

    [Fact]
    public async Task DeletingARowInTheEditorQueuesAStoredGameAndDropsANewOne()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var manager = app.Get<ICollectionManager>();
        await manager.Add(new GameMeta { Ref = 2 });
        var state = new GameCollection.ModuleState(GlobalState.CurrentUser, await manager.Get());
        var stored = state.Entities.Single();
        var added = new EntityModifications(new GameMeta { Ref = -1, ExternalId = 91006, Title = "Lantern Harbour" });
        state.Entities.Add(added);

        app.Render<MudPopoverProvider>();
        var editor = app.Render<GameCollection>(p => p.Add(x => x.State, state));
        var table = editor.FindComponent<MudTable<EntityModifications>>().Instance;
        // The editor's table treats cancelling a row edit as deleting it: a stored row is queued
        // in Deleted, while a new row just leaves Entities.
        await editor.InvokeAsync(() => table.RowEditCancel(stored));
        await editor.InvokeAsync(() => table.RowEditCancel(added));
        await state.Submit(manager);

        Assert.Equal([stored], state.Deleted);
        Assert.Empty(state.Entities);
        // The server's collection is empty, so the queued deletion was applied and the dropped new
        // row was never created.
        Assert.Empty(await manager.Get(forceRefresh: true));
    }

    [Fact]
    public async Task KnownCopiesAreJoinedToTheirGamesAndOwnersAndCopiesOfUnknownOwnersAreLeftOut()
    {
        await using var app = await ClientApp.StartAsync();
        var manager = app.Get<ICollectionManager>();
        var accounts = app.Get<AccountManager>();
        // Each call acts as the user last signed in, so the order of sign-ins decides who adds
        // games and who sends or accepts the friend request.
        await app.SignUpAsync("mia");
        var mia = GlobalState.CurrentUser!;
        await manager.Add(new GameMeta { Ref = 2 }, new GameMeta { Ref = 9 });
        await app.SignUpAsync("ben");
        var ben = GlobalState.CurrentUser!;
        await accounts.SendFriendRequest(mia);
        await app.SignInAsync("mia");
        await accounts.AcceptFriendRequest(ben);
        await app.SignInAsync("ben");
        await manager.Add(new GameMeta { Ref = 2 });

        // Ben may see the copies of Ref 2 held by himself and by his friend Mia; her Ref 9 copy is
        // not asked for.
        var known = await app.Get<GameService.GameServiceClient>().GetKnownInstancesAsync(new GameGetKnownInstancesRequest { Id = 2 });
        // A copy whose owner 999 is not a known account reuses a real instance ref, so only its
        // owner is unknown.
        var stranger = new GameInstanceRef { InstanceRef = known.Instances[0].InstanceRef, MetaRef = 2, Owner = new OwnerRef { UserRef = 999 } };
        var entities = await app.Get<IGameEntityMaterializer>().Materialize(known.Instances.Append(stranger).ToList());

        // Exactly the two friends' copies come back; the stranger's copy is left out.
        Assert.Equal([ben.Name, mia.Name], entities.Select(e => e.Owner.Name).Order());
        Assert.All(entities, e => Assert.Equal(("Cattle Drive", e.Meta.Ref), (e.Meta.Title, e.Game.MetaRef)));
    }

    [Fact]
    public async Task TheGameSearchMarksGamesAlreadyInTheCollectionByTheirCatalogueId()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        app.Render<MudPopoverProvider>();
        var dialogs = app.Render<MudDialogProvider>();
        var chosen = new List<GameMeta>();

        // This user has added nothing, so the only thing that can mark a row as in the collection
        // is the list of catalogue ids passed here.
        await dialogs.InvokeAsync(() => { _ = CommonDialogs.SearchGameMeta(app.Get<IDialogService>(), g => { chosen.Add(g); return Task.CompletedTask; }, [91002]); });
        var search = dialogs.FindComponent<SearchGameMetaDialog>();
        // Invoking the debounce callback directly starts the search without waiting for the text
        // field's timer.
        await search.InvokeAsync(() => search.FindComponent<MudTextField<string>>().Instance.OnDebounceIntervalElapsed.InvokeAsync("cat"));
        search.WaitForAssertion(() => Assert.Equal(6, search.FindAll("tbody tr").Count));
        // Rows are keyed by their bold title, so each game can be found by name.
        var rows = search.FindAll("tbody tr").ToDictionary(r => r.QuerySelector("b")!.TextContent);
        await rows["Copper Catapults"].QuerySelector("button")!.ClickAsync(new());

        Assert.Contains("(in collection)", rows["Cattle Drive"].TextContent);
        Assert.Equal(["Cattle Drive"], rows.Where(r => r.Value.TextContent.Contains("(in collection)")).Select(r => r.Key));
        // Clicking a row's button hands that game to the callback given to the dialog.
        Assert.Equal("Copper Catapults", Assert.Single(chosen).Title);
    }

    [Fact]
    public async Task TheDetailsOfOwnCopiesShowThemAndTheirCommentIsEditedThere()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var manager = app.Get<ICollectionManager>();
        await manager.Add(new GameMeta { Ref = 2 });
        var copy = (await manager.Get()).Single();
        // The row knows its owner by the signed-in user the browser keeps in local storage.
        app.KeepSignedInUser();
        // Awaited so the authentication state, built from the kept user, is ready before the
        // dialog renders its rows.
        await app.Get<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        var dialogs = app.Render<MudDialogProvider>();

        // The dialog's task finishes only when the dialog closes, so it is discarded and the test
        // goes on while the dialog is open.
        await dialogs.InvokeAsync(() => { _ = app.Get<CommonDialogService>().ShowInstanceDetails(copy); });
        IRenderedComponent<GameInstanceDetailRow> Row() => dialogs.FindComponent<GameInstanceDetailRow>();
        // The row's first button opens the comment for editing.
        await Row().Find("button").ClickAsync(new());
        Row().Find("textarea").Change("Lent to Sam");
        await Row().FindAll("button").Single(b => b.TextContent == "Save").ClickAsync(new());
        // The textarea goes away once saving is done.
        dialogs.WaitForAssertion(() => Assert.Empty(Row().FindAll("textarea")));

        Assert.Contains("<b>You</b> own this!", Row().Markup);
        Assert.Equal("Lent to Sam", (await manager.Get()).Single().Game.Comment);
    }
}
