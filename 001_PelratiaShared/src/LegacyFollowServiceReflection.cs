/*
 * Builds the protobuf file descriptor for the follow service's request and reply messages, once
 * per process. The static constructor decodes the embedded serialized descriptor, links it to the
 * model file's descriptor it depends on, and binds six generated message classes to it. Code
 * reaches the result through the Descriptor property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_follow-service.proto</summary>
  public static partial class LegacyFollowServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/legacy_follow-service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Needs no null check: the runtime runs the static constructor before this getter is first
      // used.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// If anything here throws, the runtime reports a TypeInitializationException and the class
    /// stays unusable for the rest of the process.
    /// </summary>
    static LegacyFollowServiceReflection() {
      // The text segments are joined and base64-decoded into the serialized descriptor bytes.
      // Malformed text would throw a FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CjB0ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfZm9sbG93LXNlcnZpY2Uu",
            "cHJvdG8SBmthbGxheBogdGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJv",
            "dG8iIwoSRm9sbG93QmVnaW5SZXF1ZXN0Eg0KBXBsYWNlGAEgASgFIhIKEEZv",
            "bGxvd0JlZ2luUmVwbHkiIgoRRm9sbG93U3RvcFJlcXVlc3QSDQoFcGxhY2UY",
            "ASABKAUiEQoPRm9sbG93U3RvcFJlcGx5IhIKEEZvbGxvd0dldFJlcXVlc3Qi",
            "MQoQR2V0Rm9sbG93ZWRSZXBseRIdCgZwbGFjZXMYASADKAsyDS5rYWxsYXgu",
            "UGxhY2Uy2QEKDUZvbGxvd1NlcnZpY2USQQoLR2V0Rm9sbG93ZWQSGC5rYWxs",
            "YXguRm9sbG93R2V0UmVxdWVzdBoYLmthbGxheC5HZXRGb2xsb3dlZFJlcGx5",
            "EkMKC0JlZ2luRm9sbG93Ehoua2FsbGF4LkZvbGxvd0JlZ2luUmVxdWVzdBoY",
            "LmthbGxheC5Gb2xsb3dCZWdpblJlcGx5EkAKClN0b3BGb2xsb3cSGS5rYWxs",
            "YXguRm9sbG93U3RvcFJlcXVlc3QaFy5rYWxsYXguRm9sbG93U3RvcFJlcGx5",
            "QhCqAg1LYWxsYXguU2hhcmVkYgZwcm90bzM="));
      // Reading ModelReflection.Descriptor runs that class's initialization first, so the
      // dependency exists before this file is linked. The order of the type-info entries must
      // match the message order inside the descriptor. Each name array lists a message's
      // properties, and the replies with null names declare no fields.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FollowBeginRequest), global::Pelratia.Shared.FollowBeginRequest.Parser, new[]{ "Place" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FollowBeginReply), global::Pelratia.Shared.FollowBeginReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FollowStopRequest), global::Pelratia.Shared.FollowStopRequest.Parser, new[]{ "Place" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FollowStopReply), global::Pelratia.Shared.FollowStopReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.FollowGetRequest), global::Pelratia.Shared.FollowGetRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.GetFollowedReply), global::Pelratia.Shared.GetFollowedReply.Parser, new[]{ "Places" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
