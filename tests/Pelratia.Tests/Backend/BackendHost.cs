using System.Security.Cryptography;
using System.Text;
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

    /// <summary>Creates the account and signs in, as another device of the user would; the password goes as the client hashes it.</summary>
    public async Task<AuthReply> SignUpAsync(string username, string password = "correct horse")
    {
        var hash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
        await new AccountService.AccountServiceClient(Channel).CreateAsync(new AccountCreateRequest { Username = username, Password = hash });
        return await new AuthService.AuthServiceClient(Channel).AuthenticateAsync(new AuthRequest { Username = username, Password = hash });
    }

    public async ValueTask DisposeAsync()
    {
        Channel.Dispose();
        await app.DisposeAsync();
    }
}
