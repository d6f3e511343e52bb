/*
 * Grid of game cards that reveals games in pages. It starts at Limit games and raises the shown
 * count by PageSize each time OnVisible fires while the trigger is armed. OnAfterRender re-arms
 * the trigger only while games remain beyond the current count, so each render allows at most one
 * more page. ShowAll lifts the cap entirely. Initialization waits for the grid configuration, and
 * a delete action is built only when a DeleteClicked handler is bound.
 */
using System.Reactive.Linq;
using Pelratia.Client.Components.GameCard;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Settings;
using Pelratia.Client.Shared.Brand;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Pelratia.Client.Components.GameCardGrid;

[Authorize]
public partial class GameCardGrid
{
    // services

    [Inject]
    private IConfigProvider<CollectionGridConfig> configProvider { get; set; } = default!;

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = default!;

    [Inject]
    private INotificationService notification { get; set; } = default!;

    // properties

    [Parameter, EditorRequired]
    public IEnumerable<IGameEntity> Games { get; set; } = Enumerable.Empty<IGameEntity>();

    [Parameter]
    public int Limit { get; set; } = 20;

    [Parameter]
    public int PageSize { get; set; } = 10;

    [Parameter]
    public EventCallback<IGameEntity> GameClicked { get; set; }
    
    [Parameter]
    public EventCallback<IGameEntity> DeleteClicked { get; set; }
    
    [Parameter]
    public bool ShowLocation { get; set; }
    
    [Parameter]
    public bool ShowLanguages { get; set; }

    // fields

    private List<CardAction<IGameEntity>> actions = new();
    /// <summary>
    /// OnVisible disarms this before adding a page, so visibility events arriving before the next
    /// render cannot add more than one page.
    /// </summary>
    private bool triggerEnabled =false;
    /// <summary>
    /// This is the number of games to show. With Limit 20 and PageSize 10, it grows 20, 30, 40 with
    /// each armed visibility event.
    /// </summary>
    private int currentLimit;

    // hooks

    protected override void OnAfterRender(bool firstRender)
    {
        // Once the limit reaches the game count (for example, 30 against 25 games), the trigger
        // stays off and paging stops.
        if (currentLimit < Games.Count())
        {
            triggerEnabled = true;
        }
    }

    // The stored display options may still be loading; the view renders again once they are.
    protected override Task OnInitializedAsync() => configProvider.AwaitConfig();

    protected override void OnInitialized()
    {
        currentLimit = Limit;

        // Adding only to an empty list keeps the delete action from appearing more than once.
        if (actions.Count == 0)
        {
            // Without a bound handler, no delete action is offered at all.
            if (DeleteClicked.HasDelegate)
            {
                actions.Add(new()
                {
                    Callback = v =>
                    {
                        // The returned task is not awaited, because Callback is a synchronous
                        // Action.
                        DeleteClicked.InvokeAsync(v);
                    },
                    Color = Color.Error,
                    Icon = Icons.Material.Filled.Delete
                });
            }
        }
    }

    public void ShowAll()
    {
        // Take(int.MaxValue) yields every game and also hides the Show All button. The trigger is
        // disarmed, so a later scroll cannot raise the limit past int.MaxValue.
        currentLimit = int.MaxValue;
        triggerEnabled = false;
    }

    public void OnVisible()
    {
        if (!triggerEnabled)
        {
            return;
        }
        triggerEnabled = false;
        // For example, a limit of 20 with PageSize 10 becomes 30, and the trigger waits for the
        // next render to re-arm.
        currentLimit += PageSize;
    }
}
