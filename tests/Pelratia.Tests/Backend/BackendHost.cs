using System.Security.Cryptography;
using System.Text;
using Grpc.Core;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Pelratia.Backend;
using Pelratia.Shared;
using Pelratia.Shared.Auth;

namespace Pelratia.Tests.Backend;

/// <summary>
/// The backend stand-in hosted in memory, called as the browser client calls it: gRPC-Web, binary.
/// "boss" is its admin.
/// </summary>
public sealed class BackendHost : IAsyncDisposable
{
    private readonly WebApplication app;

    private BackendHost(WebApplication app)
    {
        this.app = app;
        Server = app.GetTestServer();
        Channel = GrpcChannel.ForAddress(Server.BaseAddress, new GrpcChannelOptions
        {
            HttpHandler = new GrpcWebHandler(GrpcWebMode.GrpcWeb, Server.CreateHandler()),
        });
    }

    public TestServer Server { get; }
    public GrpcChannel Channel { get; }

    public static async Task<BackendHost> StartAsync()
    {
        var app = BackendApp.Create([], useKestrel: false, builder =>
        {
            builder.WebHost.UseTestServer();
            builder.Configuration.AddInMemoryCollection(new Dictionary<string, string?> { ["Admins:0"] = "boss" });
        });
        await app.StartAsync();
        return new BackendHost(app);
    }

    /// <summary>The client's password hash: SHA-256, lowercase hex.</summary>
    public static string Hash(string password) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(password)));

    /// <summary>Creates the account, signs in, and returns the sign-in reply with the bearer header to send.</summary>
    public async Task<(AuthReply Auth, Metadata Bearer)> SignUpAsync(string username, string password = "correct horse")
    {
        await new AccountService.AccountServiceClient(Channel).CreateAsync(new AccountCreateRequest { Username = username, Password = Hash(password) });
        var auth = await new AuthService.AuthServiceClient(Channel).AuthenticateAsync(new AuthRequest { Username = username, Password = Hash(password) });
        return (auth, new Metadata { { "Authorization", $"Bearer {auth.Token.Value}" } });
    }

    public async ValueTask DisposeAsync()
    {
        Channel.Dispose();
        await app.DisposeAsync();
    }
}
