/*
 * Role levels as protobuf enum values; the numbers jump from 1 to 8, so roles are not contiguous.
 */
namespace Pelratia.Shared.Auth;

public enum AuthRole
{
	[Google.Protobuf.Reflection.OriginalName("AuthRole_INVALID")] Invalid = 0,
	[Google.Protobuf.Reflection.OriginalName("AuthRole_ADMIN")] Admin = 1,
	[Google.Protobuf.Reflection.OriginalName("AuthRole_EXPERIMENTAL")] Experimental = 8,
	[Google.Protobuf.Reflection.OriginalName("AuthRole_USER")] User = 9,
}
