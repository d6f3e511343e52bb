/*
 * Builds the Protobuf file descriptor for the announcement messages once, on first use of the
 * class, and exposes it through Descriptor. The static constructor passes three things to the
 * Protobuf runtime: the Base64-encoded descriptor bytes, the descriptors this file depends on, and
 * a table tying AnnouncementRequest and AnnouncementReply to their parsers and property names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Announcement {

  /// <summary>Holder for reflection information generated from test_proto3_optional/announcement.proto</summary>
  public static class AnnouncementReflection {
    #region Descriptor
    /// <summary>
    /// Set only by the static constructor. The runtime finishes that constructor before any member
    /// is reached, so Descriptor never returns an unassigned value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    static AnnouncementReflection() {
      // Reading ModelReflection.Descriptor and PrimitivesReflection.Descriptor runs their static
      // constructors first, so both dependencies are built before this descriptor. Each type entry
      // must line up with the message order held in the bytes, and each names array gives one
      // property per field.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(
          "Cid0ZXN0X3Byb3RvM19vcHRpb25hbC9hbm5vdW5jZW1lbnQucHJvdG8SBmth",
          "bGxheBogdGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJvdG8aJXRlc3Rf",
          "cHJvdG8zX29wdGlvbmFsL3ByaW1pdGl2ZXMucHJvdG8iMQoTQW5ub3VuY2Vt",
          "ZW50UmVxdWVzdBIaCgRkYXRlGAEgASgLMgwua2FsbGF4LkRhdGUiQAoRQW5u",
          "b3VuY2VtZW50UmVwbHkSKwoNYW5ub3VuY2VtZW50cxgBIAMoCzIULmthbGxh",
          "eC5Bbm5vdW5jZW1lbnQyWwoTQW5ub3VuY2VtZW50U2VydmljZRJECgpHZXRG",
          "b3JEYXRlEhsua2FsbGF4LkFubm91bmNlbWVudFJlcXVlc3QaGS5rYWxsYXgu",
          "QW5ub3VuY2VtZW50UmVwbHlCHaoCGkthbGxheC5TaGFyZWQuQW5ub3VuY2Vt",
          "ZW50YgZwcm90bzM=")), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, global::Pelratia.Shared.Primitives.PrimitivesReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Announcement.AnnouncementRequest), global::Pelratia.Shared.Announcement.AnnouncementRequest.Parser, new[]{ "Date" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Announcement.AnnouncementReply), global::Pelratia.Shared.Announcement.AnnouncementReply.Parser, new[]{ "Announcements" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
