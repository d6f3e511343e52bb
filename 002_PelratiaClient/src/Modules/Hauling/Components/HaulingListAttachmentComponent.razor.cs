/*
 * Shows a summary card for the hauling list attached to an event, or an empty state with a button
 * to create one. OnParametersSetAsync loads the list through the injected service whenever ListRef
 * is set. BuildRenderTree then picks the summary or the empty branch from the loaded list. From
 * the summary, OnViewClick navigates to the list's page. From the empty state, OnCreateClick saves
 * a new list for the event, reports it through ListRefChanged and then navigates through
 * OnViewClick. isLoading, set only during creation, replaces the whole card with a progress bar.
 */
using Pelratia.Client.Components.Common;
using Pelratia.Client.Modules.Hauling.Service;
using Pelratia.Client.Pages;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Modules.Hauling.Components
{
    /// <summary>
    /// A card representing a hauling list attachment in an event.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    public class HaulingListAttachmentComponent : ComponentBase
    {
        private const string SendIcon = Icons.Material.Filled.Send;
        private const string AddIcon = Icons.Material.Filled.Add;

        [Inject] public IHaulingListService Service { get; set; } = null!;
        [Inject] ThemeSwitcher themeSwitcher { get; set; } = null!;
        [Inject] INotificationService notification { get; set; } = null!;
        [Inject] NavigationManager NavManager { set; get; } = null!;
        [Parameter][EditorRequired] public IRef<GameEvent> EventRef { get; set; } = null!;
        [Parameter][EditorRequired] public IRef<HaulingList> ListRef { get; set; } = null!;
        [Parameter] public EventCallback<IRef<HaulingList>> ListRefChanged { get; set; }
        private bool isLoading;
        private HaulingList? list = null;
        private bool hasList => list != null;
        /// <summary>
        /// Both counts are recomputed from list.Items on every access, which means on every render.
        /// Items of [Gameinstance, Gameinstance, Generic] give gameCount 2 and otherCount 1.
        /// </summary>
        private int gameCount => list != null ? list.Items.Where(i => i.Type == HaulingItemType.Gameinstance).Count() : 0;
        private int otherCount => list != null ? list.Items.Where(i => i.Type == HaulingItemType.Generic).Count() : 0;
        /// <summary>
        /// This runs each time the parent supplies parameters, so the list is fetched again on each
        /// change. When ListRef is null, list keeps whatever value it already had.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (ListRef != null)
                list = await Service.GetList(ListRef);
            isLoading = false;
        }

        /// <summary>
        /// NavigateTo resolves the relative "haul/..." path against the app's base URI. Without a
        /// loaded list or a ListRef, clicking does nothing.
        /// </summary>
        private void OnViewClick()
        {
            if (list == null || ListRef == null)
                return;
            var urlIdentifier = ListRef?.ToUrlIdentifier();
            NavManager.NavigateTo($"haul/{urlIdentifier}");
        }

        /// <summary>
        /// Returning early when a list is already loaded keeps a second click from creating a
        /// second list for the same event.
        /// </summary>
        private async Task OnCreateClick()
        {
            if (list != null)
                return;
            // if not list ref, create list on server and send it back to us
            isLoading = true;
            try
            {
                // Only the owning event's identifier is filled in. The list object that UpdateList
                // returns is the one kept and used as the new ListRef.
                var newList = new HaulingList()
                {
                    GameEventRef = EventRef.Identifier
                };
                list = await Service.UpdateList(newList);
                // ListRef must be set before OnViewClick, which returns without navigating when
                // ListRef is null. ListRefChanged tells a bound parent of the new list; the parent
                // can replace it on its next render.
                ListRef = list;
                await ListRefChanged.InvokeAsync(ListRef);
                OnViewClick();
            }
            catch (Grpc.Core.RpcException e) 
            {
                notification.Error("Failed to create HaulingList!", e);
            }
            isLoading = false;
        }

        /// <summary>
        /// Each sequence number is a fixed literal tied to its source position, which lets Blazor's
        /// diff match nodes between renders. Gaps in the numbering are allowed, but the same call
        /// must keep the same number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (isLoading)
            {
                builder.OpenComponent<MudProgressLinear>(0);
                builder.AddAttribute(1, "Indeterminate", true);
                builder.AddAttribute(2, "Class", "my-2");
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudGrid>(3);
            builder.AddAttribute(4, "Class", "pa-1");
            // This fragment runs when MudGrid renders its content, so hasList is read at that
            // moment and not when the outer tree is built.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(grid =>
            {
                if (hasList)
                    RenderListSummary(grid);
                else
                    RenderEmptyState(grid);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the two counts as lines stacked on the left, with a right-aligned button that
        /// calls OnViewClick.
        /// </summary>
        private void RenderListSummary(RenderTreeBuilder grid)
        {
            grid.OpenComponent<MudItem>(6);
            grid.AddAttribute(7, "xs", 12);
            grid.AddAttribute(8, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenElement(9, "div");
                item.AddAttribute(10, "class", "d-flex flex-row align-center justify-between pa-1");

                item.OpenElement(11, "div");
                item.AddAttribute(12, "class", "d-flex flex-column align-start");

                item.OpenComponent<MudText>(13);
                item.AddAttribute(14, "Typo", Typo.body1);
                item.AddAttribute(15, "ChildContent", (RenderFragment)(text =>
                {
                    // With gameCount 3, this reads "Participants are bringing 3 games", with the
                    // number in bold.
                    text.AddContent(16, "Participants are bringing ");
                    text.OpenElement(17, "b");
                    text.AddContent(18, gameCount);
                    text.CloseElement();
                    text.AddContent(19, " games");
                }));
                item.CloseComponent();

                item.OpenComponent<MudText>(21);
                item.AddAttribute(22, "Typo", Typo.body1);
                item.AddAttribute(23, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(24, "and ");
                    text.OpenElement(25, "b");
                    text.AddContent(26, otherCount);
                    text.CloseElement();
                    text.AddContent(27, " other items");
                }));
                item.CloseComponent();

                item.CloseElement();

                item.OpenElement(29, "div");
                item.AddAttribute(30, "class", "d-flex flex-row align-center ml-auto");

                item.OpenComponent<MudButton>(31);
                item.AddAttribute(32, "Color", Color.Secondary);
                item.AddAttribute(33, "Variant", Variant.Text);
                item.AddAttribute(34, "EndIcon", SendIcon);
                item.AddAttribute(35, "Class", "mr-1");
                // Passing this as the receiver makes the component re-render after the handler
                // completes.
                item.AddAttribute(36, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnViewClick));
                item.AddAttribute(37, "ChildContent", (RenderFragment)(button => button.AddContent(38, "View hauled items")));
                item.CloseComponent();

                item.CloseElement();

                item.CloseElement();
            }));
            grid.CloseComponent();
        }

        /// <summary>
        /// Emits two full-width grid items: a centred grey message, then a right-aligned Create
        /// button.
        /// </summary>
        private void RenderEmptyState(RenderTreeBuilder grid)
        {
            grid.OpenComponent<MudItem>(39);
            grid.AddAttribute(40, "xs", 12);
            grid.AddAttribute(41, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<CenteringBox>(42);
                item.AddAttribute(43, "Class", "mt-6");
                item.AddAttribute(44, "Style", "color:" + Colors.Gray.Lighten1 + ";");
                item.AddAttribute(45, "ChildContent", (RenderFragment)(box =>
                {
                    box.OpenComponent<MudText>(46);
                    box.AddAttribute(47, "Typo", Typo.h3);
                    box.AddAttribute(48, "Class", "pb-4");
                    // AddMarkupContent inserts the string as raw markup, whereas AddContent would
                    // HTML-encode it as text.
                    box.AddAttribute(49, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(50, "¯\\_(ツ)_/¯")));
                    box.CloseComponent();

                    box.OpenComponent<MudText>(52);
                    box.AddAttribute(53, "Typo", Typo.body1);
                    box.AddAttribute(54, "ChildContent", (RenderFragment)(text => text.AddContent(55, "No one has commited to hauling anything yet.")));
                    box.CloseComponent();

                    box.OpenComponent<MudText>(57);
                    box.AddAttribute(58, "Typo", Typo.body1);
                    box.AddAttribute(59, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(60, "You can set up a hauling list here ↘")));
                    box.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(62);
            grid.AddAttribute(63, "xs", 12);
            grid.AddAttribute(64, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudButton>(65);
                item.AddAttribute(66, "Color", Color.Primary);
                item.AddAttribute(67, "Variant", Variant.Text);
                item.AddAttribute(68, "EndIcon", AddIcon);
                item.AddAttribute(69, "Class", "ml-auto");
                // This button is only shown while no list is loaded, which fits OnCreateClick's
                // own early return.
                item.AddAttribute(70, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCreateClick));
                item.AddAttribute(71, "ChildContent", (RenderFragment)(button => button.AddContent(72, "Create list")));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }
    }
}
