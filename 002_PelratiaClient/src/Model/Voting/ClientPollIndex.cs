namespace Pelratia.Client.Model.Voting;

/// <summary>
/// The polls the user created and the polls the user takes part in.
/// </summary>
public struct ClientPollIndex
{
    public ClientPoolRef[] Created { get; set; }
    public ClientPoolRef[] Participating { get; set; }
}
