/*
 * Renders the given games as a virtualized, sortable MudTable, assembled by hand through
 * RenderTreeBuilder rather than markup. BuildRenderTree sets up the table and hands it two
 * fragments: BuildHeader for the column headings and BuildRow for each game. Both read the same
 * display flags from the injected config provider, so a heading and its cells appear or vanish
 * together. Row clicks and delete clicks are not handled here; each is passed on to the parent
 * through its EventCallback.
 */
using Pelratia.Client.Fragments;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Settings;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared;
using Pelratia.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Components.GameList;

[Authorize]
public class GameListComponent : ComponentBase
{
    [Inject] private IConfigProvider<CollectionListConfig> configProvider { get; set; } = null!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;
    [Inject] private INotificationService notification { get; set; } = null!;
    /// <summary>
    /// Defaults to an empty sequence, so the table has something to bind before the parent supplies
    /// games.
    /// </summary>
    [Parameter] public IEnumerable<IGameEntity> Games { get; set; } = Enumerable.Empty<IGameEntity>();
    /// <summary>
    /// Passed straight to the table's Loading attribute.
    /// </summary>
    [Parameter] public bool ShowLoading { get; set; }
    [Parameter] public EventCallback<IGameEntity> GameClicked { get; set; }
    [Parameter] public EventCallback<IGameEntity> DeleteClicked { get; set; }

    // The stored display options may still be loading; the view renders again once they are.
    protected override Task OnInitializedAsync() => configProvider.AwaitConfig();

    private void OnRowClicked(TableRowClickEventArgs<IGameEntity> row)
    {
        // EventCallback invokes the parent's handler and then re-renders the parent; the clicked
        // game comes from the row arguments.
        GameClicked.InvokeAsync(row.Item);
    }

    private void OnDeleteClick(IGameEntity game)
    {
        DeleteClicked.InvokeAsync(game);
    }

    /// <summary>
    /// Sequence numbers are constant literals, so Blazor's diff can match frames between renders.
    /// Header frames use 14 to 59 and row frames start at 61, which keeps the two ranges from
    /// overlapping. Any new attribute or column needs an unused constant, never a computed value.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTable<IGameEntity>>(0);
        builder.AddAttribute(1, "Items", Games);
        builder.AddAttribute(2, "Breakpoint", Breakpoint.None);
        builder.AddAttribute(3, "SortLabel", "Sort By");
        builder.AddAttribute(4, "FixedHeader", true);
        builder.AddAttribute(5, "Loading", ShowLoading);
        builder.AddAttribute(6, "RowStyle", "cursor: pointer;");
        // Virtualization needs a fixed height to measure scrolling, which the Height attribute
        // below supplies.
        builder.AddAttribute(7, "Virtualize", true);
        builder.AddAttribute(8, "Height", "75vh;");
        builder.AddAttribute(9, "Dense", true);
        builder.AddAttribute(10, "Hover", true);
        builder.AddAttribute(11, "Elevation", 0);
        builder.AddAttribute(12, "OnRowClick", EventCallback.Factory.Create<TableRowClickEventArgs<IGameEntity>>(this, OnRowClicked));
        builder.AddAttribute(13, "HeaderContent", (RenderFragment)BuildHeader);
        // RowTemplate is a generic fragment: the table calls it with each game and gets back a
        // fragment that fills that row's cells through BuildRow.
        builder.AddAttribute(60, "RowTemplate", (RenderFragment<IGameEntity>)(game => row => BuildRow(row, game)));
        builder.CloseComponent();
    }

    private void BuildHeader(RenderTreeBuilder header)
    {
        // The title heading is always shown. It is the only column given an initial direction, so
        // the table starts sorted by title, ascending.
        header.OpenComponent<MudTh>(14);
        header.AddAttribute(15, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudTableSortLabel<IGameEntity>>(16);
            cell.AddAttribute(17, "InitialDirection", SortDirection.Ascending);
            // Sorting uses OrderingTitle, while each row shows Meta.Title, so the sort order can
            // differ from plain alphabetical order of the visible text.
            cell.AddAttribute(18, "SortBy", (Func<IGameEntity, object>)(x => x.Meta.OrderingTitle));
            cell.AddAttribute(19, "ChildContent", (RenderFragment)(label => label.AddContent(20, "Title")));
            cell.CloseComponent();
        }));
        header.CloseComponent();

        // A flag left null falls back to true here, so Players is shown unless it is explicitly
        // turned off. Playtime, Complexity and Comment work the same way.
        if (configProvider.Config.ShowPlayers.GetValueOrDefault(true))
        {
            header.OpenComponent<MudTh>(21);
            header.AddAttribute(22, "ChildContent", SortableHeader(x => x.Meta.Players.Minimum, "Players"));
            header.CloseComponent();
        }

        // This call has no default argument, so a null flag becomes false. Recommended players
        // stays hidden unless it is explicitly turned on.
        if (configProvider.Config.ShowPlayersRecommended.GetValueOrDefault())
        {
            header.OpenComponent<MudTh>(29);
            header.AddAttribute(30, "ChildContent", SortableHeader(x => x.Meta.PlayersRecommended.Minimum, "Rec. Players"));
            header.CloseComponent();
        }

        if (configProvider.Config.ShowPlaytime.GetValueOrDefault(true))
        {
            header.OpenComponent<MudTh>(37);
            header.AddAttribute(38, "ChildContent", SortableHeader(x => x.Meta.Playtime.Minimum, "Playtime"));
            header.CloseComponent();
        }

        if (configProvider.Config.ShowComplexity.GetValueOrDefault(true))
        {
            header.OpenComponent<MudTh>(45);
            header.AddAttribute(46, "ChildContent", SortableHeader(x => x.Meta.Complexity, "Complexity"));
            header.CloseComponent();
        }

        // Comment gets a plain text heading with no sort label, so this column cannot be sorted.
        if (configProvider.Config.ShowComment.GetValueOrDefault(true))
        {
            header.OpenComponent<MudTh>(53);
            header.AddAttribute(54, "ChildContent", (RenderFragment)(cell => cell.AddContent(55, "Comment")));
            header.CloseComponent();
        }

        // This heading always appears and matches the delete cell that BuildRow always adds. It
        // keeps the two rows of cells the same length whatever the flags say.
        header.OpenComponent<MudTh>(56);
        header.AddAttribute(57, "Style", "width: 20px");
        header.AddAttribute(58, "ChildContent", (RenderFragment)(cell => cell.AddContent(59, "Action")));
        header.CloseComponent();
    }

    /// <summary>
    /// Static helper that builds a sortable heading for a column. Its sequence numbers start again
    /// at 0, since they only need to be unique within this fragment. Each sort key is boxed to
    /// object. For Players and Recommended players, the sort uses the range minimum, so a game for
    /// 2 to 6 players sorts as 2.
    /// </summary>
    private static RenderFragment SortableHeader(Func<IGameEntity, object> sortBy, string label) => cell =>
    {
        cell.OpenElement(0, "div");
        cell.AddAttribute(1, "class", "d-flex flex-row align-center");
        cell.OpenComponent<MudTableSortLabel<IGameEntity>>(2);
        cell.AddAttribute(3, "SortBy", sortBy);
        cell.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, label)));
        cell.CloseComponent();
        cell.CloseElement();
    };

    /// <summary>
    /// Each flag check must match the one in BuildHeader exactly. If a check is added to or removed
    /// from only one of the two methods, cells will sit under the wrong headings.
    /// </summary>
    private void BuildRow(RenderTreeBuilder row, IGameEntity game)
    {
        row.OpenComponent<MudTd>(61);
        row.AddAttribute(62, "DataLabel", "Title");
        // The title cell is always rendered, matching the title heading that is always shown.
        row.AddAttribute(63, "ChildContent", (RenderFragment)(cell => cell.AddContent(64, game.Meta.Title)));
        row.CloseComponent();

        // Like the header, this uses a default of true, so it agrees with the heading decision for
        // the same config.
        if (configProvider.Config.ShowPlayers.GetValueOrDefault(true))
        {
            row.OpenComponent<MudTd>(65);
            row.AddAttribute(66, "DataLabel", "Players");
            row.AddAttribute(67, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<PlayerFragment>(68);
                cell.AddAttribute(69, "Players", game.Meta.Players);
                cell.AddAttribute(70, "HideIcon", true);
                cell.AddAttribute(71, "Size", Size.Small);
                cell.CloseComponent();
            }));
            row.CloseComponent();
        }

        // Uses the same false default as the heading for recommended players, so that heading and
        // this cell are either both present or both absent.
        if (configProvider.Config.ShowPlayersRecommended.GetValueOrDefault())
        {
            row.OpenComponent<MudTd>(72);
            row.AddAttribute(73, "DataLabel", "Players");
            row.AddAttribute(74, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<PlayerRecommendedFragment>(75);
                cell.AddAttribute(76, "Recommended", game.Meta.PlayersRecommended);
                cell.AddAttribute(77, "HideIcon", true);
                cell.AddAttribute(78, "Size", Size.Small);
                cell.CloseComponent();
            }));
            row.CloseComponent();
        }

        if (configProvider.Config.ShowPlaytime.GetValueOrDefault(true))
        {
            row.OpenComponent<MudTd>(79);
            row.AddAttribute(80, "DataLabel", "Playtime");
            row.AddAttribute(81, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<PlaytimeFragment>(82);
                cell.AddAttribute(83, "Playtime", game.Meta.Playtime);
                cell.AddAttribute(84, "HideIcon", true);
                cell.AddAttribute(85, "Size", Size.Small);
                cell.CloseComponent();
            }));
            row.CloseComponent();
        }

        if (configProvider.Config.ShowComplexity.GetValueOrDefault(true))
        {
            row.OpenComponent<MudTd>(86);
            row.AddAttribute(87, "DataLabel", "Complexity");
            row.AddAttribute(88, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<ComplexityFragment>(89);
                cell.AddAttribute(90, "Complexity", game.Meta.Complexity);
                cell.AddAttribute(91, "HideIcon", true);
                cell.AddAttribute(92, "Size", Size.Small);
                cell.CloseComponent();
            }));
            row.CloseComponent();
        }

        if (configProvider.Config.ShowComment.GetValueOrDefault(true))
        {
            row.OpenComponent<MudTd>(93);
            row.AddAttribute(94, "DataLabel", "Comment");
            row.AddAttribute(95, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudText>(96);
                cell.AddAttribute(97, "Typo", Typo.body2);
                // Shows the game record's Comment field. The other cells read the Meta fields
                // instead.
                cell.AddAttribute(98, "ChildContent", (RenderFragment)(text => text.AddContent(99, game.Game.Comment)));
                cell.CloseComponent();
            }));
            row.CloseComponent();
        }

        // This cell sets no DataLabel. It holds only the delete button.
        row.OpenComponent<MudTd>(100);
        row.AddAttribute(101, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudIconButton>(102);
            cell.AddAttribute(103, "Icon", Icons.Material.Filled.Delete);
            cell.AddAttribute(104, "Color", Color.Error);
            cell.AddAttribute(105, "Size", Size.Small);
            // The lambda captures this row's game, so each button reports its own game to
            // OnDeleteClick, which passes it on to DeleteClicked.
            cell.AddAttribute(106, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDeleteClick(game)));
            cell.AddAttribute(107, "Class", "justify-self-end");
            cell.CloseComponent();
        }));
        row.CloseComponent();
    }
}
