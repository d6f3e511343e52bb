/*
 * Code-behind for a game detail view shown only to authorized users: it gathers game instances
 * passed in, flips the expanded state of the mechanics and category lists, and sends the user to
 * an owner's collection page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Web;

using Pelratia.Client.Fragments;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;

using static Pelratia.Shared.Extensions.GameExtensions;

namespace Pelratia.Client.Components.GameDetail;

[Authorize]
public partial class GameDetail
{
    readonly int DEFAULT_MECHANICS_COUNT = 3;
    readonly int DEFAULT_CATEGORIES_COUNT = 5;

    /// <summary>
    /// Both flags start false and are changed only by the toggle methods below.
    /// </summary>
    bool isMechanicsExpanded;
    bool isCategoriesExpanded;

    [Inject] NavigationManager navManager { get; set; }
    [Inject] ThemeSwitcher themeSwitcher { get; set; }
    [Inject] INotificationService notification { get; set; }
    
    [Parameter] public String Comment { get; set; }
    
    [Parameter, EditorRequired] 
    public GameMeta Game { get; set; }
    [Parameter] 
    public IEnumerable<IGameEntity> GameInstances 
    {
        set
        {
            // Each set only adds to the existing set and never clears it, so instances from
            // earlier renders stay and duplicates collapse by equality.
            if (value is not null)
            {
                foreach (var gameInstance in value ?? Enumerable.Empty<IGameEntity>())
                {
                    instances.Add(gameInstance);
                }
            }
        }
    }
    protected HashSet<IGameEntity> instances = new HashSet<IGameEntity>();
    
    bool isLoadingInstances;

    protected void OnViewCollectionClick(IOwner owner)
    {
        // Any owner type other than User or Place throws before navigation.
        var url = owner.Type switch {
            OwnerType.User => $"profile/{owner.Slug}",
            OwnerType.Place => $"place/{owner.Slug}",
            _ => throw new NotImplementedException()
        };
        
        // A relative URL such as "profile/ana" resolves against the app's base URI.
        navManager.NavigateTo(url);
    }

    void ToggleCategories()
    {
        isCategoriesExpanded = !isCategoriesExpanded;
    }

    void ToggleMechanics()
    {
        isMechanicsExpanded = !isMechanicsExpanded;
    }
}
