/*
 * Works out how one badge is shown: a text description, a colour for its rarity and an icon for
 * its type.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.Badges;

public partial class BadgeComponent
{
    [Parameter, EditorRequired] public Badge Badge { get; set; } = null!;

    /// <summary>
    /// For example, a Bug badge of Rare rarity with value "x" reads "Bug (Rare): x"; with no value
    /// it reads "Bug (Rare)".
    /// </summary>
    private string Description => Badge.HasValue
        ? $"{Badge.Type} ({Badge.Rarity}): {Badge.Value}"
        : $"{Badge.Type} ({Badge.Rarity})";

    /// <summary>
    /// Common and any rarity not listed use the default colour.
    /// </summary>
    private Color RarityColor => Badge.Rarity switch
    {
        RarityType.Uncommon => Color.Success,
        RarityType.Rare => Color.Info,
        RarityType.Epic => Color.Secondary,
        RarityType.Legendary => Color.Warning,
        RarityType.Artifact => Color.Error,
        _ => Color.Default,
    };

    /// <summary>
    /// A type with no icon of its own falls back to EmojiEvents.
    /// </summary>
    private string TypeIcon => Badge.Type switch
    {
        BadgeType.User => Icons.Material.Filled.Person,
        BadgeType.Bug => Icons.Material.Filled.BugReport,
        BadgeType.Feature => Icons.Material.Filled.Lightbulb,
        BadgeType.Donate => Icons.Material.Filled.Favorite,
        BadgeType.Games => Icons.Material.Filled.Casino,
        BadgeType.Friends => Icons.Material.Filled.People,
        BadgeType.Kickerstarter => Icons.Material.Filled.RocketLaunch,
        _ => Icons.Material.Filled.EmojiEvents,
    };
}
