/*
 * Renders the authorized "/import" page inside the centered layout, built by hand with a render
 * tree builder instead of Razor markup. It shows a page title, a text button that returns to the
 * collection page, and the import component beneath it, each in its own full-width grid row.
 */
using Pelratia.Client.Components.Import;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages;
[Authorize]
[Layout(typeof(Layouts.CenterLayout))]
[Route("/import")]
public class ImportPage : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private Services.INotificationService notification { get; set; }
    [Inject]
    private NavigationManager NavManager { get; set; }

    /// <summary>
    /// NavigateTo resolves the relative "collection" against the app's base URI, so this lands on
    /// the "/collection" route.
    /// </summary>
    private void OnBackToCollectionClick()
    {
        NavManager.NavigateTo("collection");
    }

    /// <summary>
    /// Sequence numbers must stay constant per call site, because Blazor's diffing matches frames
    /// across renders by them; reusing or reordering them can make it patch the wrong elements.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Import | IXVOVEL")));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenComponent<MudGrid>(4);
        builder.AddAttribute(5, "Spacing", 2);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(7);
            grid.AddAttribute(8, "xs", 12);
            grid.AddAttribute(9, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudButton>(10);
                item.AddAttribute(11, "Variant", Variant.Text);
                item.AddAttribute(12, "Color", Color.Secondary);
                item.AddAttribute(13, "StartIcon", Icons.Material.Filled.ArrowLeft);
                // Passing this as receiver makes the page re-render after the click handler runs.
                item.AddAttribute(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBackToCollectionClick));
                item.AddAttribute(15, "ChildContent", (RenderFragment)(button => button.AddContent(16, "Back to collection")));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(17, "\n    ");

            grid.OpenComponent<MudItem>(18);
            grid.AddAttribute(19, "xs", 12);
            grid.AddAttribute(20, "ChildContent", (RenderFragment)(item =>
            {
                // The import component is opened with no attributes, so it gets no parameters from
                // this page.
                item.OpenComponent<ImportComponent>(21);
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
