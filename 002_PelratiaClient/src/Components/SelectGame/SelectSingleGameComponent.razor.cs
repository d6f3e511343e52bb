/*
 * Lists games in a table, narrows them by a case-insensitive title search and tints the table's
 * selected row with the current theme's table-line colour. Each change to the Games parameter or
 * the search text recomputes filteredGames and requests a re-render. Clearing empties both the
 * selection and the search, which restores the full list.
 */
using Pelratia.Client.Model.Search;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Themes = Pelratia.Client.Shared.Themes;
namespace Pelratia.Client.Components.SelectGame;

[Authorize]
public partial class SelectSingleGameComponent : ComponentBase
{
    [Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;
    [Inject] private INotificationService notification { get; set; } = null!;

    private bool loading;
    private string searchString = "";
    private IGameEntity? selectedGame;
    private IEnumerable<IGameEntity> _games = Enumerable.Empty<IGameEntity>();
    private IEnumerable<IGameEntity> filteredGames = Enumerable.Empty<IGameEntity>();
    private MudTable<IGameEntity>? mudTable;

    [Parameter]
    public IEnumerable<IGameEntity> Games
    {
        get => _games;
        set
        {
            _games = value;
            // A new collection is filtered by any search text still in the box.
            OnSearchChanged(searchString);
        }
    }
    [Parameter]
    public EventCallback<IGameEntity> GameSelected { get; set; }

    private void OnSearchChanged(string searchStr)
    {
        filteredGames = FilterGames(Games, searchStr);
        StateHasChanged();
    }

    private void OnClearClick()
    {
        selectedGame = null;
        searchString = "";
        // Passing the empty string matches every title, so the whole list shows again.
        OnSearchChanged("");
    }

    private void OnSelectClick()
    {
        // After a clear this sends null to the parent.
        GameSelected.InvokeAsync(selectedGame);
    }

    private List<IGameEntity> FilterGames(IEnumerable<IGameEntity> games, string searchStr)
    {
        // Lower-casing both sides makes "zel" match "Zelda"; an empty search is contained in every
        // title.
        var searchLower = searchStr.ToLower();
        return games.Where(g => g.Meta.Title.ToLower().Contains(searchLower)).ToList();
    }

    private string SelectedRowStyleFunc(IGameEntity gameRow, int rowNumber)
    {
        // Only the row equal to the table's selected item is styled; all others get no style.
        if (mudTable?.SelectedItem != null && mudTable.SelectedItem.Equals(gameRow))
        {
            // Picks the dark or light palette to match the current theme mode.
            var selectedColor = themeSwitcher.IsDarkMode ? Themes.Current.PaletteDark.TableLines : Themes.Current.PaletteLight.TableLines;
            return $"background: {selectedColor.Value};";
        }
        return string.Empty;
    }
}
