/*
 * Creates and caches the descriptor for the badge messages. It links six message types (the sword
 * and give/remove badge requests and replies) to their parsers. The runtime resolves their field
 * types against ModelReflection's descriptor, which is built first when this constructor reads it.
 * Other code reaches the result only through Descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Badge {

  /// <summary>Holder for reflection information generated from test_proto3_optional/badge.proto</summary>
  public static class BadgeReflection {
    #region Descriptor
    /// <summary>
    /// Holds the single descriptor shared by all readers, and is assigned once.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Reading this property is enough to build the descriptor, because it triggers the static
    /// constructor.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// If decoding or building throws, the runtime reports a TypeInitializationException on every
    /// later use of this class for the life of the process.
    /// </summary>
    static BadgeReflection() {
      // The null first argument of the outer GeneratedClrTypeInfo means no enum types are declared
      // at file level. RemoveBadgeReply and GiveBadgeReply pass null as their property names
      // because those messages have no fields. RemoveBadgeRequest and GiveBadgeRequest both list
      // User then Badge, matching their field order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(
          "CiB0ZXN0X3Byb3RvM19vcHRpb25hbC9iYWRnZS5wcm90bxIGa2FsbGF4GiB0",
          "ZXN0X3Byb3RvM19vcHRpb25hbC9tb2RlbC5wcm90byIeCgxTd29yZFJlcXVl",
          "c3QSDgoGY2xpY2tzGAEgASgFIh8KClN3b3JkUmVwbHkSEQoJc3VjY2VlZGVk",
          "GAEgASgIIkAKElJlbW92ZUJhZGdlUmVxdWVzdBIMCgR1c2VyGAEgASgFEhwK",
          "BWJhZGdlGAIgASgLMg0ua2FsbGF4LkJhZGdlIhIKEFJlbW92ZUJhZGdlUmVw",
          "bHkiPgoQR2l2ZUJhZGdlUmVxdWVzdBIMCgR1c2VyGAEgASgFEhwKBWJhZGdl",
          "GAIgASgLMg0ua2FsbGF4LkJhZGdlIhAKDkdpdmVCYWRnZVJlcGx5MsgBCgxC",
          "YWRnZVNlcnZpY2USNAoIR2V0U3dvcmQSFC5rYWxsYXguU3dvcmRSZXF1ZXN0",
          "GhIua2FsbGF4LlN3b3JkUmVwbHkSPQoJR2l2ZUJhZGdlEhgua2FsbGF4Lkdp",
          "dmVCYWRnZVJlcXVlc3QaFi5rYWxsYXguR2l2ZUJhZGdlUmVwbHkSQwoLUmVt",
          "b3ZlQmFkZ2USGi5rYWxsYXguUmVtb3ZlQmFkZ2VSZXF1ZXN0Ghgua2FsbGF4",
          "LlJlbW92ZUJhZGdlUmVwbHlCFqoCE0thbGxheC5TaGFyZWQuQmFkZ2ViBnBy",
          "b3RvMw==")), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Badge.SwordRequest), global::Pelratia.Shared.Badge.SwordRequest.Parser, new[]{ "Clicks" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Badge.SwordReply), global::Pelratia.Shared.Badge.SwordReply.Parser, new[]{ "Succeeded" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Badge.RemoveBadgeRequest), global::Pelratia.Shared.Badge.RemoveBadgeRequest.Parser, new[]{ "User", "Badge" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Badge.RemoveBadgeReply), global::Pelratia.Shared.Badge.RemoveBadgeReply.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Badge.GiveBadgeRequest), global::Pelratia.Shared.Badge.GiveBadgeRequest.Parser, new[]{ "User", "Badge" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Badge.GiveBadgeReply), global::Pelratia.Shared.Badge.GiveBadgeReply.Parser, null, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
