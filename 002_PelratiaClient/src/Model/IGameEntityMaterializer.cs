/*
 * Resolves game instance references into a list of full game entities, asynchronously.
 */
using Pelratia.Client.Model.Search;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model;

public interface IGameEntityMaterializer
{
    Task<List<IGameEntity>> Materialize(IEnumerable<GameInstanceRef> refs);
}
