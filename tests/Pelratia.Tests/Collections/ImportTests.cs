/*
 * Runs the importer against named external collections: ImportFetchAsync returns one diff per
 * fetched game, and ResolveImportAsync applies a chosen list of diffs and returns the resulting
 * collection. Each test signs up a user first, and the import lands in the collection of whoever
 * is signed in.
 */
using Pelratia.Client.Services;
using Pelratia.Shared.Import;
using Pelratia.Shared.Model;
using DiffType = Pelratia.Shared.Import.ImportDiff.DiffTypeOneofCase;

namespace Pelratia.Tests.Collections;

public class ImportTests
{
    [Fact]
    public async Task ACatalogueCollectionIsComparedResolvedAndThenHeldByTheCollection()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var manager = app.Get<ICollectionManager>();
        var importer = app.Get<IGeekImporter>();
        // Ref -1 with an ExternalId marks a game known only by its external id; the fetch then
        // reports it as Exists, and it is the third title in the final collection.
        await manager.Add(new GameMeta { Ref = -1, ExternalId = 91006, Title = "Lantern Harbour" });

        var diffs = await importer.ImportFetchAsync("meeple_mia");
        // An unknown user name gives an empty list rather than an error.
        var unknown = await importer.ImportFetchAsync("nobody-there");
        var collection = await importer.ResolveImportAsync(diffs.Where(d => d.DiffTypeCase == DiffType.Added).ToList());

        Assert.Equal([DiffType.Added, DiffType.Exists, DiffType.Added], diffs.Select(d => d.DiffTypeCase));
        Assert.Empty(unknown);
        Assert.Equal(3, collection.Games.Count);
        Assert.Equal(["Catacomb Cartographers", "Lantern Harbour", "The Whispering Vault"], (await manager.Get()).Select(e => e.Meta.Title).Order());
    }

    [Fact]
    public async Task MoreThanAHundredActionsAreResolvedInSeveralCalls()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var importer = app.Get<IGeekImporter>();
        var diffs = await importer.ImportFetchAsync("dicey_dan");

        // The backend takes at most 100 actions a call; the same eight games are sent 26 times over.
        var collection = await importer.ResolveImportAsync(Enumerable.Repeat(diffs, 26).SelectMany(d => d).ToList());

        Assert.Equal(8, diffs.Count);
        // The 208 actions (26 × 8) need at least three calls of 100, 100 and 8, yet the repeats
        // still leave only the eight distinct games.
        Assert.Equal(8, collection.Games.Count);
    }
}
