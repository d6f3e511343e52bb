/*
 * Shows the signed-in user's secret API key. When the address carries an extension segment, the
 * page also offers a button that passes that key to the named extension. The key list is fetched
 * once during initialization from the injected client, and only its first entry is kept; a
 * skeleton stands in for the key field until it arrives. Pressing the button hands the JS runtime,
 * the extension name and the key to JSInstaller, then switches the button to a disabled
 * confirmation.
 */
using Pelratia.Shared.Auth;
using Pelratia.Client.Layouts;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Pelratia.Client.Services;
using MudBlazor;

namespace Pelratia.Client.Pages;

[Authorize]
[Layout(typeof(CenterLayout))]
[Route("/security_credentials")]
[Route("/security_credentials/{extension}")]
public class SecretKeyPage : ComponentBase
{
    [Inject]
    private IJSRuntime jsRuntime {
        get;
        set;
    }
    [Inject]
    private SecretKeyService.SecretKeyServiceClient Client {
        get;
        set;
    }
    [Inject]
    ThemeSwitcher themeSwitcher { get; set; }
    [Inject] Services.INotificationService notification { get; set; }
    /// <summary>
    /// Filled from the {extension} route segment. It stays empty on the plain route, which hides
    /// the button.
    /// </summary>
    [Parameter]
    public string Extension {
        get;
        set;
    } = string.Empty;

    /// <summary>
    /// Null until the reply arrives. Both the render branch and TryAuthExtension check it.
    /// </summary>
    SecretKey key;
    /// <summary>
    /// Set only after the JS call returns and never reset, so the confirmation stays for the life
    /// of the component.
    /// </summary>
    bool sentKey;
    protected override async Task OnInitializedAsync() {
        // While this call is pending, Blazor renders once with key still null, then renders again
        // after it completes.
        SecretKeyReply reply = await this.Client.GetSecretKeysAsync(new SecretKeyRequest());
        // First throws when the reply holds no keys, so an empty key list ends initialization with
        // an exception instead of showing a key.
        key = reply.Keys.First();
    }

    async Task TryAuthExtension() {
        // Does nothing when no extension is named or the key has not loaded yet, so an early click
        // leaves the button active.
        if (!string.IsNullOrEmpty(Extension) && key != null) {
            // If this call throws, sentKey stays false and the button remains clickable.
            await JSInstaller.TryAuthExtension(this.jsRuntime, Extension, key);
            this.sentKey = true;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Credentials | IXVOVEL")));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenComponent<MudGrid>(4);
        builder.AddAttribute(5, "Spacing", 3);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(grid => {
            grid.OpenComponent<MudItem>(7);
            grid.AddAttribute(8, "xs", 12);
            grid.AddAttribute(9, "ChildContent", (RenderFragment)(item => {
                item.OpenComponent<MudText>(10);
                item.AddAttribute(11, "Typo", Typo.h6);
                item.AddAttribute(12, "GutterBottom", true);
                item.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, "Secret Key")));
                item.CloseComponent();
                item.AddMarkupContent(15, "\n        ");

                item.OpenComponent<MudText>(16);
                item.AddAttribute(17, "ChildContent", (RenderFragment)(text => {
                    text.AddMarkupContent(18, "\n            This key grants access to your account through our external API. ");
                    text.AddMarkupContent(19, "<b>Be careful who you share it with.</b><br>\n            PelraTia developers will ");
                    text.AddMarkupContent(20, "<b>never</b> ask you for this key - but third party services might need it to work.\n        ");
                }));
                item.CloseComponent();
                item.AddMarkupContent(21, "\n\n        <br>");

                if (key == null) {
                    item.OpenComponent<MudSkeleton>(22);
                    item.AddAttribute(23, "SkeletonType", SkeletonType.Rectangle);
                    item.AddAttribute(24, "Width", "100%");
                    item.AddAttribute(25, "Height", "30px");
                    item.CloseComponent();
                } else {
                    // The field is read-only, so Value is only displayed and nothing is written
                    // back into key.
                    item.OpenComponent<MudTextField<string>>(26);
                    item.AddAttribute(27, "Value", key.Value);
                    item.AddAttribute(28, "ReadOnly", true);
                    item.AddAttribute(29, "Label", "Secret API Key");
                    item.AddAttribute(30, "FullWidth", true);
                    item.AddAttribute(31, "Variant", Variant.Outlined);
                    item.CloseComponent();
                }

                // The extension button appears only when the address names an extension.
                if (!string.IsNullOrEmpty(Extension)) {
                    // The two branches use separate sequence ranges, 32–38 and 39–45. Switching
                    // between them therefore replaces the button instead of updating it in place.
                    if (sentKey) {
                        item.OpenComponent<MudButton>(32);
                        item.AddAttribute(33, "Variant", Variant.Filled);
                        item.AddAttribute(34, "FullWidth", true);
                        item.AddAttribute(35, "Disabled", true);
                        item.AddAttribute(36, "Color", Color.Primary);
                        item.AddAttribute(37, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(38, "Auth message sent to Extension ✔\uFE0F")));
                        item.CloseComponent();
                    } else {
                        item.OpenComponent<MudButton>(39);
                        item.AddAttribute(40, "Variant", Variant.Filled);
                        item.AddAttribute(41, "FullWidth", true);
                        // Blazor re-renders once the handler's task completes, and that render
                        // swaps in the confirmation button.
                        item.AddAttribute(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, TryAuthExtension));
                        item.AddAttribute(43, "Color", Color.Primary);
                        item.AddAttribute(44, "ChildContent", (RenderFragment)(button => button.AddContent(45, "Authenticate Extension")));
                        item.CloseComponent();
                    }
                }
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
