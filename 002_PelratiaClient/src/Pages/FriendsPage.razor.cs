/*
 * Handles friend actions: accepting a request or unfriending calls the AccountManager and reports
 * success. An RpcException is shown through the notification service instead.
 */
using Grpc.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Pages;

public partial class FriendsPage
{
    // The lists arrive with the sign-in; the authentication state changes once they are there.
    [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; } = null!;

    private Task Accept(User user) => Run(async () =>
    {
        await AccountManager.AcceptFriendRequest(user);
        notification.Success($"You are now friends with {user.Name}");
    });

    private Task Unfriend(User user) => Run(async () =>
    {
        await AccountManager.Unfriend(user);
        notification.Success($"Removed {user.Name} from your friends");
    });

    /// <summary>
    /// Each action runs inside this wrapper, so an RpcException is shown rather than thrown to the
    /// renderer.
    /// </summary>
    private async Task Run(Func<Task> action)
    {
        try
        {
            await action();
        }
        catch (RpcException ex)
        {
            notification.ShowException(ex);
        }
    }
}
