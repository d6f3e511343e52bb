/*
 * Renders a two-column picker for choosing event participants: chips already in SelectedUsers go
 * in an "Invited" column, and the rest of the chip pool goes in a "Friends to pick from" column.
 * Clicking a chip moves it between the columns by adding its Ref to, or removing it from, the
 * SelectedUsers collection in place, and then raises SelectedUsersChanged with that same
 * collection. Both columns are recomputed from the chip pool and SelectedUsers on every render, so
 * SelectedUsers is the only record of what is selected.
 */
namespace Pelratia.Client.Components.GameEvents;

using Pelratia.Client.AppState;
using Pelratia.Client.Model;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

[Authorize]
public class ParticipantSelector : ComponentBase
{
    [Inject]
    private AccountManager AccountManager { get; set; }

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private INotificationService notification { get; set; }

    [Parameter]
    public EventCallback<ICollection<IRef<User>>> SelectedUsersChanged { get; set; }

    [Parameter]
    public ICollection<IRef<User>> SelectedUsers { get; set; } = new List<IRef<User>>();
    /// <summary>
    /// Chip pool built once in OnInitialized: the GetMe chip first, then the friends from
    /// AccountManager; it is not refreshed afterwards.
    /// </summary>
    ICollection<CollectionChip> collectionChips { get; set; } = new List<CollectionChip>();
    protected override void OnInitialized()
    {
        var myChip = CollectionChip.GetMe();
        collectionChips.Add(myChip);
        CollectionChip.GetFriends(AccountManager).ToList().ForEach(f => collectionChips.Add(f));
        // Puts the GetMe chip into the selection if the parent did not include it, without raising
        // SelectedUsersChanged; when the parent passed its own collection, that collection is
        // changed directly.
        if (!SelectedUsers.Any(s => s.Identifier == myChip.Ref))
        {
            SelectedUsers.Add(new AnyRef<User>() { Identifier = myChip.Ref });
        }
    }

    IEnumerable<CollectionChip> selectedChips
    {
        get
        {
            // Filters the pool rather than mapping SelectedUsers, so chips appear in pool order
            // and selected refs with no matching chip are not shown. Example: pool refs [1, 5, 7]
            // with SelectedUsers {7, 1} gives [1, 7] here and [5] in remainingChips.
            return collectionChips.Where(c => SelectedUsers.Any(s => s.Identifier == c.Ref));
        }
    }

    IEnumerable<CollectionChip> remainingChips
    {
        get
        {
            return collectionChips.Where(c => !SelectedUsers.Any(s => s.Identifier == c.Ref));
        }
    }

    private void OnChipSelected(CollectionChip chip)
    {
        // Adds without a duplicate check; this is only reached from chips in remainingChips, which
        // are not yet selected.
        SelectedUsers.Add(new AnyRef<User>() { Identifier = chip.Ref });
        SelectedUsersChanged.InvokeAsync(SelectedUsers);
    }
    private void OnChipDeselected(CollectionChip chip)
    {
        // The current user's chip cannot be removed from the invited list. If no current user is
        // set, the comparison is against null, so no chip is protected.
        if (chip.Ref != GlobalState.CurrentUser?.Ref)
        {
            SelectedUsers.Remove(new AnyRef<User>() { Identifier = chip.Ref });
            SelectedUsersChanged.InvokeAsync(SelectedUsers);
        }
    }

    /// <summary>
    /// Built by hand with RenderTreeBuilder. Each sequence number marks a fixed place in this
    /// method for Blazor's diffing, so a number is reused on every loop pass and is not a counter.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Spacing", 3);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "xs", 12);
            grid.AddAttribute(5, "sm", 6);
            grid.AddAttribute(6, "ChildContent", (RenderFragment)(invitedColumn =>
            {
                invitedColumn.OpenComponent<MudText>(7);
                invitedColumn.AddAttribute(8, "Typo", Typo.body1);
                invitedColumn.AddAttribute(9, "Class", "pa-2");
                invitedColumn.AddAttribute(10, "Color", Color.Secondary);
                invitedColumn.AddAttribute(11, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(12, "<b>Invited</b>")));
                invitedColumn.CloseComponent();

                foreach (var chip in selectedChips)
                {
                    invitedColumn.OpenComponent<MudChip<int>>(13);
                    invitedColumn.AddAttribute(14, "Size", Size.Large);
                    invitedColumn.AddAttribute(15, "Value", chip.Ref);
                    invitedColumn.AddAttribute(16, "Color", Color.Secondary);
                    // Each lambda captures that pass's foreach variable, so every chip's click
                    // handler acts on its own chip.
                    invitedColumn.AddAttribute(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChipDeselected(chip)));
                    invitedColumn.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
                    {
                        // The current user's chip is labelled "Me" instead of its name.
                        if (chip.Ref == GlobalState.CurrentUser?.Ref)
                        {
                            content.AddMarkupContent(19, "<p>Me &nbsp;</p>");
                        }
                        else
                        {
                            content.OpenElement(20, "p");
                            content.AddContent(21, chip.Name);
                            content.AddContent(22, " \u00A0");
                            content.CloseElement();
                        }
                        content.OpenComponent<MudAvatar>(23);
                        content.AddAttribute(24, "Class", "mr-n3");
                        content.AddAttribute(25, "ChildContent", (RenderFragment)(avatar =>
                        {
                            // Sequence numbers start again at 0 because this fragment writes to
                            // its own builder.
                            avatar.OpenComponent<MudImage>(0);
                            avatar.AddAttribute(1, "Src", chip.Image);
                            avatar.CloseComponent();
                        }));
                        content.AddAttribute(26, "Size", Size.Medium);
                        content.CloseComponent();
                    }));
                    invitedColumn.CloseComponent();
                }
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(28);
            grid.AddAttribute(29, "xs", 12);
            grid.AddAttribute(30, "sm", 6);
            grid.AddAttribute(31, "ChildContent", (RenderFragment)(friendsColumn =>
            {
                friendsColumn.OpenComponent<MudText>(32);
                friendsColumn.AddAttribute(33, "Typo", Typo.body1);
                friendsColumn.AddAttribute(34, "Class", "pa-2");
                friendsColumn.AddAttribute(35, "Color", Color.Default);
                friendsColumn.AddAttribute(36, "ChildContent", (RenderFragment)(title => title.AddContent(37, "Friends to pick from")));
                friendsColumn.CloseComponent();

                // Chips not yet selected; clicking one adds it to the selection, and on the next
                // render it moves to the invited column.
                foreach (var chip in remainingChips)
                {
                    friendsColumn.OpenComponent<MudChip<int>>(38);
                    friendsColumn.AddAttribute(39, "Size", Size.Large);
                    friendsColumn.AddAttribute(40, "Value", chip.Ref);
                    // These chips have no Color attribute, unlike the invited chips, which are
                    // Secondary.
                    friendsColumn.AddAttribute(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChipSelected(chip)));
                    friendsColumn.AddAttribute(42, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddContent(43, chip.Name);
                        content.AddContent(44, " \u00A0 ");
                        content.OpenComponent<MudAvatar>(45);
                        content.AddAttribute(46, "Class", "mr-n3");
                        content.AddAttribute(47, "ChildContent", (RenderFragment)(avatar =>
                        {
                            avatar.OpenComponent<MudImage>(0);
                            avatar.AddAttribute(1, "Src", chip.Image);
                            avatar.CloseComponent();
                        }));
                        content.AddAttribute(48, "Size", Size.Medium);
                        content.CloseComponent();
                    }));
                    friendsColumn.CloseComponent();
                }
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
