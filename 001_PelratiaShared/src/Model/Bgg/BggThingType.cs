/*
 * Lowercase string constants naming five item kinds, held in a static class that cannot be
 * instantiated.
 */
namespace Pelratia.Shared.Model.Bgg
{
    public static class BggThingType
    {
        public const string RpgItem = "rpgitem";
        public const string Videogame = "videogame";
        public const string Boardgame = "boardgame";
        public const string BoardgameAccessory = "boardgameaccessory";
        public const string BoardgameExpansion = "boardgameexpansion";
    }
}
