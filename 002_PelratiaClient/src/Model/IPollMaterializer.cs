/*
 * Converts a shared-model Poll into the client-side IPoll form, asynchronously.
 */
using Pelratia.Client.Model.Voting;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Model;

public interface IPollMaterializer
{
    Task<IPoll> Materialize(Poll poll);
}
