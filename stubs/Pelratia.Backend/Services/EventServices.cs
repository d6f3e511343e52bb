// Stand-in for the app's backend server, which this project does not hold: game events and their
// guests, polls with ranked votes, and the hauling lists of events.
using Grpc.Core;
using Pelratia.Shared;
using Pelratia.Shared.Model;

namespace Pelratia.Backend;

public sealed class GameEventApi(Store store) : GameEventService.GameEventServiceBase
{
    /// <summary>The caller's events that are not archived: owned, attending, invited to.</summary>
    public override Task<GameEventIndexReply> Index(GameEventIndexRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var live = store.Events.Values.Where(e => !e.IsArchived).ToList();
        ParticipationStatus? Status(GameEvent e) => e.Participants.FirstOrDefault(p => p.UserRef == me.Id)?.Status;
        return new GameEventIndexReply
        {
            Owned = { live.Where(e => e.OwnerRef == me.Id).Select(ToIndex) },
            Attending = { live.Where(e => e.OwnerRef != me.Id && Status(e) == ParticipationStatus.Attending).Select(ToIndex) },
            InvitedTo = { live.Where(e => e.OwnerRef != me.Id && Status(e) == ParticipationStatus.Invited).Select(ToIndex) },
        };
    });

    public override Task<GameEventArchivedReply> ArchivedIndex(GameEventArchivedRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        return new GameEventArchivedReply
        {
            Events = { store.Events.Values.Where(e => e.IsArchived && (e.OwnerRef == me.Id || e.Participants.Any(p => p.UserRef == me.Id))).Select(ToIndex) },
        };
    });

    /// <summary>Anyone may read an event; the client decides from its visibility what to show.</summary>
    public override Task<GameEventReply> Get(GameEventGetRequest request, ServerCallContext context) => store.Run(() =>
        new GameEventReply { Event = Event(request.Ref).Clone() });

    /// <summary>
    /// Ref 0 creates an event owned by the caller; otherwise only the owner may change it. Guests
    /// keep the answer they gave; new guests are invited (the owner attends).
    /// </summary>
    public override Task<GameEventReply> Update(GameEventUpdateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var sent = request.Event ?? throw Fail.Invalid("No event");
        if (string.IsNullOrWhiteSpace(sent.Title)) throw Fail.Invalid("An event needs a title");
        var stored = sent.Ref == 0 ? null : Event(sent.Ref);
        if (stored is not null && stored.OwnerRef != me.Id) throw Fail.Denied("Only the owner may change this event");
        var participants = sent.Participants.Select(p => p.UserRef).Distinct().Select(id => new Participant
        {
            UserRef = id,
            CollectionRef = store.Account(id).CollectionRef,
            Status = stored?.Participants.FirstOrDefault(p => p.UserRef == id)?.Status
                ?? (id == me.Id ? ParticipationStatus.Attending : ParticipationStatus.Invited),
        }).ToList();
        if (sent.HasPollRef && sent.PollRef != 0 && !store.Polls.ContainsKey(sent.PollRef)) throw Fail.NotFound($"No poll {sent.PollRef}");

        if (stored is null)
        {
            stored = new GameEvent { Ref = store.NextId(store.Events), OwnerRef = me.Id };
            store.Events[stored.Ref] = stored;
        }
        stored.Title = sent.Title.Trim();
        stored.Decription = sent.Decription;
        stored.Visibility = sent.Visibility;
        stored.Timestamp = sent.Timestamp?.Clone();
        if (sent.HasLocation) stored.Location = sent.Location; else stored.ClearLocation();
        if (sent.HasPollRef && sent.PollRef != 0) stored.PollRef = sent.PollRef; else stored.ClearPollRef();
        stored.IsArchived = sent.IsArchived;
        stored.Participants.Clear();
        stored.Participants.Add(participants);
        return new GameEventReply { Event = stored.Clone() };
    });

    /// <summary>
    /// Sets the caller's own answer. Someone not on the guest list may join the owner's event, a
    /// public one, or a friend's friends-only one.
    /// </summary>
    public override Task<GameEventReply> UpdateParticipation(GameEventParticipateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var gameEvent = Event(request.GameEventRef);
        if (request.Status == ParticipationStatus.Unknown) throw Fail.Invalid("No answer given");
        var participant = gameEvent.Participants.FirstOrDefault(p => p.UserRef == me.Id);
        if (participant is null)
        {
            var mayJoin = gameEvent.OwnerRef == me.Id || gameEvent.Visibility == GameEventVisibility.Public
                || (gameEvent.Visibility == GameEventVisibility.Friends && me.Friends.Contains(gameEvent.OwnerRef));
            if (!mayJoin) throw Fail.Denied("You are not invited to this event");
            participant = new Participant { UserRef = me.Id, CollectionRef = me.CollectionRef };
            gameEvent.Participants.Add(participant);
        }
        participant.Status = request.Status;
        return new GameEventReply { Event = gameEvent.Clone() };
    });

    public override Task<GameEventInviteReply> Invite(GameEventInviteRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var gameEvent = Event(request.GameEventRef);
        if (gameEvent.OwnerRef != me.Id) throw Fail.Denied("Only the owner may invite to this event");
        var guest = store.Account(request.UserRef);
        var participant = gameEvent.Participants.FirstOrDefault(p => p.UserRef == guest.Id);
        if (request.RevokeInvite && participant is not null) gameEvent.Participants.Remove(participant);
        if (!request.RevokeInvite && participant is null)
            gameEvent.Participants.Add(new Participant { UserRef = guest.Id, CollectionRef = guest.CollectionRef, Status = ParticipationStatus.Invited });
        return new GameEventInviteReply { GameEventRef = gameEvent.Ref, UserRef = guest.Id, IsInvited = !request.RevokeInvite };
    });

    public override Task<GameEventDeletedReply> Delete(GameEventDeleteRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var gameEvent = Event(request.Event?.Ref ?? 0);
        if (gameEvent.OwnerRef != me.Id) throw Fail.Denied("Only the owner may delete this event");
        Remove(store, gameEvent);
        return new GameEventDeletedReply { RemovedCount = 1 };
    });

    /// <summary>Removes the event with its hauling list.</summary>
    public static void Remove(Store store, GameEvent gameEvent)
    {
        store.Events.Remove(gameEvent.Ref);
        if (gameEvent.HasHaulingListRef) store.HaulingLists.Remove(gameEvent.HaulingListRef);
    }

    private GameEvent Event(int id) => store.Events.TryGetValue(id, out var e) ? e : throw Fail.NotFound($"No event {id}");

    private static GameEventIndex ToIndex(GameEvent e) => new() { Ref = e.Ref, Title = e.Title, OwnerRef = e.OwnerRef, Timestamp = e.Timestamp?.Clone() };
}

public sealed class PollApi(Store store) : PollService.PollServiceBase
{
    /// <summary>Polls the caller created, and others' polls the caller voted in.</summary>
    public override Task<PollIndexReply> Index(PollIndexRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        PollIndex ToIndex(PollRecord p) => new() { Ref = p.Id, Title = p.Title };
        return new PollIndexReply
        {
            Created = { store.Polls.Values.Where(p => p.Owner == me.Id).Select(ToIndex) },
            Participated = { store.Polls.Values.Where(p => p.Owner != me.Id && p.Votes.ContainsKey(me.Id)).Select(ToIndex) },
        };
    });

    public override Task<PollReply> Get(PollGetRequest request, ServerCallContext context) => store.Run(() =>
        new PollReply { Poll = Poll(request.PollRef).ToPoll() });

    public override Task<PollReply> Create(PollCreateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        if (string.IsNullOrWhiteSpace(request.Title)) throw Fail.Invalid("A poll needs a title");
        if (request.Settings is null || request.Settings.MaxVotes < 1) throw Fail.Invalid("A poll needs at least one vote per user");
        var poll = new PollRecord { Id = store.NextId(store.Polls), Owner = me.Id, Title = request.Title.Trim(), Settings = request.Settings.Clone() };
        store.Polls[poll.Id] = poll;
        return new PollReply { Poll = poll.ToPoll() };
    });

    /// <summary>Adds games to the poll: the owner always, others where the poll allows suggestions.</summary>
    public override Task<PollReply> Suggest(PollSuggestRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var poll = Poll(request.PollRef);
        if (poll.Owner != me.Id && !poll.Settings.AllowSuggestions) throw Fail.Denied("This poll takes no suggestions");
        foreach (var meta in request.MetaRefs.Distinct().Select(id => store.Game(id).Ref).ToList())
            if (!poll.Metas.Contains(meta)) poll.Metas.Add(meta);
        return new PollReply { Poll = poll.ToPoll() };
    });

    /// <summary>Replaces the caller's votes: the games in order, best first (rank 1). None removes them.</summary>
    public override Task<PollReply> SetVotes(PollSetVotesRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var poll = Poll(request.PollRef);
        var metas = request.MetaRefs.ToList();
        if (metas.Distinct().Count() != metas.Count) throw Fail.Invalid("A game can be voted for once");
        if (metas.Count > poll.Settings.MaxVotes) throw Fail.Invalid($"At most {poll.Settings.MaxVotes} votes per user");
        if (metas.FirstOrDefault(m => !poll.Metas.Contains(m)) is var missing and not 0) throw Fail.Invalid($"Game {missing} is not in this poll");
        if (metas.Count == 0) poll.Votes.Remove(me.Id); else poll.Votes[me.Id] = metas;
        return new PollReply { Poll = poll.ToPoll() };
    });

    private PollRecord Poll(int id) => store.Polls.TryGetValue(id, out var p) ? p : throw Fail.NotFound($"No poll {id}");
}

public sealed class HaulingApi(Store store) : HaulingService.HaulingServiceBase
{
    public override Task<HaulingListGetReply> GetList(HaulingListGetRequest request, ServerCallContext context) => store.Run(() =>
        new HaulingListGetReply { List = List(request.Ref).Clone() });

    /// <summary>
    /// Ref 0 creates the list of an event (for its owner or a guest); an event has one list, so a
    /// second create returns the first.
    /// </summary>
    public override Task<HaulingListGetReply> UpdateList(HaulingListUpdateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var sent = request.List ?? throw Fail.Invalid("No list");
        if (sent.Ref != 0) return new HaulingListGetReply { List = List(sent.Ref).Clone() };
        if (!store.Events.TryGetValue(sent.GameEventRef, out var gameEvent)) throw Fail.NotFound($"No event {sent.GameEventRef}");
        if (gameEvent.OwnerRef != me.Id && !gameEvent.Participants.Any(p => p.UserRef == me.Id)) throw Fail.Denied("Only the owner and guests may start a hauling list");
        if (!gameEvent.HasHaulingListRef || !store.HaulingLists.ContainsKey(gameEvent.HaulingListRef))
        {
            var list = new HaulingList { Ref = store.NextId(store.HaulingLists), GameEventRef = gameEvent.Ref };
            store.HaulingLists[list.Ref] = list;
            gameEvent.HaulingListRef = list.Ref;
        }
        return new HaulingListGetReply { List = store.HaulingLists[gameEvent.HaulingListRef].Clone() };
    });

    /// <summary>
    /// Ref 0 adds an item by the caller; otherwise only the item's author or the event's owner may
    /// change it. A game item points to a stored game instance; any other item needs a text.
    /// </summary>
    public override Task<HaulingItemGetReply> UpdateItem(HaulingItemUpdateRequest request, ServerCallContext context) => store.Run(() =>
    {
        var me = store.Caller(context);
        var sent = request.Item ?? throw Fail.Invalid("No item");
        HaulingItem item;
        if (sent.Ref == 0)
        {
            var list = List(sent.ListRef);
            item = new HaulingItem { ListRef = list.Ref, UserRef = me.Id };
            Fill(item, sent);
            item.Ref = store.NextId(nameof(HaulingItem));
            list.Items.Add(item);
        }
        else
        {
            item = Changeable(me, sent.Ref);
            Fill(item, sent);
        }
        return new HaulingItemGetReply { Item = item.Clone() };
    });

    public override Task<HaulingItemDeleteReply> DeleteItem(HaulingItemDeleteRequest request, ServerCallContext context) => store.Run(() =>
    {
        var item = Changeable(store.Caller(context), request.Ref);
        store.HaulingLists[item.ListRef].Items.Remove(item);
        return new HaulingItemDeleteReply();
    });

    private HaulingList List(int id) => store.HaulingLists.TryGetValue(id, out var list) ? list : throw Fail.NotFound($"No hauling list {id}");

    private HaulingItem Changeable(Account me, int id)
    {
        var item = store.HaulingLists.Values.SelectMany(l => l.Items).FirstOrDefault(i => i.Ref == id) ?? throw Fail.NotFound($"No hauling item {id}");
        var eventOwner = store.Events.TryGetValue(store.HaulingLists[item.ListRef].GameEventRef, out var e) ? e.OwnerRef : 0;
        return item.UserRef == me.Id || eventOwner == me.Id ? item : throw Fail.Denied("Only its author or the event's owner may change this item");
    }

    private void Fill(HaulingItem item, HaulingItem sent)
    {
        if (sent.ItemCase == HaulingItem.ItemOneofCase.GameInstanceRef)
        {
            if (!store.Instances.ContainsKey(sent.GameInstanceRef.InstanceRef)) throw Fail.NotFound($"No game instance {sent.GameInstanceRef.InstanceRef}");
            item.Type = HaulingItemType.Gameinstance;
            item.GameInstanceRef = store.InstanceRef(sent.GameInstanceRef.InstanceRef);
        }
        else
        {
            if (string.IsNullOrWhiteSpace(sent.Text)) throw Fail.Invalid("An item needs a text");
            item.Type = HaulingItemType.Generic;
            item.Text = sent.Text;
        }
    }
}
