/*
 * Same names and numbers as Pelratia.Shared.Auth.AuthRole, so values convert between them by
 * casting.
 */
namespace IXVOVELApp.Auth;

public enum UserRole
{
	[Google.Protobuf.Reflection.OriginalName("UserRole_INVALID")] Invalid = 0,
	[Google.Protobuf.Reflection.OriginalName("UserRole_ADMIN")] Admin = 1,
	[Google.Protobuf.Reflection.OriginalName("UserRole_EXPERIMENTAL")] Experimental = 8,
	[Google.Protobuf.Reflection.OriginalName("UserRole_USER")] User = 9,
}
