/*
 * Shows a search form above a multi-select table of games and sends the games the user picked to a
 * parent callback. When the SearchConfigurator child raises ModelChanged, OnSearchChanged queries
 * the injected search provider and replaces the rows in the MudTable. The table reports selection
 * changes through SelectedItemsChanged, which stores the new set in selectedGames. That set tints
 * the selected rows, sets the button label and decides whether the button is enabled. Reset swaps
 * in an empty set, and the bottom button hands the current set to GamesSelected.
 */
using Pelratia.Client.Fragments;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using static Pelratia.Client.Components.SearchConfigurator.SearchConfigurator;

namespace Pelratia.Client.Components.SelectGame;

[Authorize]
public class SelectGamesComponent : ComponentBase
{
    [Inject] private ISearchProvider searchProvider { get; set; } = default!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = default!;
    [Inject] private INotificationService notification { get; set; } = default!;

    /// <summary>
    /// Holds a single page size of 20. The same array feeds the table's RowsPerPage (its first
    /// element) and the pager's options, and the rows-per-page picker is hidden, so a page always
    /// has 20 rows.
    /// </summary>
    private int[] pageSizes = { 20 };
    /// <summary>
    /// Search results are stored as a deferred LINQ projection, so each enumeration of this
    /// sequence runs the Select again and builds new GameEntity objects.
    /// </summary>
    private System.Collections.Generic.IEnumerable<IGameEntity> games = Enumerable.Empty<IGameEntity>();
    /// <summary>
    /// This set is the table's selection. It is replaced rather than mutated, both on reset and
    /// when the table reports a change, and its Count drives the button's label and Disabled state.
    /// </summary>
    private HashSet<IGameEntity> selectedGames = new();
    private bool loading;
    /// <summary>
    /// Set by the component reference capture after the table first renders and stays default!
    /// until then, which is why SelectedRowStyleFunc checks it for null.
    /// </summary>
    private MudTable<IGameEntity> mudTable = default!;

    [Parameter, EditorRequired]
    public IEnumerable<IRef<Collection>> Collections { get; set; } = Enumerable.Empty<IRef<Collection>>();
    [Parameter]
    public EventCallback<IEnumerable<IGameEntity>> GamesSelected { get; set; }

    /// <summary>
    /// The ModelChanged callback is created with this component as receiver, so Blazor re-renders
    /// when the handler yields at the await. That lets the table show its loading state while the
    /// search runs.
    /// </summary>
    private async Task OnSearchChanged(SearchModel searchModel)
    {
        loading = true;

        var result = await searchProvider.Search(searchModel);

        // Each result item's Game becomes the Meta of a fresh GameEntity. The cast makes the
        // projection an IEnumerable<IGameEntity>, which is what the table's Items expects.
        games = result.Items.Select(i => (IGameEntity)new GameEntity
        {
            Meta = i.Game
        });

        loading = false;

        StateHasChanged();
    }

    private void OnResetClick()
    {
        // Assigning a new set instead of calling Clear gives the table a different SelectedItems
        // instance on the next render. StateHasChanged then removes the row tints and disables the
        // button.
        selectedGames = new HashSet<IGameEntity>();
        StateHasChanged();
    }

    /// <summary>
    /// Passes the current set object itself to the parent, not a copy.
    /// </summary>
    private void OnSelectClick() => GamesSelected.InvokeAsync(selectedGames);

    /// <summary>
    /// The table calls this for every row it renders. Selected rows get an inline background in the
    /// active palette's TableLines color and all other rows get an empty style. For example, with
    /// dark mode on, a selected row gets "background: " followed by PaletteDark.TableLines' value.
    /// </summary>
    private string SelectedRowStyleFunc(IGameEntity gameRow, int rowNumber)
    {
        // During the first render the table reference has not been captured yet, so no row is
        // tinted.
        if (mudTable?.SelectedItems != null && selectedGames.Contains(gameRow))
        {
            var selectedColor = themeSwitcher.IsDarkMode ? Shared.Themes.Current.PaletteDark.TableLines : Shared.Themes.Current.PaletteLight.TableLines;
            return $"background: {selectedColor.Value};";
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds the markup by hand. The sequence numbers are fixed constants so Blazor's diff can
    /// match frames between renders; gaps between them are allowed, but each must stay the same
    /// across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Justify", Justify.SpaceBetween);
        builder.AddAttribute(2, "Spacing", 1);
        // The grid holds three full-width items: the search form, the results table and the
        // confirm button.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(4);
            grid.AddAttribute(5, "xs", 12);
            grid.AddAttribute(6, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SearchConfigurator.SearchConfigurator>(7);
                // Turns off the configurator's own game picking, passes the preselected
                // collections through, and wires reset and model changes to this component.
                item.AddAttribute(8, "EnablePickGame", false);
                item.AddAttribute(9, "PreselectedCollections", Collections);
                item.AddAttribute(10, "ResetClicked", EventCallback.Factory.Create(this, OnResetClick));
                item.AddAttribute(11, "ModelChanged", EventCallback.Factory.Create<SearchModel>(this, OnSearchChanged));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(13);
            grid.AddAttribute(14, "xs", 12);
            grid.AddAttribute(15, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTable<IGameEntity>>(16);
                item.AddAttribute(17, "Items", games);
                item.AddAttribute(18, "Loading", loading);
                item.AddAttribute(19, "Breakpoint", Breakpoint.None);
                item.AddAttribute(20, "SortLabel", "Sort By");
                item.AddAttribute(21, "Height", "60vh");
                item.AddAttribute(22, "Hover", true);
                item.AddAttribute(23, "Elevation", 0);
                item.AddAttribute(24, "FixedHeader", true);
                item.AddAttribute(25, "HorizontalScrollbar", false);
                item.AddAttribute(26, "MultiSelection", true);
                item.AddAttribute(27, "RowsPerPage", pageSizes[0]);
                // The cast is needed because AddAttribute takes an object, and a method group has
                // no type until it is converted to a delegate.
                item.AddAttribute(28, "RowStyleFunc", (Func<IGameEntity, int, string>)SelectedRowStyleFunc);
                // SelectedItems and SelectedItemsChanged together form a manual two-way binding.
                // The change callback also targets this component, so each new selection
                // re-renders the button label and count.
                item.AddAttribute(29, "SelectedItems", selectedGames);
                item.AddAttribute(30, "SelectedItemsChanged", EventCallback.Factory.Create<HashSet<IGameEntity>>(this, value => selectedGames = value));
                item.AddAttribute(31, "ColGroup", (RenderFragment)(cols =>
                {
                    // The col widths line up with the table's columns: 40px for the selection
                    // checkbox column that MultiSelection adds, 90px for the image, a flexible
                    // title, and two more cols hidden at Xs.
                    cols.AddMarkupContent(32, "<col style=\"width: 40px;\">\n                <col style=\"width: 90px;\">\n                <col>\n                ");
                    cols.OpenComponent<MudHidden>(33);
                    cols.AddAttribute(34, "Breakpoint", Breakpoint.Xs);
                    cols.AddAttribute(35, "ChildContent", (RenderFragment)(hidden => hidden.AddMarkupContent(36, "<col>")));
                    cols.CloseComponent();
                    cols.OpenComponent<MudHidden>(38);
                    cols.AddAttribute(39, "Breakpoint", Breakpoint.Xs);
                    cols.AddAttribute(40, "ChildContent", (RenderFragment)(hidden => hidden.AddMarkupContent(41, "<col>")));
                    cols.CloseComponent();
                }));
                item.AddAttribute(42, "HeaderContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudTh>(43);
                    header.AddAttribute(44, "Style", "width: 90px;");
                    header.AddAttribute(45, "ChildContent", (RenderFragment)(th => th.AddContent(46, "Image")));
                    header.CloseComponent();
                    header.OpenComponent<MudTh>(48);
                    header.AddAttribute(49, "ChildContent", (RenderFragment)(th => th.AddContent(50, "Title")));
                    header.CloseComponent();
                    // Players and Playtime headers are wrapped in MudHidden at Xs, just like their
                    // cols and row cells. Keeping all three in step keeps header, colgroup and
                    // cells aligned when these columns are hidden.
                    header.OpenComponent<MudHidden>(52);
                    header.AddAttribute(53, "Breakpoint", Breakpoint.Xs);
                    header.AddAttribute(54, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTh>(55);
                        hidden.AddAttribute(56, "ChildContent", (RenderFragment)(th => th.AddContent(57, "Players")));
                        hidden.CloseComponent();
                    }));
                    header.CloseComponent();
                    header.OpenComponent<MudHidden>(59);
                    header.AddAttribute(60, "Breakpoint", Breakpoint.Xs);
                    header.AddAttribute(61, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTh>(62);
                        hidden.AddAttribute(63, "ChildContent", (RenderFragment)(th => th.AddContent(64, "Playtime")));
                        hidden.CloseComponent();
                    }));
                    header.CloseComponent();
                }));
                // The row template receives each game as context and renders the image, title,
                // players and playtime cells in the same order as the headers.
                item.AddAttribute(65, "RowTemplate", (RenderFragment<IGameEntity>)(context => row =>
                {
                    row.OpenComponent<MudTd>(66);
                    row.AddAttribute(67, "DataLabel", "Image");
                    row.AddAttribute(68, "Style", "width: 90px; margin: 0; padding: 0;");
                    row.AddAttribute(69, "ChildContent", (RenderFragment)(td =>
                    {
                        td.OpenElement(70, "img");
                        // When the preferred image has a null Source, the brand's dice placeholder
                        // is shown instead.
                        td.AddAttribute(71, "src", context.Meta.Image.Preferred.Source ?? Shared.Brand.Placeholders.Dice);
                        td.AddAttribute(72, "alt", context.Meta.Title);
                        td.AddAttribute(73, "style", "width:100%; height:auto; aspect-ratio: 3/2; object-fit: cover;");
                        td.CloseElement();
                    }));
                    row.CloseComponent();
                    row.OpenComponent<MudTd>(75);
                    row.AddAttribute(76, "DataLabel", "Title");
                    row.AddAttribute(77, "ChildContent", (RenderFragment)(td => td.AddContent(78, context.Meta.Title)));
                    row.CloseComponent();
                    row.OpenComponent<MudHidden>(80);
                    row.AddAttribute(81, "Breakpoint", Breakpoint.Xs);
                    row.AddAttribute(82, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTd>(83);
                        hidden.AddAttribute(84, "DataLabel", "Players");
                        hidden.AddAttribute(85, "ChildContent", (RenderFragment)(td =>
                        {
                            // Players and playtime are rendered by their own fragment components
                            // from the game's metadata.
                            td.OpenComponent<PlayerFragment>(86);
                            td.AddAttribute(87, "Players", context.Meta.Players);
                            td.CloseComponent();
                        }));
                        hidden.CloseComponent();
                    }));
                    row.CloseComponent();
                    row.OpenComponent<MudHidden>(89);
                    row.AddAttribute(90, "Breakpoint", Breakpoint.Xs);
                    row.AddAttribute(91, "ChildContent", (RenderFragment)(hidden =>
                    {
                        hidden.OpenComponent<MudTd>(92);
                        hidden.AddAttribute(93, "DataLabel", "Playtime");
                        hidden.AddAttribute(94, "ChildContent", (RenderFragment)(td =>
                        {
                            td.OpenComponent<PlaytimeFragment>(95);
                            td.AddAttribute(96, "Playtime", context.Meta.Playtime);
                            td.CloseComponent();
                        }));
                        hidden.CloseComponent();
                    }));
                    row.CloseComponent();
                }));
                item.AddAttribute(97, "PagerContent", (RenderFragment)(pager =>
                {
                    pager.OpenComponent<MudTablePager>(98);
                    // The pager gets the one-element size list with the rows-per-page control
                    // hidden, so it only pages.
                    pager.AddAttribute(99, "PageSizeOptions", pageSizes);
                    pager.AddAttribute(100, "HideRowsPerPage", true);
                    pager.CloseComponent();
                }));
                // Stores the rendered table instance in mudTable, which the row style function
                // checks for null.
                item.AddComponentReferenceCapture(101, value => mudTable = (MudTable<IGameEntity>)value);
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(103);
            grid.AddAttribute(104, "xs", 12);
            grid.AddAttribute(105, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudButton>(106);
                item.AddAttribute(107, "Variant", Variant.Filled);
                item.AddAttribute(108, "Color", Color.Primary);
                item.AddAttribute(109, "Class", "mt-2");
                item.AddAttribute(110, "FullWidth", true);
                item.AddAttribute(111, "EndIcon", Icons.Material.Filled.Check);
                // The button stays disabled until at least one game is selected.
                item.AddAttribute(112, "Disabled", !selectedGames.Any());
                item.AddAttribute(113, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSelectClick));
                item.AddAttribute(114, "ChildContent", (RenderFragment)(button =>
                {
                    // Builds the label from the set's size, e.g. three selected games give "Select
                    // 3 games".
                    button.AddContent(115, "Select ");
                    button.AddContent(116, selectedGames.Count);
                    button.AddContent(117, " games");
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
