/*
 * Shows one collapsible group of import differences that share a single diff kind, or nothing when
 * none match. It filters ImportDiffs by DiffType and puts an icon, the title and the match count
 * in the panel header. The filtered list goes to ImportTableComponent in the panel body. When the
 * table's selection changes, the selected set is wrapped with this group's DiffType in an
 * ImportGroupSelection and raised through SelectionChanged, so a parent can tell which group the
 * selection came from.
 */
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Import;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Pelratia.Client.Components.Import;

[Authorize]
public class ImportResultCategoryComponent : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = default!;
    [Inject] private INotificationService notification { get; set; } = default!;

    [Microsoft.AspNetCore.Components.EditorRequired, Parameter]
    public IEnumerable<ImportDiff> ImportDiffs { get; set; } = Enumerable.Empty<ImportDiff>();
    
    [Microsoft.AspNetCore.Components.EditorRequired, Parameter]
    public ImportDiff.DiffTypeOneofCase DiffType { get; set; }
    
    [Parameter] public string Title { get; set; } = "Difference";
    
    /// <summary>
    /// Icon is handed straight to MudIcon, so it holds raw SVG element markup rather than a name.
    /// </summary>
    [Parameter] public string Icon { get; set; } ="""
        <path d="M0 0h24v24H0z" fill="none"/><path d="M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15l-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z"/>
        """;
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public Color Color { get; set; }
    
    /// <summary>
    /// Read on every render and passed as the panel's Expanded value.
    /// </summary>
    [Parameter] public bool IsInitiallyExpanded { get; set; } = false;
    
    [Parameter] public EventCallback<ImportGroupSelection> SelectionChanged { get; set; }

    /// <summary>
    /// Receives the table's current selected set and forwards that same set instance, paired with
    /// this group's kind.
    /// </summary>
    private void OnSelectionChanged(HashSet<ImportDiff> selected)
    {
        var groupSelection = new ImportGroupSelection
        {
            Selected = selected,
            DiffType = DiffType
        };
        // The task from InvokeAsync is not awaited, so this method does not wait for the parent's
        // handler to finish.
        SelectionChanged.InvokeAsync(groupSelection);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Filtering runs on each render into one list, so the header count and the table rows come
        // from the same snapshot; for example, five diffs of which two are Added give an Added
        // panel showing 2 and two rows.
        var matchingDiffs = ImportDiffs.Where(d => d.DiffTypeCase == DiffType).ToList();
        // With no matching diffs nothing at all is emitted, so an empty kind leaves no panel on
        // the page.
        if (!matchingDiffs.Any())
        {
            return;
        }

        builder.OpenComponent<MudExpansionPanel>(0);
        builder.AddAttribute(1, "Expanded", IsInitiallyExpanded);
        builder.AddAttribute(2, "Gutters", false);
        builder.AddAttribute(3, "TitleContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenElement(4, "div");
            titleBuilder.AddAttribute(5, "class", "d-flex flex-row align-center ml-n2");

            titleBuilder.OpenComponent<MudIcon>(6);
            titleBuilder.AddAttribute(7, "Icon", Icon);
            titleBuilder.AddAttribute(8, "Size", Size.Medium);
            titleBuilder.AddAttribute(9, "Color", Color);
            titleBuilder.CloseComponent();
            titleBuilder.AddMarkupContent(10, "\n                ");

            titleBuilder.OpenComponent<MudText>(11);
            titleBuilder.AddAttribute(12, "Typo", Typo.h6);
            titleBuilder.AddAttribute(13, "Class", "ml-3");
            titleBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(15, Title)));
            titleBuilder.CloseComponent();
            titleBuilder.AddMarkupContent(16, "\n                ");

            titleBuilder.OpenComponent<MudText>(17);
            titleBuilder.AddAttribute(18, "Typo", Typo.h6);
            titleBuilder.AddAttribute(19, "Class", "mr-3");
            titleBuilder.AddAttribute(20, "Color", Color);
            titleBuilder.AddAttribute(21, "Style", "margin-left: auto;");
            // The count is the filtered count, not the size of ImportDiffs.
            titleBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(23, matchingDiffs.Count)));
            titleBuilder.CloseComponent();

            titleBuilder.CloseElement();
        }));
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenElement(25, "div");
            contentBuilder.AddAttribute(26, "class", "pl-2");

            contentBuilder.OpenComponent<ImportTableComponent>(27);
            // The table's ItemRows parameter is an ICollection and takes the list as it stands.
            contentBuilder.AddAttribute(28, "ItemRows", matchingDiffs);
            // Creating the callback with this component as receiver means this component also
            // re-renders after the table raises it.
            contentBuilder.AddAttribute(29, "SelectionChanged", EventCallback.Factory.Create<HashSet<ImportDiff>>(this, OnSelectionChanged));
            // Enabled flows on to the table, where it switches hover, multi-selection and the
            // extra narrow column.
            contentBuilder.AddAttribute(30, "Enabled", Enabled);
            contentBuilder.CloseComponent();

            contentBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }
}
