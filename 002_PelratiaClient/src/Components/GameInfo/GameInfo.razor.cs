/*
 * Shows the details of one game and lets the signed-in user add it to their collection. Whenever
 * parameters are set with a non-null Game, the component builds its description, loads its
 * resources from the reference repo, and then asks the game service for known instances, which the
 * materializer turns into entities. Adding to the collection first requires authentication, then
 * reloads those instances. The boolean flags drive the loading and completed states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Grpc.Core;
using Grpc.Net.Client;
using MudBlazor;
using Pelratia.Shared;
using Blazored.LocalStorage;
using Pelratia.Shared.Model;
using Pelratia.Shared.Extensions;

using Pelratia.Client.Services;
using Pelratia.Client.Repo;
using Parameter = Microsoft.AspNetCore.Components.ParameterAttribute;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Shared.Contexts;


namespace Pelratia.Client.Components.GameInfo;

[Authorize]
public partial class GameInfo : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private ICollectionManager collectionManager { get; set; }
    [Inject] private IGameEntityMaterializer materializer { get; set; }
    [Inject] private GameService.GameServiceClient gameClient { get; set; }
    [Inject] private IReferenceRepo gameRepo { get; set; }
    [Inject] private IDialogService dialogService { get; set; }
    [Inject] private INotificationService notification { get; set; }

    [@Parameter]
    [EditorRequired]
    public GameMeta? Game { get; set; }

    [@Parameter]
    public bool DialogMode { get; set; }

    private string description = "";
    private IEnumerable<Resource> Resources = Enumerable.Empty<Resource>();
    private List<IGameEntity> instances = new List<IGameEntity>();

    private bool gameAddLoading = false;
    private bool gameAddCompleted = false;
    private bool loadingInstances = false;

    /// <summary>
    /// Runs on each parameter set, so a new Game reloads everything; with a null Game the previous
    /// values stay in place.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (Game == null) return;

        description = Game.GenerateDescription();

        await FetchDetails();
    }

    private async Task FetchDetails()
    {

        Resources = await gameRepo.GetResources(Game);

        await FetchInstances();

        // Resources and instances are both assigned before this single re-render.
        StateHasChanged();
    }

    private async Task FetchInstances()
    {
        // Without a current user the instance list is neither requested nor cleared.
        if (AppState.GlobalState.CurrentUser == null)
        {
            return;
        }
        loadingInstances = true;
        var res = await gameClient.GetKnownInstancesAsync(new GameGetKnownInstancesRequest { Id = Game.Ref });
        // An empty response skips the materializer but still replaces the list, so instances from
        // a previous game do not linger.
        if (res.Instances.Count > 0)
        {
            instances = await materializer.Materialize(res.Instances);
        }
        else
        {
            instances = new List<IGameEntity>();
        }
        loadingInstances = false;
    }

    private async Task AddToCollection()
    {
        gameAddLoading = true;
        // A null result means no user was signed in, so the spinner is reset before leaving.
        if (await AppState.GlobalState.TryAuthenticate(dialogService) == null)
        {
            gameAddLoading = false;
            return;
        }
        loadingInstances = true;
        await collectionManager.Add(Game);

        notification.Success($"Added {Game.Title} to your collection!");

        // Fetching again makes the newly added entry show up among the instances.
        await FetchInstances();

        gameAddLoading = false;
        gameAddCompleted = true;

    }
}
