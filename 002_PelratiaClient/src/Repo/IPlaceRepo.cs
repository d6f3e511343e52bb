/*
 * Looks up a Place by typed reference or by slug string, and either result may be null.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Repo;

public interface IPlaceRepo
{
    Task<Place?> Get(IRef<Place> place);
    Task<Place?> Get(string slug);
}
