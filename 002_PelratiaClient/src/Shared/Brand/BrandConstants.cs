/*
 * Holds the brand text and emoji, and maps a BrandVariant to the MudBlazor typography level used
 * to show the brand name at that size.
 */
using Microsoft.AspNetCore.Components;

namespace Pelratia.Client.Shared.Brand
{
    public class BrandConstants
    {
        public static readonly string Name = "PelraTia";
        public static readonly string Suffix = ".io";
        public static readonly string LogoEmoji = "🎲";

        public static MudBlazor.Typo GetTypography(BrandVariant variant)
        {
            // Unlisted values, such as an integer cast to BrandVariant, fall back to h5 like
            // Normal.
            return variant switch
            {
                BrandVariant.Small => MudBlazor.Typo.body1,
                BrandVariant.Normal => MudBlazor.Typo.h5,
                BrandVariant.Large => MudBlazor.Typo.h2,
                BrandVariant.Massive => MudBlazor.Typo.h1,
                _ => MudBlazor.Typo.h5,
            };
        }
    }
}
