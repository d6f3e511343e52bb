/*
 * Produces the reflection descriptor for the friends messages from the embedded serialized bytes
 * plus the model descriptor, then ties it to eight C# message types. All of this happens in the
 * static constructor on first access, and Descriptor is just a read of the stored result. The
 * message classes listed in the type info depend on this descriptor being complete before any of
 * them is reflected on.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/friends.proto</summary>
  public static partial class FriendsReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/friends.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Accessing this runs the static constructor first, so a null is never returned. A failed
      // build surfaces as TypeInitializationException.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, inside the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime guarantees this body runs a single time, even when several threads reach the
    /// class together.
    /// </summary>
    static FriendsReflection() {
      // The segments are concatenated and then decoded to the serialized descriptor. Any edit to a
      // segment breaks parsing when the type is initialised.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiJ0ZXN0X3Byb3RvM19vcHRpb25hbC9mcmllbmRzLnByb3RvEgZrYWxsYXga",
            "IHRlc3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3RvIjMKE1JlbW92ZUZy",
            "aWVuZFJlcXVlc3QSHAoGZnJpZW5kGAEgASgLMgwua2FsbGF4LlVzZXIiEwoR",
            "UmVtb3ZlRnJpZW5kUmVwbHkiLQoNRnJpZW5kUmVxdWVzdBIcCgZmcmllbmQY",
            "ASABKAsyDC5rYWxsYXguVXNlciINCgtGcmllbmRSZXBseSITChFHZXRGcmll",
            "bmRzUmVxdWVzdCKAAQoPR2V0RnJpZW5kc1JlcGx5Eh0KB2ZyaWVuZHMYASAD",
            "KAsyDC5rYWxsYXguVXNlchImChBpbmNvbWluZ1JlcXVlc3RzGAIgAygLMgwu",
            "a2FsbGF4LlVzZXISJgoQb3V0Z29pbmdSZXF1ZXN0cxgDIAMoCzIMLmthbGxh",
            "eC5Vc2VyIjQKFFNlYXJjaEZyaWVuZHNSZXF1ZXN0Eg0KBXF1ZXJ5GAEgASgJ",
            "Eg0KBWxpbWl0GAIgASgFIjEKElNlYXJjaEZyaWVuZHNSZXBseRIbCgV1c2Vy",
            "cxgBIAMoCzIMLmthbGxheC5Vc2VyMugCCg1GcmllbmRTZXJ2aWNlEkAKCkdl",
            "dEZyaWVuZHMSGS5rYWxsYXguR2V0RnJpZW5kc1JlcXVlc3QaFy5rYWxsYXgu",
            "R2V0RnJpZW5kc1JlcGx5EkEKE0FjY2VwdEZyaWVuZFJlcXVlc3QSFS5rYWxs",
            "YXguRnJpZW5kUmVxdWVzdBoTLmthbGxheC5GcmllbmRSZXBseRI/ChFNYWtl",
            "RnJpZW5kUmVxdWVzdBIVLmthbGxheC5GcmllbmRSZXF1ZXN0GhMua2FsbGF4",
            "LkZyaWVuZFJlcGx5EkYKDFJlbW92ZUZyaWVuZBIbLmthbGxheC5SZW1vdmVG",
            "cmllbmRSZXF1ZXN0Ghkua2FsbGF4LlJlbW92ZUZyaWVuZFJlcGx5EkkKDVNl",
            "YXJjaEZyaWVuZHMSHC5rYWxsYXguU2VhcmNoRnJpZW5kc1JlcXVlc3QaGi5r",
            "YWxsYXguU2VhcmNoRnJpZW5kc1JlcGx5QhCqAg1LYWxsYXguU2hhcmVkYgZw",
            "cm90bzM="));
      // The message list and each name array are bound by position. GetFriendsReply binds Friends,
      // IncomingRequests and OutgoingRequests in field order, and SearchFriendsRequest binds Query
      // and then Limit, so a misplaced name would tie a property to the wrong field.
      // RemoveFriendRequest and FriendRequest each carry one Friend property. The entries with
      // null names, RemoveFriendReply, FriendReply and GetFriendsRequest, are messages with no
      // fields. ModelReflection.Descriptor is read first, so the model descriptor exists before
      // this one is built.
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
