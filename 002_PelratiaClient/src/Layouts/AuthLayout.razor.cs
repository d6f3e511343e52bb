using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;

namespace Pelratia.Client.Layouts;

/// <summary>
/// The frame of the sign-in pages, outside the app's own layouts.
/// </summary>
public partial class AuthLayout : IDisposable
{
    [Inject] private AccountManager _nullableAccountManager { get; set; } = null!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;

    private readonly MudTheme _theme = Shared.Themes.Current;
    private readonly MudTheme _pagesTheme = Shared.Themes.Current;
    private MudElement fadeContainer = null!;

    // Outside RootLayout, so this frame follows the stored theme and the switch itself.
    protected override async Task OnInitializedAsync()
    {
        themeSwitcher.Changed += StateHasChanged;
        await themeSwitcher.Initialize();
    }

    public void Dispose() => themeSwitcher.Changed -= StateHasChanged;
}
