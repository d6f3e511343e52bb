/*
 * Holds the inputs for showing a list of announcements, a loading flag and an optional custom
 * announcement, and maps each announcement type to an alert severity.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.Announcements;

public partial class AnnouncementOutlet
{
    [Parameter] public IEnumerable<Announcement> Announcements { get; set; } = Enumerable.Empty<Announcement>();

    [Parameter] public bool Loading { get; set; }

    [Parameter] public bool DisplayCustomContent { get; set; }

    [Parameter] public RenderFragment? CustomAnnouncement { get; set; }

    /// <summary>
    /// Any type outside the four listed ones renders as Normal.
    /// </summary>
    private static Severity SeverityOf(AnnouncementType type) => type switch
    {
        AnnouncementType.Info => Severity.Info,
        AnnouncementType.Success => Severity.Success,
        AnnouncementType.Warning => Severity.Warning,
        AnnouncementType.Error => Severity.Error,
        _ => Severity.Normal,
    };
}
