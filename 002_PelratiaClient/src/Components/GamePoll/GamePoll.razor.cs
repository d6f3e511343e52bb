/*
 * Shows a poll's results as game cards and lets the signed-in user build an ordered list of picks,
 * submit it as a ranked vote and suggest more games. OnInitializedAsync loads the poll through the
 * poll service, and LoadUserVotes rebuilds the picks from the user's existing votes. Card actions
 * add or remove a result from the picks list and mark it unsubmitted. SubmitVotes sends the picked
 * games in list order and reloads the picks from the returned poll. The render tree is built by
 * hand, with the header state driven by the loading and submitted flags.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Components.GameCard;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Dialogs.SelectGame;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;

namespace Pelratia.Client.Components.GamePoll;

[Authorize]
public class GamePoll : ComponentBase
{
    /// <summary>
    /// Set while a submit or suggestion request runs; while it is true RenderHeader shows only a
    /// spinner after the title or back button.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Starts true so a freshly loaded poll shows the disabled check mark; any change to the picks
    /// sets it false, which brings up the Submit Votes button.
    /// </summary>
    private bool isVotesSubmitted = true;

    private IPoll poll;
    /// <summary>
    /// The user's picks in rank order: list position plus one is the rank shown by VoteFunc and the
    /// order sent by SubmitVotes. Whether a result is in this list decides which action set its
    /// card gets.
    /// </summary>
    private List<IPollResult> votes = [];
    /// <summary>
    /// Built once in OnInitialized and shared by every card; removeAction goes to picked results
    /// and addAction to all others.
    /// </summary>
    private CardAction<IPollResult>[] removeAction = [];
    private CardAction<IPollResult>[] addAction = [];

    [Inject]
    private CachedProxyRepo<User> UserRepo { get; set; }

    [Inject]
    private IGameEventsService EventsService { get; set; }

    [Inject]
    private IGamePollService service { get; set; }

    [Inject]
    private AccountManager accountManager { get; set; }

    [Inject]
    private SelectGameDialogFactory selectGameDialogFactory { get; set; }

    [Inject]
    private CommonDialogService commonDialogService { get; set; }

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private IDialogService dialogService { get; set; }

    [Inject]
    private INotificationService notification { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; }

    [Parameter, EditorRequired]
    public IRef<GameEvent> EventRef { get; set; }

    [Parameter, EditorRequired]
    public IRef<Pelratia.Shared.Model.Poll> PollRef { get; set; }

    protected override void OnInitialized()
    {
        // A single instance sits in both arrays, so every card shows its rank label and opens the
        // results dialog the same way.
        CardAction<IPollResult> showResultsAction = new()
        {
            Color = Color.Tertiary,
            LabelFunc = RankFunc,
            Callback = async v => await commonDialogService.ShowPollResults(v),
        };

        // Picked cards show their pick number in the success colour; clicking it takes the game
        // out of the picks.
        removeAction =
        [
            new CardAction<IPollResult>
            {
                Color = Color.Success,
                LabelFunc = VoteFunc,
                Callback = RemoveVote,
            },
            showResultsAction
        ];
        // Unpicked cards show a heart; clicking it appends the game to the picks, subject to the
        // MaxVotes cap.
        addAction =
        [
            new CardAction<IPollResult>
            {
                Color = Color.Error,
                Icon =
                    Icons.Material.Filled.Favorite,
                Callback = AddVote,
            },
            showResultsAction
        ];
    }

    protected override async Task OnInitializedAsync()
    {
        // Without a PollRef the poll stays null, so the page shows only the header with
        // "Loading..." and SubmitVotes does nothing.
        if (PollRef == null) return;
        poll = await service.Get(PollRef);

        // The returned flag is not needed here.
        LoadUserVotes();
    }

    /// <summary>
    /// Example: rank 1 shows the gold medal and rank 3 the bronze; rank 5 shows its MatchScore if
    /// it has any votes, and a result with no votes shows "?".
    /// </summary>
    private string RankFunc(IPollResult vote)
    {
        return vote.Rank switch
        {
            1 => "🥇",
            2 => "🥈",
            3 => "🥉",
            _ => vote.Votes.Any() ? $"{vote.MatchScore}" : "?",
        };
    }

    private string VoteFunc(IPollResult vote)
    {
        // Example: the third pick shows "3". After a removal, later picks move up one place and
        // their labels change on the next render.
        return (votes.IndexOf(vote) + 1).ToString();
    }

    /// <summary>
    /// Add as vote. Automatically determines actual placement based on position in votes array.
    /// </summary>
    private void AddVote(IPollResult vote)
    {
        // With MaxVotes 3 and three picks already made, a fourth click only shows the warning and
        // leaves the list unchanged.
        if (votes.Count >= poll.Settings.MaxVotes)
        {
            notification.Warning($"Maximum {poll.Settings.MaxVotes} votes per user");
            return;
        }

        votes.Add(vote);
        isVotesSubmitted = false;

        // Re-renders so the card switches to the remove action and the header shows the Submit
        // button.
        StateHasChanged();
    }

    private void RemoveVote(IPollResult vote)
    {
        // Remove returns false when the result was not picked; in that case nothing changes and no
        // re-render is requested.
        if (votes.Remove(vote))
        {
            isVotesSubmitted = false;
            StateHasChanged();
        }
    }

    private void OnGoBackClicked()
    {
        // Only reachable from the Go Back button, which RenderHeader shows only when EventRef is
        // set.
        NavManager.NavigateTo($"event/{StableTextRef.EncodeGameEvent(EventRef)}");
    }

    private void OnGameClicked(IPollResult vote)
    {
        commonDialogService.ShowGameDetails(vote.Game);
    }

    private string PollIdentifier()
    {
        // The poll itself serves as the poll reference. It returns null before the poll has
        // loaded.
        return poll == null ? null : StableTextRef.StableTextIdentifier(poll);
    }

    private async Task CopyCodeToClipboard()
    {
        notification.Success($"Copied URL for #{PollIdentifier()} to clipboard.");
        // Writes through the browser's navigator.clipboard API via JS interop; the success message
        // is raised before that call is awaited.
        await JS.InvokeVoidAsync("navigator.clipboard.writeText", $"https://app.pollhost.example/poll/{PollIdentifier()}");
    }

    /// <summary>
    /// Loads the user's votes from the current poll.
    /// </summary>
    /// <returns>True if votes are present on the poll for the current user, false otherwise.</returns>
    private bool LoadUserVotes()
    {
        // Without a current user the picks keep whatever they held before.
        if (GlobalState.CurrentUser == null) return false;

        votes.Clear();
        // Keeps the results the current user voted on and sorts them by that vote's Rank. Example:
        // the user's votes rank game A as 2 and game B as 1, so the picks become [B, A].
        votes = poll.Results
            .Where(r => r.Votes.Any(v => v.User.Identifier == GlobalState.CurrentUser.Ref))
            .OrderBy(e => e.Votes.First(v => v.User.Identifier == GlobalState.CurrentUser.Ref).Rank)
            .ToList();

        return votes.Count > 0;
    }

    private async Task SubmitVotes()
    {
        if (poll == null) return;

        // If the quick sign-in dialog is declined, the picks stay unsubmitted and the Submit
        // button stays visible.
        var authenticated = await commonDialogService.ShowQuickAuth();
        if (!authenticated) return;

        isLoading = true;

        // When nothing has changed since the last submit, sign-in still runs but no vote is sent.
        if (!isVotesSubmitted)
        {
            // The order of the games is the ranking. The service returns a new poll, and
            // LoadUserVotes rebuilds the picks from its results so that later Contains checks
            // compare against the new result objects.
            poll = await service.VoteRanked(poll, votes.Select(e => e.Game).ToArray());
            LoadUserVotes();
            isVotesSubmitted = true;
        }

        isLoading = false;
    }

    /// <summary>
    /// Allows for suggestion of games. 
    /// </summary>
    private async Task AddSuggestionsClicked()
    {
        // A null user means sign-in was not completed, so nothing is suggested.
        var user = await GlobalState.TryAuthenticate(dialogService);
        if (user == null) return;
        
        isLoading = true;

        // The game picker offers the current user's collection, the collections of the event's
        // participants, and the event owner's collection when the owner is found.
        var collections = new List<IRef<Collection>>();
        if (GlobalState.CurrentUser != null)
            collections.Add(GlobalState.CurrentUser);

        if (EventRef != null)
        {
            var gameEvent = await EventsService.Get(EventRef);
            collections.AddRange(gameEvent.ParticipantingCollectionRefs());
            var evtOwner = await UserRepo.Get(AnyRef<User>.Create(gameEvent.OwnerRef));
            if (evtOwner is not null) collections.Add(evtOwner);
        }

        var selectResult = await selectGameDialogFactory.ShowForCollections(true, collections.ToArray());

        // A cancelled dialog or a result without games gives an empty sequence, so neither the
        // poll nor the picks change.
        var selectedGames = selectResult?.Games?.Select(e => e.Meta) ?? [];

        if (selectedGames.Any())
        {
            // Suggest returns a new poll object, so the existing picks are mapped by game Ref onto
            // its result objects.
            poll = await service.Suggest(poll, selectedGames.ToArray());
            // The picks, submitted or not, are carried over to the reloaded results.
            votes = votes.Select(v => poll.Results.First(r => r.Game.Ref == v.Game.Ref)).ToList();
        }

        // vote for the suggested games
        foreach (var meta in selectedGames)
        {
            // Find the added poll entity in the polllist
            var addedEntity = poll?.Results.FirstOrDefault(e => e.Game.Ref == meta.Ref);
            // New suggestions are appended after existing picks and marked unsubmitted, up to the
            // MaxVotes cap. The user still has to press Submit.
            if (addedEntity != null && !votes.Contains(addedEntity) && votes.Count < poll.Settings.MaxVotes)
            {
                // Example: with MaxVotes 3, one existing pick and three suggested games, the first
                // two suggestions are picked and the third is only added to the poll.
                votes.Add(addedEntity);
                isVotesSubmitted = false;
            }
        }

        // No explicit StateHasChanged is needed: the handler runs as an EventCallback bound to
        // this component, which re-renders after the task completes.
        isLoading = false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals tied to source position so the renderer can match frames
    /// between renders; each nested fragment has its own numbering.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudScrollToTop>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(scroll =>
        {
            scroll.OpenComponent<MudFab>(2);
            scroll.AddAttribute(3, "Color", Color.Tertiary);
            scroll.AddAttribute(4, "StartIcon", Icons.Material.Filled.ArrowDropUp);
            scroll.AddAttribute(5, "Class", "mb-2");
            scroll.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex justify-space-between");
        builder.OpenComponent<MudText>(9);
        builder.AddAttribute(10, "Typo", Typo.h4);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)RenderHeader);
        builder.CloseComponent();

        // A poll outside an event shows its identifier, which copies the poll's link when clicked.
        if (EventRef == null)
        {
            builder.OpenComponent<MudText>(38);
            builder.AddAttribute(39, "Typo", Typo.h6);
            builder.AddAttribute(40, "Style", "cursor: pointer;");
            builder.AddAttribute(41, "onclick", (Func<Task>)(() => CopyCodeToClipboard()));
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(43, "#");
                text.AddContent(44, PollIdentifier());
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();

        // The results grid appears only after the poll has loaded.
        if (poll != null)
        {
            builder.OpenComponent<MudGrid>(45);
            builder.AddAttribute(46, "Spacing", 2);
            builder.AddAttribute(47, "Class", "py-2");
            builder.AddAttribute(48, "Justify", Justify.Center);
            builder.AddAttribute(49, "ChildContent", (RenderFragment)RenderResults);
            builder.CloseComponent();
        }
    }

    private void RenderHeader(RenderTreeBuilder header)
    {
        // A poll outside an event shows its title; an event poll shows a back button instead.
        if (EventRef == null)
        {
            header.AddContent(12, poll?.Title ?? "Loading...");
        }
        else
        {
            header.OpenComponent<MudButton>(13);
            header.AddAttribute(14, "Variant", Variant.Text);
            header.AddAttribute(15, "StartIcon", Icons.Material.Filled.ArrowBackIos);
            header.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnGoBackClicked));
            header.AddAttribute(17, "ChildContent", (RenderFragment)(b => b.AddContent(18, "Go Back")));
            header.CloseComponent();
        }

        // Header state order: the spinner while loading, then the disabled check when the picks
        // are submitted, otherwise the Submit Votes button.
        if (isLoading)
        {
            header.OpenComponent<MudProgressCircular>(19);
            header.AddAttribute(20, "Class", "ms-2");
            header.AddAttribute(21, "Size", Size.Small);
            header.AddAttribute(22, "Indeterminate", true);
            header.CloseComponent();
            return;
        }

        if (isVotesSubmitted)
        {
            header.OpenComponent<MudIconButton>(23);
            header.AddAttribute(24, "Class", "ms-2");
            header.AddAttribute(25, "Icon", Icons.Material.Filled.Check);
            header.AddAttribute(26, "Disabled", true);
            header.AddAttribute(27, "Color", Color.Default);
            header.AddAttribute(28, "Size", Size.Small);
            header.CloseComponent();
            return;
        }

        header.OpenComponent<MudButton>(29);
        header.AddAttribute(30, "Variant", Variant.Text);
        header.AddAttribute(31, "StartIcon", Icons.Material.Filled.HowToVote);
        header.AddAttribute(32, "Class", "ms-2");
        header.AddAttribute(33, "Color", Color.Success);
        header.AddAttribute(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitVotes));
        header.AddAttribute(35, "Size", Size.Small);
        header.AddAttribute(36, "ChildContent", (RenderFragment)(b => b.AddContent(37, "Submit Votes")));
        header.CloseComponent();
    }

    private void RenderResults(RenderTreeBuilder grid)
    {
        // The first three results get wider cards (sm 4 instead of 3). Regions keep the sequence
        // numbers that RenderResult reuses on every loop pass separate from the rest of the grid.
        grid.OpenRegion(50);
        foreach (var result in poll.Results.Take(3))
            RenderResult(grid, result, 4);
        grid.CloseRegion();

        grid.OpenRegion(63);
        foreach (var result in poll.Results.Skip(3))
            RenderResult(grid, result, 3);
        grid.CloseRegion();

        // The suggestion card is added after all results only when the poll's settings allow
        // suggestions.
        if (poll.Settings.AllowSuggestions)
        {
            grid.OpenComponent<MudItem>(76);
            grid.AddAttribute(77, "xs", 11);
            grid.AddAttribute(78, "sm", 3);
            grid.AddAttribute(79, "ChildContent", (RenderFragment)RenderSuggestionCard);
            grid.CloseComponent();
        }
    }

    private void RenderResult(RenderTreeBuilder grid, IPollResult result, int smColumns)
    {
        grid.OpenComponent<MudItem>(0);
        grid.AddAttribute(1, "xs", 11);
        grid.AddAttribute(2, "sm", smColumns);
        grid.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<GameCard<IPollResult>>(4);
            item.AddAttribute(5, "FullHeight", false);
            item.AddAttribute(6, "Game", result.Game);
            item.AddAttribute(7, "Item", result);
            item.AddAttribute(8, "OnClick", EventCallback.Factory.Create<IPollResult>(this, OnGameClicked));
            item.AddAttribute(9, "Players", true);
            item.AddAttribute(10, "Complexity", true);
            item.AddAttribute(11, "Playtime", true);
            // Chooses the action set by whether this result object is among the picks, so after a
            // reload the picks must hold the poll's current result objects.
            item.AddAttribute(12, "Actions", votes.Contains(result) ? removeAction : addAction);
            item.CloseComponent();
        }));
        grid.CloseComponent();
    }

    private void RenderSuggestionCard(RenderTreeBuilder item)
    {
        item.OpenComponent<MudCard>(80);
        item.AddAttribute(81, "Elevation", 0);
        item.AddAttribute(82, "Style", "height:100%");
        item.AddAttribute(83, "Class", "cursor-pointer");
        item.AddAttribute(84, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardHeader>(85);
            card.AddAttribute(86, "CardHeaderContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MudText>(87);
                header.AddAttribute(88, "Typo", Typo.h6);
                header.AddAttribute(89, "ChildContent", (RenderFragment)(b => b.AddContent(90, "Your favorite game!")));
                header.CloseComponent();
                header.OpenComponent<MudText>(92);
                header.AddAttribute(93, "Typo", Typo.subtitle2);
                header.AddAttribute(94, "ChildContent", (RenderFragment)(b => b.AddContent(95, "Add game suggestion")));
                header.CloseComponent();
            }));
            card.CloseComponent();

            card.OpenComponent<MudCardContent>(97);
            card.AddAttribute(98, "class", "mt-n4");
            card.AddAttribute(99, "ChildContent", (RenderFragment)(content =>
            {
                // Added as raw markup so the line break renders as HTML rather than as text.
                content.AddMarkupContent(100, "Suggest a game from your own collection to play.<br>");
                content.OpenElement(101, "div");
                content.AddAttribute(102, "style", "text-align: center;");
                content.OpenComponent<MudIconButton>(103);
                content.AddAttribute(104, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddSuggestionsClicked));
                content.AddAttribute(105, "Icon", Icons.Material.Filled.Add);
                content.AddAttribute(106, "Variant", Variant.Text);
                content.AddAttribute(107, "Color", Color.Primary);
                content.AddAttribute(108, "Size", Size.Large);
                content.CloseComponent();
                content.CloseElement();
            }));
            card.CloseComponent();
        }));
        item.CloseComponent();
    }
}
