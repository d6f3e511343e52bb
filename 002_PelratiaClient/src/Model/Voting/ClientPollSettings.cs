using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// What a new poll is created with.
/// </summary>
public class ClientPollSettings
{
    public string Title { get; set; } = "";
    public bool AllowSuggestions { get; set; }
    public int MaxVotes { get; set; }
    public PollVoteStyle VotingStyle { get; set; }
}
