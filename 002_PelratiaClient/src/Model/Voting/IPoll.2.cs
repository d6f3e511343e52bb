using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// Title and Settings are redeclared with setters, hiding the read-only members of
/// IRef&lt;Poll&gt;.
/// </summary>
public interface IPoll : IRef<Poll>
{
    public new string Title { get; set; }
    public new PollSettings Settings { get; set; }
    
    IEnumerable<GameMeta> Games { get; }
    IEnumerable<IPollResult> Results { get; }
    
    /// <summary>
    /// Votes the given user cast in this poll.
    /// </summary>
    IEnumerable<IPollVote> VotesByUser(IRef<User> user);
}
