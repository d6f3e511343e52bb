/*
 * Builds the user message descriptor once and shares it through Descriptor. It registers four
 * types with the Protobuf runtime: requests and replies for fetching users and for fetching a
 * single profile. Their field types are resolved against ModelReflection's descriptor, which is
 * read first and therefore built first.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/user.proto</summary>
  public static class UserReflection {
    #region Descriptor
    /// <summary>
    /// Holds the descriptor after the static constructor runs; nothing else assigns it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    static UserReflection() {
      // Each entry pairs a CLR type with its parser and property names in field order.
      // UsersGetRequest and UsersGetReply both expose a property named Users, one in the request
      // and one in the reply. The null outer argument means no file-level enums.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(
          "Ch90ZXN0X3Byb3RvM19vcHRpb25hbC91c2VyLnByb3RvEgZrYWxsYXgaIHRl",
          "c3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3RvIiAKD1VzZXJzR2V0UmVx",
          "dWVzdBINCgV1c2VycxgBIAMoBSIsCg1Vc2Vyc0dldFJlcGx5EhsKBXVzZXJz",
          "GAEgAygLMgwua2FsbGF4LlVzZXIiJQoVVXNlclByb2ZpbGVHZXRSZXF1ZXN0",
          "EgwKBHVzZXIYASABKAUiOwoTVXNlclByb2ZpbGVHZXRSZXBseRIkCgdwcm9m",
          "aWxlGAEgASgLMhMua2FsbGF4LlVzZXJQcm9maWxlMpMBCgtVc2VyU2Vydmlj",
          "ZRI6CghHZXRVc2VycxIXLmthbGxheC5Vc2Vyc0dldFJlcXVlc3QaFS5rYWxs",
          "YXguVXNlcnNHZXRSZXBseRJICgpHZXRQcm9maWxlEh0ua2FsbGF4LlVzZXJQ",
          "cm9maWxlR2V0UmVxdWVzdBobLmthbGxheC5Vc2VyUHJvZmlsZUdldFJlcGx5",
          "QhCqAg1LYWxsYXguU2hhcmVkYgZwcm90bzM=")), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UsersGetRequest), global::Pelratia.Shared.UsersGetRequest.Parser, new[]{ "Users" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UsersGetReply), global::Pelratia.Shared.UsersGetReply.Parser, new[]{ "Users" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UserProfileGetRequest), global::Pelratia.Shared.UserProfileGetRequest.Parser, new[]{ "User" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.UserProfileGetReply), global::Pelratia.Shared.UserProfileGetReply.Parser, new[]{ "Profile" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
