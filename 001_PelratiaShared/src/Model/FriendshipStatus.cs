/*
 * Friendship state; Unset (0) is the protobuf default, and the OriginalName values keep mixed
 * case, such as FriendshipStatus_Friends.
 */
namespace Pelratia.Shared.Model;

public enum FriendshipStatus
{
	[Google.Protobuf.Reflection.OriginalName("FriendshipStatus_UNSET")] Unset = 0,
	[Google.Protobuf.Reflection.OriginalName("FriendshipStatus_Friends")] Friends = 1,
	[Google.Protobuf.Reflection.OriginalName("FriendshipStatus_Incoming")] Incoming = 2,
	[Google.Protobuf.Reflection.OriginalName("FriendshipStatus_Outgoing")] Outgoing = 3,
}
