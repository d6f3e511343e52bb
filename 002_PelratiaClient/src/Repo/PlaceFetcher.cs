/*
 * Loads places from the place gRPC service with one reference per request. FetchBulkAsync awaits
 * FetchAsync for each key in sequence, so n keys cost n server calls made one after another.
 */
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Place = Pelratia.Shared.Model.Place;

namespace Pelratia.Client.Repo;

/// <summary>
/// Fetcher for places. Accesses server data.
/// </summary>
public class PlaceFetcher : IAsyncFetcher<Place>
{
    private readonly PlaceService.PlaceServiceClient client;

    public PlaceFetcher(PlaceService.PlaceServiceClient client)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<Place?> FetchAsync(IRef<Place> key)
    {
        PlaceGetRequest request = new PlaceGetRequest
        {
            Ref = key.Identifier,
        };
        PlaceGetReply reply = await this.client.GetAsync(request);

        // The place is returned exactly as the reply holds it.
        return reply.Place;
    }

    public async Task<IEnumerable<Place>> FetchBulkAsync(IEnumerable<IRef<Place>> keys)
    {
        List<Place> result = new();
        foreach (IRef<Place> key in keys)
        {
            // Each awaited result is added as returned, so the list has one entry per key, in key
            // order.
            result.Add(await FetchAsync(key));
        }
        return result;
    }
}
