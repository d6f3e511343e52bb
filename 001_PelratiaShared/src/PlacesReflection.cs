/*
 * Provides the descriptor for the place messages: get, update and create requests and replies,
 * plus PlaceSettings. The static constructor hands the Protobuf runtime the encoded bytes,
 * ModelReflection's descriptor as the only dependency, and seven type entries in message order.
 * Get and update requests each carry a oneof named Identifier, so a place is chosen by one of two
 * fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Pelratia.Shared {

  /// <summary>Holder for reflection information generated from test_proto3_optional/places.proto</summary>
  public static class PlacesReflection {
    #region Descriptor
    /// <summary>
    /// Cached descriptor, built once per process.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The first read builds everything; later reads only return the cached field.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs before first use. An exception here leaves the type unusable, and it is rethrown as
    /// TypeInitializationException.
    /// </summary>
    static PlacesReflection() {
      // PlaceGetRequest and PlaceUpdateRequest both pass Ref and Slug together with the oneof name
      // Identifier. PlaceUpdateRequest adds Details as a third property. PlaceSettings lists Slug,
      // Title, Type, PayModel and Links in field order, and that order must match the fields in
      // the bytes, because the runtime binds names to fields by position.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(global::System.Convert.FromBase64String(string.Concat(
          "CiF0ZXN0X3Byb3RvM19vcHRpb25hbC9wbGFjZXMucHJvdG8SBmthbGxheBog",
          "dGVzdF9wcm90bzNfb3B0aW9uYWwvbW9kZWwucHJvdG8iPwoPUGxhY2VHZXRS",
          "ZXF1ZXN0Eg4KBF9yZWYYASABKAVIABIOCgRzbHVnGAIgASgJSABCDAoKaWRl",
          "bnRpZmllciItCg1QbGFjZUdldFJlcGx5EhwKBXBsYWNlGAEgASgLMg0ua2Fs",
          "bGF4LlBsYWNlImoKElBsYWNlVXBkYXRlUmVxdWVzdBIOCgRfcmVmGAEgASgF",
          "SAASDgoEc2x1ZxgCIAEoCUgAEiYKB2RldGFpbHMYAyABKAsyFS5rYWxsYXgu",
          "UGxhY2VTZXR0aW5nc0IMCgppZGVudGlmaWVyIjAKEFBsYWNlVXBkYXRlUmVw",
          "bHkSHAoFcGxhY2UYASABKAsyDS5rYWxsYXguUGxhY2UiPAoSUGxhY2VDcmVh",
          "dGVSZXF1ZXN0EiYKB2RldGFpbHMYASABKAsyFS5rYWxsYXguUGxhY2VTZXR0",
          "aW5ncyIwChBQbGFjZUNyZWF0ZVJlcGx5EhwKBXBsYWNlGAEgASgLMg0ua2Fs",
          "bGF4LlBsYWNlIo4BCg1QbGFjZVNldHRpbmdzEgwKBHNsdWcYASABKAkSDQoF",
          "dGl0bGUYAiABKAkSHwoEdHlwZRgDIAEoDjIRLmthbGxheC5QbGFjZVR5cGUS",
          "IgoIUGF5TW9kZWwYBCABKA4yEC5rYWxsYXguUGF5TW9kZWwSGwoFbGlua3MY",
          "BSADKAsyDC5rYWxsYXguTGluazLFAQoMUGxhY2VTZXJ2aWNlEjUKA0dldBIX",
          "LmthbGxheC5QbGFjZUdldFJlcXVlc3QaFS5rYWxsYXguUGxhY2VHZXRSZXBs",
          "eRI+CgZVcGRhdGUSGi5rYWxsYXguUGxhY2VVcGRhdGVSZXF1ZXN0Ghgua2Fs",
          "bGF4LlBsYWNlVXBkYXRlUmVwbHkSPgoGQ3JlYXRlEhoua2FsbGF4LlBsYWNl",
          "Q3JlYXRlUmVxdWVzdBoYLmthbGxheC5QbGFjZUNyZWF0ZVJlcGx5QhCqAg1L",
          "YWxsYXguU2hhcmVkYgZwcm90bzM=")), new pbr::FileDescriptor[] { global::Pelratia.Shared.Model.ModelReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceGetRequest), global::Pelratia.Shared.PlaceGetRequest.Parser, new[]{ "Ref", "Slug" }, new[]{ "Identifier" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceGetReply), global::Pelratia.Shared.PlaceGetReply.Parser, new[]{ "Place" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceUpdateRequest), global::Pelratia.Shared.PlaceUpdateRequest.Parser, new[]{ "Ref", "Slug", "Details" }, new[]{ "Identifier" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceUpdateReply), global::Pelratia.Shared.PlaceUpdateReply.Parser, new[]{ "Place" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceCreateRequest), global::Pelratia.Shared.PlaceCreateRequest.Parser, new[]{ "Details" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceCreateReply), global::Pelratia.Shared.PlaceCreateReply.Parser, new[]{ "Place" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Pelratia.Shared.PlaceSettings), global::Pelratia.Shared.PlaceSettings.Parser, new[]{ "Slug", "Title", "Type", "PayModel", "Links" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
