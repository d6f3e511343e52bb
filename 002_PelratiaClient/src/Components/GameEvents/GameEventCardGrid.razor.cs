/*
 * Code-behind for a grid of game event cards. The render tree passes each card the accept-invite,
 * delete, archive and unarchive callbacks unchanged, and routes a card click to OnClick, which
 * opens that event's page.
 */
using Grpc.Core;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Pelratia.Client.Components.GameEvents;
 
[Microsoft.AspNetCore.Authorization.Authorize]
public partial class GameEventCardGrid
{
    [Inject]
    private NavigationManager navManager { get; set; }

    /// <summary>
    /// Rendered only after loading ends, when Index is null or empty.
    /// </summary>
    [Parameter] public RenderFragment EmptyPlaceholder { get; set; }

    [Parameter]
    public EventCallback<GameEventIndex> AcceptInviteClicked { get; set; }

    [Parameter]
    public EventCallback<GameEventIndex> DeleteClicked { get; set; }

    [Parameter]
    public EventCallback<GameEventIndex> ArchiveClicked { get; set; }

    [Parameter]
    public EventCallback<GameEventIndex> UnarchiveClicked { get; set; }

    private void OnClick(GameEventIndex gameEvent)
    {
        // The event's Ref is wrapped in an AnyRef and encoded as the text key used in the route.
        string eventKey = StableTextRef.EncodeGameEvent(new AnyRef<GameEvent>() { Identifier = gameEvent.Ref });
        navManager.NavigateTo("event/"+eventKey);
    }
}
