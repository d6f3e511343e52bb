using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Repo;

public interface IReferenceRepo
{
    /// Get all available resources for a game
    Task<IEnumerable<Resource>> GetResources(IRef<GameMeta> game);
}
