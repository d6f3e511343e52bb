/*
 * Backs the /app landing page: it picks the header size for mobile or desktop when the component
 * initializes, swaps the login prompt while the pointer hovers, and registers new users.
 * Registration reads the bound Username and Password fields, creates the account through
 * SecurityService, logs in with the same credentials and then navigates home.
 */
using Grpc.Core;
using Pelratia.Client.AppState;
using Pelratia.Client.Layouts;
using Pelratia.Client.Security;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Threading.Tasks;

namespace Pelratia.Client.Pages.Landing;

[Authorize]
[AllowAnonymous]
[Layout(typeof(HeaderLayout))]
[Route("/app")]
public partial class AppPage : ComponentBase
{
    [Inject] public SecurityService SecurityService { get; set; } = null!;
    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;
    [Inject] private INotificationService notification { get; set; } = null!;

    private Typo headerSize = Typo.h1;
    string LoginText = "One of us? (⁠･⁠–⁠･⁠)";
    string Password = string.Empty;
    string Username = string.Empty;

    private void OnHover(MouseEventArgs args)
    {
        LoginText = "One of us! \\\u2060(\u2060･\u2060◡\u2060･\u2060)\u2060/";
    }

    private void OnHoverLeave(MouseEventArgs args)
    {
        // Matches the initial value of LoginText, so leaving the hover restores the original
        // prompt.
        LoginText = "One of us? (⁠･⁠–⁠･⁠)";
    }

    protected override void OnInitialized()
    {
        // Read only at initialization, so a later switch to mobile mode does not resize the header
        // for this instance.
        headerSize = GlobalState.IsMobileMode ? Typo.h2 : Typo.h1;
    }

    private async Task OnRegister()
    {
        try {
            AccountCreateReply reply = await SecurityService.RegisterAccount(Username, Password);
            // Only a returned account with a positive Ref counts as created; otherwise nothing is
            // shown and the page stays put.
            if (reply.Account != null && reply.Account.Ref > 0) {
                this.notification.Success("Account created: " + reply.Account.Name);
                await SecurityService.LoginAsync(Username, Password);
                NavigationManager.NavigateTo("home");
            }
        }
        catch (RpcException ex) {
            // A gRPC failure from either registering or the follow-up login lands here, so the
            // user sees the error and is sent to the register route.
            this.notification.ShowException(ex);
            NavigationManager.NavigateTo("register");
        }
    }
}
