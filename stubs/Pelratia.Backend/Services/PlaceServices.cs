// Stand-in for the app's backend server, which this project does not hold: places (venues and sites
// with their own game collection).
using Grpc.Core;
using Pelratia.Shared;
using Pelratia.Shared.Model;

namespace Pelratia.Backend;

public sealed class PlaceApi(Store store) : PlaceService.PlaceServiceBase
{
    public override Task<PlaceGetReply> Get(PlaceGetRequest request, ServerCallContext context) => store.Run(() =>
        new PlaceGetReply { Place = Find(request.IdentifierCase == PlaceGetRequest.IdentifierOneofCase.Slug ? null : request.Ref, request.Slug).Clone() });

    /// <summary>By the place's own account (the user whose collection is the place's) or an admin.</summary>
    public override Task<PlaceUpdateReply> Update(PlaceUpdateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var place = Find(request.IdentifierCase == PlaceUpdateRequest.IdentifierOneofCase.Slug ? null : request.Ref, request.Slug);
        if (!store.ManagesPlace(me, place)) throw Fail.Denied("This place is not yours");
        Apply(place, request.Details);
        return new PlaceUpdateReply { Place = place.Clone() };
    });

    /// <summary>
    /// Admins only. The new place's collection is that of its own account when the settings name one that
    /// exists (the collection then belongs to the place), else a collection of its own; a blank image stands in.
    /// </summary>
    public override Task<PlaceCreateReply> Create(PlaceCreateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        if (!store.IsAdmin(me)) throw Fail.Denied("Only an admin may create places");
        var place = new Place { Image = new ImageSet { Preferred = new Image { Source = "images/placeholder.svg", Type = ImageType.Square } } };
        Apply(place, request.Details);
        place.Ref = store.NextId(store.Places);
        place.CollectionRef = store.PlaceAccount(place.Slug)?.CollectionRef ?? store.NewCollection(new OwnerRef()).Id;
        store.Collections[place.CollectionRef].Owner = new OwnerRef { PlaceRef = place.Ref };
        store.Places[place.Ref] = place;
        return new PlaceCreateReply { Place = place.Clone() };
    });

    private Place Find(int? id, string slug) =>
        (id is { } r ? store.Places.GetValueOrDefault(r) : store.Places.Values.FirstOrDefault(p => string.Equals(p.Slug, slug, StringComparison.OrdinalIgnoreCase)))
        ?? throw Fail.NotFound($"No place {(id?.ToString() ?? slug)}");

    /// <summary>
    /// Checks the details (a title, and a slug no other place uses) before changing anything. The hours are
    /// the settings' for the slug: the details hold none.
    /// </summary>
    private void Apply(Place place, PlaceSettings? details)
    {
        if (details is null || string.IsNullOrWhiteSpace(details.Title)) throw Fail.Invalid("A place needs a title");
        var slug = details.Slug.Trim();
        if (slug == "" || slug.Any(c => !char.IsLetterOrDigit(c) && c != '-' && c != '_')) throw Fail.Invalid("A slug is made of letters, digits, '-' and '_'");
        if (store.Places.Values.Any(p => p != place && string.Equals(p.Slug, slug, StringComparison.OrdinalIgnoreCase)))
            throw Fail.Exists($"The slug {slug} is taken");
        place.Slug = slug;
        place.OperatingHours = store.PlaceHours(slug);
        place.Title = details.Title.Trim();
        place.Type = details.Type;
        place.PayModel = details.PayModel;
        place.Links.Clear();
        place.Links.Add(details.Links.Select(l => l.Clone()));
    }
}
