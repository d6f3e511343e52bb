/*
 * Turns a stored poll into a client poll. Game metadata for all results is fetched in one bulk
 * call, and each vote is scored from the weight table of the poll's voting style. Results are then
 * given dense ranks by score. The weight generators never end, so they are cut to MaxVotes + 1
 * entries before being indexed by vote rank.
 */
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Repo;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model.Materialize;

[Dependency]
public class PollMaterializer: Materializer, IPollMaterializer
{
    public PollMaterializer(CachedProxyRepo<User> userRepo, CachedProxyRepo<Place> placeRepo, CachedProxyRepo<GameMeta> gameRepo, CachedProxyRepo<GameInstance> instanceRepo): base(userRepo, placeRepo, gameRepo, instanceRepo)
    {
        
    }

    public async Task<IPoll> Materialize(Poll poll)
    {
        var metaRefs = poll.Results.Select(e => AnyRef<GameMeta>.Create(e.MetaRef));
        // Keyed by Ref so each result can find its game; results whose game is not returned are
        // left out.
        var metas = (await gameRepo.GetBulk(metaRefs)).ToDictionary(e => e.Ref);
        // pick the vote weight system of the poll
        var voteWeights = poll.Settings.VotingStyle switch
        {
            PollVoteStyle.Euro => EuroVoteWeights(),
            PollVoteStyle.Borda => BordaVoteWeights(poll.Settings.MaxVotes),
            PollVoteStyle.Flat => FlatVoteWeights(),
            _ => FlatVoteWeights(),
        };
        // only leave score values fitting for the current settings
        var weights = voteWeights.Take(poll.Settings.MaxVotes + 1).ToArray();
        var clientResults = new List<ClientPollResult>();
        // The best score one voter can give a game, times the number of distinct users with a
        // ranked vote; Euro weights with three such users give 3 * 12 = 36.
        var max = poll.Results.SelectMany(e => e.Votes).Where(e => e.Rank > 0)
            .DistinctBy(e => e.UserRef).Count() * weights[1]; // user can always vote for one flat starting at the lowest index
        foreach (var pollResult in poll.Results)
        {
            if (metas.TryGetValue(pollResult.MetaRef, out var game))
            {
                var voteEntries = pollResult.Votes.Select(e => (IPollVote)new ClientVote
                {
                    Game = game,
                    Rank = e.Rank,
                    Score = weights[e.Rank],
                    UserRef = e.UserRef
                });
                clientResults.Add(new ClientPollResult(game, voteEntries, max, 0));
            }
        }

        var rank = 1;
        var sorted = clientResults.OrderByDescending(e => e.Score);
        var current = sorted.FirstOrDefault()?.Score ?? Int32.MaxValue;
        foreach (var result in sorted)
        {
            if (result.Score <= 0)
            {
                // no reason to view those are not chosen at all
                break;
            }
            // Equal scores share a rank and the next lower score takes the following number, so
            // scores 12, 12, 10 give ranks 1, 1, 2.
            result.Rank = (result.Score == current) ? rank : ++rank;
            current = result.Score;
        }
        return new ClientPoll(poll, sorted);
    }

    private static IEnumerable<int> EuroVoteWeights()
    {
        yield return 0;
        yield return 12;
        yield return 10;
        yield return 8;
        for (var i = 7; i > 0; --i)
        {
            yield return i;
        }
        while (true)
        {
            yield return 1;
        }
    }

    private static IEnumerable<int> FlatVoteWeights()
    {
        yield return 0;
        while (true)
        {
            yield return 1;
        }
    }

    private static IEnumerable<int> BordaVoteWeights(int max)
    {
        yield return 0;
        for (var i = max; i > 0; --i)
        {
            // For max 3 this yields 0, 3, 2, 1, then 1 forever.
            yield return i;
        }
        while (true)
        {
            yield return 1;
        }
    }
}
