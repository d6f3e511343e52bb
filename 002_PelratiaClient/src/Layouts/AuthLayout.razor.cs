using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Client.Services;

namespace Pelratia.Client.Layouts;

/// <summary>
/// The frame of the sign-in pages, outside the app's own layouts.
/// </summary>
public partial class AuthLayout
{
    [Inject] private AccountManager _nullableAccountManager { get; set; } = null!;

    private readonly MudTheme _theme = Shared.Themes.Current;
    private readonly MudTheme _pagesTheme = Shared.Themes.Current;
    private MudElement fadeContainer = null!;
}
