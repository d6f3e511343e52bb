/*
 * Renders a game event's visibility as a MudBlazor single-selection chip set, with a tooltip
 * explaining each level. In edit mode all three chips are shown, with an explanation line beneath
 * them; otherwise only the chip matching Visibility appears. A chip click passes from the chip
 * set's SelectedValueChanged callback into OnVisibilityChanged, which stores the new value in
 * Visibility and raises VisibilityChanged so a parent can bind to it two-way. ReadOnly disables
 * every chip and, in edit mode, adds a note that visibility cannot be changed.
 */
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Pelratia.Client.Components.GameEvents;

[Authorize]
public class EventVisibilityChips : ComponentBase
{
    [Inject]
    private Shared.Contexts.ThemeSwitcher themeSwitcher { get; set; }
    [Inject]
    private Services.INotificationService notification { get; set; }
    /// <summary>
    /// Defaults to Public when the parent does not set it.
    /// </summary>
    [Parameter, EditorRequired]
    public GameEventVisibility Visibility { get; set; } = GameEventVisibility.Public;
    [Parameter]
    public bool ShowEditMode { get; set; }
    [Parameter]
    public bool ReadOnly { get; set; }
    [Parameter]
    public EventCallback<GameEventVisibility> VisibilityChanged { get; set; }

    /// <summary>
    /// The chip set always receives exactly the current Visibility as its selection.
    /// </summary>
    private object SelectedVisibility => Visibility;

    /// <summary>
    /// Ignores a null or empty selection, so deselecting the checked chip leaves Visibility
    /// unchanged; otherwise the first value is cast back to the enum. Example: clicking the Friends
    /// chip yields [Friends], Visibility becomes Friends and VisibilityChanged reports Friends.
    /// </summary>
    private void OnVisibilityChanged(IReadOnlyCollection<object> selectedValues)
    {
        if(selectedValues == null || selectedValues.Count == 0)
        {
            return;
        }

        Visibility = (GameEventVisibility)selectedValues.First();

        VisibilityChanged.InvokeAsync(Visibility);
    }

    /// <summary>
    /// Maps each level to its tooltip and explanation text; any other enum value gives an empty
    /// string.
    /// </summary>
    private string Explain(GameEventVisibility visibility) => visibility switch
    {
        GameEventVisibility.Public => "Anyone can see this event",
        GameEventVisibility.Friends => "Invited and friends with the link can see this event",
        GameEventVisibility.InviteOnly => "Only friends explicitly invited can see this event",
        _ => ""
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers in this method stay fixed per source position, as Blazor's render-tree
        // diffing expects; a newly added call needs its own unused number rather than a
        // renumbering of the existing ones.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column");

        builder.OpenComponent<MudChipSet<object>>(2);
        builder.AddAttribute(3, "SelectedValue", SelectedVisibility);
        builder.AddAttribute(4, "CheckMark", true);
        builder.AddAttribute(5, "SelectionMode", SelectionMode.SingleSelection);
        // The chip set reports a single object or null; this wraps it into the collection
        // OnVisibilityChanged takes, with null becoming an empty collection.
        builder.AddAttribute(6, "SelectedValueChanged", EventCallback.Factory.Create<object>(this, value => OnVisibilityChanged(value is null ? [] : [value])));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(chips =>
        {
            // Outside edit mode only the chip matching the current Visibility is rendered, so the
            // set then acts as a label rather than a picker.
            if(ShowEditMode || Visibility == GameEventVisibility.Public)
            {
                chips.OpenComponent<MudTooltip>(8);
                chips.AddAttribute(9, "Text", Explain(GameEventVisibility.Public));
                chips.AddAttribute(10, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudChip<object>>(11);
                    tooltip.AddAttribute(12, "Color", Color.Primary);
                    tooltip.AddAttribute(13, "Value", GameEventVisibility.Public);
                    // Public is the default chip while Visibility is public; otherwise it would
                    // take the selection from a stored event's visibility.
                    tooltip.AddAttribute(14, "Default", (bool?)(Visibility == GameEventVisibility.Public));
                    tooltip.AddAttribute(15, "Disabled", ReadOnly);
                    tooltip.AddAttribute(16, "ChildContent", (RenderFragment)(chip => chip.AddContent(17, "Public")));
                    tooltip.CloseComponent();
                }));
                chips.CloseComponent();
            }

            // Unlike the Public chip, this chip and the InviteOnly chip get no Default flag, so
            // their selection comes only from SelectedValue.
            if(ShowEditMode || Visibility == GameEventVisibility.Friends)
            {
                chips.OpenComponent<MudTooltip>(18);
                chips.AddAttribute(19, "Text", Explain(GameEventVisibility.Friends));
                chips.AddAttribute(20, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudChip<object>>(21);
                    tooltip.AddAttribute(22, "Color", Color.Secondary);
                    tooltip.AddAttribute(23, "Value", GameEventVisibility.Friends);
                    tooltip.AddAttribute(24, "Disabled", ReadOnly);
                    tooltip.AddAttribute(25, "ChildContent", (RenderFragment)(chip => chip.AddContent(26, "Friends only")));
                    tooltip.CloseComponent();
                }));
                chips.CloseComponent();
            }

            if(ShowEditMode || Visibility == GameEventVisibility.InviteOnly)
            {
                chips.OpenComponent<MudTooltip>(27);
                chips.AddAttribute(28, "Text", Explain(GameEventVisibility.InviteOnly));
                chips.AddAttribute(29, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudChip<object>>(30);
                    tooltip.AddAttribute(31, "Color", Color.Tertiary);
                    tooltip.AddAttribute(32, "Value", GameEventVisibility.InviteOnly);
                    tooltip.AddAttribute(33, "Disabled", ReadOnly);
                    tooltip.AddAttribute(34, "ChildContent", (RenderFragment)(chip => chip.AddContent(35, "Invite only")));
                    tooltip.CloseComponent();
                }));
                chips.CloseComponent();
            }
        }));
        builder.CloseComponent();

        // Explains the current Visibility, so after a selection and re-render the text follows the
        // newly chosen level.
        if(ShowEditMode)
        {
            builder.OpenComponent<MudText>(36);
            builder.AddAttribute(37, "Color", Color.Dark);
            builder.AddAttribute(38, "Typo", Typo.body2);
            builder.AddAttribute(39, "Class", "mt-2");
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(text => text.AddContent(41, Explain(Visibility))));
            builder.CloseComponent();

            // The read-only note appears only inside edit mode; a read-only view outside edit mode
            // shows just the disabled current chip.
            if(ReadOnly)
            {
                builder.OpenComponent<MudText>(42);
                builder.AddAttribute(43, "Color", Color.Dark);
                builder.AddAttribute(44, "Typo", Typo.body2);
                builder.AddAttribute(45, "Class", "mt-2");
                builder.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, "Visibility can not be changed after the event has been created.")));
                builder.CloseComponent();
            }
        }

        // Closes the flex-column div opened at the start, after the chip set and any explanation
        // texts.
        builder.CloseElement();
    }
}
