/*
 * Builds the protobuf file descriptor for the stats-service definitions from an embedded
 * serialized blob and exposes it through a read-only static property. The static constructor
 * decodes the blob, links it to the model file's descriptor as its dependency, and binds four
 * message types to their CLR classes and parsers. Reading Descriptor triggers that constructor
 * first, so callers never see the field unset.
 */
#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using pbr = global::Google.Protobuf.Reflection;

#pragma warning restore 0414, 1591, 8981
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_stats-service.proto</summary>
  public static class LegacyStatsServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/legacy_stats-service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, by the static constructor, and never changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// If building the descriptor throws here, the runtime reports a TypeInitializationException,
    /// and the class stays unusable for the rest of the process.
    /// </summary>
    static LegacyStatsServiceReflection() {
      // The concatenated text is base64 for a serialized file descriptor, and the decoded bytes
      // are handed straight to FromGeneratedCode.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ci90ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfc3RhdHMtc2VydmljZS5w",
            "cm90bxIGa2FsbGF4GiB0ZXN0X3Byb3RvM19vcHRpb25hbC9tb2RlbC5wcm90",
            "byISChBTdXBwb3J0ZXJSZXF1ZXN0IjIKDlN1cHBvcnRlclJlcGx5EiAKCnN1",
            "cHBvcnRlcnMYASADKAsyDC5rYWxsYXguVXNlciIOCgxTdGF0c1JlcXVlc3Qi",
            "DAoKU3RhdHNSZXBseTKHAQoMU3RhdHNTZXJ2aWNlEkEKDUdldFN1cHBvcnRl",
            "cnMSGC5rYWxsYXguU3VwcG9ydGVyUmVxdWVzdBoWLmthbGxheC5TdXBwb3J0",
            "ZXJSZXBseRI0CghHZXRTdGF0cxIULmthbGxheC5TdGF0c1JlcXVlc3QaEi5r",
            "YWxsYXguU3RhdHNSZXBseUIQqgINS2FsbGF4LlNoYXJlZGIGcHJvdG8z"));
      // Message entries are matched to the descriptor's messages by position, so their order
      // matters. "Supporters" names the CLR property for SupporterReply's only field.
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
