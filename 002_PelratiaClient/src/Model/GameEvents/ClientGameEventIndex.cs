using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.GameEvents;

/// <summary>
/// The user's events: those they own, those they attend and those they are invited to. Each list
/// starts empty.
/// </summary>
public class ClientGameEventIndex
{
    public IList<GameEventIndex> Owned { get; set; } = new List<GameEventIndex>();
    public IList<GameEventIndex> Attending { get; set; } = new List<GameEventIndex>();
    public IList<GameEventIndex> InvitedTo { get; set; } = new List<GameEventIndex>();
}
