/*
 * Kinds of external resource, each carrying its protobuf name through OriginalName so
 * Google.Protobuf JSON output and parsing use those names.
 */
namespace Pelratia.Shared.Model
{
    public enum ResourceType
    {
        /// <summary>
        /// Zero is the proto3 default for a missing field.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ResourceType_UNKNOWN")]
        Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("ResourceType_BOARDGAMEGEEK")]
        Boardgamegeek = 1,
        [Google.Protobuf.Reflection.OriginalName("ResourceType_TABLETOPSIMULATOR")]
        Tabletopsimulator = 2,
        [Google.Protobuf.Reflection.OriginalName("ResourceType_TABLETOPIA")]
        Tabletopia = 3,
        [Google.Protobuf.Reflection.OriginalName("ResourceType_BOARDGAMEATLAS")]
        Boardgameatlas = 4,
    }
}
