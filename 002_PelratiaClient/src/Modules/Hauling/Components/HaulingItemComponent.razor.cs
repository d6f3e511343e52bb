/*
 * Shows one hauling-list item as a card that can be viewed, edited, saved or deleted. When
 * parameters arrive, it fills the display fields from the item's type: game items look up their
 * game through a cached repo, and generic items use their own text. It then loads the owner's chip
 * and clears the loading flag. BuildRenderTree reads isLoading and isEditing to choose a skeleton,
 * an edit card bound to Item.Text, or a read card whose actions only the owner sees. Save sends
 * the item through the hauling service and raises ItemUpdated. Cancel restores the earlier text,
 * and delete only raises DeleteClicked, so the parent does the removal.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Shared.Model;
using Pelratia.Client.Modules.Hauling.Service;
using Pelratia.Client.Model;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Grpc.Core;
using MudBlazor;

namespace Pelratia.Client.Modules.Hauling.Components; 

[Authorize]
public class HaulingItemComponent : ComponentBase {

    private const string EditingIcon = Icons.Material.Rounded.Edit;
    private const string CancelIcon = Icons.Material.Filled.Cancel;
    private const string SaveIcon = Icons.Material.Filled.Save;
    private const string DeleteIcon = Icons.Material.Filled.Delete;
    private const string EditIcon = Icons.Material.Filled.Edit;

    [Inject]
    private CachedProxyRepo<User> UserRepo { get; set; }
    
    [Inject]
    private CachedProxyRepo<GameMeta> GameRepo { get; set; }
    
    [Inject]
    private IHaulingListService Service { get; set; }

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private INotificationService notification { get; set; }
    
    [Parameter]
    [EditorRequired]
    public HaulingItem Item { get; set; }

    [Parameter] 
    public EventCallback<HaulingItem> ItemUpdated { get; set; }

    [Parameter]
    public EventCallback<HaulingItem> EditCancelled { get; set; }

    [Parameter]
    public EventCallback<HaulingItem> DeleteClicked { get; set; }

    /// <summary>
    /// Evaluated on every access, so it follows the current user and the current Item. It gates
    /// OnEditClick and decides whether the delete and edit buttons are rendered.
    /// </summary>
    private bool CanEdit => Item?.UserRef == AppState.GlobalState.CurrentUser?.Ref;

    /// <summary>
    /// Starts true so the first render is a skeleton until OnParametersSetAsync has filled the
    /// fields below.
    /// </summary>
    private bool isLoading = true;
    private bool isEditing;
    
    private string title = "";
    private string textContent = "";

    private Color typeColor = Color.Primary;
    /// <summary>
    /// These defaults match a game item and are overwritten by SetGameInfo or SetGenericInfo. If
    /// Item.Type matches neither case, these defaults and the empty title remain.
    /// </summary>
    private string typeSymbol = "G";

    /// <summary>
    /// Only SetGameInfo assigns this, and it is only read when the item is a game instance.
    /// </summary>
    private string imageSrc = "";

    private CollectionChip userChip;
    
    /// <summary>
    /// Holds Item.Text as it was when editing began. The text field writes into Item.Text while
    /// typing, so this copy is the only way back.
    /// </summary>
    private string prevText = "";

    /// <summary>
    /// Runs on every parameter set, so a new Item reloads both the type info and the user chip.
    /// isLoading is never set back to true here, so on later updates the previous content stays
    /// visible until loading ends.
    /// </summary>
    protected override async Task OnParametersSetAsync() {
        // A Ref of zero or below marks an unsaved item, which opens directly in edit mode.
        // isEditing is never cleared here, so a card already editing stays in edit mode when
        // parameters change.
        if (Item.Ref <= 0) { // Prepare editing for new items
            isEditing = true;
        }
        
        await UpdateInfo(Item);
        
        userChip = await LoadUserChip(Item);
        
        isLoading = false;
    }

    private void OnEditClick() {
        if (!CanEdit) return;
        
        isEditing = true;
        prevText = Item.Text;
    }
    
    /// <summary>
    /// Cancel puts back the captured text. For a new item that opened in edit mode, OnEditClick
    /// never ran, so prevText is still "" and Item.Text becomes "". The callback is not awaited, so
    /// the parent's handler may still be running when this returns.
    /// </summary>
    private void OnCancelClick() {
        Item.Text = prevText;
        isEditing = false;
        EditCancelled.InvokeAsync(Item);
    }
    
    /// <summary>
    /// Item is replaced by the service's result, so the parent's ItemUpdated handler and any
    /// further edits work on that returned object. Only RpcException is caught; in that case
    /// isEditing stays true so the typed text remains in the field. Any other exception propagates
    /// before isLoading is reset.
    /// </summary>
    private async Task OnSaveClick() {
        isLoading = true;
        try {
            Item = await Service.UpdateItem(Item);
            await ItemUpdated.InvokeAsync(Item);
            isEditing = false;
        }
        catch (RpcException exception) {
            notification.Error("Failed to update item!", exception);
        }
        isLoading = false;
    }
    
    /// <summary>
    /// Delete only notifies the parent. The skeleton shows while the awaited callback runs, and
    /// this component removes nothing itself.
    /// </summary>
    private async Task OnDeleteClick() {
        isLoading = true;
        await DeleteClicked.InvokeAsync(Item);
        isLoading = false;
    }
    
    private async Task<CollectionChip> LoadUserChip(HaulingItem item) {
        // A user missing from the cache is fetched. When no chip results, the avatar is skipped in
        // the header.
        return CollectionChip.FromUser(await UserRepo.Get(item), CanEdit);
    }

    /// <summary>
    /// Item types other than these two fall through, leaving the field defaults untouched.
    /// </summary>
    private async Task UpdateInfo(HaulingItem item) {
        switch (item.Type) {
            case HaulingItemType.Gameinstance:
                await SetGameInfo(item);
                break;
            case HaulingItemType.Generic:
                SetGenericInfo(item);
                break;
        }
    }

    private void SetGenericInfo(HaulingItem item) {
        title = "Other";
        textContent = item.Text;
        
        typeColor = Color.Secondary;
        typeSymbol = "O";
    }

    private async Task SetGameInfo(HaulingItem item) {
        title = "Game";
        
        typeColor = Color.Primary;
        typeSymbol = "G";

        // The game repo is keyed by the instance's MetaRef, not by the instance itself, so several
        // instances of one game resolve to the same cached GameMeta.
        var gameRef = AnyRef<GameMeta>.Create(item.GameInstanceRef.MetaRef);
        // Like the user lookup, this fetches a game missing from the cache.
        var game = await GameRepo.Get(gameRef);

        // A game the repo does not return shows as "<unknown>" instead of failing.
        textContent = game?.Title ?? "<unknown>";
        // An empty string is kept when the game has no header image, and the media block still
        // renders with it.
        imageSrc = game?.Image?.HeaderOrFallback?.Source ?? "";
    }

    /// <summary>
    /// Checks run in order: loading first, then editing, then the read card. Each Open/AddAttribute
    /// call site uses a fixed sequence number, which Blazor's diffing uses to match frames between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        if (isLoading) {
            builder.OpenComponent<MudSkeleton>(0);
            builder.AddAttribute(1, "SkeletonType", SkeletonType.Rectangle);
            builder.AddAttribute(2, "Height", "40px");
            builder.CloseComponent();
            return;
        }

        // Edit layout: a header with an edit icon, a prompt, cancel and save actions, and a
        // multi-line text field for the item's text.
        if (isEditing) {
            builder.OpenComponent<MudCard>(3);
            builder.AddAttribute(4, "Elevation", 0);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(card => {
                card.OpenComponent<MudCardHeader>(6);
                card.AddAttribute(7, "CardHeaderAvatar", (RenderFragment)(avatar => {
                    avatar.OpenComponent<MudAvatar>(8);
                    avatar.AddAttribute(9, "Color", Color.Success);
                    avatar.AddAttribute(10, "Size", Size.Medium);
                    avatar.AddAttribute(11, "ChildContent", (RenderFragment)(icon => {
                        icon.OpenComponent<MudIcon>(12);
                        icon.AddAttribute(13, "Icon", EditingIcon);
                        icon.AddAttribute(14, "Color", Color.Dark);
                        icon.AddAttribute(15, "Size", Size.Medium);
                        icon.CloseComponent();
                    }));
                    avatar.CloseComponent();
                }));
                card.AddAttribute(16, "CardHeaderContent", (RenderFragment)(content => {
                    content.OpenComponent<MudText>(17);
                    content.AddAttribute(18, "Typo", Typo.subtitle1);
                    content.AddAttribute(19, "Style", "font-style: italic");
                    content.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, "What will you bring?")));
                    content.CloseComponent();
                }));
                card.AddAttribute(22, "CardHeaderActions", (RenderFragment)(actions => {
                    actions.OpenComponent<MudTooltip>(23);
                    actions.AddAttribute(24, "Text", "Cancel");
                    actions.AddAttribute(25, "ChildContent", (RenderFragment)(button => {
                        button.OpenComponent<MudIconButton>(26);
                        button.AddAttribute(27, "Icon", CancelIcon);
                        button.AddAttribute(28, "Size", Size.Medium);
                        button.AddAttribute(29, "Color", Color.Warning);
                        button.AddAttribute(30, "Class", "mt-2");
                        // Cancel runs synchronously through OnCancelClick, so the card leaves edit
                        // mode on the next render.
                        button.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                        button.CloseComponent();
                    }));
                    actions.CloseComponent();
                    actions.AddMarkupContent(32, "\n");
                    actions.OpenComponent<MudTooltip>(33);
                    actions.AddAttribute(34, "Text", "Save");
                    actions.AddAttribute(35, "ChildContent", (RenderFragment)(button => {
                        button.OpenComponent<MudIconButton>(36);
                        button.AddAttribute(37, "Icon", SaveIcon);
                        button.AddAttribute(38, "Size", Size.Medium);
                        button.AddAttribute(39, "Color", Color.Success);
                        button.AddAttribute(40, "Class", "mt-2 mr-2");
                        // OnSaveClick is async, so the skeleton replaces this card during the
                        // service call and the card returns to the edit or read layout afterwards.
                        button.AddAttribute(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                        button.CloseComponent();
                    }));
                    actions.CloseComponent();
                }));
                card.CloseComponent();
                card.AddMarkupContent(42, "\n");
                card.OpenComponent<MudCardContent>(43);
                card.AddAttribute(44, "ChildContent", (RenderFragment)(content => {
                    // The field has 5 lines, a 2048-character limit and focus on open. Value
                    // changes are debounced by 100 ms before ValueChanged fires.
                    content.OpenComponent<MudTextField<string>>(45);
                    content.AddAttribute(46, "Variant", Variant.Outlined);
                    content.AddAttribute(47, "Lines", 5);
                    content.AddAttribute(48, "MaxLength", 2048);
                    content.AddAttribute(49, "AutoFocus", true);
                    content.AddAttribute(50, "DebounceInterval", 100d);
                    content.AddAttribute(51, "Value", Item.Text);
                    // The lambda assigns straight into Item.Text, mutating the parent's item while
                    // typing; this is why OnEditClick saves prevText.
                    content.AddAttribute(52, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Item.Text = value));
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        // Read layout: the type avatar and title, owner actions, the user avatar, optional game
        // media and the text content.
        builder.OpenComponent<MudCard>(53);
        builder.AddAttribute(54, "Elevation", 0);
        builder.AddAttribute(55, "ChildContent", (RenderFragment)(card => {
            card.OpenComponent<MudCardHeader>(56);
            card.AddAttribute(57, "CardHeaderAvatar", (RenderFragment)(avatar => {
                avatar.OpenComponent<MudAvatar>(58);
                avatar.AddAttribute(59, "Color", typeColor);
                avatar.AddAttribute(60, "Size", Size.Medium);
                // typeSymbol is "G" or "O" depending on which Set*Info method ran.
                avatar.AddAttribute(61, "ChildContent", (RenderFragment)(symbol => symbol.AddContent(62, typeSymbol)));
                avatar.CloseComponent();
            }));
            card.AddAttribute(63, "CardHeaderContent", (RenderFragment)(content => {
                content.OpenComponent<MudText>(64);
                content.AddAttribute(65, "Typo", Typo.subtitle1);
                content.AddAttribute(66, "ChildContent", (RenderFragment)(text => text.AddContent(67, title)));
                content.CloseComponent();
            }));
            card.AddAttribute(68, "CardHeaderActions", (RenderFragment)(actions => {
                actions.OpenElement(69, "div");
                actions.AddAttribute(70, "class", "d-flex flex-row align-center");
                // Owner-only actions. Game-instance items get no edit button because their shown
                // text is the game title from SetGameInfo, not Item.Text.
                if (CanEdit) {
                    actions.OpenComponent<MudTooltip>(71);
                    actions.AddAttribute(72, "Text", "Remove item");
                    actions.AddAttribute(73, "ChildContent", (RenderFragment)(button => {
                        button.OpenComponent<MudIconButton>(74);
                        button.AddAttribute(75, "Icon", DeleteIcon);
                        button.AddAttribute(76, "Size", Size.Medium);
                        button.AddAttribute(77, "Color", Color.Error);
                        button.AddAttribute(78, "Class", "mt-2");
                        button.AddAttribute(79, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnDeleteClick));
                        button.CloseComponent();
                    }));
                    actions.CloseComponent();
                    if (Item.Type != HaulingItemType.Gameinstance) {
                        actions.OpenComponent<MudTooltip>(80);
                        actions.AddAttribute(81, "Text", "Edit item");
                        actions.AddAttribute(82, "ChildContent", (RenderFragment)(button => {
                            button.OpenComponent<MudIconButton>(83);
                            button.AddAttribute(84, "Icon", EditIcon);
                            button.AddAttribute(85, "Size", Size.Medium);
                            button.AddAttribute(86, "Color", Color.Primary);
                            button.AddAttribute(87, "Class", "mt-2");
                            button.AddAttribute(88, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnEditClick));
                            button.CloseComponent();
                        }));
                        actions.CloseComponent();
                    }
                }
                // The tooltip shows the user's name, and the avatar image comes from the chip's
                // Image.
                if (userChip != null) {
                    actions.OpenComponent<MudTooltip>(89);
                    actions.AddAttribute(90, "Text", userChip.Name);
                    actions.AddAttribute(91, "ChildContent", (RenderFragment)(avatar => {
                        avatar.OpenComponent<MudAvatar>(92);
                        avatar.AddAttribute(93, "Class", "mt-2 mx-2");
                        avatar.AddAttribute(94, "Size", Size.Medium);
                        avatar.AddAttribute(95, "ChildContent", (RenderFragment)(image => {
                            image.OpenComponent<MudImage>(0);
                            image.AddAttribute(1, "Src", userChip.Image);
                            image.CloseComponent();
                        }));
                        avatar.CloseComponent();
                    }));
                    actions.CloseComponent();
                }
                actions.CloseElement();
            }));
            card.CloseComponent();
            // Only game items get a media strip, 128 high, using the header image found in
            // SetGameInfo.
            if (Item.Type == HaulingItemType.Gameinstance) {
                card.OpenComponent<MudCardMedia>(96);
                card.AddAttribute(97, "Image", imageSrc);
                card.AddAttribute(98, "Height", 128);
                card.CloseComponent();
            }
            card.OpenComponent<MudCardContent>(99);
            card.AddAttribute(100, "ChildContent", (RenderFragment)(content => {
                content.OpenComponent<MudText>(101);
                // pre-wrap keeps the line breaks entered in the multi-line edit field when the
                // text is shown read-only.
                content.AddAttribute(102, "Style", "white-space: pre-wrap");
                content.AddAttribute(103, "Typo", Typo.body1);
                content.AddAttribute(104, "ChildContent", (RenderFragment)(text => text.AddContent(105, textContent)));
                content.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
