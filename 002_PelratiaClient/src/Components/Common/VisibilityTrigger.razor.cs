/*
 * Calls OnVisible each time the JavaScript observer reports the marker element as visible. After
 * the first render it registers a .NET reference to itself with the observer. Disposal disconnects
 * and releases the observer, then releases that reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Pelratia.Client.Components.Common;

public partial class VisibilityTrigger : IAsyncDisposable
{
    [Parameter] public EventCallback OnVisible { get; set; }

    private ElementReference marker;
    private DotNetObjectReference<VisibilityTrigger>? self;
    private IJSObjectReference? observer;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The marker element exists only after the first render, and returning early on later
        // renders keeps a single observer registered.
        if (!firstRender) return;
        self = DotNetObjectReference.Create(this);
        observer = await JS.InvokeAsync<IJSObjectReference>("IXVOVEL.observeVisibility", marker, self);
    }

    /// <summary>
    /// Invoked from JavaScript through the reference held in self.
    /// </summary>
    [JSInvokable]
    public Task Visible() => OnVisible.InvokeAsync();

    public async ValueTask DisposeAsync()
    {
        if (observer is not null)
        {
            await observer.InvokeVoidAsync("disconnect");
            await observer.DisposeAsync();
        }
        self?.Dispose();
    }
}
