namespace Pelratia.Client.Model.Voting;

/// <summary>
/// The polls the user created and the polls the user takes part in.
/// </summary>
public struct ClientPollIndex
{
    public ClientPollRef[] Created { get; set; }
    public ClientPollRef[] Participating { get; set; }
}
