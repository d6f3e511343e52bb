using Pelratia.Client.Enums;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// This is the client view of a poll, carrying its settings and its results.
/// </summary>
public interface IPoll
{
    /// <summary>
    /// Id of this poll.
    /// </summary>
    IRef<Pelratia.Shared.Model.Poll> Identifier { get; }

    /// <summary>
    /// The title of this poll.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// The settings of this poll.
    /// </summary>
    IPollSettings Settings { get; }

    /// <summary>
    /// The DateTime where this poll was created.
    /// </summary>
    DateTime? CreatedDate { get; }

    /// <summary>
    /// All results of this poll.
    /// </summary>
    IList<IPollResult> Results { get;  }

    /// <summary>
    /// The winning result of this poll.
    /// </summary>
    IPollResult Winner { get; }
}
