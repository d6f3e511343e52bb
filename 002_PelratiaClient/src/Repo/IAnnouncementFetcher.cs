/*
 * Fetches announcements, either the current ones or those for a given date.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Repo;

public interface IAnnouncementFetcher
{
    Task<List<Announcement>> GetCurrent();
    Task<List<Announcement>> GetForDate(DateTime date);
}
