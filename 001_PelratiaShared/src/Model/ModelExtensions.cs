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

        /// <summary>
        /// The image of the wanted type, else the preferred one, else any; null without images.
        /// </summary>
        private Image? OfTypeOrFallback(ImageType type) =>
            set?.Images.FirstOrDefault(e => e.Type == type) ?? set?.Preferred ?? set?.Images.FirstOrDefault();
    }

    extension(Range range)
    {
        /// <summary>
        /// "2-4", or "3" when both ends are the same.
        /// </summary>
        public string AsText() => range.Minimum == range.Maximum ? $"{range.Minimum}" : $"{range.Minimum}-{range.Maximum}";

        public bool InRange(int value) => range.Minimum <= value && value <= range.Maximum;

        public bool IsValidRange() => range.Minimum > 0 && range.Minimum <= range.Maximum;
    }

    extension(GameEvent gameEvent)
    {
        public IEnumerable<IRef<User>> GetUserRefsWithStatus(ParticipationStatus status) =>
            gameEvent.Participants.Where(e => e.Status == status).Select(e => AnyRef<User>.Create(e.UserRef));

        /// <summary>
        /// Whether the user is on the guest list, whatever the answer.
        /// </summary>
        public bool IsInvited(IRef<User>? user) =>
            user != null && gameEvent.Participants.Any(e => e.UserRef == user.Identifier);

        /// <summary>
        /// The collections of the guests who attend.
        /// </summary>
        public IEnumerable<IRef<Collection>> ParticipantingCollectionRefs() =>
            gameEvent.Participants.Where(e => e.Status == ParticipationStatus.Attending).Select(e => AnyRef<Collection>.Create(e.CollectionRef));
    }

    extension(OwnerRef owner)
    {
        public bool TryGetUser(out IRef<User> user)
        {
            user = AnyRef<User>.Create(owner.UserRef);
            return owner.OwnerCase == OwnerRef.OwnerOneofCase.UserRef;
        }

        public bool TryGetPlace(out IRef<Place> place)
        {
            place = AnyRef<Place>.Create(owner.PlaceRef);
            return owner.OwnerCase == OwnerRef.OwnerOneofCase.PlaceRef;
        }
    }

    /// <summary>
    /// Open holds weekly opening spans as seconds after Monday 00:00 in the schedule's time zone
    /// (Tz, UTC when empty). ClosedOverwrite and OpenOverwrite hold spans of Unix seconds that
    /// close or open the place whatever the week says; a closing wins. Every span includes its
    /// start and excludes its end.
    /// </summary>
    extension(TimeSchedule schedule)
    {
        public bool IsOpen(DateTimeOffset? at = null)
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
        public bool IsClosingSoon(int seconds, DateTimeOffset? at = null)
        {
            var time = at ?? DateTimeOffset.UtcNow;
            return schedule.IsOpen(time) && !schedule.IsOpen(time.AddSeconds(seconds));
        }
    }

    public static string Slug(this User user) => user.StableTextIdentifier();

    /// <summary>
    /// The local time of the timestamp; DateTime.MinValue when there is none.
    /// </summary>
    public static DateTime ToDateTimeLocal(this TimestampUtc? timestamp) =>
        timestamp is null ? DateTime.MinValue : new DateTime(timestamp.Ticks, DateTimeKind.Utc).ToLocalTime();
}
