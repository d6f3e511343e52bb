/*
 * Code-behind for an authorized component that shows one game and reports the user's choice to its
 * parent through a single callback.
 */
using Pelratia.Shared.Model;
using MudBlazor;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace Pelratia.Client.Components.SearchConfigurator;

[Authorize]
public partial class RandomGame
{
    private void OnCancelClick()
    {
        CloseClicked.InvokeAsync(false);
    }

    private void OnRerollClick()
    {
        CloseClicked.InvokeAsync(true);
    }

    [Parameter] public GameMeta Game { get; set; } = null!;
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;
    /// <summary>
    /// The parent receives false when the user cancels and true when the user asks for another
    /// random game.
    /// </summary>
    [Parameter] public EventCallback<bool> CloseClicked { get; set; }
    [Inject] private INotificationService notification { get; set; } = null!;
}
