/*
 * Serves both the create and edit routes for a game poll. A Slug route value is decoded into a
 * poll reference as soon as it is assigned, and that reference is passed to GamePollForm; on the
 * create route it stays null. When the form reports a submitted poll, the page navigates to that
 * poll using its stable text identifier.
 */
using Pelratia.Client.Components.GamePoll;
using Pelratia.Client.Layouts;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages.Polls;

[Authorize]
[Layout(typeof(CenterLayout))]
[Route("/poll/create")]
[Route("/poll/edit/{Slug}")]
public class GamePollCreationPage : ComponentBase
{
    [Inject] ThemeSwitcher themeSwitcher { get; set; }
    [Inject] Services.INotificationService notification { get; set; }
    [Inject] NavigationManager navManager { get; set; }

    private string _slug = string.Empty;

    /// <summary>
    /// Decoding in the setter means pollRef is ready before the render that follows each parameter
    /// assignment.
    /// </summary>
    [Parameter]
    public string Slug {
        get => _slug; 
        set {
            _slug = value;
            DecodePollRef(_slug);
        }
    }
    /// <summary>
    /// Empty Slug means the create route and gives the title "Create poll | IXVOVEL". Any slug gives
    /// "Edit poll | IXVOVEL".
    /// </summary>
    private string PageTitle => string.IsNullOrEmpty(Slug) ? "Create poll" : "Edit poll";
    /// <summary>
    /// Passed unchanged to the form as PollRef.
    /// </summary>
    private IRef<Poll>? pollRef;

    /// <summary>
    /// Checks the Slug property, which equals the argument because the setter stores _slug first;
    /// an empty slug returns early and leaves pollRef as it was.
    /// </summary>
    private void DecodePollRef(string slug) {
        if(string.IsNullOrEmpty(Slug)) return;

        pollRef = StableTextRef.PollFromTextIdentifier(slug);
    }

    /// <summary>
    /// The poll is cast to IRef&lt;Poll&gt; to build its identifier. For an identifier abc the
    /// target is poll/abc, resolved against the app's base address. A null poll leaves the user on
    /// this page.
    /// </summary>
    private void OnSubmit(IPoll poll) {
        if(poll != null) navManager.NavigateTo("poll/" + StableTextRef.StableTextIdentifier((IRef<Poll>)poll));
    }

    /// <summary>
    /// Each sequence number must stay constant and unique in this method so the renderer can match
    /// nodes between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, $"{PageTitle} | IXVOVEL")));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex flex-column mt-2 mb-8");

        builder.OpenComponent<MudText>(6);
        builder.AddAttribute(7, "Typo", Typo.h2);
        builder.AddAttribute(8, "Align", Align.Center);
        builder.AddAttribute(9, "Color", Color.Primary);
        builder.AddAttribute(10, "Class", "mb-2");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, "Create Poll")));
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\n    ");

        builder.OpenComponent<MudText>(14);
        builder.AddAttribute(15, "Typo", Typo.subtitle1);
        builder.AddAttribute(16, "Align", Align.Center);
        builder.AddAttribute(17, "Color", Color.Primary);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, "Why spend time picking a game to play when you could be explaining rules?")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.AddMarkupContent(20, "\n\n");

        builder.OpenComponent<GamePollForm>(21);
        builder.AddAttribute(22, "PollRef", pollRef);
        builder.AddAttribute(23, "PollSubmitted", EventCallback.Factory.Create<IPoll>(this, OnSubmit));
        builder.CloseComponent();
    }
}
