/*
 * Builds and caches the protobuf file descriptor for the poll service messages, which the Protobuf
 * runtime uses for reflection over those message classes. The static constructor decodes embedded
 * Base64 bytes into a serialized descriptor. It then links that descriptor to the model file's
 * descriptor as a dependency and registers each message class with its parser and property names.
 * The Descriptor property hands out the result, and the runtime guarantees construction happens
 * before that first read.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Pelratia.Shared
{
    /// <summary>Holder for reflection information generated from test_proto3_optional/legacy_poll-service.proto</summary>
    public static class LegacyPollServiceReflection
    {
        #region Descriptor
        /// <summary>File descriptor for test_proto3_optional/legacy_poll-service.proto</summary>
        public static pbr::FileDescriptor Descriptor
        {
            // Reading this property triggers the static constructor first, so callers never see
            // the field before it is assigned.
            get { return descriptor; }
        }
        /// <summary>
        /// Assigned only in the static constructor and never changed afterwards within this class.
        /// </summary>
        private static pbr::FileDescriptor descriptor;

        /// <summary>
        /// The runtime runs this once, before any static member is first used. If decoding or
        /// descriptor building throws, later accesses to the type throw
        /// TypeInitializationException.
        /// </summary>
        static LegacyPollServiceReflection()
        {
            // The chunks are joined into a single string before decoding, since only the whole
            // string is valid Base64.
            byte[] descriptorData = global::System.Convert.FromBase64String(
                string.Concat(
                    "Ci50ZXN0X3Byb3RvM19vcHRpb25hbC9sZWdhY3lfcG9sbC1zZXJ2aWNlLnBy",
                    "b3RvEgZrYWxsYXgaIHRlc3RfcHJvdG8zX29wdGlvbmFsL21vZGVsLnByb3Rv",
                    "IhIKEFBvbGxJbmRleFJlcXVlc3QiXwoOUG9sbEluZGV4UmVwbHkSIwoIX2Ny",
                    "ZWF0ZWQYASADKAsyES5rYWxsYXguUG9sbEluZGV4EigKDV9wYXJ0aWNpcGF0",
                    "ZWQYAiADKAsyES5rYWxsYXguUG9sbEluZGV4IigKCVBvbGxJbmRleBIMCgRf",
                    "cmVmGAEgASgFEg0KBXRpdGxlGAIgASgJIiIKDlBvbGxHZXRSZXF1ZXN0EhAK",
                    "CF9wb2xsUmVmGAEgASgFIkoKEVBvbGxDcmVhdGVSZXF1ZXN0Eg0KBXRpdGxl",
                    "GAEgASgJEiYKCHNldHRpbmdzGAIgASgLMhQua2FsbGF4LlBvbGxTZXR0aW5n",
                    "cyI1Cg9Qb2xsVm90ZVJlcXVlc3QSEAoIX3BvbGxSZWYYASABKAUSEAoIX21l",
                    "dGFSZWYYAiABKAUiOQoSUG9sbFN1Z2dlc3RSZXF1ZXN0EhAKCF9wb2xsUmVm",
                    "GAEgASgFEhEKCV9tZXRhUmVmcxgCIAMoBSI6ChNQb2xsU2V0Vm90ZXNSZXF1",
                    "ZXN0EhAKCF9wb2xsUmVmGAEgASgFEhEKCV9tZXRhUmVmcxgCIAMoBSInCglQ",
                    "b2xsUmVwbHkSGgoEcG9sbBgBIAEoCzIMLmthbGxheC5Qb2xsMtwCCgtQb2xs",
                    "U2VydmljZRI5CgVJbmRleBIYLmthbGxheC5Qb2xsSW5kZXhSZXF1ZXN0GhYu",
                    "a2FsbGF4LlBvbGxJbmRleFJlcGx5EjAKA0dldBIWLmthbGxheC5Qb2xsR2V0",
                    "UmVxdWVzdBoRLmthbGxheC5Qb2xsUmVwbHkSNgoGQ3JlYXRlEhkua2FsbGF4",
                    "LlBvbGxDcmVhdGVSZXF1ZXN0GhEua2FsbGF4LlBvbGxSZXBseRI4CgdTdWdn",
                    "ZXN0Ehoua2FsbGF4LlBvbGxTdWdnZXN0UmVxdWVzdBoRLmthbGxheC5Qb2xs",
                    "UmVwbHkSMgoEVm90ZRIXLmthbGxheC5Qb2xsVm90ZVJlcXVlc3QaES5rYWxs",
                    "YXguUG9sbFJlcGx5EjoKCFNldFZvdGVzEhsua2FsbGF4LlBvbGxTZXRWb3Rl",
                    "c1JlcXVlc3QaES5rYWxsYXguUG9sbFJlcGx5QhCqAg1LYWxsYXguU2hhcmVk",
                    "YgZwcm90bzM="));
            // Passing ModelReflection.Descriptor as a dependency initializes that file first, so
            // message types it defines can be resolved here. The two leading nulls mean no
            // file-level enums or extensions are registered. Each nested entry pairs a class with
            // its parser and its property names in field order; for example, PollVoteRequest maps
            // to PollRef and MetaRef. PollIndexRequest passes null because it has no fields. The
            // entries follow the message order in the serialized descriptor.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
                new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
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
