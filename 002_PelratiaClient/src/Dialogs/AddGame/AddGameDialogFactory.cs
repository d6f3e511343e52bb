/*
 * Opens the add-games dialog through MudBlazor's dialog service with no parameters and returns its
 * result once the dialog closes. The dialog is small and full-width, and it switches to full
 * screen when the viewport check reports a small screen.
 */
using Pelratia.Client.Shared;
using MudBlazor;

namespace Pelratia.Client.Dialogs.AddGame;

    public class AddGameDialogFactory
    {
        private readonly IDialogService dialogService;
        private readonly IBrowserViewportService resizeService;

        public AddGameDialogFactory(IDialogService dialogService, IBrowserViewportService resizeService)
        {
            this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            this.resizeService = resizeService ?? throw new ArgumentNullException(nameof(resizeService));
        }
        
        public async Task<DialogResult> Show()
        {
            DialogParameters parameters = new();

            DialogOptions options = new ()
            {
                MaxWidth = MaxWidth.Small, 
                BackdropClick = true,
                FullWidth = true,
                FullScreen = await Utilities.IsSmallScreen(resizeService),
            };
            
            IDialogReference dialogReference = dialogService.Show<AddGameDialog>("Add Games", parameters, options);
            return await dialogReference.Result;
        }    
    }
