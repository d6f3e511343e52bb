/*
 * Sends a signed-in user to home whenever its parameters are set. It counts as signed in only when
 * an AccountManager is passed and GlobalState has a current user.
 */
using Microsoft.AspNetCore.Components;
using Pelratia.Client.AppState;
using Pelratia.Client.Services;

namespace Pelratia.Client.Components.Common;

public partial class OnlyWhenNavigatedTo
{
    [Parameter] public AccountManager? AccountManager { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    private bool IsSignedIn => AccountManager != null && GlobalState.CurrentUser != null;

    protected override void OnParametersSet()
    {
        if (IsSignedIn)
        {
            NavigationManager.NavigateTo("home");
        }
    }
}
