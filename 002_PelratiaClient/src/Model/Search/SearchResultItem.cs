/*
 * Groups the owned copies of one game. The game is taken from the first entity's Meta, owners are
 * de-duplicated by Ref, and there is one instance per entity. All three are computed again on
 * every read.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Search
{
    public class SearchResultItem : ISearchResultItem
    {
        public IEnumerable<IGameEntity> OwnedGames { get; }
        /// <summary>
        /// First throws on an empty sequence, so ownedGames must contain at least one entity.
        /// </summary>
        public GameMeta Game => OwnedGames.First().Meta;
        public IEnumerable<IOwner> Owners => OwnedGames.Select(e => e.Owner).DistinctBy(e => e.Ref);
#nullable enable
        public IEnumerable<GameInstance?> Instances => OwnedGames.Select(e => e.Game);
#nullable disable

        public SearchResultItem(IEnumerable<IGameEntity> ownedGames)
        {
            OwnedGames = ownedGames;
        }
    }
}
