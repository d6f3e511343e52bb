/*
 * Builds the protobuf file descriptor for the import service messages and exposes it through
 * Descriptor. The static constructor decodes an embedded serialized descriptor, links it to the
 * model file's descriptor as a dependency, and binds each message to its C# class and parser. Each
 * GeneratedClrTypeInfo entry pairs a message class with its property names in field order, and
 * ImportDiff's entry also names one oneof, DiffType.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Import {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_import-service.proto</summary>
  public static partial class LegacyImportServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/legacy_import-service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The runtime runs the static constructor before this getter's first use, so the field is
      // already set here unless that constructor threw.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, in the static constructor, and read only through Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Reading ModelReflection.Descriptor inside this constructor triggers the model file's own
    /// static setup first, so the dependency exists before this descriptor links to it.
    /// </summary>
    static LegacyImportServiceReflection() {
      // The chunks are joined into one Base64 string and decoded into the serialized descriptor
      // bytes. A malformed chunk would make FromBase64String throw, which surfaces as a type
      // initialization failure on first access.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjB0ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfaW1wb3J0LXNlcnZpY2Uu",
            "cHJvdG8SBmthbGxheBogdGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJv",
            "dG8iJAoQRmV0Y2hEaWZmUmVxdWVzdBIQCgh1c2VybmFtZRgBIAEoCSI5Cg5G",
            "ZXRjaERpZmZSZXBseRInCgtkaWZmZXJlbmNlcxgBIAMoCzISLmthbGxheC5J",
            "bXBvcnREaWZmIjkKElJlc29sdmVEaWZmUmVxdWVzdBIjCgdhY3Rpb25zGAEg",
            "AygLMhIua2FsbGF4LkltcG9ydERpZmYidQoQUmVzb2x2ZURpZmZSZXBseRIm",
            "CgVhZGRlZBgBIAMoCzIXLmthbGxheC5HYW1lSW5zdGFuY2VSZWYSKAoHcmVt",
            "b3ZlZBgCIAMoCzIXLmthbGxheC5HYW1lSW5zdGFuY2VSZWYSDwoHaWdub3Jl",
            "ZBgDIAEoBSKkAQoKSW1wb3J0RGlmZhIqCgdyZW1vdmVkGAEgASgLMhcua2Fs",
            "bGF4LkdhbWVEaWZmUmVtb3ZlZEgAEiYKBWFkZGVkGAIgASgLMhUua2FsbGF4",
            "LkdhbWVEaWZmQWRkZWRIABImCgZleGlzdHMYAyABKAsyFC5rYWxsYXguR2Ft",
            "ZURpZmZOb25lSAASDQoFdGl0bGUYBCABKAlCCwoJZGlmZl90eXBlIiYKD0dh",
            "bWVEaWZmUmVtb3ZlZBITCgtpbnN0YW5jZV9pZBgBIAEoBSIkCg1HYW1lRGlm",
            "ZkFkZGVkEhMKC2V4dGVybmFsX2lkGAEgASgFIiMKDEdhbWVEaWZmTm9uZRIT",
            "CgtpbnN0YW5jZV9pZBgBIAEoBTKSAQoNSW1wb3J0U2VydmljZRI8CghGZXRj",
            "aERpZhIYLmthbGxheC5GZXRjaERpZmZSZXF1ZXN0GhYua2FsbGF4LkZldGNo",
            "RGlmZlJlcGx5EkMKC1Jlc29sdmVEaWZmEhoua2FsbGF4LlJlc29sdmVEaWZm",
            "UmVxdWVzdBoYLmthbGxheC5SZXNvbHZlRGlmZlJlcGx5QheqAhRLYWxsYXgu",
            "U2hhcmVkLkltcG9ydGIGcHJvdG8z"));
      // FromGeneratedCode parses the bytes and resolves message references against the listed
      // dependency. It then matches messages to the GeneratedClrTypeInfo entries by position, so
      // the entries' order and property-name arrays must line up with the encoded messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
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
