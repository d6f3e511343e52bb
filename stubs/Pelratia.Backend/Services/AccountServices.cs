// Stand-in for the app's backend server, which this project does not hold: accounts, sign-in and
// tokens, secret keys, users and profiles, badges, friends, follows, supporters and announcements.
using System.Globalization;
using System.Text.RegularExpressions;
using Grpc.Core;
using Pelratia.Shared;
using Pelratia.Shared.Announcement;
using Pelratia.Shared.Auth;
using Pelratia.Shared.Badge;
using Pelratia.Shared.Model;
using Pelratia.Shared.Primitives;

namespace Pelratia.Backend;

public sealed partial class AccountApi(Store store) : AccountService.AccountServiceBase
{
    [GeneratedRegex("^[0-9a-f]{64}$")]
    private static partial Regex Sha256Hex();

    /// <summary>Passwords arrive as the client's SHA-256 lowercase hex and are kept as such.</summary>
    public static string CheckPassword(string password) =>
        Sha256Hex().IsMatch(password) ? password : throw Fail.Invalid("The password must arrive as a SHA-256 hex string");

    public override Task<AccountCreateReply> Create(AccountCreateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var username = request.Username.Trim();
        if (username.Length is < 3 or > 32) throw Fail.Invalid("The username must be 3 to 32 characters long");
        if (store.FindAccount(username) is not null) throw Fail.Exists($"The username {username} is taken");
        var account = new Account
        {
            Id = store.NextId(store.Accounts), Username = username, Password = CheckPassword(request.Password),
            Email = request.HasEmail ? request.Email : null,
        };
        account.CollectionRef = store.NewCollection(new OwnerRef { UserRef = account.Id }).Id;
        store.Accounts[account.Id] = account;
        return new AccountCreateReply { Account = account.ToUser() };
    });

    public override Task<MeReply> Me(MeRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        return new MeReply { User = me.ToUser(), Profile = Settings(me) };
    });

    public override Task<UpdateReply> Update(UpdateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var profile = request.Profile ?? throw Fail.Invalid("No profile");
        // The client sends the whole profile; an absent or empty field clears it. The username stays.
        me.DisplayName = profile.HasDisplayname && profile.Displayname.Trim() != "" ? profile.Displayname.Trim() : null;
        me.Email = profile.HasEmail && profile.Email != "" ? profile.Email : null;
        me.BggUsername = profile.HasBggUsername && profile.BggUsername.Trim() != "" ? profile.BggUsername.Trim() : null;
        me.Avatar = profile.Avatar?.Clone();
        return new UpdateReply { Profile = Settings(me) };
    });

    public override Task<UpdatePasswordReply> UpdatePassword(UpdatePasswordRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        if (request.OldPassword != me.Password) throw Fail.Denied("The current password is wrong");
        me.Password = CheckPassword(request.NewPassword);
        return new UpdatePasswordReply();
    });

    public override Task<DeleteAccountReply> DeleteAccount(DeleteAccountRequest request, ServerCallContext context) => store.Run(() =>
    {
        store.Caller(context);
        var account = store.FindAccount(request.Username);
        if (account is null || account.Password != request.Password) throw Fail.Denied("Wrong username or password");
        Remove(account);
        return new DeleteAccountReply { Ref = account.Id };
    });

    private static UserSettings Settings(Account me)
    {
        var settings = new UserSettings { Username = me.Username, Avatar = me.Avatar?.Clone() ?? new DiceAvatar() };
        if (me.DisplayName is not null) settings.Displayname = me.DisplayName;
        if (me.Email is not null) settings.Email = me.Email;
        if (me.BggUsername is not null) settings.BggUsername = me.BggUsername;
        return settings;
    }

    /// <summary>
    /// Removes the account with its tokens, friendships, collection, events, polls and hauled items,
    /// so it can no longer sign in.
    /// </summary>
    private void Remove(Account account)
    {
        var id = account.Id;
        store.Accounts.Remove(id);
        foreach (var token in store.RefreshTokens.Where(t => t.Value == id).ToList()) store.RefreshTokens.Remove(token.Key);
        foreach (var token in store.BearerTokens.Where(t => t.Value.User == id).ToList()) store.BearerTokens.Remove(token.Key);
        foreach (var other in store.Accounts.Values)
        {
            other.Friends.Remove(id);
            other.Outgoing.Remove(id);
        }
        foreach (var instance in store.InstancesOf(account.CollectionRef).ToList()) store.RemoveInstance(instance.Ref);
        store.Collections.Remove(account.CollectionRef);
        foreach (var gameEvent in store.Events.Values.Where(e => e.OwnerRef == id).ToList()) GameEventApi.Remove(store, gameEvent);
        foreach (var gameEvent in store.Events.Values)
            foreach (var guest in gameEvent.Participants.Where(p => p.UserRef == id).ToList()) gameEvent.Participants.Remove(guest);
        foreach (var poll in store.Polls.Values.Where(p => p.Owner == id).ToList()) store.Polls.Remove(poll.Id);
        foreach (var poll in store.Polls.Values) poll.Votes.Remove(id);
        foreach (var list in store.HaulingLists.Values)
            foreach (var item in list.Items.Where(i => i.UserRef == id).ToList()) list.Items.Remove(item);
    }
}

public sealed class AuthApi(Store store) : AuthService.AuthServiceBase
{
    public override Task<AuthReply> Authenticate(AuthRequest request, ServerCallContext context) => store.Run(() =>
    {
        var account = store.FindAccount(request.Username);
        if (account is null || account.Password != request.Password) throw Fail.Denied("Wrong username or password");
        var refresh = Store.NewToken();
        store.RefreshTokens[refresh] = account.Id;
        return new AuthReply
        {
            User = new AuthUser
            {
                Id = account.Id, Username = account.Username, Token = new RefreshToken { Value = refresh },
                Role = store.IsAdmin(account) ? AuthRole.Admin : AuthRole.User,
            },
            Token = NewBearer(account.Id),
        };
    });

    public override Task<RefreshTokenReply> RefreshToken(RefreshTokenRequest request, ServerCallContext context) => store.Run(() =>
    {
        // An unknown refresh token makes the client sign out.
        if (request.Token is null || !store.RefreshTokens.TryGetValue(request.Token.Value, out var user)) throw Fail.Denied("Unknown refresh token");
        return new RefreshTokenReply { Token = NewBearer(user) };
    });

    /// <summary>A bearer token valid for an hour; its expiry goes out as .NET UTC ticks.</summary>
    private AuthToken NewBearer(int user)
    {
        var value = Store.NewToken();
        var expires = DateTime.UtcNow.AddHours(1);
        store.BearerTokens[value] = (user, expires);
        return new AuthToken { Value = value, ExpirationTick = expires.Ticks };
    }
}

public sealed class SecretKeyApi(Store store) : SecretKeyService.SecretKeyServiceBase
{
    public override Task<SecretKeyReply> GetSecretKeys(SecretKeyRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        if (me.SecretKeys.Count == 0) me.SecretKeys.Add("sk-" + Store.NewToken());
        return new SecretKeyReply { Keys = { me.SecretKeys.Select(k => new SecretKey { Value = k }) } };
    });
}

public sealed class UserApi(Store store) : UserService.UserServiceBase
{
    public override Task<UsersGetReply> GetUsers(UsersGetRequest request, ServerCallContext context) => store.Run(() =>
        new UsersGetReply { Users = { Store.Bulk(request.Users, id => store.Accounts.GetValueOrDefault(id)?.ToUser(), "user") } });

    /// <summary>
    /// Badges come from what the user has: an account, games, friends, support.
    /// </summary>
    public override Task<UserProfileGetReply> GetProfile(UserProfileGetRequest request, ServerCallContext context) => store.Run(() =>
    {
        var account = store.Account(request.User);
        var profile = new UserProfile { Ref = account.Id, Badges = { new Badge { Type = BadgeType.User, Rarity = RarityType.Common } } };
        var games = store.InstancesOf(account.CollectionRef).Count();
        if (games > 0) profile.Badges.Add(new Badge { Type = BadgeType.Games, Rarity = Rarity(games, 10, 25, 50, 100), Value = games.ToString() });
        if (account.Friends.Count > 0)
            profile.Badges.Add(new Badge { Type = BadgeType.Friends, Rarity = Rarity(account.Friends.Count, 5, 10, 25, 50), Value = account.Friends.Count.ToString() });
        if (store.Settings.Supporters.Contains(account.Username, StringComparer.OrdinalIgnoreCase))
            profile.Badges.Add(new Badge { Type = BadgeType.Donate, Rarity = RarityType.Rare });
        profile.Badges.Add(account.Badges.Select(b => b.Clone()));
        return new UserProfileGetReply { Profile = profile };
    });

    private static RarityType Rarity(int count, params int[] steps) => (RarityType)(1 + steps.Count(s => count >= s));
}

public sealed class FriendApi(Store store) : FriendService.FriendServiceBase
{
    public override Task<GetFriendsReply> GetFriends(GetFriendsRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        return new GetFriendsReply
        {
            Friends = { me.Friends.Select(id => store.Accounts[id].ToUser()) },
            IncomingRequests = { store.Accounts.Values.Where(a => a.Outgoing.Contains(me.Id)).Select(a => a.ToUser()) },
            OutgoingRequests = { me.Outgoing.Select(id => store.Accounts[id].ToUser()) },
        };
    });

    /// <summary>Asking someone who already asked you makes you friends.</summary>
    public override Task<FriendReply> MakeFriendRequest(FriendRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var other = Other(me, request.Friend);
        if (me.Friends.Contains(other.Id)) throw Fail.Exists($"You are already friends with {other.ToUser().Name}");
        if (other.Outgoing.Contains(me.Id)) Befriend(me, other);
        else me.Outgoing.Add(other.Id);
        return new FriendReply();
    });

    public override Task<FriendReply> AcceptFriendRequest(FriendRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var other = Other(me, request.Friend);
        if (!other.Outgoing.Contains(me.Id)) throw Fail.NotFound("No friend request from this user");
        Befriend(me, other);
        return new FriendReply();
    });

    /// <summary>Ends a friendship, and withdraws or declines a request either way.</summary>
    public override Task<RemoveFriendReply> RemoveFriend(RemoveFriendRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var other = Other(me, request.Friend);
        me.Friends.Remove(other.Id);
        other.Friends.Remove(me.Id);
        me.Outgoing.Remove(other.Id);
        other.Outgoing.Remove(me.Id);
        return new RemoveFriendReply();
    });

    public override Task<SearchFriendsReply> SearchFriends(SearchFriendsRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var query = request.Query.Trim();
        var hits = query == "" ? [] : store.Accounts.Values
            .Where(a => a.Id != me.Id && (a.Username.Contains(query, StringComparison.OrdinalIgnoreCase)
                || (a.DisplayName?.Contains(query, StringComparison.OrdinalIgnoreCase) ?? false)))
            .OrderBy(a => a.Username, StringComparer.OrdinalIgnoreCase)
            .Take(Math.Clamp(request.Limit, 1, 100)).Select(a => a.ToUser()).ToList();
        return new SearchFriendsReply { Users = { hits } };
    });

    private Account Other(Account me, User? friend)
    {
        var other = store.Account(friend?.Ref ?? 0);
        return other.Id != me.Id ? other : throw Fail.Invalid("You cannot befriend yourself");
    }

    private static void Befriend(Account a, Account b)
    {
        a.Outgoing.Remove(b.Id);
        b.Outgoing.Remove(a.Id);
        a.Friends.Add(b.Id);
        b.Friends.Add(a.Id);
    }
}

public sealed class FollowApi(Store store) : FollowService.FollowServiceBase
{
    public override Task<GetFollowedReply> GetFollowed(FollowGetRequest request, ServerCallContext context) => store.Run(() =>
        new GetFollowedReply { Places = { store.Caller(context).Followed.Where(store.Places.ContainsKey).Select(p => store.Places[p].Clone()) } });

    public override Task<FollowBeginReply> BeginFollow(FollowBeginRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        if (!store.Places.ContainsKey(request.Place)) throw Fail.NotFound($"No place {request.Place}");
        me.Followed.Add(request.Place);
        return new FollowBeginReply();
    });

    public override Task<FollowStopReply> StopFollow(FollowStopRequest request, ServerCallContext context) => store.Run(() =>
    {
        store.Caller(context).Followed.Remove(request.Place);
        return new FollowStopReply();
    });
}

public sealed class StatsApi(Store store) : StatsService.StatsServiceBase
{
    /// <summary>The users named as supporters in the settings, as far as they have accounts.</summary>
    public override Task<SupporterReply> GetSupporters(SupporterRequest request, ServerCallContext context) => store.Run(() =>
        new SupporterReply { Supporters = { store.Settings.Supporters.Select(store.FindAccount).OfType<Account>().DistinctBy(a => a.Id).Select(a => a.ToUser()) } });
}

public sealed class BadgeApi(Store store) : BadgeService.BadgeServiceBase
{
    public override Task<GiveBadgeReply> GiveBadge(GiveBadgeRequest request, ServerCallContext context) => store.Run(() =>
    {
        Recipient(context, request.User).Badges.Add(request.Badge?.Clone() ?? throw Fail.Invalid("No badge"));
        return new GiveBadgeReply();
    });

    /// <summary>Takes the given badges of the request's type from the user.</summary>
    public override Task<RemoveBadgeReply> RemoveBadge(RemoveBadgeRequest request, ServerCallContext context) => store.Run(() =>
    {
        Recipient(context, request.User).Badges.RemoveAll(b => b.Type == request.Badge?.Type);
        return new RemoveBadgeReply();
    });

    /// <summary>Only admins give and take badges.</summary>
    private Account Recipient(ServerCallContext context, int user) =>
        store.IsAdmin(store.Caller(context)) ? store.Account(user) : throw Fail.Denied("Only admins may change badges");
}

public sealed class AnnouncementApi(Store store) : AnnouncementService.AnnouncementServiceBase
{
    public override Task<AnnouncementReply> GetForDate(AnnouncementRequest request, ServerCallContext context) => store.Run(() =>
    {
        var day = DateOnly.FromDateTime(DateTime.UtcNow);
        if (request.Date is { } date && !DateOnly.TryParseExact($"{date.Year:D4}-{date.Month:D2}-{date.Day:D2}", "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
            throw Fail.Invalid("Not a date");
        var reply = new AnnouncementReply();
        foreach (var (a, i) in store.Settings.Announcements.Select((a, i) => (a, i)))
        {
            if (a.From > day || a.To < day) continue;
            var announcement = new Announcement { Ref = i + 1, Type = a.Type, Text = a.Text, Title = a.Title };
            if (a.LinkUrl is not null) announcement.LinkUrl = a.LinkUrl;
            if (a.LinkText is not null) announcement.LinkText = a.LinkText;
            reply.Announcements.Add(announcement);
        }
        return reply;
    });
}
