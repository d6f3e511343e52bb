/*
 * Tests game polls through IGamePollService, the materializer that turns raw votes into ranked
 * results, and the poll pages and dialogs. CreatePollAsync makes a Euro-style poll as the
 * signed-in user and suggests games 1 to 3, so every poll starts with three candidates. Votes are
 * cast either through the service, as an ordered list where earlier means a better rank, or on the
 * page by clicking heart buttons in order and submitting. Results are then read back with
 * forceRefresh, so they come from the backend and not from the cache.
 */
using AngleSharp.Dom;
using MudBlazor;
using Pelratia.Client.Components.GamePoll;
using Pelratia.Client.Components.SelectGame;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Pages.Polls;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Polls;

public class PollTests
{
    /// <summary>
    /// Games 1, 2 and 3 in that order; tests vote for them by index.
    /// </summary>
    private static readonly IRef<GameMeta>[] Games = [AnyRef<GameMeta>.Create(1), AnyRef<GameMeta>.Create(2), AnyRef<GameMeta>.Create(3)];

    private static async Task<IPoll> CreatePollAsync(ClientApp app, int maxVotes, bool allowSuggestions = false)
    {
        var service = app.Get<IGamePollService>();
        // Only the title, vote limit, style and suggestion flag are set; the poll is created first
        // and then filled with the shared games.
        var poll = await service.Create(new ClientPollSettings { Title = "Friday night", MaxVotes = maxVotes, VotingStyle = PollVoteStyle.Euro, AllowSuggestions = allowSuggestions })!;
        return await service.Suggest(poll, Games)!;
    }

    [Fact]
    public async Task APollTwoUsersVotedInRanksItsGamesByTheirScores()
    {
        await using var app = await ClientApp.StartAsync();
        var service = app.Get<IGamePollService>();
        await app.SignUpAsync("bob");
        // Ada signs up last, so she creates the poll and votes first.
        await app.SignUpAsync("ada");
        var poll = await CreatePollAsync(app, 3);

        await service.VoteRanked(poll, [Games[1], Games[0]])!;
        await app.SignInAsync("bob");
        // Bob ranks game 2 first and game 3 second.
        await service.VoteRanked(poll, [Games[1], Games[2]])!;
        var result = await service.Get(poll, forceRefresh: true);

        // Euro: rank 1 gives 12, rank 2 gives 10; two voters give a top score of 24.
        Assert.Equal([(2, 1, 24, 100), (1, 2, 10, 41), (3, 2, 10, 41)],
            result.Results.Select(r => (r.Game.Ref, r.Rank, r.Score, r.MatchScore)).OrderBy(r => r.Item2).ThenBy(r => r.Ref));
        Assert.Equal(2, result.Winner.Game.Ref);
        // Bob is signed in now and has voted, so the poll is among his participating polls.
        Assert.Equal(poll.Identifier, Assert.Single((await service.ActivePolls()).Participating).Identifier);
    }

    /// <summary>
    /// The expected numbers trace as follows for games 1, 2, 3: Euro gives 12+10, 12 and 8 out of a
    /// best of 2 × 12 = 24, so 91, 50, 33; Borda gives 3+2, 3 and 1 out of 6, so 83, 50, 16; Flat
    /// and Unknown count each vote as 1, giving 2, 1, 1 out of 2, so 100, 50, 50, with games 2 and
    /// 3 sharing rank 2.
    /// </summary>
    [Theory]
    [InlineData(PollVoteStyle.Euro, 3, new[] { 22, 12, 8 }, new[] { 1, 2, 3 }, new[] { 91, 50, 33 })]
    [InlineData(PollVoteStyle.Borda, 3, new[] { 5, 3, 1 }, new[] { 1, 2, 3 }, new[] { 83, 50, 16 })]
    [InlineData(PollVoteStyle.Flat, 3, new[] { 2, 1, 1 }, new[] { 1, 2, 2 }, new[] { 100, 50, 50 })]
    [InlineData(PollVoteStyle.Unknown, 3, new[] { 2, 1, 1 }, new[] { 1, 2, 2 }, new[] { 100, 50, 50 })]
    public async Task TheMaterializerScoresVotesByTheVotingStyleAndVotesPerUser(PollVoteStyle style, int maxVotes, int[] scores, int[] ranks, int[] matchScores)
    {
        await using var app = await ClientApp.StartAsync();
        // User 7 ranks game 1 first and game 3 third; user 8 ranks game 2 first and game 1 second.
        var poll = new Poll
        {
            Ref = 1, Title = "Scores", Settings = new PollSettings { MaxVotes = maxVotes, VotingStyle = style },
            Results =
            {
                new PollResult { MetaRef = 3, Votes = { new PollVote { UserRef = 7, Rank = 3 } } },
                new PollResult { MetaRef = 1, Votes = { new PollVote { UserRef = 7, Rank = 1 }, new PollVote { UserRef = 8, Rank = 2 } } },
                new PollResult { MetaRef = 2, Votes = { new PollVote { UserRef = 8, Rank = 1 } } },
            },
        };

        // The poll is built in memory with its results listed out of order, so the next assert
        // checks that the materializer sorts them.
        var results = (await app.Get<IPollMaterializer>().Materialize(poll)).Results.ToList();

        // Results come back sorted by descending score.
        Assert.Equal(results.Select(r => r.Score).OrderDescending(), results.Select(r => r.Score));
        results = results.OrderBy(r => r.Game.Ref).ToList();
        Assert.Equal([1, 2, 3], results.Select(r => r.Game.Ref));
        Assert.Equal(scores, results.Select(r => r.Score));
        Assert.Equal(ranks, results.Select(r => r.Rank));
        Assert.Equal(matchScores, results.Select(r => r.MatchScore));
    }

    [Fact]
    public async Task AVoterGetsNoMoreVotesThanThePollAllows()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        // A limit of two votes per user.
        var poll = await CreatePollAsync(app, 2);
        var page = app.Render<GamePoll>(ps => ps.Add(p => p.PollRef, AnyRef<Poll>.Create(poll.Identifier)));
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll(".mud-card").Count));

        // The page ranks the games in the order their hearts are clicked: the third click is refused.
        foreach (var title in new[] { "Cattle Drive", "Catacomb Cartographers", "Scatterbrain Safari" })
            page.FindAll(".mud-card").Single(c => c.TextContent.Contains(title)).QuerySelectorAll("button").First(b => b.InnerHtml.Contains("M12 21.35")).Click();
        page.FindAll("button").Single(b => b.TextContent.Contains("Submit Votes")).Click();

        page.WaitForAssertion(() => Assert.DoesNotContain(page.FindAll("button"), b => b.TextContent.Contains("Submit Votes")));
        var voted = await app.Get<IGamePollService>().Get(poll, forceRefresh: true);
        // Only the first two hearts count: game 2 at rank 1 and game 1 at rank 2, while the third
        // game gets no vote.
        Assert.Equal([(2, 1), (1, 2)], voted.Results.SelectMany(r => r.Votes).OrderBy(v => v.Rank).Select(v => (v.Game.Ref, v.Rank)));
    }

    [Fact]
    public async Task TheResultsDialogNamesEachVoterWithTheRankTheyGave()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var poll = await CreatePollAsync(app, 3);
        // Ada ranks game 3 first and game 1 second, so game 1's row should show her with rank 2.
        poll = await app.Get<IGamePollService>().VoteRanked(poll, [Games[2], Games[0]])!;
        var dialogs = app.Render<MudDialogProvider>();

        // The dialog's task is discarded, and the test reads the open dialog from the provider
        // instead of awaiting it.
        _ = app.Get<CommonDialogService>().ShowPollResults(poll.Results.Single(r => r.Game.Ref == 1));

        dialogs.WaitForAssertion(() => Assert.Equal(["ada", "2"], dialogs.FindAll("tbody td").Select(td => td.TextContent.Trim())));
    }

    [Fact]
    public async Task TheEditPageShowsTheSettingsOfThePollItLoaded()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var poll = await CreatePollAsync(app, 5);
        // Fetched from the backend, as when the page is opened from a link.
        new ReferenceCache<Poll>().Clear();
        app.Render<MudPopoverProvider>();

        var page = app.Render<GamePollCreationPage>(ps => ps.Add(p => p.Slug, poll.StableTextIdentifier()));

        // The first two inputs are the title and the vote limit, read from their value attributes.
        page.WaitForAssertion(() => Assert.Equal(["Friday night", "5"], page.FindAll("input").Take(2).Select(i => i.GetAttribute("value"))));
    }

    [Fact]
    public async Task ASuggestedGameJoinsThePicksNotYetSubmitted()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        // Game 4 is in ada's collection but not in the poll, so it is the single game the
        // suggestion dialog lists.
        await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 4 });
        var poll = await CreatePollAsync(app, 3, allowSuggestions: true);
        app.Render<MudPopoverProvider>();
        var dialogs = app.Render<MudDialogProvider>();
        var page = app.Render<GamePoll>(ps => ps.Add(p => p.PollRef, AnyRef<Poll>.Create(poll.Identifier)));
        // Three poll games plus a final card that opens the suggestion dialog.
        page.WaitForAssertion(() => Assert.Equal(4, page.FindAll(".mud-card").Count));

        page.FindAll(".mud-card").Single(c => c.TextContent.Contains("Cattle Drive")).QuerySelectorAll("button").First(b => b.InnerHtml.Contains("M12 21.35")).Click();
        // The last card's first button opens the game picker in the dialog provider.
        page.FindAll(".mud-card").Last().QuerySelector("button")!.Click();
        dialogs.WaitForAssertion(() => Assert.Single(dialogs.FindComponent<SelectMultipleGamesComponent>().Instance.Games));
        var select = dialogs.FindComponent<SelectMultipleGamesComponent>();
        // Selects everything the picker lists by raising GamesSelected directly.
        await select.InvokeAsync(() => select.Instance.GamesSelected.InvokeAsync(select.Instance.Games));
        // The suggested game adds a fifth card.
        page.WaitForAssertion(() => Assert.Equal(5, page.FindAll(".mud-card").Count));
        page.FindAll("button").Single(b => b.TextContent.Contains("Submit Votes")).Click();

        page.WaitForAssertion(() => Assert.DoesNotContain(page.FindAll("button"), b => b.TextContent.Contains("Submit Votes")));
        var voted = await app.Get<IGamePollService>().Get(poll, forceRefresh: true);
        // The heart on game 2 came first, and the suggested game 4 joins the unsent picks after it
        // at rank 2.
        Assert.Equal([(2, 1), (4, 2)], voted.Results.SelectMany(r => r.Votes).OrderBy(v => v.Rank).Select(v => (v.Game.Ref, v.Rank)));
    }

    [Fact]
    public async Task ThePollPageShowsThePollOfEachLinkFollowed()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("ada");
        var first = await CreatePollAsync(app, 3);
        // Two polls with the same settings, told apart on the page only by their identifiers.
        var second = await CreatePollAsync(app, 3);
        app.Render<MudPopoverProvider>();
        var page = app.Render<GamePollPage>(ps => ps.Add(p => p.Slug, first.StableTextIdentifier()));
        page.WaitForAssertion(() => Assert.Contains("#" + first.StableTextIdentifier(), page.Markup));

        // Changing Slug on the rendered page must load the second poll and not keep showing the
        // first.
        page.Render(ps => ps.Add(p => p.Slug, second.StableTextIdentifier()));

        page.WaitForAssertion(() => Assert.Contains("#" + second.StableTextIdentifier(), page.Markup));
    }
}
