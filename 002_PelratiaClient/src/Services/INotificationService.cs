/*
 * Declares user messages at four levels, with overloads carrying a gRPC RpcException, plus
 * clearing and style control.
 */
using System.Threading.Tasks;
using Grpc.Core;

namespace Pelratia.Client.Services;

public interface INotificationService
{
    void Clear ();
    void Error ( string msg );
    void Error ( string msg, RpcException ex );
    void Info ( string msg );
    void ShowException ( RpcException ex );
    void Success ( string msg );
    void Warning ( string msg );
    void Warning ( string msg, RpcException ex );

    /// <summary>
    /// Only the reset is asynchronous; forcing a style returns immediately.
    /// </summary>
    void ForceStyle ( bool mobile );
    Task ResetStyle ();
}
