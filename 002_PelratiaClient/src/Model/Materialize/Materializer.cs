/*
 * Abstract base that holds the four cached repositories (users, places, game metadata, game
 * instances) which derived materializers read from; the constructor rejects any null repository.
 */
using Pelratia.Client.Repo;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Materialize
{
    public abstract class Materializer
    {
        /// <summary>
        /// Internal and readonly, so subclasses and other code in this assembly can read them, but
        /// they are fixed once the constructor has run.
        /// </summary>
        internal readonly CachedProxyRepo<User> userRepo;
        internal readonly CachedProxyRepo<Place> placeRepo;
        internal readonly CachedProxyRepo<GameMeta> gameRepo;
        internal readonly CachedProxyRepo<GameInstance> instanceRepo;

        public Materializer(CachedProxyRepo<User> userRepo, CachedProxyRepo<Place> placeRepo, CachedProxyRepo<GameMeta> gameRepo, CachedProxyRepo<GameInstance> instanceRepo)
        {
            this.userRepo = userRepo ?? throw new ArgumentNullException(nameof(userRepo));
            this.placeRepo = placeRepo ?? throw new ArgumentNullException(nameof(placeRepo));
            this.gameRepo = gameRepo ?? throw new ArgumentNullException(nameof(gameRepo));
            this.instanceRepo = instanceRepo ?? throw new ArgumentNullException(nameof(instanceRepo));
        }
    }
}
