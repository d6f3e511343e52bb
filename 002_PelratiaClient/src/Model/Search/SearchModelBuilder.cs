/*
 * Mutable, chainable builder for search criteria: a text query, a player count, a playtime range,
 * and sets of complexities, category tags, mechanic tags and collection references. The Set, Add
 * and Remove methods change state and return the builder. Build turns the current state into a
 * SearchModel, Reset builds a model and then clears everything, and Load replaces the state from
 * an existing model. Suggested users come from the account manager's friends, and suggested tags
 * are ranked from the game cache.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Range = Pelratia.Shared.Model.Range;

namespace Pelratia.Client.Model.Search
{
    public class SearchModelBuilder
    {
        private readonly AccountManager accountManager;
        /// <summary>
        /// A separate instance for each builder; SuggestedCategories and SuggestedMechanics
        /// enumerate it on every call.
        /// </summary>
        private readonly ReferenceCache<GameMeta> gameCache = new ReferenceCache<GameMeta>();

        public string Query { get; set; } = "";
        public int? Players { get; set; } = null;
        public bool IsRecommendedPlayers { get; set; } = false;
        public Range? Playtime { get; set; } = null;
        /// <summary>
        /// Hash sets keep one copy of a value that is added twice. Each setter copies the incoming
        /// sequence with ToHashSet, so later changes to the caller's collection do not reach the
        /// builder, but each getter returns the live set.
        /// </summary>
        private HashSet<Complexity> complexities = new HashSet<Complexity>();
        public IEnumerable<Complexity> Complexity { get=>complexities; set => complexities = value.ToHashSet(); }
        private HashSet<Tag> categories = new HashSet<Tag>();
        public IEnumerable<Tag> SelectedCategories { get => categories; set => categories = value.ToHashSet(); }
        private HashSet<Tag> mechanics = new HashSet<Tag>();
        public IEnumerable<Tag> SelectedMechanics { get => mechanics; set => mechanics = value.ToHashSet(); }
        private HashSet<IRef<Collection>> collections = new HashSet<IRef<Collection>>();
        public IEnumerable<IRef<Collection>> SelectedCollections { get => collections; set => collections = value.ToHashSet(); }

        public SearchModelBuilder(AccountManager accountManager)
        {
            this.accountManager = accountManager ?? throw new ArgumentNullException(nameof(accountManager));
        }

        public IEnumerable<User> SuggestedUsers()
        {
            return accountManager.Friends;
        }
        /// <summary>
        /// Flattens every cached game's categories, groups them by Ref and orders the groups by
        /// size, largest first, returning one Tag per group. For example, games tagged [A, B] and
        /// [A] yield A and then B.
        /// </summary>
        public IEnumerable<Tag> SuggestedCategories()
        {
            return gameCache
                .SelectMany(e => e.Categories)
                .GroupBy(e => e.Ref)
                .OrderByDescending(e => e.Count())
                .Select(e => e.First());
        }
        public IEnumerable<Tag> SuggestedMechanics()
        {
            return gameCache
                .SelectMany(e => e.Mechanics)
                .GroupBy(e => e.Ref)
                .OrderByDescending(e => e.Count())
                .Select(e => e.First());
        }

        /// <summary>
        /// The builder's current set objects are passed directly to the SearchModel constructor.
        /// </summary>
        public SearchModel Build()
        {
            return new SearchModel(Query, Players, IsRecommendedPlayers, Playtime, complexities, categories, mechanics, collections);
        }
        public SearchModel Reset()
        {
            // The model is built before anything is cleared. The sets are then cleared in place
            // rather than replaced, so the set objects that were passed to Build are emptied.
            var result = Build();
            Query = string.Empty;
            Players = null;
            IsRecommendedPlayers = false;
            Playtime = null;
            complexities.Clear();
            categories.Clear();
            mechanics.Clear();
            collections.Clear();
            return result;
        }
        /// <summary>
        /// Reset runs first and its returned model is discarded. Every field is then overwritten
        /// from sm, and the property setters store fresh copies of sm's sequences.
        /// </summary>
        public void Load(SearchModel sm)
        {
            Reset();
            Query = sm.Query;
            Players = sm.Players;
            IsRecommendedPlayers = sm.IsRecommendedPlayers;
            Playtime = sm.Playtime;
            Complexity = sm.Complexity;
            SelectedCategories = sm.Categories;
            SelectedMechanics = sm.Mechanics;
            SelectedCollections = sm.Collections;
        }
        public bool Contains(IRef<Collection> value)
        {
            return collections.Contains(value);
        }
        /// <summary>
        /// A Tag counts as contained if it appears in either the categories or the mechanics.
        /// </summary>
        public bool Contains(Tag value)
        {
            return categories.Contains(value) || mechanics.Contains(value);
        }
        public bool Contains(Complexity value)
        {
            return complexities.Contains(value);
        }
        /// <summary>
        /// IsRecommendedPlayers on its own does not count as a criterion, and a whitespace-only
        /// query counts as empty. For example, a Query of "  " with nothing else set returns false.
        /// </summary>
        public bool HasValue()
        {
            return
                !(string.IsNullOrWhiteSpace(Query) && Players == null && Playtime == null && 
                !Complexity.Any() && !categories.Any() && !mechanics.Any() && !collections.Any());
        }

        public SearchModelBuilder SetQuery(string query)
        {
            Query = query;
            return this;
        }
        public SearchModelBuilder SetPlayers(int? value)
        {
            Players = value;
            return this;
        }
        public SearchModelBuilder SetIsRecommendedPlayers(bool value)
        {
            IsRecommendedPlayers = value;
            return this;
        }
        /// <summary>
        /// This setter only assigns a range; to clear the playtime, set Playtime to null or call
        /// Reset.
        /// </summary>
        public SearchModelBuilder SetPlayTime(Range range)
        {
            Playtime = range;
            return this;
        }
        /// <summary>
        /// Adds the current user to the collection references. It throws
        /// UnauthorizedAccessException when GlobalState.CurrentUser is null; RemoveMe has the same
        /// rule.
        /// </summary>
        public SearchModelBuilder AddMe()
        {
            if (GlobalState.CurrentUser != null)
                collections.Add(GlobalState.CurrentUser);
            else
                throw new UnauthorizedAccessException();
            return this;
        }
        public SearchModelBuilder RemoveMe()
        {
            if (GlobalState.CurrentUser != null)
                collections.Remove(GlobalState.CurrentUser);
            else
                throw new UnauthorizedAccessException();
            return this;
        }
        /// <summary>
        /// Replaces the whole collection set with a new one built from the arguments, and duplicate
        /// values collapse into one.
        /// </summary>
        public SearchModelBuilder SetCollections(params IRef<Collection>[] values)
        {
            collections = values.ToHashSet();
            return this;
        }
        public SearchModelBuilder AddCollections(params IRef<Collection>[] values)
        {
            foreach (var value in values)
                collections.Add(value);
            return this;
        }
        public SearchModelBuilder RemoveCollections(params IRef<Collection>[] values)
        {
            foreach (var value in values)
                collections.Remove(value);
            return this;
        }

        public SearchModelBuilder AddCategories(params Tag[] tags)
        {
            foreach (var tag in tags)
            {
                categories.Add(tag);
            }
            return this;
        }
        public SearchModelBuilder RemoveCategories(params Tag[] tags)
        {
            foreach (var tag in tags)
            {
                categories.Remove(tag);
            }
            return this;
        }
        public SearchModelBuilder AddComplexity(Complexity value)
        {
            complexities.Add(value);
            return this;
        }
        public SearchModelBuilder RemoveComplexity(Complexity value)
        {
            complexities.Remove(value);
            return this;
        }

        /// <summary>
        /// Adds every tag passed in to the mechanics set; tags already present are ignored.
        /// </summary>
        public SearchModelBuilder AddMechanic(params Tag[] tags)
        {
            foreach (var tag in tags)
            {
                mechanics.Add(tag);
            }
            return this;
        }
        public SearchModelBuilder RemoveMechanic(params Tag[] tags)
        {
            foreach (var tag in tags)
            {
                mechanics.Remove(tag);
            }
            return this;
        }
    }
}
