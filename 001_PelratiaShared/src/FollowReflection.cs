/*
 * Builds the descriptor for the follow messages on first use and links each one to its C# class
 * and parser so Google.Protobuf can reflect over them. Decoding and building happen only in the
 * static constructor, and the getter returns the stored result. The model descriptor is the only
 * dependency passed in.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/follow.proto</summary>
  public static partial class FollowReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/follow.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read runs the static constructor, so callers get either a finished descriptor or
      // a TypeInitializationException.
      get { return descriptor; }
    }
    /// <summary>
    /// Set once by the static constructor and then shared by all six follow message classes.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per process, before any static member of this class is used.
    /// </summary>
    static FollowReflection() {
      // FromBase64String throws FormatException if the joined text is not valid Base64, and the
      // whole class then fails to initialise.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiF0ZXN0X3Byb3RvM19vcHRpb25hbC9mb2xsb3cucHJvdG8SBmthbGxheBog",
            "dGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJvdG8iIwoSRm9sbG93QmVn",
            "aW5SZXF1ZXN0Eg0KBXBsYWNlGAEgASgFIhIKEEZvbGxvd0JlZ2luUmVwbHki",
            "IgoRRm9sbG93U3RvcFJlcXVlc3QSDQoFcGxhY2UYASABKAUiEQoPRm9sbG93",
            "U3RvcFJlcGx5IhIKEEZvbGxvd0dldFJlcXVlc3QiMQoQR2V0Rm9sbG93ZWRS",
            "ZXBseRIdCgZwbGFjZXMYASADKAsyDS5rYWxsYXguUGxhY2Uy2QEKDUZvbGxv",
            "d1NlcnZpY2USQQoLR2V0Rm9sbG93ZWQSGC5rYWxsYXguRm9sbG93R2V0UmVx",
            "dWVzdBoYLmthbGxheC5HZXRGb2xsb3dlZFJlcGx5EkMKC0JlZ2luRm9sbG93",
            "Ehoua2FsbGF4LkZvbGxvd0JlZ2luUmVxdWVzdBoYLmthbGxheC5Gb2xsb3dC",
            "ZWdpblJlcGx5EkAKClN0b3BGb2xsb3cSGS5rYWxsYXguRm9sbG93U3RvcFJl",
            "cXVlc3QaFy5rYWxsYXguRm9sbG93U3RvcFJlcGx5QhCqAg1LYWxsYXguU2hh",
            "cmVkYgZwcm90bzM="));
      // The six entries follow the descriptor's message order. FollowBeginRequest and
      // FollowStopRequest each bind one Place property, GetFollowedReply binds Places, and the
      // three entries with null names are messages without fields. Swapping two entries would
      // attach a class and its parser to the wrong message.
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
