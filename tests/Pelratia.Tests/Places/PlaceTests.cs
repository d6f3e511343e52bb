using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Pelratia.Backend;
using Pelratia.Client.AppState;
using Pelratia.Client.Pages.Places;
using Pelratia.Client.Repo;
using Pelratia.Shared;
using Pelratia.Shared.Model;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Tests.Places;

public class PlaceTests
{
    [Fact]
    public async Task TheAdminCreatesAPlaceThatItsOwnAccountEditsAndEveryoneSeesBySlug()
    {
        await using var app = await ClientApp.StartAsync();
        app.UseAuthorization();
        var settings = app.Backend.Server.Services.GetRequiredService<BackendSettings>();
        settings.PlaceAccounts["dice-den"] = "den_owner";
        settings.PlaceAccounts["meeple-hall"] = "hall_owner";
        // Open all week: the place page shows it open whatever the clock says.
        settings.PlaceHours["dice-den"] = new TimeSchedule { Open = { new Range { Minimum = 0, Maximum = 7 * 24 * 3600 } } };
        // One account exists before its place, the other comes after.
        await app.SignUpAsync("den_owner");
        await app.SignUpAsync("boss");
        var places = app.Get<PlaceService.PlaceServiceClient>();
        var link = new Link { Source = "https://den.example/", Type = LinkType.Homepage };
        var den = (await places.CreateAsync(new PlaceCreateRequest { Details = new PlaceSettings { Slug = "dice-den", Title = "Dice Den", Links = { link } } })).Place;
        var hall = (await places.CreateAsync(new PlaceCreateRequest { Details = new PlaceSettings { Slug = "meeple-hall", Title = "Meeple Hall" } })).Place;
        await app.SignUpAsync("hall_owner");
        Assert.Equal(hall.CollectionRef, GlobalState.CurrentUser!.CollectionRef);

        await app.SignUpAsync("guest");
        app.Render<MudPopoverProvider>();
        var shown = app.Render<CascadingAuthenticationState>(p => p.AddChildContent<PlacePage>(c => c.Add(x => x.Slug, "dice-den")));
        shown.WaitForAssertion(() => Assert.Contains("Dice Den", shown.Markup));
        Assert.Contains(shown.FindAll("button"), b => b.TextContent.Trim() == "Open");
        var refused = app.Render<PlaceEditPage>(p => p.Add(x => x.Slug, "dice-den"));
        refused.WaitForAssertion(() => Assert.EndsWith("place/dice-den", app.Get<NavigationManager>().Uri));
        Assert.DoesNotContain("Save", refused.Markup);

        await app.SignInAsync("den_owner");
        var edit = app.Render<PlaceEditPage>(p => p.Add(x => x.Slug, "dice-den"));
        edit.WaitForAssertion(() => Assert.Contains("Save", edit.Markup));
        edit.Find("input").Change("Dice Den Deluxe");
        edit.Find("input[placeholder='https://']").Change("https://deluxe.example/");
        await edit.FindAll("button").Single(b => b.TextContent.Contains("Save")).ClickAsync(new MouseEventArgs());

        // The page shows the saved place at once; the server holds it too.
        edit.WaitForAssertion(() => Assert.EndsWith("place/dice-den", app.Get<NavigationManager>().Uri));
        Assert.Equal("Dice Den Deluxe", (await app.Get<IPlaceRepo>().Get("dice-den"))!.Title);
        var stored = (await places.GetAsync(new PlaceGetRequest { Slug = "dice-den" })).Place;
        Assert.Equal(("Dice Den Deluxe", "https://deluxe.example/"), (stored.Title, stored.Links.Single().Source));
    }

    // Monday 10:00-18:00 and Sunday 20:00-24:00 in Berlin (UTC+1 in January); opened on Tuesday 2 Jan 2024
    // 12:00-14:00 UTC, closed on Monday 8 Jan 2024 11:00-13:00 UTC.
    [Theory]
    [InlineData("2024-01-01T09:30:00Z", true, false)]   // Monday 10:30 in Berlin
    [InlineData("2024-01-01T08:59:59Z", false, false)]  // Monday 09:59:59 in Berlin
    [InlineData("2024-01-01T16:45:00Z", true, true)]    // Monday 17:45 in Berlin: closes within 30 minutes
    [InlineData("2024-01-01T17:00:00Z", false, false)]  // Monday 18:00 in Berlin: the end is not open
    [InlineData("2024-01-07T22:45:00Z", true, true)]    // Sunday 23:45 in Berlin: the week's end closes it
    [InlineData("2024-01-02T13:00:00Z", true, false)]   // Tuesday, opened by the overwrite
    [InlineData("2024-01-08T11:30:00Z", false, false)]  // Monday 12:30 in Berlin, closed by the overwrite
    [InlineData("2024-01-08T10:45:00Z", true, true)]    // Monday 11:45 in Berlin, the closing overwrite comes at 12:00
    public void TheScheduleIsOpenInItsWeeklySpansUnlessAnOverwriteSaysOtherwise(string at, bool open, bool closingSoon)
    {
        const int hour = 3600, day = 24 * hour;
        var schedule = new TimeSchedule
        {
            Tz = "Europe/Berlin",
            Open = { new Range { Minimum = 10 * hour, Maximum = 18 * hour }, new Range { Minimum = 6 * day + 20 * hour, Maximum = 7 * day } },
            OpenOverwrite = { Span("2024-01-02T12:00:00Z", 2 * hour) },
            ClosedOverwrite = { Span("2024-01-08T11:00:00Z", 2 * hour) },
        };
        var time = DateTimeOffset.Parse(at);

        Assert.Equal((open, closingSoon), (schedule.IsOpen(time), schedule.IsClosingSoon(1800, time)));
    }

    private static Range Span(string from, int seconds)
    {
        var start = (int)DateTimeOffset.Parse(from).ToUnixTimeSeconds();
        return new Range { Minimum = start, Maximum = start + seconds };
    }
}
