/*
 * Exposes a struct configuration, readable and settable directly or obtained through an awaitable
 * task.
 */
using System.Threading.Tasks;

namespace Pelratia.Client.Settings;
public interface IConfigProvider<T>
    where T : struct
{
    T Config { get; set; }
    public Task<T> AwaitConfig ();
}
