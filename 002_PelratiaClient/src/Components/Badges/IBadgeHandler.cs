/*
 * Contract for an object that runs an asynchronous action when a badge is clicked.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.Badges;

public interface IBadgeHandler
{
    Task OnClick();
}
