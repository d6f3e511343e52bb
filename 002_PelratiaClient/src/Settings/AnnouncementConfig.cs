/*
 * Display flags for two tips; nullable so an unset value differs from false, and Default turns
 * both on.
 */
namespace Pelratia.Client.Settings
{
    public struct AnnouncementConfig
    {
        public bool? ShowProfileTip { get; set; }
        public bool? ShowPollsTip { get; set; }

        public static AnnouncementConfig Default => new()
        {
            ShowProfileTip = true,
            ShowPollsTip = true
        };
    }
}
