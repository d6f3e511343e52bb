/*
 * Builds, on first access, the descriptor for the four stats and supporter messages, using the
 * model descriptor as its only dependency. It then binds each message to its C# class and parser.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/stats.proto</summary>
  public static partial class StatsReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/stats.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this runs the static constructor if needed and then returns the stored descriptor.
      get { return descriptor; }
    }
    /// <summary>
    /// Written only once, by the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs a single time, before the class's first static member access.
    /// </summary>
    static StatsReflection() {
      // Decodes the concatenated Base64 segments into the serialized descriptor. Invalid text
      // throws and leaves the class uninitialised.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiB0ZXN0X3Byb3RvM19vcHRpb25hbC9zdGF0cy5wcm90bxIGa2FsbGF4GiB0",
            "ZXN0X3Byb3RvM19vcHRpb25hbC9tb2RlbC5wcm90byISChBTdXBwb3J0ZXJS",
            "ZXF1ZXN0IjIKDlN1cHBvcnRlclJlcGx5EiAKCnN1cHBvcnRlcnMYASADKAsy",
            "DC5rYWxsYXguVXNlciIOCgxTdGF0c1JlcXVlc3QiDAoKU3RhdHNSZXBseTKH",
            "AQoMU3RhdHNTZXJ2aWNlEkEKDUdldFN1cHBvcnRlcnMSGC5rYWxsYXguU3Vw",
            "cG9ydGVyUmVxdWVzdBoWLmthbGxheC5TdXBwb3J0ZXJSZXBseRI0CghHZXRT",
            "dGF0cxIULmthbGxheC5TdGF0c1JlcXVlc3QaEi5rYWxsYXguU3RhdHNSZXBs",
            "eUIQqgINS2FsbGF4LlNoYXJlZGIGcHJvdG8z"));
      // The four entries are bound to the descriptor's messages by position. Only SupporterReply
      // has a property, Supporters, and the other three pass null because they have no fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.SupporterRequest), global::Pelratia.Shared.SupporterRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.SupporterReply), global::Pelratia.Shared.SupporterReply.Parser, new[]{ "Supporters" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.StatsRequest), global::Pelratia.Shared.StatsRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.StatsReply), global::Pelratia.Shared.StatsReply.Parser, null, null, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
