/*
 * Async reads and edits of hauling lists and their items. Removing an item returns the whole list,
 * while updating an item returns only that item, and every result may be null.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Modules.Hauling.Service;

public interface IHaulingListService
{
    Task<HaulingList?> GetList(IRef<HaulingList> listRef, bool forceRefresh = false);
    Task<HaulingList?> UpdateList(HaulingList list);
    Task<HaulingItem?> UpdateItem(HaulingItem item);
    Task<HaulingList?> RemoveItem(IRef<HaulingList> listRef, IRef<HaulingItem> item);
}
