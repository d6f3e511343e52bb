/*
 * Shows a summary of one game event. Each action on the card reaches the parent through a callback
 * that carries the same GameEventIndex.
 */
using Microsoft.AspNetCore.Components;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.GameEvents;

public partial class GameEventCard
{
    [Parameter, EditorRequired] public GameEventIndex Event { get; set; } = null!;

    [Parameter] public EventCallback<GameEventIndex> Clicked { get; set; }
    [Parameter] public EventCallback<GameEventIndex> AcceptInviteClicked { get; set; }
    [Parameter] public EventCallback<GameEventIndex> DeleteClicked { get; set; }
    [Parameter] public EventCallback<GameEventIndex> ArchiveClicked { get; set; }
    [Parameter] public EventCallback<GameEventIndex> UnarchiveClicked { get; set; }
}
