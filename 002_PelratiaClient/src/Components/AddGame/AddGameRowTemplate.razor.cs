/*
 * Code-behind for a row that adds one GameMeta to a collection. Each time parameters are set, it
 * marks the game as owned when ExistingGames holds an entry with the same ExternalId. A click
 * sends Game to the collection manager, shows a success or error notification, and updates the
 * loading and added flags around the call.
 */
using Grpc.Core;
using Pelratia.Client.Fragments;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Brand;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Pelratia.Client.Components.AddGame;

[Authorize]
public partial class AddGameRowTemplate
{
    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = default!;
    [Inject]
    private INotificationService notification { get; set; } = default!;
    [Inject]
    private ICollectionManager collectionManager { get; set; } = default!;
    [Inject]
    private INotificationService notificationService { get; set; } = default!;
    
    
    [Parameter]
    [EditorRequired]
    public GameMeta Game { get; set; } = new();
    [Parameter]
    public ICollection<GameMeta> ExistingGames { get; set; } = new List<GameMeta>();

    private bool isLoading = false;
    private bool isAdded = false;

    private bool isOwned = false;
    
    protected override async Task OnParametersSetAsync()
    {
        // A null ExistingGames makes this test false, so the row then counts as not owned.
        if (ExistingGames?.Any(e => e.ExternalId == Game.ExternalId) is true)
        {
            this.isOwned = true;
        }
        else
        {
            this.isOwned = false;
        }
        
        await base.OnParametersSetAsync();
    }

    private async Task OnAddClick()
    {
        var gameName = Game?.Title ?? "<undefined>";
        try
        {
            if (Game is null)
                return;
            
            isLoading = true;
            
            await collectionManager.Add(Game);
            
            notificationService.ForceStyle(false);
            notificationService.Success($"Added {gameName} to collection");
            
            // Set only after Add completes without throwing.
            isAdded = true;
        }
        catch (RpcException e)
        {
            notificationService.Error($"Failed to add {gameName}", e);
        }
        finally
        {
            isLoading = false;
        }
    }
}
