/*
 * Edits a game collection in memory and writes it back only when ModuleState.Submit runs. Each row
 * is an EntityModifications that keeps a snapshot of its loaded GameInstance, and the component's
 * handlers add, delete, filter and regroup rows inside the shared ModuleState. Submit first adds
 * the new games through ICollectionManager so their returned references can be set before the
 * update call, then updates changed rows, then removes the queued deletions. Group suggestions
 * come from the groups the rows already use.
 */
namespace Pelratia.Client.Modules.GameCollection;

using Blazored.LocalStorage;
using Dialogs;
using Pelratia.Shared.Model;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Services;
using Pelratia.Shared.Extensions;
using Pelratia.Shared.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using static Pelratia.Client.Modules.GameCollection.GameCollection.ModuleState;

[Authorize]
public partial class GameCollection : ComponentBase
{
    /// <summary>
    /// Read by SearchFunc; an empty or whitespace query matches every row.
    /// </summary>
    private string _searchQuery = "";

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private INotificationService notification { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; }

    [Inject]
    private IDialogService DialogService { get; set; }

    [Parameter, EditorRequired]
    public ModuleState State { get; set; }

    /// <summary>
    /// Default suggestions, kept until some row has a non-blank stored group.
    /// </summary>
    private string[] groups = new[] { "Favourites", "Want", "Unplayed" };
    /// <summary>
    /// An empty set means no group filter, so GroupFilter passes every row.
    /// </summary>
    private IEnumerable<string> selectedGroups { get; set; } = new HashSet<string>();

    Func<List<string>, string> selector = selected => {
        return Description(selected);
    };

    private void OnDelete(object row)
    {
        if (row is not EntityModifications entity)
            return;

        // Stored rows are queued for removal on Submit. A new row, not stored yet, is only dropped.
        if(!entity.IsNew())
            State.Deleted.Add(entity);
        State.Entities.Remove(entity);

        // Re-renders so the removed row disappears from the list.
        StateHasChanged();
    }

    private async Task OnAddClicked()
    {
        // The catalogue ids of the existing games are passed so the dialog can tell which games are
        // already in the collection.
        await CommonDialogs.SearchGameMeta(DialogService, AddToCollection, State.Entities.Select(e => e.Info.ExternalId).ToHashSet());
        // Re-renders so rows added by AddToCollection during the dialog are shown.
        StateHasChanged();
    }

    protected override void OnParametersSet()
    {
        UpdateSuggestedGroups();
    }

    private void UpdateSuggestedGroups()
    {
        if (State == null)
            return;
        // Reads the stored Instance.Group, not the edited Group, so a newly typed group is
        // suggested only after Submit has copied it in and parameters are set again. Distinct is
        // case-sensitive, so "Want" and "want" are both kept.
        var foundGroups = State.Entities
            .Select(e => e.Instance.Group)
            .Where(e => !string.IsNullOrWhiteSpace(e))
            .Distinct()
            .ToArray();

        // With no grouped rows the previous list stays, which is the defaults on first render.
        if(foundGroups.Length > 0)
            groups = foundGroups;
    }

    private void OnImportClicked()
    {
        NavManager.NavigateTo("import");
    }

    private static string Description(List<string> selected)
    {
        if (selected.Count == 0)
            return "All game folders selected";

        return string.Join(", ", selected);
    }

    private bool GroupFilter(EntityModifications e)
    {
        if (!selectedGroups.Any())
            return true;
        // Matches the edited Group ignoring case, so a row regrouped in this session filters under
        // its new name.
        return selectedGroups.Any(g => string.Equals(g, e.Group, StringComparison.OrdinalIgnoreCase));
    }

   
    /// <summary>
    /// Case-insensitive substring match, capped at five. For example, "an" against the defaults
    /// returns only "Want".
    /// </summary>
    private Task<IEnumerable<string>> SearchGroup(string searchQuery, CancellationToken token)
            => Task.FromResult(groups.Where(e => e.Contains(searchQuery, StringComparison.OrdinalIgnoreCase)).Take(5));

    

    private Task AddToCollection(GameMeta meta)
    {
        // The row has no snapshot, so it counts as new and is stored only on Submit.
        State.Entities.Add(new EntityModifications(meta));
        return Task.CompletedTask;
    }

    private bool SearchFunc(EntityModifications element) => SearchFunc(element, _searchQuery);

    private bool SearchFunc(EntityModifications element, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return true;
        // Only the title is searched.
        if (element.Info.Title.Contains(searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }

    public class ModuleState
    {
        public IRef<Collection> Ref { get; private set; }
        public List<EntityModifications> Entities { get; private set; } = new List<EntityModifications>();
        public List<EntityModifications> Deleted { get; private set; } = new List<EntityModifications>();

        

        /// <summary>
        /// Each loaded game is wrapped with a clone of its instance, so IsDirty compares against
        /// the state as loaded.
        /// </summary>
        public ModuleState(IRef<Collection> _ref, IEnumerable<Client.Model.Search.IGameEntity> gameEntities)
        {
            Entities = gameEntities.Select(e => new EntityModifications(e)).ToList();
            Ref = _ref;
        }

        public async Task<bool> Submit(ICollectionManager manager)
        {
            var updatedInstances = new List<GameInstance>();
            var newInstances = new List<EntityModifications>();

            foreach (var game in Entities)
            {
                // The group is copied before the dirty check, so a group-only edit counts as a
                // change.
                game.Instance.Group = game.Group;
                if (game.IsNew())
                {
                    newInstances.Add(game);
                }
                else if (game.IsDirty())
                {
                    updatedInstances.Add(game.Instance);
                }
            }

            if(newInstances.Count > 0)
            {
                var index = 0;
                // Results are paired with rows by position, so this relies on Add returning them
                // in input order. A new row that was not edited is only added and is not updated.
                foreach (var added in await manager.Add(newInstances.Select(e => e.Info).ToArray()))
                {
                    var entity = newInstances[index++];
                    if (entity.IsDirty())
                    {
                        // Gives the update the reference of the record Add just created.
                        entity.Instance.Ref = added.Ref;
                        updatedInstances.Add(entity.Instance);
                    }
                }
            }

            if (updatedInstances.Count > 0)
            {
                await manager.Update(updatedInstances.ToArray());
            }

            if (Deleted.Count > 0)
            {
                // Deletions run last, after all adds and updates.
                await manager.Remove(Deleted.Select(e => e.Instance).ToArray());
            }

            // The result is true whenever no call throws.
            return true;
        }

        public class EntityModifications
        {
            /// <summary>
            /// Null marks a row that has not been stored; Clone keeps it apart from later edits to
            /// Instance.
            /// </summary>
            private GameInstance? _original;

            /// <summary>
            /// Edited separately from Instance.Group and copied into it by Submit.
            /// </summary>
            public string? Group { get; set; } = "";
            public GameMeta Info { get; private set; }
            public GameInstance Instance { get; private set; }

            public EntityModifications(Client.Model.Search.IGameEntity game) : this(game.Meta, game.Game)
            {
            }

            public EntityModifications(GameMeta meta)
            {
                Info = meta;
                // Not hidden, as the server stores a new copy.
                Instance = new GameInstance { Searchable = true };
                _original = null;
            }

            public EntityModifications(GameMeta meta, GameInstance instance)
            {
                Info = meta;
                Instance = instance;
                _original = instance.Clone();
                Group = instance.Group;
            }

            public bool IsNew() => _original == null;

            public bool IsDirty()
            {
                if (_original == null)
                {
                    // A new row has no snapshot, so it counts as dirty when its instance no longer
                    // equals a blank, searchable one.
                    return !Instance.Equals(new GameInstance { Searchable = true });
                }
                return !_original.Equals(Instance);
            }

            public void Reset()
            {
                if(_original != null)
                {
                    // Restores a fresh clone so the snapshot stays unchanged by later edits. New
                    // rows have nothing to restore and are left as they are.
                    Instance = _original.Clone();
                    Group = _original.Group;
                }
            }
        }
    }
}
