/*
 * Ordered scale from Simple (1) to Extreme (5); Unknown is 0, so a numeric check such as <= Medium
 * also matches Unknown.
 */
namespace Pelratia.Shared.Model;

public enum Complexity
{
	[Google.Protobuf.Reflection.OriginalName("Complexity_UNKNOWN")] Unknown = 0,
	[Google.Protobuf.Reflection.OriginalName("Complexity_SIMPLE")] Simple = 1,
	[Google.Protobuf.Reflection.OriginalName("Complexity_LOW")] Low = 2,
	[Google.Protobuf.Reflection.OriginalName("Complexity_MEDIUM")] Medium = 3,
	[Google.Protobuf.Reflection.OriginalName("Complexity_HIGH")] High = 4,
	[Google.Protobuf.Reflection.OriginalName("Complexity_EXTREME")] Extreme = 5,
}
