/*
 * Builds the attending, invited and not-going chip lists for a game event by fetching users
 * through a cached repository and flagging the signed-in user's chip. OnParametersSetAsync
 * rebuilds all three lists and recomputes ownership whenever parameters are set. Only the owner
 * can open the participant dialog, and the lists are rebuilt only when it reports a change.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Model;
using Pelratia.Client.Repo;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Components;
using Pelratia.Client.Dialogs.ParticipantSelectorDialog;
using Pelratia.Client.Shared.Contexts;

namespace Pelratia.Client.Components.GameEvents;

public partial class ParticipantOverview {
   
    [Parameter, EditorRequired]
    public GameEvent GameEvent { get; set; } = new();
    
    private ICollection<CollectionChip> participants = new List<CollectionChip>();
    private ICollection<CollectionChip> invited = new List<CollectionChip>();
    private ICollection<CollectionChip> declined = new List<CollectionChip>();
    
    [Inject] private CachedProxyRepo<User> UserRepo { get; set; } = null!;
    [Inject] private ParticipantSelectorDialogFactory ParticipantDialogService { get; set; } = null!;


    private bool isPublic => GameEvent.Visibility == GameEventVisibility.Public;
    /// <summary>
    /// Set only in OnParametersSetAsync; it is false when no user is signed in.
    /// </summary>
    private bool isOwner;

    protected override async Task OnParametersSetAsync() {
        await this.BuildCollectionChips();
        
        // This runs after the chip rebuild, so while those awaits are pending, isOwner still holds
        // its value from the previous parameter set.
        this.isOwner = GlobalState.CurrentUser != null && GameEvent.OwnerRef == GlobalState.CurrentUser.Ref;
    }

    private async Task OnInviteClicked() {
        if (!this.isOwner || this.GameEvent == null) {
            return;
        }

        bool didChange = await ParticipantDialogService.Show(this.GameEvent);

        if (didChange) {
            await this.BuildCollectionChips();
            // The re-render is requested only when the dialog reports a change; otherwise the
            // lists stay as they were.
            StateHasChanged();
        }
        
    }

    private async Task BuildCollectionChips() {
        List<CollectionChip> _participants = new();

        // The owner is fetched separately so they appear even when the event records no Attending
        // status for them.
        User owner = await UserRepo.Get(AnyRef<User>.Create(GameEvent.OwnerRef));
        CollectionChip ownerChip = CollectionChip.FromUser(owner, GameEvent.OwnerRef == GlobalState.CurrentUser?.Ref);

        var participantsFiltered = await this.GetChipsOfStatus(ParticipationStatus.Attending);

        // The owner goes first and is always shown as attending, once, whatever status the event
        // records for them.
        _participants.Add(ownerChip);
        _participants.AddRange(participantsFiltered.Except(new List<CollectionChip> { ownerChip }));
        // The field is replaced by a complete list rather than filled in place.
        participants = _participants;

        var invitedUnfiltered = await this.GetChipsOfStatus(ParticipationStatus.Invited);
        // Removes the owner's chip in case the owner also appears as Invited; the owner is
        // already first in the attending list. Except compares chips with CollectionChip's own
        // equality, so this only drops it if that equality matches by value.
        invited = invitedUnfiltered.Except(new List<CollectionChip> { ownerChip }).ToList();
        
        declined = await this.GetChipsOfStatus(ParticipationStatus.Notgoing);
    }

    private async Task<ICollection<CollectionChip>> GetChipsOfStatus(ParticipationStatus status) {
        List<CollectionChip> chips = new();

        var users = GameEvent.GetUserRefsWithStatus(status);
        // Chips keep the order in which the repository yields users from the async stream.
        await foreach (var remoteUser in UserRepo.Get(users)) {
            
            // The null-conditional access makes this false for every user when no one is signed
            // in.
            bool isGlobalUser = remoteUser.Ref == GlobalState.CurrentUser?.Ref;
            chips.Add(CollectionChip.FromUser(remoteUser, isGlobalUser));
        }

        return chips;
    }
}
