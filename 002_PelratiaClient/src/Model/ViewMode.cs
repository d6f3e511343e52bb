/*
 * Lists the display layouts and maps each one to a MudBlazor Material icon string through an
 * extension method.
 */
namespace Pelratia.Client.Model;

public enum ViewMode
{
    SearchResults,
    Grid,
    List,
    Masonry
}

/// <summary>
/// Any value outside the four named members, such as a cast integer, falls back to the ViewModule
/// icon.
/// </summary>
public static class ViewModeExtensions
{
    /// <summary>
    /// The icon a view-mode button shows for the mode.
    /// </summary>
    public static string GetIcon(this ViewMode mode) => mode switch
    {
        ViewMode.SearchResults => MudBlazor.Icons.Material.Filled.TableRows,
        ViewMode.Grid => MudBlazor.Icons.Material.Filled.GridView,
        ViewMode.List => MudBlazor.Icons.Material.Filled.ViewList,
        ViewMode.Masonry => MudBlazor.Icons.Material.Filled.Dashboard,
        _ => MudBlazor.Icons.Material.Filled.ViewModule,
    };
}
