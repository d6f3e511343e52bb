using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Primitives;

namespace Pelratia.Shared.Model;

public static class ModelExtensions
{
    extension(ImageSet? set)
    {
        public Image? DefaultOrFallback => set.OfTypeOrFallback(ImageType.Default);
        public Image? FullOrFallback => set.OfTypeOrFallback(ImageType.Full);
        public Image? HeaderOrFallback => set.OfTypeOrFallback(ImageType.Header);
        public Image? SquareOrFallback => set.OfTypeOrFallback(ImageType.Square);
    }

    /// <summary>
    /// The image of the wanted type, else the preferred one, else any; null without images.
    /// </summary>
    private static Image? OfTypeOrFallback(this ImageSet? set, ImageType type) =>
        set?.Images.FirstOrDefault(e => e.Type == type) ?? set?.Preferred ?? set?.Images.FirstOrDefault();

    /// <summary>
    /// "2-4", or "3" when both ends are the same.
    /// </summary>
    public static string AsText(this Range range) => range.Minimum == range.Maximum ? $"{range.Minimum}" : $"{range.Minimum}-{range.Maximum}";

    public static bool InRange(this Range range, int value) => range.Minimum <= value && value <= range.Maximum;

    public static bool IsValidRange(this Range range) => range.Minimum > 0 && range.Minimum <= range.Maximum;

    public static IEnumerable<IRef<User>> GetUserRefsWithStatus(this GameEvent gameEvent, ParticipationStatus status) =>
        gameEvent.Participants.Where(e => e.Status == status).Select(e => AnyRef<User>.Create(e.UserRef));

    /// <summary>
    /// Whether the user is on the guest list, whatever the answer.
    /// </summary>
    public static bool IsInvited(this GameEvent gameEvent, IRef<User>? user) =>
        user != null && gameEvent.Participants.Any(e => e.UserRef == user.Identifier);

    /// <summary>
    /// The collections of the guests who attend.
    /// </summary>
    public static IEnumerable<IRef<Collection>> ParticipantingCollectionRefs(this GameEvent gameEvent) =>
        gameEvent.Participants.Where(e => e.Status == ParticipationStatus.Attending).Select(e => AnyRef<Collection>.Create(e.CollectionRef));

    public static bool TryGetUser(this OwnerRef owner, out IRef<User> user)
    {
        user = AnyRef<User>.Create(owner.UserRef);
        return owner.OwnerCase == OwnerRef.OwnerOneofCase.UserRef;
    }

    public static bool TryGetPlace(this OwnerRef owner, out IRef<Place> place)
    {
        place = AnyRef<Place>.Create(owner.PlaceRef);
        return owner.OwnerCase == OwnerRef.OwnerOneofCase.PlaceRef;
    }

    /// <summary>
    /// Open holds weekly opening spans as seconds after Monday 00:00 in the schedule's time zone
    /// (Tz, UTC when empty). ClosedOverwrite and OpenOverwrite hold spans of Unix seconds that
    /// close or open the place whatever the week says; a closing wins. Every span includes its
    /// start and excludes its end.
    /// </summary>
    public static bool IsOpen(this TimeSchedule schedule, DateTimeOffset? at = null)
    {
        var time = at ?? DateTimeOffset.UtcNow;
        var unix = time.ToUnixTimeSeconds();
        if (schedule.ClosedOverwrite.Any(e => e.Minimum <= unix && unix < e.Maximum)) return false;
        if (schedule.OpenOverwrite.Any(e => e.Minimum <= unix && unix < e.Maximum)) return true;

        var zone = string.IsNullOrEmpty(schedule.Tz) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(schedule.Tz);
        var local = TimeZoneInfo.ConvertTime(time, zone);
        var weekSecond = ((int)local.DayOfWeek + 6) % 7 * 86400 + (int)local.TimeOfDay.TotalSeconds;
        return schedule.Open.Any(e => e.Minimum <= weekSecond && weekSecond < e.Maximum);
    }

    /// <summary>
    /// Open now, and closed in the given number of seconds.
    /// </summary>
    public static bool IsClosingSoon(this TimeSchedule schedule, int seconds, DateTimeOffset? at = null)
    {
        var time = at ?? DateTimeOffset.UtcNow;
        return schedule.IsOpen(time) && !schedule.IsOpen(time.AddSeconds(seconds));
    }

    public static string Slug(this User user) => user.StableTextIdentifier();

    /// <summary>
    /// The local time of the timestamp; DateTime.MinValue when there is none.
    /// </summary>
    public static DateTime ToDateTimeLocal(this TimestampUtc? timestamp) =>
        timestamp is null ? DateTime.MinValue : new DateTime(timestamp.Ticks, DateTimeKind.Utc).ToLocalTime();
}
