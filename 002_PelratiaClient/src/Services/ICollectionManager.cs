/*
 * Reads and edits a game collection. Add takes game metadata and returns instances, while Remove
 * and Update take instances, all through params arrays.
 */
using Pelratia.Client.Model.Search;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public interface ICollectionManager
{
    Task<IEnumerable<IGameEntity>> Get(bool forceRefresh = false);
    Task<IEnumerable<GameInstance>> Add(params GameMeta[] items);
    Task Remove(params GameInstance[] items);
    Task Update(params GameInstance[] items);
}
