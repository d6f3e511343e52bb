using MudBlazor;

namespace Pelratia.Client.Components.HomeTile;

/// <summary>
/// One tile of the home page. A tile with HasCustomClick hands the click to its parent instead of
/// navigating to Href.
/// </summary>
public class HomeTileModel
{
    public string Title { get; set; } = string.Empty;
    public string Icon { get; set; } = string.Empty;
    public string Href { get; set; } = string.Empty;
    public Color Color { get; set; } = Color.Primary;
    public bool HasCustomClick { get; set; }
}
