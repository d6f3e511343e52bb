/*
 * Tags for resources, from Free to Official, each linked to its protobuf schema name; Unknown at
 * zero is the unset default.
 */
namespace Pelratia.Shared.Model
{
    public enum ResourceTag
    {
        [Google.Protobuf.Reflection.OriginalName("ResourceTag_UNKNOWN")]
        Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("ResourceTag_FREE")]
        Free = 1,
        [Google.Protobuf.Reflection.OriginalName("ResourceTag_PREMIUM")]
        Premium = 2,
        [Google.Protobuf.Reflection.OriginalName("ResourceTag_OFFICIAL")]
        Official = 3,
    }
}
