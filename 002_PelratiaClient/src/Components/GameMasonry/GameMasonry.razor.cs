using Pelratia.Client.Components.Common;
using Pelratia.Client.Components.GameCard;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Settings;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Components.GameMasonry;

[Authorize]
public class GameMasonry : ComponentBase
{
    [Inject] private IConfigProvider<CollectionMasonryConfig> configProvider { get; set; } = null!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;
    [Inject] private INotificationService notification { get; set; } = null!;

    [Parameter] public int Limit { get; set; } = 20;
    [Parameter] public int PageSize { get; set; } = 10;
    [Parameter] public bool ShowLanguages { get; set; }
    [Parameter] public bool ShowLocation { get; set; }

    private IEnumerable<IGameEntity> games = new List<IGameEntity>();

    /// <summary> The games you want to display. </summary>
    [Parameter]
    public IEnumerable<IGameEntity> Games
    {
        get => games;
        set
        {
            // A new Games collection resets paging to Limit, so a fresh collection starts with only
            // the first Limit cards even after ShowAll or scrolling; the same one passed again
            // keeps its paging.
            if (!ReferenceEquals(value, games))
                currentLimit = Limit;
            games = value;
        }
    }

    [Parameter] public EventCallback<IGameEntity> GameClicked { get; set; }
    [Parameter] public EventCallback<IGameEntity> DeleteClicked { get; set; }


    /// Trigger can only be visible on the first scroll after rendering.
    /// This means that on next rendering the bool is false again.
    /// Thats why we need to check the bool on both OnAfterRender and the trigger itself.
    private bool triggerEnabled;

    /// Current amount of items we are displaying.
    private int currentLimit;

    /// <summary>
    /// Runs after every render. It re-arms the trigger only while cards remain hidden, so once
    /// everything is shown, scrolling to the bottom no longer raises the limit.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (currentLimit < Games.Count())
            triggerEnabled = true;
    }

    private List<CardAction<IGameEntity>> actions = new();

    // The stored display options may still be loading; the view renders again once they are.
    protected override Task OnInitializedAsync() => configProvider.AwaitConfig();

    protected override void OnInitialized()
    {
        // The guard keeps the delete action from being added twice if initialization runs again on
        // this instance.
        if (actions.Count == 0)
        {
            // The delete action appears on cards only when a parent handles DeleteClicked, so a
            // masonry without that handler shows no delete icon.
            if (DeleteClicked.HasDelegate)
            {
                actions.Add(new CardAction<IGameEntity>
                {
                    Callback = v => DeleteClicked.InvokeAsync(v),
                    Color = Color.Error,
                    Icon = Icons.Material.Filled.Delete
                });
            }
        }
    }

    public void ShowAll()
    {
        // Int32.MaxValue makes Take return every game. The "show all" button then disappears
        // because no count can exceed it. The trigger is disarmed, so a later scroll cannot raise
        // the limit past Int32.MaxValue.
        currentLimit = Int32.MaxValue;
        triggerEnabled = false;
    }

    /// <summary>
    /// Adds one page per arming. Disarming here means repeated visibility events before the next
    /// render add PageSize only once.
    /// </summary>
    public void OnVisible()
    {
        if (!triggerEnabled)
            return;

        triggerEnabled = false;
        // Example: Limit 20 and PageSize 10 give 30 cards after the first trigger, then 40, and so
        // on.
        currentLimit += PageSize;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Spacing", 2);
        builder.AddAttribute(2, "Class", "py-2");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            // Three fixed columns. The breakpoints stack them one per row on extra small screens
            // and two per row on small screens.
            for (var column = 0; column < 3; column++)
            {
                // Copied so each column's render fragment keeps its own index rather than the loop
                // variable's final value.
                var columnIndex = column;
                grid.OpenComponent<MudItem>(4);
                grid.AddAttribute(5, "xs", 12);
                grid.AddAttribute(6, "sm", 6);
                grid.AddAttribute(7, "md", 4);
                grid.AddAttribute(8, "ChildContent", (RenderFragment)(item => BuildColumn(item, columnIndex)));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
        // Sequence numbers 28 to 38 continue after the ones used inside BuildColumn and BuildCard.
        // Keep them unique and stable within this method so the renderer can diff correctly.
        builder.AddMarkupContent(28, "\n");
        builder.OpenComponent<VisibilityTrigger>(29);
        builder.AddAttribute(30, "OnVisible", EventCallback.Factory.Create(this, OnVisible));
        builder.CloseComponent();

        var itemCount = games.Count();
        if (itemCount > currentLimit)
        {
            builder.OpenComponent<MudButton>(31);
            builder.AddAttribute(32, "Class", "my-8");
            builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAll));
            builder.AddAttribute(34, "Variant", Variant.Text);
            builder.AddAttribute(35, "EndIcon", Icons.Material.Filled.ExpandMore);
            builder.AddAttribute(36, "Color", Color.Primary);
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(text => text.AddContent(38, $"Show all {itemCount} games")));
            builder.CloseComponent();
        }
    }

    private void BuildColumn(RenderTreeBuilder builder, int columnIndex)
    {
        builder.OpenComponent<MudGrid>(9);
        builder.AddAttribute(10, "Spacing", 2);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(column =>
        {
            // Deals games round-robin across columns after applying the limit. Example: games 0,
            // 3, 6 go to column 0, and games 1, 4, 7 go to column 1, so reading order runs across
            // the columns.
            foreach (var game in games.Take(currentLimit).Where((_, index) => index % 3 == columnIndex))
            {
                column.OpenComponent<MudItem>(12);
                column.AddAttribute(13, "style", "min-width: 100%");
                column.AddAttribute(14, "Class", "cursor-pointer");
                column.AddAttribute(15, "ChildContent", (RenderFragment)(card => BuildCard(card, game)));
                column.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void BuildCard(RenderTreeBuilder builder, IGameEntity game)
    {
        // Settings are read on every render, so a changed config shows on the next re-render.
        // Unset flags default to false here.
        var config = configProvider.Config;
        builder.OpenComponent<GameCard<IGameEntity>>(16);
        builder.AddAttribute(17, "Item", game);
        builder.AddAttribute(18, "Game", game.Meta);
        builder.AddAttribute(19, "OnClick", EventCallback.Factory.Create<IGameEntity>(this, GameClicked));
        builder.AddAttribute(20, "Players", config.ShowPlayers.GetValueOrDefault());
        builder.AddAttribute(21, "PlayersRecommended", config.ShowPlayersRecommended.GetValueOrDefault());
        builder.AddAttribute(22, "Playtime", config.ShowPlaytime.GetValueOrDefault());
        builder.AddAttribute(23, "Complexity", config.ShowComplexity.GetValueOrDefault());
        builder.AddAttribute(24, "Actions", actions);
        // The location is taken from the game's Comment field.
        builder.AddAttribute(26, "Location", ShowLocation ? game.Game.Comment : null);
        builder.AddAttribute(27, "Languages", ShowLanguages ? GameExtensions.Emoji(game.Game.Language).Value : null);
        builder.CloseComponent();
    }
}
