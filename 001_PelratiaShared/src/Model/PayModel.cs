/*
 * Pricing models; Unset (0) rather than Free is the protobuf default, so an unset field never
 * reads as Free.
 */
namespace Pelratia.Shared.Model;

public enum PayModel
{
	[Google.Protobuf.Reflection.OriginalName("PayModel_UNSET")] Unset = 0,
	[Google.Protobuf.Reflection.OriginalName("PayModel_FREE")] Free = 1,
	[Google.Protobuf.Reflection.OriginalName("PayModel_PREMIUM")] Premium = 2,
	[Google.Protobuf.Reflection.OriginalName("PayModel_FREEMIUM")] Freemium = 3,
	[Google.Protobuf.Reflection.OriginalName("PayModel_PURCHASE_REQUIRED")] PurchaseRequired = 4,
}
