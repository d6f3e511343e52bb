/*
 * Loads game events from the remote game event service, one request per reference; FetchBulkAsync
 * builds on FetchAsync, so every event costs a separate round trip.
 */
using Google.Protobuf.WellKnownTypes;
using Pelratia.Client.Repo;
using Pelratia.Shared;
using static Pelratia.Shared.GameEventService;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelratia.Client.Repo.Fetchers
{
    public class GameEventFetcher : IAsyncFetcher<GameEvent>
    {
        private readonly GameEventServiceClient client;

        public GameEventFetcher(GameEventServiceClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<GameEvent?> FetchAsync(IRef<GameEvent> key)
        {
            GameEventGetRequest request = new()
            {
                Ref = key.Identifier
            };
            return (await client.GetAsync(request)).Event;
        }

        /// <summary>
        /// Awaits each key in turn rather than in parallel, and skips keys whose reply carries no
        /// event, so the result keeps key order but can be shorter than the input; an empty input
        /// sends no request.
        /// </summary>
        public async Task<IEnumerable<GameEvent>> FetchBulkAsync(IEnumerable<IRef<GameEvent>> keys)
        {
            List<GameEvent> results = new();
            foreach (var key in keys)
            {
                var result = await FetchAsync(key);
                if (result is not null)
                    results.Add(result);
            }
            return results;
        }
    }
}
