using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Search;

/// <summary>
/// A game instance with its metadata; the owner is the user or, failing that, the place that holds it.
/// </summary>
public class GameEntity : IGameEntity
{
    public GameInstance Game { get; set; } = default!;
    public GameMeta Meta { get; set; } = default!;
    public User? User { get; set; }
    public Place? Place { get; set; }
    public IOwner Owner => User is not null ? User : Place!;
}
