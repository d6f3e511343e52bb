using System;
using System.Linq;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Timers;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using MudBlazor;

using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Model;
using Pelratia.Client.Services;


namespace Pelratia.Client.Components.AddGame
{
    [Authorize]
    public partial class AddGameComponent : ComponentBase
    {
        private readonly Subject<GameMeta> resultSubject = new();

        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] private INotificationService notification { get; set; }
        [Inject] private IAsyncSearchProvider SearchProvider { get; set; }
        [Inject] private ICollectionManager collectionManager { get; set; }
        private string searchString = "";
        private bool autoSearch = true;
        private double searchInterval = 500;
        private List<GameMeta> matches = new();
        private List<GameMeta> existingGames = new();
        private HashSet<int> loading_row = new();
        private string lastSearch;
        private bool loading;


        protected override void OnInitialized()
        {
            // Rows from a search can arrive in quick bursts; throttling to one second re-renders
            // once the stream pauses instead of once per row. The redraw comes from the throttle's
            // timer, so it goes through InvokeAsync.
            resultSubject.Throttle(TimeSpan.FromSeconds(1))
                .Subscribe(res =>
                {
                    InvokeAsync(StateHasChanged);
                });

            base.OnInitialized();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Refreshed on every parameter set so rows can show whether a game is already owned.
            IEnumerable<IGameEntity> current = await collectionManager.Get(forceRefresh: false);
            this.existingGames = current.Select(gi => gi.Meta).ToList();

            await base.OnParametersSetAsync();
        }


        private async Task HandleIntervalElapsed(string query)
        {
            if (autoSearch)
            {
                await this.Search(query);
            }
        }

        private async Task Search(string query)
        {
            if (!IsValidQuery(query))
            {
              return;
            }

            loading = true;
            // A fresh list is assigned rather than cleared, so results from a superseded search
            // never mix into this one.
            List<GameMeta> found = this.matches = new();
            this.lastSearch = query;

            // Rows arrive one at a time; if a newer search has started, even with the same query,
            // matches is no longer this search's list and this loop stops, so stale results never
            // join the newer list and loading is left to that newer search.
            await foreach (GameMeta? current in SearchProvider.Search(query, 10))
            {
                if (matches != found)
                    return;

                if (current is not null)
                {
                  matches.Add(current);

                  resultSubject.OnNext(current);
                }
            }

            loading = false;
        }

        private bool IsValidQuery(string query)
        {
            // Null counts as length zero, so null and queries under three characters never reach
            // the provider.
            return (query?.Length ?? 0) >= 3;
        }
    }
}
