/*
 * Every control handler follows one pattern: it changes the shared SearchModelBuilder, then calls
 * NotifyModelChanged, which builds a fresh SearchModel and hands it to ModelChanged. Search and
 * random pick read the same builder, so they use the filters as last set. The builder is an
 * injected scoped service, so its state outlives this component within the scope. That is why
 * OnInitializedAsync always either loads a stored model or resets the builder before its first
 * report.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Dialogs.RandomGame;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Client.Components.SearchConfigurator;

/// <summary>
/// Edits the search filters and reports each change as a SearchModel. It starts from the model
/// stored under the page's "s" query value, or else from the preselected collections.
/// </summary>
[Authorize]
public partial class SearchConfigurator
{
    private const int TAG_SUGGESTIONS = 12;
    /// <summary>
    /// The complexity levels offered as toggles.
    /// </summary>
    private static readonly Complexity[] Complexities =
        { Complexity.Simple, Complexity.Low, Complexity.Medium, Complexity.High, Complexity.Extreme };

    [Inject] private SearchModelBuilder searchBuilder { get; set; } = null!;
    [Inject] private ISearchProvider searchProvider { get; set; } = null!;
    [Inject] private RandomGameDialogFactory randomGameDialog { get; set; } = null!;
    [Inject] private NavigationManager navManager { get; set; } = null!;
    [Inject] private INotificationService notification { get; set; } = null!;

    [Parameter] public IEnumerable<IRef<Collection>> PreselectedCollections { get; set; } = Enumerable.Empty<IRef<Collection>>();
    [Parameter] public bool EnablePickGame { get; set; } = true;
    [Parameter] public bool EnableCollectionConfiguration { get; set; } = true;
    [Parameter] public List<ViewMode> AllowedViewModes { get; set; } = new();
    [Parameter] public EventCallback<ViewMode> ViewModeChanged { get; set; }
    [Parameter] public EventCallback<SearchModel> SearchClicked { get; set; }
    [Parameter] public EventCallback<SearchModel> ModelChanged { get; set; }
    [Parameter] public EventCallback ResetClicked { get; set; }

    /// <summary>
    /// True while a pick runs, from the search until the last dialog closes.
    /// </summary>
    private bool pickingGame;

    protected override async Task OnInitializedAsync()
    {
        // The "s" value in the current URI's query is a key into StateContainer, not the model
        // itself.
        var query = QueryHelpers.ParseQuery(navManager.ToAbsoluteUri(navManager.Uri).Query);
        // A missing key and a key with nothing stored under it both lead to the
        // preselected-collection start.
        var stored = query.TryGetValue("s", out var key) ? StateContainer.Retrieve<SearchModel>(key.ToString()) : null;
        if (stored is not null)
        {
            searchBuilder.Load(stored);
        }
        else
        {
            searchBuilder.Reset();
            searchBuilder.SetCollections(PreselectedCollections.ToArray());
        }

        // Reports the starting model once, so the parent has it before any control changes.
        await ModelChanged.InvokeAsync(searchBuilder.Build());
    }

    /// <summary>
    /// Clears every filter, goes back to the preselected collections and reports the new model.
    /// </summary>
    public void OnResetClick()
    {
        searchBuilder.Reset();
        searchBuilder.SetCollections(PreselectedCollections.ToArray());
        // Both callbacks are started without awaiting them, so StateHasChanged runs before their
        // handlers finish.
        ResetClicked.InvokeAsync();
        ModelChanged.InvokeAsync(searchBuilder.Build());
        StateHasChanged();
    }

    private Task NotifyModelChanged() => ModelChanged.InvokeAsync(searchBuilder.Build());

    private Task OnQueryChanged(string query)
    {
        searchBuilder.SetQuery(query);
        return NotifyModelChanged();
    }

    private Task OnPlayersChanged(int? players)
    {
        searchBuilder.SetPlayers(players);
        return NotifyModelChanged();
    }

    private Task OnRecommendedChanged(bool value)
    {
        searchBuilder.SetIsRecommendedPlayers(value);
        return NotifyModelChanged();
    }

    /// <summary>
    /// A playtime bound left empty takes the standard bound; with both empty there is no playtime
    /// filter.
    /// </summary>
    private Task SetPlaytime(int? minimum, int? maximum)
    {
        // Once any bound is set, Playtime holds both bounds. For example, a minimum of 30 stores
        // 30 to STD_PLAYTIME_RANGE.max, and clearing that minimum later stores the standard min to
        // the standard max instead of removing the filter.
        if (minimum is null && maximum is null)
            searchBuilder.Playtime = null;
        else
            searchBuilder.SetPlayTime(new Range
            {
                Minimum = minimum ?? SearchModel.STD_PLAYTIME_RANGE.min,
                Maximum = maximum ?? SearchModel.STD_PLAYTIME_RANGE.max
            });
        return NotifyModelChanged();
    }

    /// <summary>
    /// Keeps the other bound as it is; while Playtime is null, that bound is null too.
    /// </summary>
    private Task OnMinPlaytimeChanged(int? minimum) =>
        SetPlaytime(minimum, searchBuilder.Playtime?.Maximum);

    private Task OnMaxPlaytimeChanged(int? maximum) =>
        SetPlaytime(searchBuilder.Playtime?.Minimum, maximum);

    private Task OnComplexityClick(Complexity complexity)
    {
        // Each click toggles the level: it is removed if present, added otherwise.
        if (searchBuilder.Contains(complexity))
            searchBuilder.RemoveComplexity(complexity);
        else
            searchBuilder.AddComplexity(complexity);
        return NotifyModelChanged();
    }

    private Task OnCategoryClick(Tag category)
    {
        // Categories and mechanics toggle the same way, by membership in the builder's selection.
        if (searchBuilder.SelectedCategories.Contains(category))
            searchBuilder.RemoveCategories(category);
        else
            searchBuilder.AddCategories(category);
        return NotifyModelChanged();
    }

    private Task OnMechanicClick(Tag mechanic)
    {
        if (searchBuilder.SelectedMechanics.Contains(mechanic))
            searchBuilder.RemoveMechanic(mechanic);
        else
            searchBuilder.AddMechanic(mechanic);
        return NotifyModelChanged();
    }

    /// <summary>
    /// The signed-in user's collection, the friends' ones and any other preselected collection of a
    /// known owner.
    /// </summary>
    private IEnumerable<IOwner> SelectableCollections()
    {
        // Owners come in order: current user, then suggested users, then preselected and selected
        // collections. DistinctBy keeps the first of each (Type, Ref), so the current user stays
        // first even when also suggested.
        var owners = new List<IOwner>();
        if (GlobalState.CurrentUser is not null)
            owners.Add(GlobalState.CurrentUser);
        owners.AddRange(searchBuilder.SuggestedUsers());
        // OfType drops collection refs that are not owners, such as a plain Collection.
        owners.AddRange(PreselectedCollections.Concat(searchBuilder.SelectedCollections).OfType<IOwner>());
        return owners.DistinctBy(o => (o.Type, o.Ref));
    }

    /// <summary>
    /// Compares collection identifiers only, so two refs of different kinds pointing to the same
    /// collection count as one.
    /// </summary>
    private bool IsSelected(IRef<Collection> collection) =>
        searchBuilder.SelectedCollections.Any(c => c.Identifier == collection.Identifier);

    /// <summary>
    /// The owner is passed as its IRef&lt;Collection&gt;, so its Identifier is its collection's id.
    /// </summary>
    private Task OnCollectionClick(IOwner owner)
    {
        if (IsSelected(owner))
            searchBuilder.RemoveCollections(searchBuilder.SelectedCollections.Where(c => c.Identifier == owner.Identifier).ToArray());
        else
            searchBuilder.AddCollections(owner);
        return NotifyModelChanged();
    }

    /// <summary>
    /// Builds from the builder as it stands, without raising ModelChanged.
    /// </summary>
    private Task OnSearchClick() => SearchClicked.InvokeAsync(searchBuilder.Build());

    /// <summary>
    /// Draws a random game among the current results; the dialog draws again until it is
    /// cancelled.
    /// </summary>
    private async Task OnPickGameClick()
    {
        pickingGame = true;
        try
        {
            // Searches once; every draw below picks from these results without searching again.
            var result = await searchProvider.Search(searchBuilder.Build());
            var games = result.Items.Select(i => i.Game).ToList();
            // With no results, no dialog opens and the finally block still clears pickingGame.
            if (games.Count == 0)
            {
                notification.Info("No games to pick from. Try less restrictive filtering.");
                return;
            }

            MudBlazor.DialogResult? dialogResult;
            // Random.Shared.Next(n) returns 0 to n-1, so any game can be drawn, repeats included.
            // The loop draws again while the dialog closes without cancel; a null result also ends
            // it.
            do
            {
                dialogResult = await randomGameDialog.Show(games[Random.Shared.Next(games.Count)]);
            } while (dialogResult is { Canceled: false });
        }
        finally
        {
            pickingGame = false;
        }
    }
}
