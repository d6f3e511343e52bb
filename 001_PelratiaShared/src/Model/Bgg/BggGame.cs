namespace Pelratia.Shared.Model.Bgg
{
    /// <summary>
    /// A game as the catalogue site describes it, before it becomes a GameMeta.
    /// </summary>
    public class BggGame
    {
        public int? ExternalId { get; set; }
        public string Title { get; set; } = "";
        public int PlaytimeMin { get; set; }
        public int PlaytimeMax { get; set; }
        public int PlayersMin { get; set; }
        public int PlayersMax { get; set; }
        public int PlayersRecommendedMin { get; set; }
        public int PlayersRecommendedMax { get; set; }
        public double Complexity { get; set; }
        public string? Image { get; set; }
        public BggTag[] Tags { get; set; } = [];
    }

    /// <summary>
    /// A link of a catalogue game: Type is the catalogue's link type, e.g. "boardgamecategory".
    /// </summary>
    public class BggTag
    {
        public int Identifier { get; set; }
        public string Type { get; set; } = "";
        public string Value { get; set; } = "";
    }

    /// <summary>
    /// One hit of a catalogue search.
    /// </summary>
    public class BggSearchResponse
    {
        public int Id { get; set; }
        public string Title { get; set; } = "";
    }
}
