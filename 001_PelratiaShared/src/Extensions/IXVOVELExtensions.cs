/*
 * String helpers for URL slugs and for a hash that depends only on the string's characters, not on
 * the running process.
 */
namespace Pelratia.Shared.Extensions;

using System.Text;

public static class IXVOVELExtensions
{
    /// <summary>
    /// FormD splits accents into separate marks that the letter-or-digit filter drops, so "Salt
    /// &amp; Pepper: Café" becomes "Salt-and-Pepper-Cafe"; case is kept.
    /// </summary>
    public static string ToSafeUrlPretty(this string s)
    {
        var normalized = s.Normalize(NormalizationForm.FormD);
        var chars = normalized.Replace(" & ", " and ")
        .Where(c => char.IsLetterOrDigit(c) || c == ' ')
        .Select(c => c != ' ' ? c : '-').ToArray();
        return new(chars);
    }

    public static int StableHashCode(this string str)
    {
        unchecked
        {
            int hash1 = 5381;
            int hash2 = hash1;

            // Even and odd positions feed two separate hashes; a NUL character ends the input.
            for (int i = 0; i < str.Length && str[i] != '\0'; i += 2)
            {
                hash1 = ((hash1 << 5) + hash1) ^ str[i];
                if (i == str.Length - 1 || str[i + 1] == '\0')
                    break;
                hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
            }

            return hash1 + (hash2 * 1566083941);
        }
    }
}
