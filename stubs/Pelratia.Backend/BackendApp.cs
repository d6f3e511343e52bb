// Stand-in for the app's backend server, which this project does not hold: builds the web app, its
// gRPC services, the catalogue site's XML API and the client's files, and its local certificate.
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Grpc.AspNetCore.Web;

namespace Pelratia.Backend;

public static class BackendApp
{
    /// <summary>
    /// Builds the app. The real start listens with Kestrel on https://127.0.0.1:Port; a test passes
    /// useKestrel false and a configure step that swaps in its own server and settings.
    /// </summary>
    public static WebApplication Create(string[] args, bool useKestrel, Action<WebApplicationBuilder>? configure = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(BackendApp).Assembly.GetName().Name,
            // appsettings.json and Data/ are copied beside the program, whatever the working directory.
            ContentRootPath = AppContext.BaseDirectory,
        });
        // Serves the files of a referenced client project (its static web assets) in every environment.
        builder.WebHost.UseStaticWebAssets();
        configure?.Invoke(builder);

        var settings = builder.Configuration.Get<BackendSettings>() ?? new();
        builder.Services.AddSingleton(settings);
        builder.Services.AddSingleton(_ => Catalogue.Load(Path.Combine(AppContext.BaseDirectory, "Data", "catalogue.json")));
        builder.Services.AddSingleton<Store>();
        builder.Services.AddGrpc();

        if (useKestrel)
        {
            var certificate = CreateCertificate();
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, settings.Port, listen =>
            {
                listen.Protocols = Microsoft.AspNetCore.Server.Kestrel.Core.HttpProtocols.Http1AndHttp2;
                listen.UseHttps(certificate);
            }));
        }

        var app = builder.Build();
        app.UseBlazorFrameworkFiles();
        app.UseStaticFiles();
        app.UseRouting();
        app.UseGrpcWeb(new GrpcWebOptions { DefaultEnabled = true });

        app.MapGrpcService<AccountApi>();
        app.MapGrpcService<AuthApi>();
        app.MapGrpcService<SecretKeyApi>();
        app.MapGrpcService<UserApi>();
        app.MapGrpcService<FriendApi>();
        app.MapGrpcService<FollowApi>();
        app.MapGrpcService<StatsApi>();
        app.MapGrpcService<BadgeApi>();
        app.MapGrpcService<AnnouncementApi>();
        app.MapGrpcService<GameApi>();
        app.MapGrpcService<CollectionApi>();
        app.MapGrpcService<InstanceApi>();
        app.MapGrpcService<ImportApi>();
        app.MapGrpcService<GameEventApi>();
        app.MapGrpcService<PollApi>();
        app.MapGrpcService<HaulingApi>();
        app.MapGrpcService<PlaceApi>();
        CatalogueSite.Map(app);
        app.MapFallbackToFile("index.html");
        return app;
    }

    /// <summary>
    /// A self-signed certificate for 127.0.0.1 and localhost, made at each start, so no
    /// developer-certificate step is needed. The browser asks once to trust it.
    /// </summary>
    private static X509Certificate2 CreateCertificate()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.1")], false));
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }
}
