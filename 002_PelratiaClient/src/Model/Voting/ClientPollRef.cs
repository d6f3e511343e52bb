using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

/// <summary>
/// A poll of the index: its reference and its title.
/// </summary>
public class ClientPollRef : IRef<Poll>
{
    public int Ref { get; set; }
    public string Title { get; set; } = "";

    public int Identifier => Ref;
}
