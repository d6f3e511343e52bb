/*
 * Edits a game event in a Blazor form, both when creating a new event and when changing an
 * existing one. OnParametersSet loads the GameEvent parameter into the nested GameEventForm, or,
 * on create, gives the form a suggested start time once. The form holds all edited values, while
 * the guest list is kept beside it as user refs. On a valid submit the optional fields are
 * checked, and a poll is created through the poll attachment if one is wanted and none exists yet.
 * The form is then turned back into a GameEvent, the owner and guests are added, and the result is
 * handed to the Saved callback; isLoading is raised during these steps and lowered when they
 * finish or stop early.
 */
using Grpc.Core;
using Pelratia.Client.Components.GamePoll;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Shared.Primitives;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.ComponentModel.DataAnnotations;

namespace Pelratia.Client.Components.GameEvents
{
    [Authorize]
    public partial class EditGameEvent : ComponentBase
    {
        /// <summary>
        /// The owner of a saved event is copied from this parameter, because the form itself
        /// carries no owner.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public required GameEvent? GameEvent { get; set; }

        [Parameter]
        public EventCallback<GameEvent> Saved { get; set; }
        [Parameter]
        public EventCallback Cancelled { get; set; }

        [Inject]
        private ThemeSwitcher themeSwitcher { get; set; } = default!;

        [Inject]
        private Services.INotificationService notification { get; set; } = default!;


        private GameEventForm form = new();
        /// <summary>
        /// Guests are kept as plain user refs, so their stored participation status is not held
        /// here.
        /// </summary>
        private ICollection<IRef<User>> participants = new List<IRef<User>>();
        private bool isLoading = true;
        private bool hasSuggestedTime;

        private bool allowCascadingInvites;
        private GamePollAttachment pollAttachmentRef = default!;

        public bool IsPublic => form?.Visibility == GameEventVisibility.Public;
        /// <summary>
        /// A new form has no ExistingRef, which reads as 0, so it counts as a create until an event
        /// with a positive Ref is loaded.
        /// </summary>
        public bool IsCreate => form?.ExistingRef.GetValueOrDefault() <= 0;

        protected override void OnParametersSet()
        {
            // Until an event is passed in, this returns before isLoading is cleared, so the
            // component stays in its loading state.
            if (form is null || GameEvent is null)
                return;

            // The form is reloaded only when a saved event with a different Ref arrives; passing
            // the same event again does not overwrite the user's unsaved edits.
            if (GameEvent?.Ref > 0 && form?.ExistingRef != GameEvent.Ref)
            {
                InitForm(GameEvent);
            }
            else if (IsCreate && !hasSuggestedTime)
            {
                // Only a new event gets a suggested time, and it replaces the default time of
                // midnight once; a later re-render keeps the date and time the user picked.
                form?.SuggestTime();
                hasSuggestedTime = true;
            }

            isLoading = false;

            base.OnParametersSet();
        }

        private async Task OnValidSubmit(EditContext context)
        {
            // A refused poll creation is reported and leaves the form ready for another try.
            try
            {
                await TrySaveEvent();
            }
            catch (RpcException e)
            {
                // TrySaveEvent awaits the Saved handler, so an RpcException raised there is also
                // caught and reported here.
                notification.Error("Failed to save the event", e);
                isLoading = false;
            }
        }

        private async Task TrySaveEvent()
        {
            isLoading = true;

            // validate any optional fields
            var warns = form.ValidateOptionals();
            // Each message is shown as its own warning, and the save stops before any poll is
            // created.
            if (warns.Any())
            {
                warns.ForEach(w => notification.Warning(w));

                isLoading = false;

                return;
            }

            // Once created, the poll ref stays on the form, so a retry after a later failure
            // reuses it instead of creating a second poll.
            if (form.HasPoll && form.PollRef is null)
            {
                form.PollRef = await pollAttachmentRef.TryCreateExternal();
                // A null result means the poll could not be created, and the save is abandoned
                // with the form left as it was.
                if (form.PollRef is null)
                {
                    isLoading = false;
                    return;
                }
            }


            // form has just one model, it is the same model we are going to erturn
            var gameEvent = form.ToGameEvent();
            gameEvent.OwnerRef = GameEvent.OwnerRef;
            // Every guest is added with status Attending, whatever status they had before.
            gameEvent.Participants.Add(ToParticipants(participants));

            await Saved.InvokeAsync(gameEvent);

            isLoading = false;
        }

        private void OnCancelled()
        {
            Cancelled.InvokeAsync();
        }

        private void InitForm(GameEvent ge)
        {
            isLoading = true;
            form.Load(ge);
            // With no stored participants, the guest list starts empty.
            participants = new List<IRef<User>>();
            if (ge.Participants.Any())
            {
                // Each participant is reduced to its user ref, so statuses are dropped here and
                // rebuilt as Attending on save.
                participants = FromParticipants(ge.Participants).ToList();
            }

            isLoading = false;
        }

        private void OnVisibilityChanged(GameEventVisibility visibility)
        {
            // Visibility can only change while creating; an edited event keeps the visibility it
            // was loaded with.
            if (!IsCreate)
                return;

            form.Visibility = visibility;
        }

        private static TimestampUtc? ToProtoTimestamp(DateTime? date, TimeSpan? time)
        {
            // No timestamp is produced unless both a date and a time are present.
            if (date is null || time is null)
                return null;

            var pickedDate = date is null ? DateTime.UtcNow : date.Value;
            var pickedTime = time is null ? new TimeSpan(pickedDate.Hour, pickedDate.Minute, pickedDate.Second) : time.Value;

            // Year, month and day come from the date, and hours, minutes and seconds from the
            // time; the date's own time of day and any fraction of a second are dropped, and the
            // value is marked as local before conversion. For example, a date read at 09:12 with a
            // time of 19:30 gives 19:30 local time on that day.
            return TimestampUtc.FromDateTimeOffset(
                    DateTime.SpecifyKind(
                        new DateTime(
                            pickedDate.Year, pickedDate.Month, pickedDate.Day, pickedTime.Hours, pickedTime.Minutes, pickedTime.Seconds
                        ),
                        DateTimeKind.Local
                    )
                );
        }

        private static IEnumerable<IRef<User>> FromParticipants(ICollection<Participant> participants)
        {
            return participants.Select(p => AnyRef<User>.Create(p.UserRef));
        }

        private static IEnumerable<Participant> ToParticipants(ICollection<IRef<User>> users)
        {
            // The Select is lazy, so each Participant is built only when the caller enumerates the
            // sequence.
            return users.Select(p => new Participant
            {
                UserRef = p.Identifier,
                Status = ParticipationStatus.Attending
            });
        }

        /// <summary>
        /// Holds the edited values of one event and converts them to and from GameEvent.
        /// </summary>
        public class GameEventForm
        {
            // If editing, this will be set to the provided event Ref
            // This identifies the form through its creation
            public int? ExistingRef { get; set; }
            /// <summary>
            /// A title shorter than 4 or longer than 64 characters fails validation with the
            /// message below.
            /// </summary>
            [Required]
            [StringLength(64, ErrorMessage = "Title length must be between 4 and 64 characters long.", MinimumLength = 4)]
            public string Title { get; set; } = "";
            public string Description { get; set; } = "";
            [Required]
            public GameEventVisibility Visibility { get; set; } = GameEventVisibility.Public;

            // time and place
            [Required]
            public bool HasTimeAndPlace { get; set; } = true;
            /// <summary>
            /// Only the day part of Date is used when saving; the time of day always comes from
            /// Time, which starts at midnight until SuggestTime replaces it.
            /// </summary>
            public DateTime? Date { get; set; } = DateTime.Now;
            public TimeSpan? Time { get; set; } = TimeSpan.Zero;
            public string PlacementDescription { get; set; } = "";

            // poll
            [Required]
            public bool HasPoll { get; set; } = true;
            public IRef<Poll>? PollRef { get; set; } = null;

            public void SuggestTime()
            {
                var now = DateTime.Now;
                var hour = now.Hour;
                // This is the time elapsed since the current full hour, e.g. 20 minutes at 14:20.
                var sinceHour = now.Subtract(new DateTime(now.Year, now.Month, now.Day, hour, 0, 0));

                // not ideal, but fine for now I suppose

                if (sinceHour.Minutes < 30)
                {
                    // Before half past the hour, the suggestion is the next full hour: 14:20 gives
                    // 15:00, while 14:45 gives 15:30 in the branch below.
                    Time = new TimeSpan(hour + 1, 0, 0);
                }
                else
                {
                    Time = new TimeSpan(hour + 1, 30, 0);
                }

                // At 23:xx the span passes midnight, so the suggestion falls on the next day.
                Date = now.Date.Add(Time.Value);
                // At 23:40 the span is 24:30, so Date becomes the next day at 00:30 and Time is
                // brought back to 00:30.
                Time = Date.Value.TimeOfDay;
                Console.WriteLine(Date);
                Console.WriteLine(Time);
            }

            public void Load(GameEvent ge)
            {
                // Both toggles start off, and each is turned back on only when the event carries
                // the matching data. An event loaded without a timestamp shows 'When & where'
                // switched off, and one without a poll keeps no poll of an event loaded before.
                HasTimeAndPlace = false;
                HasPoll = false;
                PollRef = null;

                ExistingRef = ge.Ref;
                Title = ge.Title;
                Description = ge.Decription;
                Visibility = ge.Visibility;

                PlacementDescription = ge.Location;
                if (ge.Timestamp is not null)
                {
                    // Time keeps whole seconds only, matching what ToProtoTimestamp writes back.
                    var local = ge.Timestamp.ToDateTimeLocal();
                    Date = local;
                    Time = new TimeSpan(local.Hour, local.Minute, local.Second);
                    HasTimeAndPlace = true;
                }

                if (ge.HasPollRef)
                {
                    PollRef = new AnyRef<Poll>
                    {
                        Identifier = ge.PollRef,
                    };
                    HasPoll = true;
                }
            }

            public GameEvent ToGameEvent()
            {
                var ge = new GameEvent
                {
                    Title = Title,
                    Decription = Description,
                    Visibility = Visibility,
                    Location = PlacementDescription,
                };

                // Ref is set only when editing, so a new event goes out with the default Ref.
                if (ExistingRef.HasValue)
                    ge.Ref = ExistingRef.Value;

                // A poll ref left on the form while HasPoll is off is not sent.
                if (HasPoll is true && PollRef is not null)
                {
                    ge.PollRef = PollRef.Identifier;
                }

                // With 'When & where' off, no timestamp is set, though Location is copied either
                // way.
                if (HasTimeAndPlace)
                {
                    ge.Timestamp = ToProtoTimestamp(Date, Time);
                }
                return ge;
            }


            public List<string> ValidateOptionals()
            {
                List<string> errors = new List<string>();
                // A date and a time are only required while 'When & where' is on; an empty list
                // means the form may be saved.
                if (HasTimeAndPlace)
                {
                    if (!Date.HasValue)
                        errors.Add("Please provide a date for the event, or toggle 'When & where' off");

                    if (!Time.HasValue)
                        errors.Add("Please provide the time of the event, or toggle 'When & where' off");

                }

                return errors;
            }
        }
    }
}
