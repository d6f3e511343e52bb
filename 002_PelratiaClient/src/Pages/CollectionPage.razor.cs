/*
 * Collection editing page. On initialization it reads the current user from GlobalState and the
 * game list from the collection manager, wraps both in a GameCollection.ModuleState, and passes
 * that state to the GameCollection component that does the editing. Save hands the state back to
 * the manager through Submit. On success the list is reloaded and a fresh state replaces the
 * edited one, and a notification reports either outcome. The _loading flag gates the Save button:
 * it starts true, is cleared once the first load finishes, and is set again for the length of each
 * save.
 */
using Pelratia.Client.Dialogs;
using Pelratia.Client.Dialogs.AddGame;
using Pelratia.Client.Layouts;
using Pelratia.Client.Modules.GameCollection;
using Pelratia.Client.AppState;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages
{
    [Authorize]
    [Route("/collection-beta")]
    [Layout(typeof(CenterLayout))]
    public class CollectionPage : ComponentBase
    {
        [Inject] NavigationManager navManager { get; set; }
        [Inject] ICollectionManager collectionManager { get; set; }
        [Inject] CommonDialogService commonDialogService { get; set; }
        [Inject] AddGameDialogFactory addGameDialog { get; set; }
        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] INotificationService notification { get; set; }


        /// <summary>
        /// Built in OnInitializedAsync and rebuilt after each successful save. It is null until the
        /// initial load completes, so the first render may hand GameCollection a null State.
        /// </summary>
        private GameCollection.ModuleState moduleState;

        private void OnCancelClick()
        {
            // Leaves the page without calling Submit, so edits made in moduleState are not sent to
            // the collection manager.
            navManager.NavigateTo("home");
        }

        private async Task OnSaveClick()
        {
            // Setting the flag first disables Save and swaps its label for a spinner while the
            // submit is in flight, so a second click cannot start another submit.
            _loading = true;
            try
            {
                // Submit reports success as a bool. Only true triggers the reload and success
                // message; false leaves the edited state in place and shows a warning.
                if (await moduleState.Submit(collectionManager))
                {
                    var coll = GlobalState.CurrentUser;
                    var games = await collectionManager.Get(false);
                    // Replacing the state with one built from freshly fetched games makes
                    // GameCollection start from the list the manager returns after the submit, not
                    // from the local edits.
                    moduleState = new GameCollection.ModuleState(coll, games);
                    notification.Success("Collection was updated •ᴗ•");
                }
                else
                {
                    notification.Warning("Collection was not updated");
                }
            }
            finally
            {
                // The finally block re-enables Save even when Submit or the reload throws, so a
                // failed save does not leave the button disabled.
                _loading = false;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            var coll = GlobalState.CurrentUser;
            var games = await collectionManager.Get(false);

            moduleState = new GameCollection.ModuleState(coll, games);
            // Clearing the flag only after moduleState exists keeps Save disabled until there is
            // state to submit.
            _loading = false;
        }

        /// <summary>
        /// Starts true, so Save renders disabled with a spinner on the first render, before any
        /// data has loaded.
        /// </summary>
        private bool _loading = true;
        public bool isCollectionLoaded = false;
        private async Task OnRefreshClick(bool forceRefresh = true)
        {
            isCollectionLoaded = false;
            games = await collectionManager.Get(forceRefresh);
            games = games.OrderBy(e => e.Meta.Title);
            isCollectionLoaded = true;
        }

        private async Task OnAddGameClick()
        {
            await addGameDialog.Show();
            await OnRefreshClick();
        }

        private async Task OnDeleteClick(IGameEntity game)
        {
            if (game == null || confirmDeleteBox == null)
                return;

            gameToDeleteTitle = game.Meta?.Title ?? "<unknown>";
            bool? result = await confirmDeleteBox.ShowAsync();

            if (result == true)
            {
                await collectionManager.Remove(game.Game);

                await OnRefreshClick();
            }
        }

        MudMessageBox confirmDeleteBox;
        public string gameToDeleteTitle = "";

        private async Task ShowGameDetailsDialog(IGameEntity game)
        {
            await commonDialogService.ShowGameDetails(game.Meta);
        }

        private void OnImportGamesClick()
        {
            navManager.NavigateTo("import");
        }

        IEnumerable<IGameEntity> games { get; set; } = Enumerable.Empty<IGameEntity>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // Sets the browser tab title for this page.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Collection | IXVOVEL")));
            builder.CloseComponent();

            builder.OpenComponent<MudAlert>(4);
            builder.AddAttribute(5, "Severity", Severity.Info);
            builder.AddAttribute(6, "Class", "mb-1");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(alert =>
                alert.AddMarkupContent(8, "<a href=\"/collection\">Back to the <b>classic</b> collection editor</a>")));
            builder.CloseComponent();

            builder.OpenComponent<MudGrid>(10);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(12);
                grid.AddAttribute(13, "xs", 12);
                grid.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<GameCollection>(15);
                    // The component receives the page's current moduleState on each render, so the
                    // instance created after a save reaches it on the next render.
                    item.AddAttribute(16, "State", moduleState);
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(18);
                grid.AddAttribute(19, "xs", 12);
                grid.AddAttribute(20, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenElement(21, "div");
                    item.AddAttribute(22, "class", "d-flex flex-row justify-end align-center mt-2");

                    item.OpenComponent<MudButton>(23);
                    item.AddAttribute(24, "Variant", Variant.Filled);
                    item.AddAttribute(25, "StartIcon", Icons.Material.Filled.Cancel);
                    item.AddAttribute(26, "Color", Color.Secondary);
                    item.AddAttribute(27, "Class", "mr-2");
                    item.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    item.AddAttribute(29, "ChildContent", (RenderFragment)(button => button.AddContent(30, "Cancel")));
                    item.CloseComponent();

                    item.OpenComponent<MudButton>(32);
                    item.AddAttribute(33, "Variant", Variant.Filled);
                    item.AddAttribute(34, "EndIcon", Icons.Material.Filled.Check);
                    // Disabled follows _loading, the same flag that chooses the spinner below, so
                    // the button cannot be clicked while it shows the spinner.
                    item.AddAttribute(35, "Disabled", _loading);
                    item.AddAttribute(36, "Color", Color.Primary);
                    item.AddAttribute(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                    item.AddAttribute(38, "ChildContent", (RenderFragment)(button =>
                    {
                        if (_loading)
                        {
                            button.OpenComponent<MudProgressCircular>(39);
                            button.AddAttribute(40, "Color", Color.Primary);
                            button.AddAttribute(41, "Size", Size.Small);
                            button.AddAttribute(42, "Indeterminate", true);
                            button.CloseComponent();
                            // Returning here renders only the spinner and leaves out the Update
                            // label until loading ends.
                            return;
                        }

                        button.AddMarkupContent(43, "<div>Update</div>");
                    }));
                    item.CloseComponent();

                    item.CloseElement();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
