using BoardGamer.BoardGameGeek;
using BoardGamer.BoardGameGeek.BoardGameGeekXmlApi2;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;
using Pelratia.Shared.Model.Bgg;

namespace Pelratia.Client.Services;

/// <summary>
/// Searches the board-game catalogue site by title. The games found are not stored yet, so each
/// GameMeta carries Ref -1 and the catalogue's id as ExternalId.
/// </summary>
public class GeekSearchProvider : IAsyncSearchProvider
{
    private readonly BoardGameGeekXmlApi2Client client;

    public GeekSearchProvider(HttpClient httpClient)
    {
        client = new BoardGameGeekXmlApi2Client(httpClient ?? throw new ArgumentNullException(nameof(httpClient)));
    }

    public async IAsyncEnumerable<GameMeta> Search(string query, int resultLimit = 10)
    {
        var found = await client.SearchAsync(new SearchRequest(query, BggThingType.Boardgame));
        var ids = found.ToModel().Select(e => e.Id).Take(resultLimit).ToArray();
        if (ids.Length == 0)
            yield break;

        var things = await client.GetThingAsync(new ThingRequest(ids, stats: true));
        foreach (var game in things.ToModel())
        {
            yield return game.ToGameMeta();
        }
    }
}
