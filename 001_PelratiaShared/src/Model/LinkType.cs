/*
 * Link kinds; Unknown (0) is what protobuf reads when no kind is set.
 */
namespace Pelratia.Shared.Model;

public enum LinkType
{
	[Google.Protobuf.Reflection.OriginalName("LinkType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("LinkType_HOMEPAGE")] Homepage = 1,
	[Google.Protobuf.Reflection.OriginalName("LinkType_MENU")] Menu = 2,
	[Google.Protobuf.Reflection.OriginalName("LinkType_LOCATION")] Location = 3,
}
