/*
 * Gives the generated message classes the reference shapes the rest of the code reads, through
 * explicit interface members that add nothing to each class's public surface. Code holding an
 * IRef<T> reads Identifier, and a class that implements several IRef<T> answers with a different
 * field for each T. For example, a HaulingItem gives Ref as itself, ListRef as its list and
 * UserRef as its user.
 */
using Pelratia.Shared.Interfaces;

namespace Pelratia.Shared.Model;

// The generated messages join the IRef<T> and IOwner shapes here: each reference is
// the message's own id, or the id it points to.

public sealed partial class User : IOwner, IRef<User>, IRef<UserProfile>
{
    int IRef<User>.Identifier => Ref;
    int IRef<UserProfile>.Identifier => Ref;
    /// <summary>
    /// User and Place implement IRef&lt;Collection&gt; through IOwner, since it is not in their own
    /// list; an owner's collection is CollectionRef, not Ref.
    /// </summary>
    int IRef<Collection>.Identifier => CollectionRef;
    string IOwner.Slug => this.StableTextIdentifier();
    string IOwner.ImageSource => Image;
    OwnerType IOwner.Type => OwnerType.User;
}

public sealed partial class Place : IOwner, IRef<Place>
{
    int IRef<Place>.Identifier => Ref;
    int IRef<Collection>.Identifier => CollectionRef;
    string IOwner.Name => Title;
    /// <summary>
    /// A place with no square or fallback image gives an empty source rather than null.
    /// </summary>
    string IOwner.ImageSource => Image.SquareOrFallback?.Source ?? "";
    OwnerType IOwner.Type => OwnerType.Place;
}

public sealed partial class Collection : IRef<Collection>
{
    int IRef<Collection>.Identifier => Ref;
}

public sealed partial class UserProfile : IRef<UserProfile>
{
    int IRef<UserProfile>.Identifier => Ref;
}

public sealed partial class GameInstance : IRef<GameInstance>
{
    int IRef<GameInstance>.Identifier => Ref;

    /// <summary>
    /// A hidden copy is one left out of searches.
    /// </summary>
    public bool Hidden
    {
        // Hidden has no field of its own: it is always the negation of Searchable.
        get => !Searchable;
        set => Searchable = !value;
    }
}

public sealed partial class GameInstanceRef : IRef<GameInstance>, IRef<GameMeta>
{
    int IRef<GameInstance>.Identifier => InstanceRef;
    int IRef<GameMeta>.Identifier => MetaRef;
}

public sealed partial class GameEvent : IRef<GameEvent>
{
    int IRef<GameEvent>.Identifier => Ref;
}

public sealed partial class HaulingList : IRef<HaulingList>, IRef<GameEvent>
{
    int IRef<HaulingList>.Identifier => Ref;
    int IRef<GameEvent>.Identifier => GameEventRef;
}

public sealed partial class HaulingItem : IRef<HaulingItem>, IRef<HaulingList>, IRef<User>
{
    int IRef<HaulingItem>.Identifier => Ref;
    int IRef<HaulingList>.Identifier => ListRef;
    int IRef<User>.Identifier => UserRef;
}

public sealed partial class Poll : IRef<Poll>
{
    int IRef<Poll>.Identifier => Ref;
}
