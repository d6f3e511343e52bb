/*
 * Builds a short plain-English description of a board game from its metadata by joining three
 * sentences, about player count, play time and rules complexity, with single spaces. Each private
 * helper reads only the GameMeta it is given and picks one sentence template by comparing ranges
 * against fixed thresholds. The helpers share no state and can run in any order.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public static class GameDescriptionExtension
{

    public static string GenerateDescription(this GameMeta meta)
    {
        // The list order fixes the sentence order of the result: players first, then playtime,
        // then complexity.
        var parts = new List<string> { PlayerCountStatement(meta), PlaytimeStatement(meta), ComplexityStatement(meta) };

        return string.Join(' ', parts);
    }
    
    private static string PlayerCountStatement(GameMeta meta)
    {            
        // When Equals reports the official and recommended ranges as the same, no recommendation
        // wording is used.
        var hasRecommendations = !meta.Players.Equals(meta.PlayersRecommended);
        // A range whose minimum equals its maximum is worded as a single required count rather
        // than "N to M".
        var playersIsRange = meta.Players.Minimum != meta.Players.Maximum;

        string text;

        if (!hasRecommendations)
        {
            if (playersIsRange)
            {
                text = $"This game plays {meta.Players.Minimum} to {meta.Players.Maximum} players.";
            }
            else
            {
                text = $"{meta.Title} requires {meta.Players.Minimum} players.";
            }
        }
        else
        {
            // A differing minimum takes precedence, so when both ends differ only the minimum is
            // mentioned; e.g. official 2–6 and recommended 3–5 gives "we recommend playing at
            // least 3".
            if (meta.Players.Minimum != meta.PlayersRecommended.Minimum)
            {
                text = $"{meta.Title} officially supports {meta.Players.Minimum} to {meta.Players.Maximum} players " +
                       $"but we recommend playing at least {meta.PlayersRecommended.Minimum} for the best experience.";
            }
            else if (meta.Players.Maximum != meta.PlayersRecommended.Maximum)
            {
                // Reached only when the minimums match but the maximums differ; e.g. official 2–6
                // and recommended 2–4 gives "do not recommend exceeding 4".
                text = $"{meta.Title} officially supports {meta.Players.Minimum} to {meta.Players.Maximum} players " +
                       $"but we do not recommend exceeding {meta.PlayersRecommended.Maximum} players.";
            }
            else
            {
                // Reached when Equals reports a difference although both minimums and both
                // maximums agree.
                text = $"{meta.Title} plays {meta.Players.Minimum} to {meta.Players.Maximum} people " +
                       $"but plays best with {meta.PlayersRecommended.Minimum} and {meta.PlayersRecommended.Maximum} players.";
            }
        }
        return text;
    }
    
    private static string PlaytimeStatement(GameMeta meta)
    {
        string text;
        // The checks run in order and the first match wins, so a maximum under 30 gives the filler
        // sentence even if a later band would also fit; e.g. 15–25 minutes.
        if (meta.Playtime.Maximum < 30)
        {
            text = "Rounds are short which makes it a great filler game.";
        }
        else if (meta.Playtime.Minimum > 44 && meta.Playtime.Maximum < 121)
        {
            // typical boardgame round
            if (meta.RawComplexity > 3.5 && meta.Playtime.IsValidRange())
            {
                // Inside the 45–120 minute band (Minimum > 44 and Maximum < 121), a RawComplexity
                // above 3.5 adds the first-playthrough warning; e.g. 60–90 minutes with 4.0.
                text = $"Playtime is between {meta.Playtime.Minimum} and {meta.Playtime.Maximum} minutes. " +
                       $"Expected the first playthrough to take longer if players are unfamiliar with the rules.";
            }
            else if (meta.Playtime.IsValidRange())
            {
                text = $"A playthrough takes between {meta.Playtime.Minimum} and {meta.Playtime.Maximum} minutes which is a common length for boardgames.";
            }
            else
            {
                // When IsValidRange returns false, only Minimum is reported.
                text = $"Playtime is approximately {meta.Playtime.Minimum} minutes.";
            }
            
        }
        else if (meta.Playtime.Minimum > 299) 
        {
            // really long rounds
            if (meta.Playtime.Minimum * 3 < meta.Playtime.Maximum)
            {
                // Only minimums of 300 or more get here; e.g. 300–1000 gives this sentence because
                // 900 < 1000, while 300–600 falls to the whole-day warning.
                text = "I hope your weekend is completely free - 'caus this will take forever to finish.";
            }
            else
            {
                text = "Fair warning, this game takes quite some time to play. Reserve the whole day!";
            }
        }
        else if (meta.Playtime.Minimum * 3 < meta.Playtime.Maximum)
        {
            // large range for playtime
            text = "The playtime of " + meta.PrimaryTitle + " varies a lot between sessions.";
        }
        else if (meta.Playtime.IsValidRange())
        {
            // Covers times outside the earlier bands whose maximum is at most three times the
            // minimum; e.g. 30–60 fails the 45-minute floor, fails 30 × 3 < 60, and ends here.
            text = $"Playtime is expected to be between {meta.Playtime.Minimum} and {meta.Playtime.Maximum} minutes.";
        }
        else
        {
            text = $"Playtime is approximately {meta.Playtime.Minimum} minutes.";
        }
        return text;
    }
    
    private static string ComplexityStatement(GameMeta meta)
    {
        // The switch has no discard arm, so a Complexity value other than the six listed throws
        // SwitchExpressionException. The sentence depends only on the enum, not on RawComplexity.
        var text = meta.Complexity switch
        {
            Complexity.Unknown => "We do not have data on the complixity of rules for this game.",
            Complexity.Simple => "The rules are very simple and can easily be explained to players of all ages.",
            Complexity.Low => "The rules are simple and can be taught to casual players.",
            Complexity.Medium => "Seasoned boardgamers should be able to understand the rules fairly quickly - " +
                                       "but it might be a bit advanced for people unfamiliar with boardgames.",
            Complexity.High =>
                "The rules are complicated and will take some time to explain.",
            Complexity.Extreme =>
                "This game and rules are extremely complicated. Expect the first playthrough to take longer " +
                "than the estimated time even for seasoned boardgamers."
        };
        return text;
    }
}
