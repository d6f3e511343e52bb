/*
 * Opens SelectGameDialog in one of three modes and converts its MudBlazor outcome into a
 * SelectGameResult. Each entry point builds the same four named parameters and the same
 * viewport-dependent options, shows the dialog, then awaits it through HandleResult. Show runs the
 * full collection search; ShowForGames offers a fixed list of entities; ShowForCollections and
 * ShowForOwnCollection use simple search over collections that the dialog loads itself. The
 * current user from GlobalState provides the default collection.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Client.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using MudBlazor;
using MudBlazor.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelratia.Client.Dialogs.SelectGame
{
    public class SelectGameDialogFactory
    {
        private readonly IDialogService dialogService;
        private readonly IBrowserViewportService resizeService;

        public SelectGameDialogFactory(
            IDialogService dialogService,
            IBrowserViewportService resizeService,
            CachedProxyRepo<GameMeta> gameRepo,
            CachedProxyRepo<Collection> collectionRepo)
        {
            this.dialogService = dialogService
                ?? throw new ArgumentNullException(nameof(dialogService));
            this.resizeService = resizeService
                ?? throw new ArgumentNullException(nameof(resizeService));
        }

        /// <summary>
        /// Shows the selection component with the default simple search.
        /// Used for selecting games that exist in collections.
        /// </summary>
        /// <param name="collections">The collections to select games from.
        /// If no value is given, then this defaults to the users collection</param>
        /// <returns>The dialog result, from which the selected game can be taken</returns>
        public async Task<SelectGameResult> Show(ICollection<IRef<Collection>> collections = null!)
        {
            // A null argument falls back to one reference whose Identifier is the current user's
            // Ref. If nobody is signed in, it falls back to an empty list.
            if(collections == null)
            {
                collections = new List<IRef<Collection>>();
                if (GlobalState.CurrentUser is not null)
                {
                    collections.Add(new AnyRef<Collection>() { Identifier = GlobalState.CurrentUser.Ref });
                }
            }
            // This path turns simple search off, so the dialog renders the full collection search.
            // multiSelect is passed, but that branch does not read it.
            var parameters = CreateDialogParameters(
                selectableGames: Enumerable.Empty<IGameEntity>(),
                collections: collections,
                multiSelect: true,
                useSimpleSearch: false
            );
            var options = await CreateDialogOptions();
            var dialog = dialogService.Show<SelectGameDialog>("Select Game", parameters, options);
            return await HandleResult(dialog);
        }

        /// <summary>
        /// Offers only the given entities. The collections passed are empty, so the dialog fetches
        /// nothing.
        /// </summary>
        public async Task<SelectGameResult> ShowForGames(IEnumerable<IGameEntity> selectableGames, bool multiSelect) {
            var parameters = CreateDialogParameters(
                selectableGames: selectableGames,
                collections: Enumerable.Empty<IRef<Collection>>(),
                multiSelect: multiSelect,
                useSimpleSearch: true
            );
            var options = await CreateDialogOptions();
            var dialog = dialogService.Show<SelectGameDialog>("Select Game", parameters, options);
            return await HandleResult(dialog);
        }

        /// <summary>
        /// Returns a cancelled result without opening any dialog when no user is signed in.
        /// </summary>
        public async Task<SelectGameResult> ShowForOwnCollection(bool multiSelect) {
            if(GlobalState.CurrentUser is not null) {
                return await ShowForCollections(multiSelect, GlobalState.CurrentUser);
            }
            return SelectGameResult.Cancelled();
        }

        /// <summary>
        /// Opens simple search over the given collections; the dialog loads their games and
        /// deduplicates them itself.
        /// </summary>
        public async Task<SelectGameResult> ShowForCollections(bool multiSelect, params IRef<Collection>[] colRefs) {
            var parameters = CreateDialogParameters(
                selectableGames: Enumerable.Empty<IGameEntity>(),
                collections: colRefs,
                multiSelect: multiSelect,
                useSimpleSearch: true
            );
            var options = await CreateDialogOptions();
            var dialog = dialogService.Show<SelectGameDialog>("Select Game", parameters, options);
            return await HandleResult(dialog);
        }

        /// <summary>
        /// The dialog is full width up to the small size, or full screen when the viewport counts
        /// as small. A backdrop click cancels it.
        /// </summary>
        private async Task<DialogOptions> CreateDialogOptions()
        {
            return new DialogOptions()
            {
                MaxWidth = MaxWidth.Small,
                BackdropClick = true,
                FullWidth = true,
                FullScreen = await Utilities.IsSmallScreen(resizeService)
            };
        }

        /// <summary>
        /// The keys match SelectGameDialog's parameter property names. The default values are not
        /// relied on, since every caller here passes all four arguments.
        /// </summary>
        private DialogParameters CreateDialogParameters(
            IEnumerable<IGameEntity> selectableGames,
            IEnumerable<IRef<Collection>> collections,
            bool multiSelect = false,
            bool useSimpleSearch = true)
        {
            return new DialogParameters()
            {
                {"Games", selectableGames},
                {"Collections", collections},
                {"MultiSelect", multiSelect},
                {"UseSimpleSearch", useSimpleSearch}
            };
        }

        /// <summary>
        /// A missing dialog reference, or a cancel such as a backdrop click, gives Cancelled. An OK
        /// result wraps its data, and null data becomes a success with an empty game sequence.
        /// </summary>
        private async Task<SelectGameResult> HandleResult(IDialogReference dialogRef)
        {
            if (dialogRef == null) { return SelectGameResult.Cancelled(); }

            DialogResult result = await dialogRef.Result;

            // Handle the result of the dialog
            if(result.Canceled) { return SelectGameResult.Cancelled(); }

            var data = result?.Data is not null ? (result.Data as IEnumerable<IGameEntity>) : Enumerable.Empty<IGameEntity>();
            return SelectGameResult.Success(data);
        }
    }
}
