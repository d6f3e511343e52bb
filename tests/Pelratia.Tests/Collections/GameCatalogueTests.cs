/*
 * Drives the game catalogue, the game info page and the card grid and masonry views through a
 * started ClientApp, its signed-up users and the game service client. Each test starts and
 * disposes its own ClientApp. Ownership added under one user stays when the next user signs up,
 * which is how game 5 ends with two owners and game 9 with one. Pages are checked through their
 * rendered markup and through the NavigationManager's URI, which the info page rewrites as it
 * resolves a slug.
 */
using Microsoft.AspNetCore.Components;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Components.GameCardGrid;
using Pelratia.Client.Components.GameInfo;
using Pelratia.Client.Components.GameMasonry;
using Pelratia.Client.Model.Search;
using Pelratia.Shared;
using Pelratia.Client.Pages.Game;
using Pelratia.Client.Services;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Collections;

public class GameCatalogueTests
{
    [Fact]
    public async Task TheCatalogueListsTheMostOwnedGamesFirstAndAGameOpensWithItsLinks()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        // The collection manager adds for whoever signed up last, so these two games go to ada and
        // the next sign-up switches to ben.
        await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 9 }, new GameMeta { Ref = 5 });
        await app.SignUpAsync("ben");
        await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 5 });

        var index = app.Render<GameIndexPage>();
        // Twenty cards are expected although only two games are owned, so the index lists
        // catalogue entries beyond the owned ones.
        index.WaitForAssertion(() => Assert.Equal(20, index.FindAll(".mud-card").Count));
        // This clicks the second header, which the later asserts show is game 9, "Midnight Ferry",
        // ranked behind the game with two owners.
        await index.FindAll(".mud-card-header")[1].ClickAsync(new());
        // The URI is read before the info page renders, so the slug is the bare text id; the info
        // page then appends the title, as the last assert checks.
        var slug = app.Get<NavigationManager>().Uri.Split("/game/")[1];
        var game = app.Render<GameInfoPage>(p => p.Add(x => x.Slug, slug));
        game.WaitForAssertion(() => Assert.Contains("Go to BoardGameGeek.com", game.Markup));

        Assert.Equal(["Delicate Cathedrals", "Midnight Ferry", "Catacomb Cartographers"], index.FindAll(".mud-card-header h6").Take(3).Select(h => h.TextContent));
        Assert.Equal(AnyRef<GameMeta>.Create(9).StableTextIdentifier(), slug);
        Assert.EndsWith("/game/" + slug + "-Midnight-Ferry", app.Get<NavigationManager>().Uri);
    }

    [Fact]
    public async Task TheGamePageReadsTextAndNumericIdsAndSendsUnknownOnesToTheNotFoundPage()
    {
        await using var app = await ClientApp.StartAsync();
        var nav = app.Get<NavigationManager>();
        var text = AnyRef<GameMeta>.Create(9).StableTextIdentifier();

        // Renders the info page for a slug, waits until it shows the game or has moved to /404,
        // and returns the path after the base URI, e.g. "game/{text}-Midnight-Ferry" or "404".
        string Open(string slug)
        {
            var page = app.Render<GameInfoPage>(p => p.Add(x => x.Slug, slug));
            page.WaitForAssertion(() => Assert.True(nav.Uri.EndsWith("/404") || page.Markup.Contains("Midnight Ferry")));
            return nav.Uri[nav.BaseUri.Length..];
        }

        // Any title after the text id is replaced by the page's own title, and a lower-cased id
        // and the plain number 9 resolve to the same game.
        Assert.Equal($"game/{text}-Midnight-Ferry", Open($"{text}-any-old-title"));
        Assert.Equal($"game/{text}-Midnight-Ferry", Open(text.ToLowerInvariant()));
        Assert.Equal($"game/{text}-Midnight-Ferry", Open("9"));
        // An unknown number and a slug that is no id both end on the not-found route.
        Assert.Equal("404", Open("99999"));
        Assert.Equal("404", Open("no-such-game"));
    }

    [Fact]
    public async Task ShowAllKeepsEveryCardThroughALaterScrollAndARenderWithTheSameGames()
    {
        await using var app = await ClientApp.StartAsync();
        // Games 1 to 25 are fetched and wrapped with blank instances, which is enough for both
        // views to offer a Show All button.
        var metas = (await app.Get<GameService.GameServiceClient>().GetAsync(new GameGetRequest { Id = { Enumerable.Range(1, 25) } })).Games;
        IEnumerable<IGameEntity> games = metas.Select(m => new GameEntity { Meta = m, Game = new GameInstance() }).ToList();
        var grid = app.Render<GameCardGrid>(p => p.Add(x => x.Games, games));
        var masonry = app.Render<GameMasonry>(p => p.Add(x => x.Games, games));

        await grid.Find("button:contains('Show All')").ClickAsync(new());
        var trigger = grid.FindComponent<VisibilityTrigger>();
        // Fires the grid's VisibilityTrigger as a scroll reaching it would; this must not shrink
        // the list that Show All expanded.
        await trigger.InvokeAsync(trigger.Instance.Visible);
        await masonry.Find("button:contains('Show all')").ClickAsync(new());
        // Re-rendering with the same enumerable must not reset the expanded masonry.
        masonry.Render(p => p.Add(x => x.Games, games));

        Assert.Equal(25, grid.FindAll(".mud-card").Count);
        Assert.Equal(25, masonry.FindAll(".mud-card").Count);
    }

    [Fact]
    public async Task TheGameInfoShowsOnlyTheOwnersOfTheGameItShows()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 9 });
        var games = (await app.Get<GameService.GameServiceClient>().GetAsync(new GameGetRequest { Id = { 9, 5 } })).Games;
        // The popover provider is rendered first so that MudBlazor popovers inside GameInfo have a
        // host.
        app.Render<MudBlazor.MudPopoverProvider>();
        var info = app.Render<GameInfo>(p => p.Add(x => x.Game, games.Single(g => g.Ref == 9)));
        info.WaitForAssertion(() => Assert.Contains("profile/", info.Markup));

        // Swapping the Game parameter on the same component must reload the owners; ada knows no
        // owner of game 5, so a profile link left over from game 9 would fail the final assert.
        info.Render(p => p.Add(x => x.Game, games.Single(g => g.Ref == 5)));

        info.WaitForAssertion(() => Assert.Contains("You don't know anyone with this game", info.Markup));
        Assert.DoesNotContain("profile/", info.Markup);
    }
}
