/*
 * Tests the home dashboard, its tutorial and avatar mission, and the theme switch with its stored
 * setting. The class sets TZ to a zone behind UTC for each test and restores it on disposal, so
 * the times the home shows are not computed in UTC. The first test creates events as bob, then
 * checks ada's home at each tutorial stage. The second clicks the theme button twice and reads
 * what it stored through JS interop.
 */
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using Pelratia.Client.AppState;
using Pelratia.Client.Pages;
using Pelratia.Client.Pages.Account;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Pelratia.Shared.Primitives;

namespace Pelratia.Tests.Home;

/// <summary>The home dashboard and the app shell, in a time zone behind UTC.</summary>
public class HomeTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so this keeps the value TZ had before
    /// the change, or null if it was unset.
    /// </summary>
    private readonly string? zone = Environment.GetEnvironmentVariable("TZ");

    public HomeTests()
    {
        Environment.SetEnvironmentVariable("TZ", "America/New_York");
        // TimeZoneInfo caches the local zone, so the cache is cleared for the new TZ to take
        // effect.
        TimeZoneInfo.ClearCachedData();
    }

    public void Dispose()
    {
        // Setting null removes the variable, which restores an unset TZ.
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
    }

    /// <summary>
    /// A new user (default avatar) gets the tutorial; once they pick an avatar the home shows the tiles,
    /// today's announcements from the backend, an alert for the event they are invited to and one
    /// for the event they attend within the hour.
    /// </summary>
    [Fact]
    public async Task HomeShowsTheTutorialThenTodaysAnnouncementsAndTheEventAlerts()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var ada = GlobalState.CurrentUser!;
        await app.SignUpAsync("bob");
        // Created as bob, who signed up last, with ada invited and no timestamp given.
        await app.Get<IGameEventsService>().Update(new GameEvent { Title = "Friday games", Participants = { new Participant { UserRef = ada.Ref } } });
        // Set an hour ahead, so it falls within the hour the upcoming-event alert covers once ada
        // attends.
        var soon = await app.Get<IGameEventsService>().Update(new GameEvent { Title = "Game night", Timestamp = TimestampUtc.FromDateTimeOffset(DateTimeOffset.UtcNow.AddHours(1)), Participants = { new Participant { UserRef = ada.Ref } } });
        await app.SignInAsync("ada");
        // Ada accepts only the timed event, so the first one stays an invitation.
        await app.Get<IGameEventsService>().Participate(soon, ParticipationStatus.Attending);
        app.Render<MudPopoverProvider>();

        var tutorial = app.Render<HomePage>();
        tutorial.WaitForAssertion(() => Assert.Contains("get you started", tutorial.Markup));

        var accounts = app.Get<AccountManager>();
        // Settings are changed on a clone of the profile and sent whole through UpdateSettings.
        var settings = accounts.Profile!.Clone();
        settings.Avatar = new DiceAvatar { Seed = "blue meeple" };
        await accounts.UpdateSettings(settings);
        var home = app.Render<HomePage>();

        home.WaitForAssertion(() => Assert.Contains("Welcome to your board-game shelf", home.Markup));
        Assert.Contains("Public Profile", home.Markup);
        // The markup encodes quotes as &quot;, so they are turned back before matching.
        Assert.Contains("You've been invited to \"Friday games\"", home.Markup.Replace("&quot;", "\""));
        Assert.Contains("Upcoming event @", home.Markup);
        Assert.DoesNotContain("get you started", home.Markup);

        // With the first four missions done, an avatar saved on the account page does the avatar mission.
        TutorialTracker.GetInstance().MarkTill(TutorialTracker.TutorialStep.PerformedSearch);
        // The account page takes the authentication state as a cascading Task, supplied here from
        // the app's provider.
        var account = app.Render<AccountPage>(p => p.AddCascadingValue(app.Get<AuthenticationStateProvider>().GetAuthenticationStateAsync()));
        account.WaitForAssertion(() => Assert.Contains("Profile of ada", account.Markup));
        // The fourth input is the avatar seed field, and the first button saves it.
        account.FindAll("input")[3].Change("red dice");
        account.FindAll("button")[0].Click();
        // Waits until the current user's image carries the new seed before rendering the home
        // again.
        account.WaitForAssertion(() => Assert.Contains("red dice", GlobalState.CurrentUser!.Image));
        var done = app.Render<HomePage>();
        done.WaitForAssertion(() => Assert.Contains("Awesome avatar - you look great ✔", done.Markup));
        Assert.Contains("Officially licensed to use PelraTia", done.Markup);
    }

    [Fact]
    public async Task TheThemeSwitchFlipsTheThemeAndStoresItThroughItsConfigProvider()
    {
        await using var app = await ClientApp.StartAsync();
        var theme = app.Get<ThemeSwitcher>();
        await theme.Initialize();
        var dark = theme.IsDarkMode;
        var changes = 0;
        theme.Changed += () => changes++;
        var button = app.Render<ThemeSwitcher>();

        // Two clicks: the first flips away from the starting mode, and the second flips back.
        foreach (var expected in new[] { !dark, dark })
        {
            button.Find("button").Click();
            Assert.Equal(expected, theme.IsDarkMode);
            var stored = app.JSInterop.Invocations["localStorage.setItem"].Last();
            // The setting is stored as JSON with a lower-case boolean, e.g. {"DarkTheme":true}.
            Assert.Equal($"{{\"DarkTheme\":{expected.ToString().ToLowerInvariant()}}}", stored.Arguments[1]);
        }
        // Each click raises Changed exactly once.
        Assert.Equal(2, changes);
    }
}
