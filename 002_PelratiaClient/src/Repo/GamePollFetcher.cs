/*
 * Loads polls from the poll gRPC service with one reference per request. FetchBulkAsync awaits
 * FetchAsync for each key in turn, so n keys cost n sequential calls, and any key whose reply
 * holds no poll is left out.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Poll = Pelratia.Shared.Model.Poll;

namespace Pelratia.Client.Repo
{
    public class GamePollFetcher : IAsyncFetcher<Poll>
    {
        private readonly PollService.PollServiceClient client;

        public GamePollFetcher(PollService.PollServiceClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<Poll?> FetchAsync(IRef<Poll> key)
        {
            PollGetRequest request = new PollGetRequest
            {
                PollRef = key.Identifier,
            };
            PollReply reply = await this.client.GetAsync(request);
            // The poll is returned as the reply holds it. A null here is how a missing poll
            // reaches FetchBulkAsync and CachedProxyRepo, which caches nothing for it.
            return reply.Poll;
        }

        public async Task<IEnumerable<Poll?>> FetchBulkAsync(IEnumerable<IRef<Poll>> keys)
        {
            List<Poll?> result = new();
            foreach (IRef<Poll> key in keys)
            {
                Poll? poll = await FetchAsync(key);
                // For keys p1, p2 and p3 where p2 has no poll, the list holds two entries, p1 and
                // p3.
                if (poll != null)
                {
                    result.Add(poll);
                }
            }
            return result;
        }
    }
}
