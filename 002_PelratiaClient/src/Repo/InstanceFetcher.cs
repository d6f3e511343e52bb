/*
 * Loads game instances from the instance gRPC service. A single lookup is a one-key bulk request,
 * so every path sends one GetInstanceAsync call carrying all requested identifiers.
 */
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Instance = Pelratia.Shared.Model.GameInstance;
using InstanceService = Pelratia.Shared.InstanceService;

namespace Pelratia.Client.Repo;

/// <summary>
/// Fetcher for game instances. Accesses server data.
/// </summary>
public class InstanceFetcher : IAsyncFetcher<Instance>
{
    private readonly InstanceService.InstanceServiceClient client;

    public InstanceFetcher(InstanceService.InstanceServiceClient client)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<Instance?> FetchAsync(IRef<Instance> key)
    {
        // FirstOrDefault() gives null when the reply holds no instance.
        return (await this.FetchBulkAsync(new[] { key })).FirstOrDefault();
    }

    public async Task<IEnumerable<Instance>> FetchBulkAsync(IEnumerable<IRef<Instance>> keys)
    {
        // Every identifier goes into the request's Instances list, so one call covers all the
        // keys.
        InstanceGetRequest request = new InstanceGetRequest
        {
            Instances = { keys.Select(e => e.Identifier) },
        };
        InstanceGetReply reply = await this.client.GetInstanceAsync(request);

        // The reply's list is named Games but holds the instances this method returns. It is
        // passed on unchanged, with no matching to the keys.
        return reply.Games;
    }
}
