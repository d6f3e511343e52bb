using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Game = Pelratia.Shared.Model.GameMeta;
using GameService = Pelratia.Shared.GameService;

namespace Pelratia.Client.Repo;

/// <summary>
/// Fetcher for game metadata. Accesses server data.
/// </summary>
public class GameFetcher : IAsyncFetcher<Game>
{
    private readonly GameService.GameServiceClient client;

    public GameFetcher(GameService.GameServiceClient client)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<Game?> FetchAsync(IRef<Game> key)
    {
        // FirstOrDefault() gives null when no game matches the key, as the interface states for
        // a missing game.
        return (await this.FetchBulkAsync(new[] { key })).FirstOrDefault();
    }

    public async Task<IEnumerable<Game>> FetchBulkAsync(IEnumerable<IRef<Game>> keys)
    {
        // One request carries all identifiers, so a bulk fetch costs a single round trip.
        GameGetRequest request = new GameGetRequest
        {
            Id = { keys.Select(e => e.Identifier) },
        };
        GameGetReply reply = await this.client.GetAsync(request);

        return reply.Games;
    }
}
