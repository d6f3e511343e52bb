/*
 * Owner contract with Ref alongside the Identifier from IRef; OwnerType numbers implicitly, User 0
 * and Place 1.
 */
namespace Pelratia.Shared.Model;

using Pelratia.Shared.Interfaces;

public interface IOwner : IRef<Collection>
{
    int Ref { get; }
    string Slug { get; }
    string Name { get; }
    string ImageSource { get; }
    OwnerType Type { get; }
}

public enum OwnerType
{
    User,
    Place
}
