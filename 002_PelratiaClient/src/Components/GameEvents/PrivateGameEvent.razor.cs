/*
 * Offers sign-in in place of the given game event. SignedIn fires only when a user is signed in
 * after the dialog, or already was.
 */
using Microsoft.AspNetCore.Components;
using Pelratia.Client.AppState;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.GameEvents;

public partial class PrivateGameEvent
{
    [Parameter, EditorRequired] public GameEvent GameEvent { get; set; } = null!;

    [Parameter] public EventCallback SignedIn { get; set; }

    private async Task OnSignInClick()
    {
        if (await GlobalState.TryAuthenticate(DialogService) is not null)
            await SignedIn.InvokeAsync();
    }
}
