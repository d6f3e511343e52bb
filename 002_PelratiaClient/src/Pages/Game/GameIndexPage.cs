/*
 * Shows the most-owned board games as a clickable grid, reachable at two routes. On initialization
 * it asks the game service for up to 100 entries of the most-owned list, resolves their ids to
 * metadata in one bulk call through the cached repository, wraps each result as a game entity and
 * only then sets the loaded flag. Rendering fills the page title and head tags and hands the list
 * and flag to the collection renderer, whose click callback opens the game's detail page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Shared;
using Pelratia.Client.Layouts;
using Pelratia.Shared.Model;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Fragments;
using Pelratia.Client.Components.CollectionUI;

namespace Pelratia.Client.Pages.Game;

[Authorize]
[AllowAnonymous]
[Layout(typeof(HeaderLayout))]
[Route("/game")]
[Route("/most-owned-board-games")]
public class GameIndexPage : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private INotificationService notification { get; set; }

    [Inject] private NavigationManager navManager { get; set; }
    [Inject] private GameService.GameServiceClient gameClient { get; set; }
    [Inject] private CachedProxyRepo<GameMeta> gameCache { get; set; }

    /// <summary>
    /// Filled once in OnInitializedAsync, and the same list instance is handed to the collection
    /// renderer.
    /// </summary>
    private List<IGameEntity> games = new List<IGameEntity>();
    private bool isLoaded = false;

    protected override async Task OnInitializedAsync()
    {
        // Limit 100 matches the top-100 wording used in the title and header.
        var popularGames = await gameClient.GetListAsync(new GameGetListRequest
        {
            Limit = 100,
            Type = GameListType.Mostowned
        });

        // Only the entry ids are used; they become typed references for one bulk lookup, and the
        // list follows whatever order GetBulk returns.
        var bulkResult = await gameCache.GetBulk(popularGames.Entries.Select(e => AnyRef<GameMeta>.Create(e.Id)));

        foreach (var result in bulkResult)
        {
            games.Add(new GameEntity
            {
                Meta = result
            });
        }

        // Set only after every result is added; if either awaited call throws, the flag stays
        // false.
        isLoaded = true;
    }

    private void OnGameClicked(IGameEntity gameEntity)
    {
        // The relative path resolves against the base URI, and GameInfoPage accepts the text
        // identifier and rewrites the address to its canonical slug.
        navManager.NavigateTo("game/" + StableTextRef.StableTextIdentifier(gameEntity.Meta));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Top 100 Board Games | IXVOVEL")));
        builder.CloseComponent();

        builder.OpenComponent<HeadContent>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(head =>
        {
            head.AddMarkupContent(5, "<meta name=\"description\" content=\"The most popular board games on boardshelf.example, determined by how many have them in their collection.\">\n    <meta name=\"keywords\" content=\"board game, boardgame, top 100 games, popular board games, most owned board games\">\n    ");
            head.OpenElement(6, "link");
            head.AddAttribute(7, "rel", "canonical");
            head.AddAttribute(8, "href", "https://app.boardshelf.example/most-owned-board-games");
            head.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<ResponsiveHeader>(9);
        builder.AddAttribute(10, "Title", "Top 100 Board Games 🏆");
        builder.AddAttribute(11, "SubTitle", "The most popular board games on PelraTia. Popularity is determined by how many collections they appear in.");
        builder.CloseComponent();

        builder.OpenComponent<CollectionRenderer>(12);
        builder.AddAttribute(13, "Games", games);
        builder.AddAttribute(14, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, OnGameClicked));
        builder.AddAttribute(15, "ViewMode", ViewMode.Grid);
        builder.AddAttribute(16, "IsLoaded", isLoaded);
        builder.CloseComponent();
    }
}
