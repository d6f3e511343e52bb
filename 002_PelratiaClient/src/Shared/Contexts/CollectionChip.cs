using Pelratia.Client.AppState;
using Pelratia.Client.Services;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Shared.Contexts;

/// <summary>
/// A user shown as a chip: Ref is the user's, Default marks the chip drawn highlighted. Chips with
/// the same values are equal.
/// </summary>
public record CollectionChip(int Ref, string Name, string Image, bool Default)
{
    /// <summary>
    /// No chip without a user.
    /// </summary>
    public static CollectionChip? FromUser(User? user, bool isDefault) =>
        user is null ? null : new CollectionChip(user.Ref, user.Name, user.Image, isDefault);

    /// <summary>
    /// The signed-in user's chip, highlighted.
    /// </summary>
    public static CollectionChip? GetMe() => FromUser(GlobalState.CurrentUser, true);

    public static IEnumerable<CollectionChip> GetFriends(AccountManager accountManager) =>
        accountManager.Friends.Select(e => FromUser(e, false)!);
}
