/*
 * Game card component that takes an item of any type together with its game metadata, a list of
 * per-item actions, boolean and text display options, and a click callback that receives the item.
 * Each time parameters are set, it recomputes the subtitle from the current game metadata.
 */
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Brand;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.GameCard;

[Authorize]
public partial class GameCard<TItem>
{
    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = default!;

    [Inject]
    private INotificationService notification { get; set; } = default!;

    [Parameter]
    public IEnumerable<CardAction<TItem>> Actions { get; set; } = Enumerable.Empty<CardAction<TItem>>();

    [Parameter, EditorRequired]
    public TItem Item { get; set; } = default!;

    [Parameter, EditorRequired]
    public GameMeta Game { get; set; } = default!;

    [Parameter]
    public bool FullHeight { get; set; } = false;

    [Parameter]
    public bool Outlined { get; set; } = false;

    [Parameter]
    public bool Playtime { get; set; }

    [Parameter]
    public bool Players { get; set; }

    [Parameter]
    public bool Complexity { get; set; }
    
    [Parameter]
    public bool PlayersRecommended { get; set; }

    [Parameter]
    public string? Languages { get; set; }

    [Parameter]
    public string? Location { get; set; }
    
    [Parameter]
    public EventCallback<TItem> OnClick { get; set; }
    
    /// <summary>
    /// This is null whenever the current game metadata yields no subtitle.
    /// </summary>
    private string? subtitle;

    // hooks

    protected override void OnParametersSet()
    {
        // The else branch resets the value, so a subtitle from a previously bound game does not
        // linger when the card receives a game without one.
        if (Game.TrySubTitle(out var parsed)) subtitle = parsed;
        else subtitle = null;
    }
}
