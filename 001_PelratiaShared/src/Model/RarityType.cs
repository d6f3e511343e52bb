/*
 * Rarity levels tied to protobuf enum names by OriginalName; Unset at zero is what an unassigned
 * field reads.
 */
namespace Pelratia.Shared.Model
{
    public enum RarityType
    {
        [Google.Protobuf.Reflection.OriginalName("RarityType_UNSET")]
        Unset = 0,
        [Google.Protobuf.Reflection.OriginalName("RarityType_COMMON")]
        Common = 1,
        [Google.Protobuf.Reflection.OriginalName("RarityType_UNCOMMON")]
        Uncommon = 2,
        [Google.Protobuf.Reflection.OriginalName("RarityType_RARE")]
        Rare = 3,
        [Google.Protobuf.Reflection.OriginalName("RarityType_EPIC")]
        Epic = 4,
        [Google.Protobuf.Reflection.OriginalName("RarityType_LEGENDARY")]
        Legendary = 5,
        /// <summary>
        /// Artifact is 10, not 6, so values 6 to 9 have no name.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("RarityType_ARTIFACT")]
        Artifact = 10,
    }
}
