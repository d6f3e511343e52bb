/*
 * Loads collections from the collection gRPC service. The single lookup wraps one key in a bulk
 * call, so either path sends exactly one GetAsync request.
 */
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Collection = Pelratia.Shared.Model.Collection;

namespace Pelratia.Client.Repo;

public class CollectionFetcher : IAsyncFetcher<Collection>
{
    private readonly CollectionService.CollectionServiceClient client;

    public CollectionFetcher(CollectionService.CollectionServiceClient client)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<Collection?> FetchAsync(IRef<Collection> key)
    {
        // FirstOrDefault() gives null if the server returns no collection for the key, as the
        // interface states.
        return (await this.FetchBulkAsync(new[] { key })).FirstOrDefault();
    }

    public async Task<IEnumerable<Collection>> FetchBulkAsync(IEnumerable<IRef<Collection>> keys)
    {
        // All identifiers go into one request's Refs list.
        CollectionGetRequest request = new CollectionGetRequest
        {
            Refs = { keys.Select(e => e.Identifier) },
        };
        CollectionGetReply reply = await this.client.GetAsync(request);

        // The reply's collections are returned as the server sent them. Nothing matches them back
        // to the keys, so their count and order follow the server.
        return reply.Collections;
    }
}
