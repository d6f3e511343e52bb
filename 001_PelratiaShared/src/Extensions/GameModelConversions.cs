namespace Pelratia.Shared.Extensions;

using Pelratia.Shared.Model;
using Pelratia.Shared.Model.Bgg;

/// <summary>
/// Conversions from BoardGameGeek model to
/// pelratia model.
/// </summary>
public static class GameModelConversions
{
	/// <summary>
	/// Builds a GameMeta from a BoardGameGeek entry. A pelratiaId of -1 marks a game not yet stored;
	/// a missing ExternalId becomes 0.
	/// </summary>
	public static GameMeta ToGameMeta(this BggGame game, int pelratiaId = -1) => new()
    {
        Ref = pelratiaId,
        ExternalId = game.ExternalId.GetValueOrDefault(),
        Title = game.Title,
        Players = new() { Minimum = game.PlayersMin, Maximum = game.PlayersMax },
        Playtime = new() { Minimum = game.PlaytimeMin, Maximum = game.PlaytimeMax },
        Image = string.IsNullOrEmpty(game.Image) ? null : new ImageSet
        {
            Ref = -1,
            Preferred = new()
            {
                Source = game.Image,
                Type = ImageType.Original
            }
        }
    };
}
