#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Import {

  /// <summary>Holder for reflection information generated from test_proto3_optional/import.proto</summary>
  public static class ImportReflection {
    #region Descriptor
    /// <summary>
    /// Written once by the static constructor and read by Descriptor. No other member changes it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// All message types listed below reach their descriptors through this instance.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// This runs exactly once, before the first access to any static member, so concurrent first
    /// readers all see one descriptor.
    /// </summary>
    static ImportReflection() {
      // ImportDiff is the only entry with a oneof name, DiffType, so the runtime gives that
      // message a oneof accessor. Its other slots stay null because no nested enums, extensions or
      // nested types are declared. The table order must match the message order in the bytes; if
      // two entries were swapped, parsers would be bound to the wrong descriptors. GameDiffRemoved
      // and GameDiffNone are distinct types even though both expose a single InstanceId.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(
          "CiF0ZXN0X3Byb3RvM19vcHRpb25hbC9pbXBvcnQucHJvdG8SBmthbGxheBog",
          "dGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJvdG8iJAoQRmV0Y2hEaWZm",
          "UmVxdWVzdBIQCgh1c2VybmFtZRgBIAEoCSI5Cg5GZXRjaERpZmZSZXBseRIn",
          "CgtkaWZmZXJlbmNlcxgBIAMoCzISLmthbGxheC5JbXBvcnREaWZmIjkKElJl",
          "c29sdmVEaWZmUmVxdWVzdBIjCgdhY3Rpb25zGAEgAygLMhIua2FsbGF4Lklt",
          "cG9ydERpZmYidQoQUmVzb2x2ZURpZmZSZXBseRImCgVhZGRlZBgBIAMoCzIX",
          "LmthbGxheC5HYW1lSW5zdGFuY2VSZWYSKAoHcmVtb3ZlZBgCIAMoCzIXLmth",
          "bGxheC5HYW1lSW5zdGFuY2VSZWYSDwoHaWdub3JlZBgDIAEoBSKkAQoKSW1w",
          "b3J0RGlmZhIqCgdyZW1vdmVkGAEgASgLMhcua2FsbGF4LkdhbWVEaWZmUmVt",
          "b3ZlZEgAEiYKBWFkZGVkGAIgASgLMhUua2FsbGF4LkdhbWVEaWZmQWRkZWRI",
          "ABImCgZleGlzdHMYAyABKAsyFC5rYWxsYXguR2FtZURpZmZOb25lSAASDQoF",
          "dGl0bGUYBCABKAlCCwoJZGlmZl90eXBlIiYKD0dhbWVEaWZmUmVtb3ZlZBIT",
          "CgtpbnN0YW5jZV9pZBgBIAEoBSIkCg1HYW1lRGlmZkFkZGVkEhMKC2V4dGVy",
          "bmFsX2lkGAEgASgFIiMKDEdhbWVEaWZmTm9uZRITCgtpbnN0YW5jZV9pZBgB",
          "IAEoBTKSAQoNSW1wb3J0U2VydmljZRI8CghGZXRjaERpZhIYLmthbGxheC5G",
          "ZXRjaERpZmZSZXF1ZXN0GhYua2FsbGF4LkZldGNoRGlmZlJlcGx5EkMKC1Jl",
          "c29sdmVEaWZmEhoua2FsbGF4LlJlc29sdmVEaWZmUmVxdWVzdBoYLmthbGxh",
          "eC5SZXNvbHZlRGlmZlJlcGx5QheqAhRLYWxsYXguU2hhcmVkLkltcG9ydGIG",
          "cHJvdG8z")), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.FetchDiffRequest), global::Pelratia.Shared.Import.FetchDiffRequest.Parser, new[]{ "Username" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.FetchDiffReply), global::Pelratia.Shared.Import.FetchDiffReply.Parser, new[]{ "Differences" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.ResolveDiffRequest), global::Pelratia.Shared.Import.ResolveDiffRequest.Parser, new[]{ "Actions" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.ResolveDiffReply), global::Pelratia.Shared.Import.ResolveDiffReply.Parser, new[]{ "Added", "Removed", "Ignored" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.ImportDiff), global::Pelratia.Shared.Import.ImportDiff.Parser, new[]{ "Removed", "Added", "Exists", "Title" }, new[]{ "DiffType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.GameDiffRemoved), global::Pelratia.Shared.Import.GameDiffRemoved.Parser, new[]{ "InstanceId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.GameDiffAdded), global::Pelratia.Shared.Import.GameDiffAdded.Parser, new[]{ "ExternalId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Import.GameDiffNone), global::Pelratia.Shared.Import.GameDiffNone.Parser, new[]{ "InstanceId" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
