/*
 * Gives each page and outside link one MudBlazor icon, held as constants so every place that shows
 * that page uses the same icon.
 */
using MudBlazor;

namespace Pelratia.Client.Shared.Constants;

public static class PageIcons
{
    public const string Home = Icons.Material.Filled.Home;
    public const string Profile = Icons.Material.Filled.Person;
    public const string Search = Icons.Material.Filled.Search;
    public const string Collection = Icons.Material.Filled.ViewModule;
    public const string Friends = Icons.Material.Filled.People;
    public const string GameEvent = Icons.Material.Filled.Event;
    public const string Account = Icons.Material.Filled.Settings;
    public const string Donate = Icons.Material.Filled.Favorite;
    /// <summary>
    /// Discord takes a brand icon from MudBlazor's custom set, while every other entry is a filled
    /// Material icon.
    /// </summary>
    public const string Discord = Icons.Custom.Brands.Discord;
    public const string Blog = Icons.Material.Filled.Article;
    public const string About = Icons.Material.Filled.Info;
}
