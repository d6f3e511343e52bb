/*
 * Loads a place by slug for editing, and lets only the user whose collection owns it edit its
 * title, slug, type, pay model and links. OnParametersSetAsync sends a blank slug or an unknown
 * place to 404 and other users back to the place page. For the owner it builds the state the page
 * shares: an app-state context, a settings copy, the link list and a ModuleState made from the
 * place and the collection. OnSubmit submits the module state, sends the update request, caches
 * the returned place and goes back to the place page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MudBlazor;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Repo;
using Pelratia.Shared;
using Pelratia.Shared.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.AppState;
using static Pelratia.Client.Modules.GameCollection.GameCollection;
using Pelratia.Client.Fragments;
using Pelratia.Client.Components.LinkTable;

namespace Pelratia.Client.Pages.Places;

[Authorize]
[Layout(typeof(Layouts.CenterLayout))]
[Route("/place/{Slug}/edit")]
public partial class PlaceEditPage : ComponentBase
{
    /// <summary>
    /// Copied from the place on load and sent whole as the links of the update request.
    /// </summary>
    private List<Link> links = new List<Link>();
    [Inject]
    ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;
    [Inject]
    private IPlaceRepo PlaceRepo { get; set; } = null!;

    [Inject]
    private ICollectionManager CollectionManager { get; set; } = null!;

    [Inject]
    private NavigationManager NavManager { get; set; } = null!;
    [Inject] private Pelratia.Shared.PlaceService.PlaceServiceClient placeClient { get; set; } = null!;
    [Parameter]
    public string Slug { get; set; } = string.Empty;

    private bool loading = false;

    private Pelratia.Client.AppState.PlaceAppState? context = null;

    private PlaceSettings? settings = null;
    private ModuleState? moduleState = null;

    protected override async Task OnParametersSetAsync()
    {
        if (string.IsNullOrWhiteSpace(Slug))
        {
            NavManager.NavigateTo("404");
            return;
        }

        var place = await PlaceRepo.Get(Slug);

        if (place == null)
        {
            NavManager.NavigateTo("404");
            return;
        }

        // With no signed-in user the method returns before building anything, so context, settings
        // and moduleState stay null.
        if (GlobalState.CurrentUser == null)
            return;

        // A place is editable only when its CollectionRef matches the current user's; any other
        // user is sent back to the place page.
        if (place.CollectionRef != GlobalState.CurrentUser?.CollectionRef)
        {
            NavigateToPlace();
            return;
        }

        context = new PlaceAppState
        {
            Place = place
        };
        // A separate settings object, so edits leave the loaded place unchanged until submit.
        settings = new PlaceSettings 
        {
            Title = place.Title,
            Slug = place.Slug,
            Type = place.Type,
            PayModel = place.PayModel,
        };
        links = place.Links.ToList();
        var collection = await CollectionManager.Get(false);
        moduleState = new ModuleState(place, collection);
        base.OnParametersSet();
    }

    private void OnCancel()
    {
        NavigateToPlace();
    }

    private async Task OnSubmit()
    {
        loading = true;
        // Module changes are submitted before the place update; if this throws, the update request
        // is never sent.
        await moduleState!.Submit(CollectionManager);
        var request = new PlaceUpdateRequest
        {
            Ref = context!.Place.Ref,
            Details = new PlaceSettings
            {
                Title = settings!.Title,
                Slug = settings!.Slug,
                Type = settings!.Type,
                PayModel = settings!.PayModel,
                Links = { links! }
            }
        };
        // The reply goes into the shared place cache, so the place page shows the saved details.
        new ReferenceCache<Place>().Add((await placeClient!.UpdateAsync(request)).Place);

        // Uses the route's Slug rather than settings.Slug, so navigation goes to the slug the page
        // was loaded with.
        NavigateToPlace();
        loading = false;
    }
    /// <summary>
    /// A relative path, which NavigationManager resolves against the app's base URI.
    /// </summary>
    private void NavigateToPlace() => NavManager.NavigateTo($"place/{Slug}");
}
