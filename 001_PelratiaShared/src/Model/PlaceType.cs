/*
 * Place kinds numbered 1 to 5 with no gaps; Unknown (0) is the protobuf default for an unset
 * field.
 */
namespace Pelratia.Shared.Model;

public enum PlaceType
{
	[Google.Protobuf.Reflection.OriginalName("PlaceType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("PlaceType_PRIVATE")] Private = 1,
	[Google.Protobuf.Reflection.OriginalName("PlaceType_PUBLIC")] Public = 2,
	[Google.Protobuf.Reflection.OriginalName("PlaceType_CAFE")] Cafe = 3,
	[Google.Protobuf.Reflection.OriginalName("PlaceType_LIBRARY")] Library = 4,
	[Google.Protobuf.Reflection.OriginalName("PlaceType_WEBSITE")] Website = 5,
}
