/*
 * Chooses which game details the grid view shows. Default shows players and playtime and hides
 * recommended players and complexity; null means unset.
 */
namespace Pelratia.Client.Settings
{
    public struct CollectionGridConfig
    {
        public bool? ShowPlayers { get; set; }
        public bool? ShowPlayersRecommended { get; set; }
        public bool? ShowPlaytime { get; set; }
        public bool? ShowComplexity { get; set; }

        public static CollectionGridConfig Default() => new()
        {
            ShowPlayers = true,
            ShowPlayersRecommended = false,
            ShowPlaytime = true,
            ShowComplexity = false
        };
    }
}
