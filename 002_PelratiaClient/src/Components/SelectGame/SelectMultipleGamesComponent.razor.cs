/*
 * Shows a list of games in a multi-select MudBlazor table with a title search box, and hands the
 * chosen set to the parent through GamesSelected. Data flows from the Games parameter through
 * FilterGames, using the current search text, into filteredGames, which the table displays. Typed
 * text is stored in searchString on every change, but filtering runs only when the 250 ms debounce
 * fires, when Games is assigned, or when the clear button is pressed. The selection lives in
 * selectedGames. The table replaces that set on each change, and the row highlight, the select
 * button and the clear button all read it.
 */
using Pelratia.Client.Fragments;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Shared.Brand;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Components.SelectGame;

[Authorize]
public class SelectMultipleGamesComponent : ComponentBase
{
    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private Services.INotificationService notification { get; set; } = null!;

    /// <summary>
    /// Feeds the table's loading indicator and disables the search field while true.
    /// </summary>
    private bool loading;

    /// <summary>
    /// Holds the live text of the search box, which can run ahead of the last filter by up to the
    /// debounce interval.
    /// </summary>
    private string searchString = "";

    /// <summary>
    /// Has a single entry, so with HideRowsPerPage set on the pager the page size is fixed at 20
    /// rows.
    /// </summary>
    private int[] pageSizes = new[] { 20 };

    /// <summary>
    /// Starts empty so that filtering before the parent supplies games yields an empty table rather
    /// than failing on null.
    /// </summary>
    private IEnumerable<IGameEntity> _games = Enumerable.Empty<IGameEntity>();

    [Parameter]
    public IEnumerable<IGameEntity> Games
    {
        get => _games;
        set
        {
            _games = value;
            // Assigning Games re-runs the filter with the text still in the box, so the table
            // and the box agree; StateHasChanged is called from inside a parameter setter here.
            OnSearchChanged(searchString);
        }
    }

    /// <summary>
    /// Receives selectedGames itself when the select button is clicked, not a copy made here.
    /// </summary>
    [Parameter]
    public EventCallback<IEnumerable<IGameEntity>> GamesSelected { get; set; }

    /// <summary>
    /// Holds a materialised list, so it changes only when OnSearchChanged recomputes it, not when
    /// the source sequence is enumerated again.
    /// </summary>
    private IEnumerable<IGameEntity> filteredGames = Enumerable.Empty<IGameEntity>();

    /// <summary>
    /// Filters by the text passed in and never writes searchString, so the debounce callback, the
    /// Games setter and OnClearClick each supply the text they want applied.
    /// </summary>
    private void OnSearchChanged(string searchStr)
    {
        filteredGames = FilterGames(Games, searchStr);
        StateHasChanged();
    }

    /// <summary>
    /// Membership uses the equality of the IGameEntity implementation. The table's
    /// SelectedItemsChanged callback replaces this set as a whole.
    /// </summary>
    private HashSet<IGameEntity> selectedGames = new();
    /// <summary>
    /// Assigned by the reference capture when the table renders, so it stays null during the first
    /// render.
    /// </summary>
    private MudTable<IGameEntity> mudTable = null!;

    /// <summary>
    /// Assigns a new set rather than clearing the old one, so a set already handed to GamesSelected
    /// is not emptied under its receiver. Passing "" matches every title and restores the full
    /// list.
    /// </summary>
    private void OnClearClick()
    {
        selectedGames = new();
        searchString = "";
        OnSearchChanged("");
    }

    private void OnSelectClick()
    {
        GamesSelected.InvokeAsync(selectedGames);
    }

    /// <summary>
    /// Lower-cases both the title and the query for a case-insensitive substring match. For
    /// example, "cat" matches "Catan", and an empty query keeps every game because Contains("") is
    /// true. Meta and Title are dereferenced unchecked, so every game must have both.
    /// </summary>
    private List<IGameEntity> FilterGames(IEnumerable<IGameEntity> games, string searchStr)
    {
        string searchLower = searchStr.ToLower();
        return games
            .Where(
                g => g.Meta.Title.ToLower().Contains(searchLower)
            )
            .ToList();
    }

    /// <summary>
    /// Gives a selected row an inline background in the theme's TableLines colour, picking the dark
    /// or light palette from the theme switcher. Other rows get an empty style. No row is
    /// highlighted until mudTable has been captured.
    /// </summary>
    private string SelectedRowStyleFunc(IGameEntity gameRow, int rowNumber)
    {
        if (mudTable?.SelectedItems != null && selectedGames.Contains(gameRow))
        {
            var selectedColor = themeSwitcher.IsDarkMode ? Shared.Themes.Current.PaletteDark.TableLines : Shared.Themes.Current.PaletteLight.TableLines;
            return "background: " + selectedColor.Value + ";";
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds by hand a grid of three full-width items: the search bar, the table and the select
    /// button. Each sequence number is a fixed constant per call site, so the renderer can match
    /// frames between renders. Gaps in the numbering are harmless as long as the numbers do not
    /// repeat within a fragment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Justify", Justify.SpaceBetween);
        builder.AddAttribute(2, "Spacing", 1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(4);
            grid.AddAttribute(5, "xs", 12);
            // Hands the search bar to MudItem as its child content, so its frames are built with
            // the sequence numbers inside BuildSearchBar.
            grid.AddAttribute(6, "ChildContent", (RenderFragment)BuildSearchBar);
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(30);
            grid.AddAttribute(31, "xs", 12);
            grid.AddAttribute(32, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTable<IGameEntity>>(33);
                item.AddAttribute(34, "Items", filteredGames);
                item.AddAttribute(35, "Loading", loading);
                item.AddAttribute(36, "Breakpoint", Breakpoint.None);
                item.AddAttribute(37, "SortLabel", "Sort By");
                item.AddAttribute(38, "Height", "60vh");
                item.AddAttribute(39, "Hover", true);
                item.AddAttribute(40, "Elevation", 0);
                item.AddAttribute(41, "FixedHeader", true);
                item.AddAttribute(42, "HorizontalScrollbar", false);
                item.AddAttribute(43, "MultiSelection", true);
                // Reads the first and only page size, giving 20 rows per page.
                item.AddAttribute(44, "RowsPerPage", pageSizes[0]);
                item.AddAttribute(45, "RowStyleFunc", new Func<IGameEntity, int, string>(SelectedRowStyleFunc));
                item.AddAttribute(46, "SelectedItems", selectedGames);
                // Created with this component as receiver, so each selection change re-renders
                // this component and updates the button count and the disabled states.
                item.AddAttribute(47, "SelectedItemsChanged", EventCallback.Factory.Create<HashSet<IGameEntity>>(this, value => { selectedGames = value; }));
                item.AddAttribute(48, "ColGroup", (RenderFragment)(cols =>
                {
                    // Declares five columns to match the header and rows: 40px for the selection
                    // checkbox that MultiSelection adds, 90px for the image, the title, and then
                    // players and playtime. The last two are wrapped in MudHidden so they
                    // disappear on extra-small screens along with their cells.
                    cols.AddMarkupContent(49, "<col style=\"width: 40px;\">\n<col style=\"width: 90px;\">\n<col>");
                    cols.OpenComponent<MudHidden>(50);
                    cols.AddAttribute(51, "Breakpoint", Breakpoint.Xs);
                    cols.AddAttribute(52, "ChildContent", (RenderFragment)(hidden => hidden.AddMarkupContent(53, "<col>")));
                    cols.CloseComponent();
                    cols.OpenComponent<MudHidden>(55);
                    cols.AddAttribute(56, "Breakpoint", Breakpoint.Xs);
                    cols.AddAttribute(57, "ChildContent", (RenderFragment)(hidden => hidden.AddMarkupContent(58, "<col>")));
                    cols.CloseComponent();
                }));
                item.AddAttribute(59, "HeaderContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudTh>(60);
                    header.AddAttribute(61, "Style", "width: 90px;");
                    header.AddAttribute(62, "ChildContent", (RenderFragment)(th => th.AddContent(63, "Image")));
                    header.CloseComponent();

                    header.OpenComponent<MudTh>(65);
                    header.AddAttribute(66, "ChildContent", (RenderFragment)(th => th.AddContent(67, "Title")));
                    header.CloseComponent();

                    // Players and Playtime are hidden at the Xs breakpoint. The same wrapping on
                    // the columns and row cells keeps all three aligned.
                    header.OpenComponent<MudHidden>(69);
                    header.AddAttribute(70, "Breakpoint", Breakpoint.Xs);
                    header.AddAttribute(71, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTh>(72);
                        hidden.AddAttribute(73, "ChildContent", (RenderFragment)(th => th.AddContent(74, "Players")));
                        hidden.CloseComponent();
                    }));
                    header.CloseComponent();

                    header.OpenComponent<MudHidden>(76);
                    header.AddAttribute(77, "Breakpoint", Breakpoint.Xs);
                    header.AddAttribute(78, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTh>(79);
                        hidden.AddAttribute(80, "ChildContent", (RenderFragment)(th => th.AddContent(81, "Playtime")));
                        hidden.CloseComponent();
                    }));
                    header.CloseComponent();
                }));
                // Renders one row per game. The context is the IGameEntity for that row, and every
                // cell reads its Meta.
                item.AddAttribute(82, "RowTemplate", (RenderFragment<IGameEntity>)(context => row =>
                {
                    row.OpenComponent<MudTd>(83);
                    row.AddAttribute(84, "DataLabel", "Image");
                    row.AddAttribute(85, "Style", "width: 90px; margin: 0; padding: 0;");
                    row.AddAttribute(86, "ChildContent", (RenderFragment)(td =>
                    {
                        td.OpenElement(87, "img");
                        // Uses the dice placeholder when the preferred image has no source, so
                        // every row still shows an image.
                        td.AddAttribute(88, "src", context.Meta.Image.Preferred.Source ?? Placeholders.Dice);
                        td.AddAttribute(89, "alt", context.Meta.Title);
                        td.AddAttribute(90, "style", "width:100%; height:auto; aspect-ratio: 3/2; object-fit: cover;");
                        td.CloseElement();
                    }));
                    row.CloseComponent();

                    row.OpenComponent<MudTd>(92);
                    row.AddAttribute(93, "DataLabel", "Title");
                    row.AddAttribute(94, "ChildContent", (RenderFragment)(td => td.AddContent(95, context.Meta.Title)));
                    row.CloseComponent();

                    row.OpenComponent<MudHidden>(97);
                    row.AddAttribute(98, "Breakpoint", Breakpoint.Xs);
                    row.AddAttribute(99, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTd>(100);
                        hidden.AddAttribute(101, "DataLabel", "Players");
                        hidden.AddAttribute(102, "ChildContent", (RenderFragment)(td =>
                        {
                            td.OpenComponent<PlayerFragment>(103);
                            td.AddAttribute(104, "Players", context.Meta.Players);
                            td.CloseComponent();
                        }));
                        hidden.CloseComponent();
                    }));
                    row.CloseComponent();

                    row.OpenComponent<MudHidden>(106);
                    row.AddAttribute(107, "Breakpoint", Breakpoint.Xs);
                    row.AddAttribute(108, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTd>(109);
                        hidden.AddAttribute(110, "DataLabel", "Playtime");
                        hidden.AddAttribute(111, "ChildContent", (RenderFragment)(td =>
                        {
                            td.OpenComponent<PlaytimeFragment>(112);
                            td.AddAttribute(113, "Playtime", context.Meta.Playtime);
                            td.CloseComponent();
                        }));
                        hidden.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                item.AddAttribute(114, "PagerContent", (RenderFragment)(pager =>
                {
                    pager.OpenComponent<MudTablePager>(115);
                    pager.AddAttribute(116, "PageSizeOptions", pageSizes);
                    pager.AddAttribute(117, "HideRowsPerPage", true);
                    pager.CloseComponent();
                }));
                // Stores the table instance once rendered. SelectedRowStyleFunc checks it before
                // highlighting.
                item.AddComponentReferenceCapture(118, value => mudTable = (MudTable<IGameEntity>)value);
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(120);
            grid.AddAttribute(121, "xs", 12);
            grid.AddAttribute(122, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudButton>(123);
                item.AddAttribute(124, "Variant", Variant.Filled);
                item.AddAttribute(125, "Color", Color.Primary);
                item.AddAttribute(126, "Class", "mt-2");
                item.AddAttribute(127, "FullWidth", true);
                item.AddAttribute(128, "EndIcon", Icons.Material.Filled.Check);
                // Stays disabled until at least one game is selected. The label then reads, for
                // example, "Select 3 games".
                item.AddAttribute(129, "Disabled", !selectedGames.Any());
                item.AddAttribute(130, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSelectClick));
                item.AddAttribute(131, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddContent(132, "Select ");
                    button.AddContent(133, selectedGames.Count);
                    button.AddContent(134, " games");
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the search field and the clear button side by side. Their sequence numbers sit
    /// inside the ChildContent fragment they are rendered from.
    /// </summary>
    private void BuildSearchBar(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex flex-row align-center justify-between");

        builder.OpenComponent<MudTextField<string>>(9);
        builder.AddAttribute(10, "Placeholder", "Search by title");
        builder.AddAttribute(11, "Variant", Variant.Outlined);
        builder.AddAttribute(12, "Margin", Margin.Dense);
        builder.AddAttribute(13, "Disabled", loading);
        builder.AddAttribute(14, "Adornment", Adornment.End);
        builder.AddAttribute(15, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddAttribute(16, "IconSize", Size.Medium);
        // Waits 250 ms after the last change before OnDebounceIntervalElapsed runs the filter with
        // the settled text.
        builder.AddAttribute(17, "DebounceInterval", 250d);
        builder.AddAttribute(18, "OnDebounceIntervalElapsed", EventCallback.Factory.Create<string>(this, OnSearchChanged));
        builder.AddAttribute(19, "Value", searchString);
        // Stores every change so a re-render does not reset the box and a new Games value filters
        // by the latest text.
        builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { searchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudIconButton>(22);
        builder.AddAttribute(23, "Icon", Icons.Material.Filled.Clear);
        builder.AddAttribute(24, "Color", Color.Error);
        builder.AddAttribute(25, "Class", "ml-2");
        builder.AddAttribute(26, "Size", Size.Medium);
        // Enabled as soon as there is search text or at least one selected game, since either can
        // be cleared.
        builder.AddAttribute(27, "Disabled", string.IsNullOrWhiteSpace(searchString) && selectedGames?.Count <= 0);
        builder.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClearClick));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
