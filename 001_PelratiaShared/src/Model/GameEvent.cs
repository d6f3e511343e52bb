/*
 * Two protobuf enums for events: who may see an event, and where each participant stands; both
 * reserve 0 as Unknown for unset fields.
 */
namespace Pelratia.Shared.Model;

public enum GameEventVisibility
{
	[Google.Protobuf.Reflection.OriginalName("GameEventVisibility_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("GameEventVisibility_PUBLIC")] Public = 1,
	[Google.Protobuf.Reflection.OriginalName("GameEventVisibility_FRIENDS")] Friends = 2,
	[Google.Protobuf.Reflection.OriginalName("GameEventVisibility_INVITE_ONLY")] InviteOnly = 3,
}
/// <summary>
/// An unset value reads as Unknown, not Invited, so code cannot treat zero as a pending invitation.
/// </summary>
public enum ParticipationStatus
{
	[Google.Protobuf.Reflection.OriginalName("ParticipationStatus_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("ParticipationStatus_INVITED")] Invited = 1,
	[Google.Protobuf.Reflection.OriginalName("ParticipationStatus_ATTENDING")] Attending = 2,
	[Google.Protobuf.Reflection.OriginalName("ParticipationStatus_NOTGOING")] Notgoing = 3,
}
