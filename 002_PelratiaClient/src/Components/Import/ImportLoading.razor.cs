/*
 * Renders a fixed placeholder for import data that is still loading: three stacked 72px rectangle
 * skeletons with a bottom margin, then a flex row holding one right-aligned 120px by 40px
 * rectangle. It takes no parameters and keeps no state, so every render produces the same tree.
 */
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Pelratia.Client.Components.Import;

/// <summary>
/// List of MudSkeletons to display while loading import data
/// </summary>
[Authorize]
public class ImportLoadingComponent : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = default!;
    [Inject] private INotificationService notification { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The loop reuses sequence numbers 0 to 4 on each pass, as Blazor expects for repeated
        // content built in a loop.
        for (var i = 0; i < 3; i++)
        {
            builder.OpenComponent<MudSkeleton>(0);
            builder.AddAttribute(1, "SkeletonType", SkeletonType.Rectangle);
            builder.AddAttribute(2, "Height", "72px");
            builder.AddAttribute(3, "Class", "mb-2");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
        }

        // The flex classes push the single smaller skeleton to the right end of the row.
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "d-flex flex-row justify-end align-center mt-4");
        builder.OpenComponent<MudSkeleton>(7);
        builder.AddAttribute(8, "SkeletonType", SkeletonType.Rectangle);
        builder.AddAttribute(9, "Width", "120px");
        builder.AddAttribute(10, "Height", "40px");
        builder.CloseComponent();
        builder.CloseElement();
    }
}
