/*
 * Imports a user's collection in two steps: fetch a list of ImportDiff entries, then resolve them
 * into a Collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelratia.Shared.Import;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Services;

public interface IGeekImporter
{
    public Task<List<ImportDiff>> ImportFetchAsync ( string geekUsername );
    public Task<Collection> ResolveImportAsync ( List<ImportDiff> diffs );
}
