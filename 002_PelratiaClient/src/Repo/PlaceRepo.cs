/*
 * Serves places by reference or by slug, asking the place service only on a cache miss. Fetched
 * places go into a ReferenceCache keyed by identifier, and slugCache maps each seen slug to the
 * place's Ref, so a slug lookup after an earlier fetch becomes a lookup by reference.
 */
using Pelratia.Client.Repo;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Shared;
using static Pelratia.Shared.PlaceService;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using System.Net.Http.Json;

namespace Pelratia.Client.Repo
{
    public class PlaceRepo : IPlaceRepo
    {
        private readonly PlaceServiceClient client;
        private readonly ReferenceCache<Place> cache = new();
        private readonly Dictionary<string, int> slugCache = new();

        public PlaceRepo(PlaceServiceClient client)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public async Task<Place?> Get(IRef<Place> place)
        {
            var cached = cache.Get(place);
            if (cached is not null)
                return cached;

            var request = new PlaceGetRequest { Ref = place.Identifier };
            var place_ = (await client.GetAsync(request)).Place;
            if (place_ is null)
                return null;
            cache.Add(place_);
            // Recorded so that a later lookup of this place by slug skips the slug request.
            slugCache[place_.Slug] = place_.Ref;
            return place_;
        }

        public async Task<Place> Get(string slug)
        {
            // A known slug goes through the reference overload, which requests the place again by
            // id if it has been removed from the shared cache.
            if (slugCache.TryGetValue(slug, out int id))
            {
                return (await Get(new AnyRef<Place>
                {
                    Identifier = id
                }))!;
            }

            var request = new PlaceGetRequest { Slug = slug };
            var place_ = (await client.GetAsync(request)).Place;
            if (place_ is null)
                return null;
            cache.Add(place_);
            slugCache[place_.Slug] = place_.Ref;
            return place_;
        }
    }
}
