/*
 * Declares the client's game event contract: reading a single event, the current index and the
 * archived indexes, and changing events by update, participation, invitation, archiving and
 * deletion.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelratia.Shared.Model;
using Pelratia.Shared.Interfaces;
using Pelratia.Client.Model.GameEvents;

namespace Pelratia.Client.Services;

public interface IGameEventsService
{
    /// <summary>
    /// forceRefresh defaults to false, so a plain call leaves that option off.
    /// </summary>
    public Task<GameEvent> Get ( IRef<GameEvent> eventRef, bool forceRefresh = false );
    public Task<ClientGameEventIndex> GetIndex ();
    public Task<IEnumerable<GameEventIndex>> GetArchivedIndex ();
    public Task<GameEvent> Update ( GameEvent gameEvent );
    public Task<GameEvent> Participate ( IRef<GameEvent> eventRef, ParticipationStatus participation );
    public Task<bool> Invite ( IRef<GameEvent> eventRef, IRef<User> userRef, bool revokeInvite = false );
    /// <summary>
    /// isArchived defaults to true; passing false is needed for the opposite change.
    /// </summary>
    public Task<GameEvent> Archive ( GameEvent gameEvent, bool isArchived = true );
    public Task<int> Delete ( IRef<GameEvent> eventRef );
}
