/*
 * Converts the integer identifiers of typed references to and from text with MIdEncoder, using a
 * distinct seed string for each entity kind. AnyRef is a minimal IRef that carries only an
 * identifier, and every decode method wraps its result in one. The encoder and decoder for the
 * same kind share a seed and alphabet flag, and the generic pair looks up its seed by type in
 * SEEDS.
 */
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Utilities;

namespace Pelratia.Shared.Model;

/// <summary>
/// Create returns the struct as IRef&lt;T&gt;, which boxes it.
/// </summary>
public struct AnyRef<T> : IRef<T>
{
    public int Identifier
    {
        get;
        set;
    }

    public static IRef<T> Create(int id) => new AnyRef<T>
    {
        Identifier = id
    };
}

public static class StableTextRef
{
    private static readonly string POLL_SEED = "POLL";

    private static readonly string GAMEEVENT_SEED = "GAME-EVENT";

    private static readonly string HAULING_SEED = "HAULING-LIST";

    private static readonly string GAMEMETA_SEED = "GAME-META";

    private static readonly string GAMEINSTANCE_SEED = "GAME-INSTANCE";

    private static readonly string ACCOUNT_SEED = "ACCOUNT";

    /// <summary>
    /// Only HaulingList and GameMeta have entries, so the generic URL methods throw
    /// KeyNotFoundException for any other T.
    /// </summary>
    public static readonly Dictionary<Type, string> SEEDS = new()
    {
        {typeof(HaulingList), HAULING_SEED},
        {typeof(GameMeta), GAMEMETA_SEED}
    };

    public static string ToUrlIdentifier<T>(this IRef<T> _ref) => MIdEncoder.Encode(_ref.Identifier, SEEDS[typeof(T)], 5, false);

    /// <summary>
    /// The input is uppercased before decoding, so lowercase slugs decode the same as uppercase
    /// ones, and the result is cast to int.
    /// </summary>
    public static IRef<T> FromUrlIdentifier<T>(string s) => new AnyRef<T>
    {
        Identifier = (int)MIdEncoder.Decode(s.ToUpper(), SEEDS[typeof(T)], wideAlphabet: false)
    };

    /// <summary>
    /// Only checks for a non-blank string of at least five characters and does not attempt a
    /// decode.
    /// </summary>
    public static bool IsValid(string slug)
    {
        if(string.IsNullOrWhiteSpace(slug))
            return false;
        if(slug.Length < 5)
            return false;
        return true;
    }

    public static string StableTextIdentifier(this IRef<User> _ref) => MIdEncoder.Encode(_ref.Identifier, ACCOUNT_SEED, 5, false);

    public static IRef<User> UserFromTextIdentifier(string s) => new AnyRef<User>
    {
        Identifier = (int)MIdEncoder.Decode(s.ToUpper(), ACCOUNT_SEED, wideAlphabet: false)
    };

    public static string StableTextIdentifier(this IRef<GameMeta> _ref) => MIdEncoder.Encode(_ref.Identifier, GAMEMETA_SEED, 5, false);

    public static IRef<GameMeta> GameMetaFromTextIdentifier(string s) => new AnyRef<GameMeta>
    {
        Identifier = (int)MIdEncoder.Decode(s.ToUpper(), GAMEMETA_SEED, wideAlphabet: false)
    };

    public static string StableTextIdentifier(this IRef<Poll> _ref) => MIdEncoder.Encode(_ref.Identifier, POLL_SEED, 5, false);

    public static IRef<Poll> PollFromTextIdentifier(this string s) => new AnyRef<Poll>
    {
        Identifier = (int)MIdEncoder.Decode(s.ToUpper(), POLL_SEED, wideAlphabet: false)
    };

    public static string EncodeGameEvent(this IRef<GameEvent> _ref) => MIdEncoder.Encode(_ref.Identifier, GAMEEVENT_SEED, 5, false);

    public static IRef<GameEvent> DecodeGameEvent(string s) => new AnyRef<GameEvent>
    {
        Identifier = (int)MIdEncoder.Decode(s.ToUpper(), GAMEEVENT_SEED, wideAlphabet: false)
    };

    /// <summary>
    /// Passes 15 and true where the other kinds pass 5 and false, and its decoder skips
    /// uppercasing, so the letter case of the text reaches MIdEncoder unchanged.
    /// </summary>
    public static string StableTextIdentifier(this IRef<GameInstance> _ref) => MIdEncoder.Encode(_ref.Identifier, GAMEINSTANCE_SEED, 15, true);

    public static IRef<GameInstance> GameInstanceFromTextIdentifier(string s) => new AnyRef<GameInstance>
    {
        Identifier = (int)MIdEncoder.Decode(s, GAMEINSTANCE_SEED, wideAlphabet: true)
    };
}
