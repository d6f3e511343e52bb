/*
 * Opens the guest-list editor for one game event and reports whether it closed with a result
 * rather than being cancelled. Dialog options are built on each call and switch to full screen on
 * small viewports.
 */
using Pelratia.Client.Shared;
using MudBlazor;

namespace Pelratia.Client.Dialogs.ParticipantSelectorDialog;

public class ParticipantSelectorDialogFactory
{
    private readonly IDialogService dialogService;
    private readonly IBrowserViewportService resizeService;
    
    public ParticipantSelectorDialogFactory(IDialogService dialogService, IBrowserViewportService resizeService)
    {
        this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        this.resizeService = resizeService ?? throw new ArgumentNullException(nameof(resizeService));
    }
    
    public async Task<bool> Show(Pelratia.Shared.Model.GameEvent gameEvent)
    {
        DialogOptions options = await CreateDialogOptions();
        
        // The key must match the dialog's GameEvent property name; nameof keeps the two in step if
        // the property is renamed.
        DialogParameters parameters = new()
        {
            { nameof(ParticipantSelectorDialog.GameEvent), gameEvent }
        };
        
        DialogResult result = await dialogService.Show<ParticipantSelectorDialog>("Edit Guest List", parameters, options).Result;
        // True for any non-cancelled close, including one where nothing was saved, since the
        // dialog closes with Ok either way. A backdrop click counts as a cancellation in MudBlazor
        // and returns false.
        return !result.Canceled;
    }
    
    private async Task<DialogOptions> CreateDialogOptions() => new()
    {
        MaxWidth = MaxWidth.Small,
        BackdropClick = true,
        FullWidth = true,
        FullScreen = await Utilities.IsSmallScreen(resizeService)
    };
}
