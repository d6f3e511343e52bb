/*
 * Formats a poll result's match score as a percentage, with a medal for ranks 1 to 3; for other
 * ranks, a score of 0 gives an empty string.
 */
using Pelratia.Client.Model.Voting;

namespace Pelratia.Client.Components.GamePoll;

public class PollUtilities
{
    public static string MatchScore(IPollResult result)
    {
        return result.Rank switch
        {
            1 => $"🥇 {result.MatchScore}%",
            2 => $"🥈 {result.MatchScore}%",
            3 => $"🥉 {result.MatchScore}%",
            _ => result.MatchScore == 0 ? "" : $"{result.MatchScore}%",
        };
    }
}
