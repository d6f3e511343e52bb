/*
 * Image variants; ToGameMeta marks a game's source image as Original, and Unknown (0) is the unset
 * protobuf default.
 */
namespace Pelratia.Shared.Model;

public enum ImageType
{
	[Google.Protobuf.Reflection.OriginalName("ImageType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("ImageType_ORIGINAL")] Original = 1,
	[Google.Protobuf.Reflection.OriginalName("ImageType_FULL")] Full = 2,
	[Google.Protobuf.Reflection.OriginalName("ImageType_DEFAULT")] Default = 3,
	[Google.Protobuf.Reflection.OriginalName("ImageType_HEADER")] Header = 4,
	[Google.Protobuf.Reflection.OriginalName("ImageType_SQUARE")] Square = 5,
}
