/*
 * Imports a user's game collection from an external account in two steps. ImportFetchAsync asks
 * the import service for the differences for a username. ResolveImportAsync then sends the chosen
 * differences back in batches, reports counts, and reloads the current user's collection. Both
 * methods turn Unauthenticated and NotFound gRPC errors into notifications, and any other
 * exception propagates unchanged.
 */
using Grpc.Core;
using Pelratia.Client.AppState;
using Pelratia.Client.Repo;
using Pelratia.Shared.Import;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public class GeekImporter : IGeekImporter
{
    private readonly AccountManager accountManager;
    private readonly INotificationService notificationService;

    private readonly ImportService.ImportServiceClient importClient;

    private readonly CachedProxyRepo<Collection> collectionCache;
    
    public GeekImporter(AccountManager accountManager, INotificationService notificationService, ImportService.ImportServiceClient importClient, CachedProxyRepo<Collection> collectionCache)
    {
        this.accountManager = accountManager ?? throw new ArgumentNullException(nameof(accountManager));
        this.notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
        this.importClient = importClient ?? throw new ArgumentNullException(nameof(importClient));
        this.collectionCache = collectionCache ?? throw new ArgumentNullException(nameof(collectionCache));
    }

    public async Task<List<ImportDiff>> ImportFetchAsync(string bggUsername)
    {
        try
        {
            var request = new FetchDiffRequest
            {
                Username = bggUsername
            };
            var fetchResult = await importClient.FetchDifAsync(request);

            return fetchResult.Differences.ToList();
        }
        catch (RpcException e) when (e.StatusCode == StatusCode.Unauthenticated)
        {
            // The user sees the message and the exception is still rethrown, keeping its stack
            // trace.
            notificationService.Error("Please login first", e);
            throw;
        }
        catch (RpcException e) when (e.StatusCode == StatusCode.NotFound)
        {
            // A NotFound from the fetch is treated as "nothing to import": an empty list is
            // returned instead of an error.
            notificationService.Info("No results");
            return new List<ImportDiff>();
        }
    }
    
    /// <summary>
    /// The number of differences sent per request; e.g. 250 differences go out as 100, 100 and 50
    /// in three calls.
    /// </summary>
    private static readonly int BATCH_SIZE = 100;
    
    public async Task<Collection> ResolveImportAsync(List<ImportDiff> diffs)
    {
        // Checked before any request, so nothing is sent when no user is logged in.
        if (GlobalState.CurrentUser == null)
        {
            throw new InvalidOperationException("Must be logged in to complete import");
        }

        try
        {
            // Take and Skip are lazy. Each pass walks diffs from the start through the stacked
            // Skip calls, so diffs must not change while the loop awaits.
            IEnumerable<ImportDiff> list = diffs;
            while (list.Any())
            {
                var current = list.Take(BATCH_SIZE);
                list = list.Skip(BATCH_SIZE);
                
                var request = new ResolveDiffRequest { Actions = { current } };
                var resolveResult = await importClient.ResolveDiffAsync(request);

                // Counts are reported per batch, so a large import shows one message per batch
                // rather than a single total.
                if (resolveResult.Added.Count > 0)
                {
                    notificationService.Info($"Imported {resolveResult.Added.Count} games!");
                }
                if (resolveResult.Removed.Count > 0)
                {
                    notificationService.Info($"Removed {resolveResult.Removed.Count} games!");
                }
            }
            // Reached only after every batch succeeded. forceRefresh makes the returned collection
            // reload instead of using a cached copy. If a batch throws, earlier batches have
            // already been sent.
            return await collectionCache.Get(GlobalState.CurrentUser, forceRefresh: true);
        }
        catch (RpcException e) when (e.StatusCode == StatusCode.Unauthenticated)
        {
            notificationService.Error("Please login first", e);
            throw;
        }
        catch (RpcException e) when (e.StatusCode == StatusCode.NotFound)
        {
            // Unlike the fetch step, NotFound here is rethrown after the notification.
            notificationService.Info("No results");
            throw;
        }
    }
}
