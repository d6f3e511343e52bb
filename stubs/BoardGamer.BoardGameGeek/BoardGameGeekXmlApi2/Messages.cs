// Part of the BoardGamer.BoardGameGeek stand-in (see ../BoardGameGeekXmlApi2Client.cs): the requests and
// responses of the catalogue site's search and thing calls, with only the members this project uses.
namespace BoardGamer.BoardGameGeek.BoardGameGeekXmlApi2;

/// <summary>
/// Request and response shapes for catalogue searches and thing lookups; the requests only hold
/// their arguments, and every list on the responses starts empty.
/// </summary>
public class SearchRequest(string query, params string[] types)
{
    public string Query { get; } = query;
    public string[] Types { get; } = types;
}

public class SearchResponse
{
    public bool Succeeded { get; set; }
    public Body Result { get; set; } = new();

    public class Body
    {
        public List<Item> Items { get; set; } = [];
    }

    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
    }
}

public class ThingRequest(IEnumerable<int> ids, bool stats = false)
{
    public int[] Ids { get; } = ids.ToArray();
    public bool Stats { get; } = stats;
}

public class ThingResponse
{
    public bool Succeeded { get; set; }
    public List<Item> Result { get; set; } = [];

    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public string? Image { get; set; }
        public int MinPlayers { get; set; }
        public int MaxPlayers { get; set; }
        public int? MinPlayingTime { get; set; }
        public int? MaxPlayingTime { get; set; }
        public Statistics? Statistics { get; set; }
        public List<Link> Links { get; set; } = [];
        public List<Poll> Polls { get; set; } = [];
    }

    public class Statistics
    {
        public Ratings? Ratings { get; set; }
    }

    public class Ratings
    {
        public double? AverageWeight { get; set; }
    }

    public class Link
    {
        public int Id { get; set; }
        public string Type { get; set; } = "";
        public string Value { get; set; } = "";
    }

    public class Poll
    {
        public string Name { get; set; } = "";
        public List<PollResults> Results { get; set; } = [];
    }

    public class PollResults
    {
        public int? NumPlayers { get; set; }
        public List<PollResult> Results { get; set; } = [];
    }

    public class PollResult
    {
        public string Value { get; set; } = "";
        public int NumVotes { get; set; }
    }
}
