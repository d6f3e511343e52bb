/*
 * Loads user profiles from the user gRPC service, one user per GetProfileAsync request.
 * FetchBulkAsync calls FetchAsync for each key in sequence and collects every result, so n keys
 * cost n calls made one after another.
 */
using System.Threading.Tasks;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using UserProfile = Pelratia.Shared.Model.UserProfile;

namespace Pelratia.Client.Repo
{
    public class UserProfileFetcher : IAsyncFetcher<UserProfile>
    {
        private readonly UserService.UserServiceClient client;

        public UserProfileFetcher(UserService.UserServiceClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<UserProfile?> FetchAsync(IRef<UserProfile> key)
        {
            UserProfileGetRequest request = new UserProfileGetRequest
            {
                User = key.Identifier,
            };
            UserProfileGetReply reply = await this.client.GetProfileAsync(request);
            // The profile is returned as the reply holds it.
            return reply.Profile;
        }

        public async Task<IEnumerable<UserProfile?>> FetchBulkAsync(IEnumerable<IRef<UserProfile>> keys)
        {
            List<UserProfile?> result = new();
            foreach (IRef<UserProfile> key in keys)
            {
                // Results are added even when null, so the list length always equals the key count
                // and each position matches its key. Keys u1 and u2 with no profile for u2 give
                // [profile of u1, null].
                result.Add(await FetchAsync(key));
            }
            return result;
        }
    }
}
