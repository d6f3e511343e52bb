using MudBlazor;
using MudBlazor.Services;

namespace Pelratia.Client.Shared;

public static class Utilities
{
    /// <summary>
    /// Phones and small tablets: the Xs and Sm breakpoints.
    /// </summary>
    public static async Task<bool> IsSmallScreen(IBrowserViewportService viewportService) =>
        await viewportService.GetCurrentBreakpointAsync() <= Breakpoint.Sm;
}
