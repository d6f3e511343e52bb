/*
 * Shows one game event, or a restricted view of it when the current user may not see it, at two
 * equivalent routes. Whenever parameters are set with a non-blank slug it decodes the slug and
 * loads the event, then recomputes access from visibility, ownership, friendship and invitations
 * and clears the loading flag. A failed load shows an error, navigates to the event list and keeps
 * the previous event. The restricted view's sign-in callback reruns the same load and access
 * check, so the page can switch views without a route change.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Client.Layouts;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Components.GameEvents;
using Pelratia.Shared.Model;
using Pelratia.Client.AppState;
using Pelratia.Shared.Interfaces;
using MudBlazor;

namespace Pelratia.Client.Pages.GameEvents;

[Authorize]
[AllowAnonymous]
[Layout(typeof(CenterLayout))]
[Route("/event/{Slug}")]
[Route("/gameevent/{Slug}")]
public class GameEventsPage : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private INotificationService notification { get; set; }

    [Parameter] public string Slug { get; set; } = string.Empty;
    /// <summary>
    /// Starts as an empty event rather than null, so IsPublic and CheckAccess can run before
    /// anything is loaded.
    /// </summary>
    public GameEvent GameEvent { get; set; } = new GameEvent();

    [Inject] public AccountManager AccountManager { get; set; }
    [Inject] private NavigationManager NavManager { get; set; }
    [Inject] private IGameEventsService Service { get; set; }

    private bool hasAccess;
    /// <summary>
    /// Starts true so the first render shows the waiting box until OnParametersSetAsync completes.
    /// </summary>
    private bool isLoading = true;

    public bool IsPublic => GameEvent?.Visibility == GameEventVisibility.Public;
    protected override async Task OnParametersSetAsync()
    {
        // With a blank slug nothing is loaded, but access is still computed against the current
        // GameEvent.
        if (!string.IsNullOrWhiteSpace(Slug))
        {
            isLoading = true;
            IRef<GameEvent> eventRef = StableTextRef.DecodeGameEvent(Slug);
            GameEvent = await LoadEvent(eventRef);
        }

        hasAccess = CheckAccess();
        isLoading = false;
    }

    /// <summary>
    /// Checks run in order: a public event always passes, no current user or no event fails, the
    /// owner passes, and otherwise the visibility decides. For example, a Friends event viewed by
    /// an invited non-friend passes through the IsInvited branch.
    /// </summary>
    private bool CheckAccess()
    {
        if (IsPublic)
            return true;

        if (GlobalState.CurrentUser == null || GameEvent == null)
            return false;

        if (GlobalState.CurrentUser.Ref == GameEvent.OwnerRef)
            return true;

        // Friends accepts either friendship with the owner or an invitation; InviteOnly accepts
        // only an invitation; any other visibility is denied.
        return GameEvent.Visibility switch
        {
            GameEventVisibility.Friends => AccountManager.IsFriendsWith(AnyRef<User>.Create(GameEvent.OwnerRef)) || GameEvent.IsInvited(GlobalState.CurrentUser),
            GameEventVisibility.InviteOnly => GameEvent.IsInvited(GlobalState.CurrentUser),
            _ => false,
        };
    }

    private async Task<GameEvent> LoadEvent(IRef<GameEvent> eventRef)
    {
        try
        {
            return await Service.Get(eventRef);
        }
        catch
        {
            notification.Error($"Could not load event '{Slug ?? "<unknown>"}'");
            NavManager.NavigateTo("event");
            // Returns the current value, so the field keeps its previous event, which is the
            // initial empty event on a first load.
            return GameEvent;
        }
    }

    /// <summary>
    /// A null argument does nothing; otherwise the edit route is built from the page's loaded
    /// GameEvent.
    /// </summary>
    private void OnEditEvent(GameEvent gameEvent)
    {
        if (gameEvent == null)
            return;

        string encodedRef = StableTextRef.EncodeGameEvent(GameEvent);
        NavManager.NavigateTo("event/edit/" + encodedRef);
    }

    private void OnBackToOverviewClick()
    {
        NavManager.NavigateTo("event");
    }

    /// <summary>
    /// Reruns the parameter logic directly so access is recomputed for the newly signed-in user,
    /// then StateHasChanged requests a render with the new result.
    /// </summary>
    private async Task OnSignedIn()
    {
        await OnParametersSetAsync();
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Game Event | IXVOVEL")));
        builder.CloseComponent();

        // While loading, only the title and the waiting box are rendered, and the return skips the
        // event grid.
        if (isLoading)
        {
            builder.OpenComponent<CenteringBox>(3);
            builder.AddAttribute(4, "Class", "ma-10");
            builder.AddAttribute(5, "Style", "color:" + Colors.Gray.Lighten1 + ";");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(box =>
            {
                box.OpenComponent<MudText>(7);
                box.AddAttribute(8, "Typo", Typo.h3);
                box.AddAttribute(9, "Class", "pb-4");
                box.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(11, "(￣ー￣)")));
                box.CloseComponent();

                box.OpenComponent<MudText>(12);
                box.AddAttribute(13, "Typo", Typo.body1);
                box.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, "Fetching event...")));
                box.CloseComponent();

                box.OpenComponent<MudText>(16);
                box.AddAttribute(17, "Typo", Typo.body1);
                box.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, "Please wait in anticipation")));
                box.CloseComponent();

                box.OpenComponent<MudProgressCircular>(20);
                box.AddAttribute(21, "Class", "mt-4");
                box.AddAttribute(22, "Color", Color.Primary);
                box.AddAttribute(23, "Size", Size.Large);
                box.AddAttribute(24, "Indeterminate", true);
                box.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<MudGrid>(25);
        builder.AddAttribute(26, "Spacing", 3);
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(28);
            grid.AddAttribute(29, "xs", 12);
            grid.AddAttribute(30, "ChildContent", (RenderFragment)(item =>
            {
                // hasAccess picks between the full event component, with edit and back callbacks,
                // and the restricted component, which only offers the sign-in callback.
                if (hasAccess)
                {
                    item.OpenComponent<GameEventComponent>(31);
                    item.AddAttribute(32, "GameEvent", GameEvent);
                    item.AddAttribute(33, "EditClicked", EventCallback.Factory.Create<GameEvent>(this, OnEditEvent));
                    item.AddAttribute(34, "BackToOverviewClicked", EventCallback.Factory.Create(this, OnBackToOverviewClick));
                    item.CloseComponent();
                    return;
                }

                item.OpenComponent<PrivateGameEvent>(35);
                item.AddAttribute(36, "GameEvent", GameEvent);
                item.AddAttribute(37, "SignedIn", EventCallback.Factory.Create(this, OnSignedIn));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
