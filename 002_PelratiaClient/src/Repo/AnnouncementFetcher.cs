using Pelratia.Shared.Announcement;
using AnnouncementModel = Pelratia.Shared.Model.Announcement;
using Date = Pelratia.Shared.Primitives.Date;

namespace Pelratia.Client.Repo;

/// <summary>
/// Cached source for announcements per date, shared between all instances.
/// </summary>
public class AnnouncementFetcher : IAnnouncementFetcher
{
    /// <summary>
    /// Announcement cache accessible at all times.
    /// </summary>
    private static Dictionary<DateTime, List<AnnouncementModel>>? cache;

    private readonly AnnouncementService.AnnouncementServiceClient client;

    public AnnouncementFetcher(AnnouncementService.AnnouncementServiceClient client)
    {
        this.client = client ?? throw new ArgumentNullException(nameof(client));

        // Create the shared cache on first use.
        if (cache == null)
        {
            // The dictionary is static, so entries persist across all instances for the lifetime
            // of the app.
            cache = new Dictionary<DateTime, List<AnnouncementModel>>();
        }
    }

    /// <summary>
    /// Get announcements for the current time.
    /// </summary>
    /// <returns>Announcements for now.</returns>
    public Task<List<AnnouncementModel>> GetCurrent()
        => this.GetForDate(DateTime.Now);

    /// <summary>
    /// Get announcements for a selected date. Skips calling the server if the date is cached.
    /// </summary>
    /// <param name="date">Selected date.</param>
    /// <returns>Announcements for the date.</returns>
    public async Task<List<AnnouncementModel>> GetForDate(DateTime date)
    {
        // Keys are the UTC day the request names, so two calls on the same day at different times
        // share one entry.
        date = date.ToUniversalTime().Date;
        if (!cache!.ContainsKey(date))
        {
            AnnouncementRequest request = new AnnouncementRequest
            {
                Date = Date.FromDateTime(date.ToUniversalTime()),
            };
            AnnouncementReply reply = await this.client.GetForDateAsync(request);

            // A date is stored only after a successful reply; a failed call caches nothing and
            // will be retried.
            cache[date] = reply.Announcements.ToList();
        }

        return cache[date];
    }
}
