/*
 * Turns short route names and LinkType values into display text and Material icon names. Every
 * mapping falls back to an empty string for input it does not list.
 */
using System.Text.Json;
using Google.Protobuf.Collections;
using Pelratia.Shared;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;
using Pelratia.Shared.Utilities;
using Microsoft.Extensions.Primitives;
using MudBlazor;

namespace Pelratia.Client.Shared;

public static class ConstantExtensions
{
    /// <summary>
    /// The match is exact and case-sensitive, so "Search" or an unlisted route returns an empty
    /// string; "account" is the one name shown as different words.
    /// </summary>
    public static string ToPageText(this string page)
    {
        return page switch
        {
            "collection" => "Collection",
            "search" => "Search",
            "profile" => "Profile",
            "login" => "Login",
            "register" => "Register",
            "import" => "Import",
            "friends" => "Friends",
            "account" => "My Account",
            "about" => "About",
            _ => "",
        };
    }
    /// <summary>
    /// Icon and Text cover the same three LinkType values and must be kept in step when one is
    /// added.
    /// </summary>
    public static string Icon(this LinkType type)
    {
        return type switch
        {
            LinkType.Homepage => Icons.Material.Filled.Home,
            LinkType.Location => Icons.Material.Filled.LocationOn,
            LinkType.Menu => Icons.Material.Filled.LocalPizza,
            _ => "",
        };
    }

    public static string Text(this LinkType type)
    {
        return type switch
        {
            LinkType.Homepage => "Website",
            LinkType.Location => "Location",
            LinkType.Menu => "Menu",
            _ => "",
        };
    }

}
