/*
 * Lays out an authorized page inside RootLayout with an app bar, a navigation menu, a blurred
 * header image, the page body and a mobile app bar. The header picture and its horizontal position
 * come from the current URL. UpdateHeader reduces the URL to one short text, hashes it and hands
 * the number to SetHeader, which fills header_src and header_pos for the next render. This happens
 * once at initialization and again after every navigation through LocationChanged, which Dispose
 * detaches.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Shared;
using Pelratia.Client.Shared.Components;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;
using Pelratia.Shared.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using MudBlazor;
using MudBlazor.Services;

namespace Pelratia.Client.Layouts;

[Layout(typeof(RootLayout))]
[Authorize]
public class HeaderLayout : LayoutComponentBase, IDisposable
{
    private NavigationMenu menu;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudLayout>(0);
        __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) ((__builder2) =>
        {
            __builder2.OpenComponent<global::Pelratia.Client.Shared.Components.AppBar>(2);
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(3, "\n    ");

            __builder2.OpenComponent<global::Pelratia.Client.Shared.Components.NavigationMenu>(4);
            __builder2.AddComponentReferenceCapture(5, (__value) => {
                menu = (global::Pelratia.Client.Shared.Components.NavigationMenu)__value;
            }
            );
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(6, "\n    ");

            __builder2.OpenComponent<global::MudBlazor.MudMainContent>(7);
            __builder2.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) ((__builder3) =>
            {
                __builder3.OpenElement(9, "div");
                __builder3.AddAttribute(10, "style", "height:200px; width:100%; overflow:hidden;");

                // The inner div is taller than its clipped 200px parent and pulled outward by a
                // negative margin, so the soft blurred edges fall outside the visible box; z-index
                // -1 keeps it behind other content.
                __builder3.OpenElement(11, "div");
                __builder3.AddAttribute(12, "style", "position: relative; z-index:-1; filter:blur(2px); height:105%; background-image:url(" + header_src + "); background-position: " + header_pos + "; background-size: cover;");
                __builder3.AddAttribute(13, "class", "ma-n1");
                __builder3.CloseElement();
                __builder3.CloseElement();

                __builder3.AddMarkupContent(14, "\n        ");

                __builder3.OpenElement(15, "div");
                // IsMobileMode is measured by RootLayout before any body renders, so this choice
                // is already correct on the first render.
                __builder3.AddAttribute(16, "class", GlobalState.IsMobileMode ? "d-flex flex-column pa-2 mb-12" : "mud-container mud-container-maxwidth-md py-4");
                __builder3.AddContent(17, Body);
                __builder3.CloseElement();
            }
            )
            );
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(18, "\n    ");

            __builder2.OpenComponent<global::Pelratia.Client.Shared.Components.MobileAppBar>(19);
            // Blazor assigns component references only after a render, so menu is null here on the
            // first render and reaches MobileAppBar on a later one.
            __builder2.AddAttribute(20, "Menu", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Pelratia.Client.Shared.Components.NavigationMenu>(menu));
            __builder2.CloseComponent();
        }
        )
        );
        __builder.CloseComponent();
    }
    [Inject] private NavigationManager navManager { get; set; }

    protected override void OnInitialized()
    {
        UpdateHeader();
        navManager.LocationChanged += LocationChanged;
    }

    /// <summary>
    /// Example: base-relative path "collection/ab12-pizza?x=1" loses the query to give
    /// "collection/ab12-pizza", keeps the last segment "ab12-pizza", then keeps "ab12" before the
    /// first dash, which is lowercased and hashed. A path with no slash or dash passes through
    /// whole.
    /// </summary>
    private void UpdateHeader()
    {
        var pelratiaPath = navManager.ToBaseRelativePath(navManager.Uri) ?? "";
        var pathFirstSegment = pelratiaPath.Split("?").First();
        var tagFrag = pathFirstSegment.Split('/').Last();
        var hash = tagFrag.Split("-").First();

        SetHeader(hash.ToLower().StableHashCode());
    }

    private string header_src = "https://media.example/m/02WZHRG02W.webp";
    private string header_pos = "center";

    public void SetHeader(int headerSelector)
    {
        // The modulo runs before Math.Abs, so even int.MinValue gives a remainder between -19 and
        // 19 and cannot overflow. For example, -47 % 20 is -7, which becomes picture index 7.
        var encResult = MIdEncoder.Encode(Math.Abs(headerSelector % 20), "IXVOVEL-HEADER", 10);

        header_src = "https://media.example/m/" + encResult + ".webp";
        // With -47, -47 % 3 is -2, its absolute value is 2, and the default arm picks "right".
        header_pos = (Math.Abs(headerSelector % 3)) switch
        {
            0 => "center",
            1 => "left",
            _ => "right"
        };
    }

    /// <summary>
    /// Navigation events can arrive off the renderer's context, so the update and re-render are
    /// marshalled through InvokeAsync.
    /// </summary>
    void LocationChanged(object sender, LocationChangedEventArgs e) => InvokeAsync(() => { UpdateHeader(); StateHasChanged(); });

    /// <summary>
    /// Unsubscribing stops the NavigationManager from calling into this layout after it is removed.
    /// </summary>
    void IDisposable.Dispose() => navManager.LocationChanged -= LocationChanged;

    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private Services.INotificationService notification { get; set; }
}
