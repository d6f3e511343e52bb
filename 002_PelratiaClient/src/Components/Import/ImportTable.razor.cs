/*
 * Renders a dense, square, flat MudTable of import differences with a title cell and a status chip
 * per row, paged at 50 rows. When Enabled is true the table offers hover, multi-selection and an
 * extra 40px column; when false it is read-only. MudTable reports selection changes to
 * OnSelectionChanged, which stores the set in selectedRows and forwards it through
 * SelectionChanged. SelectedRowStyleFunc then tints rows found in selectedRows, provided the
 * captured mudTable reference reports a selection. The table's height is derived from the number
 * of rows.
 */
using System.Security.Claims;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Import;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using MudBlazor.Utilities;

namespace Pelratia.Client.Components.Import;

[Authorize]
public class ImportTableComponent : ComponentBase
{
    /// <summary>
    /// Filled by the reference capture at the end of the render tree; while it is null, no row is
    /// tinted.
    /// </summary>
    private MudTable<ImportDiff>? mudTable;

    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = default!;
    [Inject] private INotificationService notification { get; set; } = default!;
    
    [Microsoft.AspNetCore.Components.EditorRequired, Parameter]
    public ICollection<ImportDiff> ItemRows { get; set; } = Array.Empty<ImportDiff>();
    
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public EventCallback<HashSet<ImportDiff>> SelectionChanged { get; set; }
    
    private void OnSelectionChanged(HashSet<ImportDiff> selected)
    {
        // Stored before forwarding so the next render passes this set back as SelectedItems and
        // the row tint matches it.
        selectedRows = selected;
        SelectionChanged.InvokeAsync(selectedRows);
    }

    /// <summary>
    /// Starts empty and is replaced by each set the table reports.
    /// </summary>
    private HashSet<ImportDiff> selectedRows = new();

    /// <summary>
    /// If there are less than 6 items, but not 0, don't list all rows to get alternating style
    /// </summary>
    public string Height
    {
        get
        {
            // Only 1 to 5 rows shrink the table; zero rows, six or more, or a null collection fall
            // through to a fixed 60vh height.
            if (ItemRows?.Any() == true && ItemRows.Count < 6)
            {
                // For example, 3 rows give 3 × 46 + 50 = 188px.
                return $"{ItemRows.Count * rowHeight + 50}px";
            }
            return "60vh";
        }
    }

    private string SelectedRowStyleFunc(ImportDiff gameRow, int rowNumber)
    {
        // A row is tinted only when the captured table has a SelectedItems set and the row is in
        // selectedRows.
        if (mudTable?.SelectedItems != null && selectedRows.Contains(gameRow))
        {
            // The palette follows the current dark-mode flag, so a theme switch changes the tint
            // when the table next renders.
            MudColor tableLinesColor = themeSwitcher.IsDarkMode
                                           ? Pelratia.Client.Shared.Themes.Current.PaletteDark.TableLines
                                           : Pelratia.Client.Shared.Themes.Current.PaletteLight.TableLines;

            // The colour's Value string goes into an inline background rule.
            return $"background: {tableLinesColor.Value};";
        }
        // Rows that are not selected get no inline style.
        return string.Empty;
    }

    /// <summary>
    /// Holds a single size: it sets RowsPerPage and is the pager's only option, and the pager's
    /// rows-per-page picker is hidden.
    /// </summary>
    private int[] pageSizes = { 50 };
    private int rowHeight = 46;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTable<ImportDiff>>(0);
        builder.AddAttribute(1, "Items", ItemRows);
        builder.AddAttribute(2, "Dense", true);
        builder.AddAttribute(3, "Square", true);
        builder.AddAttribute(4, "Elevation", 0);
        builder.AddAttribute(5, "Breakpoint", Breakpoint.None);
        builder.AddAttribute(6, "Hover", Enabled);
        // ReadOnly is the inverse of Enabled, so a disabled table only lists rows.
        builder.AddAttribute(7, "ReadOnly", !Enabled);
        builder.AddAttribute(8, "Height", Height);
        builder.AddAttribute(9, "FixedHeader", true);
        builder.AddAttribute(10, "Virtualize", false);
        builder.AddAttribute(11, "RowsPerPage", pageSizes[0]);
        builder.AddAttribute(12, "MultiSelection", Enabled);
        // Passing selectedRows back keeps the table's selection in line with this component's copy
        // across renders.
        builder.AddAttribute(13, "SelectedItems", selectedRows);
        builder.AddAttribute(14, "SelectedItemsChanged", EventCallback.Factory.Create<HashSet<ImportDiff>>(this, OnSelectionChanged));
        // MudTable calls this for each row to get that row's inline style.
        builder.AddAttribute(15, "RowStyleFunc", (Func<ImportDiff, int, string>)SelectedRowStyleFunc);
        builder.AddAttribute(16, "ColGroup", (RenderFragment)(colBuilder =>
        {
            // The extra 40px column lines up with the selection column MudTable adds in
            // multi-selection mode, which is on exactly when Enabled is true.
            if (Enabled)
            {
                colBuilder.AddMarkupContent(17, "<col style=\"width: 40px\">");
            }
            colBuilder.AddMarkupContent(18, "<col>\n        <col style=\"width: 120px\">");
        }));
        builder.AddAttribute(19, "HeaderContent", (RenderFragment)(headerBuilder =>
        {
            headerBuilder.OpenComponent<MudTh>(20);
            headerBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(thBuilder => thBuilder.AddContent(22, "Game Title")));
            headerBuilder.CloseComponent();
            headerBuilder.AddMarkupContent(23, "\n        ");

            headerBuilder.OpenComponent<MudTh>(24);
            headerBuilder.AddAttribute(25, "Style", "text-align: right");
            headerBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(thBuilder => thBuilder.AddContent(27, "Action")));
            headerBuilder.CloseComponent();
        }));
        builder.AddAttribute(28, "RowTemplate", (RenderFragment<ImportDiff>)(context => rowBuilder =>
        {
            rowBuilder.OpenComponent<MudTd>(29);
            rowBuilder.AddAttribute(30, "DataLabel", "Title");
            rowBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(tdBuilder => tdBuilder.AddContent(32, context.Title)));
            rowBuilder.CloseComponent();
            rowBuilder.AddMarkupContent(33, "\n        ");

            rowBuilder.OpenComponent<MudTd>(34);
            rowBuilder.AddAttribute(35, "DataLabel", "Status");
            rowBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(tdBuilder =>
            {
                // The chip follows the diff's case: Removed and Added each get their own chip, and
                // every other case shows In Collection.
                switch (context.DiffTypeCase)
                {
                    case ImportDiff.DiffTypeOneofCase.Removed:
                        tdBuilder.OpenComponent<MudChip<string>>(37);
                        tdBuilder.AddAttribute(38, "Icon", Icons.Material.Filled.Close);
                        tdBuilder.AddAttribute(39, "Size", Size.Small);
                        tdBuilder.AddAttribute(40, "Color", Color.Error);
                        tdBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(chipBuilder => chipBuilder.AddContent(42, "Removed")));
                        tdBuilder.CloseComponent();
                        break;
                    case ImportDiff.DiffTypeOneofCase.Added:
                        tdBuilder.OpenComponent<MudChip<string>>(43);
                        tdBuilder.AddAttribute(44, "Icon", Icons.Material.Filled.Add);
                        tdBuilder.AddAttribute(45, "Size", Size.Small);
                        tdBuilder.AddAttribute(46, "Color", Color.Success);
                        tdBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(chipBuilder => chipBuilder.AddContent(48, "Added")));
                        tdBuilder.CloseComponent();
                        break;
                    default:
                        tdBuilder.OpenComponent<MudChip<string>>(49);
                        tdBuilder.AddAttribute(50, "Icon", Icons.Material.Filled.Check);
                        tdBuilder.AddAttribute(51, "Size", Size.Small);
                        tdBuilder.AddAttribute(52, "Color", Color.Default);
                        tdBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(chipBuilder => chipBuilder.AddContent(54, "In Collection")));
                        tdBuilder.CloseComponent();
                        break;
                }
            }));
            rowBuilder.CloseComponent();
        }));
        builder.AddAttribute(55, "PagerContent", (RenderFragment)(pagerBuilder =>
        {
            pagerBuilder.OpenComponent<MudTablePager>(56);
            // Supplying the same one-element array keeps the pager consistent with RowsPerPage.
            pagerBuilder.AddAttribute(57, "PageSizeOptions", pageSizes);
            pagerBuilder.AddAttribute(58, "HideRowsPerPage", true);
            pagerBuilder.AddAttribute(59, "HorizontalAlignment", HorizontalAlignment.Center);
            pagerBuilder.CloseComponent();
        }));
        // Keeps the rendered MudTable instance in mudTable for the SelectedItems check in
        // SelectedRowStyleFunc.
        builder.AddComponentReferenceCapture(60, table => mudTable = (MudTable<ImportDiff>)table);
        builder.CloseComponent();
    }
}
