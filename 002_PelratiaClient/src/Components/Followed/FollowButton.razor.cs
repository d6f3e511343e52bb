/*
 * Toggles whether the signed-in user follows Place. A click first asks the user to sign in if
 * nobody is, then calls StopFollow or BeginFollow on the account manager, depending on the current
 * state. On success it tells the parent through SelectionChanged.
 */
using Grpc.Core;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Client.AppState;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.Followed;

public partial class FollowButton
{
    [Parameter, EditorRequired] public Place Place { get; set; } = null!;

    [Parameter] public Size Size { get; set; } = Size.Medium;

    [Parameter] public EventCallback SelectionChanged { get; set; }

    private bool isLoading;

    /// <summary>
    /// Asked of the account manager on each read, so it reflects the last successful follow call.
    /// </summary>
    private bool isFollowed => accountManager.FollowsPlace(Place);

    private async Task OnClick()
    {
        // A null result means nobody is signed in, even after the dialog.
        if (await GlobalState.TryAuthenticate(DialogService) is null)
        {
            notification.Info("You are required to login before following places");
            return;
        }

        isLoading = true;
        try
        {
            if (isFollowed)
            {
                await accountManager.StopFollow(Place);
                notification.Success($"Stopped following {Place.Title}");
            }
            else
            {
                await accountManager.BeginFollow(Place);
                notification.Success($"Following {Place.Title}");
            }
            // Raised only on success; an RpcException skips it.
            await SelectionChanged.InvokeAsync();
        }
        catch (RpcException ex)
        {
            notification.Error("Failed to update the places you follow", ex);
        }
        isLoading = false;
    }
}
