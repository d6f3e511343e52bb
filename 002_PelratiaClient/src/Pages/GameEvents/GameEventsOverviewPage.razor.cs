/*
 * Razor page component, built in C#, that shows the signed-in user's game events in three card
 * grids: owned, attending and invited to. The data comes from an index fetched through
 * IGameEventsService. Initialization wires a throttled refresh pipeline and then loads the index
 * once, and LoadIndex is the shared path that replaces Index and requests a re-render. The accept,
 * delete and archive handlers set isLoading, call the service and report through the notification
 * service, then either reload the index or edit it locally. Delete and archive store the event
 * title in eventAffectedTitle before opening a captured message box, because the box's message
 * fragment reads that field when it renders.
 */
using Microsoft.AspNetCore.Authorization;
using Pelratia.Client.Layouts;
using Pelratia.Client.Model.GameEvents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Grpc.Core;
using Pelratia.Shared.Model;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Fragments;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Components.GameEvents;
using Pelratia.Client.AppState;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Pelratia.Client.Pages.GameEvents;

/// <summary>
/// <para>Base component for viewing, creating and interacting with series of gaming events</para>
/// </summary>
[Route("/gameevent")]
[Route("/event")]
[Authorize]
[Layout(typeof(CenterLayout))]
public class GameEventsOverviewPage : ComponentBase{
    private const string AddIcon = Icons.Material.Filled.Add;
    private const string RefreshIcon = Icons.Material.Filled.Refresh;
    private const string ArchiveIcon = Icons.Material.Filled.Archive;
    private const string DeleteIcon = Icons.Material.Filled.Delete;
    private const string CloseIcon = Icons.Material.Filled.Close;

    [Inject]
    private ThemeSwitcher themeSwitcher {get; set;} = null!;

    [Inject]
    private NavigationManager NavManager{get; set;} = null!;

    [Inject]
    private IGameEventsService Service{get;set;}= null!;

    [Inject]
    private INotificationService notification {get;set;} = null!;

    /// <summary>
    /// Fed by the refresh button. Rx Throttle only passes a value after five quiet seconds, so
    /// clicks at 0s, 2s and 3s produce a single reload at about 8s.
    /// </summary>
    private readonly Subject<bool> refreshSubject = new();
    
    /// <summary>
    /// Starts as an empty index so the first render has lists to hand to the card grids before any
    /// fetch completes. Owned, Attending and InvitedTo each feed one grid.
    /// </summary>
    public ClientGameEventIndex Index {get; set;} = new();
    
    /// <summary>
    /// Filled by the component reference captures in BuildRenderTree, so these stay null until the
    /// first render. Handlers skip the guarded action while they are null.
    /// </summary>
    private MudMessageBox? confirmDeleteBox;
    private MudMessageBox? confirmArchiveBox;
    /// <summary>
    /// Starts true so the grids show their loading state until the first LoadIndex finishes.
    /// </summary>
    private bool isLoading = true;
    /// <summary>
    /// Read by the ConfirmMessage fragment when a confirm box renders. Handlers must set it before
    /// calling ShowAsync.
    /// </summary>
    public string eventAffectedTitle = "";
    
    //on navigated to
    protected override async Task OnInitializedAsync() {
        // The subscription runs on the Rx scheduler rather than through a Blazor event, so
        // LoadIndex has to request its own render.
        refreshSubject.Throttle(TimeSpan.FromSeconds(5)).Subscribe(async x=>await LoadIndex());  //refresh resource at most once every 5 seconds
        await LoadIndex();        
    }

    private async Task LoadIndex() {
        // Without a current user nothing is fetched and no render is requested.
        if(GlobalState.CurrentUser==null) 
            return;
        try{
            // A failed fetch is reported and keeps the last index, also for a reload started from
            // the throttled subscription, where an exception would escape Blazor's handlers.
            isLoading = true;
            // The whole index is replaced. The grids receive the new lists on the next render.
            Index = await Service.GetIndex();
        }catch(RpcException ex){
            notification.Error("Encountered an error when loading your events", ex);
        }finally{
            isLoading = false;
        }
        // Needed for reloads started by the throttled subscription, which Blazor does not follow
        // with an automatic render.
        StateHasChanged();
    }
    
    private void OnAddClick() {
        NavManager.NavigateTo("event/create");
    }
    private void OnRefreshClick() {
        // Set immediately so the grids show loading during the five-second throttle wait.
        // LoadIndex clears it once the fetch ends.
        isLoading = true;
        refreshSubject.OnNext(true);
    }

    private void OnViewArchiveClick(){
        NavManager.NavigateTo("event/archive");
    }

    /// <summary>
    /// Marks the current user as attending, then reloads the whole index so every section reflects
    /// the server's state after the change.
    /// </summary>
    private async Task OnAcceptInviteClick(GameEventIndex gameEvent) {
        if(gameEvent==null) {
            return;
        }
        isLoading = true;
        try {
            await Service.Participate(new AnyRef<GameEvent>{Identifier = gameEvent.Ref}, ParticipationStatus.Attending);
            notification.Success("Accept invite for "+gameEvent.Title);
        }catch (RpcException ex) {
            notification.Error("Encountered an error accepting invite for "+gameEvent.Title, ex);
        }
        // Reloads whether or not Participate succeeded.
        await LoadIndex();
        isLoading = false;
    }

    private async Task OnDeleteClick(GameEventIndex gameEvent) {
        // Stored before the null check and before the dialog opens, because the confirm text is
        // read from this field while the box renders.
        eventAffectedTitle = gameEvent?.Title ?? "<unknown>";
        if(gameEvent==null) {
            return;
        }
        // ShowAsync yields a nullable bool. Comparing with true means a cancelled or dismissed
        // box, null or false, deletes nothing.
        if(confirmDeleteBox is not null && (await confirmDeleteBox.ShowAsync())==true) {
            isLoading = true;
            try{
                await Service.Delete(new AnyRef<GameEvent>{Identifier=gameEvent.Ref});
                notification.Success("Deleted "+gameEvent.Title);
            }catch(RpcException ex) {
                notification.Error("Encountered an error when trying to delete "+gameEvent.Title, ex);
            }
            // Reloads even when the delete call failed, so the grid shows whatever the server
            // still holds.
            await LoadIndex();
        }
        // Also reached when the dialog was cancelled or no box was captured.
        isLoading = false;
    }

    private async Task OnArchiveClick(GameEventIndex gameEventIndex){
        eventAffectedTitle = gameEventIndex?.Title??"<unknown>";
        if(gameEventIndex is null){
            return;
        }
        // No reload follows. UpdateArchivedStatus removes the card from Index itself.
        if(confirmArchiveBox is not null && (await confirmArchiveBox.ShowAsync())==true){
            await UpdateArchivedStatus(gameEventIndex, true);
        }
    }

    /// <summary>
    /// Archive takes a full GameEvent rather than a reference, so the event is fetched first and
    /// then passed back with the new flag. The notification wording switches between "Archived" and
    /// "Restored", and between "archive" and "restore" on error.
    /// </summary>
    private async Task UpdateArchivedStatus(GameEventIndex geIndex, bool isArchived){
        isLoading = true;
        try{
            var gameEvent = await Service.Get(new AnyRef<GameEvent> {Identifier = geIndex.Ref});
            await Service.Archive(gameEvent, isArchived);
            notification.Success((isArchived ? "Archived " : "Restored ")+gameEvent.Title);
        }catch(Grpc.Core.RpcException ex){
            notification.Error("Encountered an error when trying to "+(isArchived ? "archive " : "restore ")+geIndex.Title, ex);
        }
        // Rebuilds Owned without the given entry instead of fetching the index again. This runs
        // after the try block, whether or not the service calls succeeded.
        Index.Owned = Index.Owned.Where(o=>o!=geIndex).ToList();
        isLoading = false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals per source position so Blazor's diff can match frames
    /// between renders. Each nested fragment gets its own builder, passed in as grid, item or bar.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Game Events | IXVOVEL")));
        builder.CloseComponent();

        builder.OpenComponent<ResponsiveHeader>(3);
        builder.AddAttribute(4, "Title", "Game Events 🎫");
        builder.AddAttribute(5, "SubTitle", "Use Pelratia to plan your next game night - this feature is in early preview");
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(6);
        builder.AddAttribute(7, "Class", "mt-2 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(8);
        builder.AddAttribute(9, "Spacing", 4);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(grid => {
            //owned events
            grid.OpenComponent<MudItem>(11);
            grid.AddAttribute(12, "xs", 12);
            grid.AddAttribute(13, "ChildContent", (RenderFragment)(item => {
                item.OpenComponent<MudToolBar>(14);
                item.AddAttribute(15, "Dense", true);
                item.AddAttribute(16, "Gutters", false);
                item.AddAttribute(17, "ChildContent", (RenderFragment)(bar => {
                    RenderSectionTitle(bar, "Own (҂◡_◡)ᕤ");
                    bar.OpenComponent<MudSpacer>(18);
                    bar.CloseComponent();
                    RenderToolButton(bar, "Create new event", AddIcon, Color.Primary, OnAddClick);
                    RenderToolButton(bar, "Refresh", RefreshIcon, Color.Tertiary, OnRefreshClick);
                    RenderToolButton(bar, "View archive", ArchiveIcon, Color.Tertiary, OnViewArchiveClick);
                }));
                item.CloseComponent();

                item.OpenComponent<GameEventCardGrid>(19);
                // Each grid receives the same isLoading flag, so all three sections show their
                // loading state together.
                item.AddAttribute(20, "IsLoading", isLoading);
                item.AddAttribute(21, "Index", Index.Owned);
                // Creating the callback with this as receiver makes Blazor re-render this page
                // after the handler's task completes. Those renders show the updated isLoading and
                // Index.
                item.AddAttribute(22, "DeleteClicked", EventCallback.Factory.Create<GameEventIndex>(this, OnDeleteClick));
                item.AddAttribute(23, "ArchiveClicked", EventCallback.Factory.Create<GameEventIndex>(this, OnArchiveClick));
                // Only the owned grid gets delete and archive callbacks, and only the invitations
                // grid gets accept. Attending cards are passed no action callbacks.
                item.AddAttribute(24, "EmptyPlaceholder", EmptyPlaceholder("¯\\_(ツ)_/¯", "You haven't created any events yet. Get to it right here ↗ "));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            //attending events
            grid.OpenComponent<MudItem>(25);
            grid.AddAttribute(26, "xs", 12);
            grid.AddAttribute(27, "ChildContent", (RenderFragment)(item => {
                RenderSectionTitle(item, "Going to (งツ)ว");
                item.OpenComponent<GameEventCardGrid>(28);
                item.AddAttribute(29, "IsLoading", isLoading);
                item.AddAttribute(30, "Index", Index.Attending);
                item.AddAttribute(31, "EmptyPlaceholder", EmptyPlaceholder("¯\\_(ツ)_/¯", "You don't have any upcoming events"));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            //invitations
            grid.OpenComponent<MudItem>(32);
            grid.AddAttribute(33, "xs", 12);
            grid.AddAttribute(34, "ChildContent", (RenderFragment)(item => {
                RenderSectionTitle(item, "Invited to (*＾＾)／");
                item.OpenComponent<GameEventCardGrid>(35);
                item.AddAttribute(36, "IsLoading", isLoading);
                item.AddAttribute(37, "Index", Index.InvitedTo);
                item.AddAttribute(38, "AcceptInviteClicked", EventCallback.Factory.Create<GameEventIndex>(this, OnAcceptInviteClick));
                item.AddAttribute(39, "EmptyPlaceholder", EmptyPlaceholder("ಠ_ಠ", "Hmm... Seems like your invite is still pending.", "When you're invited to an event it'll show up here."));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudMessageBox>(40);
        builder.AddAttribute(41, "Title", "Confirm delete");
        builder.AddAttribute(42, "MessageContent", ConfirmMessage("delete"));
        builder.AddAttribute(43, "YesButton", DialogButton("Delete", DeleteIcon, Color.Error));
        builder.AddAttribute(44, "CancelButton", DialogButton("Cancel", CloseIcon, null));
        // The capture hands the rendered MudMessageBox instance back to the page, and
        // OnDeleteClick later calls ShowAsync on it.
        builder.AddComponentReferenceCapture(45, box => confirmDeleteBox = (MudMessageBox)box);
        builder.CloseComponent();

        builder.OpenComponent<MudMessageBox>(46);
        builder.AddAttribute(47, "Title", "Confirm Archiving");
        builder.AddAttribute(48, "MessageContent", ConfirmMessage("archive"));
        builder.AddAttribute(49, "YesButton", DialogButton("Archive", ArchiveIcon, Color.Tertiary));
        builder.AddAttribute(50, "CancelButton", DialogButton("Cancel", CloseIcon, null));
        builder.AddComponentReferenceCapture(51, box => confirmArchiveBox = (MudMessageBox)box);
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits its frames into the caller's builder, so the title appears inline wherever it is
    /// called, for example before the spacer in the toolbar.
    /// </summary>
    private static void RenderSectionTitle(RenderTreeBuilder builder, string title) {
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.h6);
        builder.AddAttribute(2, "Color", Color.Dark);
        builder.AddAttribute(3, "Class", "mt-2");
        builder.AddAttribute(4, "GutterBottom", true);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, title)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Not static, because the click callback needs this page as receiver for the automatic
    /// re-render. An Action such as OnRefreshClick is wrapped into an EventCallback of
    /// MouseEventArgs that ignores the event arguments.
    /// </summary>
    private void RenderToolButton(RenderTreeBuilder builder, string tooltip, string icon, Color color, Action onClick) {
        builder.OpenComponent<MudTooltip>(0);
        builder.AddAttribute(1, "Text", tooltip);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => {
            content.OpenComponent<MudIconButton>(3);
            content.AddAttribute(4, "Icon", icon);
            content.AddAttribute(5, "Color", color);
            content.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the face in large h3 text and then one body1 paragraph per extra string. The
    /// invitations grid passes two lines, so it shows two paragraphs under the face.
    /// </summary>
    private static RenderFragment EmptyPlaceholder(string face, params string[] lines) => builder => {
        builder.OpenComponent<CenteringBox>(0);
        builder.AddAttribute(1, "Class", "ma-10");
        builder.AddAttribute(2, "Style", "color:" + Colors.Gray.Lighten1 + ";");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(box => {
            box.OpenComponent<MudText>(4);
            box.AddAttribute(5, "Typo", Typo.h3);
            box.AddAttribute(6, "Class", "pb-4");
            box.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, face)));
            box.CloseComponent();
            foreach(var line in lines) {
                box.OpenComponent<MudText>(9);
                box.AddAttribute(10, "Typo", Typo.body1);
                box.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, line)));
                box.CloseComponent();
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// An instance member so eventAffectedTitle is read when the fragment renders, not when it is
    /// created. For a title "Chess Night" and action "delete" it renders "Are you sure you want to
    /// delete Chess Night?" with the title in bold italics.
    /// </summary>
    private RenderFragment ConfirmMessage(string action) => builder => {
        builder.AddContent(0, "Are you sure you want to " + action + " ");
        builder.OpenElement(1, "b");
        builder.OpenElement(2, "i");
        builder.AddContent(3, eventAffectedTitle);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddContent(4, "?");
    };

    private static RenderFragment DialogButton(string text, string icon, Color? color) => builder => {
        builder.OpenComponent<MudButton>(0);
        builder.AddAttribute(1, "Variant", Variant.Text);
        // A null color leaves the Color attribute out so MudButton keeps its own default. Both
        // cancel buttons pass null.
        if(color.HasValue) {
            builder.AddAttribute(2, "Color", color.Value);
        }
        builder.AddAttribute(3, "StartIcon", icon);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, text)));
        builder.CloseComponent();
    };
}
