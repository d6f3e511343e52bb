/*
 * A single user's ranked and scored vote for one game in a poll.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

public interface IPollVote
{
    IRef<User> User { get; }
    GameMeta Game { get; }
    int Rank { get; }
    int Score { get; }
}
