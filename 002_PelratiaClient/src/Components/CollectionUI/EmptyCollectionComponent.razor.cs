/*
 * Renders a centred, greyed-out shrug emoticon above a "no games found" line. CollectionRenderer
 * shows it in place of any view when a loaded list is empty.
 */
using Pelratia.Client.Components.Common;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Pelratia.Client.Components.CollectionUI;

[Authorize]
public class EmptyCollectionComponent: ComponentBase
{
    #region Injectables

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CenteringBox>(0);
        builder.AddAttribute(1, "Class", "ma-10");
        // The inline style sets the text colour from MudBlazor's grey palette on the box around
        // both texts.
        builder.AddAttribute(2, "Style", "color:" + Colors.Gray.Lighten1 + ";");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(box =>
        {
            box.OpenComponent<MudText>(4);
            box.AddAttribute(5, "Typo", Typo.h3);
            box.AddAttribute(6, "Class", "pb-4");
            // The backslash is escaped in the C# literal, so a single backslash is displayed.
            box.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, "¯\\_(ツ)_/¯")));
            box.CloseComponent();

            box.AddMarkupContent(9, "\n    ");
            box.OpenComponent<MudText>(10);
            box.AddAttribute(11, "Typo", Typo.body1);
            box.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, "Sorry, no games found here...")));
            box.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
