/*
 * Builds a badge's path string from its type and rarity, each encoded with MIdEncoder.
 */
using System.Diagnostics;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf;
using Pelratia.Shared.Utilities;

namespace Pelratia.Shared.Model;

[DebuggerDisplay("{ToString(),nq}")]
public sealed partial class Badge
{
    public string Path() => Path(Type, Rarity);
    public static string Path(BadgeType type, RarityType rarity)
    {
        string typePart = MIdEncoder.Encode((int)type, "BADGE", 4, false);
        // The type part serves as the seed here, so the rarity encoding depends on the type.
        string rarityPart = MIdEncoder.Encode((int)rarity, typePart, 4, false);
        return typePart + rarityPart;
    }
}
