/*
 * Shows one poll chosen by the route slug, turning the slug into a poll reference and handing it
 * to the GamePoll component. Because AllowAnonymous overrides the Authorize attribute's
 * requirements, anonymous users can open this page. A blank slug sends the user home, and until a
 * reference exists only a progress bar is rendered.
 */
using Pelratia.Client.Layouts;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using MudBlazor;
using Pelratia.Client.Components.GamePoll;

namespace Pelratia.Client.Pages.Polls;

[Authorize]
[AllowAnonymous]
[Layout(typeof(CenterLayout))]
[Route("/poll/{Slug}")]
public class GamePollPage : ComponentBase
{
    private IRef<Poll> PollRef;
    [Parameter]
    public string Slug { get; set; } = "";
    [Inject]
    NavigationManager NavManager { get; set; }
    [Inject]
    ThemeSwitcher themeSwitcher { get; set; }
    [Inject]
    INotificationService notification { get; set; }

    protected override void OnParametersSet()
    {
        if (string.IsNullOrWhiteSpace(Slug))
        {
            // PollRef keeps its previous value, so on a first visit it stays null and the progress
            // bar renders while navigation happens.
            NavManager.NavigateTo("home");
            return;
        }
        // Parsed on each parameter set, so a link to another poll shows that poll.
        PollRef = Slug.PollFromTextIdentifier();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Game Poll | IXVOVEL")));
        builder.CloseComponent();

        // Null until a non-blank slug has been parsed.
        if (PollRef == null)
        {
            builder.OpenComponent<MudProgressLinear>(3);
            builder.AddAttribute(4, "Color", Color.Secondary);
            builder.AddAttribute(5, "Striped", true);
            builder.AddAttribute(6, "Indeterminate", true);
            builder.AddAttribute(7, "Class", "my-7");
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<GamePoll>(8);
        // Keyed by poll, so another poll gets a poll component of its own that loads it.
        builder.SetKey(PollRef.Identifier);
        builder.AddAttribute(9, "PollRef", PollRef);
        builder.CloseComponent();
    }
}
