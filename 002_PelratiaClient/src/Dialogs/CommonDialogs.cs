using MudBlazor;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Dialogs;

/// <summary>
/// Dialogs opened by callers that hold only the dialog service.
/// </summary>
public static class CommonDialogs
{
    /// <summary>
    /// Opens the game search. onSelected runs for each game the user adds; ownedGames holds the catalogue
    /// ids (ExternalId) of the games already in the collection. Completes when the dialog is closed.
    /// </summary>
    public static async Task SearchGameMeta(IDialogService dialogService, Func<GameMeta, Task> onSelected, HashSet<int> ownedGames)
    {
        var parameters = new DialogParameters
        {
            { nameof(SearchGameMetaDialog.OnSelected), onSelected },
            { nameof(SearchGameMetaDialog.OwnedGames), ownedGames },
        };
        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true,
            CloseButton = true,
        };
        await dialogService.Show<SearchGameMetaDialog>("Add Games", parameters, options).Result;
    }
}
