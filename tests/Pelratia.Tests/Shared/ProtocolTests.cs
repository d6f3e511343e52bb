/*
 * Checks that a GameMeta with every kind of field set survives protobuf serialization inside a
 * GameGetReply. The bytes from ToByteArray must parse back to an equal message, and derived
 * properties and ToString must still work on the parsed copy.
 */
using Google.Protobuf;
using Pelratia.Shared;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Shared;

public class ProtocolTests
{
    [Fact]
    public void GameGetReplyCarriesTheFirstCommitsGameMetaThroughABinaryRoundTrip()
    {
        var meta = new GameMeta
        {
            Ref = 7, ExternalId = 1234, Title = "Harbour Lights: The Tide",
            Players = new() { Minimum = 2, Maximum = 5 }, PlayersRecommended = new() { Minimum = 3, Maximum = 4 },
            Playtime = new() { Minimum = 30, Maximum = 60 },
            Image = new ImageSet { Ref = 3, Preferred = new() { Source = "img.png", Type = ImageType.Original } },
            Mechanics = { new Tag { Ref = 1, Name = "Tile Placement" } }, Categories = { new Tag { Ref = 2, Name = "Nautical" } },
            Complexity = Complexity.Medium, RawComplexity = 2.5f, Description = "Ships.", SimilarRefs = { 8, 9 }, Popularity = 0.75f,
        };

        // Wrapping the game in a reply also exercises the repeated Games field, not just GameMeta
        // alone.
        var parsed = GameGetReply.Parser.ParseFrom(new GameGetReply { Games = { meta } }.ToByteArray());

        Assert.Equal(meta, parsed.Games.Single());
        // PrimaryTitle is the text before the colon, so the subtitle is left out.
        Assert.Equal("Harbour Lights", parsed.Games[0].PrimaryTitle);
        // The diagnostic text goes through the generated descriptor, so it must fit the hand-written class.
        Assert.Contains("\"title\": \"Harbour Lights: The Tide\"", parsed.Games[0].ToString());
    }
}
