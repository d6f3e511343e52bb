/*
 * Pairs the search model that produced a result with its result items; the constructor requires
 * both to be non-null.
 */
namespace Pelratia.Client.Model.Search
{
    public class SearchResult
    {
        public readonly SearchModel Request;
        public readonly IEnumerable<ISearchResultItem> Items;

        public SearchResult(SearchModel sm, IEnumerable<ISearchResultItem> items)
        {
            Request = sm ?? throw new ArgumentNullException(nameof(sm));
            Items = items ?? throw new ArgumentNullException(nameof(items));
        }
    }
}
