// Stand-in for the BoardGamer.BoardGameGeek package (a client of the board-game catalogue site's XML API 2),
// which no registry here serves. It holds only the members that this project calls, written from those
// callers. Its requests go to the address its HttpClient is given; the backend stand-in
// (stubs/Pelratia.Backend) answers them from its own catalogue.
using System.Globalization;
using System.Xml.Linq;
using BoardGamer.BoardGameGeek.BoardGameGeekXmlApi2;

namespace BoardGamer.BoardGameGeek;

/// <summary>
/// Fetches search and thing results as XML from paths relative to the given HttpClient's base
/// address, and maps them into the response types. A failed status gives Succeeded false with empty
/// results, a missing name gives "", and an unparsable number gives null, or 0 for the player
/// counts.
/// </summary>
public class BoardGameGeekXmlApi2Client(HttpClient http)
{
    public async Task<SearchResponse> SearchAsync(SearchRequest request)
    {
        var types = string.Join(",", request.Types);
        var items = await GetItemsAsync($"xmlapi2/search?query={Uri.EscapeDataString(request.Query)}&type={types}");
        return new SearchResponse
        {
            Succeeded = items != null,
            Result = new SearchResponse.Body
            {
                Items = items?.Elements("item").Select(e => new SearchResponse.Item
                {
                    Id = (int)e.Attribute("id")!,
                    Name = PrimaryName(e),
                }).ToList() ?? [],
            },
        };
    }

    public async Task<ThingResponse> GetThingAsync(ThingRequest request)
    {
        var items = await GetItemsAsync($"xmlapi2/thing?id={string.Join(",", request.Ids)}&stats={(request.Stats ? 1 : 0)}");
        return new ThingResponse
        {
            Succeeded = items != null,
            Result = items?.Elements("item").Select(ToThing).ToList() ?? [],
        };
    }

    private async Task<XElement?> GetItemsAsync(string path)
    {
        using var response = await http.GetAsync(path);
        if (!response.IsSuccessStatusCode) return null;
        return XElement.Parse(await response.Content.ReadAsStringAsync());
    }

    private static ThingResponse.Item ToThing(XElement e) => new()
    {
        Id = (int)e.Attribute("id")!,
        Name = PrimaryName(e),
        Image = (string?)e.Element("image"),
        MinPlayers = Value(e, "minplayers") ?? 0,
        MaxPlayers = Value(e, "maxplayers") ?? 0,
        MinPlayingTime = Value(e, "minplaytime"),
        MaxPlayingTime = Value(e, "maxplaytime"),
        Links = e.Elements("link").Select(l => new ThingResponse.Link
        {
            Id = (int)l.Attribute("id")!,
            Type = (string)l.Attribute("type")!,
            Value = (string)l.Attribute("value")!,
        }).ToList(),
        Polls = e.Elements("poll").Select(p => new ThingResponse.Poll
        {
            Name = (string)p.Attribute("name")!,
            Results = p.Elements("results").Select(r => new ThingResponse.PollResults
            {
                NumPlayers = int.TryParse((string?)r.Attribute("numplayers"), out var n) ? n : null,
                Results = r.Elements("result").Select(v => new ThingResponse.PollResult
                {
                    Value = (string)v.Attribute("value")!,
                    NumVotes = (int)v.Attribute("numvotes")!,
                }).ToList(),
            }).ToList(),
        }).ToList(),
        Statistics = e.Element("statistics") is { } statistics ? new ThingResponse.Statistics
        {
            Ratings = new ThingResponse.Ratings
            {
                AverageWeight = double.TryParse((string?)statistics.Element("ratings")?.Element("averageweight")?.Attribute("value"),
                    NumberStyles.Float, CultureInfo.InvariantCulture, out var weight) ? weight : null,
            },
        } : null,
    };

    private static string PrimaryName(XElement item) =>
        (string?)(item.Elements("name").FirstOrDefault(n => (string?)n.Attribute("type") == "primary") ?? item.Element("name"))?.Attribute("value") ?? "";

    private static int? Value(XElement item, string name) =>
        int.TryParse((string?)item.Element(name)?.Attribute("value"), out var value) ? value : null;
}
