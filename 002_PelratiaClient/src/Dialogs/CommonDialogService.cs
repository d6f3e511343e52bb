/*
 * Opens shared dialogs through MudBlazor's IDialogService and waits for each dialog's result
 * before returning. Every game-detail entry point leads to one private method that passes the game
 * and the copies the user owns. A single entity is shown as the only owned copy; a bare game has
 * none.
 */
using MudBlazor;
using Pelratia.Client.AppState;
using Pelratia.Client.Dialogs.GameDetail;
using Pelratia.Client.Dialogs.PollVotes;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Model.Voting;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Dialogs;

/// <summary>
/// The dialogs that many pages open. Each call returns when its dialog has closed.
/// </summary>
public class CommonDialogService
{
    private readonly IDialogService dialogService;

    public CommonDialogService(IDialogService dialogService)
    {
        // Fails at construction when no dialog service is given, rather than at the first dialog.
        this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
    }

    public Task ShowGameDetails(GameMeta game) => ShowGameDetails(game, Enumerable.Empty<IGameEntity>());

    /// <summary>
    /// A search result brings its own owned copies along with the game.
    /// </summary>
    public Task ShowGameDetails(ISearchResultItem item) => ShowGameDetails(item.Game, item.OwnedGames);

    public Task ShowInstanceDetails(IGameEntity entity) => ShowGameDetails(entity.Meta, new[] { entity });

    public async Task ShowPollResults(IPollResult result)
    {
        var parameters = new DialogParameters { [nameof(PollVotesDialog.Result)] = result };
        // The game's title becomes the dialog's title.
        var dialog = await dialogService.ShowAsync<PollVotesDialog>(result.Game.Title, parameters);
        await dialog.Result;
    }

    /// <summary>
    /// True when a user is signed in after the sign-in dialog, or already was.
    /// </summary>
    public async Task<bool> ShowQuickAuth() => await GlobalState.TryAuthenticate(dialogService) is not null;

    private async Task ShowGameDetails(GameMeta game, IEnumerable<IGameEntity> ownedGames)
    {
        var parameters = new DialogParameters
        {
            [nameof(GameDetailDialog.Game)] = game,
            [nameof(GameDetailDialog.OwnedGames)] = ownedGames,
        };
        // Full screen only in mobile mode; otherwise the dialog spans up to medium width.
        var options = new DialogOptions { NoHeader = true, MaxWidth = MaxWidth.Medium, FullWidth = true, FullScreen = GlobalState.IsMobileMode };
        var dialog = await dialogService.ShowAsync<GameDetailDialog>(game.Title, parameters, options);
        await dialog.Result;
    }
}
