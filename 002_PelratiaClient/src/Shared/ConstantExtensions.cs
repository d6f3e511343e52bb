using System.Text.Json;
using Google.Protobuf.Collections;
using Pelratia.Shared;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Model;
using Pelratia.Shared.Utilities;
using Microsoft.Extensions.Primitives;

namespace Pelratia.Client.Shared;

public static class ConstantExtensions
{
    /// <summary>
    /// Case-sensitive. Any unknown segment, including an empty one, yields an empty title.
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
    /// Returns inner SVG markup sized for a 24x24 viewBox, and the caller supplies the svg element.
    /// The first path is an unfilled box, and unknown types give "".
    /// </summary>
    public static string Icon(this LinkType type)
    {
        return type switch
        {
            LinkType.Homepage => "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 20v-6h4v6h5v-8h3L12 3 2 12h3v8z\"/>",
            LinkType.Location => "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C8.13 2 5 5.13 5 9c0 5.25 7 13 7 13s7-7.75 7-13c0-3.87-3.13-7-7-7zm0 9.5c-1.38 0-2.5-1.12-2.5-2.5s1.12-2.5 2.5-2.5 2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5z\"/>",
            LinkType.Menu => "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C8.43 2 5.23 3.54 3.01 6L12 22l8.99-16C18.78 3.55 15.57 2 12 2zM7 7c0-1.1.9-2 2-2s2 .9 2 2-.9 2-2 2-2-.9-2-2zm5 8c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2z\"/>",
            _ => "",
        };
    }

    /// <summary>
    /// Any unknown LinkType yields an empty label.
    /// </summary>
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
