/*
 * A game's standing in a poll result, with its rank and scores and the users and votes behind it.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

public interface IPollResult
{
    GameMeta Game { get; }
    int Rank { get; }
    int Score { get; }
    int MatchScore { get; }
    IEnumerable<IRef<User>> Users { get; }
    IEnumerable<IPollVote> Votes { get; }
}
