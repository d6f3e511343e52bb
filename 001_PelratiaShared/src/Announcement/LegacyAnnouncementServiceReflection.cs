/*
 * Builds the protobuf file descriptor for the announcement request and reply messages and their
 * service, and exposes it for reflection. The static constructor decodes embedded descriptor
 * bytes, links them to the model and primitives descriptors they depend on, and registers each
 * message's CLR type with its parser and property names.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Announcement {

  public static class LegacyAnnouncementServiceReflection {

    #region Descriptor
    /// <summary>
    /// Assigned once in the static constructor, so every read through Descriptor sees the built
    /// value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static LegacyAnnouncementServiceReflection() {
      // The base64 text is split into chunks and joined before decoding into the serialized
      // descriptor.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjZ0ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfYW5ub3VuY2VtZW50LXNl",
            "cnZpY2UucHJvdG8SBmthbGxheBogdGVzdF9wcm90bzNfb3B0aW9uYWwvbW9k",
            "ZWwucHJvdG8aJXRlc3RfcHJvdG8zX29wdGlvbmFsL3ByaW1pdGl2ZXMucHJv",
            "dG8iMQoTQW5ub3VuY2VtZW50UmVxdWVzdBIaCgRkYXRlGAEgASgLMgwua2Fs",
            "bGF4LkRhdGUiQAoRQW5ub3VuY2VtZW50UmVwbHkSKwoNYW5ub3VuY2VtZW50",
            "cxgBIAMoCzIULmthbGxheC5Bbm5vdW5jZW1lbnQyWwoTQW5ub3VuY2VtZW50",
            "U2VydmljZRJECgpHZXRGb3JEYXRlEhsua2FsbGF4LkFubm91bmNlbWVudFJl",
            "cXVlc3QaGS5rYWxsYXguQW5ub3VuY2VtZW50UmVwbHlCHaoCGkthbGxheC5T",
            "aGFyZWQuQW5ub3VuY2VtZW50YgZwcm90bzM="));
      // Reading the model and primitives descriptors here initializes those classes first, since
      // this descriptor depends on them.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, global::Pelratia.Shared.Primitives.PrimitivesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Announcement.AnnouncementRequest), global::Pelratia.Shared.Announcement.AnnouncementRequest.Parser, new[]{ "Date" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Announcement.AnnouncementReply), global::Pelratia.Shared.Announcement.AnnouncementReply.Parser, new[]{ "Announcements" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
