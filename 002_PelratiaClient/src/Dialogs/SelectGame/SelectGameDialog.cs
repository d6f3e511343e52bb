/*
 * Lets the user pick one or more games inside a dialog and hands the picks back through the dialog
 * result. With simple search and no games supplied, it first loads every given collection through
 * the cache, turns the collections' game references into entities and deduplicates them, showing a
 * spinner while this runs. The render then chooses among three pickers: a single-select list, a
 * multi-select list, or the full collection search. Each pick is returned as a sequence of game
 * entities.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Components.SelectGame;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using MudBlazor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelratia.Client.Dialogs.SelectGame
{
    [Authorize]
    public class SelectGameDialog : ComponentBase
    {
        [CascadingParameter] private MudDialogInstance DialogHandle { get; set; }

        [Inject] private CachedProxyRepo<Collection> CollectionCache { get; set; }
        [Inject] private IGameEntityMaterializer GameEntityService { get; set; }
        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] private INotificationService notification { get; set; }

        [Parameter] public bool UseSimpleSearch { get; set; } = false; // This simply lets us show simple results
        [Parameter] public bool MultiSelect { get; set; } = false; // This decides whether we can select 1 or multiple games
        /// <summary>
        /// When this is non-empty with UseSimpleSearch, the games are shown as given and no
        /// collections are fetched.
        /// </summary>
        [Parameter] public IEnumerable<IGameEntity> Games { get; set; } = Enumerable.Empty<IGameEntity>();
        [Parameter] public IEnumerable<IRef<Collection>> Collections { get; set; } = Enumerable.Empty<IRef<Collection>>(); 

        /// <summary>
        /// Starts as true so that the first render shows the spinner. Blazor performs that render
        /// when OnParametersSetAsync first yields at an await.
        /// </summary>
        private bool isLoading = true;

        /// <summary>
        /// Collections load one after another: each is read from the cache and its game references
        /// are materialized into entities. With no collections, Games stays an empty sequence.
        /// </summary>
        protected override async Task OnParametersSetAsync() {
            if(UseSimpleSearch && !Games.Any()) {
                List<IGameEntity> games = new();
                // DistinctBy on Meta.Ref keeps the first entity for each game, so a game that is
                // in two collections appears once, taken from the earlier collection.
                foreach(var colRef in Collections) {
                    var col = await CollectionCache.Get(colRef);
                    var entities = await GameEntityService.Materialize(col.Games);

                    games.AddRange(entities);
                }
                // Deduplicate
                Games = games.DistinctBy(e => e.Meta.Ref);
            }


            // Reached on every path, including when no fetch was needed, so the picker renders
            // once this method completes.
            isLoading = false;
            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Wraps the single pick in a list so the result data is always a sequence of games, which
        /// is the shape the factory's result handling casts to.
        /// </summary>
        private void OnSubmitSingle(IGameEntity game) {
            List<IGameEntity> result = new() { game };
            DialogHandle.Close(DialogResult.Ok(result));
        }

        private void OnSubmitMulti(IEnumerable<IGameEntity> games) {
            DialogHandle.Close(DialogResult.Ok(games));
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MudDialog>(0);
            builder.AddAttribute(1, "Gutters", false);
            builder.AddAttribute(2, "DialogContent", (RenderFragment)(content => {
                content.OpenComponent<MudContainer>(3);
                content.AddAttribute(4, "Style", "max-height: 90vh; overflow-y: scroll");
                content.AddAttribute(5, "Class", "pb-2");
                content.AddAttribute(6, "ChildContent", (RenderFragment)(body => {
                    // While loading, only the spinner renders and the rest of the body is skipped.
                    if(isLoading) {
                        body.OpenComponent<CenteringBox>(7);
                        body.AddAttribute(8, "Style", "min-height: 300px");
                        body.AddAttribute(9, "ChildContent", (RenderFragment)(box => {
                            box.OpenComponent<MudProgressCircular>(10);
                            box.AddAttribute(11, "Indeterminate", true);
                            box.CloseComponent();
                        }));
                        body.CloseComponent();
                        return;
                    }

                    // Simple search lists the prepared Games with either the multi-select or the
                    // single-select component. Otherwise SelectGamesComponent searches the
                    // Collections and always reports a sequence, whatever MultiSelect is set to.
                    if(UseSimpleSearch) {
                        if(MultiSelect) {
                            body.OpenComponent<SelectMultipleGamesComponent>(12);
                            body.AddAttribute(13, "Games", Games);
                            body.AddAttribute(14, "GamesSelected",
                                EventCallback.Factory.Create<IEnumerable<IGameEntity>>(this, OnSubmitMulti));
                            body.CloseComponent();
                            return;
                        }

                        body.OpenComponent<SelectSingleGameComponent>(15);
                        body.AddAttribute(16, "Games", Games);
                        body.AddAttribute(17, "GameSelected",
                            EventCallback.Factory.Create<IGameEntity>(this, OnSubmitSingle));
                        body.CloseComponent();
                        return;
                    }

                    body.OpenComponent<SelectGamesComponent>(18);
                    body.AddAttribute(19, "Collections", Collections);
                    body.AddAttribute(20, "GamesSelected",
                        EventCallback.Factory.Create<IEnumerable<IGameEntity>>(this, OnSubmitMulti));
                    body.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
