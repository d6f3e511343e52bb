/*
 * Shows one place, looked up by the route slug, as a page with a header, links, opening status and
 * a searchable view of the place's collection. OnInitializedAsync loads the place, and the render
 * methods draw nothing beyond the title until it has loaded. The search configurator reports
 * search model changes to OnSearchModelChanged, which stores the result and a loaded flag that
 * RenderCollection passes on to the collection renderer. View-mode changes and follow-state
 * changes update fields that the next render reads. The "use in search" action copies the current
 * search and this place into the shared search builder, then navigates to the search page with the
 * serialized model in the query string.
 */
using Blazored.LocalStorage;
using Pelratia.Client.Components.CollectionUI;
using Pelratia.Client.Components.Followed;
using Pelratia.Client.Components.SearchConfigurator;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Layouts;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using MudBlazor;
using System.Collections.Generic;
using System.Linq;

namespace Pelratia.Client.Pages.Places;

[AllowAnonymous]
[Authorize]
[Route("/p/{Slug}")]
[Route("/place/{Slug}")]
[Layout(typeof(CenterLayout))]
public class PlacePage : ComponentBase
{
    /// <summary>
    /// Icon constants reused by the render methods: the search button, the toolbar overflow menu
    /// and the opening-status buttons.
    /// </summary>
    private const string SearchIcon = Icons.Material.Filled.Search;
    private const string MoreIcon = Icons.Material.Outlined.MoreVert;
    private const string StatusIcon = Icons.Material.Filled.Circle;

    [Parameter] public string Slug { get; set; } = string.Empty;
    [Inject] private ISearchProvider searchProvider { get; set; }
    [Inject] private IPlaceRepo placeRepo { get; set; }
    [Inject] private NavigationManager navManager { get; set; }
    [Inject] private CommonDialogService commonDialogService { get; set; }
    [Inject] private AccountManager accountManager { get; set; }
    [Inject] private SearchModelBuilder searchBuilder { get; set; }
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private INotificationService notification { get; set; }

    /// <summary>
    /// Null until OnInitializedAsync loads it. Once isInitialized is true, every render method
    /// below reads it without a null check.
    /// </summary>
    public Pelratia.Shared.Model.Place? Model { get; set; }
    /// <summary>
    /// Replaced as a whole by the latest completed search. When a search fails, the previous result
    /// is kept.
    /// </summary>
    public SearchResult? searchResult { get; set; }

    /// <summary>
    /// Gates all page content except the title. It is set only after Model is known to be non-null.
    /// </summary>
    public bool isInitialized;
    /// <summary>
    /// Passed to the collection renderer as IsLoaded. It is cleared at the start of each search and
    /// set again when the newest search settles.
    /// </summary>
    public bool isCollectionLoaded;
    /// <summary>
    /// Cached follow state. It is read when rendering to decide whether to show the "Use collection
    /// in search" button.
    /// </summary>
    public bool isFollowed;
    /// <summary>
    /// Increments once per search request so a finishing search can tell whether it is still the
    /// newest. For example, if runs 1 and 2 are both in flight and run 1 returns last, 1 != 2 and
    /// its result is dropped.
    /// </summary>
    private int searchRun;


    protected override async Task OnInitializedAsync()
    {
        // A blank slug skips the lookup, so Model stays null and the page redirects.
        if (!string.IsNullOrWhiteSpace(Slug))
        {
            try
            {
                // Any exception from the lookup is swallowed, which leaves Model null and takes
                // the same 404 path as a missing place.
                Model = await placeRepo.Get(Slug);
            }
            catch
            {
                
            }
        }


        if (Model == null)
        {
            // Returns before isInitialized is set, so the render code never reaches the members of
            // a null Model.
            navManager.NavigateTo("404");
            return;
        }

        // Taken once here. Afterwards it is refreshed only when a FollowButton raises
        // SelectionChanged.
        this.isFollowed = accountManager.FollowsPlace(Model);

        isInitialized = true;
    }

    /// <summary>
    /// Each change of the search model replaces the whole result; the flag is false while the
    /// search is running. Only the latest search stores its result and sets the flag; an older one
    /// that finishes later is dropped.
    /// </summary>
    private async Task OnSearchModelChanged(SearchModel sm)
    {
        // Clearing the flag first lets the collection renderer show a loading state while the
        // request is pending.
        this.isCollectionLoaded = false;
        var run = ++searchRun;
        try
        {
            var result = await searchProvider.Search(sm);
            if (run != searchRun) return;
            this.searchResult = result;
        }
        catch (Grpc.Core.RpcException ex)
        {
            if (run != searchRun) return;
            // A failing newest search still falls through and sets the loaded flag, so the
            // previous searchResult is shown again. Exceptions other than RpcException propagate
            // and leave the flag false.
            notification.Error("Failed to search", ex);
        }
        this.isCollectionLoaded = true;
    }

    private void OnFollowStateChanged()
    {
        // Both FollowButtons in RenderTitle route here, so the "use in search" button appears or
        // disappears on the next render.
        isFollowed = accountManager.FollowsPlace(Model);
    }

    private void OnViewChanged(ViewMode mode)
    {
        // The new mode only reaches CollectionRenderer through the re-render requested on the next
        // line.
        viewMode = mode;
        StateHasChanged();
    }

    private async Task OnGameClicked(IGameEntity game)
    {
        await commonDialogService.ShowInstanceDetails(game);
    }

    /// <summary>
    /// Instance field only, so closing the banner hides it until the component is created again.
    /// </summary>
    public bool showAlertBanner = true;
    private void CloseAlert() => showAlertBanner = false;

    /// <summary>
    /// The view modes offered by the search configurator. viewMode below starts at Grid, which is
    /// one of them.
    /// </summary>
    List<ViewMode> ViewModes = new List<ViewMode>()
    {
        ViewMode.SearchResults,
        ViewMode.Grid,
        ViewMode.Masonry
    };

    ViewMode viewMode = ViewMode.Grid;
    void OnUseInSearchClicked()
    {
        // Carries the current filters over when a search has already run. Otherwise the builder
        // keeps whatever state it already holds.
        if (searchResult?.Request is not null)
        {
            searchBuilder.Load(searchResult.Request);
        }

        if (this.Model is not null)
        {
            // The place is passed as a collection reference, so the search page is scoped to this
            // place's collection.
            searchBuilder.AddCollections(new IRef<Pelratia.Shared.Model.Collection>[] { this.Model });
        }

        // The built model is serialized into a single "s" query parameter for the search page to
        // read back.
        var queryString = new Dictionary<string, object?>()
        {
            { "s", StateContainer.Save(searchBuilder.AddMe().Build()) },
        };

        var builtUri = navManager.GetUriWithQueryParameters("search", queryString);
        navManager.NavigateTo(builtUri);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title can render before the place loads, so it falls back to "Place" while Model is
        // null.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, string.Format("{0} | GameShelf", Model?.Title ?? "Place"))));
        builder.CloseComponent();

        // During the first render, while OnInitializedAsync is still awaiting the repository, only
        // the page title is emitted.
        if (isInitialized)
        {
            builder.OpenComponent<MudGrid>(3);
            builder.AddAttribute(4, "Justify", Justify.Center);
            builder.AddAttribute(5, "Spacing", 1);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderPage);
            builder.CloseComponent();
        }
    }

    private void RenderPage(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizeView>(0);
        // Only a NotAuthorized fragment is supplied, so signed-in users get nothing here and
        // anonymous users get the banner, unless they have closed it.
        builder.AddAttribute(1, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => RenderAlertBanner));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(2);
        builder.AddAttribute(3, "xs", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderHeader);
        builder.CloseComponent();

        // The toolbar holds both the links and the opening status, so a place with no links also
        // shows no status.
        if (Model.Links.Any())
        {
            builder.OpenComponent<MudItem>(5);
            builder.AddAttribute(6, "xs", 12);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(8);
                item.AddAttribute(9, "Elevation", 0);
                item.AddAttribute(10, "ChildContent", (RenderFragment)RenderToolBar);
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudItem>(11);
        builder.AddAttribute(12, "xs", 12);
        builder.AddAttribute(13, "Class", "mt-2");
        builder.AddAttribute(14, "ChildContent", (RenderFragment)RenderSearchConfigurator);
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(15);
        builder.AddAttribute(16, "xs", 12);
        builder.AddAttribute(17, "Class", "mt-2");
        builder.AddAttribute(18, "ChildContent", (RenderFragment)RenderCollection);
        builder.CloseComponent();
    }

    private void RenderAlertBanner(RenderTreeBuilder builder)
    {
        if (!showAlertBanner)
        {
            return;
        }

        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "xs", 12);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudAlert>(3);
            item.AddAttribute(4, "Severity", Severity.Success);
            item.AddAttribute(5, "Variant", Variant.Filled);
            item.AddAttribute(6, "ContentAlignment", HorizontalAlignment.Center);
            item.AddAttribute(7, "Square", true);
            item.AddAttribute(8, "Class", "my-2");
            item.AddAttribute(9, "ShowCloseIcon", true);
            item.AddAttribute(10, "CloseIconClicked", EventCallback.Factory.Create<MudAlert>(this, CloseAlert));
            item.AddAttribute(11, "ChildContent", (RenderFragment)(alert =>
            {
                alert.AddMarkupContent(12, "Share your game collection using <b>PelraTia</b>.io - ");
                alert.OpenElement(13, "a");
                alert.AddAttribute(14, "href", "register");
                alert.AddContent(15, "Get Started! ~(^-^)~");
                alert.CloseElement();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "Class", "pa-2 justify-center align-start");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudGrid>(4);
            paper.AddAttribute(5, "Justify", Justify.SpaceAround);
            paper.AddAttribute(6, "Class", "align-center");
            paper.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(8);
                grid.AddAttribute(9, "xs", 3);
                grid.AddAttribute(10, "sm", 2);
                grid.AddAttribute(11, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudAvatar>(12);
                    item.AddAttribute(13, "ChildContent", (RenderFragment)(avatar =>
                    {
                        // Sequence numbers restart at 0 because each RenderFragment lambda gets
                        // its own sequence space.
                        avatar.OpenComponent<MudImage>(0);
                        avatar.AddAttribute(1, "Src", Model.Image.SquareOrFallback.Source);
                        avatar.CloseComponent();
                    }));
                    item.AddAttribute(14, "Square", true);
                    item.AddAttribute(15, "Class", "my-1 mx-3 rounded-lg");
                    item.AddAttribute(16, "Style", "width:100%; height:auto; object-fit:cover; aspect-ratio:1/1;");
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(17);
                grid.AddAttribute(18, "xs", 9);
                grid.AddAttribute(19, "sm", 10);
                grid.AddAttribute(20, "ChildContent", (RenderFragment)RenderTitle);
                grid.CloseComponent();
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderTitle(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The h2 title with a medium follow button shows from the sm breakpoint up. The next block
        // is its counterpart for smaller screens.
        builder.AddAttribute(1, "class", "flex-row align-center d-none d-sm-flex");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.h2);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, Model.Title)));
        builder.CloseComponent();
        builder.OpenComponent<FollowButton>(6);
        builder.AddAttribute(7, "Place", Model);
        builder.AddAttribute(8, "Size", Size.Medium);
        builder.AddAttribute(9, "SelectionChanged", EventCallback.Factory.Create(this, OnFollowStateChanged));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex flex-row align-center d-sm-none");
        builder.OpenComponent<MudText>(12);
        builder.AddAttribute(13, "Typo", Typo.h4);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, Model.Title)));
        builder.CloseComponent();
        builder.OpenComponent<FollowButton>(16);
        builder.AddAttribute(17, "Place", Model);
        builder.AddAttribute(18, "Size", Size.Small);
        builder.AddAttribute(19, "SelectionChanged", EventCallback.Factory.Create(this, OnFollowStateChanged));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudHidden>(20);
        builder.AddAttribute(21, "Breakpoint", Breakpoint.Sm);
        builder.CloseComponent();

        // Only followed places get the shortcut that carries this collection into the main search.
        if (isFollowed)
        {
            builder.OpenComponent<MudButton>(22);
            builder.AddAttribute(23, "Variant", Variant.Text);
            builder.AddAttribute(24, "Color", Color.Primary);
            builder.AddAttribute(25, "EndIcon", SearchIcon);
            builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnUseInSearchClicked));
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(button => button.AddContent(28, "Use collection in search")));
            builder.CloseComponent();
        }
    }

    private void RenderToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudToolBar>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(toolBar =>
        {
            toolBar.OpenComponent<MudHidden>(2);
            // With Invert set, this copy shows only at md and up, with labelled link buttons. The
            // second MudHidden shows on smaller screens with icon-only buttons.
            toolBar.AddAttribute(3, "Breakpoint", Breakpoint.MdAndUp);
            toolBar.AddAttribute(4, "Invert", true);
            toolBar.AddAttribute(5, "ChildContent", (RenderFragment)(hidden =>
            {
                foreach (var link in Model.Links)
                {
                    hidden.OpenComponent<MudButton>(6);
                    hidden.AddAttribute(7, "Variant", Variant.Text);
                    // The link type picks both the icon and the label, so each link type needs a
                    // mapping in ConstantExtensions.
                    hidden.AddAttribute(8, "StartIcon", ConstantExtensions.Icon(link.Type));
                    hidden.AddAttribute(9, "Href", link.Source);
                    hidden.AddAttribute(10, "Target", "_blank");
                    hidden.AddAttribute(11, "ChildContent", (RenderFragment)(button => button.AddContent(12, ConstantExtensions.Text(link.Type))));
                    hidden.CloseComponent();
                }
            }));
            toolBar.CloseComponent();

            toolBar.OpenComponent<MudHidden>(13);
            toolBar.AddAttribute(14, "Breakpoint", Breakpoint.MdAndUp);
            toolBar.AddAttribute(15, "ChildContent", (RenderFragment)(hidden =>
            {
                foreach (var link in Model.Links)
                {
                    hidden.OpenComponent<MudButton>(16);
                    hidden.AddAttribute(17, "Variant", Variant.Text);
                    hidden.AddAttribute(18, "StartIcon", ConstantExtensions.Icon(link.Type));
                    hidden.AddAttribute(19, "Href", link.Source);
                    hidden.AddAttribute(20, "Target", "_blank");
                    hidden.CloseComponent();
                }
            }));
            toolBar.CloseComponent();

            toolBar.OpenComponent<MudSpacer>(21);
            toolBar.CloseComponent();

            toolBar.OpenComponent<MudMenu>(22);
            toolBar.AddAttribute(23, "Icon", MoreIcon);
            toolBar.AddAttribute(24, "Color", Color.Inherit);
            toolBar.AddAttribute(25, "AnchorOrigin", Origin.BottomLeft);
            toolBar.AddAttribute(26, "ChildContent", (RenderFragment)(menu =>
            {
                menu.OpenComponent<MudMenuItem>(27);
                menu.AddAttribute(28, "Href", "https://forms.example/new-place");
                menu.AddAttribute(29, "ChildContent", (RenderFragment)(menuItem => menuItem.AddContent(30, "Create a new Place")));
                menu.CloseComponent();

                menu.OpenComponent<MudMenuItem>(31);
                menu.AddAttribute(32, "Href", "https://chat.example/invite");
                menu.AddAttribute(33, "ChildContent", (RenderFragment)(menuItem => menuItem.AddContent(34, "Give Feedback")));
                menu.CloseComponent();
            }));
            toolBar.CloseComponent();

            // The region gives the status buttons their own sequence numbers, because
            // RenderStatusButton starts at 0 and would otherwise clash with the toolbar's
            // numbering.
            toolBar.OpenRegion(35);
            RenderOpeningStatus(toolBar);
            toolBar.CloseRegion();
        }));
        builder.CloseComponent();
    }

    private void RenderOpeningStatus(RenderTreeBuilder builder)
    {
        // No status button is drawn when the place has no operating hours.
        var hours = Model.OperatingHours;
        if (hours == null)
        {
            return;
        }

        // Checked before IsOpen, so "Closing Soon" wins whenever both checks would hold. The value
        // 1800 is passed through unchanged.
        if (hours.IsClosingSoon(1800))
        {
            RenderStatusButton(builder, "Closing Soon", Color.Warning);
        }
        else if (hours.IsOpen())
        {
            RenderStatusButton(builder, "Open", Color.Success);
        }
        else
        {
            RenderStatusButton(builder, "Closed", Color.Error);
        }
    }

    /// <summary>
    /// Static because it needs nothing from the instance. The caller picks the label and colour,
    /// and all statuses share the same circle icon.
    /// </summary>
    private static void RenderStatusButton(RenderTreeBuilder builder, string text, Color color)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddAttribute(1, "Variant", Variant.Text);
        builder.AddAttribute(2, "StartIcon", StatusIcon);
        builder.AddAttribute(3, "Color", color);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(button => button.AddContent(5, text)));
        builder.CloseComponent();
    }

    private void RenderSearchConfigurator(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SearchConfigurator>(0);
        builder.AddAttribute(1, "AllowedViewModes", ViewModes);
        // Collection editing is turned off and the place is preselected, so searches here stay
        // limited to this place's collection.
        builder.AddAttribute(2, "EnableCollectionConfiguration", false);
        builder.AddAttribute(3, "PreselectedCollections", new IRef<Pelratia.Shared.Model.Collection>[] { Model });
        builder.AddAttribute(4, "ViewModeChanged", EventCallback.Factory.Create<ViewMode>(this, OnViewChanged));
        // This callback is the only thing that starts a search on this page. EventCallback also
        // re-renders the page after the handler completes.
        builder.AddAttribute(5, "ModelChanged", EventCallback.Factory.Create<SearchModel>(this, OnSearchModelChanged));
        builder.CloseComponent();
    }

    private void RenderCollection(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CollectionRenderer>(0);
        // All three values are read at render time, so the renderer sees changes only after the
        // page re-renders following each event callback.
        builder.AddAttribute(1, "IsLoaded", isCollectionLoaded);
        builder.AddAttribute(2, "ViewMode", viewMode);
        builder.AddAttribute(3, "SearchResult", searchResult);
        builder.AddAttribute(4, "ShowLocation", true);
        builder.AddAttribute(5, "ShowLanguages", true);
        builder.AddAttribute(6, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, OnGameClicked));
        builder.CloseComponent();
    }
}
