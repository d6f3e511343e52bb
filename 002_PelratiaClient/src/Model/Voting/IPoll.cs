using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// Its Identifier is the poll's id; Title and Settings can be set as well as read.
/// </summary>
public partial interface IPoll : IRef<Poll>
{
    public string Title { get; set; }
    public PollSettings Settings { get; set; }
    
    IEnumerable<GameMeta> Games { get; }
    IEnumerable<IPollResult> Results { get; }
    
    /// <summary>
    /// Votes the given user cast in this poll.
    /// </summary>
    IEnumerable<IPollVote> VotesByUser(IRef<User> user);
}
