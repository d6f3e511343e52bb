/*
 * Picks how a list of games is displayed, based on ViewMode and IsLoaded. The Games and
 * SearchResult setters both write _games, and whichever is set last supplies the list. A
 * SearchResult is first turned into GameEntity objects. An empty list that has finished loading
 * shows EmptyCollectionComponent instead of any view. Otherwise the view matching ViewMode is
 * drawn. Grid and Masonry show AnimatedLoading until IsLoaded is true. The table and list views
 * get the loading flag through ShowLoading. Click and delete callbacks are passed on to whichever
 * child view is drawn.
 */
using Pelratia.Client.Components.Common;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Pelratia.Client.Components.CollectionUI;

[Authorize]
public class CollectionRenderer: ComponentBase
{
    #region Fields


    private IEnumerable<IGameEntity> _games = Enumerable.Empty<IGameEntity>();

    /// <summary>
    /// Holds the last SearchResult that was set. The setter compares against it by reference to
    /// ignore repeats.
    /// </summary>
    private SearchResult? _searchResult = null!;

    #endregion


    #region Injectables

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;

    #endregion



    #region Parameters

    [Parameter]
    public bool ShowLanguages { get; set; }

    [Parameter]
    public bool ShowLocation { get; set; }

    [Parameter]
    public bool IsLoaded { get; set; }

    [Parameter]
    public bool IsOwnersEnabled { get; set; }

    [Parameter]
    public IEnumerable<IGameEntity> Games
    {
        get { return _games; }
        set { _games = value; }
    }

    [Parameter]
    public SearchResult? SearchResult
    {
        get => _searchResult;
        set
        {
            // The same result handed on again by a parent's render keeps the games and their paging.
            if (value == _searchResult)
                return;
            _searchResult = value;
            // A null result leaves the previous _games in place rather than clearing it.
            if (value is not null)
            {
                // Each item becomes a GameEntity. Its Game is the first instance, or null when
                // Instances is empty, and its Meta is the item's game. The projection is deferred,
                // so new entities are built each time _games is enumerated. That happens in the
                // Any() check below and again in the child view.
                _games = value.Items.Select(i => new GameEntity
                {
                    Game = i.Instances.FirstOrDefault(),
                    Meta = i.Game,
                });
            }
        }
    }


    [Parameter]
    public ViewMode ViewMode { get; set; } = ViewMode.Grid;

    [Parameter]
    public EventCallback<IGameEntity> GameClicked { get; set; }

    [Parameter]
    public EventCallback<IGameEntity> DeleteClicked { get; set; }

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Emptiness only counts once loading is done. For example, an empty list with IsLoaded
        // false in Grid mode falls through and shows AnimatedLoading.
        if (!Games.Any() && IsLoaded)
        {
            builder.OpenComponent<EmptyCollectionComponent>(0);
            builder.CloseComponent();
            return;
        }

        // The modes are tested with separate ifs, so only the block matching the single ViewMode
        // value renders. The table is given SearchResult itself, not _games.
        if (ViewMode == ViewMode.SearchResults)
        {
            builder.OpenComponent<GameTable.GameTable>(1);
            builder.AddAttribute(2, "SearchResult", SearchResult);
            builder.AddAttribute(3, "ShowLoading", !IsLoaded);
            builder.AddAttribute(4, "IsOwnersEnabled", IsOwnersEnabled);
            builder.AddAttribute(5, "Height", "85vh");
            builder.CloseComponent();
        }

        if (ViewMode == ViewMode.Grid)
        {
            if (IsLoaded)
            {
                builder.OpenComponent<GameCardGrid.GameCardGrid>(6);
                builder.AddAttribute(7, "Games", _games);
                // Wrapping the incoming EventCallback passes the parent's handler straight through
                // to the grid.
                builder.AddAttribute(8, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, GameClicked));
                builder.AddAttribute(9, "DeleteClicked", EventCallback.Factory.Create<IGameEntity>(this, DeleteClicked));
                builder.AddAttribute(10, "ShowLocation", ShowLocation);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AnimatedLoading>(11);
                builder.CloseComponent();
            }
        }

        if (ViewMode == ViewMode.Masonry)
        {
            if (IsLoaded)
            {
                builder.OpenComponent<GameMasonry.GameMasonry>(12);
                builder.AddAttribute(13, "Games", _games);
                builder.AddAttribute(14, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, GameClicked));
                builder.AddAttribute(15, "DeleteClicked", EventCallback.Factory.Create<IGameEntity>(this, DeleteClicked));
                builder.AddAttribute(16, "ShowLocation", ShowLocation);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AnimatedLoading>(17);
                builder.CloseComponent();
            }
        }

        // The list is wrapped in a div with bottom margin. Unlike Grid and Masonry, it always
        // renders and handles loading itself through ShowLoading.
        if (ViewMode == ViewMode.List)
        {
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "mb-2");
            builder.OpenComponent<GameList.GameListComponent>(20);
            builder.AddAttribute(21, "Games", _games);
            builder.AddAttribute(22, "ShowLoading", !IsLoaded);
            builder.AddAttribute(23, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, GameClicked));
            builder.AddAttribute(24, "DeleteClicked", EventCallback.Factory.Create<IGameEntity>(this, DeleteClicked));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    #endregion
}
