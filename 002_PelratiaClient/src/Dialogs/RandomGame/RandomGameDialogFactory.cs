/*
 * Opens RandomGameDialog for one game, sized for the current viewport, and waits until the user
 * closes it. It returns the raw MudBlazor dialog result to the caller.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Client.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using MudBlazor;
using MudBlazor.Services;
using System;
using System.Threading.Tasks;

namespace Pelratia.Client.Dialogs.RandomGame
{
    public class RandomGameDialogFactory
    {
        private readonly IDialogService dialogService;
        private readonly IBrowserViewportService resizeService;

        public RandomGameDialogFactory(
            IDialogService dialogService,
            IBrowserViewportService resizeService)
        {
            this.dialogService = dialogService
                ?? throw new ArgumentNullException(nameof(dialogService));
            this.resizeService = resizeService
                ?? throw new ArgumentNullException(nameof(resizeService));
        }

        /// <summary>
        /// Shows the given randomly drawn game.
        /// </summary>
        /// <param name="game">The game to show</param>
        /// <returns>The dialog result; a cancelled result means no reroll was requested</returns>
        public async Task<DialogResult> Show(GameMeta game)
        {
            // The key must match the dialog's Game parameter name, because DialogParameters are
            // assigned by name.
            var parameters = new DialogParameters()
            {
                { "Game", game },
            };
            // The dialog goes full screen when the viewport counts as small. A backdrop click
            // cancels the dialog, and the caller reads a cancel as no reroll.
            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.Medium,
                BackdropClick = true,
                FullWidth = true,
                FullScreen = await Utilities.IsSmallScreen(resizeService)
            };
            var dialog = dialogService.Show<RandomGameDialog>("(∩ ` -´)⊃━━☆ﾟ.*･｡ﾟ", parameters, options);
            // Completes only once the dialog has been closed or cancelled.
            return await dialog.Result;
        }
    }
}
