using Pelratia.Shared.Extensions;

namespace Pelratia.Shared.Utilities;

/// <summary>
/// Turns numeric ids into short, stable text ids and back. The seed shuffles the alphabet and the
/// digit offsets, so the same number gives unrelated text under different seeds; Decode must be
/// given the seed and alphabet that Encode was given. The narrow alphabet is upper-case letters
/// only (so a text id never parses as a number and survives upper-casing), the wide one adds
/// lower case and digits. Text shorter than minLength is padded with leading zero digits.
/// </summary>
public static class MIdEncoder
{
    private const string NarrowAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private const string WideAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

    public static string Encode(long value, string seed, int minLength, bool wideAlphabet = false)
    {
        var alphabet = Alphabet(seed, wideAlphabet);
        var n = (ulong)alphabet.Length;
        var digits = new List<int>();
        for (var rest = unchecked((ulong)value); rest > 0 || digits.Count < minLength; rest /= n)
            digits.Add((int)(rest % n));

        var text = new char[digits.Count];
        var carry = 0;
        for (var i = 0; i < digits.Count; i++)
        {
            text[digits.Count - 1 - i] = alphabet[(digits[i] + Offset(seed, i, carry)) % alphabet.Length];
            carry += digits[i];
        }
        return new string(text);
    }

    public static long Decode(string text, string seed, bool wideAlphabet = false)
    {
        var alphabet = Alphabet(seed, wideAlphabet);
        ulong value = 0, scale = 1;
        var carry = 0;
        for (var i = 0; i < text.Length; i++)
        {
            var index = alphabet.IndexOf(text[text.Length - 1 - i]);
            if (index < 0) throw new FormatException($"'{text}' is not an encoded id.");
            var digit = ((index - Offset(seed, i, carry)) % alphabet.Length + alphabet.Length) % alphabet.Length;
            value = unchecked(value + (ulong)digit * scale);
            scale = unchecked(scale * (ulong)alphabet.Length);
            carry += digit;
        }
        return unchecked((long)value);
    }

    private static int Offset(string seed, int position, int carry) =>
        (int)((uint)(seed.StableHashCode() + position * 7919 + carry * 31) % 997);

    private static string Alphabet(string seed, bool wide)
    {
        var chars = (wide ? WideAlphabet : NarrowAlphabet).ToCharArray();
        var random = new Random(seed.StableHashCode());
        random.Shuffle(chars);
        return new string(chars);
    }
}
