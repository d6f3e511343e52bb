#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/account.proto</summary>
  public static partial class AccountReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/account.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this getter triggers the static constructor, so it returns a fully built
      // descriptor. If that constructor threw, every later access raises
      // TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Only the static constructor assigns this field, and it is never reassigned afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this once, before any static member is first used, and makes concurrent
    /// first callers wait, so no locking is needed.
    /// </summary>
    static AccountReflection() {
      // The Base64 pieces are joined into one string before decoding. Changing any piece corrupts
      // the serialized descriptor, and decoding or parsing then throws during type initialisation.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiJ0ZXN0X3Byb3RvM19vcHRpb25hbC9hY2NvdW50LnByb3RvEgZrYWxsYXga",
            "IHRlc3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3RvIgsKCU1lUmVxdWVz",
            "dCJMCgdNZVJlcGx5EhoKBHVzZXIYASABKAsyDC5rYWxsYXguVXNlchIlCgdw",
            "cm9maWxlGAIgASgLMhQua2FsbGF4LlVzZXJTZXR0aW5ncyI2Cg1VcGRhdGVS",
            "ZXF1ZXN0EiUKB3Byb2ZpbGUYASABKAsyFC5rYWxsYXguVXNlclNldHRpbmdz",
            "IjQKC1VwZGF0ZVJlcGx5EiUKB3Byb2ZpbGUYASABKAsyFC5rYWxsYXguVXNl",
            "clNldHRpbmdzIlgKFEFjY291bnRDcmVhdGVSZXF1ZXN0EhAKCHVzZXJuYW1l",
            "GAEgASgJEhAKCHBhc3N3b3JkGAIgASgJEhIKBWVtYWlsGAMgASgJSACIAQFC",
            "CAoGX2VtYWlsIjMKEkFjY291bnRDcmVhdGVSZXBseRIdCgdhY2NvdW50GAEg",
            "ASgLMgwua2FsbGF4LlVzZXIiQQoVVXBkYXRlUGFzc3dvcmRSZXF1ZXN0EhMK",
            "C29sZFBhc3N3b3JkGAEgASgJEhMKC25ld1Bhc3N3b3JkGAIgASgJIhUKE1Vw",
            "ZGF0ZVBhc3N3b3JkUmVwbHkiOgoURGVsZXRlQWNjb3VudFJlcXVlc3QSEAoI",
            "dXNlcm5hbWUYASABKAkSEAoIcGFzc3dvcmQYAiABKAkiIQoSRGVsZXRlQWNj",
            "b3VudFJlcGx5EgsKA3JlZhgBIAEoBTLNAgoOQWNjb3VudFNlcnZpY2USKAoC",
            "TWUSES5rYWxsYXguTWVSZXF1ZXN0Gg8ua2FsbGF4Lk1lUmVwbHkSNAoGVXBk",
            "YXRlEhUua2FsbGF4LlVwZGF0ZVJlcXVlc3QaEy5rYWxsYXguVXBkYXRlUmVw",
            "bHkSQgoGQ3JlYXRlEhwua2FsbGF4LkFjY291bnRDcmVhdGVSZXF1ZXN0Ghou",
            "a2FsbGF4LkFjY291bnRDcmVhdGVSZXBseRJMCg5VcGRhdGVQYXNzd29yZBId",
            "LmthbGxheC5VcGRhdGVQYXNzd29yZFJlcXVlc3QaGy5rYWxsYXguVXBkYXRl",
            "UGFzc3dvcmRSZXBseRJJCg1EZWxldGVBY2NvdW50Ehwua2FsbGF4LkRlbGV0",
            "ZUFjY291bnRSZXF1ZXN0Ghoua2FsbGF4LkRlbGV0ZUFjY291bnRSZXBseUIQ",
            "qgINS2FsbGF4LlNoYXJlZGIGcHJvdG8z"));
      // Reading ModelReflection.Descriptor here makes the model descriptor build first, because
      // these messages refer to its types. The outer type info has no enums or extensions, only
      // the message list. That list is matched to the descriptor's messages by position, and each
      // property-name array is matched to its message's fields by position, so reordering either
      // one misbinds them. A null name array marks a message with no fields. Email appears as a
      // property and again as a oneof name because a proto3 optional field is carried as a
      // one-field synthetic oneof, which gives it presence tracking.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.MeRequest), global::Pelratia.Shared.MeRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.MeReply), global::Pelratia.Shared.MeReply.Parser, new[]{ "User", "Profile" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UpdateRequest), global::Pelratia.Shared.UpdateRequest.Parser, new[]{ "Profile" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UpdateReply), global::Pelratia.Shared.UpdateReply.Parser, new[]{ "Profile" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.AccountCreateRequest), global::Pelratia.Shared.AccountCreateRequest.Parser, new[]{ "Username", "Password", "Email" }, new[]{ "Email" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.AccountCreateReply), global::Pelratia.Shared.AccountCreateReply.Parser, new[]{ "Account" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UpdatePasswordRequest), global::Pelratia.Shared.UpdatePasswordRequest.Parser, new[]{ "OldPassword", "NewPassword" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UpdatePasswordReply), global::Pelratia.Shared.UpdatePasswordReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.DeleteAccountRequest), global::Pelratia.Shared.DeleteAccountRequest.Parser, new[]{ "Username", "Password" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.DeleteAccountReply), global::Pelratia.Shared.DeleteAccountReply.Parser, new[]{ "Ref" }, null, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
