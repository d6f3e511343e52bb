/*
 * Small sign-in dialog. Login and Register go through Run, which closes the dialog with Ok(true)
 * only after the action succeeds. On an RpcException it shows the error and leaves the dialog open
 * for another try.
 */
using Grpc.Core;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Pelratia.Client.Dialogs;

public partial class QuickAuthDialog
{
    [CascadingParameter] private MudDialogInstance Dialog { get; set; } = null!;

    private string username = string.Empty;
    private string password = string.Empty;
    private bool busy;

    private Task Login() => Run(() => SecurityService.LoginAsync(username, password));

    private Task Register() => Run(async () =>
    {
        await SecurityService.RegisterAccount(username, password);
        // A new account is signed in right away with the same credentials.
        await SecurityService.LoginAsync(username, password);
    });

    private async Task Run(Func<Task> action)
    {
        busy = true;
        try
        {
            await action();
            Dialog.Close(DialogResult.Ok(true));
        }
        catch (RpcException ex)
        {
            notification.ShowException(ex);
        }
        finally
        {
            // Cleared in finally, whether the action succeeded, failed with an RpcException or
            // threw something else.
            busy = false;
        }
    }
}
