/*
 * Defines a protobuf search-query message with four optional scalar filters and seven repeated
 * filter lists, plus the copy, equality, sizing, write and parse members the Google.Protobuf
 * runtime calls. A null title_ marks Title as unset, and bits in _hasBits0 track whether each of
 * the three int fields is set. InternalWriteTo, CalculateSize, GetHashCode and MergeFrom all check
 * that presence, so unset scalars are neither written, counted nor merged. The repeated lists are
 * written packed through their static codecs and parsed from either packed or unpacked tags.
 * Fields the parser does not recognise collect in _unknownFields and are written back after the
 * known ones.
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
public sealed class GameMetaSearchQuery : IMessage<GameMetaSearchQuery>, IEquatable<GameMetaSearchQuery>, IDeepCloneable<GameMetaSearchQuery>, IBufferMessage
{
	/// <summary>
	/// The parser creates a fresh instance for each parse and merges the input into it.
	/// </summary>
	private static readonly MessageParser<GameMetaSearchQuery> _parser = new(() => new GameMetaSearchQuery());

	private static readonly string TitleDefaultValue = "";
	private static readonly int PlayersDefaultValue = 0;
	private static readonly int PlayersBestDefaultValue = 0;
	private static readonly int PlaytimeDefaultValue = 0;

	/// <summary>
	/// Tag 42 is field 5 with wire type 2 (5 &lt;&lt; 3 | 2), so complexities are written packed.
	/// The casts do no range check, so any integer read from the wire is kept as a Complexity
	/// value.
	/// </summary>
	private static readonly FieldCodec<Complexity> _repeated_complexities_codec
		= FieldCodec.ForEnum(42, x => (int)x, x => (Complexity)x);
	/// <summary>
	/// The remaining codecs follow the same packed pattern for fields 6 to 11, from 50 = 6 &lt;&lt;
	/// 3 | 2 up to 90 = 11 &lt;&lt; 3 | 2.
	/// </summary>
	private static readonly FieldCodec<int> _repeated_includedMechanics_codec = FieldCodec.ForInt32(50);
	private static readonly FieldCodec<int> _repeated_excludedMechanics_codec = FieldCodec.ForInt32(58);
	private static readonly FieldCodec<int> _repeated_includedCategories_codec = FieldCodec.ForInt32(66);
	private static readonly FieldCodec<int> _repeated_excludedCategories_codec = FieldCodec.ForInt32(74);
	private static readonly FieldCodec<int> _repeated_includedCollections_codec = FieldCodec.ForInt32(82);
	private static readonly FieldCodec<int> _repeated_excludedCollections_codec = FieldCodec.ForInt32(90);

	public const int TitleFieldNumber = 1;
	public const int PlayersFieldNumber = 2;
	public const int PlayersBestFieldNumber = 3;
	public const int PlaytimeFieldNumber = 4;
	public const int ComplexitiesFieldNumber = 5;
	public const int IncludedMechanicsFieldNumber = 6;
	public const int ExcludedMechanicsFieldNumber = 7;
	public const int IncludedCategoriesFieldNumber = 8;
	public const int ExcludedCategoriesFieldNumber = 9;
	public const int IncludedCollectionsFieldNumber = 10;
	public const int ExcludedCollectionsFieldNumber = 11;

	private UnknownFieldSet? _unknownFields;
	/// <summary>
	/// Presence bits for the int scalars are 1 for Players, 2 for PlayersBest and 4 for Playtime.
	/// Title needs no bit because a null title_ already means unset.
	/// </summary>
	private int _hasBits0;
	private string? title_;
	private int players_;
	private int playersBest_;
	private int playtime_;
	private readonly RepeatedField<Complexity> complexities_ = new();
	private readonly RepeatedField<int> includedMechanics_ = new();
	private readonly RepeatedField<int> excludedMechanics_ = new();
	private readonly RepeatedField<int> includedCategories_ = new();
	private readonly RepeatedField<int> excludedCategories_ = new();
	private readonly RepeatedField<int> includedCollections_ = new();
	private readonly RepeatedField<int> excludedCollections_ = new();

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public static MessageParser<GameMetaSearchQuery> Parser => _parser;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public static MessageDescriptor Descriptor => DataAccessorsReflection.Descriptor.MessageTypes[4];

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	MessageDescriptor IMessage.Descriptor => Descriptor;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public GameMetaSearchQuery()
	{
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public GameMetaSearchQuery(GameMetaSearchQuery other) : this()
	{
		// Copying _hasBits0 carries presence over, so the copy reports the same Has* results as
		// other. The string title_ can be shared because strings are immutable.
		_hasBits0 = other._hasBits0;
		title_ = other.title_;
		players_ = other.players_;
		playersBest_ = other.playersBest_;
		playtime_ = other.playtime_;
		// Each list replaces the empty one from its field initializer with a clone, so later edits
		// to the copy's lists leave other untouched.
		complexities_ = other.complexities_.Clone();
		includedMechanics_ = other.includedMechanics_.Clone();
		excludedMechanics_ = other.excludedMechanics_.Clone();
		includedCategories_ = other.includedCategories_.Clone();
		excludedCategories_ = other.excludedCategories_.Clone();
		includedCollections_ = other.includedCollections_.Clone();
		excludedCollections_ = other.excludedCollections_.Clone();
		_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public GameMetaSearchQuery Clone() => new(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public string Title
	{
		get => title_ ?? TitleDefaultValue;
		// Null is rejected with an exception rather than treated as unset; ClearTitle is the only
		// way back to the unset state.
		set => title_ = ProtoPreconditions.CheckNotNull(value, "value");
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public bool HasTitle => title_ != null;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void ClearTitle() => title_ = null;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public int Players
	{
		// When the bit is clear this returns PlayersDefaultValue even if players_ still holds an
		// older number, which lets ClearPlayers work by dropping only the bit.
		get => (_hasBits0 & 1) != 0 ? players_ : PlayersDefaultValue;
		set
		{
			_hasBits0 |= 1;
			players_ = value;
		}
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public bool HasPlayers => (_hasBits0 & 1) != 0;

	/// <summary>
	/// Only the presence bit is cleared. players_ keeps its old number, but the getter no longer
	/// returns it and InternalWriteTo no longer writes it.
	/// </summary>
	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void ClearPlayers() => _hasBits0 &= ~1;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public int PlayersBest
	{
		get => (_hasBits0 & 2) != 0 ? playersBest_ : PlayersBestDefaultValue;
		set
		{
			_hasBits0 |= 2;
			playersBest_ = value;
		}
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public bool HasPlayersBest => (_hasBits0 & 2) != 0;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void ClearPlayersBest() => _hasBits0 &= ~2;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public int Playtime
	{
		get => (_hasBits0 & 4) != 0 ? playtime_ : PlaytimeDefaultValue;
		set
		{
			_hasBits0 |= 4;
			playtime_ = value;
		}
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public bool HasPlaytime => (_hasBits0 & 4) != 0;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void ClearPlaytime() => _hasBits0 &= ~4;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<Complexity> Complexities => complexities_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> IncludedMechanics => includedMechanics_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> ExcludedMechanics => excludedMechanics_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> IncludedCategories => includedCategories_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> ExcludedCategories => excludedCategories_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> IncludedCollections => includedCollections_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public RepeatedField<int> ExcludedCollections => excludedCollections_;

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public override bool Equals(object? other) => Equals(other as GameMetaSearchQuery);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public bool Equals(GameMetaSearchQuery? other)
	{
		if (other is null)
			return false;
		if (ReferenceEquals(other, this))
			return true;

		// Scalars are compared through their getters, so an unset field and one explicitly set to
		// its default compare equal; presence itself is not compared.
		return Title == other.Title
			&& Players == other.Players
			&& PlayersBest == other.PlayersBest
			&& Playtime == other.Playtime
			&& complexities_.Equals(other.complexities_)
			&& includedMechanics_.Equals(other.includedMechanics_)
			&& excludedMechanics_.Equals(other.excludedMechanics_)
			&& includedCategories_.Equals(other.includedCategories_)
			&& excludedCategories_.Equals(other.excludedCategories_)
			&& includedCollections_.Equals(other.includedCollections_)
			&& excludedCollections_.Equals(other.excludedCollections_)
			&& Equals(_unknownFields, other._unknownFields);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public override int GetHashCode()
	{
		int hash = 1;
		// Only scalars that are set contribute, each folded in with XOR; an unset scalar leaves
		// the hash unchanged.
		if (HasTitle) hash ^= Title.GetHashCode();
		if (HasPlayers) hash ^= Players.GetHashCode();
		if (HasPlayersBest) hash ^= PlayersBest.GetHashCode();
		if (HasPlaytime) hash ^= Playtime.GetHashCode();
		hash ^= complexities_.GetHashCode();
		hash ^= includedMechanics_.GetHashCode();
		hash ^= excludedMechanics_.GetHashCode();
		hash ^= includedCategories_.GetHashCode();
		hash ^= excludedCategories_.GetHashCode();
		hash ^= includedCollections_.GetHashCode();
		hash ^= excludedCollections_.GetHashCode();
		if (_unknownFields != null)
			hash ^= _unknownFields.GetHashCode();
		return hash;
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public override string ToString() => JsonFormatter.ToDiagnosticString(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void WriteTo(CodedOutputStream output) => output.WriteRawMessage(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	void IBufferMessage.InternalWriteTo(ref WriteContext output)
	{
		// Scalars are written in field-number order, each after a one-byte tag of field number <<
		// 3 | wire type. That gives 10 for the length-delimited Title and 16, 24 and 32 for the
		// varint ints.
		if (HasTitle) {
			output.WriteRawTag(10);
			output.WriteString(Title);
		}
		if (HasPlayers) {
			output.WriteRawTag(16);
			output.WriteInt32(Players);
		}
		if (HasPlayersBest) {
			output.WriteRawTag(24);
			output.WriteInt32(PlayersBest);
		}
		if (HasPlaytime) {
			output.WriteRawTag(32);
			output.WriteInt32(Playtime);
		}
		// The repeated lists follow the scalars, and an empty list writes nothing at all.
		complexities_.WriteTo(ref output, _repeated_complexities_codec);
		includedMechanics_.WriteTo(ref output, _repeated_includedMechanics_codec);
		excludedMechanics_.WriteTo(ref output, _repeated_excludedMechanics_codec);
		includedCategories_.WriteTo(ref output, _repeated_includedCategories_codec);
		excludedCategories_.WriteTo(ref output, _repeated_excludedCategories_codec);
		includedCollections_.WriteTo(ref output, _repeated_includedCollections_codec);
		excludedCollections_.WriteTo(ref output, _repeated_excludedCollections_codec);
		_unknownFields?.WriteTo(ref output);
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public int CalculateSize()
	{
		int size = 0;
		// Each present scalar costs one tag byte plus its payload, since field numbers up to 15
		// fit in a one-byte tag. Players = 5 adds 1 + 1 = 2 bytes, and Title "abc" adds 1 + 1
		// length byte + 3 = 5. A negative int takes 10 varint bytes, so Players = -1 adds 11.
		if (HasTitle) size += 1 + CodedOutputStream.ComputeStringSize(Title);
		if (HasPlayers) size += 1 + CodedOutputStream.ComputeInt32Size(Players);
		if (HasPlayersBest) size += 1 + CodedOutputStream.ComputeInt32Size(PlayersBest);
		if (HasPlaytime) size += 1 + CodedOutputStream.ComputeInt32Size(Playtime);
		size += complexities_.CalculateSize(_repeated_complexities_codec);
		size += includedMechanics_.CalculateSize(_repeated_includedMechanics_codec);
		size += excludedMechanics_.CalculateSize(_repeated_excludedMechanics_codec);
		size += includedCategories_.CalculateSize(_repeated_includedCategories_codec);
		size += excludedCategories_.CalculateSize(_repeated_excludedCategories_codec);
		size += includedCollections_.CalculateSize(_repeated_includedCollections_codec);
		size += excludedCollections_.CalculateSize(_repeated_excludedCollections_codec);
		if (_unknownFields != null)
			size += _unknownFields.CalculateSize();
		return size;
	}

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void MergeFrom(GameMetaSearchQuery other)
	{
		if (other == null)
			return;

		// Scalars are copied only when set in other, and going through the setters marks them
		// present here as well. A scalar that is unset in other leaves this instance's value as it
		// was.
		if (other.HasTitle) Title = other.Title;
		if (other.HasPlayers) Players = other.Players;
		if (other.HasPlayersBest) PlayersBest = other.PlayersBest;
		if (other.HasPlaytime) Playtime = other.Playtime;
		// Lists are appended without deduplication, so merging [2,3] into [1,2] yields [1,2,2,3].
		complexities_.Add((IEnumerable<Complexity>)other.complexities_);
		includedMechanics_.Add((IEnumerable<int>)other.includedMechanics_);
		excludedMechanics_.Add((IEnumerable<int>)other.excludedMechanics_);
		includedCategories_.Add((IEnumerable<int>)other.includedCategories_);
		excludedCategories_.Add((IEnumerable<int>)other.excludedCategories_);
		includedCollections_.Add((IEnumerable<int>)other.includedCollections_);
		excludedCollections_.Add((IEnumerable<int>)other.excludedCollections_);
		_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	/// <summary>
	/// The stream calls back into InternalMergeFrom. Fields already set here are overwritten or
	/// appended to, never reset first.
	/// </summary>
	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	public void MergeFrom(CodedInputStream input) => input.ReadRawMessage(this);

	[DebuggerNonUserCode, GeneratedCode("protoc", null)]
	void IBufferMessage.InternalMergeFrom(ref ParseContext input)
	{
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			// Wire type 4 is an end-group tag and ends this message when it is parsed as a group.
			// A tag of 0 from ReadTag means end of input and ends the loop.
			if ((tag & 7) == 4)
				return;

			switch (tag) {
				case 10:
					// Each scalar read goes through its setter, which marks it present. If the
					// same tag appears twice, the later value overwrites the earlier one.
					Title = input.ReadString();
					break;
				case 16:
					Players = input.ReadInt32();
					break;
				case 24:
					PlayersBest = input.ReadInt32();
					break;
				case 32:
					Playtime = input.ReadInt32();
					break;
				// Each repeated field accepts its unpacked varint tag (field << 3, here 40) and
				// its packed tag (40 + 2), so either encoding fills the same list.
				case 40:
				case 42:
					complexities_.AddEntriesFrom(ref input, _repeated_complexities_codec);
					break;
				case 48:
				case 50:
					includedMechanics_.AddEntriesFrom(ref input, _repeated_includedMechanics_codec);
					break;
				case 56:
				case 58:
					excludedMechanics_.AddEntriesFrom(ref input, _repeated_excludedMechanics_codec);
					break;
				case 64:
				case 66:
					includedCategories_.AddEntriesFrom(ref input, _repeated_includedCategories_codec);
					break;
				case 72:
				case 74:
					excludedCategories_.AddEntriesFrom(ref input, _repeated_excludedCategories_codec);
					break;
				case 80:
				case 82:
					includedCollections_.AddEntriesFrom(ref input, _repeated_includedCollections_codec);
					break;
				case 88:
				case 90:
					excludedCollections_.AddEntriesFrom(ref input, _repeated_excludedCollections_codec);
					break;
				default:
					// Any other tag goes to _unknownFields rather than being dropped. This
					// includes a known field number that arrives with an unexpected wire type,
					// such as 18 for field 2.
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
			}
		}
	}
}
