/*
 * Builds and exposes the protobuf file descriptor for the account service messages so that
 * Google.Protobuf reflection and JSON handling can find their schema. A static constructor turns
 * an embedded base64 blob into bytes. It then links those bytes to the descriptor of the model
 * schema they depend on, and to the C# message classes. Those classes include the request and
 * reply pairs for the Me, Update, Create, UpdatePassword and DeleteAccount calls. The result is
 * kept in one static field that every caller reads through the Descriptor property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_account-service.proto</summary>
  public static class LegacyAccountServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/legacy_account-service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The static constructor runs before this getter first returns, so callers see a fully built
      // descriptor. If construction throws, every access fails with a TypeInitializationException
      // instead.
      get { return descriptor; }
    }
    /// <summary>
    /// This field is written once, by the static constructor, and only read after that.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this once per AppDomain, on first use of the class, so no locking is needed
    /// around the assignment.
    /// </summary>
    static LegacyAccountServiceReflection() {
      // The joined pieces form one base64 text of the serialized file descriptor. FromBase64String
      // throws a FormatException if that text is altered so that it is no longer valid base64.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjF0ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfYWNjb3VudC1zZXJ2aWNl",
            "LnByb3RvEgZrYWxsYXgaIHRlc3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnBy",
            "b3RvIgsKCU1lUmVxdWVzdCJMCgdNZVJlcGx5EhoKBHVzZXIYASABKAsyDC5r",
            "YWxsYXguVXNlchIlCgdwcm9maWxlGAIgASgLMhQua2FsbGF4LlVzZXJTZXR0",
            "aW5ncyI2Cg1VcGRhdGVSZXF1ZXN0EiUKB3Byb2ZpbGUYASABKAsyFC5rYWxs",
            "YXguVXNlclNldHRpbmdzIjQKC1VwZGF0ZVJlcGx5EiUKB3Byb2ZpbGUYASAB",
            "KAsyFC5rYWxsYXguVXNlclNldHRpbmdzIlgKFEFjY291bnRDcmVhdGVSZXF1",
            "ZXN0EhAKCHVzZXJuYW1lGAEgASgJEhAKCHBhc3N3b3JkGAIgASgJEhIKBWVt",
            "YWlsGAMgASgJSACIAQFCCAoGX2VtYWlsIjMKEkFjY291bnRDcmVhdGVSZXBs",
            "eRIdCgdhY2NvdW50GAEgASgLMgwua2FsbGF4LlVzZXIiQQoVVXBkYXRlUGFz",
            "c3dvcmRSZXF1ZXN0EhMKC29sZFBhc3N3b3JkGAEgASgJEhMKC25ld1Bhc3N3",
            "b3JkGAIgASgJIhUKE1VwZGF0ZVBhc3N3b3JkUmVwbHkiOgoURGVsZXRlQWNj",
            "b3VudFJlcXVlc3QSEAoIdXNlcm5hbWUYASABKAkSEAoIcGFzc3dvcmQYAiAB",
            "KAkiIQoSRGVsZXRlQWNjb3VudFJlcGx5EgsKA3JlZhgBIAEoBTLNAgoOQWNj",
            "b3VudFNlcnZpY2USKAoCTWUSES5rYWxsYXguTWVSZXF1ZXN0Gg8ua2FsbGF4",
            "Lk1lUmVwbHkSNAoGVXBkYXRlEhUua2FsbGF4LlVwZGF0ZVJlcXVlc3QaEy5r",
            "YWxsYXguVXBkYXRlUmVwbHkSQgoGQ3JlYXRlEhwua2FsbGF4LkFjY291bnRD",
            "cmVhdGVSZXF1ZXN0Ghoua2FsbGF4LkFjY291bnRDcmVhdGVSZXBseRJMCg5V",
            "cGRhdGVQYXNzd29yZBIdLmthbGxheC5VcGRhdGVQYXNzd29yZFJlcXVlc3Qa",
            "Gy5rYWxsYXguVXBkYXRlUGFzc3dvcmRSZXBseRJJCg1EZWxldGVBY2NvdW50",
            "Ehwua2FsbGF4LkRlbGV0ZUFjY291bnRSZXF1ZXN0Ghoua2FsbGF4LkRlbGV0",
            "ZUFjY291bnRSZXBseUIQqgINS2FsbGF4LlNoYXJlZGIGcHJvdG8z"));
      // Reading ModelReflection.Descriptor here makes sure the dependency is built first, so
      // message fields that use model types can be resolved. Each inner entry names a message's
      // type, parser and C# property names. The entries are matched by position to the messages in
      // the descriptor bytes, so their order must not change. The extra Email array on
      // AccountCreateRequest names the synthetic oneof that backs its optional field.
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
