/*
 * Holds the dark theme flag, which Default turns on.
 */
namespace Pelratia.Client.Settings
{
    public struct ThemeConfig
    {
        public bool? DarkTheme { get; set; }

        public static ThemeConfig Default => new()
        {
            DarkTheme = true
        };
    }
}
