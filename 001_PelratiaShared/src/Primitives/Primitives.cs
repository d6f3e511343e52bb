/*
 * Builds the shared time messages from .NET values: the timestamp keeps UTC ticks, the date only
 * year, month and day.
 */
namespace Pelratia.Shared.Primitives
{
    public sealed partial class TimestampUtc
    {
        public static TimestampUtc FromDateTimeOffset(DateTimeOffset time) => new() { Ticks = time.UtcTicks };
    }

    public sealed partial class Date
    {
        /// <summary>
        /// The DateTime's Kind is not applied, so the date is the one the value shows, with no
        /// conversion to UTC.
        /// </summary>
        public static Date FromDateTime(DateTime date) => new() { Year = date.Year, Month = date.Month, Day = date.Day };
    }
}
