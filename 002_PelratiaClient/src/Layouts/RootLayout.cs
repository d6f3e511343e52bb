/*
 * The outermost authorized layout, which supplies the MudBlazor theme, dialog and snackbar
 * providers and holds back the page body until the screen size has been measured.
 * OnInitializedAsync stores whether the viewport is small in GlobalState.IsMobileMode, then sets
 * screenSizeKnown, ties theme changes to re-rendering and initializes the theme switcher. Child
 * layouts such as HeaderLayout read IsMobileMode while they render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Shared.Model;
using MudBlazor.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.AppState;

namespace Pelratia.Client.Layouts;

[Authorize]
public class RootLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudThemeProvider>(0);
        // Themes.Current is the same instance every time; light or dark is picked by IsDarkMode,
        // which is read from themeSwitcher on each render.
        __builder.AddAttribute(1, "Theme", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudTheme>(Shared.Themes.Current));
        __builder.AddAttribute(2, "IsDarkMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(themeSwitcher.IsDarkMode));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\n");

        __builder.OpenComponent<MudDialogProvider>(4);
        // Dialogs default to full width capped at medium, centered, with a header and a close
        // button; BackdropClick false keeps clicks outside a dialog from closing it.
        __builder.AddAttribute(5, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(true));
        __builder.AddAttribute(6, "MaxWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<MudBlazor.MaxWidth>>(MaxWidth.Medium));
        __builder.AddAttribute(7, "BackdropClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(false));
        __builder.AddAttribute(8, "NoHeader", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(false));
        __builder.AddAttribute(9, "CloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(true));
        __builder.AddAttribute(10, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<MudBlazor.DialogPosition>>(DialogPosition.Center));
        __builder.CloseComponent();
        __builder.AddMarkupContent(11, "\n");

        __builder.OpenComponent<MudSnackbarProvider>(12);
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\n\n");

        // The pages come once the screen size is known, so the menu is built for it.
        if (screenSizeKnown) __builder.AddContent(14, Body);
    }

    /// <summary>
    /// Blazor renders once when this method first awaits, so the theme can still hold its default
    /// during that first render, which holds no page yet.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        GlobalState.IsMobileMode = await Shared.Utilities.IsSmallScreen(resizeService);
        // This is set only after IsMobileMode is stored, so the first render that includes the
        // body already sees the measured mode.
        screenSizeKnown = true;
        // Subscribing before Initialize means that a Changed event raised during initialization
        // also triggers a re-render that picks up the new IsDarkMode.
        themeSwitcher.Changed += StateHasChanged;
        await themeSwitcher.Initialize();
    }

    private bool screenSizeKnown;

    [Inject] private IBrowserViewportService resizeService { get; set; }

    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private Services.INotificationService notification { get; set; }
}
