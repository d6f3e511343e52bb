/*
 * Shows details for one game together with an optional set of owned game entities, and on close
 * returns an Ok result carrying the changes flag.
 */
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Client.Model.Search;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Dialogs.GameDetail;

[Authorize]
public partial class GameDetailDialog
{
    [CascadingParameter] MudDialogInstance DialogHandle { get; set; } = default!;
    [Parameter, EditorRequired] public required GameMeta Game { get; set; }
    /// <summary>
    /// Defaults to empty, so the dialog still works when the caller passes no owned entities.
    /// </summary>
    [Parameter] public IEnumerable<IGameEntity> OwnedGames { get; set; } = Enumerable.Empty<IGameEntity>();
    private bool _changesDetected;

    private void OnCloseClick()
    {
        DialogHandle.Close(DialogResult.Ok(_changesDetected));
    }
}
