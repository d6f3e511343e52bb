/*
 * Carries the outcome of a game-selection dialog. A success holds the chosen games; a cancellation
 * has HasSelection false and Games null, so callers check HasSelection before reading Games.
 */
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using System.Collections.Generic;

namespace Pelratia.Client.Dialogs.SelectGame
{
    public class SelectGameResult
    {

        public bool HasSelection { get; set; }

        public IEnumerable<IGameEntity> Games { get; set; }

        public static SelectGameResult Success(IEnumerable<IGameEntity> games) {
            return new() { HasSelection = true, Games = games };
        }

        public static SelectGameResult Cancelled() {
            return new() { HasSelection = false, Games = null };
        }
    }
}
