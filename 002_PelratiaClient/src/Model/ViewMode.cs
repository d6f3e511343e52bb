namespace Pelratia.Client.Model;

/// <summary>
/// Layouts a list of games can be shown in.
/// </summary>
public enum ViewMode
{
    SearchResults,
    Grid,
    List,
    Masonry
}
