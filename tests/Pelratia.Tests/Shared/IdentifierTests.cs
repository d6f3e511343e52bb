/*
 * Tests the seeded identifier encoder and the text slugs that pages use to look up a game or a
 * user. Encode and Decode must round-trip under the same seed and width, and a different seed must
 * give different text.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Shared.Utilities;

namespace Pelratia.Tests.Shared;

public class IdentifierTests
{
    [Theory]
    [InlineData(987654321L, false)]
    [InlineData(123456789012L, true)]
    public void DecodeGivesBackWhatEncodeWasGiven(long value, bool wide)
    {
        // The third argument acts as a minimum length, since only at least five characters are
        // required, not exactly five.
        var text = MIdEncoder.Encode(value, "SEED", 5, wide);

        Assert.True(text.Length >= 5);
        Assert.Equal(value, MIdEncoder.Decode(text, "SEED", wide));
    }

    [Fact]
    public void TheSeedChangesTheTextAndTheNarrowTextIsUpperCaseLetters()
    {
        var poll = MIdEncoder.Encode(42, "POLL", 5, false);
        var game = MIdEncoder.Encode(42, "GAME-META", 5, false);

        Assert.NotEqual(poll, game);
        // Text made under one seed must not decode to the same value under another seed.
        Assert.NotEqual(42, MIdEncoder.Decode(poll, "GAME-META"));
        Assert.Matches("^[A-Z]{5}$", poll);
        Assert.NotEqual(MIdEncoder.Encode(43, "POLL", 5, false), poll);
        // Narrow text is only upper-case letters, so a hyphenated string must be rejected with
        // FormatException.
        Assert.Throws<FormatException>(() => MIdEncoder.Decode("AB-CD", "POLL"));
    }

    [Fact]
    public void TheSlugsOfAGameAndAUserParseBackAsThePagesParseThem()
    {
        var game = new GameMeta { Ref = 1234, Title = "Café & Co: Deluxe" };
        var slug = game.PrettySlug();
        // GameInfoPage keeps the text before the first '-'; the link may arrive in lower case.
        var gameRef = StableTextRef.GameMetaFromTextIdentifier(slug.Split('-').First().ToLower());

        // Accents are folded, & becomes "and", and the subtitle after the colon is dropped, so the
        // slug ends in -Cafe-and-Co.
        Assert.EndsWith("-Cafe-and-Co", slug);
        Assert.Equal(1234, gameRef.Identifier);

        var user = new User { Ref = 77, Name = "ada" };
        // ProfilePage: a slug that is not a number is a text id.
        var text = ((IRef<User>)user).StableTextIdentifier();
        // A user's text identifier must not parse as a number, or the profile page would read it
        // as a numeric id.
        Assert.False(int.TryParse(text, out _));
        Assert.Equal(77, StableTextRef.UserFromTextIdentifier(text).Identifier);
        Assert.Equal(text, ((IOwner)user).Slug);
    }
}
