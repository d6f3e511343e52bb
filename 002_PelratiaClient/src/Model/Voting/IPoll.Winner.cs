using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// This is the client view of a poll, carrying its settings and its results.
/// </summary>
public partial interface IPoll
{
    /// <summary>
    /// The winning result of this poll.
    /// </summary>
    IPollResult Winner { get; }
}
