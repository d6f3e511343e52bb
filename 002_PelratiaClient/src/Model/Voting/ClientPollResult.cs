using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// One game's standing in a poll. Score is the sum of its vote scores, MatchScore that sum as a
/// percentage of the highest score the poll allows.
/// </summary>
public class ClientPollResult : IPollResult
{
    private readonly int maxScore;

    public ClientPollResult(GameMeta game, IEnumerable<IPollVote> votes, int maxScore, int rank)
    {
        Game = game;
        Votes = votes;
        this.maxScore = maxScore;
        Rank = rank;
    }

    public GameMeta Game { get; }

    public int Rank { get; set; }

    public int Score => Votes.Sum(e => e.Score);

    public int MatchScore => maxScore > 0 ? Score * 100 / maxScore : 0;

    public IEnumerable<IRef<User>> Users => Votes.Select(e => e.User);

    public IEnumerable<IPollVote> Votes { get; }
}
