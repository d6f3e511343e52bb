/*
 * Chooses which game details the list view shows. Default shows players, playtime, complexity and
 * comment and hides recommended players; null means unset.
 */
namespace Pelratia.Client.Settings
{
    public struct CollectionListConfig
    {
        public bool? ShowPlayers { get; set; }
        public bool? ShowPlayersRecommended { get; set; }
        public bool? ShowPlaytime { get; set; }
        public bool? ShowComplexity { get; set; }
        public bool? ShowComment { get; set; }

        public static CollectionListConfig Default() => new()
        {
            ShowPlayers = true,
            ShowPlayersRecommended = false,
            ShowPlaytime = true,
            ShowComplexity = true,
            ShowComment = true
        };
    }
}
