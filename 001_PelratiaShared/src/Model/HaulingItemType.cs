/*
 * Kinds of hauled item; Unknown (0) is what an unset protobuf field decodes to.
 */
namespace Pelratia.Shared.Model;

public enum HaulingItemType
{
	[Google.Protobuf.Reflection.OriginalName("HaulingItemType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("HaulingItemType_GAMEINSTANCE")] Gameinstance = 1,
	[Google.Protobuf.Reflection.OriginalName("HaulingItemType_GENERIC")] Generic = 2,
}
