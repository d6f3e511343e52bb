/*
 * Starts the Blazor WebAssembly client. It mounts App and HeadOutlet, registers every service
 * through AddPelratiaClient, builds the host, and waits for SecurityService to finish starting
 * before it runs. All services are scoped, which in a WebAssembly app means one instance for the
 * app, so builders and managers are shared by every component. Every gRPC client resolves the same
 * GrpcChannel, created by the authentication provider's CreateAuthenticatedChannel.
 */
using Blazored.LocalStorage;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;
using Pelratia.Client;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Dialogs.AddGame;
using Pelratia.Client.Dialogs.ParticipantSelectorDialog;
using Pelratia.Client.Dialogs.RandomGame;
using Pelratia.Client.Dialogs.SelectGame;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Materialize;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Modules.Hauling.Service;
using Pelratia.Client.Repo;
using Pelratia.Client.Repo.Fetchers;
using Pelratia.Client.Security;
using Pelratia.Client.Services;
using Pelratia.Client.Settings;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared;
using Pelratia.Shared.Announcement;
using Pelratia.Shared.Auth;
using Pelratia.Shared.Badge;
using Pelratia.Shared.Import;
using Pelratia.Shared.Model;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
// App replaces the element with id app; HeadOutlet renders after the head element's content.
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");
// The backend is the address the app itself was served from.
builder.Services.AddPelratiaClient(builder.HostEnvironment.BaseAddress);

var host = builder.Build();
// Created at start: its constructor refreshes the signed-in user's token, which the first render awaits.
await host.Services.GetRequiredService<SecurityService>().Started;
// Runs only after Started has completed.
await host.RunAsync();

namespace Pelratia.Client
{
    public static class ServiceRegistration
    {
        /// <summary>
        /// Every service the components inject. The gRPC clients share one channel to the backend
        /// at the app's own address.
        /// </summary>
        public static IServiceCollection AddPelratiaClient(this IServiceCollection services, string backendAddress)
        {
            // Provides MudBlazor's dialog and other services, including the IDialogService that
            // CommonDialogService takes.
            services.AddMudServices();
            services.AddBlazoredLocalStorage();
            // Authorization support for [Authorize] components, such as SearchConfigurator,
            // without a server pipeline.
            services.AddAuthorizationCore();
            // Registered under the base type, but the channel factory below casts it back, so this
            // registration must stay an AuthenticationProvider.
            services.AddScoped<AuthenticationStateProvider, AuthenticationProvider>();
            // One channel for the scope; each gRPC client below takes it from the container
            // instead of opening its own.
            services.AddScoped(sp => ((AuthenticationProvider)sp.GetRequiredService<AuthenticationStateProvider>()).CreateAuthenticatedChannel(backendAddress));
            // HttpClient for plain HTTP calls to the same backend address.
            services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(backendAddress) });

            services.AddScoped(sp => new AuthService.AuthServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new SecretKeyService.SecretKeyServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new AccountService.AccountServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new FriendService.FriendServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new FollowService.FollowServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new GameService.GameServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new CollectionService.CollectionServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new InstanceService.InstanceServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new PlaceService.PlaceServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new PollService.PollServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new GameEventService.GameEventServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new HaulingService.HaulingServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new ImportService.ImportServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new AnnouncementService.AnnouncementServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new UserService.UserServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new StatsService.StatsServiceClient(sp.GetRequiredService<GrpcChannel>()));
            services.AddScoped(sp => new BadgeService.BadgeServiceClient(sp.GetRequiredService<GrpcChannel>()));

            // Fetchers are keyed by the model type they load, so a request for IAsyncFetcher<T>
            // gets the one for T; a type with no entry here fails to resolve at runtime.
            services.AddScoped<IAsyncFetcher<User>, UserFetcher>();
            services.AddScoped<IAsyncFetcher<UserProfile>, UserProfileFetcher>();
            services.AddScoped<IAsyncFetcher<GameMeta>, GameFetcher>();
            services.AddScoped<IAsyncFetcher<Collection>, CollectionFetcher>();
            services.AddScoped<IAsyncFetcher<GameInstance>, InstanceFetcher>();
            services.AddScoped<IAsyncFetcher<Place>, PlaceFetcher>();
            services.AddScoped<IAsyncFetcher<Poll>, GamePollFetcher>();
            services.AddScoped<IAsyncFetcher<GameEvent>, GameEventFetcher>();
            services.AddScoped<IAsyncFetcher<HaulingList>, HaulingListFetcher>();
            // Open generic registration: each closed CachedProxyRepo<T> is created on first
            // request, one per T.
            services.AddScoped(typeof(CachedProxyRepo<>));
            // Likewise, every IConfigProvider<T> resolves to LocalStorageConfigProvider<T> for the
            // same T.
            services.AddScoped(typeof(IConfigProvider<>), typeof(LocalStorageConfigProvider<>));

            services.AddScoped<INotificationService, NotificationService>();
            services.AddScoped<ThemeSwitcher>();
            services.AddScoped<CommonDialogService>();
            services.AddScoped<AccountManager>();
            services.AddScoped<SecurityService>();
            services.AddScoped<ICollectionManager, CollectionManager>();
            services.AddScoped<IGameEventsService, GameEventsService>();
            services.AddScoped<IGamePollService, GamePollService>();
            services.AddScoped<IHaulingListService, HaulingListService>();
            // Two separate search interfaces, each with its own implementation; a component gets
            // the one matching the interface it injects.
            services.AddScoped<ISearchProvider, SearchProvider>();
            services.AddScoped<IAsyncSearchProvider, GeekSearchProvider>();
            // Registered as its own type and shared within the scope, which is why
            // SearchConfigurator loads or resets it when it starts.
            services.AddScoped<SearchModelBuilder>();
            services.AddScoped<IPlaceRepo, PlaceRepo>();
            services.AddScoped<IReferenceRepo, RemoteReferenceRepo>();
            services.AddScoped<IAnnouncementFetcher, AnnouncementFetcher>();
            services.AddScoped<IGeekImporter, GeekImporter>();
            services.AddScoped<IGameEntityMaterializer, GameEntityMaterializer>();
            services.AddScoped<IPollMaterializer, PollMaterializer>();
            // Dialog factories are registered as concrete types and injected by class, as
            // SearchConfigurator does with RandomGameDialogFactory.
            services.AddScoped<AddGameDialogFactory>();
            services.AddScoped<SelectGameDialogFactory>();
            services.AddScoped<RandomGameDialogFactory>();
            services.AddScoped<ParticipantSelectorDialogFactory>();
            // Returns the same collection so that calls can be chained.
            return services;
        }
    }
}
