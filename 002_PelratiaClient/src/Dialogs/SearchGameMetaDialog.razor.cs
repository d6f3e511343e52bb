using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;

using MudBlazor;

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Pelratia.Client.Dialogs;

[Authorize]
public partial class SearchGameMetaDialog : ComponentBase
{
    private const double SEARCH_DEBOUNCE_INTERVAL = 500;
    [Parameter, EditorRequired] public Func<GameMeta, Task> OnSelected { get; set; } = default!;
    [Parameter] public HashSet<int> OwnedGames { get; set; } = new();

    private string lastSearch = "";
    private string searchString = "";

    private bool searching = false;
    private Subject<GameMeta> resultSubject = new();
    private List<GameMeta> search_results = new();
    private HashSet<GameMeta> selected_row = new();
    private HashSet<int> loading_row = new();

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;
    [Inject]
    private IAsyncSearchProvider SearchProvider { get; set; } = null!;
    [Inject]
    private INotificationService notification { get; set; } = null!;

    protected override void OnInitialized()
    {
        // Results stream in faster than rendering is useful; throttling to one second redraws once
        // after a burst instead of per game. The redraw comes from the throttle's timer, so it goes
        // through InvokeAsync.
        resultSubject
            .Throttle(TimeSpan.FromSeconds(1))
            .Subscribe(res => InvokeAsync(StateHasChanged));

        base.OnInitialized();
    }

    private async Task OnAddClick(GameMeta gameMeta)
    {
        // loading_row is keyed by the catalogue id: found games are not stored yet and all carry Ref -1.
        loading_row.Add(gameMeta.ExternalId);
        try
        {
            await OnSelected(gameMeta);
            selected_row.Add(gameMeta);
        }
        finally
        {
            loading_row.Remove(gameMeta.ExternalId);
        }
    }

    private async Task Search(string query)
    {
        if (!IsValidQuery(query))
            return;

        searching = true;
        search_results.Clear();

        lastSearch = query;

        // A newer query overwrites lastSearch, so this stream stops once the user has typed
        // something else. The stale loop returns without clearing searching, which the newer
        // search already set.
        await foreach (var game in SearchProvider.Search(query, 10))
        {
            if (lastSearch != query)
                return;

            if (game is null)
                continue;

            search_results.Add(game);
            resultSubject.OnNext(game);
        }

        searching = false;
    }

    private static bool IsValidQuery(string query)
    {
        // A null query counts as length 0, so null, empty and one- or two-character queries never
        // search.
        return (query?.Length ?? 0) >= 3;
    }
}
