/*
 * Renders the app's navigation drawer in C# instead of markup, and shows it only to authorized
 * users through AuthorizeView. BuildRenderTree nests BuildDrawer, BuildMenu, BuildMenuItems and
 * BuildMoreItems as render fragments, and every link goes through AddNavLink. The drawer settings,
 * isExpanded and isGroupExpanded are shared state: SetMobile fills them from
 * GlobalState.IsMobileMode at initialization and again in ExpandMobile, and callbacks from the
 * drawer and the group write changes back into them.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Client.AppState;
using Pelratia.Client.Security;
using Pelratia.Client.Shared.Contexts;
using MudBlazor;
using Pelratia.Client.Services;
using System;

namespace Pelratia.Client.Shared.Components
{
    [Authorize]
    public class NavigationMenu : ComponentBase
    {
        private const string ExpandLessIcon = Icons.Material.Filled.ExpandLess;
        private const string ExpandMoreIcon = Icons.Material.Filled.ExpandMore;
        private const string LogoutIcon = Icons.Material.Filled.Logout;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [Inject]
        private SecurityService SecurityService { get; set; } = null!;

        [Inject]
        private ThemeSwitcher themeSwitcher { get; set; }

        [Inject]
        private INotificationService notification { get; set; } = null!;

        /// <summary>
        /// The initial true is replaced by SetMobile in OnInitialized, and the drawer's OpenChanged
        /// callback writes it back.
        /// </summary>
        private bool isExpanded = true;
        private bool isGroupExpanded = false;

        private DrawerClipMode DrawerClipMode = DrawerClipMode.Always;
        private DrawerVariant DrawerVariant = DrawerVariant.Mini;
        private Anchor Anchor;

        protected override void OnInitialized()
        {
            SetMobile(GlobalState.IsMobileMode);
        }

        public void ExpandMobile()
        {
            // Re-reads the mode so the variant and anchor match it, then forces the drawer open
            // even in mobile mode, where SetMobile alone would close it.
            SetMobile(GlobalState.IsMobileMode);
            Console.WriteLine(GlobalState.IsMobileMode);
            isExpanded = true;
            // Queues a re-render so the changed fields reach MudDrawer; without it the drawer
            // stays as it was until some other render.
            this.StateHasChanged();
        }

        /// <summary>
        /// Example: true gives a Temporary, unclipped drawer anchored at the bottom and closed;
        /// false gives a Responsive, clipped drawer on the left and open.
        /// </summary>
        private void SetMobile(bool mobileMode)
        {
            DrawerClipMode = mobileMode ? DrawerClipMode.Never : DrawerClipMode.Always;
            DrawerVariant = mobileMode ? DrawerVariant.Temporary : DrawerVariant.Responsive;
            Anchor = mobileMode ? Anchor.Bottom : Anchor.Left;
            isExpanded = !mobileMode;
        }

        private void Collapse()
        {
            isExpanded = false;
            // Also closes the More group, so the drawer next opens with it collapsed.
            isGroupExpanded = false;
        }

        private void Navigate(string path)
        {
            // In mobile mode the temporary drawer is closed before leaving the page; on desktop it
            // stays as it is.
            if (GlobalState.IsMobileMode)
            {
                Collapse();
            }
            NavigationManager.NavigateTo(path);
        }

        private async void Logout()
        {
            await SecurityService.LogoutAsync();
            NavigationManager.NavigateTo("login");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The drawer is produced only in the Authorized fragment, so unauthenticated users get
            // nothing; the authentication context is ignored.
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => BuildDrawer));
            builder.CloseComponent();
        }

        private void BuildDrawer(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "ClipMode", DrawerClipMode);
            builder.AddAttribute(2, "Anchor", Anchor);
            builder.AddAttribute(3, "Variant", DrawerVariant);
            builder.AddAttribute(4, "Elevation", 1);
            // Open and OpenChanged form a two-way binding, and a callback created with this as
            // receiver re-renders the component after isExpanded is updated.
            builder.AddAttribute(5, "Open", isExpanded);
            builder.AddAttribute(6, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => isExpanded = value));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildMenu);
            builder.CloseComponent();
        }

        private void BuildMenu(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudNavMenu>(0);
            builder.AddAttribute(1, "Color", Color.Primary);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildMenuItems);
            builder.CloseComponent();
        }

        private void BuildMenuItems(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals per call site, so Blazor's diff can match each
            // link across renders.
            AddNavLink(builder, 0, "Home", Color.Primary, Constants.PageIcons.Home, () => Navigate("home"), "Home");
            AddNavLink(builder, 1, "Profile", Color.Primary, Constants.PageIcons.Profile, () => Navigate("profile"), "Profile");
            AddNavLink(builder, 2, "Search", Color.Primary, Constants.PageIcons.Search, () => Navigate("search"), "Search");
            AddNavLink(builder, 3, "Collection", Color.Primary, Constants.PageIcons.Collection, () => Navigate("collection"), "Collection");
            AddNavLink(builder, 4, "Friends", Color.Primary, Constants.PageIcons.Friends, () => Navigate("friends"), "Friends");
            AddNavLink(builder, 5, "Events", Color.Secondary, Constants.PageIcons.GameEvent, () => Navigate("event"), content =>
            {
                content.AddContent(0, "Game Events (");
                // Raw markup is inserted as HTML without encoding and bolds the word inside the
                // parentheses.
                content.AddMarkupContent(1, "<b>NEW</b>)");
            });
            AddNavLink(builder, 6, "Settings", Color.Primary, Constants.PageIcons.Account, () => Navigate("account"), "Settings");

            // The divider appears only in mobile mode, and the group keeps sequence 10 either way,
            // so the diff stays stable.
            if (GlobalState.IsMobileMode)
            {
                builder.OpenComponent<MudDivider>(7);
                builder.AddAttribute(8, "DividerType", DividerType.Middle);
                builder.AddAttribute(9, "Class", "ma-2");
                builder.CloseComponent();
            }

            builder.OpenComponent<MudNavGroup>(10);
            // HideExpandIcon hides MudBlazor's own chevron; this icon and the More/Less title take
            // its place and follow isGroupExpanded.
            builder.AddAttribute(11, "Icon", isGroupExpanded ? ExpandLessIcon : ExpandMoreIcon);
            builder.AddAttribute(12, "Title", isGroupExpanded ? "Less" : "More");
            builder.AddAttribute(13, "HideExpandIcon", true);
            builder.AddAttribute(14, "Expanded", isGroupExpanded);
            builder.AddAttribute(15, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => isGroupExpanded = value));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)BuildMoreItems);
            builder.CloseComponent();
        }

        private void BuildMoreItems(RenderTreeBuilder builder)
        {
            // External addresses also go through Navigate, so in mobile mode the drawer collapses
            // before the app is left.
            AddNavLink(builder, 0, "Donate", Color.Default, Constants.PageIcons.Donate, () => Navigate("https://ko-fi.com/example"), "Support Hosting");
            AddNavLink(builder, 1, "Feedback", Color.Default, Constants.PageIcons.Discord, () => Navigate("https://discord.gg/example"), "Feedback");
            AddNavLink(builder, 2, "Blog", Color.Default, Constants.PageIcons.Blog, () => Navigate("https://blog.example/tag/boardgames/"), "Blog");
            AddNavLink(builder, 3, "About", Color.Default, Constants.PageIcons.About, () => Navigate("about"), "About");
            // Logout is passed directly as the click action, so it skips Navigate and does not
            // collapse the drawer first.
            AddNavLink(builder, 4, "Logout", Color.Default, LogoutIcon, Logout, "Logout");
        }

        private void AddNavLink(RenderTreeBuilder builder, int sequence, string title, Color iconColor, string icon, Action onClick, string text)
        {
            // Wraps plain text as a fragment so both overloads share one rendering path.
            AddNavLink(builder, sequence, title, iconColor, icon, onClick, content => content.AddContent(0, text));
        }

        private void AddNavLink(RenderTreeBuilder builder, int sequence, string title, Color iconColor, string icon, Action onClick, RenderFragment childContent)
        {
            // The region gives each link its own sequence scope, so the inner numbers 0 to 5
            // repeat for every link while the outer sequence tells the links apart.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudNavLink>(0);
            builder.AddAttribute(1, "title", title);
            builder.AddAttribute(2, "IconColor", iconColor);
            builder.AddAttribute(3, "Icon", icon);
            builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(5, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
