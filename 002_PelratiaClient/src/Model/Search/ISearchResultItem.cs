/*
 * One search hit: a game's metadata with its instances, owned entities and owners.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Search;

public interface ISearchResultItem
{
    GameMeta Game { get; }
    IEnumerable<GameInstance> Instances { get; }
    IEnumerable<IGameEntity> OwnedGames { get; }
    IEnumerable<IOwner> Owners { get; }
}
