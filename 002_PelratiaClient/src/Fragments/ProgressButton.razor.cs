/*
 * Button that shows a loading state while its own click handler runs or while the parent sets
 * IsLoading.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Pelratia.Client.Fragments;

public partial class ProgressButton
{
    [Parameter] public string Text { get; set; } = "";
    [Parameter] public string? LoadingText { get; set; }
    [Parameter] public bool IsLoading { get; set; }
    [Parameter] public bool IsDisabled { get; set; }
    [Parameter] public Color Color { get; set; } = Color.Default;
    [Parameter] public string? Icon { get; set; }
    [Parameter] public ButtonType ButtonType { get; set; } = ButtonType.Button;
    [Parameter] public bool Fullwidth { get; set; }
    [Parameter] public EventCallback OnClick { get; set; }

    private bool running;
    /// <summary>
    /// Either source shows the loading state, so a parent need not set IsLoading for work done
    /// inside OnClick.
    /// </summary>
    private bool loading => IsLoading || running;

    private async Task OnButtonClick()
    {
        running = true;
        try
        {
            await OnClick.InvokeAsync();
        }
        finally
        {
            // Reset in finally, so a handler that throws does not leave the button stuck loading.
            running = false;
        }
    }
}
