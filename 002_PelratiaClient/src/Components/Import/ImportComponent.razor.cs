/*
 * Drives an import screen: it fetches import differences for a board-game username, collects the
 * user's choices per change type, and submits the chosen set for resolution before moving to the
 * collection page. A username already in the profile is used and locked at start, which triggers
 * an immediate fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelratia.Client.AppState;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared;
using Pelratia.Shared.Import;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using ImportDiffType = Pelratia.Shared.Import.ImportDiff.DiffTypeOneofCase;

namespace Pelratia.Client.Components.Import;

[Authorize]
public partial class ImportComponent : ComponentBase
{
    private string username = "";
    private List<ImportDiff> collectionDiffs = new();
    private readonly HashSet<ImportDiff> selectedDiffs = new();
    private bool loading, fetching, lockedUsername;

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private IGeekImporter importer { get; set; }

    [Inject]
    private INotificationService notification { get; set; }

    [Inject]
    private AccountManager accountManager { get; set; }

    [Inject]
    private NavigationManager navManager { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // In case we already have a BGG-username in the profile, use this one.
        var profile = accountManager.Profile;
        if (!string.IsNullOrWhiteSpace(profile?.BggUsername))
        {
            username = profile.BggUsername;
            lockedUsername = true;
            await FetchImports();
        }
    }

    private async Task FetchImports()
    {
        fetching = true;
        try
        {
            collectionDiffs = await importer.ImportFetchAsync(username);

            // Only a fetch that returns at least one diff saves and locks a typed username; an
            // empty result leaves it editable and unsaved.
            if (lockedUsername == false && collectionDiffs.Count > 0)
            {
                // Save user changes, to ensure future synchronzation uses the given username.
                accountManager.SetBoardGameGeekUsername(username);
                lockedUsername = true;
            }
        }
        finally
        {
            // Runs even when the fetch throws, so the fetching flag is cleared and the view
            // re-renders either way.
            fetching = false;
            StateHasChanged();
        }
    }

    private async Task SynchronizeSelected()
    {
        // Blocks a second submit while one is in progress, and skips the call when nothing is
        // selected.
        if (loading || selectedDiffs.Count == 0)
        {
            return;
        }

        loading = true;
        try
        {
            await importer.ResolveImportAsync(selectedDiffs.ToList());
        }
        finally
        {
            loading = false;
        }

        // Reached only if resolution did not throw; on failure the exception propagates after the
        // loading flag is reset.
        navManager.NavigateTo("collection");
        notification.Success("Changes have been applied to your collection!");
    }

    private async Task OnSelectedChanged(ImportGroupSelection selectionEvent)
    {
        // Clear synchronization requests for this change-type.
        selectedDiffs.RemoveWhere(d => d.DiffTypeCase == selectionEvent.DiffType);
        selectionEvent.Selected.ToList().ForEach(d => selectedDiffs.Add(d));
    }
}
