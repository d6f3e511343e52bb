/*
 * Builds route paths for navigation, and only the home route is defined.
 */
namespace Pelratia.Client.Shared.Constants;

public static class Routes
{
    public static string ToHome() => "home";
}
