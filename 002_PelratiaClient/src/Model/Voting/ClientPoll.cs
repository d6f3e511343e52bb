using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// A server poll with its materialized results. Title and Settings read and write the server poll.
/// </summary>
public class ClientPoll : IPoll
{
    private readonly Poll poll;

    /// <summary>
    /// The results are kept as given, so a lazily sorted sequence stays lazy.
    /// </summary>
    public ClientPoll(Poll poll, IEnumerable<IPollResult> results)
    {
        this.poll = poll ?? throw new ArgumentNullException(nameof(poll));
        Results = results;
    }

    public int Identifier => poll.Ref;

    public string Title
    {
        get => poll.Title;
        set => poll.Title = value;
    }

    public PollSettings Settings
    {
        get => poll.Settings;
        set => poll.Settings = value;
    }

    public IEnumerable<GameMeta> Games => Results.Select(e => e.Game);

    public IEnumerable<IPollResult> Results { get; }

    public IPollResult Winner => Results.FirstOrDefault(e => e.Rank == 1);

    public IEnumerable<IPollVote> VotesByUser(IRef<User> user) =>
        Results.SelectMany(e => e.Votes).Where(e => e.User.Identifier == user.Identifier);
}
