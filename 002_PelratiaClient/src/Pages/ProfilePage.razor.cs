/*
 * Shows a user's public profile and searches that user's game collection. The route slug is
 * resolved to a user, and the user and profile are loaded through caching repositories. The
 * owner's collection is then preselected in the search configurator. Each model the configurator
 * emits is checked to include the owner's collection before it is run through the search provider,
 * and the result is handed to the collection renderer. The layout is built by hand in
 * BuildRenderTree, and nothing past the page title is drawn until the owner is loaded.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Components.Badges;
using Pelratia.Client.Components.CollectionUI;
using Pelratia.Client.Components.Friends;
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
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelratia.Client.Pages
{
    /// <summary>
    /// AllowAnonymous lets signed-out visitors reach the page; those visitors are the ones shown
    /// the sign-up banner in RenderPageContent.
    /// </summary>
    [Authorize]
    [AllowAnonymous]
    [Layout(typeof(CenterLayout))]
    [Route("/u")]
    [Route("/u/{Slug}")]
    [Route("/profile")]
    [Route("/profile/{Slug}")]
    public class ProfilePage : ComponentBase
    {
        private const string SearchIconSvg = Icons.Material.Filled.Search;

        [Inject]
        private ISearchProvider searchProvider { get; set; } = null!;
        [Inject]
        private SearchModelBuilder searchBuilder { get; set; } = null!;
        [Inject]
        private AccountManager accountManager { get; set; } = null!;
        [Inject]
        private CachedProxyRepo<User> userCache { get; set; } = null!;
        [Inject]
        private CachedProxyRepo<UserProfile> userProfileCache { get; set; } = null!;
        [Inject]
        private NavigationManager navManager { get; set; } = null!;
        [Inject]
        private CommonDialogService commonDialogService { get; set; } = null!;
        [Inject]
        private ThemeSwitcher themeSwitcher { get; set; } = null!;
        [Inject]
        private INotificationService notification { get; set; } = null!;
        [Parameter]
        public string? Slug { get; set; }
        /// <summary>
        /// False whenever a profile is loading or a search is pending, so CollectionRenderer can
        /// show its loading state instead of the previous result.
        /// </summary>
        public bool isCollectionLoaded = false;
        private ViewMode viewMode = ViewMode.SearchResults;
        private User? profileOwner;
        private UserProfile? profile;
        /// <summary>
        /// Set only in LoadUserProfile from the account manager's friend list; it decides whether
        /// the "Use collection in search" button is drawn.
        /// </summary>
        public bool isFriend = false;
        private SearchModel? searchModel;
        public bool showAlertBanner = true;
        /// <summary>
        /// Passed to the configurator as the allowed modes; these are the three modes the "v" query
        /// value can select.
        /// </summary>
        private readonly List<ViewMode> ViewModes = new()
        {
            ViewMode.SearchResults,
            ViewMode.Grid,
            ViewMode.Masonry
        };

        SearchConfigurator? SearchComponent { get; set; }
        /// <summary>
        /// Starts empty and becomes a one-element sequence holding the owner once loaded, because
        /// the owner itself serves as the collection reference.
        /// </summary>
        IEnumerable<IRef<Collection>> preSelectedCollections = Enumerable.Empty<IRef<Collection>>();

        public SearchResult? searchResult { get; set; }
        #region LifeCycle

        /// <summary>
        /// Skips re-renders until an owner is loaded; BuildRenderTree also returns early after the
        /// title in that case.
        /// </summary>
        protected override bool ShouldRender()
        {
            return profileOwner != null;
        }

        protected override async Task OnParametersSetAsync()
        {
            if (!String.IsNullOrWhiteSpace(Slug))
                await LoadSlug(Slug);
        }

        /// <summary>
        /// A bare /u or /profile with a signed-in user redirects to that user's own slug, which
        /// arrives later through OnParametersSetAsync and LoadSlug.
        /// </summary>
        protected override void OnInitialized()
        {
            if (string.IsNullOrWhiteSpace(Slug) && GlobalState.CurrentUser != null)
            {
                var slug = GlobalState.CurrentUser.StableTextIdentifier();
                navManager.NavigateTo("profile/" + slug);
            }

            // Example: "?v=masonry" selects Masonry, "?v=list" selects SearchResults, and a
            // missing or unknown value keeps the SearchResults default.
            var query = QueryHelpers.ParseQuery(navManager.ToAbsoluteUri(navManager.Uri).Query);
            if (query.TryGetValue("v", out var v))
            {
                switch ((string?)v)
                {
                    case "grid":
                        viewMode = ViewMode.Grid;
                        return;
                    case "masonry":
                        viewMode = ViewMode.Masonry;
                        break;
                    case "list":
                        viewMode = ViewMode.SearchResults;
                        break;
                }
            }
        }
        #endregion LifeCycle
        #region Data Methods

        /// <summary>
        /// Resolves the slug, loads the owner, then re-renders before resetting the configurator so
        /// the reset sees the new preselected collection.
        /// </summary>
        private async Task LoadSlug(string slug)
        {
            IRef<User> userRef;
            //slug can be number or sanities name
            userRef = int.TryParse(slug, out int id) ? AnyRef<User>.Create(id) : StableTextRef.UserFromTextIdentifier(slug);
            await LoadUserProfile(userRef);
            StateHasChanged();
            // On the first load this is null, because the configurator is only rendered once
            // profileOwner is set. On a later slug change it makes the configurator rebuild from
            // the new owner.
            SearchComponent?.OnResetClick();
        }

        private async Task LoadUserProfile(IRef<User> userRef)
        {
            isCollectionLoaded = false;
            profileOwner = await userCache.Get(userRef);
            // The loaded owner is used as the key for the profile cache, so the profile always
            // matches the user just fetched.
            profile = await userProfileCache.Get(profileOwner);
            isFriend = accountManager.Friends.Contains(profileOwner);

            // mark viewed own profile for tutorial
            if(GlobalState.CurrentUser != null)
                if(profileOwner?.Ref == GlobalState.CurrentUser.Ref)
                    TutorialTracker.TrackProgress(TutorialTracker.TutorialStep.ViewedPublicProfile);

            // Set last, after the owner is known, so the configurator receives the owner's
            // collection as its preselection.
            preSelectedCollections = new[] { profileOwner };
        }

        /// <summary>
        /// Handles every model the configurator emits and runs the search only when the model
        /// covers this owner's collection.
        /// </summary>
        private async Task OnSearchModelChanged(SearchModel sm)
        {
            // wait for account data
            if (profileOwner == null)
                return;

            isCollectionLoaded = false;
            // A model without the owner's collection, for example one left over from a previous
            // profile, triggers a reset instead of a search. If the configurator has not been
            // captured yet, the check is passed over and the model is searched as it is.
            if (!sm.Collections.Any(c => c.Identifier == profileOwner.CollectionRef) && SearchComponent != null)
            {
                SearchComponent.OnResetClick();
                return;
            }

            // The model is stored before awaiting the search; isCollectionLoaded turns true only
            // after the result is assigned, so the renderer never pairs the flag with a stale
            // result.
            searchModel = sm;
            searchResult = await searchProvider.Search(sm);
            isCollectionLoaded = true;
        }

        private void OnViewChanged(ViewMode mode)
        {
            viewMode = mode;
            StateHasChanged();
        }

        /// <summary>
        /// Builds a search page link from the current search. It starts from the last executed
        /// request if there is one, adds the owner's collection and the viewer's own, then stores
        /// the model in StateContainer. The saved value travels as the "s" query parameter to the
        /// search page.
        /// </summary>
        private void OnUseInSearchClicked()
        {
            if (profileOwner == null)
                return;

            if (searchResult?.Request != null)
                searchBuilder.Load(searchResult.Request);

            searchBuilder.AddCollections(profileOwner);

            var uriVars = new Dictionary<string, object?> { { "s", StateContainer.Save(searchBuilder.AddMe().Build()) } };
            var uri = navManager.GetUriWithQueryParameters("search", uriVars);
            navManager.NavigateTo(uri);
        }

        private async Task OnGameClicked(IGameEntity game)
        {
            await commonDialogService.ShowGameDetails(game.Meta);
        }
        #endregion Data Methods

        #region Ui Methods
        private void CloseAlert() =>
            showAlertBanner = false;
        #endregion Ui Methods

        #region Rendering
        /// <summary>
        /// Sequence numbers are fixed literals because the diff uses them to match frames between
        /// renders; computing them would break that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // The title is rendered even before the owner loads, falling back to the word
            // "Profile".
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
                title.AddContent(2, $"{profileOwner?.Name ?? "Profile"} | IXVOVEL")));
            builder.CloseComponent();

            if (profileOwner == null)
                return;

            builder.OpenComponent<MudGrid>(3);
            builder.AddAttribute(4, "Justify", Justify.Center);
            builder.AddAttribute(5, "Spacing", 1);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderPageContent);
            builder.CloseComponent();
        }

        private void RenderPageContent(RenderTreeBuilder builder)
        {
            // The banner is only the NotAuthorized content, so signed-in viewers never see it, and
            // signed-out viewers see it until they close it.
            builder.OpenComponent<AuthorizeView>(7);
            builder.AddAttribute(8, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => RenderAlertBanner));
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(27);
            builder.AddAttribute(28, "xs", 12);
            builder.AddAttribute(29, "ChildContent", (RenderFragment)RenderProfileHeader);
            builder.CloseComponent();

            builder.OpenComponent<AdminBadgeComponent>(87);
            builder.AddAttribute(88, "User", profileOwner);
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(90);
            builder.AddAttribute(91, "xs", 12);
            builder.AddAttribute(92, "Class", "mt-2");
            builder.AddAttribute(93, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<SearchConfigurator>(94);
                item.AddAttribute(95, "AllowedViewModes", ViewModes);
                item.AddAttribute(96, "EnableCollectionConfiguration", false);
                item.AddAttribute(97, "PreselectedCollections", preSelectedCollections);
                item.AddAttribute(98, "ViewModeChanged", EventCallback.Factory.Create<ViewMode>(this, OnViewChanged));
                item.AddAttribute(99, "ModelChanged", EventCallback.Factory.Create<SearchModel>(this, OnSearchModelChanged));
                // Captures the configurator so LoadSlug and OnSearchModelChanged can call
                // OnResetClick on it; the reference stays null until this frame first renders.
                item.AddComponentReferenceCapture(100, component => SearchComponent = (SearchConfigurator)component);
                item.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(102);
            builder.AddAttribute(103, "xs", 12);
            builder.AddAttribute(104, "Class", "mt-2");
            builder.AddAttribute(105, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<CollectionRenderer>(106);
                // The renderer receives the loading flag, view mode and result as plain values, so
                // it updates only when this page re-renders, as OnViewChanged and the search
                // callback cause.
                item.AddAttribute(107, "IsLoaded", isCollectionLoaded);
                item.AddAttribute(108, "ViewMode", viewMode);
                item.AddAttribute(109, "SearchResult", searchResult);
                item.AddAttribute(110, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, OnGameClicked));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderAlertBanner(RenderTreeBuilder builder)
        {
            // Once CloseAlert sets showAlertBanner to false, the banner stays hidden for the life
            // of this component instance.
            if (!showAlertBanner)
                return;

            builder.OpenComponent<MudItem>(9);
            builder.AddAttribute(10, "xs", 12);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudAlert>(12);
                item.AddAttribute(13, "Severity", Severity.Success);
                item.AddAttribute(14, "Variant", Variant.Filled);
                item.AddAttribute(15, "ContentAlignment", HorizontalAlignment.Center);
                item.AddAttribute(16, "Square", true);
                item.AddAttribute(17, "Class", "my-2");
                item.AddAttribute(18, "ShowCloseIcon", true);
                // CloseAlert takes no arguments; the factory overload for a parameterless Action
                // ignores the MudAlert the event supplies.
                item.AddAttribute(19, "CloseIconClicked", EventCallback.Factory.Create<MudAlert>(this, CloseAlert));
                item.AddAttribute(20, "ChildContent", (RenderFragment)(alert =>
                {
                    alert.AddMarkupContent(21, "Share your game collection using ");
                    alert.AddMarkupContent(22, "<b>PelraTia</b>.io - ");
                    alert.OpenElement(23, "a");
                    alert.AddAttribute(24, "href", "register");
                    alert.AddContent(25, "Get Started! ~(^-^)~");
                    alert.CloseElement();
                }));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderProfileHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(30);
            builder.AddAttribute(31, "Elevation", 0);
            builder.AddAttribute(32, "Class", "pa-2 justify-center align-start");
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudGrid>(34);
                paper.AddAttribute(35, "Justify", Justify.SpaceAround);
                paper.AddAttribute(36, "Class", "align-center");
                paper.AddAttribute(37, "ChildContent", (RenderFragment)RenderProfileDetails);
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderProfileDetails(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(38);
            // The avatar (3 of 12 columns, or 2 from sm up) and the name item (9, or 10 from sm
            // up) fill one 12-column row at every breakpoint.
            builder.AddAttribute(39, "xs", 3);
            builder.AddAttribute(40, "sm", 2);
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudAvatar>(42);
                item.AddAttribute(43, "ChildContent", (RenderFragment)(avatar =>
                {
                    // Sequence numbers restart at 0 here because they only need to be unique
                    // within this nested fragment.
                    avatar.OpenComponent<MudImage>(0);
                    avatar.AddAttribute(1, "Src", profileOwner?.Image);
                    avatar.CloseComponent();
                }));
                item.AddAttribute(44, "Square", false);
                item.AddAttribute(45, "Class", "my-1 mx-3");
                item.AddAttribute(46, "Style", "max-width: 100%; height: auto; width:100%;");
                item.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(48);
            builder.AddAttribute(49, "xs", 9);
            builder.AddAttribute(50, "sm", 10);
            builder.AddAttribute(51, "ChildContent", (RenderFragment)RenderOwnerName);
            builder.CloseComponent();

            // Badges are drawn only after the profile has loaded and has at least one badge;
            // otherwise the whole row is left out.
            if (profile != null && profile.Badges.Any())
            {
                builder.OpenComponent<MudItem>(80);
                builder.AddAttribute(81, "sm", 12);
                builder.AddAttribute(82, "Class", "d-flex flex-nowrap overflow-auto mx-2 mt-n4");
                builder.AddAttribute(83, "ChildContent", (RenderFragment)(item =>
                {
                    foreach (var badge in profile.Badges)
                    {
                        // One sequence number is reused for each loop pass, which the diff allows;
                        // badges are matched by their position in the list.
                        item.OpenComponent<BadgeComponent>(84);
                        item.AddAttribute(85, "Badge", badge);
                        item.CloseComponent();
                    }
                }));
                builder.CloseComponent();
            }
        }

        private void RenderOwnerName(RenderTreeBuilder builder)
        {
            // Both name blocks are always emitted. The CSS classes show this large one (h2, large
            // friend button) from the sm breakpoint up, and the next one (h4, medium button) below
            // it.
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "flex-row align-center d-none d-sm-flex");
            builder.OpenComponent<MudText>(54);
            builder.AddAttribute(55, "Typo", Typo.h2);
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(text => text.AddContent(57, profileOwner?.Name)));
            builder.CloseComponent();
            builder.OpenComponent<FriendButton>(59);
            builder.AddAttribute(60, "User", profileOwner);
            builder.AddAttribute(61, "Size", Size.Large);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "d-flex flex-row align-center d-sm-none");
            builder.OpenComponent<MudText>(65);
            builder.AddAttribute(66, "Typo", Typo.h4);
            builder.AddAttribute(67, "ChildContent", (RenderFragment)(text => text.AddContent(68, profileOwner?.Name)));
            builder.CloseComponent();
            builder.OpenComponent<FriendButton>(70);
            builder.AddAttribute(71, "User", profileOwner);
            builder.AddAttribute(72, "Size", Size.Medium);
            builder.CloseComponent();
            builder.CloseElement();

            // Only friends of the viewer get the button that copies this collection into a search,
            // as isFriend is set in LoadUserProfile.
            if (isFriend)
            {
                builder.OpenComponent<MudButton>(73);
                builder.AddAttribute(74, "Variant", Variant.Text);
                builder.AddAttribute(75, "Color", Color.Primary);
                builder.AddAttribute(76, "EndIcon", SearchIconSvg);
                builder.AddAttribute(77, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnUseInSearchClicked));
                builder.AddAttribute(78, "ChildContent", (RenderFragment)(button => button.AddContent(79, "Use collection in search")));
                builder.CloseComponent();
            }
        }
        #endregion Rendering

    }
}
