/*
 * Reads game metadata and resources from the remote game service; GetGame is a single-id wrapper
 * over the batch request in GetGames.
 */
using Pelratia.Shared;
using static Pelratia.Shared.GameService;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Repo
{
    public class RemoteReferenceRepo : IReferenceRepo
    {
        private readonly GameServiceClient client;

        public RemoteReferenceRepo(GameServiceClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<GameMeta?> GetGame(IRef<GameMeta> id)
        {
            // An empty reply gives null for an unknown id.
            return (await GetGames(id)).FirstOrDefault();
        }

        public async Task<IEnumerable<GameMeta>> GetGames(params IRef<GameMeta>[] id)
        {
            // All identifiers go into the repeated Id field of one request, so several games cost
            // a single call; passing no ids still sends a request with an empty list.
            GameGetRequest request = new()
            {
                Id = { id.Select(e => e.Identifier) }
            };
            return (await client.GetAsync(request)).Games;
        }

        public async Task<IEnumerable<Resource>> GetResources(IRef<GameMeta> id)
        {
            var request = new GameGetResourcesRequest
            {
                Id = id.Identifier
            };
            return (await client.GetResourcesAsync(request)).Resources;
        }
    }
}
