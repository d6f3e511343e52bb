/*
 * Country values for protobuf messages, plus Unset at zero and a Global entry at one; OriginalName
 * keeps each schema name.
 */
namespace Pelratia.Shared.Primitives
{
    public enum IsoCountry
    {
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_UNSET")]
        Unset = 0,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_GLOBAL")]
        Global = 1,
        /// <summary>
        /// Members are not in numeric order: No at 578 precedes Dk at 208, and Enum.GetValues
        /// returns them sorted by value, so Dk comes first.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_NO")]
        No = 578,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_DK")]
        Dk = 208,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_FR")]
        Fr = 250,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_DE")]
        De = 276,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_IT")]
        It = 380,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_ES")]
        Es = 724,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_SE")]
        Se = 752,
        [Google.Protobuf.Reflection.OriginalName("IsoCountry_GB")]
        Gb = 826,
    }
}
