/*
 * Shows a compact preview of an event's game poll. Each time parameters are set, it fetches the
 * poll through the poll service, keeps its first three results and counts results and votes for
 * the markup. Its click handlers open a game's details dialog, go to the event's vote page, or
 * copy a poll link through browser JavaScript interop.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Services;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Client.Shared.Contexts;
using MudBlazor;
using Microsoft.JSInterop;
using static Pelratia.Shared.Model.StableTextRef;

namespace Pelratia.Client.Components.GamePoll;

[Authorize]
public partial class GamePollPreview
{
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = default!;
    [Inject] private IGamePollService Service { get; set; } = default!;
    [Inject] private INotificationService notification { get; set; } = default!;
    [Inject] private NavigationManager NavManager { get; set; } = default!;
    [Inject] private CommonDialogService dialogService { get; set; } = default!;

    [Parameter] [EditorRequired] public IRef<Poll> PollRef { get; set; } = default!;
    [Parameter] [EditorRequired] public IRef<GameEvent> EventRef { get; set; } = default!;

    private IPoll? poll;

    private int resultCount;
    private int voteCount;

    private bool isLoading = true;
    private IPollResult[] top3 = System.Array.Empty<IPollResult>();

    protected override async Task OnParametersSetAsync()
    {
        // Identifiers of zero or below skip loading, so poll, counts and isLoading keep their
        // previous values; a positive identifier refetches on every parameter set.
        if (PollRef.Identifier > 0)
        {
            await LoadPoll(PollRef);
        }
    }

    private async Task LoadPoll(IRef<Poll> pollRef)
    {
        // isLoading wraps the await so the markup can show a loading state while the fetch runs.
        isLoading = true;
        poll = await Service.Get(pollRef, false);
        // These are the first three results in the order the service returns them.
        top3 = poll!.Results.Take(3).ToArray();
        UpdateCounts(poll);
        isLoading = false;
    }

    private void UpdateCounts(IPoll? poll)
    {
        if (poll is not null)
        {
            // Counts only results with at least one vote: when Votes is null, the comparison is
            // false and the result is skipped. For example, vote counts of 2, 0 and 3 give
            // resultCount 2 and voteCount 5.
            resultCount = poll.Results?.Where(r => r.Votes?.Count() > 0)
                .Count() ?? 0;
            voteCount = poll.Results?.Sum(r => r.Votes?.Count() ?? 0) ?? 0;
        }
        else
        {
            resultCount = 0;
            voteCount = 0;
        }
    }

    private void OnViewPollClick()
    {
        // The route segment is the event reference as encoded by StableTextRef, not its raw
        // identifier.
        var encoded = StableTextRef.EncodeGameEvent(EventRef);
        NavManager.NavigateTo($"event/{encoded}/vote");
    }

    private async Task OnPollResultClicked(IPollResult pollResult)
    {
        await dialogService.ShowGameDetails(pollResult.Game);
    }

    private async Task CopyCodeToClipboard()
    {
        // The copied link and the success message both use the poll's stable text identifier.
        var slug = StableTextRef.StableTextIdentifier(PollRef);
        await JS.InvokeVoidAsync("navigator.clipboard.writeText", $"https://app.game-night.example/poll/{slug}");
        notification.Success($"Copied URL for poll#{slug} to clipboard.");
    }
}
