/*
 * Lets an admin give a badge to the given user or take one away. The type, rarity and badgeValue
 * fields build the Badge that is sent through the badge gRPC client. Both actions set isLoading
 * while the call runs and report success, or an RpcException, through the notification service.
 */
using Grpc.Core;
using Microsoft.AspNetCore.Components;
using Pelratia.Shared.Badge;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.Badges;

public partial class AdminBadgeComponent
{
    [Parameter, EditorRequired] public User User { get; set; } = null!;

    private BadgeType type = BadgeType.User;
    private RarityType rarity = RarityType.Common;
    private string? badgeValue;
    private bool isLoading;

    private Badge NewBadge()
    {
        var badge = new Badge { Type = type, Rarity = rarity };
        // A blank or whitespace value is left unset, so the badge goes out with no value.
        if (!string.IsNullOrWhiteSpace(badgeValue))
            badge.Value = badgeValue;
        return badge;
    }

    private async Task OnGiveClick()
    {
        isLoading = true;
        try
        {
            // The user is sent by Ref, and the badge is rebuilt from the current fields on each
            // click.
            await badgeClient.GiveBadgeAsync(new GiveBadgeRequest { User = User.Ref, Badge = NewBadge() });
            notification.Success($"Gave {User.Name} the badge {type}");
        }
        catch (RpcException ex)
        {
            notification.Error("Failed to give the badge", ex);
        }
        isLoading = false;
    }

    private async Task OnRemoveClick()
    {
        isLoading = true;
        try
        {
            // Removal sends a badge built the same way as for giving, from the same type, rarity
            // and value fields.
            await badgeClient.RemoveBadgeAsync(new RemoveBadgeRequest { User = User.Ref, Badge = NewBadge() });
            notification.Success($"Took the badge {type} from {User.Name}");
        }
        catch (RpcException ex)
        {
            notification.Error("Failed to remove the badge", ex);
        }
        isLoading = false;
    }
}
