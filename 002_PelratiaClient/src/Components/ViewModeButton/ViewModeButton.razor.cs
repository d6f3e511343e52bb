using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Pelratia.Client.Model;
namespace Pelratia.Client.Components.ViewModeButton;

[Authorize]
public partial class ViewModeButton
{
    [Parameter]
    public EventCallback<ViewMode> ViewModeChanged { get; set; } = default!;
    public ViewMode CurrentViewMode { get; set; }
    [Parameter]
    public List<ViewMode> AllowedViewModes { get; set; } = new() { ViewMode.Grid, ViewMode.List, ViewMode.Masonry };

    /// <summary>
    /// The index is not reset by OnParametersSet, so after the list changes the next click may skip
    /// or reach past the new first mode.
    /// </summary>
    private int currentModeIndex = 0;

    private void OnCycleModeClick()
    {
        // With three modes, index 2 wraps to 0; an empty list throws divide by zero.
        currentModeIndex = (currentModeIndex + 1) % AllowedViewModes.Count;
        CurrentViewMode = AllowedViewModes[currentModeIndex];
        // The callback task is not awaited, so errors from the parent handler are not seen here.
        ViewModeChanged.InvokeAsync(CurrentViewMode);
    }

    /// <summary>
    /// Runs on every parameter update and keeps the shown mode at the current index; an empty
    /// list throws.
    /// </summary>
    protected override void OnParametersSet()
    {
        // The initial view mode is the first item of AllowedViewModes
        CurrentViewMode = AllowedViewModes[currentModeIndex];
    }

}
