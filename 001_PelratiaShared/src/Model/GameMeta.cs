using BoardGamer.BoardGameGeek;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Interfaces;
using Pelratia;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Pelratia.Shared.Model;

[DebuggerDisplay("{ToString(),nq}")]
public sealed class GameMeta : IRef<GameMeta>, IMessage<GameMeta>, IEquatable<GameMeta>, IDeepCloneable<GameMeta>, IBufferMessage
{
    // Common leading articles in English.
    private static readonly string[] articles = new string[]
        {
            "a ",     // English
            "an ",    // English
            "the "    // English
        };

    private static readonly MessageParser<GameMeta> _parser = new MessageParser<GameMeta>(() => new GameMeta());
    private static readonly FieldCodec<Tag> _repeated_mechanics_codec = FieldCodec.ForMessage(58, Tag.Parser);
    private static readonly FieldCodec<Tag> _repeated_categories_codec = FieldCodec.ForMessage(66, Tag.Parser);
    private static readonly string DescriptionDefaultValue = "";
    private static readonly FieldCodec<int> _repeated_similarRefs_codec = FieldCodec.ForInt32(114);

    private string? primaryTitle;
    private string? orderingTitle;
    private string? secondaryTitle;

    private UnknownFieldSet _unknownFields;

    public const int RefFieldNumber = 1;
    private int ref_;
    public const int ExternalIdFieldNumber = 2;
    private int externalId_;
    public const int TitleFieldNumber = 3;
    private string title_ = "";
    public const int PlayersFieldNumber = 4;
    private Range players_;
    public const int PlayersRecommendedFieldNumber = 11;
    private Range playersRecommended_;
    public const int PlaytimeFieldNumber = 5;
    private Range playtime_;
    public const int ImageFieldNumber = 6;
    private ImageSet image_;
    public const int MechanicsFieldNumber = 7;
    private readonly RepeatedField<Tag> mechanics_ = new RepeatedField<Tag>();
    public const int CategoriesFieldNumber = 8;
    private readonly RepeatedField<Tag> categories_ = new RepeatedField<Tag>();
    public const int ComplexityFieldNumber = 9;
    private Complexity complexity_;
    public const int RawComplexityFieldNumber = 10;
    private float rawComplexity_;
    public const int DescriptionFieldNumber = 13;
    private string description_;
    public const int SimilarRefsFieldNumber = 14;
    private readonly RepeatedField<int> similarRefs_ = new RepeatedField<int>();
    public const int PopularityFieldNumber = 15;
    private float popularity_;

    int IRef<GameMeta>.Identifier { get => Ref; }

    public string PrimaryTitle
    {
        get
        {
            if (ShouldGenerate())
                GenerateTitles();
            return primaryTitle!;
        }
    }

    public string SecondaryTitle
    {
        get
        {
            if (ShouldGenerate())
                GenerateTitles();
            return secondaryTitle!;
        }
    }

    public string OrderingTitle
    {
        get
        {
            if (ShouldGenerate())
                GenerateTitles();
            return orderingTitle ?? primaryTitle!;
        }
    }

    public string PrettySlug() => StableTextRef.ToUrlIdentifier(this) + "-" + PrimaryTitle.ToSafeUrlPretty();

    public MarkupString GetJsonLd() 
    {
        var jsonLd = new JObject()
        {
            ["@context"] = "https://schema.org",
            ["@type"] = "Game",
            ["name"] = Title,
            ["description"] = Description,
            ["image"] = Image.FullOrFallback?.Source,
            ["numberOfPlayers"] = Players?.AsText()
        };

        jsonLd["additionalProperty"] = new JArray
        {
            new JObject { ["@type"] = "PropertyValue", ["name"] = "Playtime", ["value"] = Playtime?.AsText() + " minutes" },
            new JObject { ["@type"] = "PropertyValue", ["name"] = "Categories", ["value"] = string.Join(", ", Categories.Select(e => e.Name)) },
            new JObject { ["@type"] = "PropertyValue", ["name"] = "Mechanics", ["value"] = string.Join(", ", Mechanics.Select(e => e.Name)) }
        };

        var settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            StringEscapeHandling = StringEscapeHandling.EscapeHtml
        };

        return new MarkupString(JsonConvert.SerializeObject(jsonLd, settings));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private bool ShouldGenerate() => primaryTitle == null;

    private void GenerateTitles()
    {
        int split = Title.IndexOf(':');
        if (split == -1)
        {
            primaryTitle = Title;
            secondaryTitle = null;
        }
        else
        {
            primaryTitle = Title[..split].Trim();
            secondaryTitle = Title[(split + 1)..].Trim();
        }

        foreach (var a in articles)
        {
            if (Title.StartsWith(a, StringComparison.OrdinalIgnoreCase))
            {
                orderingTitle = Title[a.Length..];
                break;
            }
        }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageParser<GameMeta> Parser { get => _parser; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor { get => ModelReflection.Descriptor.MessageTypes[11]; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor { get => Descriptor; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public GameMeta()
    {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public GameMeta(GameMeta other) : this()
    {
        ref_ = other.ref_;
        externalId_ = other.externalId_;
        title_ = other.title_;
        players_ = other.players_ != null ? other.players_.Clone() : null;
        playersRecommended_ = other.playersRecommended_ != null ? other.playersRecommended_.Clone() : null;
        playtime_ = other.playtime_ != null ? other.playtime_.Clone() : null;
        image_ = other.image_ != null ? other.image_.Clone() : null;
        mechanics_ = other.mechanics_.Clone();
        categories_ = other.categories_.Clone();
        complexity_ = other.complexity_;
        rawComplexity_ = other.rawComplexity_;
        description_ = other.description_;
        similarRefs_ = other.similarRefs_.Clone();
        popularity_ = other.popularity_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public GameMeta Clone() => new GameMeta(this);

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int Ref
    {
        get => ref_;
        set => ref_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int ExternalId
    {
        get => externalId_;
        set => externalId_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public string Title
    {
        get => title_;
        set
        {
            title_ = ProtoPreconditions.CheckNotNull(value, "value");
            primaryTitle = secondaryTitle = orderingTitle = null;
        }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Range Players
    {
        get => players_;
        set => players_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Range PlayersRecommended
    {
        get => playersRecommended_;
        set => playersRecommended_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Range Playtime
    {
        get => playtime_;
        set => playtime_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public ImageSet Image
    {
        get => image_;
        set => image_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public RepeatedField<Tag> Mechanics { get => mechanics_; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public RepeatedField<Tag> Categories { get => categories_; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Complexity Complexity
    {
        get => complexity_;
        set => complexity_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public float RawComplexity
    {
        get => rawComplexity_;
        set => rawComplexity_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public string Description
    {
        get => description_ ?? DescriptionDefaultValue;
        set => description_ = ProtoPreconditions.CheckNotNull(value, "value");
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool HasDescription { get => description_ != null; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void ClearDescription()
    {
        description_ = null;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public RepeatedField<int> SimilarRefs { get => similarRefs_; }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public float Popularity
    {
        get => popularity_;
        set => popularity_ = value;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object other) => Equals(other as GameMeta);

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(GameMeta other)
    {
        if (ReferenceEquals(other, null))
            return false;
        if (ReferenceEquals(other, this))
            return true;
        if (Ref != other.Ref) return false;
        if (ExternalId != other.ExternalId) return false;
        if (Title != other.Title) return false;
        if (!object.Equals(Players, other.Players)) return false;
        if (!object.Equals(PlayersRecommended, other.PlayersRecommended)) return false;
        if (!object.Equals(Playtime, other.Playtime)) return false;
        if (!object.Equals(Image, other.Image)) return false;
        if (!mechanics_.Equals(other.mechanics_)) return false;
        if (!categories_.Equals(other.categories_)) return false;
        if (Complexity != other.Complexity) return false;
        if (!ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(RawComplexity, other.RawComplexity)) return false;
        if (Description != other.Description) return false;
        if (!similarRefs_.Equals(other.similarRefs_)) return false;
        if (!ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Popularity, other.Popularity)) return false;
        return object.Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;
        if (Ref != 0) hash ^= Ref.GetHashCode();
        if (ExternalId != 0) hash ^= ExternalId.GetHashCode();
        if (Title.Length != 0) hash ^= Title.GetHashCode();
        if (players_ != null) hash ^= Players.GetHashCode();
        if (playersRecommended_ != null) hash ^= PlayersRecommended.GetHashCode();
        if (playtime_ != null) hash ^= Playtime.GetHashCode();
        if (image_ != null) hash ^= Image.GetHashCode();
        hash ^= mechanics_.GetHashCode();
        hash ^= categories_.GetHashCode();
        if (Complexity != default) hash ^= Complexity.GetHashCode();
        if (RawComplexity != 0F) hash ^= ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(RawComplexity);
        if (HasDescription) hash ^= Description.GetHashCode();
        hash ^= similarRefs_.GetHashCode();
        if (Popularity != 0F) hash ^= ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Popularity);
        if (_unknownFields != null)
            hash ^= _unknownFields.GetHashCode();
        return hash;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString() => JsonFormatter.ToDiagnosticString(this);

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output)
    {
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output)
    {
        if (Ref != 0)
        {
            output.WriteRawTag(8);
            output.WriteInt32(Ref);
        }
        if (ExternalId != 0)
        {
            output.WriteRawTag(16);
            output.WriteInt32(ExternalId);
        }
        if (Title.Length != 0)
        {
            output.WriteRawTag(26);
            output.WriteString(Title);
        }
        if (players_ != null)
        {
            output.WriteRawTag(34);
            output.WriteMessage(Players);
        }
        if (playtime_ != null)
        {
            output.WriteRawTag(42);
            output.WriteMessage(Playtime);
        }
        if (image_ != null)
        {
            output.WriteRawTag(50);
            output.WriteMessage(Image);
        }
        mechanics_.WriteTo(ref output, _repeated_mechanics_codec);
        categories_.WriteTo(ref output, _repeated_categories_codec);
        if (Complexity != default)
        {
            output.WriteRawTag(72);
            output.WriteEnum((int)Complexity);
        }
        if (RawComplexity != 0F)
        {
            output.WriteRawTag(85);
            output.WriteFloat(RawComplexity);
        }
        if (playersRecommended_ != null)
        {
            output.WriteRawTag(90);
            output.WriteMessage(PlayersRecommended);
        }
        if (HasDescription)
        {
            output.WriteRawTag(106);
            output.WriteString(Description);
        }
        similarRefs_.WriteTo(ref output, _repeated_similarRefs_codec);
        if (Popularity != 0F)
        {
            output.WriteRawTag(125);
            output.WriteFloat(Popularity);
        }
        if (_unknownFields != null)
            _unknownFields.WriteTo(ref output);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int CalculateSize()
    {
        int size = 0;
        if (Ref != 0)
            size += 1 + CodedOutputStream.ComputeInt32Size(Ref);
        if (ExternalId != 0)
            size += 1 + CodedOutputStream.ComputeInt32Size(ExternalId);
        if (Title.Length != 0)
            size += 1 + CodedOutputStream.ComputeStringSize(Title);
        if (players_ != null)
            size += 1 + CodedOutputStream.ComputeMessageSize(Players);
        if (playersRecommended_ != null)
            size += 1 + CodedOutputStream.ComputeMessageSize(PlayersRecommended);
        if (playtime_ != null)
            size += 1 + CodedOutputStream.ComputeMessageSize(Playtime);
        if (image_ != null)
            size += 1 + CodedOutputStream.ComputeMessageSize(Image);
        size += mechanics_.CalculateSize(_repeated_mechanics_codec);
        size += categories_.CalculateSize(_repeated_categories_codec);
        if (Complexity != default)
            size += 1 + CodedOutputStream.ComputeEnumSize((int)Complexity);
        if (RawComplexity != 0F)
            size += 1 + 4;
        if (HasDescription)
            size += 1 + CodedOutputStream.ComputeStringSize(Description);
        size += similarRefs_.CalculateSize(_repeated_similarRefs_codec);
        if (Popularity != 0F)
            size += 1 + 4;
        if (_unknownFields != null)
            size += _unknownFields.CalculateSize();
        return size;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(GameMeta other)
    {
        if (other == null)
            return;
        if (other.Ref != 0)
            Ref = other.Ref;
        if (other.ExternalId != 0)
            ExternalId = other.ExternalId;
        if (other.Title.Length != 0)
            Title = other.Title;
        if (other.players_ != null)
        {
            if (players_ == null)
                Players = new Range();
            Players.MergeFrom(other.Players);
        }
        if (other.playersRecommended_ != null)
        {
            if (playersRecommended_ == null)
                PlayersRecommended = new Range();
            PlayersRecommended.MergeFrom(other.PlayersRecommended);
        }
        if (other.playtime_ != null)
        {
            if (playtime_ == null)
                Playtime = new Range();
            Playtime.MergeFrom(other.Playtime);
        }
        if (other.image_ != null)
        {
            if (image_ == null)
                Image = new ImageSet();
            Image.MergeFrom(other.Image);
        }
        mechanics_.Add(other.mechanics_);
        categories_.Add(other.categories_);
        if (other.Complexity != default)
            Complexity = other.Complexity;
        if (other.RawComplexity != 0F)
            RawComplexity = other.RawComplexity;
        if (other.HasDescription)
            Description = other.Description;
        similarRefs_.Add(other.similarRefs_);
        if (other.Popularity != 0F)
            Popularity = other.Popularity;
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            if ((tag & 7) == 4)
                return;

            switch (tag)
            {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8:
                    Ref = input.ReadInt32();
                    break;
                case 16:
                    ExternalId = input.ReadInt32();
                    break;
                case 26:
                    Title = input.ReadString();
                    break;
                case 34:
                    if (players_ == null)
                        Players = new Range();
                    input.ReadMessage(Players);
                    break;
                case 42:
                    if (playtime_ == null)
                        Playtime = new Range();
                    input.ReadMessage(Playtime);
                    break;
                case 50:
                    if (image_ == null)
                        Image = new ImageSet();
                    input.ReadMessage(Image);
                    break;
                case 58:
                    mechanics_.AddEntriesFrom(ref input, _repeated_mechanics_codec);
                    break;
                case 66:
                    categories_.AddEntriesFrom(ref input, _repeated_categories_codec);
                    break;
                case 72:
                    Complexity = (Complexity)input.ReadEnum();
                    break;
                case 85:
                    RawComplexity = input.ReadFloat();
                    break;
                case 90:
                    if (playersRecommended_ == null)
                        PlayersRecommended = new Range();
                    input.ReadMessage(PlayersRecommended);
                    break;
                case 106:
                    Description = input.ReadString();
                    break;
                case 112:
                case 114:
                    similarRefs_.AddEntriesFrom(ref input, _repeated_similarRefs_codec);
                    break;
                case 125:
                    Popularity = input.ReadFloat();
                    break;
            }
        }
    }
}
