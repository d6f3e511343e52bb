/*
 * Kinds of game list; Unknown is the protobuf zero default.
 */
namespace Pelratia.Shared;

public enum GameListType
{
	[Google.Protobuf.Reflection.OriginalName("GameListType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("GameListType_MOSTOWNED")] Mostowned = 1,
}
