using Bunit;
using Grpc.Core;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Pelratia.Client;
using Pelratia.Client.AppState;
using Pelratia.Client.Repo;
using Pelratia.Client.Security;
using Pelratia.Shared.Model;
using Pelratia.Tests.Backend;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelratia.Tests;

/// <summary>
/// The client as Program.cs joins it (AddPelratiaClient), in a bunit context, talking to the backend
/// stand-in hosted in memory. The gRPC channel and the HTTP client are replaced with ones that go through
/// the test server, with the bearer token of the client's AuthenticationProvider; JavaScript is bunit's.
/// The client keeps its signed-in user in static state, so tests run one at a time.
/// </summary>
public sealed class ClientApp : BunitContext
{
    private ClientApp(BackendHost backend)
    {
        Backend = backend;
        // The backend calls behind a render can be slow on a busy machine or a cold first run, past
        // bunit's one-second default wait; every wait of every test gets the same ten seconds.
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddPelratiaClient(backend.Server.BaseAddress.ToString());
        Services.AddScoped(sp =>
        {
            var auth = (AuthenticationProvider)sp.GetRequiredService<AuthenticationStateProvider>();
            return GrpcChannel.ForAddress(backend.Server.BaseAddress, new GrpcChannelOptions
            {
                HttpHandler = new GrpcWebHandler(GrpcWebMode.GrpcWeb, backend.Server.CreateHandler()),
                Credentials = ChannelCredentials.Create(new SslCredentials(), CallCredentials.FromInterceptor((_, metadata) =>
                {
                    if (auth.AuthToken is { } token) metadata.Add("Authorization", $"Bearer {token.Value}");
                    return Task.CompletedTask;
                })),
            });
        });
        Services.AddScoped(_ => new HttpClient(backend.Server.CreateHandler()) { BaseAddress = backend.Server.BaseAddress });
        GlobalState.CurrentUser = null;
        // The client's caches are static too; each test has a backend of its own, so they start empty.
        new ReferenceCache<User>().Clear();
        new ReferenceCache<UserProfile>().Clear();
        new ReferenceCache<GameMeta>().Clear();
        new ReferenceCache<Collection>().Clear();
        new ReferenceCache<GameInstance>().Clear();
        new ReferenceCache<Place>().Clear();
        new ReferenceCache<Poll>().Clear();
        new ReferenceCache<GameEvent>().Clear();
        new ReferenceCache<HaulingList>().Clear();
    }

    public BackendHost Backend { get; }

    public static async Task<ClientApp> StartAsync()
    {
        var backend = await BackendHost.StartAsync();
        backend.Server.BaseAddress = new Uri("https://localhost/");
        return new ClientApp(backend);
    }

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>Registers the account through the client's SecurityService and signs it in.</summary>
    public async Task SignUpAsync(string username, string password = "correct horse")
    {
        var security = Get<SecurityService>();
        await security.RegisterAccount(username, password);
        await security.LoginAsync(username, password);
    }

    /// <summary>
    /// localStorage hands back the signed-in user the client stored there last, as the browser would.
    /// </summary>
    public void KeepSignedInUser() =>
        JSInterop.Setup<string>("localStorage.getItem", "user")
            .SetResult((string)JSInterop.Invocations["localStorage.setItem"].Last().Arguments[1]!);

    /// <summary>
    /// What the browser gives and bunit stands in for: the real authorization services for AuthorizeView
    /// (before the first service is asked for).
    /// </summary>
    public void UseAuthorization()
    {
        Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
    }

    public Task SignInAsync(string username, string password = "correct horse") => Get<SecurityService>().LoginAsync(username, password);

    protected override async ValueTask DisposeAsyncCore()
    {
        GlobalState.CurrentUser = null;
        if (Get<AuthenticationStateProvider>() is AuthenticationProvider auth) auth.AuthToken = null;
        await base.DisposeAsyncCore();
        await Backend.DisposeAsync();
    }
}
