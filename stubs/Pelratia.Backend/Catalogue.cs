// Stand-in for the app's backend server, which this project does not hold: the game catalogue
// (Data/catalogue.json, made-up games and catalogue-site users) and the catalogue site's XML API
// (xmlapi2/search and xmlapi2/thing) that stubs/BoardGamer.BoardGameGeek calls, answered from it.
using System.Globalization;
using System.Text.Json;
using System.Xml.Linq;
using Pelratia.Shared.Model;

namespace Pelratia.Backend;

public sealed record CatalogueGame(
    int ExternalId, string Title, int Year, int[] Players, int[] Recommended, int[] Playtime, double Weight,
    string[] Categories, string[] Mechanics, string Image, string Description, string? Online);

public sealed class Catalogue
{
    private sealed record CatalogueFile(List<CatalogueGame> Games, Dictionary<string, int[]> Users);

    public Catalogue(List<CatalogueGame> entries, Dictionary<string, int[]> users)
    {
        Entries = entries;
        Users = new Dictionary<string, int[]>(users, StringComparer.OrdinalIgnoreCase);
        // Tag ids: categories from 1000 and mechanics from 2000, in name order.
        Categories = entries.SelectMany(e => e.Categories).Distinct().Order().Select((name, i) => new Tag { Ref = 1000 + i, Name = name }).ToList();
        Mechanics = entries.SelectMany(e => e.Mechanics).Distinct().Order().Select((name, i) => new Tag { Ref = 2000 + i, Name = name }).ToList();
        Games = entries.Select((e, i) => ToMeta(e, i + 1)).ToList();
    }

    public IReadOnlyList<CatalogueGame> Entries { get; }
    /// <summary>Catalogue-site user names and the external ids of the games they own there.</summary>
    public IReadOnlyDictionary<string, int[]> Users { get; }
    public IReadOnlyList<Tag> Categories { get; }
    public IReadOnlyList<Tag> Mechanics { get; }
    /// <summary>The catalogue as games of this app, numbered from 1 in file order.</summary>
    public IReadOnlyList<GameMeta> Games { get; }

    public static Catalogue Load(string path)
    {
        var file = JsonSerializer.Deserialize<CatalogueFile>(File.ReadAllText(path), JsonSerializerOptions.Web)!;
        return new Catalogue(file.Games, file.Users);
    }

    public CatalogueGame? ByExternalId(int externalId) => Entries.FirstOrDefault(e => e.ExternalId == externalId);

    private GameMeta ToMeta(CatalogueGame e, int id) => new()
    {
        Ref = id,
        ExternalId = e.ExternalId,
        Title = e.Title,
        Players = new() { Minimum = e.Players[0], Maximum = e.Players[1] },
        PlayersRecommended = new() { Minimum = e.Recommended[0], Maximum = e.Recommended[1] },
        Playtime = new() { Minimum = e.Playtime[0], Maximum = e.Playtime[1] },
        Image = new ImageSet { Ref = id, Preferred = new() { Source = e.Image, Type = ImageType.Original } },
        Categories = { e.Categories.Select(name => Categories.First(t => t.Name == name).Clone()) },
        Mechanics = { e.Mechanics.Select(name => Mechanics.First(t => t.Name == name).Clone()) },
        Complexity = (Complexity)Math.Clamp((int)Math.Round(e.Weight), 1, 5),
        RawComplexity = (float)e.Weight,
        Description = e.Description,
    };

    /// <summary>
    /// Votes of the site's player-count poll: counts inside the recommended range are voted best and
    /// recommended, the others not recommended.
    /// </summary>
    public static XElement PlayerPoll(CatalogueGame e) => new("poll", new XAttribute("name", "suggested_numplayers"),
        Enumerable.Range(e.Players[0], e.Players[1] - e.Players[0] + 1).Select(n =>
        {
            var good = e.Recommended[0] <= n && n <= e.Recommended[1];
            // The site's player poll also has title and totalvotes attributes and a results entry
            // for one above the maximum, such as 4+. This one has neither, and its vote counts are
            // fixed numbers rather than tallies of users' votes.
            return new XElement("results", new XAttribute("numplayers", n),
                Vote("Best", good ? 12 : 1), Vote("Recommended", good ? 20 : 4), Vote("Not Recommended", good ? 3 : 25));
        }));

    private static XElement Vote(string value, int votes) => new("result", new XAttribute("value", value), new XAttribute("numvotes", votes));

    /// <summary>
    /// The site's thing items carry more than this one: a thumbnail, every alternate name with sort
    /// indexes, playingtime, minage, further polls (player age, language dependence) and links for
    /// designers, artists, publishers, families and expansions. With stats=1, the site's ratings
    /// element also holds usersrated, average, bayesaverage, ranks and counts of owners and
    /// weights. Here the ratings element holds averageweight alone.
    /// </summary>
    public XElement Thing(CatalogueGame e, bool stats) => new("item", new XAttribute("type", "boardgame"), new XAttribute("id", e.ExternalId),
        new XElement("image", e.Image),
        new XElement("name", new XAttribute("type", "primary"), new XAttribute("value", e.Title)),
        new XElement("description", e.Description),
        new XElement("yearpublished", new XAttribute("value", e.Year)),
        new XElement("minplayers", new XAttribute("value", e.Players[0])),
        new XElement("maxplayers", new XAttribute("value", e.Players[1])),
        PlayerPoll(e),
        new XElement("minplaytime", new XAttribute("value", e.Playtime[0])),
        new XElement("maxplaytime", new XAttribute("value", e.Playtime[1])),
        e.Categories.Select(name => Link("boardgamecategory", Categories.First(t => t.Name == name))),
        e.Mechanics.Select(name => Link("boardgamemechanic", Mechanics.First(t => t.Name == name))),
        stats ? new XElement("statistics", new XElement("ratings",
            new XElement("averageweight", new XAttribute("value", e.Weight.ToString(CultureInfo.InvariantCulture))))) : null);

    private static XElement Link(string type, Tag tag) =>
        new("link", new XAttribute("type", type), new XAttribute("id", tag.Ref), new XAttribute("value", tag.Name));
}

/// <summary>
/// The catalogue site's XML API, as stubs/BoardGamer.BoardGameGeek requests and parses it.
/// </summary>
public static class CatalogueSite
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/xmlapi2/search", (string? query, string? type, Catalogue catalogue) =>
        {
            var types = (type ?? "boardgame").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            var hits = string.IsNullOrWhiteSpace(query) || !types.Contains("boardgame") ? []
                : catalogue.Entries.Where(e => e.Title.Contains(query.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            return Xml(new XElement("items", new XAttribute("total", hits.Count), hits.Select(e =>
                new XElement("item", new XAttribute("type", "boardgame"), new XAttribute("id", e.ExternalId),
                    new XElement("name", new XAttribute("type", "primary"), new XAttribute("value", e.Title)),
                    new XElement("yearpublished", new XAttribute("value", e.Year))))));
        });

        app.MapGet("/xmlapi2/thing", (string? id, int? stats, Catalogue catalogue) =>
        {
            var ids = new List<int>();
            foreach (var part in (id ?? "").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
            {
                if (!int.TryParse(part, out var value)) return Results.BadRequest("id must be a comma-separated list of numbers");
                ids.Add(value);
            }
            var found = ids.Distinct().Select(catalogue.ByExternalId).OfType<CatalogueGame>();
            return Xml(new XElement("items", found.Select(e => catalogue.Thing(e, stats == 1))));
        });
    }

    private static IResult Xml(XElement items) => Results.Text(items.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
}
