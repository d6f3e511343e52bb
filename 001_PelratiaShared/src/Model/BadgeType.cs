/*
 * Badge kinds numbered in blocks (1, 100 to 102, 200 to 203, 500 to 501); the numbers travel on
 * the wire, so changing one changes what stored or sent badges mean, and new kinds need unused
 * numbers.
 */
namespace Pelratia.Shared.Model;

public enum BadgeType
{
	[Google.Protobuf.Reflection.OriginalName("BadgeType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_USER")] User = 1,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_BUG")] Bug = 100,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_FEATURE")] Feature = 101,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_DONATE")] Donate = 102,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_GAMES")] Games = 200,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_FRIENDS")] Friends = 201,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_KICKERSTARTER")] Kickerstarter = 202,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_CATAN")] Catan = 203,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_SWORD_IN_STONE")] SwordInStone = 500,
	[Google.Protobuf.Reflection.OriginalName("BadgeType_SWORD")] Sword = 501,
}
