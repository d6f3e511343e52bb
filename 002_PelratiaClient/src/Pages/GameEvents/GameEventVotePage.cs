/*
 * Shows the poll belonging to a game event, at two equivalent routes. On initialization it decodes
 * the slug into an event reference and loads the event; a blank slug or any failure while decoding
 * or loading returns the user to the event list with an error. An event without a poll redirects
 * to its own event page with a warning. Until the event is loaded a progress bar is shown instead
 * of the poll.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Client.Layouts;
using Pelratia.Client.Services;
using Pelratia.Shared.Model;
using Pelratia.Client.Shared.Contexts;
using MudBlazor;

namespace Pelratia.Client.Pages.GameEvents;

[Authorize]
[AllowAnonymous]
[Layout(typeof(CenterLayout))]
[Route("/event/{Slug}/vote")]
[Route("/gameevent/{Slug}/vote")]
public class GameEventVotePage : ComponentBase
{
    [Parameter]
    public string Slug { get; set; } = "";

    private GameEvent gameEvent;

    [Inject] private IGameEventsService EventService { get; set; }
    [Inject] private NavigationManager NavManager { get; set; }
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private INotificationService notification { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // A blank slug cannot name an event, so the list is shown without trying to decode.
        if (string.IsNullOrWhiteSpace(Slug))
        {
            NavManager.NavigateTo("event");
            return;
        }

        try
        {
            // Decoding happens inside the try, so a malformed slug is handled like a failed load.
            gameEvent = await EventService.Get(StableTextRef.DecodeGameEvent(Slug));

            if (!gameEvent.HasPollRef)
            {
                notification.Warning("Event does not have a related poll");
                // The event is re-encoded from the loaded data rather than reusing the incoming
                // slug.
                NavManager.NavigateTo("event/" + StableTextRef.EncodeGameEvent(gameEvent));
            }
        }
        catch
        {
            notification.Error($"Could not load event '{Slug ?? "<unknown>"}'");
            NavManager.NavigateTo("event");
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Game Event | IXVOVEL")));
        builder.CloseComponent();

        if (gameEvent == null)
        {
            builder.OpenComponent<MudProgressLinear>(3);
            builder.AddAttribute(4, "Color", Color.Secondary);
            builder.AddAttribute(5, "Striped", true);
            builder.AddAttribute(6, "Indeterminate", true);
            builder.AddAttribute(7, "Class", "my-7");
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<Components.GamePoll.GamePoll>(8);
        // The poll id is wrapped into a typed reference, and the event itself is passed alongside
        // it.
        builder.AddAttribute(9, "PollRef", AnyRef<Poll>.Create(gameEvent.PollRef));
        builder.AddAttribute(10, "EventRef", gameEvent);
        builder.CloseComponent();
    }
}
