/*
 * Creates the descriptor for the hauling list and item messages on first use and connects each
 * message to its C# class, parser and property names for Google.Protobuf reflection. The static
 * constructor decodes the embedded bytes and combines them with the model descriptor these
 * messages depend on. It then stores the result, which the Descriptor property returns unchanged.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/hauling.proto</summary>
  public static partial class HaulingReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/hauling.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read triggers the static constructor. Afterwards this only returns the cached
      // descriptor, and a failed initialisation appears as TypeInitializationException.
      get { return descriptor; }
    }
    /// <summary>
    /// Holds the single descriptor built by the static constructor, and nothing else writes it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Executed once per process, before first use of any static member, with the runtime handling
    /// concurrent first access.
    /// </summary>
    static HaulingReflection() {
      // The joined Base64 text decodes to the serialized descriptor. Malformed text makes
      // FromBase64String throw FormatException here.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiJ0ZXN0X3Byb3RvM19vcHRpb25hbC9oYXVsaW5nLnByb3RvEgZrYWxsYXga",
            "IHRlc3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3RvIiUKFUhhdWxpbmdM",
            "aXN0R2V0UmVxdWVzdBIMCgRfcmVmGAEgASgFIj0KGEhhdWxpbmdMaXN0VXBk",
            "YXRlUmVxdWVzdBIhCgRsaXN0GAEgASgLMhMua2FsbGF4LkhhdWxpbmdMaXN0",
            "IjgKE0hhdWxpbmdMaXN0R2V0UmVwbHkSIQoEbGlzdBgBIAEoCzITLmthbGxh",
            "eC5IYXVsaW5nTGlzdCIlChVIYXVsaW5nSXRlbUdldFJlcXVlc3QSDAoEX3Jl",
            "ZhgBIAEoBSI9ChhIYXVsaW5nSXRlbVVwZGF0ZVJlcXVlc3QSIQoEaXRlbRgB",
            "IAEoCzITLmthbGxheC5IYXVsaW5nSXRlbSIoChhIYXVsaW5nSXRlbURlbGV0",
            "ZVJlcXVlc3QSDAoEX3JlZhgBIAEoBSIYChZIYXVsaW5nSXRlbURlbGV0ZVJl",
            "cGx5IjgKE0hhdWxpbmdJdGVtR2V0UmVwbHkSIQoEaXRlbRgBIAEoCzITLmth",
            "bGxheC5IYXVsaW5nSXRlbTKIAwoOSGF1bGluZ1NlcnZpY2USRQoHR2V0TGlz",
            "dBIdLmthbGxheC5IYXVsaW5nTGlzdEdldFJlcXVlc3QaGy5rYWxsYXguSGF1",
            "bGluZ0xpc3RHZXRSZXBseRJLCgpVcGRhdGVMaXN0EiAua2FsbGF4LkhhdWxp",
            "bmdMaXN0VXBkYXRlUmVxdWVzdBobLmthbGxheC5IYXVsaW5nTGlzdEdldFJl",
            "cGx5EkUKB0dldEl0ZW0SHS5rYWxsYXguSGF1bGluZ0l0ZW1HZXRSZXF1ZXN0",
            "Ghsua2FsbGF4LkhhdWxpbmdJdGVtR2V0UmVwbHkSSwoKVXBkYXRlSXRlbRIg",
            "LmthbGxheC5IYXVsaW5nSXRlbVVwZGF0ZVJlcXVlc3QaGy5rYWxsYXguSGF1",
            "bGluZ0l0ZW1HZXRSZXBseRJOCgpEZWxldGVJdGVtEiAua2FsbGF4LkhhdWxp",
            "bmdJdGVtRGVsZXRlUmVxdWVzdBoeLmthbGxheC5IYXVsaW5nSXRlbURlbGV0",
            "ZVJlcGx5QhCqAg1LYWxsYXguU2hhcmVkYgZwcm90bzM="));
      // The entries follow the descriptor's own message order, which does not pair each request
      // with its reply, so they must not be regrouped. HaulingListGetRequest,
      // HaulingItemGetRequest and HaulingItemDeleteRequest each bind a single Ref property. The
      // two list messages bind List, and the item update request and item get reply bind Item.
      // HaulingItemDeleteReply has null names because it has no fields. The outer type info passes
      // null for enums and extensions, leaving only the message list.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingListGetRequest), global::Pelratia.Shared.HaulingListGetRequest.Parser, new[]{ "Ref" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingListUpdateRequest), global::Pelratia.Shared.HaulingListUpdateRequest.Parser, new[]{ "List" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingListGetReply), global::Pelratia.Shared.HaulingListGetReply.Parser, new[]{ "List" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingItemGetRequest), global::Pelratia.Shared.HaulingItemGetRequest.Parser, new[]{ "Ref" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingItemUpdateRequest), global::Pelratia.Shared.HaulingItemUpdateRequest.Parser, new[]{ "Item" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingItemDeleteRequest), global::Pelratia.Shared.HaulingItemDeleteRequest.Parser, new[]{ "Ref" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingItemDeleteReply), global::Pelratia.Shared.HaulingItemDeleteReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.HaulingItemGetReply), global::Pelratia.Shared.HaulingItemGetReply.Parser, new[]{ "Item" }, null, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
