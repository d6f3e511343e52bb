/*
 * Client-side access to game events over the game-event gRPC client. Single events are read
 * through the cached proxy repo, while index queries and every write go straight to the server.
 * Participate and Update store the event the server returns in a local ReferenceCache, and Delete
 * removes the event from it. Archive is Update with the archive flag set first, and Delete loads
 * the event through Get before sending.
 */
using Pelratia.Client.Model.GameEvents;
using Pelratia.Client.Repo;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public class GameEventsService : IGameEventsService
{
    private readonly GameEventService.GameEventServiceClient client;
    private readonly CachedProxyRepo<GameEvent> repo;
    
    /// <summary>
    /// Kept apart from repo. Writes record the server's returned event here, while Get reads only
    /// through repo.
    /// </summary>
    private readonly ReferenceCache<GameEvent> cache = new();

    public GameEventsService(GameEventService.GameEventServiceClient client, CachedProxyRepo<GameEvent> repo)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
        this.repo = repo ?? throw new ArgumentNullException(nameof(repo));
    }    
    
    
    public Task<GameEvent> Get(IRef<GameEvent> eventRef, bool forceRefresh = false)
    {
        // forceRefresh is passed through to the repo unchanged.
        return repo.Get(eventRef, forceRefresh);
    }
    
    public async Task<ClientGameEventIndex> GetIndex()
    {
        var result = await client.IndexAsync(new GameEventIndexRequest());
        // Copies the three server lists into the client-side index type.
        return new()
        {
            Owned = result.Owned,
            Attending = result.Attending,
            InvitedTo = result.InvitedTo
        };
    }

    public async Task<IEnumerable<GameEventIndex>> GetArchivedIndex()
    {
        var result = await client.ArchivedIndexAsync(new GameEventArchivedRequest());

        return result.Events;
    }
    
    public async Task<GameEvent> Participate(IRef<GameEvent> eventRef, ParticipationStatus participation)
    {
        var request = new GameEventParticipateRequest
        {
            GameEventRef = eventRef.Identifier,
            Status = participation
        };

        var result = await client.UpdateParticipationAsync(request);
        
        // The event returned by the server is cached, not the request input, so the cache holds
        // the server's version.
        cache.Add(result.Event);
        
        return result.Event;
    }

    public async Task<bool> Invite(IRef<GameEvent> eventRef, IRef<User> userRef, bool revokeInvite = false)
    {
        var request = new GameEventInviteRequest
        {
            GameEventRef = eventRef.Identifier,
            UserRef = userRef.Identifier,
            RevokeInvite = revokeInvite
        };

        var result = await client.InviteAsync(request);

        // Returns the server's IsInvited flag instead of deriving it from revokeInvite.
        return result.IsInvited;
    }

    public async Task<GameEvent> Archive(GameEvent gameEvent, bool isArchived = true)
    {
        // The flag is set on the caller's own object before sending, so that object keeps the new
        // value even if Update throws.
        gameEvent.IsArchived = isArchived;
        return await Update(gameEvent);
    }

    public async Task<GameEvent> Update(GameEvent gameEvent)
    {
        var request = new GameEventUpdateRequest { Event = gameEvent };
        var result = await client.UpdateAsync(request);
        
        cache.Add(result.Event);

        return result.Event;
    }

    public async Task<int> Delete(IRef<GameEvent> eventRef)
    {
        // The delete request carries the whole event rather than the reference, so it is loaded
        // first, possibly from the repo.
        var gameEvent = await Get(eventRef);
        var request = new GameEventDeleteRequest { Event = gameEvent };
        var result = await client.DeleteAsync(request);

        // The cache is touched only after DeleteAsync returns. If the call throws, the cache keeps
        // the event.
        cache.Remove(gameEvent);

        return result.RemovedCount;
    }   
}
