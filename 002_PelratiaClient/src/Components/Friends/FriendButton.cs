/*
 * Shows one icon button beside a user, chosen by how that user relates to the signed-in account.
 * The button is an edit button for oneself, a disabled marker for an existing friend or a sent
 * request, and an add button otherwise. OnParametersSet sorts the User parameter into the private
 * type field, and BuildRenderTree switches on that field to emit a tooltip around a MudIconButton.
 * Clicking add checks login through the shared app state, sends the request through
 * AccountManager, then raises FriendStateChanged so the parent can refresh.
 */
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using MudBlazor;
using Size = MudBlazor.Size;

namespace Pelratia.Client.Components.Friends;

[Authorize]
public class FriendButton : ComponentBase
{
    /// <summary>
    /// None is only the starting value; OnParametersSet always replaces it, and BuildRenderTree has
    /// no case for it, so it would render nothing.
    /// </summary>
    private enum FriendButtonType
    {
        None,
        Self,
        Friend,
        Pending,
        User
    }

    private FriendButtonType type = FriendButtonType.None;

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;
    [Inject]
    private NavigationManager navManager { get; set; } = null!;
    [Inject]
    private AccountManager accountManager { get; set; } = null!;
    [Inject]
    private IDialogService DialogService { get; set; } = null!;

    [Parameter, EditorRequired]
    public User User { get; set; } = null!;

    [Parameter]
    public EventCallback<User> FriendStateChanged { get; set; }

    [Parameter]
    public Size Size { get; set; } = Size.Medium;

    /// <summary>
    /// While User is null nothing renders, so the switch never shows a state derived from a missing
    /// user.
    /// </summary>
    protected override bool ShouldRender()
        => User is not null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each case uses its own range of sequence numbers (0-7, 8-15, 16-23, 24-31), so on a
        // state change the renderer replaces the old tooltip and button instead of patching their
        // attributes.
        switch (type)
        {
            case FriendButtonType.User:
                builder.OpenComponent<MudTooltip>(0);
                builder.AddAttribute(1, "Text", "Send Friend Request");
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudIconButton>(3);
                    content.AddAttribute(4, "Icon", Icons.Material.Filled.PersonAdd);
                    content.AddAttribute(5, "Size", Size);
                    content.AddAttribute(6, "Color", Color.Default);
                    content.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendFriendRequest));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                break;
            case FriendButtonType.Friend:
                builder.OpenComponent<MudTooltip>(8);
                builder.AddAttribute(9, "Text", "Already Friends");
                builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudIconButton>(11);
                    content.AddAttribute(12, "Icon", Icons.Material.Filled.Person);
                    content.AddAttribute(13, "Size", Size);
                    content.AddAttribute(14, "Color", Color.Primary);
                    content.AddAttribute(15, "Disabled", true);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                break;
            case FriendButtonType.Pending:
                builder.OpenComponent<MudTooltip>(16);
                builder.AddAttribute(17, "Text", "Friend Request Sent");
                builder.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudIconButton>(19);
                    content.AddAttribute(20, "Icon", Icons.Material.Filled.Check);
                    content.AddAttribute(21, "Size", Size);
                    content.AddAttribute(22, "Color", Color.Primary);
                    content.AddAttribute(23, "Disabled", true);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                break;
            case FriendButtonType.Self:
                builder.OpenComponent<MudTooltip>(24);
                builder.AddAttribute(25, "Text", "Edit your profile");
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudIconButton>(27);
                    content.AddAttribute(28, "Icon", Icons.Material.Filled.Edit);
                    content.AddAttribute(29, "Size", Size);
                    content.AddAttribute(30, "Color", Color.Primary);
                    content.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Edit));
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                break;
        }
    }

    /// <summary>
    /// The checks run in priority order: oneself is never shown as a friend, and a friend who also
    /// appears in the outgoing requests shows as Friend. The state is recomputed only here, so
    /// after a request is sent the icon changes once the parent renders again and passes parameters
    /// back in.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (IsMe())
        {
            type = FriendButtonType.Self;
        } else if (IsFriend())
        {
            type = FriendButtonType.Friend;
        } else if (IsPending())
        {
            type = FriendButtonType.Pending;
        }
        else
        {
            type = FriendButtonType.User;
        }
    }

    /// <summary>
    /// With no signed-in user this is false, so every profile falls through to the friend and
    /// request checks.
    /// </summary>
    private bool IsMe()
        => AppState.GlobalState.CurrentUser is not null
           && AppState.GlobalState.CurrentUser.Ref == User.Ref;

    /// <summary>
    /// Contains uses the collection's own equality for User, not the Ref comparison that IsMe uses.
    /// </summary>
    private bool IsFriend()
        => accountManager.Friends.Contains(User);

    private bool IsPending()
        => accountManager.OutgoingFriendRequests.Contains(User);

    private void Edit()
        => navManager.NavigateTo("account");

    private async Task SendFriendRequest()
    {
        // A null result is taken to mean no one is signed in; the user is sent to the login page
        // and no request goes out.
        if (await AppState.GlobalState.TryAuthenticate(DialogService) is null)
        {
            notification.Info("You are required to login before sending friend requests");
            navManager.NavigateTo("login");
            return;
        }

        // The notice and the callback follow only after the send completes; if it throws, neither
        // runs.
        await accountManager.SendFriendRequest(User);
        notification.Success($"Sent a friend request to {User.Name}");
        FriendStateChanged.InvokeAsync(User);
    }
}
