/*
 * Loads hauling lists from the remote hauling service client, one get request per reference. The
 * bulk method awaits the single fetch for each key in turn, so the requests run one after another
 * in key order.
 */
using Pelratia.Client.Repo;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using static Pelratia.Shared.HaulingService;

namespace Pelratia.Client.Modules.Hauling.Service
{
  public class HaulingListFetcher : IAsyncFetcher<HaulingList>
  {
    private readonly HaulingServiceClient client;

    public HaulingListFetcher(HaulingServiceClient client)
    {
      this.client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<HaulingList> FetchAsync(IRef<HaulingList> key)
    {
      var request = new HaulingListGetRequest
      {
        Ref = key.Identifier
      };

      var reply = await client.GetListAsync(request);
      return reply.List;
    }

    public async Task<IEnumerable<HaulingList>> FetchBulkAsync(IEnumerable<IRef<HaulingList>> keys)
    {
      List<HaulingList> results = new List<HaulingList>();

      foreach (var key in keys)
      {
        var result = await FetchAsync(key);

        // Null replies are skipped, so the result can hold fewer lists than keys: three keys with
        // one null reply give two lists.
        if (result is not null)
          results.Add(result);
      }

      return results;
    }
  }
}
