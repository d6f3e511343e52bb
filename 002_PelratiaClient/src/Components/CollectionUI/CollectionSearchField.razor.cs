/*
 * Provides a search box with a clear button. It reports the text to the parent only after typing
 * pauses for 300 ms, or at once with "" when cleared. searchString mirrors the box through
 * ValueChanged. That keeps the clear button disabled while the text is blank and lets the clear
 * action empty the box.
 */
using Pelratia.Client.Components.Common;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;


namespace Pelratia.Client.Components.CollectionUI;

[Authorize]
public class CollectionSearchField: ComponentBase
{
    /// <summary>
    /// Mirrors the text box and is cleared by OnClearClicked.
    /// </summary>
    private string searchString = "";

    #region Injectables

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;

    #endregion


    #region Parameters

    [Parameter]
    public EventCallback<string> SearchChanged { get; set; }

    #endregion


    /// <summary>
    /// Resetting searchString empties the box on the next render. The parent is told immediately
    /// instead of waiting for the debounce.
    /// </summary>
    private void OnClearClicked()
    {
        searchString = "";
        SearchChanged.InvokeAsync("");
    }

    /// <summary>
    /// Receives the text once the debounce interval passes. For example, typing "mar" quickly
    /// raises one call with "mar" rather than three.
    /// </summary>
    private void OnIntervalElapsed(string searchStr)
    {
        SearchChanged.InvokeAsync(searchStr);
    }

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-row align-center mud-width-full");

        builder.OpenComponent<MudTextField<string>>(2);
        builder.AddAttribute(3, "Placeholder", "Search games");
        builder.AddAttribute(4, "Variant", Variant.Outlined);
        builder.AddAttribute(5, "Margin", Margin.Dense);
        builder.AddAttribute(6, "Adornment", Adornment.End);
        builder.AddAttribute(7, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddAttribute(8, "IconSize", Size.Medium);
        // The interval is in milliseconds. The double literal matches the parameter's type.
        builder.AddAttribute(9, "DebounceInterval", 300d);
        builder.AddAttribute(10, "OnDebounceIntervalElapsed", EventCallback.Factory.Create<string>(this, OnIntervalElapsed));
        builder.AddAttribute(11, "Value", searchString);
        // Keeps searchString in step with every keystroke. The clear button's Disabled state
        // depends on this, not on the debounced value.
        builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchString = value));
        builder.CloseComponent();

        builder.AddMarkupContent(13, "\n    ");
        builder.OpenComponent<MudTooltip>(14);
        builder.AddAttribute(15, "Text", "Clear Search Field");
        builder.AddAttribute(16, "Placement", Placement.End);
        builder.AddAttribute(17, "Arrow", true);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudIconButton>(19);
            tooltip.AddAttribute(20, "Icon", Icons.Material.Filled.Clear);
            tooltip.AddAttribute(21, "Color", Color.Secondary);
            tooltip.AddAttribute(22, "Class", "ml-2");
            tooltip.AddAttribute(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClearClicked));
            // Disabled while the box is empty or whitespace.
            tooltip.AddAttribute(24, "Disabled", string.IsNullOrWhiteSpace(searchString));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    #endregion
}
