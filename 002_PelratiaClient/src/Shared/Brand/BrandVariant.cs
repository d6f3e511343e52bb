/*
 * Brand size variants; Normal is zero, so it is the default value.
 */
namespace Pelratia.Client.Shared.Brand;

public enum BrandVariant
{
    Normal = 0,
    Small,
    Large,
    Massive
}
