/*
 * Builds one shared MudTheme with a light palette, a dark palette derived from the same base
 * colors and a small border radius.
 */
using MudBlazor;

namespace Pelratia.Client.Shared;

public static class Themes
{
  /// <summary>
  /// IxvovelLightPalette is called twice because ToDarkPalette mutates its argument. Sharing one
  /// instance would darken the light palette too.
  /// </summary>
  private static readonly MudTheme IxvovelTheme = new MudTheme()
  {
    PaletteLight = IxvovelLightPalette<PaletteLight>(),
    PaletteDark = ToDarkPalette(IxvovelLightPalette<PaletteDark>()),
    LayoutProperties=IxvovelLayoutProperties()
  };

  /// <summary>
  /// This always returns the same static instance, so changes made through it affect every
  /// consumer.
  /// </summary>
  public static MudTheme Current => IxvovelTheme;

  /// <summary>
  /// The generic new() constraint lets the same color values build both a PaletteLight and a
  /// PaletteDark.
  /// </summary>
  static T IxvovelLightPalette<T>() where T : Palette, new()
  {
    return new T()
    {
      Primary = "#0984e3",
      Secondary = "#d63031",
      Tertiary = "#6c5ce7",

      Info = "#27689E",
      Success = "#46C284",
      Warning = "#F7996A",
      Error = "#BC5B5B",

      AppbarBackground = "#191919",
      AppbarText = Colors.Shades.White,

      DrawerIcon = "#6c5ce7",
      DrawerBackground = "#F5F5F5",
      DrawerText = Colors.Gray.Darken3,

      //Backgrounds
      TextPrimary="#212121",
      TextSecondary= "#757575",
      Background = "#FFFFFF",
      BackgroundGray = "#F5F5F5",
      Surface = "F5F5F5",

      //Misc
      Divider = "#BDBDBD"
    };
  }

  /// <summary>
  /// This overwrites only the background, surface, drawer, text, action, divider and line colors.
  /// Primary, Secondary, Tertiary, the status colors and the app bar colors stay as set by the
  /// light base.
  /// </summary>
  static PaletteDark ToDarkPalette(PaletteDark p)
  {

    p.Background = "#262626";
    p.BackgroundGray = "#303030";
    p.Surface = "#303030";
    p.DrawerBackground = "#303030";
    p.DrawerText = "#F4F4F4";
    p.TextPrimary = "rgba(255,255,255, 0.95)";
    p.TextSecondary = "rgba(255,255,255, 0.6)";
    p.TextDisabled = "rgba(255,255,255, 0.3)";
    p.ActionDefault = "#EEEEEE";
    p.ActionDisabled = "rgba(255,255,255, 0.26)";
    p.ActionDisabledBackground = "rgba(255,255,255, 0.12)";
    p.Divider = "rgba(255,255,255, 0.18)";
    p.DividerLight = "rgba(255,255,255, 0.08)";
    p.TableLines = "rgba(0,0,0, 0.1)";
    p.LinesDefault = "rgba(255,255,255, 0.12)";
    p.LinesInputs = "rgba(255,255,255, 0.26)";
    p.Dark = "#DEDEDE";

    return p;
  }

  /// <summary>
  /// Only the default border radius is set here; every other layout property keeps its MudBlazor
  /// default.
  /// </summary>
  static LayoutProperties IxvovelLayoutProperties()
  {
    return new LayoutProperties()
    {
      DefaultBorderRadius = "2px"
    };
  }
}
