/*
 * Loads users from the user gRPC service. The single lookup wraps its key in a one-element bulk
 * request, so both paths send a single GetUsersAsync call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using User = Pelratia.Shared.Model.User;

namespace Pelratia.Client.Repo
{
    /// <summary>
    /// Fetcher for users. Accesses server data.
    /// </summary>
    public class UserFetcher : IAsyncFetcher<User>
    {
        private readonly UserService.UserServiceClient client;

        public UserFetcher(UserService.UserServiceClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<User?> FetchAsync(IRef<User> key)
        {
            // FirstOrDefault() gives null if no user comes back for the key.
            return (await this.FetchBulkAsync(new[] { key })).FirstOrDefault();
        }

        public async Task<IEnumerable<User>> FetchBulkAsync(IEnumerable<IRef<User>> keys)
        {
            // All identifiers go into the request's Users list, so one call covers every key.
            UsersGetRequest request = new UsersGetRequest
            {
                Users = { keys.Select(e => e.Identifier) },
            };
            UsersGetReply reply = await this.client.GetUsersAsync(request);

            // The users come back as the server returned them, without being matched or ordered
            // against the keys.
            return reply.Users;
        }
    }
}
