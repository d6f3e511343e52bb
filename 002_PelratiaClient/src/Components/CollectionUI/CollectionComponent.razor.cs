/*
 * Shows a toolbar above a collection view and keeps a copy of the games passed in, filtered by
 * title. Search text and view mode come from the toolbar's callbacks. Each one updates searchTerm
 * or viewMode and then re-renders. When the parent sets new games, the setter re-applies the
 * stored search term, so the new data arrives already filtered. filteredGames and viewMode are
 * handed to CollectionRenderer. Game clicks, deletes, refresh and add requests are passed on to
 * the parent's callbacks.
 */
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Pelratia.Client.Components.CollectionUI;

[Authorize]
public class CollectionComponent: ComponentBase
{
    /// <summary>
    /// These modes are passed to the toolbar as AllowedViewModes. ViewMode.SearchResults is not in
    /// the list.
    /// </summary>
    private readonly List<ViewMode> ViewModes = new()
    {
        ViewMode.Grid,
        ViewMode.Masonry,
        ViewMode.List,
    };

    /// <summary>
    /// Changed only by OnViewChanged and then forwarded to the renderer.
    /// </summary>
    private ViewMode viewMode = ViewMode.Grid;
    private IEnumerable<IGameEntity> _games = Enumerable.Empty<IGameEntity>();

    /// <summary>
    /// Holds the result of FilterGames over _games and searchTerm. It is recomputed whenever either
    /// of those changes. With a blank term it is the same sequence as _games. Otherwise it is a
    /// deferred Where query, which runs again each time the renderer enumerates it.
    /// </summary>
    private IEnumerable<IGameEntity> filteredGames = Enumerable.Empty<IGameEntity>();
    /// <summary>
    /// The last search term is kept so that a new Games list can be filtered with it.
    /// </summary>
    private string searchTerm = "";

    #region Injectables

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;

    #endregion

    #region Parameters

    [Parameter]
    public IEnumerable<IGameEntity> Games
    {
        get => _games;
        set
        {
            _games = value;
            // Re-filters with the current term. For example, if the term is "zel" and a refreshed
            // list arrives, only titles containing "zel" reach the renderer, without the user
            // typing again.
            OnSearchChanged(searchTerm);
        }
    }

    [Parameter]
    public EventCallback<bool> RefreshRequested { get; set; }

    [Parameter]
    public EventCallback<IGameEntity> GameClicked { get; set; }

    [Parameter]
    public EventCallback<IGameEntity> DeleteClicked { get; set; }

    [Parameter]
    public EventCallback AddNewGameClicked { get; set; }

    /// <summary>
    /// Defaults to true and is passed to the renderer as IsLoaded. When false, the renderer shows
    /// its loading states instead of the games.
    /// </summary>
    [Parameter]
    public bool IsCollectionLoaded { get; set; } = true;

    #endregion



    #region Callbacks

    private async Task OnDeleteClick(IGameEntity game)
    {
        await DeleteClicked.InvokeAsync(game);
    }

    private async Task OnGameClick(IGameEntity game)
    {
        await GameClicked.InvokeAsync(game);
    }

    private void OnSearchChanged(string searchStr)
    {
        // The term is stored before filtering so that later Games updates reuse it.
        searchTerm = searchStr;
        filteredGames = FilterGames(_games, searchStr);

        StateHasChanged();
    }

    private void OnViewChanged(ViewMode mode)
    {
        viewMode = mode;
        StateHasChanged();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// A null, empty or whitespace term returns the input unchanged. Otherwise both sides are
    /// lowercased for a case-insensitive substring match. For example, "Zel" becomes "zel", which
    /// matches "The Legend of Zelda".
    /// </summary>
    private IEnumerable<IGameEntity> FilterGames(IEnumerable<IGameEntity> games, string searchStr)
    {
        if (string.IsNullOrWhiteSpace(searchStr))
        {
            return games;
        }
        var searchLower = searchStr.ToLower();
        return games.Where(g => g.Meta.Title.ToLower().Contains(searchLower));
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Builds a MudGrid with two full-width rows (xs 12): the toolbar, then the renderer. Each
    /// sequence number must stay fixed to its position so Blazor can diff renders. New builder
    /// calls need numbers not used elsewhere.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Spacing", 1);
        builder.AddAttribute(2, "Justify", Justify.Center);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(4);
            grid.AddAttribute(5, "xs", 12);
            grid.AddAttribute(6, "Class", "my-2");
            grid.AddAttribute(7, "ChildContent", (RenderFragment)(toolbarItem =>
            {
                toolbarItem.OpenComponent<CollectionToolbar.CollectionToolbar>(8);
                toolbarItem.AddAttribute(9, "AllowedViewModes", ViewModes);
                toolbarItem.AddAttribute(10, "ViewModeChanged", EventCallback.Factory.Create<ViewMode>(this, OnViewChanged));
                toolbarItem.AddAttribute(11, "SearchChanged", EventCallback.Factory.Create<string>(this, OnSearchChanged));
                // The toolbar's bool (true: a forced reload) is passed on to RefreshRequested.
                toolbarItem.AddAttribute(12, "RefreshClicked", EventCallback.Factory.Create<bool>(this, forceRefresh => RefreshRequested.InvokeAsync(forceRefresh)));
                // No state changes here; the toolbar's view-config signal only triggers a
                // re-render of this component.
                toolbarItem.AddAttribute(13, "ViewConfigChanged", EventCallback.Factory.Create(this, StateHasChanged));
                // Passes the parent's AddNewGameClicked straight through to the toolbar.
                toolbarItem.AddAttribute(14, "AddNewGameClicked", EventCallback.Factory.Create(this, AddNewGameClicked));
                toolbarItem.AddAttribute(15, "ShowImportBtn", true);
                toolbarItem.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(16, "\n\n    ");
            grid.OpenComponent<MudItem>(17);
            grid.AddAttribute(18, "xs", 12);
            grid.AddAttribute(19, "ChildContent", (RenderFragment)(collectionItem =>
            {
                collectionItem.OpenComponent<CollectionRenderer>(20);
                collectionItem.AddAttribute(21, "IsLoaded", IsCollectionLoaded);
                collectionItem.AddAttribute(22, "ViewMode", viewMode);
                // The filtered sequence, not _games, is passed, so the renderer only sees matching
                // games.
                collectionItem.AddAttribute(23, "Games", filteredGames);
                collectionItem.AddAttribute(24, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, OnGameClick));
                collectionItem.AddAttribute(25, "DeleteClicked", EventCallback.Factory.Create<IGameEntity>(this, OnDeleteClick));
                collectionItem.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
