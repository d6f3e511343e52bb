/*
 * Exercises game events through IGameEventsService, the event page and the edit form. The tests
 * cover inviting and accepting, which viewers a visibility admits, and the form's validation and
 * saved values. The private SignUpAsync helper creates the users and a friendship between the
 * first two, then leaves the first signed in. Events are therefore created by that first user, who
 * becomes the owner. Guests reads the participant list as the page shows it to whoever is
 * currently signed in, so tests sign in explicitly before each step that depends on who acts.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Components.GameEvents;
using Pelratia.Client.Pages.GameEvents;
using Pelratia.Client.Repo;
using Pelratia.Client.Security;
using Pelratia.Client.Services;
using Pelratia.Shared.Model;
using MudBlazor;

namespace Pelratia.Tests.GameEvents;

public class GameEventTests
{
    /// <summary>Signs up the users in order; the first befriends the second. Ends signed in as the first.</summary>
    private static async Task<User[]> SignUpAsync(ClientApp app, params string[] names)
    {
        var users = new List<User>();
        foreach (var name in names)
        {
            await app.SignUpAsync(name);
            // Captured right after each sign-up, because that user stays current only until the
            // next one signs up.
            users.Add(GlobalState.CurrentUser!);
        }
        // The request is sent as the first user and accepted as the second, so at least two names
        // are required.
        await app.SignInAsync(names[0]);
        await app.Get<AccountManager>().SendFriendRequest(users[1]);
        await app.SignInAsync(names[1]);
        await app.Get<AccountManager>().AcceptFriendRequest(users[0]);
        await app.SignInAsync(names[0]);
        return users.ToArray();
    }

    /// <summary>
    /// Builds an unsaved event; whoever saves it becomes the owner, and passing the owner among the
    /// guests lists them as well.
    /// </summary>
    private static GameEvent NewEvent(GameEventVisibility visibility, params User[] guests) => new()
    {
        Title = "Friday Night Meeples",
        Visibility = visibility,
        // As the form sends them: every guest as attending.
        Participants = { guests.Select(g => new Participant { UserRef = g.Ref, Status = ParticipationStatus.Attending }) },
    };

    /// <summary>The guests as the event page lists them, e.g. "Attending hana Invited ben".</summary>
    private static string Guests(ClientApp app, GameEvent gameEvent)
    {
        // The slug is the event's stable text encoding, as a link to the page would carry it.
        var page = app.Render<GameEventsPage>(p => p.Add(x => x.Slug, StableTextRef.EncodeGameEvent(gameEvent)));
        page.WaitForAssertion(() => Assert.DoesNotContain("Fetching event", page.Markup));
        var overview = page.FindComponent<ParticipantOverview>();
        // The owner attends every event built by NewEvent, so "Attending" appearing shows that the
        // overview has loaded.
        overview.WaitForAssertion(() => Assert.Contains("Attending", overview.Markup));
        // Status headings and name chips are joined in page order, so each name follows the status
        // it is listed under.
        return string.Join(" ", overview.FindAll(".mud-typography-button, .mud-chip").Select(e => e.TextContent.Trim()));
    }

    [Fact]
    public async Task AHostInvitesAFriendWhoSeesTheInviteAndAccepts()
    {
        await using var app = await ClientApp.StartAsync();
        app.Render<MudPopoverProvider>();
        var users = await SignUpAsync(app, "hana", "ben");
        var events = app.Get<IGameEventsService>();

        // Although the guests are sent as attending, ben stays listed as invited until he answers
        // himself, as the next read shows.
        var created = await events.Update(NewEvent(GameEventVisibility.Friends, users[0], users[1]));
        var beforeAccepting = Guests(app, created);
        // From here on ben is signed in, so GetIndex and Participate act for him.
        await app.SignInAsync("ben");
        var invited = await events.GetIndex();
        await events.Participate(created, ParticipationStatus.Attending);
        var after = await events.GetIndex();

        Assert.Equal(users[0].Ref, created.OwnerRef);
        Assert.Equal("Attending hana Invited ben", beforeAccepting);
        Assert.Equal(created.Ref, Assert.Single(invited.InvitedTo).Ref);
        Assert.Empty(invited.Attending);
        Assert.Empty(after.InvitedTo);
        Assert.Equal(created.Ref, Assert.Single(after.Attending).Ref);
        // After accepting, ben sits under Attending next to hana, and the Invited heading is gone.
        Assert.Equal("Attending hana ben", Guests(app, created));
    }

    /// <summary>Who sees the event on its page: the owner, the owner's friend (not invited), an invited
    /// non-friend, a stranger, and a visitor who is not signed in.</summary>
    [Theory]
    [InlineData(GameEventVisibility.Public, true, true, true, true, true)]
    [InlineData(GameEventVisibility.Friends, true, true, true, false, false)]
    [InlineData(GameEventVisibility.InviteOnly, true, false, true, false, false)]
    public async Task TheEventPageShowsTheEventOnlyToThoseItsVisibilityAdmits(GameEventVisibility visibility, bool owner, bool friend, bool invited, bool stranger, bool anonymous)
    {
        await using var app = await ClientApp.StartAsync();
        var users = await SignUpAsync(app, "hana", "ben", "gil", "sam");
        // The guests are the owner hana and gil; ben is hana's friend but uninvited, and sam is
        // neither.
        var created = await app.Get<IGameEventsService>().Update(NewEvent(visibility, users[0], users[2]));
        app.Render<MudPopoverProvider>();

        async Task<bool> Sees(string? name)
        {
            // Passing null logs out, and each call changes who is signed in, so the anonymous
            // check has to come last.
            if (name is null) await app.Get<SecurityService>().LogoutAsync(); else await app.SignInAsync(name);
            var page = app.Render<GameEventsPage>(p => p.Add(x => x.Slug, StableTextRef.EncodeGameEvent(created)));
            page.WaitForAssertion(() => Assert.DoesNotContain("Fetching event", page.Markup));
            var sees = page.FindComponents<GameEventComponent>().Count == 1;
            // Exactly one of the event and the private placeholder must render, whichever one the
            // visibility decides.
            Assert.NotEqual(sees, page.FindComponents<PrivateGameEvent>().Count == 1);
            return sees;
        }

        // The elements of the collection expression are awaited left to right, so viewers are
        // checked in the same order as the InlineData flags.
        Assert.Equal([owner, friend, invited, stranger, anonymous], [await Sees("hana"), await Sees("ben"), await Sees("gil"), await Sees("sam"), await Sees(null)]);
    }

    [Fact]
    public async Task TheEventFormRefusesAnEmptyTitleAndSavesAFriendsOnlyEventWithThePickedFriend()
    {
        await using var app = await ClientApp.StartAsync();
        app.Render<MudPopoverProvider>();
        var users = await SignUpAsync(app, "hana", "ben");
        var saved = new List<GameEvent>();
        var form = app.Render<EditGameEvent>(p => p.Add(x => x.GameEvent, new GameEvent()).Add(x => x.Saved, e => saved.Add(e)));
        // The poll attachment is switched off; it has its own tests.
        form.FindAll("div.d-flex").First(d => d.TextContent.StartsWith("Poll on what games")).QuerySelector("input")!.Change(false);

        // Submitting with no title must fail validation; the markup is captured before the title
        // is typed.
        form.Find("form").Submit();
        var refused = form.Markup;
        form.Find("input").Change("Game night");
        // Picks Friends only, then ben from the friend chips; ben is offered because the helper
        // made him hana's friend.
        form.FindAll(".mud-chip").Single(c => c.TextContent.Contains("Friends only")).Click();
        form.FindAll(".mud-chip").Single(c => c.TextContent.Contains("ben")).Click();
        form.Find("form").Submit();

        Assert.Contains("The Title field is required.", refused);
        form.WaitForAssertion(() => Assert.Single(saved));
        Assert.Equal(("Game night", GameEventVisibility.Friends), (saved[0].Title, saved[0].Visibility));
        // The owner comes first among the saved participants, followed by the picked friend.
        Assert.Equal(users.Select(u => u.Ref), saved[0].Participants.Select(p => p.UserRef));

        // Editing the stored event keeps its visibility and guests.
        var stored = await app.Get<IGameEventsService>().Update(saved[0]);
        // Loaded with the stored event, the form starts from its visibility and guests, which the
        // friends-only note confirms.
        var edit = app.Render<EditGameEvent>(p => p.Add(x => x.GameEvent, stored).Add(x => x.Saved, e => saved.Add(e)));
        Assert.Contains("Invited and friends with the link can see this event", edit.Markup);
        edit.Find("form").Submit();
        edit.WaitForAssertion(() => Assert.Equal(2, saved.Count));
        // Resubmitting unchanged keeps the Ref, so the save targets the stored event and keeps its
        // guests.
        Assert.Equal((stored.Ref, GameEventVisibility.Friends), (saved[1].Ref, saved[1].Visibility));
        Assert.Equal(users.Select(u => u.Ref), saved[1].Participants.Select(p => p.UserRef));
    }

    [Fact]
    public async Task ARefusedPollLeavesTheNewEventFormReadyWithThePickedTime()
    {
        await using var app = await ClientApp.StartAsync();
        app.Render<MudPopoverProvider>();
        await app.SignUpAsync("hana");
        var form = app.Render<EditGameEvent>(p => p.Add(x => x.GameEvent, new GameEvent()));
        var picker = form.FindComponent<MudTimePicker>();
        // The picker is driven through its TimeChanged callback, as a user picking 20:15 would
        // drive it.
        await picker.InvokeAsync(() => picker.Instance.TimeChanged.InvokeAsync(new TimeSpan(20, 15, 0)));
        form.Find("input").Change("Game night");
        // No votes per user: the server refuses the poll.
        form.FindComponent<MudNumericField<int>>().Find("input").Change("0");

        form.Find("form").Submit();
        // The submit button reads Save again once the refused save has finished, leaving the form
        // ready for another try.
        form.WaitForAssertion(() => Assert.Equal("Save", form.Find("button[type=submit]").TextContent.Trim()));
        // A fresh render must not reset the picker to a default time.
        form.Render();

        Assert.Equal(new TimeSpan(20, 15, 0), form.FindComponent<MudTimePicker>().Instance.Time);
    }
}
