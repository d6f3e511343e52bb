/*
 * Reads, updates and deletes hauling lists and their items through the hauling service client.
 * List reads go through the cached proxy repo. The results of updates and deletions are written
 * into a separate local reference cache. Item operations look in that cache first and fall back to
 * the repo. Item changes are applied to the parent list copy, so the cached list reflects them
 * without a refetch.
 */
using Pelratia.Client.Repo;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using static Pelratia.Shared.HaulingService;

namespace Pelratia.Client.Modules.Hauling.Service
{
  public class HaulingListService : IHaulingListService
  {
    private readonly HaulingServiceClient client;
    private readonly CachedProxyRepo<HaulingList> listRepo;

    private readonly ReferenceCache<HaulingList> listCache;

    public HaulingListService(HaulingServiceClient client, CachedProxyRepo<HaulingList> listRepo)
    {
      this.client = client ?? throw new ArgumentNullException(nameof(client));
      this.listRepo = listRepo ?? throw new ArgumentNullException(nameof(listRepo));
      listCache = new ReferenceCache<HaulingList>();
    }

    /// <summary>
    /// The server's reply, not the list passed in, is what gets cached and returned.
    /// </summary>
    public async Task<HaulingList> UpdateList(HaulingList list)
    {
      var request = new HaulingListUpdateRequest
      {
        List = list
      };

      var reply = await client.UpdateListAsync(request);

      listCache.Add(reply.List);
      return reply.List;
    }

    public async Task<HaulingList> GetList(IRef<HaulingList> listRef, bool forceRefresh = false) => await listRepo.Get(listRef, forceRefresh);

    public async Task<HaulingItem> UpdateItem(HaulingItem item)
    {
      if (item is null)
        throw new ArgumentNullException(nameof(item));

      // A list reference of zero or less is rejected before any request is sent.
      if (item.ListRef <= 0)
        throw new ArgumentOutOfRangeException(nameof(item.ListRef));

      var request = new HaulingItemUpdateRequest
      {
        Item = item
      };

      var reply = await client.UpdateItemAsync(request);

      // The parent list comes from the local cache when it is present there, and otherwise is
      // loaded through the repo.
      if (listCache.Get(item) is not HaulingList list)
        list = await GetList(item);

      // The reply item takes the place of an entry with the same Ref, or is appended when new.
      var existing = list.Items.FirstOrDefault(i => i.Ref == reply.Item.Ref);
      if (existing is null) list.Items.Add(reply.Item);
      else list.Items[list.Items.IndexOf(existing)] = reply.Item;
      listCache.Add(list);
      return reply.Item;
    }

    public async Task<HaulingList> RemoveItem(IRef<HaulingList> listRef, IRef<HaulingItem> item)
    {
      if (listCache.Get(listRef) is not HaulingList list)
        list = await GetList(listRef);

      // If the item is not in the list, the list is returned unchanged and the server is not
      // contacted.
      if (!list.Items.Any(i => i.Ref == item.Identifier))
        return list;

      var request = new HaulingItemDeleteRequest
      {
        Ref = item.Identifier
      };

      await client.DeleteItemAsync(request);

      list.Items.Remove(list.Items.First(i => i.Ref == item.Identifier));
      listCache.Add(list);
      return list;
    }
  }
}
