/*
 * Read-only view that pairs one game instance with its metadata and its owner.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Search;

public interface IGameEntity
{
    GameInstance Game { get; }
    GameMeta Meta { get; }
    IOwner Owner { get; }
}
