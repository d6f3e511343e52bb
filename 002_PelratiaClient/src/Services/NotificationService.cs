/*
 * Shows user messages as MudBlazor snackbars. Every message method ends in AddMessage, which
 * renders the text as markup. The RpcException overloads first add an extra development-only
 * message with the status code and detail. Snackbar layout comes from screen size: the constructor
 * starts a background task that applies the mobile or desktop style, and ForceStyle and ResetStyle
 * can reapply it later. Both styles share SetDefaultStyle and differ only in screen position.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using MudBlazor.Services;
using Grpc.Core;
using Pelratia.Client.Shared;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace Pelratia.Client.Services;

public class NotificationService : INotificationService
{
    /// <summary>
    /// Declared nullable, and Clear and AddMessage use ?., but the style methods dereference it
    /// directly. The constructor rejects null.
    /// </summary>
    private ISnackbar? _snackbar;
    private IBrowserViewportService _resizeService;
    private IWebAssemblyHostEnvironment _environment;

    public NotificationService(ISnackbar snackbar, IBrowserViewportService resizeService, IWebAssemblyHostEnvironment environment)
    {
        _snackbar = snackbar ?? throw new ArgumentNullException(nameof(snackbar));
        _resizeService = resizeService ?? throw new ArgumentNullException(nameof(resizeService));
        _environment = environment ?? throw new ArgumentNullException(nameof(environment));
        // Not awaited. Messages added right after construction may appear before the style is
        // applied, and an exception inside this task is not observed by the caller.
        Task.Run(async () =>
        {
            if (await Utilities.IsSmallScreen(_resizeService))
            {
                SetDefaultMobileStyle();
            }
            else
            {
                SetDefaultDesktopStyle();
            }
        });
    }


    public void Clear()
    {
        _snackbar?.Clear();
    }
    
    public void Info(string msg)
    {
        AddMessage(msg, Severity.Info);
    }

    public void Success(string msg)
    {
        AddMessage(msg, Severity.Success);
    }

    public void Warning(string msg)
    {
        AddMessage(msg, Severity.Warning);
    }
    
    public void Warning(string msg, RpcException ex)
    {
        DeveloperInformation(ex);
        AddMessage(msg, Severity.Warning);
    }

    public void Error(string msg)
    {
        AddMessage(msg, Severity.Error);
    }

    public void Error(string msg, RpcException ex)
    {
        DeveloperInformation(ex);
        AddMessage(msg, Severity.Error);
    }

    public void ShowException(RpcException ex)
    {
        DeveloperInformation(ex);
        if (ex.StatusCode == StatusCode.Unknown || string.IsNullOrEmpty(ex.Status.Detail))
        {
            // Shows the generic text when the status is Unknown or has no detail. Otherwise the
            // server's detail is shown as is.
            Error("Argh! An unexpected error occured (╯°□°）╯︵ ┻━┻\n" +
                  "You can try refreshing the site and give it another go.");
        }
        else
        {
            Error(ex.Status.Detail);
        }
    }

    /// <summary>
    /// Forces the snackbar to render itself with either the size/style of mobile or desktop
    /// </summary>
    public void ForceStyle(bool mobile)
    {
        if (mobile)
        {
            SetDefaultMobileStyle();
        }
        else
        {
            SetDefaultDesktopStyle();
        }
    }

    public async Task ResetStyle()
    {
        // Measures the screen again the same way the constructor does, for callers that changed
        // the style with ForceStyle.
        if (await Utilities.IsSmallScreen(_resizeService))
        {
            SetDefaultMobileStyle();
        }
        else
        {
            SetDefaultDesktopStyle();
        }
    }

    private void DeveloperInformation(RpcException ex)
    {
        if (_environment.IsDevelopment())
        {
            // The <br/> works because AddMessage renders markup. This Info message is added before
            // the user-facing one, so with NewestOnTop it sits below it.
            Info($"[DEV] Code: {ex.Status.StatusCode},<br/> {ex.Status.Detail}");
        }
    }

    private void AddMessage(string msg, Severity severity)
    {
        // Wrapping the text in MarkupString makes the snackbar render it as HTML rather than plain
        // text.
        _snackbar?.Add(new MarkupString(msg), severity);

    }
    
    private void SetDefaultStyle()
    {
        // With PreventDuplicates off, the same message added twice shows twice. Durations are in
        // milliseconds, so each snackbar stays visible for 5 seconds, with at most 10 on screen.
        _snackbar.Configuration.PreventDuplicates = false;
        _snackbar.Configuration.NewestOnTop = true;
        _snackbar.Configuration.ShowCloseIcon = true;
        _snackbar.Configuration.ShowTransitionDuration = 150;
        _snackbar.Configuration.VisibleStateDuration = 5000;
        _snackbar.Configuration.HideTransitionDuration = 250;
        _snackbar.Configuration.SnackbarVariant = Variant.Text;
        _snackbar.Configuration.RequireInteraction = false;
        _snackbar.Configuration.MaxDisplayedSnackbars = 10;
        _snackbar.Configuration.BackgroundBlurred = false;
        _snackbar.Configuration.MaximumOpacity = 90;
    }

    private void SetDefaultDesktopStyle()
    {
        SetDefaultStyle();
        // Desktop and mobile styles differ only in this position class.
        _snackbar.Configuration.PositionClass = "mud-snackbar-location-bottom-start";
    }
    
    private void SetDefaultMobileStyle()
    {
        SetDefaultStyle();
        _snackbar.Configuration.PositionClass = "mud-snackbar-location-top-center";
    }
}
