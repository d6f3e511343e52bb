using Grpc.Core;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Client.Services;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
namespace Pelratia.Client.Dialogs.ParticipantSelectorDialog;

[Authorize]
public partial class ParticipantSelectorDialog
{
    [CascadingParameter] MudDialogInstance DialogHandle { get; set; } = default!;
    [Parameter, EditorRequired] public required Pelratia.Shared.Model.GameEvent GameEvent { get; set; }
    [Inject] private IGameEventsService Service { get; set; } = default!;

    /// <summary>
    /// The dialog body shows a spinner while this is true, and the Save button is disabled through
    /// it.
    /// </summary>
    private bool isLoading = true;
    private bool _changesDetected;
    
    private ICollection<IRef<User>> participants = new List<IRef<User>>();
    private bool isSaved;

    /// <summary>
    /// Runs on every parameter set, so any pending selection is rebuilt from GameEvent and edits
    /// made before that are lost.
    /// </summary>
    protected override void OnParametersSet()
    {
        Init();
    }

    private void Init()
    {
        isLoading = true;
        // Convert Model Participants to IRef<User> for ParticipantSelector
        participants = GameEvent.Participants.Select(p => AnyRef<User>.Create(p.UserRef)).ToList();
        isLoading = false;
    }

    /// <summary>
    /// Replaces the list outright with the selector's collection.
    /// </summary>
    private void OnChanged(ICollection<IRef<User>> updatedList)
    {
        isSaved = false;
        participants = updatedList;
    }
    
    private async Task OnSaveClick()
    {
        try
        {
            isLoading = true;
            
            // A copy of the GameEvent carries the new participants, so a failed save leaves the
            // caller's event as it was.
            var update = GameEvent.Clone();
            update.Participants.Clear();
            // Every selected guest is sent as Attending; the server keeps the answers given and
            // invites the new guests, and its list replaces the one sent.
            update.Participants.Add(participants.Select(p => new Pelratia.Shared.Model.Participant
            {
                UserRef = p.Identifier,
                Status = Pelratia.Shared.Model.ParticipationStatus.Attending
            }));
            
            var saved = await Service.Update(update);
            GameEvent.Participants.Clear();
            GameEvent.Participants.Add(saved.Participants);
            
            notification.Success("Updated guestlist for " + GameEvent.Title);
            isSaved = true;
            OnCloseClick();
        }
        catch (RpcException e)
        {
            notification.Error("Failed to save new guestlist :/", e);
        }
        finally
        {
            isLoading = false;
        }
    }

    private void OnCloseClick()
    {
        _ = isSaved;
        // _changesDetected is never set here, so the dialog always closes Ok with false.
        DialogHandle.Close(DialogResult.Ok(_changesDetected));
    }
}
