/*
 * An integer identifier; T is used by no member and only tags the referenced type.
 */
namespace Pelratia.Shared.Interfaces;

public interface IRef<T>
{
    int Identifier { get; }
}
