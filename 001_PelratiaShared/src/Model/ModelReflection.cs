#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared.Model {

  /// <summary>Holder for reflection information generated from test_proto3_optional/model.proto</summary>
  public static class ModelReflection {

    #region Descriptor
    /// <summary>File descriptor for test_proto3_optional/model.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property is the usual trigger for the static constructor, because the CLR
      // runs it before the first access to any static member. A caller therefore gets a fully
      // built descriptor or a TypeInitializationException, never a half-initialised value.
      get { return descriptor; }
    }
    /// <summary>
    /// Holds the one descriptor instance shared by all readers. In the shown code it is assigned
    /// only by the static constructor, exactly once, and its getter hands out that same object each
    /// time.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this constructor once, lazily, and blocks other threads until it finishes, so
    /// concurrent first reads of Descriptor cannot build two descriptors. If any step inside
    /// throws, the type stays unusable and every later access rethrows TypeInitializationException.
    /// Reading PrimitivesReflection.Descriptor inside it runs that class's initialisation first, so
    /// the dependency is ready before this file's descriptor is built.
    /// </summary>
    static ModelReflection() {
      // string.Concat joins the chunks into one base64 string before decoding, so only the joined
      // text matters and the chunk breaks are cosmetic. The decoded bytes are the serialized
      // descriptor that FromGeneratedCode expects. Text that is not valid base64 throws
      // FormatException here, which surfaces as a TypeInitializationException. Changing these
      // bytes also changes the order and names of the enums, messages and fields they describe, so
      // the CLR type lists below must change in step.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiB0ZXN0X3Byb3RvM19vcHRpb25hbC9tb2RlbC5wcm90bxIGa2FsbGF4GiV0",
            "ZXN0X3Byb3RvM19vcHRpb25hbC9wcmltaXRpdmVzLnByb3RvIkkKBFVzZXIS",
            "DAoEX3JlZhgBIAEoBRIWCg5fY29sbGVjdGlvblJlZhgEIAEoBRIMCgRuYW1l",
            "GAIgASgJEg0KBWltYWdlGAMgASgJIooBCgZGcmllbmQSGgoEdXNlchgBIAEo",
            "CzIMLmthbGxheC5Vc2VyEigKBnN0YXR1cxgCIAEoDjIYLmthbGxheC5Gcmll",
            "bmRzaGlwU3RhdHVzEiwKCXRpbWVzdGFtcBgDIAEoCzIULmthbGxheC5UaW1l",
            "c3RhbXBVdGNIAIgBAUIMCgpfdGltZXN0YW1wIrYBCgxVc2VyU2V0dGluZ3MS",
            "EAoIdXNlcm5hbWUYASABKAkSGAoLZGlzcGxheW5hbWUYAiABKAlIAIgBARIS",
            "CgVlbWFpbBgDIAEoCUgBiAEBEhgKC2JnZ1VzZXJuYW1lGAQgASgJSAKIAQES",
            "IgoGYXZhdGFyGAUgASgLMhIua2FsbGF4LkRpY2VBdmF0YXJCDgoMX2Rpc3Bs",
            "YXluYW1lQggKBl9lbWFpbEIOCgxfYmdnVXNlcm5hbWUiwQEKD0FjY291bnRT",
            "ZXR0aW5ncxIQCgh1c2VybmFtZRgBIAEoCRIYCgtkaXNwbGF5TmFtZRgCIAEo",
            "CUgAiAEBEhIKBWVtYWlsGAMgASgJSAGIAQESGAoLYmdnVXNlcm5hbWUYBCAB",
            "KAlIAogBARIZCgxwcm9maWxlSW1hZ2UYBSABKAlIA4gBAUIOCgxfZGlzcGxh",
            "eU5hbWVCCAoGX2VtYWlsQg4KDF9iZ2dVc2VybmFtZUIPCg1fcHJvZmlsZUlt",
            "YWdlIkAKCkRpY2VBdmF0YXISDAoEc2VlZBgBIAEoCRIQCghwcm92aWRlchgC",
            "IAEoCRISCgpiYWNrZ3JvdW5kGAMgASgJIjwKCE93bmVyUmVmEhIKCF91c2Vy",
            "UmVmGAEgASgFSAASEwoJX3BsYWNlUmVmGAIgASgFSABCBwoFb3duZXIiYwoK",
            "Q29sbGVjdGlvbhIMCgRfcmVmGAEgASgFEh8KBW93bmVyGAMgASgLMhAua2Fs",
            "bGF4Lk93bmVyUmVmEiYKBWdhbWVzGAIgAygLMhcua2FsbGF4LkdhbWVJbnN0",
            "YW5jZVJlZiJuCg9HYW1lSW5zdGFuY2VSZWYSFAoMX2luc3RhbmNlUmVmGAEg",
            "ASgFEhAKCF9tZXRhUmVmGAIgASgFEh8KBW93bmVyGAMgASgLMhAua2FsbGF4",
            "Lk93bmVyUmVmEhIKCnNlYXJjaGFibGUYBCABKAgibAoFR3JvdXASDAoEX3Jl",
            "ZhgBIAEoBRINCgV0b2tlbhgCIAEoCRINCgV0aXRsZRgDIAEoCRITCgtkZXNj",
            "cmlwdGlvbhgEIAEoCRIOCgZlZGlibGUYBSABKAgSEgoKc2VhcmNoYWJsZRgG",
            "IAEoCCLpAQoMR2FtZUluc3RhbmNlEgwKBF9yZWYYASABKAUSDwoHbWV0YVJl",
            "ZhgCIAEoBRITCgtleHRlcm5hbFJlZhgJIAEoBRIPCgdjb21tZW50GAMgASgJ",
            "Eh4KBnNvdXJjZRgEIAEoDjIOLmthbGxheC5Tb3VyY2USEQoJYWRkZWREYXRl",
            "GAUgASgJEiQKCGxhbmd1YWdlGAYgASgOMhIua2FsbGF4Lklzb0NvdW50cnkS",
            "EgoKc2VhcmNoYWJsZRgHIAEoCBInCgR0YWdzGAggAygLMhkua2FsbGF4LkN1",
            "c3RvbUluc3RhbmNlVGFnIiAKEUN1c3RvbUluc3RhbmNlVGFnEgsKA3RhZxgB",
            "IAEoCSKtAwoIR2FtZU1ldGESDAoEX3JlZhgBIAEoBRISCgpleHRlcm5hbElk",
            "GAIgASgFEg0KBXRpdGxlGAMgASgJEh4KB3BsYXllcnMYBCABKAsyDS5rYWxs",
            "YXguUmFuZ2USKgoTcGxheWVyc19yZWNvbW1lbmRlZBgLIAEoCzINLmthbGxh",
            "eC5SYW5nZRIfCghwbGF5dGltZRgFIAEoCzINLmthbGxheC5SYW5nZRIkCgVp",
            "bWFnZRgGIAEoCzIQLmthbGxheC5JbWFnZVNldEgAiAEBEh4KCW1lY2hhbmlj",
            "cxgHIAMoCzILLmthbGxheC5UYWcSHwoKY2F0ZWdvcmllcxgIIAMoCzILLmth",
            "bGxheC5UYWcSJgoKY29tcGxleGl0eRgJIAEoDjISLmthbGxheC5Db21wbGV4",
            "aXR5EhYKDnJhd19jb21wbGV4aXR5GAogASgCEhgKC2Rlc2NyaXB0aW9uGA0g",
            "ASgJSAGIAQESFAoMc2ltaWxhcl9yZWZzGA4gAygFEhIKCnBvcHVsYXJpdHkY",
            "DyABKAJCCAoGX2ltYWdlQg4KDF9kZXNjcmlwdGlvbiIhCgNUYWcSDAoEX3Jl",
            "ZhgBIAEoBRIMCgRuYW1lGAIgASgJImEKCFJlc291cmNlEg4KBnNvdXJjZRgB",
            "IAEoCRIiCgR0eXBlGAIgASgOMhQua2FsbGF4LlJlc291cmNlVHlwZRIhCgR0",
            "YWdzGAMgAygOMhMua2FsbGF4LlJlc291cmNlVGFnInAKBFBvbGwSDAoEX3Jl",
            "ZhgBIAEoBRINCgV0aXRsZRgCIAEoCRImCghzZXR0aW5ncxgDIAEoCzIULmth",
            "bGxheC5Qb2xsU2V0dGluZ3MSIwoHcmVzdWx0cxgEIAMoCzISLmthbGxheC5Q",
            "b2xsUmVzdWx0ImYKDFBvbGxTZXR0aW5ncxIYChBhbGxvd1N1Z2dlc3Rpb25z",
            "GAEgASgIEhAKCG1heFZvdGVzGAIgASgFEioKC3ZvdGluZ1N0eWxlGAMgASgO",
            "MhUua2FsbGF4LlBvbGxWb3RlU3R5bGUiPwoKUG9sbFJlc3VsdBIQCghfbWV0",
            "YVJlZhgBIAEoBRIfCgV2b3RlcxgCIAMoCzIQLmthbGxheC5Qb2xsVm90ZSIq",
            "CghQb2xsVm90ZRIQCghfdXNlclJlZhgBIAEoBRIMCgRyYW5rGAIgASgFIrYB",
            "CgxBbm5vdW5jZW1lbnQSDAoEX3JlZhgBIAEoBRImCgR0eXBlGAIgASgOMhgu",
            "a2FsbGF4LkFubm91bmNlbWVudFR5cGUSDAoEdGV4dBgDIAEoCRISCgV0aXRs",
            "ZRgEIAEoCUgAiAEBEhQKB2xpbmtVcmwYBSABKAlIAYgBARIVCghsaW5rVGV4",
            "dBgGIAEoCUgCiAEBQggKBl90aXRsZUIKCghfbGlua1VybEILCglfbGlua1Rl",
            "eHQi8AIKCUdhbWVFdmVudBIMCgRfcmVmGAEgASgFEg0KBXRpdGxlGAIgASgJ",
            "EhIKCmRlY3JpcHRpb24YAyABKAkSLwoKdmlzaWJpbGl0eRgEIAEoDjIbLmth",
            "bGxheC5HYW1lRXZlbnRWaXNpYmlsaXR5EhAKCG93bmVyUmVmGAUgASgFEikK",
            "DHBhcnRpY2lwYW50cxgGIAMoCzITLmthbGxheC5QYXJ0aWNpcGFudBIsCgl0",
            "aW1lc3RhbXAYByABKAsyFC5rYWxsYXguVGltZXN0YW1wVXRjSACIAQESFQoI",
            "bG9jYXRpb24YCCABKAlIAYgBARIUCgdwb2xsUmVmGAkgASgFSAKIAQESEgoK",
            "aXNBcmNoaXZlZBgKIAEoCBIbCg5oYXVsaW5nTGlzdFJlZhgLIAEoBUgDiAEB",
            "QgwKCl90aW1lc3RhbXBCCwoJX2xvY2F0aW9uQgoKCF9wb2xsUmVmQhEKD19o",
            "YXVsaW5nTGlzdFJlZiJiCgtQYXJ0aWNpcGFudBIPCgd1c2VyUmVmGAEgASgF",
            "EhUKDWNvbGxlY3Rpb25SZWYYAyABKAUSKwoGc3RhdHVzGAIgASgOMhsua2Fs",
            "bGF4LlBhcnRpY2lwYXRpb25TdGF0dXMiewoOR2FtZUV2ZW50SW5kZXgSDAoE",
            "X3JlZhgBIAEoBRINCgV0aXRsZRgCIAEoCRIQCghvd25lclJlZhgDIAEoBRIs",
            "Cgl0aW1lc3RhbXAYBCABKAsyFC5rYWxsYXguVGltZXN0YW1wVXRjSACIAQFC",
            "DAoKX3RpbWVzdGFtcCJVCgtIYXVsaW5nTGlzdBIMCgRfcmVmGAEgASgFEhQK",
            "DGdhbWVFdmVudFJlZhgCIAEoBRIiCgVpdGVtcxgEIAMoCzITLmthbGxheC5I",
            "YXVsaW5nSXRlbSKwAQoLSGF1bGluZ0l0ZW0SDAoEX3JlZhgBIAEoBRIPCgds",
            "aXN0UmVmGAIgASgFEg8KB3VzZXJSZWYYAyABKAUSJQoEdHlwZRgEIAEoDjIX",
            "LmthbGxheC5IYXVsaW5nSXRlbVR5cGUSMgoPZ2FtZUluc3RhbmNlUmVmGAUg",
            "ASgLMhcua2FsbGF4LkdhbWVJbnN0YW5jZVJlZkgAEg4KBHRleHQYBiABKAlI",
            "AEIGCgRpdGVtInUKEVB1YmxpY1VzZXJQcm9maWxlEhoKBHVzZXIYASABKAsy",
            "DC5rYWxsYXguVXNlchIaChJqb2luZWRUaW1lc3RhbXBVdGMYAyABKAMSGAoL",
            "YmdnVXNlcm5hbWUYBSABKAlIAIgBAUIOCgxfYmdnVXNlcm5hbWUiOgoLVXNl",
            "clByb2ZpbGUSDAoEX3JlZhgBIAEoBRIdCgZiYWRnZXMYAiADKAsyDS5rYWxs",
            "YXguQmFkZ2UiagoFQmFkZ2USHwoEdHlwZRgBIAEoDjIRLmthbGxheC5CYWRn",
            "ZVR5cGUSIgoGcmFyaXR5GAMgASgOMhIua2FsbGF4LlJhcml0eVR5cGUSEgoF",
            "dmFsdWUYAiABKAlIAIgBAUIICgZfdmFsdWUikwIKBVBsYWNlEgwKBF9yZWYY",
            "ASABKAUSFgoOX2NvbGxlY3Rpb25SZWYYAiABKAUSDAoEc2x1ZxgDIAEoCRIf",
            "CgR0eXBlGAQgASgOMhEua2FsbGF4LlBsYWNlVHlwZRINCgV0aXRsZRgFIAEo",
            "CRIfCgVpbWFnZRgGIAEoCzIQLmthbGxheC5JbWFnZVNldBIbCgVsaW5rcxgH",
            "IAMoCzIMLmthbGxheC5MaW5rEiIKCFBheU1vZGVsGAggASgOMhAua2FsbGF4",
            "LlBheU1vZGVsEjEKDm9wZXJhdGluZ0hvdXJzGAkgASgLMhQua2FsbGF4LlRp",
            "bWVTY2hlZHVsZUgAiAEBQhEKD19vcGVyYXRpbmdIb3VycyJZCghJbWFnZVNl",
            "dBIMCgRfcmVmGAEgASgFEiAKCXByZWZlcnJlZBgCIAEoCzINLmthbGxheC5J",
            "bWFnZRIdCgZpbWFnZXMYAyADKAsyDS5rYWxsYXguSW1hZ2UiOAoFSW1hZ2US",
            "DgoGc291cmNlGAEgASgJEh8KBHR5cGUYAiABKA4yES5rYWxsYXguSW1hZ2VU",
            "eXBlIikKBVJhbmdlEg8KB21pbmltdW0YASABKAUSDwoHbWF4aW11bRgCIAEo",
            "BSI2CgRMaW5rEg4KBnNvdXJjZRgBIAEoCRIeCgR0eXBlGAIgASgOMhAua2Fs",
            "bGF4LkxpbmtUeXBlIokBCgxUaW1lU2NoZWR1bGUSCwoDX3R6GAEgASgJEhwK",
            "BV9vcGVuGAIgAygLMg0ua2FsbGF4LlJhbmdlEiUKDl9vcGVuT3ZlcndyaXRl",
            "GAMgAygLMg0ua2FsbGF4LlJhbmdlEicKEF9jbG9zZWRPdmVyd3JpdGUYBCAD",
            "KAsyDS5rYWxsYXguUmFuZ2UiCQoHTm90aGluZyqKAQoQRnJpZW5kc2hpcFN0",
            "YXR1cxIaChZGcmllbmRzaGlwU3RhdHVzX1VOU0VUEAASHAoYRnJpZW5kc2hp",
            "cFN0YXR1c19GcmllbmRzEAESHQoZRnJpZW5kc2hpcFN0YXR1c19JbmNvbWlu",
            "ZxACEh0KGUZyaWVuZHNoaXBTdGF0dXNfT3V0Z29pbmcQAyqqAQoMUmVzb3Vy",
            "Y2VUeXBlEhgKFFJlc291cmNlVHlwZV9VTktOT1dOEAASHgoaUmVzb3VyY2VU",
            "eXBlX0JPQVJER0FNRUdFRUsQARIiCh5SZXNvdXJjZVR5cGVfVEFCTEVUT1BT",
            "SU1VTEFUT1IQAhIbChdSZXNvdXJjZVR5cGVfVEFCTEVUT1BJQRADEh8KG1Jl",
            "c291cmNlVHlwZV9CT0FSREdBTUVBVExBUxAEKm8KC1Jlc291cmNlVGFnEhcK",
            "E1Jlc291cmNlVGFnX1VOS05PV04QABIUChBSZXNvdXJjZVRhZ19GUkVFEAES",
            "FwoTUmVzb3VyY2VUYWdfUFJFTUlVTRACEhgKFFJlc291cmNlVGFnX09GRklD",
            "SUFMEAMqkwEKCkNvbXBsZXhpdHkSFgoSQ29tcGxleGl0eV9VTktOT1dOEAAS",
            "FQoRQ29tcGxleGl0eV9TSU1QTEUQARISCg5Db21wbGV4aXR5X0xPVxACEhUK",
            "EUNvbXBsZXhpdHlfTUVESVVNEAMSEwoPQ29tcGxleGl0eV9ISUdIEAQSFgoS",
            "Q29tcGxleGl0eV9FWFRSRU1FEAUqWQoGU291cmNlEhIKDlNvdXJjZV9VTktO",
            "T1dOEAASEQoNU291cmNlX05BVElWRRABEhgKFFNvdXJjZV9CT0FSREdBTUVH",
            "RUVLEAISDgoKU291cmNlX0JPVBADKnMKDVBvbGxWb3RlU3R5bGUSGQoVUG9s",
            "bFZvdGVTdHlsZV9VTktOT1dOEAASFgoSUG9sbFZvdGVTdHlsZV9FVVJPEAES",
            "FwoTUG9sbFZvdGVTdHlsZV9CT1JEQRACEhYKElBvbGxWb3RlU3R5bGVfRkxB",
            "VBADKqMBChBBbm5vdW5jZW1lbnRUeXBlEhwKGEFubm91bmNlbWVudFR5cGVf",
            "VU5LTk9XThAAEhkKFUFubm91bmNlbWVudFR5cGVfSU5GTxABEhwKGEFubm91",
            "bmNlbWVudFR5cGVfU1VDQ0VTUxACEhwKGEFubm91bmNlbWVudFR5cGVfV0FS",
            "TklORxADEhoKFkFubm91bmNlbWVudFR5cGVfRVJST1IQBCqcAQoTUGFydGlj",
            "aXBhdGlvblN0YXR1cxIfChtQYXJ0aWNpcGF0aW9uU3RhdHVzX1VOS05PV04Q",
            "ABIfChtQYXJ0aWNpcGF0aW9uU3RhdHVzX0lOVklURUQQARIhCh1QYXJ0aWNp",
            "cGF0aW9uU3RhdHVzX0FUVEVORElORxACEiAKHFBhcnRpY2lwYXRpb25TdGF0",
            "dXNfTk9UR09JTkcQAyqcAQoTR2FtZUV2ZW50VmlzaWJpbGl0eRIfChtHYW1l",
            "RXZlbnRWaXNpYmlsaXR5X1VOS05PV04QABIeChpHYW1lRXZlbnRWaXNpYmls",
            "aXR5X1BVQkxJQxABEh8KG0dhbWVFdmVudFZpc2liaWxpdHlfRlJJRU5EUxAC",
            "EiMKH0dhbWVFdmVudFZpc2liaWxpdHlfSU5WSVRFX09OTFkQAyptCg9IYXVs",
            "aW5nSXRlbVR5cGUSGwoXSGF1bGluZ0l0ZW1UeXBlX1VOS05PV04QABIgChxI",
            "YXVsaW5nSXRlbVR5cGVfR0FNRUlOU1RBTkNFEAESGwoXSGF1bGluZ0l0ZW1U",
            "eXBlX0dFTkVSSUMQAiqNAgoJQmFkZ2VUeXBlEhUKEUJhZGdlVHlwZV9VTktO",
            "T1dOEAASEgoOQmFkZ2VUeXBlX1VTRVIQARIRCg1CYWRnZVR5cGVfQlVHEGQS",
            "FQoRQmFkZ2VUeXBlX0ZFQVRVUkUQZRIUChBCYWRnZVR5cGVfRE9OQVRFEGYS",
            "FAoPQmFkZ2VUeXBlX0dBTUVTEMgBEhYKEUJhZGdlVHlwZV9GUklFTkRTEMkB",
            "EhwKF0JhZGdlVHlwZV9LSUNLRVJTVEFSVEVSEMoBEhQKD0JhZGdlVHlwZV9D",
            "QVRBThDLARIdChhCYWRnZVR5cGVfU1dPUkRfSU5fU1RPTkUQ9AMSFAoPQmFk",
            "Z2VUeXBlX1NXT1JEEPUDKq8BCgpSYXJpdHlUeXBlEhQKEFJhcml0eVR5cGVf",
            "VU5TRVQQABIVChFSYXJpdHlUeXBlX0NPTU1PThABEhcKE1Jhcml0eVR5cGVf",
            "VU5DT01NT04QAhITCg9SYXJpdHlUeXBlX1JBUkUQAxITCg9SYXJpdHlUeXBl",
            "X0VQSUMQBBIYChRSYXJpdHlUeXBlX0xFR0VOREFSWRAFEhcKE1Jhcml0eVR5",
            "cGVfQVJUSUZBQ1QQCiqRAQoJUGxhY2VUeXBlEhUKEVBsYWNlVHlwZV9VTktO",
            "T1dOEAASFQoRUGxhY2VUeXBlX1BSSVZBVEUQARIUChBQbGFjZVR5cGVfUFVC",
            "TElDEAISEgoOUGxhY2VUeXBlX0NBRkUQAxIVChFQbGFjZVR5cGVfTElCUkFS",
            "WRAEEhUKEVBsYWNlVHlwZV9XRUJTSVRFEAUqfgoIUGF5TW9kZWwSEgoOUGF5",
            "TW9kZWxfVU5TRVQQABIRCg1QYXlNb2RlbF9GUkVFEAESFAoQUGF5TW9kZWxf",
            "UFJFTUlVTRACEhUKEVBheU1vZGVsX0ZSRUVNSVVNEAMSHgoaUGF5TW9kZWxf",
            "UFVSQ0hBU0VfUkVRVUlSRUQQBCqRAQoJSW1hZ2VUeXBlEhUKEUltYWdlVHlw",
            "ZV9VTktOT1dOEAASFgoSSW1hZ2VUeXBlX09SSUdJTkFMEAESEgoOSW1hZ2VU",
            "eXBlX0ZVTEwQAhIVChFJbWFnZVR5cGVfREVGQVVMVBADEhQKEEltYWdlVHlw",
            "ZV9IRUFERVIQBBIUChBJbWFnZVR5cGVfU1FVQVJFEAUqYQoITGlua1R5cGUS",
            "FAoQTGlua1R5cGVfVU5LTk9XThAAEhUKEUxpbmtUeXBlX0hPTUVQQUdFEAES",
            "EQoNTGlua1R5cGVfTUVOVRACEhUKEUxpbmtUeXBlX0xPQ0FUSU9OEANCFqoC",
            "E0thbGxheC5TaGFyZWQuTW9kZWxiBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes and resolves type references against the listed
      // dependency descriptors. It then pairs the CLR enum types and message entries with the
      // descriptor's top-level enums and messages by position, so reordering, adding or dropping
      // an entry misbinds types or throws. Each message entry gives the type, its parser and its
      // property names in field order. The second name array lists oneof names. OwnerRef's Owner
      // and HaulingItem's Item match no field of their message. Names such as Friend's Timestamp
      // repeat a field name, the form protobuf uses for proto3 optional fields that track
      // presence. The null arguments mean no extensions, nested enums or nested message types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Pelratia.Shared.Primitives.PrimitivesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Pelratia.Shared.Model.FriendshipStatus), typeof(global::Pelratia.Shared.Model.ResourceType), typeof(global::Pelratia.Shared.Model.ResourceTag), typeof(global::Pelratia.Shared.Model.Complexity), typeof(global::Pelratia.Shared.Model.Source), typeof(global::Pelratia.Shared.Model.PollVoteStyle), typeof(global::Pelratia.Shared.Model.AnnouncementType), typeof(global::Pelratia.Shared.Model.ParticipationStatus), typeof(global::Pelratia.Shared.Model.GameEventVisibility), typeof(global::Pelratia.Shared.Model.HaulingItemType), typeof(global::Pelratia.Shared.Model.BadgeType), typeof(global::Pelratia.Shared.Model.RarityType), typeof(global::Pelratia.Shared.Model.PlaceType), typeof(global::Pelratia.Shared.Model.PayModel), typeof(global::Pelratia.Shared.Model.ImageType), typeof(global::Pelratia.Shared.Model.LinkType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.User), global::Pelratia.Shared.Model.User.Parser, new[]{ "Ref", "CollectionRef", "Name", "Image" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Friend), global::Pelratia.Shared.Model.Friend.Parser, new[]{ "User", "Status", "Timestamp" }, new[]{ "Timestamp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.UserSettings), global::Pelratia.Shared.Model.UserSettings.Parser, new[]{ "Username", "Displayname", "Email", "BggUsername", "Avatar" }, new[]{ "Displayname", "Email", "BggUsername" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.AccountSettings), global::Pelratia.Shared.Model.AccountSettings.Parser, new[]{ "Username", "DisplayName", "Email", "BggUsername", "ProfileImage" }, new[]{ "DisplayName", "Email", "BggUsername", "ProfileImage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.DiceAvatar), global::Pelratia.Shared.Model.DiceAvatar.Parser, new[]{ "Seed", "Provider", "Background" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.OwnerRef), global::Pelratia.Shared.Model.OwnerRef.Parser, new[]{ "UserRef", "PlaceRef" }, new[]{ "Owner" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Collection), global::Pelratia.Shared.Model.Collection.Parser, new[]{ "Ref", "Owner", "Games" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.GameInstanceRef), global::Pelratia.Shared.Model.GameInstanceRef.Parser, new[]{ "InstanceRef", "MetaRef", "Owner", "Searchable" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Group), global::Pelratia.Shared.Model.Group.Parser, new[]{ "Ref", "Token", "Title", "Description", "Edible", "Searchable" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.GameInstance), global::Pelratia.Shared.Model.GameInstance.Parser, new[]{ "Ref", "MetaRef", "ExternalRef", "Comment", "Source", "AddedDate", "Language", "Searchable", "Tags" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.CustomInstanceTag), global::Pelratia.Shared.Model.CustomInstanceTag.Parser, new[]{ "Tag" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.GameMeta), global::Pelratia.Shared.Model.GameMeta.Parser, new[]{ "Ref", "ExternalId", "Title", "Players", "PlayersRecommended", "Playtime", "Image", "Mechanics", "Categories", "Complexity", "RawComplexity", "Description", "SimilarRefs", "Popularity" }, new[]{ "Image", "Description" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Tag), global::Pelratia.Shared.Model.Tag.Parser, new[]{ "Ref", "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Resource), global::Pelratia.Shared.Model.Resource.Parser, new[]{ "Source", "Type", "Tags" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Poll), global::Pelratia.Shared.Model.Poll.Parser, new[]{ "Ref", "Title", "Settings", "Results" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.PollSettings), global::Pelratia.Shared.Model.PollSettings.Parser, new[]{ "AllowSuggestions", "MaxVotes", "VotingStyle" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.PollResult), global::Pelratia.Shared.Model.PollResult.Parser, new[]{ "MetaRef", "Votes" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.PollVote), global::Pelratia.Shared.Model.PollVote.Parser, new[]{ "UserRef", "Rank" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Announcement), global::Pelratia.Shared.Model.Announcement.Parser, new[]{ "Ref", "Type", "Text", "Title", "LinkUrl", "LinkText" }, new[]{ "Title", "LinkUrl", "LinkText" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.GameEvent), global::Pelratia.Shared.Model.GameEvent.Parser, new[]{ "Ref", "Title", "Decription", "Visibility", "OwnerRef", "Participants", "Timestamp", "Location", "PollRef", "IsArchived", "HaulingListRef" }, new[]{ "Timestamp", "Location", "PollRef", "HaulingListRef" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Participant), global::Pelratia.Shared.Model.Participant.Parser, new[]{ "UserRef", "CollectionRef", "Status" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.GameEventIndex), global::Pelratia.Shared.Model.GameEventIndex.Parser, new[]{ "Ref", "Title", "OwnerRef", "Timestamp" }, new[]{ "Timestamp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.HaulingList), global::Pelratia.Shared.Model.HaulingList.Parser, new[]{ "Ref", "GameEventRef", "Items" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.HaulingItem), global::Pelratia.Shared.Model.HaulingItem.Parser, new[]{ "Ref", "ListRef", "UserRef", "Type", "GameInstanceRef", "Text" }, new[]{ "Item" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.PublicUserProfile), global::Pelratia.Shared.Model.PublicUserProfile.Parser, new[]{ "User", "JoinedTimestampUtc", "BggUsername" }, new[]{ "BggUsername" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.UserProfile), global::Pelratia.Shared.Model.UserProfile.Parser, new[]{ "Ref", "Badges" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Badge), global::Pelratia.Shared.Model.Badge.Parser, new[]{ "Type", "Rarity", "Value" }, new[]{ "Value" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Place), global::Pelratia.Shared.Model.Place.Parser, new[]{ "Ref", "CollectionRef", "Slug", "Type", "Title", "Image", "Links", "PayModel", "OperatingHours" }, new[]{ "OperatingHours" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.ImageSet), global::Pelratia.Shared.Model.ImageSet.Parser, new[]{ "Ref", "Preferred", "Images" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Image), global::Pelratia.Shared.Model.Image.Parser, new[]{ "Source", "Type" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Range), global::Pelratia.Shared.Model.Range.Parser, new[]{ "Minimum", "Maximum" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Link), global::Pelratia.Shared.Model.Link.Parser, new[]{ "Source", "Type" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.TimeSchedule), global::Pelratia.Shared.Model.TimeSchedule.Parser, new[]{ "Tz", "Open", "OpenOverwrite", "ClosedOverwrite" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.Model.Nothing), global::Pelratia.Shared.Model.Nothing.Parser, null, null, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
