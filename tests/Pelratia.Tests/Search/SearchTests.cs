using Microsoft.AspNetCore.Components;
using Pelratia.Client.AppState;
using Pelratia.Client.Components.SearchConfigurator;
using Pelratia.Client.Components.SelectGame;
using Pelratia.Client.Components.ViewModeButton;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Pages;
using Pelratia.Client.Services;
using Pelratia.Client.Shared;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Tests.Search;

public class SearchTests
{
    /// <summary>Adds the catalogue games with these ids to the signed-in user's collection; returns the user and the games.</summary>
    private static async Task<(User User, GameMeta[] Games)> AddGames(ClientApp app, params int[] ids)
    {
        var games = (await app.Get<GameService.GameServiceClient>().GetAsync(new GameGetRequest { Id = { ids } })).Games.ToArray();
        await app.Get<ICollectionManager>().Add(games);
        return (GlobalState.CurrentUser!, games);
    }

    private static SearchModel Model(IRef<Collection>[] collections, string query = "", int? players = null, bool recommended = false,
        Range? playtime = null, Complexity[]? complexity = null, Tag[]? categories = null, Tag[]? mechanics = null) =>
        new(query, players, recommended, playtime!, complexity ?? [], categories ?? [], mechanics ?? [], collections);

    private static async Task<string[]> Titles(ClientApp app, SearchModel model) =>
        (await app.Get<ISearchProvider>().Search(model)).Items.Select(i => i.Game.Title).Order().ToArray();

    [Fact]
    public async Task SearchingTwoCollectionsKeepsTheFittingGamesOfBoth()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("search_sam");
        // Catacomb Cartographers 1-4 players 45-90 min, Copper Catapults 2-4 30-45, Delicate Cathedrals 1-4 60-120
        var (sam, _) = await AddGames(app, 1, 4, 5);
        await app.SignUpAsync("search_sue");
        // Copper Catapults, Midnight Ferry 2-6 20-30, Tidepool Tactics 2 20-30
        var (sue, _) = await AddGames(app, 4, 9, 14);

        var result = await app.Get<ISearchProvider>().Search(Model([sam, sue], players: 4, playtime: new Range { Minimum = 15, Maximum = 60 }));

        Assert.Equal(["Copper Catapults", "Midnight Ferry"], result.Items.Select(i => i.Game.Title).Order());
        Assert.Equal(["search_sam", "search_sue"], result.Items.Single(i => i.Game.Title == "Copper Catapults").Owners.Select(o => o.Name).Order());
    }

    [Fact]
    public async Task TheFiltersKeepOnlyTheGamesThatFitEachRule()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("search_rita");
        // Cattle Drive, Scatterbrain Safari, Copper Catapults, Midnight Ferry, Tidepool Tactics, Rook and Rampart
        var (rita, games) = await AddGames(app, 2, 3, 4, 9, 14, 28);
        IRef<Collection>[] mine = [rita];
        Tag Category(string name) => games.SelectMany(g => g.Categories).First(t => t.Name == name);

        // Players: the game's range holds the count; recommended players: its recommended range does.
        Assert.Equal(["Cattle Drive", "Midnight Ferry", "Scatterbrain Safari"], await Titles(app, Model(mine, players: 5)));
        Assert.Equal(["Midnight Ferry", "Scatterbrain Safari"], await Titles(app, Model(mine, players: 5, recommended: true)));
        // Playtime: the game's whole range lies inside the asked one (15-25 and 30-60 don't fit 20-45).
        Assert.Equal(["Copper Catapults", "Midnight Ferry", "Tidepool Tactics"], await Titles(app, Model(mine, playtime: new Range { Minimum = 20, Maximum = 45 })));
        // Complexity: any of the chosen levels.
        Assert.Equal(["Midnight Ferry", "Rook and Rampart", "Scatterbrain Safari"], await Titles(app, Model(mine, complexity: [Complexity.Simple, Complexity.Medium])));
        // Tags: every chosen category and mechanic.
        Assert.Equal(["Tidepool Tactics"], await Titles(app, Model(mine, categories: [Category("Animals"), Category("Abstract")])));
        Assert.Equal(["Rook and Rampart", "Tidepool Tactics"], await Titles(app, Model(mine, mechanics: [games[5].Mechanics.First(t => t.Name == "Grid Movement")])));
        // Title: a part of it, in any case; the titles it covers most come first.
        Assert.Equal(["Cattle Drive", "Copper Catapults", "Scatterbrain Safari"],
            (await app.Get<ISearchProvider>().Search(Model(mine, query: "CAT"))).Items.Select(i => i.Game.Title));
    }

    [Fact]
    public async Task TheSearchPageRunsTheSearchHandedOnUnderItsKey()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("search_hank");
        var (hank, _) = await AddGames(app, 4, 9, 11);
        // As the Home page's search box hands it on: the model is stored and its key goes into ?s=.
        var key = StateContainer.Save(Model([hank], players: 3, playtime: new Range { Minimum = 15, Maximum = 60 }));
        app.Get<NavigationManager>().NavigateTo("search?s=" + key);

        // A window of medium width, where the table shows the larger pictures.
        app.JSInterop.Setup<MudBlazor.Services.BrowserWindowSize>("mudResizeListener.getBrowserWindowSize").SetResult(new() { Width = 1280, Height = 800 });
        app.Render<MudBlazor.MudPopoverProvider>();
        var page = app.Render<SearchPage>();

        page.WaitForAssertion(() => Assert.Contains("Copper Catapults", page.Markup));
        Assert.Contains("Midnight Ferry", page.Markup);
        Assert.DoesNotContain("Iron Meridian", page.Markup);
        // Each game's picture sits in a cell of its own, under the Image column.
        Assert.Equal(2, page.FindAll("tbody td > img[alt]").Count);
    }

    [Fact]
    public async Task PickAGameDrawsFromTheResultsUntilTheSuggestionIsTaken()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("search_pia");
        // Only Midnight Ferry (2-6 players) seats 6.
        var (pia, _) = await AddGames(app, 1, 4, 9, 14);
        app.Get<NavigationManager>().NavigateTo("search?s=" + StateContainer.Save(Model([pia], players: 6)));
        app.Render<MudBlazor.MudPopoverProvider>();
        var dialogs = app.Render<MudBlazor.MudDialogProvider>();
        var configurator = app.Render<SearchConfigurator>();

        configurator.Find("button:contains('Pick a game')").Click();
        dialogs.WaitForAssertion(() => Assert.Contains("Midnight Ferry", dialogs.Find("h4").TextContent));
        dialogs.Find("button:contains('Nah! Something else')").Click();
        dialogs.WaitForAssertion(() => Assert.Contains("Midnight Ferry", dialogs.Find("h4").TextContent));
        dialogs.Find("button:contains('Alright!')").Click();

        dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")));
    }

    [Fact]
    public async Task TheViewModeButtonKeepsTheModeItSwitchedToWhenItsParentRendersAgain()
    {
        await using var app = await ClientApp.StartAsync();
        List<ViewMode> modes = [ViewMode.SearchResults, ViewMode.Grid, ViewMode.Masonry];
        var chosen = new List<ViewMode>();
        app.Render<MudBlazor.MudPopoverProvider>();
        var button = app.Render<ViewModeButton>(p => p.Add(b => b.AllowedViewModes, modes).Add(b => b.ViewModeChanged, chosen.Add));

        button.Find("button").Click();
        // The page re-renders on the change and hands the button its parameters again.
        button.Render(p => p.Add(b => b.AllowedViewModes, modes));
        Assert.Equal(ViewMode.Grid, button.Instance.CurrentViewMode);
        button.Find("button").Click();

        Assert.Equal([ViewMode.Grid, ViewMode.Masonry], chosen);
    }

    [Fact]
    public async Task TheGamePickerKeepsItsTitleFilterWhenItsParentRendersAgain()
    {
        await using var app = await ClientApp.StartAsync();
        var metas = (await app.Get<GameService.GameServiceClient>().GetAsync(new GameGetRequest { Id = { 2, 3, 9 } })).Games;
        IEnumerable<IGameEntity> games = metas.Select(m => new GameEntity { Meta = m, Game = new GameInstance() }).ToList();
        app.Render<MudBlazor.MudPopoverProvider>();
        var picker = app.Render<SelectMultipleGamesComponent>(p => p.Add(x => x.Games, games));

        picker.Find("input").Input("cat");
        picker.WaitForAssertion(() => Assert.DoesNotContain("Midnight Ferry", picker.Markup));
        // The parent re-renders after a selection and hands the games on again.
        picker.Render(p => p.Add(x => x.Games, games));

        Assert.DoesNotContain("Midnight Ferry", picker.Markup);
        Assert.Contains("Cattle Drive", picker.Markup);
    }
}
