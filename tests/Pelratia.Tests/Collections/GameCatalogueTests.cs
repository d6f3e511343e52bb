using Microsoft.AspNetCore.Components;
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
        await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 9 }, new GameMeta { Ref = 5 });
        await app.SignUpAsync("ben");
        await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 5 });

        var index = app.Render<GameIndexPage>();
        index.WaitForAssertion(() => Assert.Equal(20, index.FindAll(".mud-card").Count));
        await index.FindAll(".mud-card-header")[1].ClickAsync(new());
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

        string Open(string slug)
        {
            var page = app.Render<GameInfoPage>(p => p.Add(x => x.Slug, slug));
            page.WaitForAssertion(() => Assert.True(nav.Uri.EndsWith("/404") || page.Markup.Contains("Midnight Ferry")));
            return nav.Uri[nav.BaseUri.Length..];
        }

        Assert.Equal($"game/{text}-Midnight-Ferry", Open($"{text}-any-old-title"));
        Assert.Equal($"game/{text}-Midnight-Ferry", Open(text.ToLowerInvariant()));
        Assert.Equal($"game/{text}-Midnight-Ferry", Open("9"));
        Assert.Equal("404", Open("99999"));
        Assert.Equal("404", Open("no-such-game"));
    }
}
