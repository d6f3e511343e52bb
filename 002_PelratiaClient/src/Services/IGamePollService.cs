/*
 * Declares poll operations: fetching, ranked voting, suggesting games, creating, listing active
 * polls and deleting.
 */
using System.Threading.Tasks;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Client.Model.Voting;

namespace Pelratia.Client.Services;

public interface IGamePollService
{
    public Task<IPoll> Get ( IRef<Poll> key, bool forceRefresh = false );
    /// <summary>
    /// These tasks are declared nullable, so callers should check the task for null before awaiting
    /// it.
    /// </summary>
    public Task<IPoll>? VoteRanked ( IPoll poll, IRef<GameMeta>[] games );
    public Task<IPoll>? Suggest ( IPoll poll, params IRef<GameMeta>[] games );
    public Task<IPoll>? Create ( ClientPollSettings settings );
    public Task<ClientPollIndex> ActivePolls ();
    public Task<bool>? Delete ( IRef<Poll> key );

}
