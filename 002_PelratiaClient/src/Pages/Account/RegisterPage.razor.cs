/*
 * Registers an account, signs in with the same credentials and goes home. On failure it shows the
 * server's detail, or a generic message.
 */
using Grpc.Core;

namespace Pelratia.Client.Pages.Account;

public partial class RegisterPage
{
    private string username = string.Empty;
    private string password = string.Empty;
    private string email = string.Empty;
    private string? error;
    private bool busy;

    private async Task Register()
    {
        busy = true;
        error = null;
        try
        {
            // A blank email is sent as null rather than as an empty string.
            await SecurityService.RegisterAccount(username, password, string.IsNullOrWhiteSpace(email) ? null : email);
            await SecurityService.LoginAsync(username, password);
            NavigationManager.NavigateTo("home");
        }
        catch (RpcException ex)
        {
            error = string.IsNullOrEmpty(ex.Status.Detail) ? "Registration failed." : ex.Status.Detail;
        }
        finally
        {
            busy = false;
        }
    }
}
