/*
 * Renders a MudBlazor table of game search results by writing the render tree directly in C#
 * instead of markup. BuildRenderTree gives MudTable the items plus three fragments: the header,
 * the per-item row and the no-results text. OnParametersSet derives a flag from the request, and
 * both the header and the rows read it to pick the Players or Rec. Players column, so the header
 * cells and row cells stay aligned. As the header renders it captures three sort labels by
 * reference, and the sort-key functions read their current direction to choose the order of a
 * tuple. Clicking a row opens a game-details dialog.
 */
using Pelratia.Client.Dialogs;
using Pelratia.Client.Fragments;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Pelratia.Client.Components.GameTable;
[Authorize]
public class GameTable : ComponentBase
{
    /// <summary>
    /// Set by the reference capture in RenderHeaderCell once the header has rendered. They are null
    /// before that, so the sort functions use ?. and fall back to ascending key order.
    /// </summary>
    private MudTableSortLabel<ISearchResultItem> playerSortLabel;
    private MudTableSortLabel<ISearchResultItem> recPlayerSortLabel;
    private MudTableSortLabel<ISearchResultItem> playtimeSortLabel;

    /// <summary>
    /// Recomputed on every parameter set. Both RenderHeader and RenderRow branch on it, so one flag
    /// keeps the header and row cells in the same columns.
    /// </summary>
    private bool isSearchByRecommendedPlayers;

    [Inject] private CommonDialogService dialogService { get; set; }

    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = default!;

    [Inject] private INotificationService? notification { get; set; } = default!;

    /// <summary>
    /// May be null. BuildRenderTree then shows an empty table, and OnParametersSet treats it as a
    /// non-recommended search.
    /// </summary>
    [Parameter]
    public SearchResult SearchResult { get; set; }

    /// <summary>
    /// Controls the Collections header and the Owners cell together, so the header and rows keep
    /// the same column count.
    /// </summary>
    [Parameter]
    public bool IsOwnersEnabled { get; set; } = true;

    [Parameter]
    public bool ShowLoading { get; set; }

    [Parameter]
    public string Height { get; set; } = "500px";

    protected override void OnParametersSet()
    {
        // Comparing with true turns a null SearchResult, a null Request or false into false, so
        // Players is the default column.
        isSearchByRecommendedPlayers = SearchResult?.Request?
            .IsRecommendedPlayers == true;
        base.OnParametersSet();
    }

    /// <summary>
    /// Returns a tuple so that ties on the first element are broken by the second. Ascending keys
    /// are (min, max): 2–4, 2–5 and 3–4 give (2,4), (2,5), (3,4) in that order. Descending keys are
    /// (max, min): 1–5 and 3–5 give (5,1) and (5,3), so 3–5 comes first.
    /// </summary>
    private object SortPlayers(ISearchResultItem item)
    {
        if (playerSortLabel?.SortDirection is SortDirection.Descending)
        {
            return (item.Game.Players.Maximum, item.Game.Players.Minimum);
        }
        else
        {
            return (item.Game.Players.Minimum, item.Game.Players.Maximum);
        }
    }

    /// <summary>
    /// Same scheme as SortPlayers, but over PlayersRecommended. Its label is captured only while
    /// the Rec. Players column is shown.
    /// </summary>
    private object SortRecPlayers(ISearchResultItem item)
    {
        if (recPlayerSortLabel?.SortDirection is SortDirection.Descending)
        {
            return (item.Game.PlayersRecommended.Maximum, item.Game.PlayersRecommended.Minimum);
        }
        else
        {
            return (item.Game.PlayersRecommended.Minimum, item.Game.PlayersRecommended.Maximum);
        }
    }

    /// <summary>
    /// Sort by playtime. Descending sorts compare the maximum playtime first, otherwise the minimum.
    /// </summary>
    private object SortPlaytime(ISearchResultItem item)
    {
        if (playtimeSortLabel?.SortDirection is SortDirection.Descending)
        {
            return (item.Game.Playtime.Maximum, item.Game.Playtime.Minimum);
        }
        else
        {
            return (item.Game.Playtime.Minimum, item.Game.Playtime.Maximum);
        }
    }

    /// <summary>
    /// Sorts by complexity, or by raw complexity if they are equal.
    /// </summary>
    private object SortComplexity(ISearchResultItem item)
    {
        return (item.Game.Complexity, item.Game.RawComplexity);
    }

    /// <summary>
    /// The handler receives the clicked row's item and passes it to the dialog service.
    /// </summary>
    private async Task OnRowClicked(TableRowClickEventArgs<ISearchResultItem> row)
    {
        await dialogService.ShowGameDetails(row.Item);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals so the diff can match frames between renders. They
        // must stay unique within each builder or fragment, and each nested fragment starts its
        // own numbering at 0.
        builder.OpenComponent<MudTable<ISearchResultItem>>(0);
        // A null result or null Items becomes an empty sequence, so the table shows
        // NoRecordsContent instead of failing.
        builder.AddAttribute(1, "Items", SearchResult?.Items ?? Enumerable.Empty<ISearchResultItem>());
        builder.AddAttribute(2, "Style", "width:100%");
        // Breakpoint.None stops MudTable from switching to its stacked small-screen layout. Narrow
        // widths are instead handled per cell with MudHidden.
        builder.AddAttribute(3, "Breakpoint", Breakpoint.None);
        builder.AddAttribute(4, "Loading", ShowLoading);
        builder.AddAttribute(5, "Virtualize", true);
        builder.AddAttribute(6, "Hover", true);
        builder.AddAttribute(7, "Height", Height);
        builder.AddAttribute(8, "Elevation", 0);
        builder.AddAttribute(9, "FixedHeader", true);
        // Creating the callback with this as receiver makes Blazor re-render this component after
        // OnRowClicked completes.
        builder.AddAttribute(10, "OnRowClick", EventCallback.Factory.Create<TableRowClickEventArgs<ISearchResultItem>>(this, OnRowClicked));
        builder.AddAttribute(11, "RowStyle", "cursor: pointer;");
        builder.AddAttribute(12, "HeaderContent", (RenderFragment)RenderHeader);
        // RowTemplate maps each item to a fragment. The lambda captures the item and defers to
        // RenderRow, which writes the cells.
        builder.AddAttribute(13, "RowTemplate", (RenderFragment<ISearchResultItem>)(item => row => RenderRow(row, item)));
        builder.AddAttribute(14, "NoRecordsContent", (RenderFragment)RenderNoRecords);
        builder.CloseComponent();
    }

    /// <summary>
    /// The header cell order here must match the row cell order in RenderRow: image, title, players
    /// or rec. players, playtime, complexity, then owners. The image header has no sort label.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(cell => cell.AddContent(2, "Image")));
        builder.CloseComponent();

        // The title column sorts on Title, while the rows display PrimaryTitle. No label is
        // captured because this key does not depend on the direction.
        RenderHeaderCell(builder, 10, "min-width: 100px; width: 100%;", x => x.Game.Title, "Title", null);

        if (isSearchByRecommendedPlayers)
        {
            // The two branches use the distinct sequence blocks 20 and 30, so switching columns
            // produces different frames rather than reusing one.
            RenderHeaderCell(builder, 20, "min-width: 100px;", SortRecPlayers, "Rec. Players", label => recPlayerSortLabel = label);
        }
        else
        {
            RenderHeaderCell(builder, 30, "min-width: 100px;", SortPlayers, "Players", label => playerSortLabel = label);
        }

        RenderHeaderCell(builder, 40, "min-width: 140px;", SortPlaytime, "Playtime", label => playtimeSortLabel = label);

        // Hidden on extra-small screens, matching the complexity cell in RenderRow. The nested
        // fragment restarts its sequence at 0.
        builder.OpenComponent<MudHidden>(50);
        builder.AddAttribute(51, "Breakpoint", Breakpoint.Xs);
        builder.AddAttribute(52, "ChildContent", (RenderFragment)(hidden => RenderHeaderCell(hidden, 0, "min-width: 100px;", SortComplexity, "Complexity", null)));
        builder.CloseComponent();

        if (IsOwnersEnabled)
        {
            // Sorts by the number of owners. The header text says Collections, while the row
            // cell's DataLabel says Owners.
            RenderHeaderCell(builder, 60, "width: 200px;", x => x.Owners.Count(), "Collections", null);
        }
    }

    /// <summary>
    /// Uses sequence, sequence+1 and sequence+2 from the caller's numbering, so callers space their
    /// blocks 10 apart. Callers pass null for capture when the sort key ignores the direction.
    /// </summary>
    private static void RenderHeaderCell(RenderTreeBuilder builder, int sequence, string style, Func<ISearchResultItem, object> sortBy, string text, Action<MudTableSortLabel<ISearchResultItem>>? capture)
    {
        builder.OpenComponent<MudTh>(sequence);
        builder.AddAttribute(sequence + 1, "style", style);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudTableSortLabel<ISearchResultItem>>(0);
            cell.AddAttribute(1, "SortBy", sortBy);
            cell.AddAttribute(2, "ChildContent", (RenderFragment)(label => label.AddContent(3, text)));
            if (capture != null)
            {
                // Runs with the rendered component instance. The cast matches the component type
                // opened at the start of this fragment.
                cell.AddComponentReferenceCapture(4, component => capture((MudTableSortLabel<ISearchResultItem>)component));
            }
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Of the two image cells, the first is hidden from Sm up and the second is hidden on Xs, so
    /// each width shows one image: 120×60 on Xs and 200×100 from Sm up.
    /// </summary>
    private void RenderRow(RenderTreeBuilder builder, ISearchResultItem item)
    {
        builder.OpenComponent<MudHidden>(0);
        builder.AddAttribute(1, "Breakpoint", Breakpoint.SmAndUp);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(hidden =>
        {
            hidden.OpenElement(0, "td");
            RenderImage(hidden, 1, item, "width:120px; height: 60px; object-fit: cover; margin-bottom:-6px;");
            hidden.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudHidden>(3);
        builder.AddAttribute(4, "Breakpoint", Breakpoint.Xs);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(hidden =>
        {
            hidden.OpenElement(0, "td");
            RenderImage(hidden, 1, item, "width:200px; height:100px; object-fit: cover; margin-bottom:-6px;");
            hidden.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(10);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(cell =>
        {
            // Hidden from Md up, so Xs and Sm show only a body1 title. The block at sequence 3
            // shows an h6 title plus a subtitle from Md up.
            cell.OpenComponent<MudHidden>(0);
            cell.AddAttribute(1, "Breakpoint", Breakpoint.MdAndUp);
            cell.AddAttribute(2, "ChildContent", (RenderFragment)(hidden => RenderText(hidden, 0, Typo.body1, item.Game.PrimaryTitle)));
            cell.CloseComponent();

            cell.OpenComponent<MudHidden>(3);
            cell.AddAttribute(4, "Breakpoint", Breakpoint.SmAndDown);
            cell.AddAttribute(5, "ChildContent", (RenderFragment)(hidden =>
            {
                RenderText(hidden, 0, Typo.h6, item.Game.PrimaryTitle);
                // The subtitle line is added only when TrySubTitle reports one.
                if (item.Game.TrySubTitle(out var subtitle))
                {
                    // Sequence 3 leaves 0–2 for the first RenderText call, which uses three
                    // numbers.
                    RenderText(hidden, 3, Typo.subtitle2, subtitle);
                }
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        if (isSearchByRecommendedPlayers)
        {
            builder.OpenComponent<MudTd>(20);
            builder.AddAttribute(21, "DataLabel", "Rec. Players");
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<PlayerFragment>(0);
                cell.AddAttribute(1, "Players", item.Game.PlayersRecommended);
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudTd>(30);
            builder.AddAttribute(31, "DataLabel", "Players");
            builder.AddAttribute(32, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<PlayerFragment>(0);
                cell.AddAttribute(1, "Players", item.Game.Players);
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudTd>(40);
        builder.AddAttribute(41, "DataLabel", "Playtime");
        builder.AddAttribute(42, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<PlaytimeFragment>(0);
            cell.AddAttribute(1, "Playtime", item.Game.Playtime);
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudHidden>(50);
        builder.AddAttribute(51, "Breakpoint", Breakpoint.Xs);
        builder.AddAttribute(52, "ChildContent", (RenderFragment)(hidden =>
        {
            hidden.OpenComponent<MudTd>(0);
            hidden.AddAttribute(1, "DataLabel", "Complexity");
            hidden.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<ComplexityFragment>(0);
                cell.AddAttribute(1, "Complexity", item.Game.Complexity);
                cell.CloseComponent();
            }));
            hidden.CloseComponent();
        }));
        builder.CloseComponent();

        if (IsOwnersEnabled)
        {
            builder.OpenComponent<MudTd>(60);
            builder.AddAttribute(61, "DataLabel", "Owners");
            builder.AddAttribute(62, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudAvatarGroup>(0);
                // If there are more than three owners, the group limit drops to 2. For example, 5
                // owners gives a Max of 2, and exactly 3 owners gives a Max of 3, so all three
                // show.
                cell.AddAttribute(1, "Max", item.Owners.Count() > 3 ? 2 : 3);
                cell.AddAttribute(2, "MaxSize", Size.Large);
                cell.AddAttribute(3, "ChildContent", (RenderFragment)(group =>
                {
                    foreach (var owner in item.Owners)
                    {
                        // Repeating sequence 0 inside the loop is allowed. With no key set, the
                        // avatars are diffed by their position.
                        group.OpenComponent<MudAvatar>(0);
                        group.AddAttribute(1, "Title", owner.Name);
                        group.AddAttribute(2, "ChildContent", (RenderFragment)(avatar =>
                        {
                            // Without an image the avatar stays blank.
                            if (string.IsNullOrEmpty(owner.ImageSource)) return;
                            avatar.OpenComponent<MudImage>(0);
                            avatar.AddAttribute(1, "Src", owner.ImageSource);
                            avatar.CloseComponent();
                        }));
                        group.AddAttribute(3, "Size", Size.Large);
                        group.CloseComponent();
                    }
                }));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    private static void RenderImage(RenderTreeBuilder builder, int sequence, ISearchResultItem item, string style)
    {
        builder.OpenElement(sequence, "img");
        // When HeaderOrFallback is null, the ?. yields a null src instead of throwing.
        builder.AddAttribute(sequence + 1, "src", item.Game.Image.HeaderOrFallback?.Source);
        builder.AddAttribute(sequence + 2, "alt", item.Game.Title);
        builder.AddAttribute(sequence + 3, "style", style);
        builder.CloseElement();
    }

    /// <summary>
    /// Takes three sequence numbers starting at sequence, which is why the callers pass 0 and 3.
    /// </summary>
    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string? text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddAttribute(sequence + 1, "Typo", typo);
        // AddContent inserts the text as plain text, not markup.
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    }

    private static void RenderNoRecords(RenderTreeBuilder builder)
    {
        // One style string built from the MudBlazor palette color is shared by both lines of the
        // empty-state text.
        var style = $"color:{Colors.Gray.Lighten1};";

        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.h3);
        builder.AddAttribute(2, "Class", "pt-8");
        builder.AddAttribute(3, "Style", style);
        builder.AddAttribute(4, "Align", Align.Center);
        // AddMarkupContent inserts this fixed literal as raw markup, unlike the AddContent calls
        // elsewhere.
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "ಠ_ಠ")));
        builder.CloseComponent();

        // Sequence 10 keeps the second text's frames apart from those of the first block (0–5).
        builder.OpenComponent<MudText>(10);
        builder.AddAttribute(11, "Typo", Typo.h5);
        builder.AddAttribute(12, "Class", "pb-8");
        builder.AddAttribute(13, "Style", style);
        builder.AddAttribute(14, "Align", Align.Center);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(content => content.AddContent(0, "No results. Try less restrictive filtering.")));
        builder.CloseComponent();
    }
}
