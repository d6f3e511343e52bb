/*
 * Converts BoardGameGeek XML API2 thing and search responses into the app's BggGame and
 * BggSearchResponse models. A response that did not succeed maps to an empty sequence. Each thing
 * item also gets a recommended player range, taken from its "suggested_numplayers" poll and kept
 * inside the game's own player limits.
 */
using BoardGamer.BoardGameGeek.BoardGameGeekXmlApi2;
using Pelratia.Shared.Model.Bgg;

namespace Pelratia.Shared.Extensions;

internal static class BggExtensions
{
    public static IEnumerable<BggGame> ToModel(this ThingResponse entity)
    {
        if (!entity.Succeeded) return [];
        // Select is deferred, so items are mapped only when the caller enumerates the result.
        return entity.Result.Select(e => e.ToModel());
    }

    public static BggGame ToModel(this ThingResponse.Item entity)
    {
        var recommendedPlayers = entity.RecommendedPlayers();
        // When no maximum playtime is given, the minimum is used, then 0. Complexity is 0 when
        // statistics or ratings are missing.
        return new()
        {
            ExternalId = entity.Id,
            Title = entity.Name,
            PlaytimeMin = entity.MinPlayingTime ?? 0,
            PlaytimeMax = entity.MaxPlayingTime ?? entity.MinPlayingTime ?? 0,
            PlayersMin = entity.MinPlayers,
            PlayersMax = entity.MaxPlayers,
            PlayersRecommendedMin = recommendedPlayers.min,
            PlayersRecommendedMax = recommendedPlayers.max,
            Complexity = entity.Statistics?.Ratings?.AverageWeight ?? 0,
            Image = entity.Image,
            Tags = entity.Links.Select(e => new BggTag() { Identifier = e.Id, Type = e.Type, Value = e.Value }).ToArray()
        };
    }

    private static (int min, int max) RecommendedPlayers(this ThingResponse.Item entity)
    {
        // The poll name match is exact and case-sensitive. A missing poll yields no results and so
        // no suggested counts.
        var suggestedPlayers = (entity.Polls.Where(e => string.Equals(e.Name, "suggested_numplayers"))
            .FirstOrDefault()?.Results ?? [])
            .Where(e => e.NumPlayers.HasValue && IsRecommended(e.Results))
            .Select(e => e.NumPlayers.GetValueOrDefault());

        var suggestedPlayersArray = suggestedPlayers.ToArray();
        // With no count voted recommended, the full min–max player range is used.
        if (!suggestedPlayersArray.Any())
            return (entity.MinPlayers, entity.MaxPlayers);

        // Clamps to the game's limits. Example: poll counts 2..6 and a 1–5 player game give (2,
        // 5).
        return (Math.Max(suggestedPlayersArray.Min(), entity.MinPlayers), Math.Min(suggestedPlayersArray.Max(), entity.MaxPlayers));
    }

    private static bool IsRecommended(List<ThingResponse.PollResult> results)
    {
        // FirstOrDefault yields 0 votes when an option is absent.
        var best = results.Where(e => string.Equals(e.Value, "Best", StringComparison.OrdinalIgnoreCase)).Select(e => e.NumVotes).FirstOrDefault();
        var recommended = results.Where(e => string.Equals(e.Value, "Recommended", StringComparison.OrdinalIgnoreCase)).Select(e => e.NumVotes).FirstOrDefault();
        var notRecommended = results.Where(e => string.Equals(e.Value, "Not Recommended", StringComparison.OrdinalIgnoreCase)).Select(e => e.NumVotes).FirstOrDefault();
        // The comparison is strict, so a tie is not recommended. Example: 10 Best plus 5
        // Recommended against 15 Not Recommended gives false.
        return best + recommended > notRecommended;
    }

    public static IEnumerable<BggSearchResponse> ToModel(this SearchResponse entity)
    {
        if (!entity.Succeeded) return [];
        return entity.Result.Items.Select(e => e.ToModel());
    }

    public static BggSearchResponse ToModel(this SearchResponse.Item entity)
    {
        return new()
        {
            Id = entity.Id,
            Title = entity.Name
        };
    }
}
