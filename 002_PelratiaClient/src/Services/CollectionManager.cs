/*
 * Reads and edits the signed-in user's game collection over gRPC, backed by a CachedProxyRepo
 * keyed by the current user. Get takes the collection from the cache, or from the server when
 * forced, and turns its game entries into IGameEntity values through the materializer. Add, Update
 * and Remove send a request carrying the user's CollectionRef, then force a cache refresh so a
 * later Get shows the server's state. On an Unauthenticated status they show an error and rethrow.
 * On NotFound they show a notice and carry on.
 */
using Grpc.Core;
using Pelratia.Client.AppState;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Shared;
using static Pelratia.Shared.CollectionService;
using Pelratia.Shared.Model;
using Pelratia.Shared.Utilities;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Pelratia.Client.Services
{
    public class CollectionManager : ICollectionManager
    {
        private readonly INotificationService notificationService;
        private readonly CachedProxyRepo<Collection> cache;
        private readonly IGameEntityMaterializer gameEntityService;
        private readonly CollectionServiceClient client;

        public CollectionManager(INotificationService notificationService, CachedProxyRepo<Collection> cache,
            IGameEntityMaterializer gameEntityService, CollectionServiceClient client)
        {
            this.notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            this.cache = cache ?? throw new ArgumentNullException(nameof(cache));
            this.gameEntityService = gameEntityService ?? throw new ArgumentNullException(nameof(gameEntityService));
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<IEnumerable<IGameEntity>> Get(bool forceRefresh = false)
        {
            // Without a signed-in user no request is made and the result is empty.
            if (GlobalState.CurrentUser is null) { return Enumerable.Empty<IGameEntity>(); }
            var collection = await cache.Get(GlobalState.CurrentUser, forceRefresh);
            return await gameEntityService.Materialize(collection.Games);
        }

        public async Task<IEnumerable<GameInstance>> Add(params GameMeta[] items)
        {
            try
            {
                // Needs a signed-in user; when CurrentUser is null, the dereference throws before
                // any request, and neither catch clause handles it. The Games initializer adds
                // every item to the repeated field.
                var request = new CollectionAddRequest
                {
                    CollectionRef = GlobalState.CurrentUser!.CollectionRef,
                    Games = { items }
                };
                var reply = await client.AddAsync(request);
                // Refreshes the cache after a successful add so the collection read later includes
                // the new games.
                await TempUpdateOwnCollection();
                return reply.Games;
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated)
            {
                notificationService.Error("Please login first", ex);
                // Rethrown after notifying, so callers still see the failure.
                throw;
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.NotFound)
            {
                notificationService.Info("No results");
                // NotFound counts as an empty result, not an error.
                return Enumerable.Empty<GameInstance>();
            }
        }

        public async Task Update(params GameInstance[] items)
        {
            try
            {
                var request = new CollectionUpdateRequest
                {
                    CollectionRef = GlobalState.CurrentUser!.CollectionRef,
                    Games = { items }
                };
                await client.UpdateAsync(request);
                // Runs only if UpdateAsync succeeded.
                await TempUpdateOwnCollection();
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated)
            {
                notificationService.Error("Please login first", ex);
                throw;
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.NotFound)
            {
                // Swallowed, so the caller cannot tell that nothing was updated.
                notificationService.Info("No results");
            }
        }

        public async Task Remove(params GameInstance[] items)
        {
            try
            {
                var request = new CollectionRemoveRequest
                {
                    CollectionRef = GlobalState.CurrentUser!.CollectionRef,
                    Games = { items }
                };
                await client.RemoveAsync(request);
                await TempUpdateOwnCollection();
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated)
            {
                notificationService.Error("Please login first", ex);
                throw;
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.NotFound)
            {
                notificationService.Info("No results");
            }
        }

        /// <summary>
        /// The refreshed collection is discarded; the call exists only to replace the cached entry
        /// for the current user.
        /// </summary>
        private async Task TempUpdateOwnCollection()
        {
            if (GlobalState.CurrentUser is null) { return; }
            await cache.Get(GlobalState.CurrentUser, forceRefresh: true);
        }
    }
}
