/*
 * Chooses which game details the masonry view shows. Default turns all four flags off, and null
 * values mean the setting was never stored.
 */
using Pelratia.Client.AppState;
using MudBlazor;

namespace Pelratia.Client.Settings
{
    public struct CollectionMasonryConfig
    {
        public bool? ShowPlayers { get; set; }
        public bool? ShowPlayersRecommended { get; set; }
        public bool? ShowPlaytime { get; set; }
        public bool? ShowComplexity { get; set; }

        public static CollectionMasonryConfig Default() => new()
        {
            ShowPlayers = false,
            ShowPlayersRecommended = false,
            ShowPlaytime = false,
            ShowComplexity = false
        };
    }
}
