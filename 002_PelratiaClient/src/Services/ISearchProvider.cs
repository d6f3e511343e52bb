/*
 * Runs a search described by a SearchModel and returns its result asynchronously.
 */
using System.Threading.Tasks;
using Pelratia.Client.Model.Search;

namespace Pelratia.Client.Services;

public interface ISearchProvider
{
    public Task<SearchResult> Search ( SearchModel sm );
}
