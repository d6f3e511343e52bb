/*
 * Account page with profile, password and delete forms. The form fields are copied from a clone of
 * AccountManager.Profile the first time the profile exists, so edits stay local until saved.
 * Saving sends a changed clone and then reads the stored profile back. Every action goes through
 * Run, which shows an RpcException and leaves the fields as they were.
 */
using Grpc.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Pelratia.Client.Security;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Pages.Account;

public partial class AccountPage
{
    [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; } = null!;

    private UserSettings? settings;
    private string displayName = string.Empty;
    private string email = string.Empty;
    private string bggUsername = string.Empty;
    private string avatarSeed = string.Empty;
    private string avatarBackground = string.Empty;
    private string oldPassword = string.Empty;
    private string newPassword = string.Empty;
    private string deletePassword = string.Empty;

    // The profile arrives with the sign-in; the authentication state changes once it is there.
    protected override async Task OnParametersSetAsync()
    {
        await AuthenticationState;
        // Runs only while settings is null, so later parameter updates never overwrite what the
        // user has typed.
        if (settings is null && AccountManager.Profile is not null)
        {
            settings = AccountManager.Profile.Clone();
            displayName = settings.Displayname;
            email = settings.Email;
            bggUsername = settings.BggUsername;
            avatarSeed = settings.Avatar?.Seed ?? string.Empty;
            avatarBackground = settings.Avatar?.Background ?? string.Empty;
        }
    }

    private Task SaveProfile() => Run(async () =>
    {
        // Changes a clone so that settings keeps the last saved values, which the avatar check
        // below compares against.
        var update = settings!.Clone();
        update.Displayname = displayName;
        update.Email = email;
        update.BggUsername = bggUsername;
        // The provider is kept from the old avatar; only the seed and background come from the
        // form.
        update.Avatar = new DiceAvatar { Seed = avatarSeed, Background = avatarBackground, Provider = settings.Avatar?.Provider ?? string.Empty };
        await AccountManager.UpdateSettings(update);
        // The tutorial step is tracked only when the saved avatar differs from the previous one.
        if (!update.Avatar.Equals(settings.Avatar))
        {
            TutorialTracker.TrackProgress(TutorialTracker.TutorialStep.UpdatedAvatar);
        }
        // Reads back the stored profile, so the next save compares against it.
        settings = AccountManager.Profile!.Clone();
        // The app bar shows the user's name and avatar: it renders again with the authentication state.
        await ((AuthenticationProvider)AuthenticationStateProvider).Notify();
        notification.Success("Profile saved");
    });

    private Task ChangePassword() => Run(async () =>
    {
        await SecurityService.UpdatePassword(oldPassword, newPassword);
        // The fields are cleared only after the update succeeded.
        oldPassword = newPassword = string.Empty;
        notification.Success("Password changed");
    });

    private Task DeleteAccount() => Run(async () =>
    {
        // Uses the loaded profile's username, and goes to login only after the deletion succeeded.
        await SecurityService.DeleteAccountAsync(settings!.Username, deletePassword);
        NavigationManager.NavigateTo("login");
    });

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
