/*
 * Code-behind for an authorized home tile that, on click, either raises Clicked with the tile or
 * navigates to its Href, and maps the tile's MudBlazor Color to palette CSS classes.
 */
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Pelratia.Client.Components.HomeTile;

[Authorize]
public partial class HomeTile
{
    #region "Parameter/Inject"

    [Parameter]
    public HomeTileModel Tile { get; set; } = new();

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private Services.INotificationService notification { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; }

    [Parameter]
    public EventCallback<HomeTileModel> Clicked { get; set; }

    #endregion
    #region "Private Method"

    private void OnClick()
    {
        // Tiles with a custom click skip navigation, so their Href is ignored.
        if (Tile.HasCustomClick)
        {
            Clicked.InvokeAsync(Tile);
            return;
        }
        NavManager.NavigateTo(Tile.Href);
    }

    private string BackgroundCss => "mud-palette-" + Enum.GetName(typeof(Color), Tile.Color)?.ToLower();
    /// <summary>
    /// Uses the lowercased enum name, so Color.Success gives mud-palette-success-text; a value with
    /// no enum name falls back to primary.
    /// </summary>
    private string ForegroundCss => "mud-palette-" + (Enum.GetName(typeof(Color), Tile.Color)?.ToLower() ?? "primary") + "-text";

    #endregion
}
