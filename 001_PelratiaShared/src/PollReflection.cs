/*
 * Registers the poll messages with the Protobuf runtime and keeps the resulting descriptor in a
 * static field. It covers nine types: index, get, create, vote, suggest and set-votes requests,
 * the index listing types, and a shared PollReply. ModelReflection is the single dependency;
 * reading it in the constructor makes sure it is built first. None of the entries declares a
 * oneof, nested enum or extension.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/poll.proto</summary>
  public static class PollReflection {
    #region Descriptor
    /// <summary>
    /// Assigned by the static constructor only; no member writes it afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      // Every call returns the same descriptor object.
      get { return descriptor; }
    }
    /// <summary>
    /// The runtime guarantees this runs once and before any access, even when several threads touch
    /// the class at the same moment.
    /// </summary>
    static PollReflection() {
      // PollIndexRequest passes null property names because it has no fields. PollSuggestRequest
      // and PollSetVotesRequest share the same pair, PollRef then MetaRefs, but stay separate
      // types with their own parsers. PollIndexReply lists Created and Participated in that order.
      // The entry order must match the message order encoded in the bytes.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(
          "Ch90ZXN0X3Byb3RvM19vcHRpb25hbC9wb2xsLnByb3RvEgZrYWxsYXgaIHRl",
          "c3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3RvIhIKEFBvbGxJbmRleFJl",
          "cXVlc3QiXwoOUG9sbEluZGV4UmVwbHkSIwoIX2NyZWF0ZWQYASADKAsyES5r",
          "YWxsYXguUG9sbEluZGV4EigKDV9wYXJ0aWNpcGF0ZWQYAiADKAsyES5rYWxs",
          "YXguUG9sbEluZGV4IigKCVBvbGxJbmRleBIMCgRfcmVmGAEgASgFEg0KBXRp",
          "dGxlGAIgASgJIiIKDlBvbGxHZXRSZXF1ZXN0EhAKCF9wb2xsUmVmGAEgASgF",
          "IkoKEVBvbGxDcmVhdGVSZXF1ZXN0Eg0KBXRpdGxlGAEgASgJEiYKCHNldHRp",
          "bmdzGAIgASgLMhQua2FsbGF4LlBvbGxTZXR0aW5ncyI1Cg9Qb2xsVm90ZVJl",
          "cXVlc3QSEAoIX3BvbGxSZWYYASABKAUSEAoIX21ldGFSZWYYAiABKAUiOQoS",
          "UG9sbFN1Z2dlc3RSZXF1ZXN0EhAKCF9wb2xsUmVmGAEgASgFEhEKCV9tZXRh",
          "UmVmcxgCIAMoBSI6ChNQb2xsU2V0Vm90ZXNSZXF1ZXN0EhAKCF9wb2xsUmVm",
          "GAEgASgFEhEKCV9tZXRhUmVmcxgCIAMoBSInCglQb2xsUmVwbHkSGgoEcG9s",
          "bBgBIAEoCzIMLmthbGxheC5Qb2xsMtwCCgtQb2xsU2VydmljZRI5CgVJbmRl",
          "eBIYLmthbGxheC5Qb2xsSW5kZXhSZXF1ZXN0GhYua2FsbGF4LlBvbGxJbmRl",
          "eFJlcGx5EjAKA0dldBIWLmthbGxheC5Qb2xsR2V0UmVxdWVzdBoRLmthbGxh",
          "eC5Qb2xsUmVwbHkSNgoGQ3JlYXRlEhkua2FsbGF4LlBvbGxDcmVhdGVSZXF1",
          "ZXN0GhEua2FsbGF4LlBvbGxSZXBseRI4CgdTdWdnZXN0Ehoua2FsbGF4LlBv",
          "bGxTdWdnZXN0UmVxdWVzdBoRLmthbGxheC5Qb2xsUmVwbHkSMgoEVm90ZRIX",
          "LmthbGxheC5Qb2xsVm90ZVJlcXVlc3QaES5rYWxsYXguUG9sbFJlcGx5EjoK",
          "CFNldFZvdGVzEhsua2FsbGF4LlBvbGxTZXRWb3Rlc1JlcXVlc3QaES5rYWxs",
          "YXguUG9sbFJlcGx5QhCqAg1LYWxsYXguU2hhcmVkYgZwcm90bzM=")), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollIndexRequest), global::Pelratia.Shared.PollIndexRequest.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollIndexReply), global::Pelratia.Shared.PollIndexReply.Parser, new[]{ "Created", "Participated" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollIndex), global::Pelratia.Shared.PollIndex.Parser, new[]{ "Ref", "Title" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollGetRequest), global::Pelratia.Shared.PollGetRequest.Parser, new[]{ "PollRef" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollCreateRequest), global::Pelratia.Shared.PollCreateRequest.Parser, new[]{ "Title", "Settings" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollVoteRequest), global::Pelratia.Shared.PollVoteRequest.Parser, new[]{ "PollRef", "MetaRef" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollSuggestRequest), global::Pelratia.Shared.PollSuggestRequest.Parser, new[]{ "PollRef", "MetaRefs" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollSetVotesRequest), global::Pelratia.Shared.PollSetVotesRequest.Parser, new[]{ "PollRef", "MetaRefs" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PollReply), global::Pelratia.Shared.PollReply.Parser, new[]{ "Poll" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
