/*
 * Builds the protobuf reflection metadata for an authentication message set: an AuthRole enum and
 * ten message types. The static constructor of LegacyAuthServiceReflection decodes an embedded
 * base64 descriptor and registers the CLR types, parsers and property names with it. Each message
 * class's static Descriptor then picks its entry from MessageTypes by a fixed index, and its
 * IMessage.Descriptor forwards to that static property. The CLR type list, the indexes and the
 * order of messages in the encoded data must all agree, or a class will report another message's
 * metadata.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Auth {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_auth-service.proto</summary>
  public static class LegacyAuthServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/legacy_auth-service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property triggers the static constructor first, so callers always get the
      // fully built descriptor rather than null.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only once, inside the static constructor, and never reassigned afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this at most once per type, before any static member is first used, so the
    /// descriptor is built lazily and only once. If anything in here throws, the type becomes
    /// unusable for the rest of the process.
    /// </summary>
    static LegacyAuthServiceReflection() {
      // The string pieces are joined before decoding, so they must form one valid base64 string; a
      // bad character makes FromBase64String throw a FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ci50ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfYXV0aC1zZXJ2aWNlLnBy",
            "b3RvEgZrYWxsYXgiOgoTUmVmcmVzaFRva2VuUmVxdWVzdBIjCgV0b2tlbhgB",
            "IAEoCzIULmthbGxheC5SZWZyZXNoVG9rZW4iNQoRUmVmcmVzaFRva2VuUmVw",
            "bHkSIAoFdG9rZW4YASABKAsyES5rYWxsYXguQXV0aFRva2VuIjEKC0F1dGhS",
            "ZXF1ZXN0EhAKCHVzZXJuYW1lGAEgASgJEhAKCHBhc3N3b3JkGAIgASgJIk0K",
            "CUF1dGhSZXBseRIeCgR1c2VyGAEgASgLMhAua2FsbGF4LkF1dGhVc2VyEiAK",
            "BXRva2VuGAIgASgLMhEua2FsbGF4LkF1dGhUb2tlbiJtCghBdXRoVXNlchIK",
            "CgJpZBgBIAEoBRIQCgh1c2VybmFtZRgCIAEoCRIjCgV0b2tlbhgDIAEoCzIU",
            "LmthbGxheC5SZWZyZXNoVG9rZW4SHgoEcm9sZRgEIAEoDjIQLmthbGxheC5B",
            "dXRoUm9sZSIzCglBdXRoVG9rZW4SDQoFdmFsdWUYASABKAkSFwoPZXhwaXJh",
            "dGlvbl90aWNrGAIgASgDIh0KDFJlZnJlc2hUb2tlbhINCgV2YWx1ZRgBIAEo",
            "CSIaCglTZWNyZXRLZXkSDQoFdmFsdWUYASABKAkiEgoQU2VjcmV0S2V5UmVx",
            "dWVzdCIxCg5TZWNyZXRLZXlSZXBseRIfCgRrZXlzGAEgAygLMhEua2FsbGF4",
            "LlNlY3JldEtleSpiCghBdXRoUm9sZRIUChBBdXRoUm9sZV9JTlZBTElEEAAS",
            "EgoOQXV0aFJvbGVfQURNSU4QARIZChVBdXRoUm9sZV9FWFBFUklNRU5UQUwQ",
            "CBIRCg1BdXRoUm9sZV9VU0VSEAkyjQEKC0F1dGhTZXJ2aWNlEjYKDEF1dGhl",
            "bnRpY2F0ZRITLmthbGxheC5BdXRoUmVxdWVzdBoRLmthbGxheC5BdXRoUmVw",
            "bHkSRgoMUmVmcmVzaFRva2VuEhsua2FsbGF4LlJlZnJlc2hUb2tlblJlcXVl",
            "c3QaGS5rYWxsYXguUmVmcmVzaFRva2VuUmVwbHkyVQoQU2VjcmV0S2V5U2Vy",
            "dmljZRJBCg1HZXRTZWNyZXRLZXlzEhgua2FsbGF4LlNlY3JldEtleVJlcXVl",
            "c3QaFi5rYWxsYXguU2VjcmV0S2V5UmVwbHlCFaoCEkthbGxheC5TaGFyZWQu",
            "QXV0aGIGcHJvdG8z"));
      // The empty FileDescriptor array means this descriptor imports no other descriptor files.
      // The outer GeneratedClrTypeInfo registers AuthRole as the only top-level enum, with no
      // extensions. Each inner entry pairs a message type with its parser and its property names
      // in field-number order, for example AuthUser's Id, Username, Token, Role for fields 1 to 4.
      // The trailing nulls mean no oneofs, nested enums, extensions or nested messages.
      // SecretKeyRequest passes null names because it has no fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Pelratia.Shared.Auth.AuthRole), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.RefreshTokenRequest), global::Pelratia.Shared.Auth.RefreshTokenRequest.Parser, new[]{ "Token" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.RefreshTokenReply), global::Pelratia.Shared.Auth.RefreshTokenReply.Parser, new[]{ "Token" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.AuthRequest), global::Pelratia.Shared.Auth.AuthRequest.Parser, new[]{ "Username", "Password" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.AuthReply), global::Pelratia.Shared.Auth.AuthReply.Parser, new[]{ "User", "Token" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.AuthUser), global::Pelratia.Shared.Auth.AuthUser.Parser, new[]{ "Id", "Username", "Token", "Role" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.AuthToken), global::Pelratia.Shared.Auth.AuthToken.Parser, new[]{ "Value", "ExpirationTick" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.RefreshToken), global::Pelratia.Shared.Auth.RefreshToken.Parser, new[]{ "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.SecretKey), global::Pelratia.Shared.Auth.SecretKey.Parser, new[]{ "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.SecretKeyRequest), global::Pelratia.Shared.Auth.SecretKeyRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Auth.SecretKeyReply), global::Pelratia.Shared.Auth.SecretKeyReply.Parser, new[]{ "Keys" }, null, null, null, null)
          }));
    }
    #endregion

  }
#region Enums
/// <summary>
/// Enum of possible roles (authorizations)
/// https://auth0.com/docs/authorization/concepts/rbac
/// </summary>
public enum AuthRole {
  /// <summary>
  /// Invalid role, e.g. the default value
  /// </summary>
  [pbr::OriginalName("AuthRole_INVALID")] Invalid = 0,
  /// <summary>
  /// Admin roles
  /// </summary>
  [pbr::OriginalName("AuthRole_ADMIN")] Admin = 1,
  /// <summary>
  /// Experimental roles (testing)
  /// </summary>
  [pbr::OriginalName("AuthRole_EXPERIMENTAL")] Experimental = 8,
  /// <summary>
  /// Lowest normal user role
  /// </summary>
  [pbr::OriginalName("AuthRole_USER")] User = 9,
}

#endregion

#region Messages
public sealed partial class RefreshTokenRequest : pb::IMessage<RefreshTokenRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// The debugger steps over members marked like this by default.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is the first message in the encoded descriptor, which the type list above registers
    // as RefreshTokenRequest.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[0]; }
  }

  /// <summary>
  /// Explicit interface implementation, so code holding only an IMessage sees the same descriptor
  /// as the static property.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property, so both paths share one cached instance.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "token" field.</summary>
  public const int TokenFieldNumber = 1;
}

public sealed partial class RefreshTokenReply : pb::IMessage<RefreshTokenReply>
    , pb::IBufferMessage
{
  /// <summary>
  /// Same debugger attribute as on the other message descriptors.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 matches the second type-info entry, RefreshTokenReply; its Token field is number 1.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[1]; }
  }

  /// <summary>
  /// Interface view of the descriptor for code working on IMessage.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Delegates so that reflection and the static accessor cannot diverge.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "token" field.</summary>
  public const int TokenFieldNumber = 1;
}

public sealed partial class AuthRequest : pb::IMessage<AuthRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// Marked so stepping through message handling skips this accessor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 selects AuthRequest, whose fields are username 1 and password 2.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[2]; }
  }

  /// <summary>
  /// IMessage entry point for the descriptor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Returns the shared static descriptor.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "username" field.</summary>
  public const int UsernameFieldNumber = 1;

  /// <summary>Field number for the "password" field.</summary>
  public const int PasswordFieldNumber = 2;
}

public sealed partial class AuthReply : pb::IMessage<AuthReply>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 3 selects AuthReply, the fourth registered type, carrying user and token.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[3]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Same instance as the static Descriptor.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "user" field.</summary>
  public const int UserFieldNumber = 1;

  /// <summary>Field number for the "token" field.</summary>
  public const int TokenFieldNumber = 2;
}

public sealed partial class AuthUser : pb::IMessage<AuthUser>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 selects AuthUser; its role field holds an AuthRole value.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[4]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;

  /// <summary>Field number for the "username" field.</summary>
  public const int UsernameFieldNumber = 2;

  /// <summary>Field number for the "token" field.</summary>
  public const int TokenFieldNumber = 3;

  /// <summary>Field number for the "role" field.</summary>
  public const int RoleFieldNumber = 4;
}

public sealed partial class AuthToken : pb::IMessage<AuthToken>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 5 selects AuthToken, which has a string value and an expiration_tick field.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[5]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "value" field.</summary>
  public const int ValueFieldNumber = 1;

  /// <summary>Field number for the "expiration_tick" field.</summary>
  public const int ExpirationTickFieldNumber = 2;
}

public sealed partial class RefreshToken : pb::IMessage<RefreshToken>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 6 selects RefreshToken, the seventh registered type.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[6]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "value" field.</summary>
  public const int ValueFieldNumber = 1;
}

public sealed partial class SecretKey : pb::IMessage<SecretKey>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 7 selects SecretKey, a single value field used inside SecretKeyReply.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[7]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "value" field.</summary>
  public const int ValueFieldNumber = 1;
}

public sealed partial class SecretKeyRequest : pb::IMessage<SecretKeyRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 8 selects SecretKeyRequest, the only message here with no fields, which is why no
    // field-number constant follows.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[8]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property.
    get { return Descriptor; }
  }
}

public sealed partial class SecretKeyReply : pb::IMessage<SecretKeyReply>
    , pb::IBufferMessage
{
  /// <summary>
  /// Debugger attribute as above.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 9, the last of the ten entries, selects SecretKeyReply, whose keys field is repeated.
    get { return global::Pelratia.Shared.Auth.LegacyAuthServiceReflection.Descriptor.MessageTypes[9]; }
  }

  /// <summary>
  /// IMessage entry point.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Forwards to the static property.
    get { return Descriptor; }
  }

  /// <summary>Field number for the "keys" field.</summary>
  public const int KeysFieldNumber = 1;
}

#endregion

}

#endregion Designer generated code
