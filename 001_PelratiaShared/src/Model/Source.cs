/*
 * Origin kinds with their schema names in OriginalName; Unknown at zero covers any field left
 * unset on the wire.
 */
namespace Pelratia.Shared.Model
{
    public enum Source
    {
        [Google.Protobuf.Reflection.OriginalName("Source_UNKNOWN")]
        Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("Source_NATIVE")]
        Native = 1,
        [Google.Protobuf.Reflection.OriginalName("Source_BOARDGAMEGEEK")]
        Boardgamegeek = 2,
        [Google.Protobuf.Reflection.OriginalName("Source_BOT")]
        Bot = 3,
    }
}
