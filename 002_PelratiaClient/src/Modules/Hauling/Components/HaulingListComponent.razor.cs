/*
 * Renders a hauling list as a Blazor component whose markup is built by hand through
 * RenderTreeBuilder. It shows a toolbar with filter checkboxes and add buttons, an optional editor
 * row for a new item, and the list's items split into two columns. The List parameter is the
 * source: each time parameters are set, the filtered Items collection is rebuilt from it and the
 * loading flag is cleared. Adding, editing and deleting items go through the injected list
 * service, which returns a fresh list. That list replaces List and is passed up through
 * ListUpdated. A generic item is only prepared locally in tempItem and is saved by the child
 * editor, whereas a game item is sent to UpdateItem right after the selection dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using Pelratia.Client.Modules.Hauling.Service;
using Pelratia.Shared.Model;
using Pelratia.Client.Dialogs.SelectGame;
using Pelratia.Client.AppState;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Services;
using Microsoft.AspNetCore.Components.Web;
using Grpc.Core;
using MudBlazor;

namespace Pelratia.Client.Modules.Hauling.Components;

/// <summary>
/// The add buttons also require a current user whose Ref is positive; see RenderToolbar.
/// </summary>
[Authorize]
public class HaulingListComponent : ComponentBase
{
    private const string CancelIcon = Icons.Material.Filled.Cancel;
    private const string MiscellaneousIcon = Icons.Material.Filled.AddComment;
    private const string AddIcon = Icons.Material.Filled.Add;

    [Inject] ThemeSwitcher themeSwitcher { get; set; } = default!;
    /// <summary>
    /// Used only to report a failed delete.
    /// </summary>
    [Inject] INotificationService notification { get; set; } = default!;
    [Inject] private IHaulingListService ListService { get; set; } = default!;
    [Inject] private SelectGameDialogFactory SelectGameDialog { get; set; } = default!;

    [Parameter, EditorRequired] public HaulingList List { get; set; } = default!;
    [Parameter] public EventCallback<HaulingList> ListUpdated { get; set; }

    /// <summary>
    /// While true, the item area renders skeleton placeholders instead of the columns; it is raised
    /// around submit and delete calls.
    /// </summary>
    private bool isLoading = true;
    private bool showGames = true;
    private bool showOtherItems = true;
    /// <summary>
    /// Holds either List.Items itself, when both filters are on, or a filtered array copy of it.
    /// </summary>
    private ICollection<HaulingItem> Items = Array.Empty<HaulingItem>();
    private bool isAdding = false;
    /// <summary>
    /// The unsaved generic item; while it is non-null an editor row is rendered above the items.
    /// </summary>
    private HaulingItem? tempItem;

    /// <summary>
    /// Runs whenever the parent supplies parameters, so the current filter settings are reapplied
    /// to the newly passed List.
    /// </summary>
    protected override void OnParametersSet()
    {
        UpdateFilteredItems();
        isLoading = false;
    }

    /// <summary>
    /// Each disabled filter removes one item type. For example, with games hidden and other items
    /// shown, a list of two game instances and three generic items yields an array of the three
    /// generic items. With both shown, no copy is made.
    /// </summary>
    private void UpdateFilteredItems()
    {
        Items = List.Items;
        if (!showGames)
        {
            Items = Items.Where(it => it.Type != HaulingItemType.Gameinstance).ToArray();
        }
        if (!showOtherItems)
        {
            Items = Items.Where(it => it.Type != HaulingItemType.Generic).ToArray();
        }
    }

    /// <summary>
    /// Handlers wired through EventCallback.Factory cause a re-render after they return, so the
    /// refiltered Items appears without an explicit StateHasChanged.
    /// </summary>
    private void OnShowGamesCheck(bool isChecked)
    {
        showGames = isChecked;
        UpdateFilteredItems();
    }

    private void OnShowOtherCheck(bool isChecked)
    {
        showOtherItems = isChecked;
        UpdateFilteredItems();
    }

    /// <summary>
    /// Only builds the item in memory; nothing reaches the service until the child editor raises
    /// ItemUpdated, which OnItemSubmitted handles. The isAdding guard keeps at most one pending
    /// item.
    /// </summary>
    private void OnAddGenericItemClick()
    {
        if (isAdding)
            return;

        if (GlobalState.CurrentUser == null)
            return;

        tempItem = new HaulingItem
        {
            ListRef = List.Ref,
            Type = HaulingItemType.Generic,
            UserRef = GlobalState.CurrentUser!.Ref
        };
        isAdding = true;
    }

    private async Task OnAddGameInstanceClick()
    {
        if (isAdding)
            return;

        if (GlobalState.CurrentUser == null)
            return;

        // When a selection is made, only the first selected game is used; without a selection
        // nothing happens and isAdding stays unchanged.
        var gameResult = await SelectGameDialog.ShowForOwnCollection(false);
        if (gameResult.HasSelection)
        {
            var selectedGame = gameResult.Games?.FirstOrDefault();
            if (selectedGame == null)
                return;
            var item = new HaulingItem
            {
                ListRef = List.Ref,
                Type = HaulingItemType.Gameinstance,
                UserRef = GlobalState.CurrentUser!.Ref,
                GameInstanceRef = new GameInstanceRef
                {
                    InstanceRef = selectedGame.Game.Ref,
                    MetaRef = selectedGame.Meta.Ref,
                    Owner = new OwnerRef
                    {
                        UserRef = selectedGame.Owner.Ref
                    }
                }
            };
            // The item returned by the service, not the local one, is passed on, so the list
            // reload is keyed on the saved item.
            item = await ListService.UpdateItem(item);
            await OnItemSubmitted(item);
        }
    }

    /// <summary>
    /// Serves both the toolbar Cancel button and the editor's EditCancelled; the item passed by
    /// EditCancelled is ignored.
    /// </summary>
    private void OnCancelAddClick()
    {
        isAdding = false;
        tempItem = null;
    }

    /// <summary>
    /// The pending add is cleared before the reload, so the editor row disappears and skeletons
    /// show until the new list arrives.
    /// </summary>
    private async Task OnItemSubmitted(HaulingItem item)
    {
        isLoading = true;
        isAdding = false;
        tempItem = null;
        await OnItemUpdated(item);
        isLoading = false;
    }

    /// <summary>
    /// Replaces the local List with the reloaded one and hands it to the parent. Items is not
    /// recomputed here; it is rebuilt by OnParametersSet or a filter toggle.
    /// </summary>
    private async Task OnItemUpdated(HaulingItem item)
    {
        List = await ListService.GetList(item, false);
        await ListUpdated.InvokeAsync(List);
    }

    /// <summary>
    /// Only RpcException is caught and reported; in that case List keeps its previous value and
    /// isLoading is reset.
    /// </summary>
    private async Task OnItemDeleted(HaulingItem item)
    {
        isLoading = true;
        try
        {
            List = await ListService.RemoveItem(List, item);
            await ListUpdated.InvokeAsync(List);
        }
        catch (RpcException ex)
        {
            notification.Error("Failed to deleted item!", ex);
        }
        isLoading = false;
    }

    /// <summary>
    /// Sequence numbers are fixed per source position, as Blazor's diffing expects, so loop
    /// iterations reuse the same numbers for each repeated MudItem.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Spacing", 1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "xs", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)RenderToolbar);
            grid.CloseComponent();

            if (tempItem != null)
            {
                grid.OpenComponent<MudItem>(6);
                grid.AddAttribute(7, "xs", 12);
                grid.AddAttribute(8, "ChildContent", (RenderFragment)RenderNewItem);
                grid.CloseComponent();
            }

            // One skeleton is drawn per currently filtered item; for example, five items give five
            // placeholders. The return skips the columns entirely.
            if (isLoading)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    grid.OpenComponent<MudItem>(9);
                    grid.AddAttribute(10, "xs", 12);
                    grid.AddAttribute(11, "sm", 6);
                    grid.AddAttribute(12, "ChildContent", (RenderFragment)(cell =>
                    {
                        cell.OpenComponent<MudSkeleton>(13);
                        cell.AddAttribute(14, "SkeletonType", SkeletonType.Rectangle);
                        cell.AddAttribute(15, "Height", "120px");
                        cell.AddAttribute(16, "Animation", Animation.Wave);
                        cell.CloseComponent();
                    }));
                    grid.CloseComponent();
                }
                return;
            }

            for (int column = 0; column < 2; column++)
            {
                // The for-loop variable is a single variable shared by all iterations, and the
                // lambda runs later during rendering. Copying it gives each column its own value;
                // without the copy, both lambdas would see 2.
                int currentColumn = column;
                grid.OpenComponent<MudItem>(17);
                grid.AddAttribute(18, "xs", 12);
                grid.AddAttribute(19, "sm", 6);
                grid.AddAttribute(20, "ChildContent", (RenderFragment)(cell => RenderColumn(cell, currentColumn)));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "Class", "pa-2 mt-2 mb-3");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudGrid>(4);
            paper.AddAttribute(5, "Spacing", 1);
            paper.AddAttribute(6, "Justify", Justify.SpaceBetween);
            paper.AddAttribute(7, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudItem>(8);
                row.AddAttribute(9, "xs", 12);
                row.AddAttribute(10, "sm", 6);
                row.AddAttribute(11, "ChildContent", (RenderFragment)RenderFilters);
                row.CloseComponent();

                // The lifted comparison is false when CurrentUser is null, so the add buttons are
                // hidden for a missing user as well as for a non-positive Ref.
                if (GlobalState.CurrentUser?.Ref > 0)
                {
                    row.OpenComponent<MudItem>(12);
                    row.AddAttribute(13, "xs", 12);
                    row.AddAttribute(14, "sm", 6);
                    row.AddAttribute(15, "ChildContent", (RenderFragment)RenderAddButtons);
                    row.CloseComponent();
                }
            }));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderFilters(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row align-center");

        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.button);
        builder.AddAttribute(4, "Class", "ml-2");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, "Filter:")));
        builder.CloseComponent();
        // Whitespace between the controls keeps the inline spacing that plain markup would
        // produce.
        builder.AddMarkupContent(7, "\n                        ");

        builder.OpenComponent<MudCheckBox<bool>>(8);
        builder.AddAttribute(9, "Value", showGames);
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<bool>(this, OnShowGamesCheck));
        builder.AddAttribute(11, "Label", "Games");
        builder.AddAttribute(12, "Class", "mt-n1");
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\n                        ");

        builder.OpenComponent<MudCheckBox<bool>>(14);
        builder.AddAttribute(15, "Value", showOtherItems);
        builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<bool>(this, OnShowOtherCheck));
        builder.AddAttribute(17, "Label", "Other items");
        builder.AddAttribute(18, "Class", "mt-n1");
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderAddButtons(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row align-center mud-width-full justify-end pt-1");

        // While an item is pending, only Cancel is offered. Together with the isAdding guards in
        // the click handlers, this prevents a second add from starting.
        if (isAdding)
        {
            builder.OpenComponent<MudButton>(2);
            builder.AddAttribute(3, "EndIcon", CancelIcon);
            builder.AddAttribute(4, "Color", Color.Warning);
            builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelAddClick));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(7, "Cancel")));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudButton>(8);
            builder.AddAttribute(9, "EndIcon", MiscellaneousIcon);
            builder.AddAttribute(10, "Color", Color.Secondary);
            builder.AddAttribute(11, "Class", "mr-2");
            builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddGenericItemClick));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, "Miscellaneous")));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n                                ");

            builder.OpenComponent<MudButton>(16);
            builder.AddAttribute(17, "EndIcon", AddIcon);
            builder.AddAttribute(18, "Color", Color.Primary);
            builder.AddAttribute(19, "Class", "mr-1");
            builder.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddGameInstanceClick));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(text => text.AddContent(22, "Game")));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    private void RenderNewItem(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Justify", Justify.Center);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "xs", 12);
            grid.AddAttribute(5, "sm", 6);
            grid.AddAttribute(6, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<HaulingItemComponent>(7);
                cell.AddAttribute(8, "Item", tempItem);
                // The new item's save goes to OnItemSubmitted rather than OnItemUpdated, so the
                // pending state is cleared as well.
                cell.AddAttribute(9, "ItemUpdated", EventCallback.Factory.Create<HaulingItem>(this, OnItemSubmitted));
                cell.AddAttribute(10, "EditCancelled", EventCallback.Factory.Create<HaulingItem>(this, OnCancelAddClick));
                cell.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderColumn(RenderTreeBuilder builder, int column)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Spacing", 1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            // Items alternate between columns by index: with five items, column 0 gets indices 0,
            // 2 and 4 and column 1 gets 1 and 3, so reading left to right follows list order.
            foreach (var item in Items.Where((_, index) => index % 2 == column))
            {
                grid.OpenComponent<MudItem>(3);
                grid.AddAttribute(4, "xs", 12);
                grid.AddAttribute(5, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<HaulingItemComponent>(6);
                    cell.AddAttribute(7, "Item", item);
                    // Edits to existing items reload the list without raising isLoading, so no
                    // skeletons are shown for them.
                    cell.AddAttribute(8, "ItemUpdated", EventCallback.Factory.Create<HaulingItem>(this, OnItemUpdated));
                    cell.AddAttribute(9, "DeleteClicked", EventCallback.Factory.Create<HaulingItem>(this, OnItemDeleted));
                    cell.CloseComponent();
                }));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
