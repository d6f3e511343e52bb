/*
 * Runs game searches from a configurator and shows the results in a game table. On initialization
 * the current user, when known, is added to the preselected collections, and the configurator is
 * then rendered. Each model change from the configurator starts a search through the injected
 * provider. A run counter lets only the latest search store its result, clear the loading flag or
 * raise the error notification.
 */
using Grpc.Core;
using Pelratia.Client.AppState;
using Pelratia.Client.Components.GameTable;
using Pelratia.Client.Components.SearchConfigurator;
using Pelratia.Client.Layouts;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages;

/// <summary>
/// The search page.
/// </summary>
[Authorize]
[Layout(typeof(CenterLayout))]
[Route("/search")]
public class SearchPage : ComponentBase
{
    [Inject] ThemeSwitcher themeSwitcher { get; set; }
    [Inject] Services.INotificationService notification { get; set; }
    [Inject] ISearchProvider SearchProvider { get; set; }

    private SearchResult? SearchResult { get; set; }

    private bool isInitialized;

    /// <summary>
    /// Starts true, so the table shows loading until the first search finishes.
    /// </summary>
    private bool loading = true;
    /// <summary>
    /// Counts searches started. Only the search holding the latest number may still apply its
    /// outcome.
    /// </summary>
    private int searchRun;

    private HashSet<IRef<Collection>> preselectedCollections = new();

    protected override void OnInitialized() {
        if (GlobalState.CurrentUser != null) {
            preselectedCollections.Add(GlobalState.CurrentUser);
        }

        this.isInitialized = true;
    }

    private async Task OnSearchChanged(SearchModel sm) {
        // Model changes that arrive before OnInitialized sets the flag are ignored.
        if (!this.isInitialized)
            return;

        // Set before the await so the re-render at the first yield shows the loading state. It is
        // cleared once the result is stored, and only by the latest search: an older one that
        // finishes later is dropped.
        this.loading = true;
        var run = ++searchRun;
        try {
            var result = await SearchProvider.Search(sm);
            // If searches 1 and 2 start and search 1 finishes second, searchRun is already 2, so
            // run 1 returns without storing its result.
            if (run != searchRun) return;
            SearchResult = result;
        } catch (RpcException ex) {
            if (run != searchRun) return;
            notification.Error("Failed to search", ex);
        }
        // Reached after a success and after a handled error of the latest run.
        this.loading = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Search | IXVOVEL")));
        builder.CloseComponent();

        // The skeleton holds the configurator's place while isInitialized is false.
        if (isInitialized) {
            builder.OpenComponent<Components.SearchConfigurator.SearchConfigurator>(3);
            builder.AddAttribute(4, "PreselectedCollections", preselectedCollections);
            builder.AddAttribute(5, "ModelChanged", EventCallback.Factory.Create<SearchModel>(this, OnSearchChanged));
            builder.CloseComponent();
        } else {
            builder.OpenComponent<MudSkeleton>(6);
            builder.AddAttribute(7, "Height", "100px");
            builder.CloseComponent();
        }

        builder.AddMarkupContent(8, "<div class=\"pa-2\"></div>\n");

        builder.OpenComponent<Components.GameTable.GameTable>(9);
        builder.AddAttribute(10, "SearchResult", SearchResult);
        builder.AddAttribute(11, "ShowLoading", loading);
        builder.AddAttribute(12, "Height", "85vh");
        builder.CloseComponent();
    }
}
