/*
 * Drives the client's account pages and its SecurityService against an in-process backend started
 * by ClientApp, and checks both the rendered markup and what the server then holds or answers.
 * Each test starts its own app with await using, so the app is disposed when the test ends.
 * Services are taken from the app with Get, and the signed-in user is read from
 * GlobalState.CurrentUser. Inputs and buttons are found by their position in the markup, so these
 * tests break if a page changes the order of its fields.
 */
using System.Text.Json;
using Bunit.TestDoubles;
using Grpc.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Pelratia.Backend;
using Pelratia.Client.AppState;
using Pelratia.Client.Pages;
using Pelratia.Client.Pages.Account;
using Pelratia.Client.Security;
using Pelratia.Shared;
using Pelratia.Shared.Auth;

namespace Pelratia.Tests.Accounts;

/// <summary>Register, sign in and stay signed in; account settings; the secret key.</summary>
public class AccountTests
{
    [Fact]
    public async Task TheRegisterPageCreatesTheAccountSignsItInAndGoesHome()
    {
        await using var app = await ClientApp.StartAsync();
        var page = app.Render<RegisterPage>();

        // Input 0 takes the name and input 2 the password; input 1, the email, stays empty, and
        // registration still succeeds.
        page.FindAll("input")[0].Change("ada");
        page.FindAll("input")[2].Change("correct horse");
        page.Find("button").Click();

        // The click's calls finish asynchronously, so the assertion is retried until navigation
        // has reached /home.
        page.WaitForAssertion(() => Assert.EndsWith("/home", app.Get<NavigationManager>().Uri));
        Assert.Equal("ada", GlobalState.CurrentUser?.Name);
        // Asks the server as well: Me answers with the profile for the token the call carries, so
        // registration also left the client holding that token.
        Assert.Equal("ada", (await app.Get<AccountService.AccountServiceClient>().MeAsync(new())).Profile.Username);
    }

    /// <summary>
    /// Each row breaks one field: a short password with an empty email, then a good password with a
    /// malformed email.
    /// </summary>
    [Theory]
    [InlineData("short", "", "Password must be at least 8 characters long")]
    [InlineData("correct horse", "ada at example", "Email address does not appear to be valid")]
    public async Task AShortPasswordOrABadEmailIsShownAndRefusedBeforeAnyCall(string password, string email, string error)
    {
        await using var app = await ClientApp.StartAsync();
        var page = app.Render<RegisterPage>();

        page.FindAll("input")[0].Change("ada");
        page.FindAll("input")[1].Change(email);
        page.FindAll("input")[2].Change(password);
        page.Find("button").Click();

        page.WaitForAssertion(() => Assert.Contains(error, page.Markup));
        // The backend's Store holds no account, so the form refused before any register call
        // reached the server.
        Assert.Empty(app.Backend.Server.Services.GetRequiredService<Store>().Accounts);
    }

    /// <summary>
    /// At start the client refreshes the token of the user kept in localStorage (as Blazored writes the
    /// protobuf AuthUser, JSON): a token the server knows keeps the user signed in across the reload,
    /// one it no longer knows signs the user out.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task TheStoredUserStaysSignedInAtStartOnlyWhileTheServerKnowsItsToken(bool known)
    {
        await using var app = await ClientApp.StartAsync();
        // The backend's own helper creates the account on the server only, leaving the client with
        // no signed-in user.
        var auth = await app.Backend.SignUpAsync("ada");
        // A token the server never issued stands for one it no longer knows.
        if (!known) auth.User.Token.Value = "expired";
        // bUnit's JS interop answers the read of the "user" key with the serialized AuthUser, as
        // an earlier session would have left it.
        app.JSInterop.Setup<string>("localStorage.getItem", "user").SetResult(JsonSerializer.Serialize(auth.User));

        await app.Get<SecurityService>().Started;

        Assert.Equal(known ? "ada" : null, GlobalState.CurrentUser?.Name);
        // Removing the stored user is how the sign-out shows; it must happen only when the token
        // is unknown.
        Assert.Equal(known, !app.JSInterop.Invocations["localStorage.removeItem"].Any());
    }

    [Fact]
    public async Task AfterLogoutTheClientsCallsCarryNoTokenAndAreRefused()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");

        await app.Get<SecurityService>().LogoutAsync();

        // Unauthenticated, not another status, is the test's sign that the call went out without a
        // token.
        var refused = await Assert.ThrowsAsync<RpcException>(async () => await app.Get<AccountService.AccountServiceClient>().MeAsync(new()));
        Assert.Equal(StatusCode.Unauthenticated, refused.StatusCode);
    }

    [Fact]
    public async Task TheAccountPageChangesTheNameAndThePasswordAndDeletesTheAccount()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        // AccountPage reads the authentication state as a cascading Task, so the provider's task
        // is passed in directly.
        var state = app.Get<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        var page = app.Render<AccountPage>(p => p.AddCascadingValue(state));
        // Queried again on every use, so each step sees the inputs after the last rerender.
        IReadOnlyList<AngleSharp.Dom.IElement> Inputs() => page.FindAll("input");

        // The fields are filled only after the profile loads, so nothing is edited before its name
        // shows.
        page.WaitForAssertion(() => Assert.Contains("Profile of ada", page.Markup));
        Inputs()[0].Change("Ada L");
        page.FindAll("button")[0].Click();
        page.WaitForAssertion(() => Assert.Equal("Ada L", GlobalState.CurrentUser?.Name));

        // Inputs 5 and 6 take the current and the new password; a cleared new-password field marks
        // success.
        Inputs()[5].Change("correct horse");
        Inputs()[6].Change("battery staple");
        page.FindAll("button")[1].Click();
        page.WaitForAssertion(() => Assert.Empty(Inputs()[6].GetAttribute("value") ?? ""));

        // The deletion is confirmed with the new password, so it also proves that the password
        // change took effect.
        Inputs()[7].Change("battery staple");
        page.FindAll("button")[2].Click();
        page.WaitForAssertion(() => Assert.EndsWith("/login", app.Get<NavigationManager>().Uri));
        Assert.Null(GlobalState.CurrentUser);
        // Signing in with the last password is then refused with PermissionDenied.
        var gone = await Assert.ThrowsAsync<RpcException>(() => app.SignInAsync("ada", "battery staple"));
        Assert.Equal(StatusCode.PermissionDenied, gone.StatusCode);
    }

    [Fact]
    public async Task TheSecretKeyPageShowsTheKeyAndHandsItToTheExtensionItsAddressNames()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        // Without an extension segment there is no extension to hand the key to.
        var plain = app.Render<SecretKeyPage>();
        // The key is shown in the page's only input; without an extension the page renders no
        // button.
        plain.WaitForAssertion(() => Assert.StartsWith("sk-", plain.Find("input").GetAttribute("value")));
        Assert.Empty(plain.FindAll("button"));

        var page = app.Render<SecretKeyPage>(p => p.Add(x => x.Extension, "ext-1"));

        page.WaitForAssertion(() => Assert.StartsWith("sk-", page.Find("input").GetAttribute("value")));
        page.Find("button").Click();

        // The click's handler runs on the renderer; wait for it.
        page.WaitForAssertion(() => app.JSInterop.VerifyInvoke("IXVOVEL.authExtension"));
        var handOff = app.JSInterop.VerifyInvoke("IXVOVEL.authExtension");
        // The recorded call passes the extension named by the parameter first and the SecretKey
        // second, whose Value must match the key the page shows.
        Assert.Equal("ext-1", handOff.Arguments[0]);
        Assert.Equal(page.Find("input").GetAttribute("value"), ((SecretKey)handOff.Arguments[1]!).Value);
    }
}
