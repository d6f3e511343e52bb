/*
 * Signs in with the typed credentials and goes home. A gRPC failure shows the server's detail, or
 * a generic message when the detail is empty.
 */
using Grpc.Core;

namespace Pelratia.Client.Pages.Account;

public partial class LoginPage
{
    private string username = string.Empty;
    private string password = string.Empty;
    private string? error;
    private bool busy;

    private async Task Login()
    {
        busy = true;
        error = null;
        try
        {
            await SecurityService.LoginAsync(username, password);
            NavigationManager.NavigateTo("home");
        }
        catch (RpcException ex)
        {
            error = string.IsNullOrEmpty(ex.Status.Detail) ? "Sign-in failed." : ex.Status.Detail;
        }
        finally
        {
            busy = false;
        }
    }
}
