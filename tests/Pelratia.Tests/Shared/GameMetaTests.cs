/*
 * Checks three small rules of the shared model. A title with nothing after its colon yields no
 * subtitle, and the JSON-LD of a bare game still carries its name. An IsoCountry member also
 * matches its numeric code.
 */
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;
using Pelratia.Shared.Primitives;

namespace Pelratia.Tests.Shared;

public class GameMetaTests
{
    [Fact]
    public void ATitleEndingInAColonHasNoSubtitle()
    {
        var game = new GameMeta { Title = "Harbour Lights:" };

        Assert.Equal("", game.SubTitle());
        Assert.False(game.TrySubTitle(out _));
    }

    [Fact]
    public void TheStructuredDataOfAGameWithoutImagePlayersOrPlaytimeStillHasItsName()
    {
        var jsonLd = new GameMeta { Title = "Harbour Lights" }.GetJsonLd().Value;

        Assert.Contains("\"name\": \"Harbour Lights\"", jsonLd);
    }

    [Fact]
    public void NorwayCarriesItsIsoNumericCode()
    {
        Assert.Equal(IsoCountry.No, (IsoCountry)578);
    }
}
