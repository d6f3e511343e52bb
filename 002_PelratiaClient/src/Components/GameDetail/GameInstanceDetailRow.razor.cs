/*
 * Renders one list row for a game instance: the owner's avatar, a line saying who owns it, and the
 * instance's comment, which the signed-in owner can edit inline. BuildRenderTree shows a skeleton
 * placeholder until both Game and Owner are set, and otherwise hands off to BuildInstanceContent,
 * which lays out the avatar and then calls BuildOwnerLine and BuildCommentLine. Ownership comes
 * from comparing Owner.Ref with the authenticated user's Id, which falls back to -1 when nobody is
 * signed in. Editing state is shared through comment, isEditingComment and loading: OnEditComment
 * fills the buffer, the text field writes to it, and OnUpdateComment saves it through the
 * collection manager.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Threading.Tasks;

namespace Pelratia.Client.Components.GameDetail
{
    /// <summary>
    /// A row containing the game instance details
    /// </summary>
    [Authorize]
    public class GameInstanceDetailRow : ComponentBase
    {
        /// <summary>
        /// OwnerImageIcon is the image source used when the owner has no ImageSource, and
        /// MissingIcon marks the placeholder row.
        /// </summary>
        private const string OwnerImageIcon = Icons.Material.Filled.Image;
        private const string EditIcon = Icons.Material.Filled.Edit;
        private const string MissingIcon = Icons.Material.Filled.ErrorOutline;

        [Inject] private Shared.Contexts.ThemeSwitcher themeSwitcher { get; set; }
        [Inject] private Services.INotificationService notification { get; set; }
        [Inject] private Services.ICollectionManager collectionManager { get; set; }
        [Inject] private Services.INotificationService notificationService { get; set; }

        /// <summary>
        /// The instance to show details for
        /// </summary>
        [Parameter] [EditorRequired] public Model.Search.IGameEntity OwnedGame { get; set; }

        /// <summary>
        /// Called when the view collection button is clicked for the instance
        /// </summary>
        [Parameter] public EventCallback<Pelratia.Shared.Model.IOwner> ViewCollectionClick { get; set; }


        /// <summary>
        /// Determine if the game is owned by the current user
        /// </summary>
        private bool isOwnedByCurrentUser => OwnedGame.Owner.Ref == (Security.AuthenticationProvider.AuthUser?.Id ?? -1);

        /// <summary>
        /// Edit buffer bound to the text field; the game's own Comment changes only when
        /// OnUpdateComment runs, so typing alone changes neither the stored value nor the read-only
        /// display.
        /// </summary>
        private string comment = "";
        /// <summary>
        /// True while the update call is in flight; it disables the save button and swaps its label
        /// for a spinner.
        /// </summary>
        private bool loading;
        private bool isEditingComment = false;

        private void OnEditComment()
        {
            isEditingComment = true;
            // A null comment becomes an empty string, so the text field always starts with a
            // non-null value.
            comment = OwnedGame.Game.Comment ?? "";
        }

        private void OnViewCollectionClick()
        {
            // Hands the Owner to the parent so it can decide how to show that owner's collection.
            ViewCollectionClick.InvokeAsync(OwnedGame.Owner);
        }

        private async Task OnUpdateComment()
        {
            // Matches BuildCommentLine, which only renders the editor for the owner, so a save is
            // never sent for someone else's instance.
            if (!isOwnedByCurrentUser)
                return;

            try
            {
                loading = true;
                // The new text is written to the shared Game object before the call; if Update
                // throws, the assignment stays in place and the editor remains open.
                OwnedGame.Game.Comment = comment;
                await this.collectionManager.Update(new Pelratia.Shared.Model.GameInstance[] { OwnedGame.Game });

                // Reached only when Update returns normally, so the editor closes only after a
                // successful save.
                this.isEditingComment = false;
            }
            catch (Grpc.Core.RpcException err)
            {
                // Only RpcException is caught here; any other exception propagates after the
                // finally block has run.
                this.notificationService.Error("Unable to update comment", err);
            }
            finally
            {
                // Runs on success and on failure alike, so the save button is always re-enabled.
                loading = false;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both Game and Owner must be non-null. The two branches use separate sequence numbers
            // (0–1 and 2–5), so the diff treats the full row and the placeholder as different
            // frames.
            if (OwnedGame.Game != null && OwnedGame.Owner != null)
            {
                builder.OpenComponent<MudListItem<Model.Search.IGameEntity>>(0);
                builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildInstanceContent);
                builder.CloseComponent();
                return;
            }

            // Placeholder while the instance is incomplete
            builder.OpenComponent<MudListItem<Model.Search.IGameEntity>>(2);
            builder.AddAttribute(3, "Icon", MissingIcon);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(skeleton =>
            {
                skeleton.OpenComponent<MudSkeleton>(5);
                skeleton.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildInstanceContent(RenderTreeBuilder builder)
        {
            // Layout is an outer flex row holding the avatar, followed by a column that stacks the
            // owner line over the comment line.
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-flex flex-row align-center");
            builder.AddAttribute(12, "style", "width: 100%;");

            builder.OpenComponent<MudAvatar>(13);
            builder.AddAttribute(14, "Title", OwnedGame.Owner?.Name ?? string.Empty);
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(avatar =>
            {
                avatar.OpenComponent<MudImage>(0);
                // Without an owner image, the material image icon string is used as the source
                // instead.
                avatar.AddAttribute(1, "Src", OwnedGame.Owner?.ImageSource ?? OwnerImageIcon);
                avatar.CloseComponent();
            }));
            builder.AddAttribute(16, "Size", Size.Large);
            builder.AddAttribute(17, "Class", "mr-4");
            builder.CloseComponent();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "d-flex flex-column justify-space-around");
            builder.AddAttribute(20, "style", "width: 100%;");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "d-flex flex-row justify-space-between");
            // BuildOwnerLine (23–35) and BuildCommentLine (52–91) write into this same builder
            // with their own sequence ranges, which stay clear of the 10–22 and 50–51 numbers used
            // here.
            BuildOwnerLine(builder);
            builder.CloseElement();

            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "d-flex flex-row");
            BuildCommentLine(builder);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildOwnerLine(RenderTreeBuilder builder)
        {
            // Example: with Owner.Ref 7 and AuthUser.Id 7 the row reads "You own this!" plus the
            // added date. With any other id, or when signed out (-1), it shows the owner's name
            // and a View collection button.
            if (isOwnedByCurrentUser)
            {
                builder.OpenComponent<MudText>(23);
                builder.AddAttribute(24, "Typo", Typo.body1);
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(0, "<b>You</b> own this!")));
                builder.CloseComponent();

                builder.OpenComponent<MudText>(26);
                builder.AddAttribute(27, "Typo", Typo.body2);
                builder.AddAttribute(28, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(0, "Added: ");
                    // A null Game or AddedDate makes the lifted comparison false, and so does an
                    // empty string; all three show "Unknown".
                    text.AddContent(1, OwnedGame.Game?.AddedDate?.Length > 0 ? OwnedGame.Game.AddedDate : "Unknown");
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(30);
                builder.AddAttribute(31, "Typo", Typo.body1);
                builder.AddAttribute(32, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenElement(0, "b");
                    // AddContent emits the name as encoded text, unlike the fixed markup used for
                    // the owner's own line.
                    text.AddContent(1, OwnedGame.Owner?.Name ?? "");
                    text.CloseElement();
                    text.AddContent(2, " owns this!");
                }));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(33);
                // Creating the callback with this as receiver re-renders this component after the
                // click is handled.
                builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnViewCollectionClick));
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(text => text.AddContent(0, "View collection")));
                builder.CloseComponent();
            }
        }

        private void BuildCommentLine(RenderTreeBuilder builder)
        {
            // Non-owners get the comment as plain text with no edit control; a null comment
            // renders as an empty string.
            if (!isOwnedByCurrentUser)
            {
                builder.OpenComponent<MudText>(52);
                builder.AddAttribute(53, "Typo", Typo.body1);
                builder.AddAttribute(54, "ChildContent", (RenderFragment)(text => text.AddContent(0, OwnedGame.Game?.Comment ?? "")));
                builder.CloseComponent();
                return;
            }

            if (isEditingComment)
            {
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "d-flex flex-row mud-width-full align-end");

                builder.OpenComponent<MudTextField<string>>(62);
                builder.AddAttribute(63, "Label", "Comment");
                builder.AddAttribute(64, "Variant", Variant.Outlined);
                builder.AddAttribute(65, "Lines", 3);
                builder.AddAttribute(66, "Value", comment);
                // Each change updates only the buffer, and the callback re-renders the component
                // so Value stays in sync.
                builder.AddAttribute(67, "ValueChanged", EventCallback.Factory.Create<string>(this, value => comment = value));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(68);
                builder.AddAttribute(69, "Variant", Variant.Filled);
                builder.AddAttribute(70, "Color", Color.Primary);
                builder.AddAttribute(71, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnUpdateComment));
                builder.AddAttribute(72, "Class", "ml-2");
                // Disabling the button while loading blocks a second save from starting before the
                // first one finishes.
                builder.AddAttribute(73, "Disabled", loading);
                builder.AddAttribute(74, "ChildContent", (RenderFragment)(content =>
                {
                    if (loading)
                    {
                        content.OpenComponent<MudProgressCircular>(0);
                        content.AddAttribute(1, "Color", Color.Default);
                        content.AddAttribute(2, "Size", Size.Small);
                        content.AddAttribute(3, "Indeterminate", true);
                        content.CloseComponent();
                        return;
                    }

                    content.AddMarkupContent(4, "<p>Save</p>");
                }));
                builder.CloseComponent();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(80, "div");
                builder.AddAttribute(81, "class", "d-flex flex-row align-center");

                builder.OpenComponent<MudText>(82);
                builder.AddAttribute(83, "Typo", Typo.body1);
                builder.AddAttribute(84, "Color", Color.Primary);
                builder.AddAttribute(85, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(0, OwnedGame.Game?.Comment?.Length > 0 ? OwnedGame.Game.Comment : "Add comment...")));
                builder.CloseComponent();

                builder.OpenComponent<MudIconButton>(86);
                builder.AddAttribute(87, "Icon", EditIcon);
                builder.AddAttribute(88, "Color", Color.Primary);
                builder.AddAttribute(89, "Class", "ml-3");
                builder.AddAttribute(90, "Size", Size.Small);
                builder.AddAttribute(91, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnEditComment));
                builder.CloseComponent();

                builder.CloseElement();
            }
        }

    }
}
