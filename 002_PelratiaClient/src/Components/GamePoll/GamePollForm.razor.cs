/*
 * Backs a Blazor form that builds a game poll: users set title, vote count, voting style and
 * suggestion rules, and pick games from their own collection through a dialog. Setting PollRef
 * loads an existing poll through the poll service and copies its settings into a new form, while
 * null resets the form. Both submit paths first reject a poll that forbids user suggestions yet
 * has fewer than three games. They then create the poll and add the picked games to it, in that
 * order. isLoading is raised around each dialog or service call.
 */
using System.ComponentModel.DataAnnotations;
using Pelratia.Client.Dialogs.SelectGame;
using Pelratia.Client.Fragments;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;

namespace Pelratia.Client.Components.GamePoll;

[Authorize]
public partial class GamePollForm : ComponentBase
{
    [Inject] ThemeSwitcher themeSwitcher { get; set; } = null!;
    [Inject] private INotificationService notification { get; set; } = null!;
    [Inject] private SelectGameDialogFactory SelectGameDialogFactory { get; set; } = null!;
    [Inject] private IGamePollService Service { get; set; } = null!;
    [Inject] private INotificationService notificationService { get; set; } = null!;

    [Parameter] 
    public bool EmbedMode { get; set; }

    [Parameter]
    public EventCallback<IPoll> PollSubmitted { get; set; }
    

    /// <summary>
    /// Backing field for PollRef; the setter compares against it to skip reloads.
    /// </summary>
    private IRef<Poll>? _loadedPollRef;

    /// <summary>
    /// The data annotations give the 4–64 title length and the 3–25 vote range; MaxVotes starts at
    /// the lowest allowed value, 3.
    /// </summary>
    public class PollCreationForm
    {
        [Required]
        [StringLength(64,ErrorMessage = "Title length must be between 4 and 64 characters long.", MinimumLength = 4)]
        public string Title { get; set; } = "";

        [Required]
        [Range(3,25, ErrorMessage = "Allowed votes per user must between 3 and 25.")]
        public int MaxVotes { get; set; } = 3;

        [Required]
        public PollVoteStyle VoteStyle { get; set; } = PollVoteStyle.Euro;

        [Required]
        public string Visibility { get; set; } = "Public";

        [Required]
        public bool AllowUserSuggestions { get; set; } = true;

        [Required]
        public List<GameMeta> Suggestions { get; set; } = new();
    }

    private PollCreationForm form = new PollCreationForm();
    private bool isLoading;

    [Parameter]
    public IRef<Poll>? PollRef
    {
        get => _loadedPollRef;
        set
        {
            // An unchanged reference returns early, so re-rendering the parent with the same
            // PollRef does not reload the poll.
            if (value == _loadedPollRef) 
                return;
            
            _loadedPollRef = value;

            if (value is not null)
            {
                // Loading is fire-and-forget: the setter returns at once and the form is replaced
                // only when the load finishes, so fields typed before then are overwritten.
                _ = InitForm(value).ContinueWith(async f => { form = await f; await InvokeAsync(StateHasChanged); });
                return;
            }

            // A null reference drops any loaded values and returns to the defaults.
            form = new PollCreationForm();
        }
    }

    public async Task<IPoll?> TryCreateExternal()
    {
        // With suggestions disabled, two picked games are rejected; with suggestions allowed, even
        // zero pass.
        if (form is { AllowUserSuggestions: false, Suggestions.Count: < 3 })
        {
            notificationService.Warning("Add at least 3 suggestions or allow user suggestions!");
            return null;
        }

        // Unlike OnValidSubmit, this path shows no success message and raises no PollSubmitted;
        // the caller gets the poll or null.
        return await CreatePoll();
    }

    private async Task OnValidSubmit(EditContext editContext)
    {
        if (form is { AllowUserSuggestions: false, Suggestions.Count: < 3 })
        {
            notificationService.Warning("Add at least 3 suggestions or allow user suggestions!");
            return ;
        }

        var result = await CreatePoll();

        if (result is not null)
        {
            notificationService.Success($"Game Poll '{result.Title}' created");
            await PollSubmitted.InvokeAsync(result);
        }
    }

    protected override void OnParametersSet()
    {
        if (EmbedMode && string.IsNullOrWhiteSpace(form.Title))
        {
            // The placeholder is six characters, so it passes the 4–64 title length rule while the
            // title is hidden in embed mode.
            form.Title = "<NONE>";
        }
    }

    private bool ClearSuggestion(GameMeta meta)
    {
        // Returns false when the game is not in the list.
        return form.Suggestions.Remove(meta);
    }

    private async Task AddSuggestionsClicked()
    {
        isLoading = true;
        var games = await SelectGameDialogFactory.ShowForOwnCollection(multiSelect: true);

        // A dialog that returns null yields no games, and the loop then adds nothing.
        var meta = games?.Games.Select(e => e.Meta);
        
        foreach (var game in meta ?? Array.Empty<GameMeta>())
        {
            // Contains keeps a game already picked from being listed twice.
            if (!form.Suggestions.Contains(game))
            {
                form.Suggestions.Add(game);
            }
        }
        isLoading = false;
    }

    private async Task<PollCreationForm> InitForm(IRef<Poll> pollRef)
    {
        isLoading = true;
        var loadedPoll = await Service.Get(pollRef);

        // Only the settings are copied; Suggestions and Visibility keep their defaults.
        var loadedCreationForm = new PollCreationForm()
        {
            Title = EmbedMode ? "<NONE>" : loadedPoll.Title,
            MaxVotes = loadedPoll.Settings.MaxVotes,
            VoteStyle = loadedPoll.Settings.VotingStyle,
            AllowUserSuggestions = loadedPoll.Settings.AllowSuggestions,
        };

        isLoading = false;

        return loadedCreationForm;
    }

    private async Task<IPoll> CreatePoll()
    {
        isLoading = true;
        ClientPollSettings settings = new ClientPollSettings()
        {
            Title = form.Title,
            MaxVotes = form.MaxVotes,
            VotingStyle = form.VoteStyle,
            AllowSuggestions = form.AllowUserSuggestions,
        };

        var creationResult = await Service.Create(settings);

        // Suggest needs the poll returned by Create, and its result replaces the one from Create.
        creationResult = await Service.Suggest(creationResult, form.Suggestions.ToArray());
        

        isLoading = false;
        return creationResult;
    }

    private string VotingStyleExplanation(PollVoteStyle voteStyle)
    {
        switch (voteStyle)
        {
            case PollVoteStyle.Flat:
                return "All votes have equal value";
            case PollVoteStyle.Euro:
                return "Games are given points in order 12,10,8,7,6...";
            case PollVoteStyle.Borda:
                // The hint counts down from MaxVotes, the points of rank 1: "10,9,8" for 10, "3,2,1" for 3.
                return $"Games are given point in descending order " +
                       $"{string.Join(",",Enumerable.Range(Math.Max(form.MaxVotes - 2, 1), 3).Reverse())}...";
            // Covers any style without its own text.
            default:
                return "Determines how votes are weighted";
        }
    }

}
