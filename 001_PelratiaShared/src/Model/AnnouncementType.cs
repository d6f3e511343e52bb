/*
 * Announcement severity levels; Unknown (0) is what protobuf decodes when the field is unset, so
 * it is not a real level.
 */
namespace Pelratia.Shared.Model;

public enum AnnouncementType
{
	[Google.Protobuf.Reflection.OriginalName("AnnouncementType_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("AnnouncementType_INFO")] Info = 1,
	[Google.Protobuf.Reflection.OriginalName("AnnouncementType_SUCCESS")] Success = 2,
	[Google.Protobuf.Reflection.OriginalName("AnnouncementType_WARNING")] Warning = 3,
	[Google.Protobuf.Reflection.OriginalName("AnnouncementType_ERROR")] Error = 4,
}
