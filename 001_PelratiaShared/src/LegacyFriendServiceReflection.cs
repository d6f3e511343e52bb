/*
 * Builds and exposes the protobuf file descriptor for the friend-service request and reply
 * messages. A static constructor decodes an embedded base64 string into descriptor bytes and
 * passes them to FileDescriptor.FromGeneratedCode, together with the model descriptor this file
 * depends on. It also passes a table that maps each message to its CLR type, parser and property
 * names. The result is stored once in a static field and served through a read-only property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_friend-service.proto</summary>
  public static partial class LegacyFriendServiceReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only inside the static constructor, which the runtime runs before any member of the
    /// class is used, so the property never returns it before it is set.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Reading this property is what first triggers the static constructor, so the descriptor is
    /// built lazily on first use.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once per application domain, and the runtime serializes that first run across threads.
    /// If any step here throws, later use of the class fails with a TypeInitializationException.
    /// </summary>
    static LegacyFriendServiceReflection() {
      // The string pieces are joined before decoding because base64 only decodes correctly as one
      // unbroken whole.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjB0ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfZnJpZW5kLXNlcnZpY2Uu",
            "cHJvdG8SBmthbGxheBogdGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJv",
            "dG8iMwoTUmVtb3ZlRnJpZW5kUmVxdWVzdBIcCgZmcmllbmQYASABKAsyDC5r",
            "YWxsYXguVXNlciITChFSZW1vdmVGcmllbmRSZXBseSItCg1GcmllbmRSZXF1",
            "ZXN0EhwKBmZyaWVuZBgBIAEoCzIMLmthbGxheC5Vc2VyIg0KC0ZyaWVuZFJl",
            "cGx5IhMKEUdldEZyaWVuZHNSZXF1ZXN0IoABCg9HZXRGcmllbmRzUmVwbHkS",
            "HQoHZnJpZW5kcxgBIAMoCzIMLmthbGxheC5Vc2VyEiYKEGluY29taW5nUmVx",
            "dWVzdHMYAiADKAsyDC5rYWxsYXguVXNlchImChBvdXRnb2luZ1JlcXVlc3Rz",
            "GAMgAygLMgwua2FsbGF4LlVzZXIiNAoUU2VhcmNoRnJpZW5kc1JlcXVlc3QS",
            "DQoFcXVlcnkYASABKAkSDQoFbGltaXQYAiABKAUiMQoSU2VhcmNoRnJpZW5k",
            "c1JlcGx5EhsKBXVzZXJzGAEgAygLMgwua2FsbGF4LlVzZXIy6AIKDUZyaWVu",
            "ZFNlcnZpY2USQAoKR2V0RnJpZW5kcxIZLmthbGxheC5HZXRGcmllbmRzUmVx",
            "dWVzdBoXLmthbGxheC5HZXRGcmllbmRzUmVwbHkSQQoTQWNjZXB0RnJpZW5k",
            "UmVxdWVzdBIVLmthbGxheC5GcmllbmRSZXF1ZXN0GhMua2FsbGF4LkZyaWVu",
            "ZFJlcGx5Ej8KEU1ha2VGcmllbmRSZXF1ZXN0EhUua2FsbGF4LkZyaWVuZFJl",
            "cXVlc3QaEy5rYWxsYXguRnJpZW5kUmVwbHkSRgoMUmVtb3ZlRnJpZW5kEhsu",
            "a2FsbGF4LlJlbW92ZUZyaWVuZFJlcXVlc3QaGS5rYWxsYXguUmVtb3ZlRnJp",
            "ZW5kUmVwbHkSSQoNU2VhcmNoRnJpZW5kcxIcLmthbGxheC5TZWFyY2hGcmll",
            "bmRzUmVxdWVzdBoaLmthbGxheC5TZWFyY2hGcmllbmRzUmVwbHlCEKoCDUth",
            "bGxheC5TaGFyZWRiBnByb3RvMw=="));
      // The dependency array lets references to types declared in the model file resolve. The
      // eight type entries must follow the descriptor's message order. Each names array lists
      // properties in field order, and it is null for messages with no fields: GetFriendsReply
      // maps three properties, while GetFriendsRequest maps none.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.RemoveFriendRequest), global::Pelratia.Shared.RemoveFriendRequest.Parser, new[]{ "Friend" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.RemoveFriendReply), global::Pelratia.Shared.RemoveFriendReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FriendRequest), global::Pelratia.Shared.FriendRequest.Parser, new[]{ "Friend" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FriendReply), global::Pelratia.Shared.FriendReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GetFriendsRequest), global::Pelratia.Shared.GetFriendsRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GetFriendsReply), global::Pelratia.Shared.GetFriendsReply.Parser, new[]{ "Friends", "IncomingRequests", "OutgoingRequests" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.SearchFriendsRequest), global::Pelratia.Shared.SearchFriendsRequest.Parser, new[]{ "Query", "Limit" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.SearchFriendsReply), global::Pelratia.Shared.SearchFriendsReply.Parser, new[]{ "Users" }, null, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
