/*
 * Holds one search's criteria, fixed at construction: the constructor lower-cases the query and
 * copies each filter sequence into its own array.
 */
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Client.Model.Search;

public class SearchModel
{
    public static readonly int MIN_PLAYTIME = 15;
    public static readonly int MAX_PLAYTIME = 300;

    /// <summary>
    /// Static readonly initializers run in textual order, so the two limits above must stay
    /// declared first; otherwise this tuple would read (0, 0).
    /// </summary>
    public static readonly (int min, int max) STD_PLAYTIME_RANGE = (MIN_PLAYTIME, MAX_PLAYTIME);

    public readonly string Query;
    public readonly int? Players;
    public readonly bool IsRecommendedPlayers;
    public readonly Range Playtime;
    public readonly Complexity[] Complexity;
    public readonly Tag[] Categories;
    public readonly Tag[] Mechanics;

    public readonly IRef<Collection>[] Collections;

    public SearchModel(string query, int? players, bool isRecommendedPlayers, Range playtime,
        IEnumerable<Complexity> complexity, IEnumerable<Tag> categories,
        IEnumerable<Tag> mechanics, IEnumerable<IRef<Collection>> collections)
    {
        // ToLower uses the current culture; a null query throws here.
        Query = query.ToLower();
        Players = players;
        IsRecommendedPlayers = isRecommendedPlayers;
        Playtime = playtime;
        // ToArray enumerates each sequence once, so later changes to the caller's collections
        // don't reach the model; a null sequence throws.
        Complexity = complexity.ToArray();
        Categories = categories.ToArray();
        Mechanics = mechanics.ToArray();
        Collections = collections.ToArray();
    }
}
