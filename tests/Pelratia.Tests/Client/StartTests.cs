using Pelratia.Client.Pages.Landing;

namespace Pelratia.Tests.Client;

public class StartTests
{
    [Fact]
    public async Task TheAboutPageRendersThroughTheProgramsOwnServicesWithTheSupportersOfTheBackend()
    {
        await using var app = await ClientApp.StartAsync();
        // The backend's setting names the supporters; they show once they have accounts.
        await app.SignUpAsync("meeple_mia");

        var page = app.Render<AboutPage>();

        page.WaitForAssertion(() => Assert.Contains("meeple_mia", page.Markup));
        Assert.Contains("About", page.Markup);
    }
}
