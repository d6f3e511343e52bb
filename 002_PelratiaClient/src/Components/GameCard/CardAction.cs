/*
 * One button a game card can offer: its icon, color, an optional per-item label, and a callback
 * that receives the item.
 */
using Microsoft.AspNetCore.Authorization;
using MudBlazor;

namespace Pelratia.Client.Components.GameCard;

public class CardAction<TItem>
{
    public string Icon { get; set; } = string.Empty;
    public Action<TItem>? Callback { get; set; }
    public Color Color { get; set; }
    public Func<TItem, string>? LabelFunc { get; set; }
}
