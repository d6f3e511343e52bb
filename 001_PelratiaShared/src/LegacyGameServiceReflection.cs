#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_game-service.proto</summary>
  public static class LegacyGameServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/legacy_game-service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Safe to read at any time, because the runtime runs the static constructor before this
      // getter's first use.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only by the static constructor in this class, and not changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, on first use of the class. If decoding or building throws, every later access to
    /// the class fails with a type initialization exception instead of retrying.
    /// </summary>
    static LegacyGameServiceReflection() {
      // The serialized descriptor is split into string chunks, joined in order, and then
      // base64-decoded. Changing any chunk or its order corrupts the bytes, so FromGeneratedCode
      // would fail or describe different types.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ci50ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfZ2FtZS1zZXJ2aWNlLnBy",
            "b3RvEgZrYWxsYXgaIHRlc3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3Rv",
            "IhwKDkdhbWVHZXRSZXF1ZXN0EgoKAmlkGAEgAygFIi8KDEdhbWVHZXRSZXBs",
            "eRIfCgVnYW1lcxgBIAMoCzIQLmthbGxheC5HYW1lTWV0YSIlChdHYW1lR2V0",
            "UmVzb3VyY2VzUmVxdWVzdBIKCgJpZBgBIAEoBSI8ChVHYW1lR2V0UmVzb3Vy",
            "Y2VzUmVwbHkSIwoJcmVzb3VyY2VzGAEgAygLMhAua2FsbGF4LlJlc291cmNl",
            "IioKHEdhbWVHZXRLbm93bkluc3RhbmNlc1JlcXVlc3QSCgoCaWQYASABKAUi",
            "SAoaR2FtZUdldEtub3duSW5zdGFuY2VzUmVwbHkSKgoJaW5zdGFuY2VzGAEg",
            "AygLMhcua2FsbGF4LkdhbWVJbnN0YW5jZVJlZiJHChJHYW1lR2V0TGlzdFJl",
            "cXVlc3QSIgoEdHlwZRgBIAEoDjIULmthbGxheC5HYW1lTGlzdFR5cGUSDQoF",
            "bGltaXQYAiABKAUiOgoQR2FtZUdldExpc3RSZXBseRImCgdlbnRyaWVzGAEg",
            "AygLMhUua2FsbGF4LkdhbWVMaXN0RW50cnkiOAoNR2FtZUxpc3RFbnRyeRIK",
            "CgJpZBgBIAEoBRIMCgRyYW5rGAIgASgFEg0KBXZhbHVlGAMgASgFKkQKDEdh",
            "bWVMaXN0VHlwZRIYChRHYW1lTGlzdFR5cGVfVU5LTk9XThAAEhoKFkdhbWVM",
            "aXN0VHlwZV9NT1NUT1dORUQQATKyAgoLR2FtZVNlcnZpY2USMwoDR2V0EhYu",
            "a2FsbGF4LkdhbWVHZXRSZXF1ZXN0GhQua2FsbGF4LkdhbWVHZXRSZXBseRJO",
            "CgxHZXRSZXNvdXJjZXMSHy5rYWxsYXguR2FtZUdldFJlc291cmNlc1JlcXVl",
            "c3QaHS5rYWxsYXguR2FtZUdldFJlc291cmNlc1JlcGx5El0KEUdldEtub3du",
            "SW5zdGFuY2VzEiQua2FsbGF4LkdhbWVHZXRLbm93bkluc3RhbmNlc1JlcXVl",
            "c3QaIi5rYWxsYXguR2FtZUdldEtub3duSW5zdGFuY2VzUmVwbHkSPwoHR2V0",
            "TGlzdBIaLmthbGxheC5HYW1lR2V0TGlzdFJlcXVlc3QaGC5rYWxsYXguR2Ft",
            "ZUdldExpc3RSZXBseUIQqgINS2FsbGF4LlNoYXJlZGIGcHJvdG8z"));
      // ModelReflection.Descriptor is passed as a dependency so that references to model types can
      // resolve. The type-info entries are matched to the descriptor's messages by position, so
      // their order must follow the descriptor. Each name array must list that message's C#
      // properties in field order; for example, GameGetListRequest has "Type" and "Limit". The
      // trailing nulls mean no oneofs, nested enums, extensions or nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Pelratia.Shared.GameListType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetRequest), global::Pelratia.Shared.GameGetRequest.Parser, new[]{ "Id" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetReply), global::Pelratia.Shared.GameGetReply.Parser, new[]{ "Games" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetResourcesRequest), global::Pelratia.Shared.GameGetResourcesRequest.Parser, new[]{ "Id" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetResourcesReply), global::Pelratia.Shared.GameGetResourcesReply.Parser, new[]{ "Resources" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetKnownInstancesRequest), global::Pelratia.Shared.GameGetKnownInstancesRequest.Parser, new[]{ "Id" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetKnownInstancesReply), global::Pelratia.Shared.GameGetKnownInstancesReply.Parser, new[]{ "Instances" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetListRequest), global::Pelratia.Shared.GameGetListRequest.Parser, new[]{ "Type", "Limit" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameGetListReply), global::Pelratia.Shared.GameGetListReply.Parser, new[]{ "Entries" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GameListEntry), global::Pelratia.Shared.GameListEntry.Parser, new[]{ "Id", "Rank", "Value" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
