/*
 * Holds the current Place and raises OnChange on every assignment, even when the same value is
 * assigned again.
 */
using Pelratia.Shared.Model;

namespace Pelratia.Client.AppState;

public class PlaceAppState
{
    private Place _place;
    
    public event Action OnChange;
    
    public Place Place 
    {
        get => _place;
        set 
        {
            _place = value;
            OnChange?.Invoke();
        }
    }
}
