#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Pelratia.Shared {
  public static partial class LegacyGameEventServiceReflection {
    /// <summary>
    /// Assigned only by the static constructor. Because the runtime finishes that constructor
    /// before any static member is read, callers of Descriptor never see it unset; if construction
    /// throws, access fails with a TypeInitializationException instead.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// The runtime runs this once, under its own lock, so concurrent first callers share one
    /// descriptor. Reading ModelReflection.Descriptor here forces the model file to initialize
    /// first, which FromGeneratedCode needs to resolve cross-file message references.
    /// </summary>
    static LegacyGameEventServiceReflection() {
      // The first two nulls mean no top-level enums or extensions. Each message entry lists its
      // type, its static Parser, and its property names, followed by nulls for oneofs, nested
      // enums, extensions and nested types. The runtime pairs these entries with the descriptor's
      // messages by position, so their order must match the payload's. Property names pair with
      // fields the same way: GameEventInviteRequest binds GameEventRef, UserRef and RevokeInvite
      // to fields one, two and three. The entries with null property names, GameEventIndexRequest
      // and GameEventArchivedRequest, belong to messages without fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String("CjN0ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfZ2FtZUV2ZW50LXNlcnZp"+
          "Y2UucHJvdG8SBmthbGxheBogdGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwu"+
          "cHJvdG8iFwoVR2FtZUV2ZW50SW5kZXhSZXF1ZXN0IpIBChNHYW1lRXZlbnRJ"+
          "bmRleFJlcGx5EiUKBW93bmVkGAEgAygLMhYua2FsbGF4LkdhbWVFdmVudElu"+
          "ZGV4EikKCWF0dGVuZGluZxgCIAMoCzIWLmthbGxheC5HYW1lRXZlbnRJbmRl"+
          "eBIpCglpbnZpdGVkVG8YAyADKAsyFi5rYWxsYXguR2FtZUV2ZW50SW5kZXgi"+
          "GgoYR2FtZUV2ZW50QXJjaGl2ZWRSZXF1ZXN0IkAKFkdhbWVFdmVudEFyY2hp"+
          "dmVkUmVwbHkSJgoGZXZlbnRzGAEgAygLMhYua2FsbGF4LkdhbWVFdmVudElu"+
          "ZGV4IiMKE0dhbWVFdmVudEdldFJlcXVlc3QSDAoEX3JlZhgBIAEoBSI6ChZH"+
          "YW1lRXZlbnRVcGRhdGVSZXF1ZXN0EiAKBWV2ZW50GAEgASgLMhEua2FsbGF4"+
          "LkdhbWVFdmVudCJhChtHYW1lRXZlbnRQYXJ0aWNpcGF0ZVJlcXVlc3QSFQoN"+
          "X2dhbWVFdmVudFJlZhgBIAEoBRIrCgZzdGF0dXMYAiABKA4yGy5rYWxsYXgu"+
          "UGFydGljaXBhdGlvblN0YXR1cyJXChZHYW1lRXZlbnRJbnZpdGVSZXF1ZXN0"+
          "EhUKDV9nYW1lRXZlbnRSZWYYASABKAUSEAoIX3VzZXJSZWYYAiABKAUSFAoM"+
          "cmV2b2tlSW52aXRlGAMgASgIIlIKFEdhbWVFdmVudEludml0ZVJlcGx5EhUK"+
          "DV9nYW1lRXZlbnRSZWYYASABKAUSEAoIX3VzZXJSZWYYAiABKAUSEQoJaXNJ"+
          "bnZpdGVkGAMgASgIIjIKDkdhbWVFdmVudFJlcGx5EiAKBWV2ZW50GAEgASgL"+
          "MhEua2FsbGF4LkdhbWVFdmVudCI6ChZHYW1lRXZlbnREZWxldGVSZXF1ZXN0"+
          "EiAKBWV2ZW50GAEgASgLMhEua2FsbGF4LkdhbWVFdmVudCIuChVHYW1lRXZl"+
          "bnREZWxldGVkUmVwbHkSFQoNcmVtb3ZlZF9jb3VudBgBIAEoBTKNBAoQR2Ft"+
          "ZUV2ZW50U2VydmljZRJDCgVJbmRleBIdLmthbGxheC5HYW1lRXZlbnRJbmRl"+
          "eFJlcXVlc3QaGy5rYWxsYXguR2FtZUV2ZW50SW5kZXhSZXBseRJRCg1BcmNo"+
          "aXZlZEluZGV4EiAua2FsbGF4LkdhbWVFdmVudEFyY2hpdmVkUmVxdWVzdBoe"+
          "LmthbGxheC5HYW1lRXZlbnRBcmNoaXZlZFJlcGx5EjoKA0dldBIbLmthbGxh"+
          "eC5HYW1lRXZlbnRHZXRSZXF1ZXN0GhYua2FsbGF4LkdhbWVFdmVudFJlcGx5"+
          "EkAKBlVwZGF0ZRIeLmthbGxheC5HYW1lRXZlbnRVcGRhdGVSZXF1ZXN0GhYu"+
          "a2FsbGF4LkdhbWVFdmVudFJlcGx5ElIKE1VwZGF0ZVBhcnRpY2lwYXRpb24S"+
          "Iy5rYWxsYXguR2FtZUV2ZW50UGFydGljaXBhdGVSZXF1ZXN0GhYua2FsbGF4"+
          "LkdhbWVFdmVudFJlcGx5EkYKBkludml0ZRIeLmthbGxheC5HYW1lRXZlbnRJ"+
          "bnZpdGVSZXF1ZXN0Ghwua2FsbGF4LkdhbWVFdmVudEludml0ZVJlcGx5EkcK"+
          "BkRlbGV0ZRIeLmthbGxheC5HYW1lRXZlbnREZWxldGVSZXF1ZXN0Gh0ua2Fs"+
          "bGF4LkdhbWVFdmVudERlbGV0ZWRSZXBseUIQqgINS2FsbGF4LlNoYXJlZGIG"+
          "cHJvdG8z"), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
      new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventIndexRequest), global::Pelratia.Shared.GameEventIndexRequest.Parser, null, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventIndexReply), global::Pelratia.Shared.GameEventIndexReply.Parser, new[]{ "Owned", "Attending", "InvitedTo" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventArchivedRequest), global::Pelratia.Shared.GameEventArchivedRequest.Parser, null, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventArchivedReply), global::Pelratia.Shared.GameEventArchivedReply.Parser, new[]{ "Events" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventGetRequest), global::Pelratia.Shared.GameEventGetRequest.Parser, new[]{ "Ref" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventUpdateRequest), global::Pelratia.Shared.GameEventUpdateRequest.Parser, new[]{ "Event" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventParticipateRequest), global::Pelratia.Shared.GameEventParticipateRequest.Parser, new[]{ "GameEventRef", "Status" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventInviteRequest), global::Pelratia.Shared.GameEventInviteRequest.Parser, new[]{ "GameEventRef", "UserRef", "RevokeInvite" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventInviteReply), global::Pelratia.Shared.GameEventInviteReply.Parser, new[]{ "GameEventRef", "UserRef", "IsInvited" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventReply), global::Pelratia.Shared.GameEventReply.Parser, new[]{ "Event" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventDeleteRequest), global::Pelratia.Shared.GameEventDeleteRequest.Parser, new[]{ "Event" }, null, null, null, null),
        new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameEventDeletedReply), global::Pelratia.Shared.GameEventDeletedReply.Parser, new[]{ "RemovedCount" }, null, null, null, null)
      }));
    }
  }
}
#endregion


#endregion Designer generated code
