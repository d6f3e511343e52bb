/*
 * Filters the searchable games of the requested collections and returns the matches grouped and
 * ordered. Collections are fetched in bulk, their searchable entries are gathered, and those
 * entries' metadata is fetched; each filter the model sets then narrows that metadata. References
 * from the surviving metadata pick which entries are materialized, and those are grouped by
 * metadata into result items. Items are ordered by query score when there is a query, by
 * recommended player count when there is a player count, and by title otherwise.
 */
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Shared.Model;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Client.Services;

public class SearchProvider : ISearchProvider
{
    private readonly IGameEntityMaterializer gameEntityService;
    private readonly CachedProxyRepo<GameMeta> gameRepo;
    private readonly CachedProxyRepo<Collection> collectionRepo;

    public SearchProvider(IGameEntityMaterializer gameEntityService, CachedProxyRepo<GameMeta> gameRepo, CachedProxyRepo<Collection> collectionRepo)
    {
        this.gameEntityService = gameEntityService ?? throw new ArgumentNullException(nameof(gameEntityService));
        this.gameRepo = gameRepo ?? throw new ArgumentNullException(nameof(gameRepo));
        this.collectionRepo = collectionRepo ?? throw new ArgumentNullException(nameof(collectionRepo));
    }

    public async Task<SearchResult> Search(SearchModel sm)
    {
        // Foreach IEnumerable<GameMeta>, do a text/param comparison, and return list results.
        var collections = await collectionRepo.GetBulk(sm.Collections);
        var collectionGames = collections.SelectMany(c => c.Games);
        // This array is reused after filtering to map matched metadata back to the collection
        // entries.
        var games = collectionGames.Where(c => c.Searchable).ToArray();
        var gameResults = await gameRepo.GetBulk(games);

        if (sm.Players.HasValue)
        {
            if (sm.IsRecommendedPlayers)
                gameResults = gameResults.Where(e => e.PlayersRecommended.InRange(sm.Players.Value));
            else
                gameResults = gameResults.Where(e => e.Players.InRange(sm.Players.Value));
        }

        if(sm.Playtime is not null)
            gameResults = gameResults.Where(e => InPlayableRange(sm.Playtime, e.Playtime));
        if(sm.Complexity.Any())
            gameResults = gameResults.Where(e => sm.Complexity.Contains(e.Complexity));

        // Filter for each Category
        foreach (var tag in sm.Categories)
        {
            // Each selected category narrows the set again, so a game must carry every selected
            // category, not just one of them.
            gameResults = gameResults.Where(e => e.Categories.Contains(tag));
        }
        // Filter for each Mechanic
        foreach (var tag in sm.Mechanics)
        {
            gameResults = gameResults.Where(e => e.Mechanics.Contains(tag));
        }
        if(!string.IsNullOrWhiteSpace(sm.Query))
            gameResults = gameResults.Where(e => e.Title.Contains(sm.Query, StringComparison.OrdinalIgnoreCase));

        // A set makes each lookup on the next line constant time.
        var matchedGames = gameResults.Select(e => e.Ref).ToHashSet();
        var refs = games.Where(e => matchedGames.Contains(e.MetaRef)).ToArray();
        var materialized = await gameEntityService.Materialize(refs);

        var results = materialized
            .GroupBy(e => e.Meta)
            .Select(g => new SearchResultItem(g));

        if (!string.IsNullOrWhiteSpace(sm.Query))
        {
            // For example, the query "cat" scores 3/5 = 0.6 against "Catan" and 1.0 against "Cat",
            // so "Cat" comes first.
            results = results
                .OrderByDescending(e => ScoreQuery(e.Game, sm.Query));
        }
        else if (sm.Players.HasValue)
        {
            // Items recommended for this player count score 1 and come first, and the rest score
            // 0; OrderByDescending is stable, so tied items keep their grouped order.
            results = results
                .OrderByDescending(e => ScoreRecommended(e.Game, sm.Players.Value));
        }
        else
        {
            results = results.OrderBy(e => e.Game.Title);
        }


        return new(sm, results);
    }
    private double ScoreQuery(GameMeta item, string searchTerm)
    {
        // The share of the title the query covers, so the closest titles score highest.
        return (double)searchTerm.Length / item.Title.Length;
    }

    private int ScoreRecommended(GameMeta item, int players)
    {
        return item.PlayersRecommended.InRange(players) ? 1 : 0;
    }
    private bool InPlayableRange(Range validRange, Range gameRange)
    {
        // The game's whole range must fit inside the requested one: with 30 to 90 requested, 45 to
        // 60 passes and 20 to 60 fails.
        return gameRange.Minimum >= validRange.Minimum && gameRange.Maximum <= validRange.Maximum;
    }
}
