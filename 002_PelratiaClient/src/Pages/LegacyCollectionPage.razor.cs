/*
 * Shows the authorized "/collection" page: it loads the user's games through the collection
 * manager, sorts them by title and hands them to a collection component. That component reports
 * refresh, add, delete and detail clicks back through callbacks wired to this page's handlers.
 * Each change to the collection, whether through the add dialog or a confirmed delete, ends in a
 * forced reload. Deletion is confirmed by a message box captured by reference during rendering;
 * its message text reads a title field that the delete handler fills in just before opening the
 * box.
 */
using Pelratia.Client.Components.CollectionUI;
using Pelratia.Client.Dialogs;
using Pelratia.Client.Dialogs.AddGame;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages;

[Authorize]
[Layout(typeof(Layouts.CenterLayout))]
[Route("/collection")]
public class LegacyCollectionPage : ComponentBase
{
    /// <summary>
    /// Null until the first render runs the reference capture; the delete handler does nothing
    /// while it is null.
    /// </summary>
    private MudMessageBox confirmDeleteBox;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private Services.INotificationService notification { get; set; }
    IEnumerable<IGameEntity> games { get; set; } = Enumerable.Empty<IGameEntity>();

    [Inject]
    private NavigationManager navManager { get; set; }
    [Inject]
    private ICollectionManager collectionManager { get; set; }
    [Inject]
    private CommonDialogService commonDialogService { get; set; }
    [Inject]
    private AddGameDialogFactory addGameDialog { get; set; }
    /// <summary>
    /// False while a load is in progress; passed to the collection component so it can show a
    /// loading state.
    /// </summary>
    public bool isCollectionLoaded;

    public string gameToDeleteTitle = "";

    /// <summary>
    /// The first load passes false, so the collection manager may answer from whatever it already
    /// holds instead of forcing a reload.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await OnRefreshClick(false);
    }

    /// <summary>
    /// Defaults to a forced reload, so the bool-typed refresh callback, the add handler and the
    /// delete handler all reload unless they pass false.
    /// </summary>
    private async Task OnRefreshClick(bool forceRefresh = true)
    {
        isCollectionLoaded = false;

        games = await collectionManager.Get(forceRefresh);
        // OrderBy is deferred, so the sort runs each time the sequence is enumerated, not here.
        games = games.OrderBy(e => e.Meta.Title);

        isCollectionLoaded = true;
    }

    /// <summary>
    /// The list is reloaded after the dialog closes whatever its outcome, since the result of Show
    /// is not checked.
    /// </summary>
    private async Task OnAddGameClick()
    {
        await addGameDialog.Show();
        await OnRefreshClick();
    }

    private async Task OnDeleteClick(IGameEntity game)
    {
        if (game != null && confirmDeleteBox != null)
        {
            // Set before the box opens because the message fragment reads this field when the box
            // renders; a game without metadata shows "<unknown>".
            gameToDeleteTitle = game.Meta?.Title ?? "<unknown>";
            
            var dialogResult = await confirmDeleteBox.ShowAsync();
            // ShowAsync yields a nullable bool; only an explicit true deletes, while null
            // (dismissed) or false leaves the collection unchanged.
            if (dialogResult != null && dialogResult.Value)
            {
                // Remove takes a batch, so the single game's instance is wrapped in a one-element
                // array.
                await collectionManager.Remove(new GameInstance[] { game.Game });

                await OnRefreshClick();
            }
        }
    }

    private async Task ShowGameDetailsDialog(IGameEntity game)
    {
        // Only the game's metadata is passed on, not the entity itself.
        await commonDialogService.ShowGameDetails(game.Meta);
    }

    private void OnImportGamesClick()
    {
        navManager.NavigateTo("import");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Collection | IXVOVEL")));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n");

        builder.OpenComponent<MudAlert>(4);
        builder.AddAttribute(5, "Severity", Severity.Info);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(alert =>
            alert.AddMarkupContent(7, "<a href=\"/collection-beta\">View our new <b>experimental</b> collection editor</a>")));
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\n");

        builder.OpenComponent<CollectionComponent>(9);
        builder.AddAttribute(10, "Games", games);
        builder.AddAttribute(11, "IsCollectionLoaded", isCollectionLoaded);
        // Each callback uses this page as receiver, so the page re-renders after the handler's
        // task finishes and picks up the new games and loaded flag.
        builder.AddAttribute(12, "RefreshRequested", EventCallback.Factory.Create<bool>(this, OnRefreshClick));
        builder.AddAttribute(13, "GameClicked", EventCallback.Factory.Create<IGameEntity>(this, ShowGameDetailsDialog));
        builder.AddAttribute(14, "DeleteClicked", EventCallback.Factory.Create<IGameEntity>(this, OnDeleteClick));
        builder.AddAttribute(15, "AddNewGameClicked", EventCallback.Factory.Create(this, OnAddGameClick));
        builder.CloseComponent();
        builder.AddMarkupContent(16, "\n<br>\n\n");

        builder.OpenComponent<MudMessageBox>(17);
        builder.AddAttribute(18, "Title", "Confirm delete");
        builder.AddAttribute(19, "MessageContent", (RenderFragment)(message =>
        {
            message.AddMarkupContent(20, "\n        Are you sure you want to delete ");
            message.OpenElement(21, "b");
            message.OpenElement(22, "i");
            message.AddContent(23, gameToDeleteTitle);
            message.CloseElement();
            message.CloseElement();
            message.AddMarkupContent(24, "?\n    ");
        }));
        builder.AddAttribute(25, "YesButton", (RenderFragment)(yes =>
        {
            yes.OpenComponent<MudButton>(26);
            yes.AddAttribute(27, "Variant", Variant.Text);
            yes.AddAttribute(28, "Color", Color.Error);
            yes.AddAttribute(29, "StartIcon", Icons.Material.Filled.Delete);
            yes.AddAttribute(30, "ChildContent", (RenderFragment)(button => button.AddContent(31, "Delete")));
            yes.CloseComponent();
        }));
        builder.AddAttribute(32, "CancelButton", (RenderFragment)(cancel =>
        {
            cancel.OpenComponent<MudButton>(33);
            cancel.AddAttribute(34, "Variant", Variant.Text);
            cancel.AddAttribute(35, "StartIcon", Icons.Material.Filled.Close);
            cancel.AddAttribute(36, "ChildContent", (RenderFragment)(button => button.AddContent(37, "Cancel")));
            cancel.CloseComponent();
        }));
        // Runs after the box is rendered and stores the instance that the delete handler awaits
        // ShowAsync on.
        builder.AddComponentReferenceCapture(38, box => confirmDeleteBox = (MudMessageBox)box);
        builder.CloseComponent();
    }
}
