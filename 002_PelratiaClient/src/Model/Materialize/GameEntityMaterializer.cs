/*
 * Turns game instance references into game entities by bulk-loading their owners, metadata and
 * instances through the cached repositories inherited from the base class, then joining the
 * results by reference. A first pass sorts each owner into a user or a place reference list. Four
 * bulk fetches follow, and each result list is indexed by its Ref. A second pass over the input
 * keeps only the references whose owner, metadata and instance were all found, so the output
 * follows input order and may be shorter than the input.
 */
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Materialize
{
    public class GameEntityMaterializer : Materializer, IGameEntityMaterializer
    {
        public GameEntityMaterializer(CachedProxyRepo<User> userRepo, CachedProxyRepo<Place> placeRepo, CachedProxyRepo<GameMeta> gameRepo, CachedProxyRepo<GameInstance> instanceRepo) : base(userRepo, placeRepo, gameRepo, instanceRepo)
        {
        }

        public async Task<List<IGameEntity>> Materialize(IEnumerable<GameInstanceRef> refs)
        {
            var userRefs = new List<IRef<User>>();
            var placeRefs = new List<IRef<Place>>();

            foreach (var @ref in refs)
            {
                // An owner must resolve as either a user or a place; any other kind throws here,
                // before any repository is queried.
                if (@ref.Owner.TryGetUser(out var user))
                {
                    userRefs.Add(user);
                }
                else
                if (@ref.Owner.TryGetPlace(out var place))
                {
                    placeRefs.Add(place);
                }
                else
                    throw new NotImplementedException("Unexpected owner type!");
            }

            // Users and places are fetched in one bulk call each rather than once per reference.
            var users = await userRepo.GetBulk(userRefs);
            var places = await placeRepo.GetBulk(placeRefs);

            var games = await gameRepo.GetBulk(refs);
            var instances = await instanceRepo.GetBulk(refs);

            // ToDictionary throws ArgumentException if a repository returns two entities with the
            // same Ref.
            var usersByRef = users.ToDictionary(e => e.Ref);
            var placesByRef = places.ToDictionary(e => e.Ref);
            var gamesByRef = games.ToDictionary(e => e.Ref);
            var instancesByRef = instances.ToDictionary(e => e.Ref);

            var result = new List<IGameEntity>();
            foreach (var @ref in refs)
            {
                // TryGetValue leaves the variable null when the key is absent, so only the owner
                // kind that was actually loaded ends up non-null.
                usersByRef.TryGetValue(@ref.Owner.UserRef, out var user);
                placesByRef.TryGetValue(@ref.Owner.PlaceRef, out var place);

                // References whose owner came back from neither repository are dropped without
                // error.
                if (user == null && place == null)
                {
                    continue;
                }

                // An entity is added only when both the metadata and the instance were loaded;
                // otherwise the reference is silently skipped.
                if(gamesByRef.TryGetValue(@ref.MetaRef, out var game) && instancesByRef.TryGetValue(@ref.InstanceRef, out var instance))
                {
                    result.Add(new GameEntity()
                    {
                        User = user,
                        Place = place,
                        Game = instance,
                        Meta = game
                    });
                }
            }

            return result;
        }
    }
}
