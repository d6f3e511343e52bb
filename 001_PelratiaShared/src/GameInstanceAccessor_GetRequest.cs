/*
 * Defines a protobuf message that carries one repeated list of int32 keys, plus the copy,
 * equality, sizing, write and parse members the Google.Protobuf runtime calls. Writing goes from
 * WriteTo into InternalWriteTo, and reading goes from MergeFrom(CodedInputStream) into
 * InternalMergeFrom. Both directions use the one static codec, so keys are written packed under
 * tag 10, while parsing also accepts the unpacked tag 8. Fields the parser does not recognise are
 * kept in _unknownFields and written back after the keys.
 */
using Grpc.Core;
using Pelratia.Shared.Model;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

namespace Pelratia.Shared;

[DebuggerDisplay("{ToString(),nq}")]
public sealed class GameInstanceAccessor_GetRequest : IMessage<GameInstanceAccessor_GetRequest>, IEquatable<GameInstanceAccessor_GetRequest>, IDeepCloneable<GameInstanceAccessor_GetRequest>, IBufferMessage {
	private static readonly MessageParser<GameInstanceAccessor_GetRequest> _parser = new(() => new GameInstanceAccessor_GetRequest());
	/// <summary>
	/// Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2), so all keys go out as one packed
	/// length-delimited block.
	/// </summary>
	private static readonly FieldCodec<int> _repeated_keys_codec = FieldCodec.ForInt32(10);

	public const int KeysFieldNumber = 1;

	private UnknownFieldSet? _unknownFields;
	private readonly RepeatedField<int> keys_ = new();

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public static MessageParser<GameInstanceAccessor_GetRequest> Parser => _parser;

	/// <summary>
	/// The descriptor is looked up by position, so index 5 must stay in step with the order of
	/// message types in DataAccessorsReflection's descriptor.
	/// </summary>
	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public static MessageDescriptor Descriptor => DataAccessorsReflection.Descriptor.MessageTypes[5];

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	MessageDescriptor IMessage.Descriptor => Descriptor;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public GameInstanceAccessor_GetRequest() {
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public GameInstanceAccessor_GetRequest(GameInstanceAccessor_GetRequest other) : this() {
		// The empty list from the field initializer is replaced by a clone, so the copy's keys can
		// change without touching other's list.
		keys_ = other.keys_.Clone();
		_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public GameInstanceAccessor_GetRequest Clone() => new(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> Keys => keys_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public override bool Equals(object? other) => Equals(other as GameInstanceAccessor_GetRequest);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public bool Equals(GameInstanceAccessor_GetRequest? other) {
		if (other is null)
			return false;
		if (ReferenceEquals(other, this))
			return true;

		// RepeatedField equality compares element by element in order, so [1,2] and [2,1] are not
		// equal.
		return keys_.Equals(other.keys_)
			&& Equals(_unknownFields, other._unknownFields);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public override int GetHashCode() {
		int hash = 1;
		hash ^= keys_.GetHashCode();
		if (_unknownFields != null)
			hash ^= _unknownFields.GetHashCode();
		return hash;
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public override string ToString() => JsonFormatter.ToDiagnosticString(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void WriteTo(CodedOutputStream output) => output.WriteRawMessage(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	void IBufferMessage.InternalWriteTo(ref WriteContext output) {
		keys_.WriteTo(ref output, _repeated_keys_codec);
		_unknownFields?.WriteTo(ref output);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public int CalculateSize() {
		int size = keys_.CalculateSize(_repeated_keys_codec);
		if (_unknownFields != null)
			size += _unknownFields.CalculateSize();
		return size;
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void MergeFrom(GameInstanceAccessor_GetRequest other) {
		if (other == null)
			return;

		// Keys are appended, never replaced or deduplicated: merging [2,3] into [1,2] gives
		// [1,2,2,3].
		keys_.Add((IEnumerable<int>)other.keys_);
		_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void MergeFrom(CodedInputStream input) => input.ReadRawMessage(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			// Wire type 4 is an end-group tag, and returning here ends this message when it is
			// parsed as a group. ReadTag returns 0 at end of input, which ends the loop.
			if ((tag & 7) == 4)
				return;

			switch (tag) {
				// Tag 8 is field 1 as a single unpacked varint and tag 10 is the packed form;
				// accepting both lets either encoding parse into the same list.
				case 8:
				case 10:
					keys_.AddEntriesFrom(ref input, _repeated_keys_codec);
					break;
				default:
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
			}
		}
	}
}
