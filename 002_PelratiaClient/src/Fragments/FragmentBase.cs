using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Shared.Model;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Client.Fragments;

/// <summary>
/// What the game-detail fragments share: an optional icon, a size, and a trailing unit label
/// (ChildContent, e.g. "players").
/// </summary>
public abstract class FragmentBase : ComponentBase
{
    [Parameter] public Size Size { get; set; } = Size.Medium;
    [Parameter] public bool HideIcon { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected Typo Typo => Size == Size.Small ? Typo.body2 : Typo.body1;

    /// <summary>
    /// "2-4", or "?" for a missing or unset range.
    /// </summary>
    protected static string AsText(Range? range) => range is not null && range.IsValidRange() ? range.AsText() : "?";
}
