/*
 * Turns game metadata and country codes into display text for Blazor views: a title splits at its
 * first colon into a main part and a subtitle, and each IsoCountry maps to a native language name
 * or an HTML flag span.
 */
namespace Pelratia.Shared.Extensions;

using Microsoft.AspNetCore.Components;
using Primitives;
using Pelratia.Shared.Model;

public static class GameExtensions
{
    /// <summary>
    /// Text before the first colon, so "Catan: Seafarers" gives "Catan"; a title without a colon
    /// comes back whole.
    /// </summary>
    public static string PrimaryTitle(this GameMeta game)
    {
        var i = game.Title.IndexOf(':');
        return i != -1 ? game.Title.Substring(0, i) : game.Title;
    }

    /// <summary>
    /// Null only when the title has no colon; a colon at the very end gives an empty string.
    /// </summary>
    public static string? SubTitle(this GameMeta game)
    {
        var i = game.Title.IndexOf(':');
        // Skips the colon and the one character after it, if any, so "Catan: Seafarers" gives "Seafarers".
        return i != -1 ? game.Title[Math.Min(i + 2, game.Title.Length)..] : null;
    }

    /// <summary>
    /// On false, subtitle holds "" rather than null.
    /// </summary>
    public static bool TrySubTitle(this GameMeta game, out string subtitle)
    {
        subtitle = game.SubTitle() ?? "";
        return !string.IsNullOrWhiteSpace(subtitle);
    }

    public static string Language(this IsoCountry country) => country switch
    {
        IsoCountry.Global => "Global",
        IsoCountry.No => "Norsk",
        IsoCountry.Dk => "Dansk",
        IsoCountry.Fr => "Français",
        IsoCountry.De => "Deutsch",
        IsoCountry.It => "Italiano",
        IsoCountry.Es => "Español",
        IsoCountry.Se => "Svenska",
        IsoCountry.Gb => "English",
        _ => "None"
    };

    /// <summary>
    /// The cast makes Blazor render the span as HTML rather than escaped text; unmatched countries
    /// give empty markup.
    /// </summary>
    public static MarkupString Emoji(this IsoCountry country) => (MarkupString)(country switch 
    {
        IsoCountry.Global => "<span class=\"emoji\">🗺\uFE0F</span>",
        IsoCountry.No => "<span class=\"emoji\">🇳🇴</span>",
        IsoCountry.Dk => "<span class=\"emoji\">🇩🇰</span>",
        IsoCountry.Fr => "<span class=\"emoji\">🇫🇷</span>",
        IsoCountry.De => "<span class=\"emoji\">🇩🇪</span>",
        IsoCountry.It => "<span class=\"emoji\">🇮🇹</span>",
        IsoCountry.Es => "<span class=\"emoji\">🇪🇸</span>",
        IsoCountry.Se => "<span class=\"emoji\">🇸🇪</span>",
        IsoCountry.Gb => "<span class=\"emoji\">🇬🇧</span>",
        _ => "",
    });
}
