/*
 * Shows one game's detail page from a URL slug that starts with a numeric id or a stable text
 * identifier, optionally followed by a hyphenated title. Each time parameters are set it keeps the
 * part before the first hyphen, resolves it through the cached repository and sends any failure to
 * the not-found page. On success it rebuilds the slug as text identifier plus URL-safe title and
 * replaces the current history entry with that address. Head metadata is emitted only once the
 * game is loaded, while the info component is always rendered.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Pelratia.Shared;
using Pelratia.Client.Layouts;
using Pelratia.Shared.Model;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Model;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Extensions;

namespace Pelratia.Client.Pages.Game;

[Authorize]
[AllowAnonymous]
[Layout(typeof(HeaderLayout))]
[Route("/game/{Slug}")]
public class GameInfoPage : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; }
    [Inject] private INotificationService notification { get; set; }

    [Parameter]
    public string Slug { get; set; } = string.Empty;

    [Inject] private CachedProxyRepo<GameMeta> gameCache { get; set; }
    [Inject] private NavigationManager navigationManager { get; set; }

    GameMeta Game;

    protected override async Task OnParametersSetAsync()
    {
        // Drops the title part, for example "123-some-title" becomes "123".
        Slug = Slug.Split('-').First();
        try
        {
            // A prefix that parses as an int is used as a numeric id; anything else is decoded as
            // a text identifier, and a decode failure lands in the catch below.
            IRef<GameMeta> metaRef =
                int.TryParse(Slug, out int parsedAsInt) ? AnyRef<GameMeta>.Create(parsedAsInt)
                : StableTextRef.GameMetaFromTextIdentifier(Slug);

            Game = await gameCache.Get(metaRef);
        }
        catch
        {
            // An identifier that does not decode, or a game the server does not know, goes to the
            // not-found page like an unknown place does.
            navigationManager.NavigateTo("404");
            return;
        }

        // The canonical link in the head reuses this rebuilt value.
        Slug = StableTextRef.StableTextIdentifier(Game) + "-" + Game.PrimaryTitle.ToSafeUrlPretty();
        // replace: true swaps the history entry, so going back does not return to the original
        // address form.
        navigationManager.NavigateTo("/game/" + Slug, replace: true);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // Game is null until loading finishes, so the title falls back to a generic word.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, $"{Game?.PrimaryTitle ?? "Boardgame"} | IXVOVEL")));
        builder.CloseComponent();

        if (Game != null)
        {
            builder.OpenComponent<HeadContent>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(head =>
            {
                head.OpenElement(5, "link");
                head.AddAttribute(6, "rel", "canonical");
                head.AddAttribute(7, "href", "https://app.boardshelf.example/game/" + Slug);
                head.CloseElement();

                head.OpenElement(8, "meta");
                head.AddAttribute(9, "name", "keywords");
                // Keywords are the title, the title again with "board game", then every category
                // name.
                head.AddAttribute(10, "content", Game.PrimaryTitle + " board game, " + Game.PrimaryTitle + ", " + string.Join(", ", Game.Categories.Select(e => e.Name)));
                head.CloseElement();

                head.OpenElement(11, "meta");
                head.AddAttribute(12, "name", "description");
                head.AddAttribute(13, "content", GameDescriptionExtension.GenerateDescription(Game));
                head.CloseElement();

                head.OpenElement(16, "script");
                head.AddAttribute(17, "type", "application/ld+json");
                head.AddContent(18, Game.GetJsonLd());
                head.CloseElement();
            }));
            builder.CloseComponent();
        }

        // Rendered even while Game is null, so the component receives null before the lookup
        // completes.
        builder.OpenComponent<Components.GameInfo.GameInfo>(14);
        builder.AddAttribute(15, "Game", Game);
        builder.CloseComponent();
    }
}
