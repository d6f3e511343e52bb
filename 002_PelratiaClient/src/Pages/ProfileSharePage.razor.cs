/*
 * Shows a shareable profile address for the Slug route value, a QR code for that address and a
 * read-only text field holding it. ShareUrl is built from Slug, and QRUrl places ShareUrl as the
 * data of an image request to a public QR code service, so both follow Slug on every render.
 * Clicking the field selects its text through a component reference captured during rendering.
 */
using Pelratia.Client.Layouts;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages;

/// <summary>
/// The profile share page.
/// </summary>
[Authorize]
[AllowAnonymous]
[Layout(typeof(CenterLayout))]
[Route("/profile/{Slug}/share")]
public class ProfileSharePage : ComponentBase
{
    [Inject] ThemeSwitcher themeSwitcher { get; set; }
    [Inject] Services.INotificationService notification { get; set; }

    /// <summary>
    /// The reference capture sets this when the field renders, so it is null before the first
    /// render. The click handler can only run after that render.
    /// </summary>
    private MudTextField<string> textField;

    [Parameter]
    public string Slug {
        get;
        set;
    } = "";

    /// <summary>
    /// Slug is appended as it is. A slug of abc gives an address ending in /profile/abc, and an
    /// empty slug gives one ending in /profile/.
    /// </summary>
    public string ShareUrl {
        get {
            return "https://share.example/profile/" + Slug;
        }
    }

    /// <summary>
    /// Requests a 1024x1024 image whose encoded data is the full ShareUrl.
    /// </summary>
    public string QRUrl {
        get {
            return "https://api.qrserver.com/v1/create-qr-code/?size=1024x1024&data=" + this.ShareUrl;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Quick Share | IXVOVEL")));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenComponent<MudPaper>(4);
        builder.AddAttribute(5, "Class", "pa-4");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(paper => {
            paper.AddMarkupContent(7, "<h1>Share your collection 🥰</h1>\n    <div class=\"pa-4\"></div>\n    ");

            paper.OpenComponent<MudImage>(8);
            paper.AddAttribute(9, "Style", "width:100%; height:auto; aspect-ratio: 1/1;");
            paper.AddAttribute(10, "Src", QRUrl);
            paper.CloseComponent();
            paper.AddMarkupContent(11, "\n    <div class=\"pa-2\"></div>\n    ");

            paper.OpenComponent<MudTextField<string>>(12);
            // A click selects the field's whole text through the captured reference.
            paper.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { textField.SelectAsync(); }));
            paper.AddAttribute(14, "Class", "mt-2");
            paper.AddAttribute(15, "Text", ShareUrl);
            paper.AddAttribute(16, "Label", "Public profile");
            paper.AddAttribute(17, "FullWidth", true);
            paper.AddAttribute(18, "ReadOnly", true);
            // Runs on each render, so textField always points at the field currently on screen.
            paper.AddComponentReferenceCapture(19, component => textField = (MudTextField<string>)component);
            paper.CloseComponent();
            paper.AddMarkupContent(20, "\n    ");

            paper.OpenComponent<MudText>(21);
            paper.AddAttribute(22, "Align", Align.Center);
            paper.AddAttribute(23, "Class", "mt-3");
            paper.AddAttribute(24, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(25, "🧙 Share your collection with this link")));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
