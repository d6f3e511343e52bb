/*
 * Receives the enclosing MudBlazor dialog instance of the add-games dialog as a cascading
 * parameter.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
namespace Pelratia.Client.Dialogs.AddGame;

[Authorize]
public partial class AddGameDialog
{
	[CascadingParameter] MudDialogInstance DialogHandle { get; set; } = default!;
}
