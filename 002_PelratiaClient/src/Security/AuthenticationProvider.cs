using Blazored.LocalStorage;
using Grpc.Core;
using Grpc.Net.Client;
using Grpc.Net.Client.Configuration;
using Grpc.Net.Client.Web;
using Pelratia.Shared.Auth;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;

namespace Pelratia.Client.Security;

public class AuthenticationProvider : AuthenticationStateProvider
{
    private readonly ILocalStorageService localStorage;

    /// <summary>
    /// This field and AuthUser are static, so every provider instance shares one token and one
    /// user.
    /// </summary>
    private static AuthToken? authToken = null;

    public static AuthUser? AuthUser { get; private set; } = null;

    public AuthToken? AuthToken
    {
        get
        {
            // The stored tick count is compared directly with UtcNow, so ExpirationTick must hold
            // UTC ticks. An expired token reads as null and no header is sent.
            if (authToken == null || new DateTime(authToken.ExpirationTick) <= DateTime.UtcNow)
                return null;
            else return authToken;
        }

        set => authToken = value;
    }

    public AuthenticationProvider(ILocalStorageService localStorage)
    {
        this.localStorage = localStorage ?? throw new ArgumentNullException(nameof(localStorage));
    }

    /// <summary>
    /// This method tries to authenticate a User by loading the User from cache.
    /// </summary>
    /// <returns>
    /// If the User exists in local storage a valid authenticated AuthenticationState will be returned.
    /// Otherwise an Empty AuthenticationState will be returned.
    /// </returns> 
    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        var cachedUser = await LoadCachedAuthUser();
        if (cachedUser == null) return EmptyAuthenticationState();

        return AuthenticationState(cachedUser);
    }

    public GrpcChannel CreateAuthenticatedChannel(string address)
    {
        // MaxAttempts counts the first call, so a call is retried at most twice. The backoff
        // starts at 1s, grows by 1.5x (1s, then 1.5s), and is capped at 5s.
        var defaultMethodConfig = new MethodConfig
        {
            Names = { MethodName.Default },
            RetryPolicy = new RetryPolicy
            {
                MaxAttempts = 3,
                InitialBackoff = TimeSpan.FromSeconds(1),
                MaxBackoff = TimeSpan.FromSeconds(5),
                BackoffMultiplier = 1.5,
                RetryableStatusCodes = { StatusCode.Unavailable, StatusCode.Aborted }
            }
        };

        var credentials = CallCredentials.FromInterceptor((context, metadata) =>
        {
            // This runs on every call, so a token set after the channel was created is still used,
            // and a token that has expired sends no header.
            if (AuthToken is not null)
                metadata.Add("Authorization", $"Bearer {AuthToken.Value}"); //// Add custom authenticate header with token.

            return Task.CompletedTask;
        });

        return CreateChannel(address, credentials, defaultMethodConfig);
    }

    public GrpcChannel CreateChannel(string address, CallCredentials? credentials = null, MethodConfig? methodConfig = null)
    {
        // Browsers cannot send native gRPC frames, so calls go out in gRPC-Web mode.
        var httpClient = new HttpClient(new GrpcWebHandler(GrpcWebMode.GrpcWeb, new HttpClientHandler()));

        var options = new GrpcChannelOptions
        {
            HttpClient = httpClient,
            Credentials = credentials == null ? null : ChannelCredentials.Create(new SslCredentials(), credentials),
            ServiceConfig = methodConfig == null ? null : new ServiceConfig { MethodConfigs = { methodConfig } }
        };

        return GrpcChannel.ForAddress(address, options);
    }

    /// <summary>
    /// Calling this method updates the authentication state globally and its subscribers. Which means a reload to the page is not necessary.
    /// </summary>
    internal async Task Notify()
    {
        // Subscribers receive the state already read: a pending one makes AuthorizeRouteView show
        // its Authorizing view in place of the page, which drops the page and its open dialogs.
        NotifyAuthenticationStateChanged(Task.FromResult(await GetAuthenticationStateAsync()));
    }

    /// <summary>
    /// Load the cached User from local storage.
    /// Automatically sets the AuthenticatedUser.
    /// </summary>
    /// <returns>The cached User, or null if none is stored.</returns>
    internal async Task<AuthUser?> LoadCachedAuthUser()
    {
        var user = await localStorage.GetItemAsync<AuthUser>("user");
        // This also assigns null when nothing is stored, which clears a user who was set before.
        AuthUser = user;
        return user;
    }

    private AuthenticationState AuthenticationState(AuthUser authUser)
    {
        // A non-empty authentication type makes IsAuthenticated true.
        return new AuthenticationState(
            new ClaimsPrincipal(
                new ClaimsIdentity(
                    new List<Claim>
                    {
                        new(ClaimTypes.Name, authUser.Username),
                        new(ClaimTypes.Role, authUser.Role.ToString())
                    }, "Cached Authentication")));
    }

    private AuthenticationState EmptyAuthenticationState()
    {
        // With no authentication type, IsAuthenticated is false.
        return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
    }
}
