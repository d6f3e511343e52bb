/*
 * Keeps the signed-in user's profile settings, friends, incoming and outgoing friend requests and
 * followed places in static arrays. Because the arrays are static, every instance shares them.
 * Notify fills them from three gRPC calls. Each mutating method awaits its server call first and
 * only then patches the matching array, so a call that throws leaves local state unchanged. Arrays
 * are swapped for new ones rather than edited in place.
 */
using Blazored.LocalStorage;
using Grpc.Core;
using Pelratia.Client.AppState;
using Pelratia.Client.Repo;
using Pelratia.Client.Settings;
using Pelratia.Shared;
using static Pelratia.Shared.AccountService;
using static Pelratia.Shared.FollowService;
using static Pelratia.Shared.FriendService;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Shared.Utilities;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelratia.Client.Services
{
    public class AccountManager
    {
        /// <summary>
        /// Static, so these lists outlive any one instance and reflect the last Notify plus later
        /// local patches.
        /// </summary>
        private static User[] friends = Array.Empty<User>();
        private static User[] incomingRequests = Array.Empty<User>();
        private static User[] outgoingRequests = Array.Empty<User>();
        private static Place[] followedPlaces = Array.Empty<Place>();
        private static UserSettings? profile;

        private readonly FriendServiceClient friendClient;
        private readonly AccountServiceClient accountClient;
        private readonly FollowServiceClient followClient;
        /// <summary>
        /// Instance-level, unlike the fields above; only UpdateSettings adds to it.
        /// </summary>
        private readonly ReferenceCache<User> cache = new();

        public AccountManager(FriendServiceClient friendClient, AccountServiceClient accountClient, FollowServiceClient followClient)
        {
            this.friendClient = friendClient ?? throw new ArgumentNullException(nameof(friendClient));
            this.accountClient = accountClient ?? throw new ArgumentNullException(nameof(accountClient));
            this.followClient = followClient ?? throw new ArgumentNullException(nameof(followClient));
        }

        public UserSettings? Profile => profile;

        public IEnumerable<User> Friends => friends;

        public IEnumerable<User> IncomingFriendRequests => incomingRequests;

        public IEnumerable<User> OutgoingFriendRequests => outgoingRequests;

        public IEnumerable<Place> FollowedPlaces => followedPlaces;

        /// <summary>
        /// With no current user the link is just "profile/".
        /// </summary>
        public string ProfileLink() => "profile/" + GlobalState.CurrentUser?.StableTextIdentifier();
        /// <summary>
        /// Matches a friend's Ref against the identifier of the given reference.
        /// </summary>
        public bool IsFriendsWith(IRef<User> other) =>
            Friends.Any(f => f.Ref == other.Identifier);

        /// <summary>
        /// Stores the profile the server returns, then fetches the user again through MeAsync so
        /// GlobalState.CurrentUser and the cache match the server after the update.
        /// </summary>
        public async Task UpdateSettings(UserSettings settings)
        {
            var request = new UpdateRequest { Profile = settings };
            var response = await accountClient.UpdateAsync(request);
            profile = response.Profile;

            var userUpdate = await accountClient.MeAsync(new());
            GlobalState.CurrentUser = userUpdate.User;
            cache.Add(GlobalState.CurrentUser);
        }

        public async Task SetBoardGameGeekUsername(string username)
        {
            // Does nothing until a profile has been loaded by Notify or UpdateSettings.
            if (profile is null) { return; }
            profile.BggUsername = username;

            var request = new UpdateRequest { Profile = profile };
            var response = await accountClient.UpdateAsync(request);
            profile = response.Profile;
        }

        public async Task<ICollection<User>> SearchUsers(string query, int limit)
        {
            // Caps the limit at 100, so a request for 250 sends 100; smaller values, including
            // negative ones, pass through unchanged.
            var request = new SearchFriendsRequest() { Query = query, Limit = Math.Min(limit, 100) };
            var reply = await friendClient.SearchFriendsAsync(request);
            return reply.Users;
        }

        public bool FollowsPlace(Place owner)
        {
            return FollowedPlaces.Any(x => x.Ref == owner.Ref);
        }

        public async Task BeginFollow(Place place)
        {
            var request = new FollowBeginRequest { Place = place.Ref };
            await followClient.BeginFollowAsync(request);
            // Append does not check for duplicates, so following the same place twice lists it
            // twice.
            followedPlaces = followedPlaces.Append(place).ToArray();
        }
        public async Task StopFollow(Place place)
        {
            var request = new FollowStopRequest { Place = place.Ref };
            await followClient.StopFollowAsync(request);
            // Drops every entry with that Ref, including duplicates.
            followedPlaces = followedPlaces.Where(p => p.Ref != place.Ref).ToArray();
        }

        public async Task Unfriend(User user)
        {
            var request = new RemoveFriendRequest { Friend = user };
            await friendClient.RemoveFriendAsync(request);
            friends = friends.Where(u => u.Ref != user.Ref).ToArray();
        }

        public async Task AcceptFriendRequest(User user)
        {
            var request = new FriendRequest { Friend = user };
            await friendClient.AcceptFriendRequestAsync(request);
            // The user moves from the incoming requests to the friends list only after the server
            // accepts.
            incomingRequests = incomingRequests.Where(u => u.Ref != user.Ref).ToArray();

            friends = friends.Append(user).ToArray();
        }

        public async Task SendFriendRequest(User user)
        {
            var request = new FriendRequest { Friend = user };
            await friendClient.MakeFriendRequestAsync(request);

            // Added locally without waiting for a refresh.
            outgoingRequests = outgoingRequests.Append(user).ToArray();
        }


        /// <summary>
        /// All three calls start before any is awaited, so they run at the same time. Awaiting the
        /// same task again returns its stored result without sending a new request.
        /// </summary>
        internal async Task Notify()
        {
            var accountTask = accountClient.MeAsync(new());
            var friendsTask = friendClient.GetFriendsAsync(new());
            var followedTask = followClient.GetFollowedAsync(new());

            GlobalState.CurrentUser = (await accountTask).User;
            profile = (await accountTask).Profile;

            friends = (await friendsTask).Friends.ToArray();
            outgoingRequests = (await friendsTask).OutgoingRequests.ToArray();
            incomingRequests = (await friendsTask).IncomingRequests.ToArray();
            followedPlaces = (await followedTask).Places.ToArray();
        }
    }
}
