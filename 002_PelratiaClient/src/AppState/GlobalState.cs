/*
 * Client-wide state kept in static properties, plus a sign-in gate that returns CurrentUser when
 * it is already set and otherwise shows an authentication dialog.
 */
using Pelratia.Client.Dialogs;
using Pelratia.Shared.Model;
using MudBlazor;

namespace Pelratia.Client.AppState;

public static class GlobalState
{
    public static bool IsMobileMode { get; set; } = false;
    public static User? CurrentUser { get;  set; }
    public static async Task<User?> TryAuthenticate(IDialogService dialogService)
    {
        if(CurrentUser is not null)
            return CurrentUser;
        
        try
        {
            var _ = await dialogService.Show<QuickAuthDialog>(
                "Authenticate", 
                new DialogParameters(), 
                new DialogOptions
                { 
                    MaxWidth = MaxWidth.ExtraLarge,
                    BackdropClick = true,
                    NoHeader = !IsMobileMode,
                    FullWidth = true,
                    FullScreen = IsMobileMode
                }).Result;

            // The dialog's result is discarded, so a user comes back only if the dialog's own code
            // set CurrentUser while it was open.
            return CurrentUser;
        }
        catch (Exception)
        {
            // Any exception from showing or awaiting the dialog becomes null.
            return null;
        }
    }
}
