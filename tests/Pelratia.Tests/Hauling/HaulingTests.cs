/*
 * Covers an event's hauling list: the service calls that create a list and add, edit and remove
 * its items, and the item card that decides which actions its viewer gets. The service returns the
 * updated list or item. GetList reads a cache unless forceRefresh is set, so the first test checks
 * both the cached state and the refreshed one.
 */
using MudBlazor;
using Pelratia.Client.AppState;
using Pelratia.Client.Modules.Hauling.Components;
using Pelratia.Client.Modules.Hauling.Service;
using Pelratia.Client.Services;
using Pelratia.Shared.Model;

namespace Pelratia.Tests.Hauling;

public class HaulingTests
{
    [Fact]
    public async Task TheHostStartsTheEventsListAddsATextAndAGameItemEditsAndDeletes()
    {
        await using var app = await ClientApp.StartAsync();
        await app.SignUpAsync("hana");
        var host = GlobalState.CurrentUser!;
        // Game 1 is added to hana's collection so that a game item can point at an instance she
        // owns.
        var instance = (await app.Get<ICollectionManager>().Add(new GameMeta { Ref = 1 })).Single();
        var gameEvent = await app.Get<IGameEventsService>().Update(new GameEvent { Title = "Haul Night", Visibility = GameEventVisibility.Public });
        var hauling = app.Get<IHaulingListService>();

        // Creating a list for the event also records it on the event, which the first assert reads
        // with a forced refresh.
        var list = await hauling.UpdateList(new HaulingList { GameEventRef = gameEvent.Ref });
        var snacks = await hauling.UpdateItem(new HaulingItem { ListRef = list!.Ref, Type = HaulingItemType.Generic, UserRef = host.Ref, Text = "snacks" });
        // A game item carries the instance, its game and its owner in place of text.
        var game = await hauling.UpdateItem(new HaulingItem
        {
            ListRef = list.Ref, Type = HaulingItemType.Gameinstance, UserRef = host.Ref,
            GameInstanceRef = new GameInstanceRef { InstanceRef = instance.Ref, MetaRef = 1, Owner = new OwnerRef { UserRef = host.Ref } },
        });
        snacks!.Text = "snacks and drinks";
        await hauling.UpdateItem(snacks);
        // The list component reloads from the cache after a change.
        var edited = (await hauling.GetList(list))!.Items.Select(i => (i.Ref, i.Text)).ToList();
        var removed = await hauling.RemoveItem(list, snacks);
        var stored = await hauling.GetList(list, forceRefresh: true);

        Assert.Equal(list.Ref, (await app.Get<IGameEventsService>().Get(gameEvent, forceRefresh: true)).HaulingListRef);
        // The game item's Text comes back as an empty string, since only the text item was given
        // one.
        Assert.Equal([(snacks.Ref, "snacks and drinks"), (game!.Ref, "")], edited);
        // RemoveItem returns the list without the removed item.
        Assert.Equal([game.Ref], removed!.Items.Select(i => i.Ref));
        var kept = Assert.Single(stored!.Items);
        Assert.Equal((HaulingItemType.Gameinstance, instance.Ref, host.Ref), (kept.Type, kept.GameInstanceRef.InstanceRef, kept.UserRef));
    }

    /// <summary>Each item card offers remove (and edit, for text items) to the item's author only,
    /// not to the event's host.</summary>
    [Fact]
    public async Task OnlyTheAuthorOfAnItemMayRemoveItAndOnlyTextItemsAreEdited()
    {
        await using var app = await ClientApp.StartAsync();
        app.Render<MudPopoverProvider>();
        await app.SignUpAsync("ben");
        var friend = GlobalState.CurrentUser!;
        await app.SignUpAsync("hana");
        var host = GlobalState.CurrentUser!;
        // The cards are rendered from these unsaved items, so only their types and authors matter:
        // dice is ben's text item, and the game item is hana's.
        var dice = new HaulingItem { Ref = 1, ListRef = 1, Type = HaulingItemType.Generic, UserRef = friend.Ref, Text = "dice" };
        var game = new HaulingItem { Ref = 2, ListRef = 1, Type = HaulingItemType.Gameinstance, UserRef = host.Ref, GameInstanceRef = new GameInstanceRef { MetaRef = 1 } };

        string[] Actions(HaulingItem item)
        {
            var card = app.Render<HaulingItemComponent>(p => p.Add(x => x.Item, item));
            card.WaitForAssertion(() => Assert.NotEmpty(card.FindAll(".mud-card")));
            // The action buttons are told apart by how their icon path data starts, with "?" for
            // any other icon.
            return card.FindAll(".mud-card-header-actions button path:not([fill=none])")
                .Select(p => p.GetAttribute("d")!.StartsWith("M6 19c0") ? "remove" : p.GetAttribute("d")!.StartsWith("M3 17.25") ? "edit" : "?").ToArray();
        }

        // Hana signed up last and is signed in: her game item offers only removal, and ben's text
        // item offers her nothing.
        Assert.Equal(["remove"], Actions(game));
        Assert.Empty(Actions(dice));
        await app.SignInAsync("ben");
        Assert.Equal(["remove", "edit"], Actions(dice));
        Assert.Empty(Actions(game));
    }
}
