/*
 * Poll voting styles; OriginalName supplies the schema name Google.Protobuf reads, and Unknown at
 * zero is what an unset proto3 field holds.
 */
namespace Pelratia.Shared.Model
{
    public enum PollVoteStyle
    {
        [Google.Protobuf.Reflection.OriginalName("PollVoteStyle_UNKNOWN")]
        Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("PollVoteStyle_EURO")]
        Euro = 1,
        [Google.Protobuf.Reflection.OriginalName("PollVoteStyle_BORDA")]
        Borda = 2,
        [Google.Protobuf.Reflection.OriginalName("PollVoteStyle_FLAT")]
        Flat = 3,
    }
}
