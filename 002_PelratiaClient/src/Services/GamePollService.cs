/*
 * Client-side poll operations over the poll gRPC client. Every method that yields a poll passes
 * the raw Poll through the IPollMaterializer to get an IPoll. Create, Suggest and VoteRanked also
 * store the server's returned poll in a local ReferenceCache, while Get reads through the cached
 * proxy repo. The index call returns only references and titles.
 */
using Pelratia.Client.Model;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Repo;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public class GamePollService : IGamePollService
{
    private readonly PollService.PollServiceClient client;
    private readonly CachedProxyRepo<Poll> repo;

    /// <summary>
    /// Turns a raw Poll into the IPoll handed to callers. It is awaited after every server or repo
    /// read.
    /// </summary>
    private readonly IPollMaterializer materializer;
    
    private readonly ReferenceCache<Poll> cache = new();



    public GamePollService(CachedProxyRepo<Poll> repo, PollService.PollServiceClient client, IPollMaterializer materializer)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
        this.repo = repo ?? throw new ArgumentNullException(nameof(repo));
        this.materializer = materializer ?? throw new ArgumentNullException(nameof(materializer));
    }

    public async Task<IPoll> Create(ClientPollSettings settings)
    {
        // Only the title and three settings values are copied from ClientPollSettings into the
        // request.
        var request = new PollCreateRequest()
        {
            Title = settings.Title,
            Settings = new PollSettings()
            {
                MaxVotes = settings.MaxVotes,
                AllowSuggestions = settings.AllowSuggestions,
                VotingStyle = settings.VotingStyle
            }
        };
        
        var result = await client.CreateAsync(request);
        
        // The poll is cached before materializing, so it stays cached even if Materialize fails.
        cache.Add(result.Poll);
        
        return await materializer.Materialize(result.Poll);
    }

    public async Task<IPoll> Get(IRef<Poll> key, bool forceRefresh = false)
    {
        var result = await repo.Get(key, forceRefresh);
        return await materializer.Materialize(result);
    }
    
    public async Task<IPoll> Suggest(IPoll poll, params IRef<GameMeta>[] games)
    {
        // The collection initializer adds each identifier to the request's repeated field. An
        // empty games array sends no identifiers.
        var request = new PollSuggestRequest()
        {
            PollRef = poll.Identifier,
            MetaRefs = { games.Select(e => e.Identifier) }
        };

        var result = await client.SuggestAsync(request);
        
        cache.Add(result.Poll);
        
        return await materializer.Materialize(result.Poll);
    }
    
    public async Task<IPoll> VoteRanked(IPoll poll, IRef<GameMeta>[] games)
    {
        // Identifiers are sent in the order of the games array.
        var request = new PollSetVotesRequest()
        {
            PollRef = poll.Identifier,
            MetaRefs = { games.Select(e => e.Identifier) }
        };

        // Like Suggest, the response poll is cached and then materialized.
        var result = await client.SetVotesAsync(request);
        
        cache.Add(result.Poll);
        
        return await materializer.Materialize(result.Poll);
    }

    public async Task<ClientPollIndex> ActivePolls()
    {
        var request = new PollIndexRequest();
        
        var result = await client.IndexAsync(request);
        
        // Both lists are reduced to Ref and Title and turned into arrays right away. The server's
        // Participated list becomes Participating.
        return new ClientPollIndex()
        {
            Created = result.Created.Select(e => new ClientPollRef() {Ref = e.Ref, Title = e.Title}).ToArray(),
            Participating = result.Participated.Select(e => new ClientPollRef() {Ref = e.Ref, Title = e.Title}).ToArray()
        };
    }

    /// <summary>
    /// The poll service has no delete call, so a poll can only be dropped on this client: it is
    /// removed from the local cache, and the result tells whether this client held it. The server
    /// keeps the poll.
    /// </summary>
    public Task<bool> Delete(IRef<Poll> key)
    {
        return Task.FromResult(cache.Remove(key));
    }
}
