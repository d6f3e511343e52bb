/*
 * Static helpers that call functions on the page through IJSRuntime: checking and prompting app
 * installation, and passing an id and key to an auth function.
 */
using Pelratia.Shared.Auth;
using Microsoft.JSInterop;

namespace Pelratia.Client.Services;

/// <summary>
/// Thin wrappers over functions on the page's IXVOVEL JavaScript object.
/// </summary>
public static class JSInstaller
{
    public static async Task<bool> CanInstallPWA(IJSRuntime jsRuntime)
    {
        // The JavaScript result is deserialized as a bool. InvokeAsync throws a JSException if the
        // function fails or is not defined.
        return await jsRuntime.InvokeAsync<bool>("IXVOVEL.canInstallPWA");
    }

    public static async Task PromptInstall(IJSRuntime jsRuntime)
    {
        await jsRuntime.InvokeVoidAsync("IXVOVEL.installPWA");
    }
    
    public static async Task TryAuthExtension(IJSRuntime jsRuntime, string id, SecretKey key)
    {
        // The key is passed as an argument and serialized by the JS interop JSON serializer.
        await jsRuntime.InvokeVoidAsync("IXVOVEL.authExtension", id, key);
    }
}
