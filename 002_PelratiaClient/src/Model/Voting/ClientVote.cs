/*
 * A poll vote held on the client; it keeps the voter as a plain id and wraps it as a user
 * reference when read.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Voting;

public class ClientVote : IPollVote
{
    public GameMeta Game { get; set; }
    public int Rank { get; set; }
    public int Score { get; set; }
    public int UserRef { get; set; }

    public IRef<User> User => AnyRef<User>.Create(UserRef);
}
