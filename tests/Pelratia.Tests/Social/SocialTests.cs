/*
 * Drives the client's social features end to end against a freshly started app: friend requests, a
 * failed friend search, the friend and follow buttons, profile badges and admin badge tools. Each
 * test signs users up or in to switch the current account, then renders components and waits on
 * their markup. One AccountManager instance is read after each switch, so its lists always
 * describe whichever user is signed in at that moment.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Pelratia.Client.AppState;
using Pelratia.Client.Components.Badges;
using Pelratia.Client.Components.Followed;
using Pelratia.Client.Components.Friends;
using Pelratia.Client.Pages;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Shared;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Social;

public class SocialTests
{
    [Fact]
    public async Task ARequestAcceptedOnTheFriendsPageMakesBothFriendsUntilOneRemovesTheOther()
    {
        // Disposing the app at the end of the test gives each test its own backend.
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("bob_b");
        // Signing up also signs in, so the request below comes from the second account.
        await app.SignUpAsync("alice_a");
        var accounts = app.Get<AccountManager>();
        // The popover provider must be rendered for the MudBlazor components on the page to work.
        app.Render<MudPopoverProvider>();
        var page = app.Render<FriendsPage>();
        page.Find("input").Input("bob");
        // The search runs once typing pauses; a request sent from its result is listed at once.
        page.WaitForAssertion(() => Assert.Contains("bob_b", page.Markup), TimeSpan.FromSeconds(5));
        // The send-request button has no text, so it is picked out by a fragment of its icon's
        // path data.
        await page.FindAll("button").Single(b => b.InnerHtml.Contains("M15 12c2.21")).ClickAsync(new MouseEventArgs());
        page.WaitForAssertion(() => Assert.Contains("request sent", page.Markup));

        await app.SignInAsync("bob_b");
        page = app.Render<FriendsPage>();
        // Signed in as the recipient, the page lists the incoming request with an Accept button.
        await page.FindAll("button").Single(b => b.TextContent.Contains("Accept")).ClickAsync(new MouseEventArgs());

        page.WaitForAssertion(() => Assert.Contains("Remove", page.Markup));
        Assert.Equal(["alice_a"], accounts.Friends.Select(f => f.Name));
        await app.SignInAsync("alice_a");
        // Each side now has exactly one friend, and accepting has cleared the sender's outgoing
        // request.
        Assert.Equal(["bob_b"], accounts.Friends.Select(f => f.Name));
        Assert.Empty(accounts.OutgoingFriendRequests);

        page = app.Render<FriendsPage>();
        await page.FindAll("button").Single(b => b.TextContent.Contains("Remove")).ClickAsync(new MouseEventArgs());
        page.WaitForAssertion(() => Assert.DoesNotContain("Remove", page.Markup));
        // Removal from one side is checked from the other side after switching back.
        await app.SignInAsync("bob_b");
        Assert.Empty(accounts.Friends);
    }

    [Fact]
    public async Task AFailedUserSearchIsShownAndStopsLoading()
    {
        await using var app = await ClientApp.StartAsync();
        app.Render<MudPopoverProvider>();
        // Errors surface as snackbars, so the failure text is awaited in the provider's markup.
        var shown = app.Render<MudSnackbarProvider>();
        // Signed out, the server refuses the search.
        var search = app.Render<FriendSearchComponent>();

        search.Find("input").Input("bob");

        shown.WaitForAssertion(() => Assert.Contains("Failed to search users", shown.Markup));
        // The progress bar must vanish after the failure, so the loading state is reset on error
        // too.
        search.WaitForAssertion(() => Assert.Empty(search.FindAll(".mud-progress-linear")));
    }

    [Fact]
    public async Task TheFriendButtonShowsEditForOneselfThenFriendThenSentRequestElseSendsARequest()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("fb_friend");
        await app.SignUpAsync("fb_asked");
        await app.SignUpAsync("fb_stranger");
        await app.SignUpAsync("fb_me");
        app.Render<MudPopoverProvider>();
        var accounts = app.Get<AccountManager>();
        // ToDictionary throws on a repeated name, so the search must not also return the signed-in
        // user that is appended here.
        var users = (await accounts.SearchUsers("fb_", 24)).Append(GlobalState.CurrentUser!).ToDictionary(u => u.Name);
        // Sets up three relations for the signed-in account: one friend, whose request was sent
        // and then accepted on their side, one pending outgoing request, and one stranger.
        await accounts.SendFriendRequest(users["fb_friend"]);
        await app.SignInAsync("fb_friend");
        await accounts.AcceptFriendRequest(users["fb_me"]);
        await app.SignInAsync("fb_me");
        await accounts.SendFriendRequest(users["fb_asked"]);
        // Each call renders a new button, so every check sees the account state as it is now.
        IRenderedComponent<FriendButton> Button(string name) => app.Render<FriendButton>(p => p.Add(b => b.User, users[name]));

        // Each state has its own icon; only Edit and Send can be clicked.
        Assert.Contains("M3 17.25V21h3.75", Button("fb_me").Markup);
        Assert.Contains("M12 12c2.21", Button("fb_friend").Markup);
        Assert.Contains("M9 16.17", Button("fb_asked").Markup);
        var stranger = Button("fb_stranger");
        Assert.Contains("M15 12c2.21", stranger.Markup);
        // Buttons for a friend and for a pending request are disabled.
        Assert.True(Button("fb_friend").Find("button").HasAttribute("disabled"));
        Assert.True(Button("fb_asked").Find("button").HasAttribute("disabled"));

        // Clicking the stranger's button sends a request, and a newly rendered button for that
        // user shows the pending state.
        await stranger.Find("button").ClickAsync(new MouseEventArgs());
        Assert.Contains(accounts.OutgoingFriendRequests, u => u.Name == "fb_stranger");
        Assert.Contains("M9 16.17", Button("fb_stranger").Markup);
    }

    [Fact]
    public async Task AFollowedPlaceStaysFollowedAtTheNextSignInUntilTheButtonIsClickedAgain()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("boss");
        // The first account creates the place, and the second account follows it.
        var place = (await app.Get<PlaceService.PlaceServiceClient>().CreateAsync(new PlaceCreateRequest { Details = new PlaceSettings { Slug = "dice-den", Title = "Dice Den" } })).Place;
        await app.SignUpAsync("fan");
        app.Render<MudPopoverProvider>();
        var accounts = app.Get<AccountManager>();

        await app.Render<FollowButton>(p => p.Add(b => b.Place, place)).Find("button").ClickAsync(new MouseEventArgs());
        // Checking after a fresh sign-in shows that the follow was stored, not just kept in the
        // button's state.
        await app.SignInAsync("fan");
        Assert.True(accounts.FollowsPlace(place));

        // A second click on the button of the same place unfollows it.
        await app.Render<FollowButton>(p => p.Add(b => b.Place, place)).Find("button").ClickAsync(new MouseEventArgs());
        await app.SignInAsync("fan");
        Assert.False(accounts.FollowsPlace(place));
    }

    [Fact]
    public async Task AFriendsProfileShowsTheirNameBadgesAndTheSearchButton()
    {
        await using var app = await ClientApp.StartAsync();
        app.UseAuthorization();
        // The client's caches are static: users of earlier tests' backends must not answer here.
        new ReferenceCache<User>().Clear();
        new ReferenceCache<UserProfile>().Clear();
        await app.SignUpAsync("prof_bob");
        var bob = GlobalState.CurrentUser!;
        await app.SignUpAsync("prof_alice");
        var accounts = app.Get<AccountManager>();
        await accounts.SendFriendRequest(bob);
        await app.SignInAsync("prof_bob");
        // Only the first account's object was kept, so the sender is found by a name search
        // instead.
        await accounts.AcceptFriendRequest((await accounts.SearchUsers("prof_alice", 1)).Single());
        await app.SignInAsync("prof_alice");
        // Called after the last switch of user, as the badge test also does, so the page sees the
        // account signed in at this point.
        app.KeepSignedInUser();
        app.Render<MudPopoverProvider>();

        // The profile is opened by the user's slug, as a link would give it.
        var page = app.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProfilePage>(c => c.Add(x => x.Slug, bob.Slug())));

        page.WaitForAssertion(() => Assert.Contains("Use collection in search", page.Markup));
        Assert.Contains("prof_bob", page.Markup);
        // An account and a friend: two badges.
        Assert.Equal(2, page.FindAll(".mud-avatar-outlined").Count);
    }

    [Fact]
    public async Task AnAdminGivesAndTakesABadgeThatOthersCannotSee()
    {
        await using var app = await ClientApp.StartAsync();
        app.UseAuthorization();
        await app.SignUpAsync("badge_bob");
        var bob = GlobalState.CurrentUser!;
        IRenderedComponent<CascadingAuthenticationState> Tools() =>
            app.Render<CascadingAuthenticationState>(p => p.AddChildContent<AdminBadgeComponent>(c => c.Add(x => x.User, bob)));

        app.KeepSignedInUser();
        app.Render<MudPopoverProvider>();
        // While an ordinary account is signed in, the tools offer no Give button.
        Assert.DoesNotContain("Give", Tools().Markup);
        // The Give button appears once this account is signed in, so it is the one with admin
        // tools.
        await app.SignUpAsync("boss");
        app.KeepSignedInUser();
        var tools = Tools();
        tools.WaitForAssertion(() => Assert.Contains("Give", tools.Markup));
        var shown = app.Render<MudSnackbarProvider>();
        await tools.FindAll("button").Single(b => b.TextContent == "Give").ClickAsync(new MouseEventArgs());
        shown.WaitForAssertion(() => Assert.Contains("Gave badge_bob the badge User", shown.Markup));

        // After giving, the same rendered tools offer Remove, which takes the badge back.
        await tools.FindAll("button").Single(b => b.TextContent == "Remove").ClickAsync(new MouseEventArgs());
        shown.WaitForAssertion(() => Assert.Contains("Took the badge User from badge_bob", shown.Markup));
    }
}
