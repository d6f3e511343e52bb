/*
 * Toolbar above a collection: it passes view-mode changes, search text, refresh and add-game
 * clicks up to the parent through event callbacks. It keeps the selected view mode itself so that
 * ViewOptions can list the display toggles of that view. Each toggle reads the stored grid, list
 * or masonry config, using the view's default for a value still unset. Writing a toggle replaces
 * the stored config with a copy that differs in that one field, and then ViewConfigChanged tells
 * the parent.
 */
using Microsoft.AspNetCore.Components;
using Pelratia.Client.Model;
using Pelratia.Client.Settings;

namespace Pelratia.Client.Components.CollectionToolbar;

public partial class CollectionToolbar
{
    /// <summary>
    /// Must hold at least one mode, because OnInitialized reads the first entry.
    /// </summary>
    [Parameter, EditorRequired] public List<ViewMode> AllowedViewModes { get; set; } = default!;
    [Parameter] public EventCallback<ViewMode> ViewModeChanged { get; set; }
    [Parameter] public EventCallback<string> SearchChanged { get; set; }
    /// <summary>
    /// Sends true: a click on refresh asks for a forced reload.
    /// </summary>
    [Parameter] public EventCallback<bool> RefreshClicked { get; set; }
    /// <summary>
    /// Fires after a display option of the current view was switched and stored.
    /// </summary>
    [Parameter] public EventCallback ViewConfigChanged { get; set; }
    [Parameter] public EventCallback AddNewGameClicked { get; set; }
    [Parameter] public bool ShowImportBtn { get; set; }

    /// <summary>
    /// Tracks the mode last chosen here, so ViewOptions matches the view the parent shows.
    /// </summary>
    private ViewMode viewMode;

    /// <summary>
    /// One toggle: its label, whether the detail is shown now, and the action that stores a new
    /// value.
    /// </summary>
    private record ViewOption(string Label, bool Shown, Action<bool> Store);

    protected override void OnInitialized()
    {
        // ViewModeButton starts at the first allowed mode.
        viewMode = AllowedViewModes[0];
    }

    private async Task OnViewModeChanged(ViewMode mode)
    {
        // Set before the callback runs, so the options already follow the new mode when the parent
        // renders again.
        viewMode = mode;
        await ViewModeChanged.InvokeAsync(mode);
    }

    private async Task OnOptionClick(ViewOption option)
    {
        // Stores the opposite of the value shown, and only then notifies the parent, so the parent
        // reads the updated config.
        option.Store(!option.Shown);
        await ViewConfigChanged.InvokeAsync();
    }

    /// <summary>
    /// The details each view can show, read with the same defaults the views use.
    /// </summary>
    private IEnumerable<ViewOption> ViewOptions()
    {
        switch (viewMode)
        {
            case ViewMode.Grid:
                // A snapshot of the stored config; each Store closure writes a copy of this
                // snapshot with one field changed, keeping the other fields as they were when the
                // options were built.
                var grid = gridConfig.Config;
                // The default fills in any field that is still null in the stored config, so a
                // null ShowPlayers shows the default's ShowPlayers; the ! relies on Default
                // setting every field used here.
                var gridDefault = CollectionGridConfig.Default();
                return new ViewOption[] {
                    new("Players", grid.ShowPlayers ?? gridDefault.ShowPlayers!.Value, v => gridConfig.Config = grid with { ShowPlayers = v }),
                    new("Recommended players", grid.ShowPlayersRecommended ?? gridDefault.ShowPlayersRecommended!.Value, v => gridConfig.Config = grid with { ShowPlayersRecommended = v }),
                    new("Playtime", grid.ShowPlaytime ?? gridDefault.ShowPlaytime!.Value, v => gridConfig.Config = grid with { ShowPlaytime = v }),
                    new("Complexity", grid.ShowComplexity ?? gridDefault.ShowComplexity!.Value, v => gridConfig.Config = grid with { ShowComplexity = v }),
                };
            case ViewMode.List:
                var list = listConfig.Config;
                var listDefault = CollectionListConfig.Default();
                return new ViewOption[] {
                    new("Players", list.ShowPlayers ?? listDefault.ShowPlayers!.Value, v => listConfig.Config = list with { ShowPlayers = v }),
                    new("Recommended players", list.ShowPlayersRecommended ?? listDefault.ShowPlayersRecommended!.Value, v => listConfig.Config = list with { ShowPlayersRecommended = v }),
                    new("Playtime", list.ShowPlaytime ?? listDefault.ShowPlaytime!.Value, v => listConfig.Config = list with { ShowPlaytime = v }),
                    new("Complexity", list.ShowComplexity ?? listDefault.ShowComplexity!.Value, v => listConfig.Config = list with { ShowComplexity = v }),
                    new("Comment", list.ShowComment ?? listDefault.ShowComment!.Value, v => listConfig.Config = list with { ShowComment = v }),
                };
            case ViewMode.Masonry:
                // The masonry cards show no complexity.
                var masonry = masonryConfig.Config;
                var masonryDefault = CollectionMasonryConfig.Default();
                return new ViewOption[] {
                    new("Players", masonry.ShowPlayers ?? masonryDefault.ShowPlayers!.Value, v => masonryConfig.Config = masonry with { ShowPlayers = v }),
                    new("Recommended players", masonry.ShowPlayersRecommended ?? masonryDefault.ShowPlayersRecommended!.Value, v => masonryConfig.Config = masonry with { ShowPlayersRecommended = v }),
                    new("Playtime", masonry.ShowPlaytime ?? masonryDefault.ShowPlaytime!.Value, v => masonryConfig.Config = masonry with { ShowPlaytime = v }),
                };
            // Any other view mode offers no display options.
            default:
                return Enumerable.Empty<ViewOption>();
        }
    }
}
