/*
 * Blazor component for attaching a poll. It renders one of three states: a progress bar while
 * `isLoading` is set, a toolbar with a delete button once a poll is loaded, or an embedded
 * `GamePollForm`. On start it loads the poll named by `PollRef`, if there is one. Form submission
 * and deletion both go through `LoadWrap`, which raises `isLoading` around the service call.
 * Afterwards they update `poll` and `PollRef` and raise `PollRefChanged`, so a parent bound to
 * `PollRef` sees the new reference or null.
 */
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Components.GamePoll;

[Authorize]
public class GamePollAttachment : ComponentBase
{
    private const string DeleteIcon = Icons.Material.Filled.Delete;

    [Inject] private IGamePollService         Service { get; set; }
    [Inject] private ThemeSwitcher            themeSwitcher { get; set; }
    [Inject] private INotificationService     notification { get; set; }
    /// <summary>
    /// Starts true so the first render shows the progress bar until `OnInitializedAsync` finishes.
    /// </summary>
    private          bool                     isLoading = true;
    private          IPoll                    poll;
    /// <summary>
    /// Set by the reference capture in `BuildRenderTree` only when the form branch is rendered.
    /// </summary>
    private          GamePollForm             pollFormRef;

    [Parameter]
    public IRef<Poll> PollRef { get; set; }

    [Parameter]
    public EventCallback<IRef<Poll>> PollRefChanged { get; set; }

    /// <summary>
    /// Chooses between the attached-poll toolbar and the form in `BuildRenderTree`.
    /// </summary>
    private bool hasPoll => poll != null;

    protected override async Task OnInitializedAsync()
    {
        // Without a reference nothing is fetched, `poll` stays null, and the form is shown.
        if (PollRef != null)
            poll = await Service.Get(PollRef);
        isLoading = false;
    }

    /// <summary>
    /// Lets a parent ask the embedded form to create its poll; yields null when no form has been
    /// rendered yet.
    /// </summary>
    public async Task<IPoll> TryCreateExternal()
    {
        if (pollFormRef == null)
            return null;
        return await pollFormRef.TryCreateExternal();
    }

    private async Task OnPollFormSubmitted(IRef<Poll> newPollRef)
    {
        if (newPollRef == null)
            return;
        // The current poll is the fallback, so an `RpcException` leaves the displayed state
        // unchanged.
        this.poll = await LoadWrap(Service.Get(newPollRef), poll);
        if (poll != null)
        {
            // The loaded poll itself is stored as the reference.
            this.PollRef = poll;
            await PollRefChanged.InvokeAsync(poll);
        }
    }

    private void OnEditClick()
    {}

    /// <summary>
    /// Returning a Task, it takes the Task overload of EventCallback.Factory.Create, so the
    /// component renders again once the deletion is done.
    /// </summary>
    private async Task OnDeleteClick()
    {
        if (!hasPoll)
            return;
        // A failed call counts as not deleted, so the toolbar stays.
        bool wasDeleted = await LoadWrap(Service.Delete(PollRef), false);
        if (wasDeleted)
        {
            poll = null;
            // The event no longer carries the poll; saving it with a poll attaches a new one.
            PollRef = null;
            // Null tells a bound parent that no poll is attached any more.
            await PollRefChanged.InvokeAsync(null);
        }
    }

    /// <summary>
    /// The task is already running when passed in; this only awaits it. Only `RpcException` is
    /// caught; it is reported through the notification service and `fallbackValue` is returned
    /// instead.
    /// </summary>
    private async Task<T> LoadWrap<T>(Task<T> task, T fallbackValue)
    {
        isLoading = true;
        T result = fallbackValue;
        try
        {
            result = await task;
        }
        catch (Grpc.Core.RpcException ex)
        {
            notification.Error("An error occured!", ex);
        }
        isLoading = false;
        return result;
    }
    
    /// <summary>
    /// Same as the generic overload, for calls without a result.
    /// </summary>
    private async Task LoadWrap(Task task)
    {
        isLoading = true;
        try
        {
            await task;
        }
        catch (Grpc.Core.RpcException ex)
        {
            notification.Error("An error occured!", ex);
        }
        isLoading = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (isLoading)
        {
            // Sequence numbers are fixed constants per call site, as the renderer diffs by them.
            builder.OpenComponent<MudProgressLinear>(0);
            builder.AddAttribute(1, "Indeterminate", true);
            builder.AddAttribute(2, "Color", Color.Primary);
            builder.AddAttribute(3, "Class", "my-4");
            builder.CloseComponent();
            return;
        }

        if (hasPoll)
        {
            builder.OpenComponent<MudToolBar>(4);
            builder.AddAttribute(5, "Gutters", false);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<MudText>(7);
                toolbar.AddAttribute(8, "Typo", Typo.body2);
                toolbar.AddAttribute(9, "Class", "px-2");
                toolbar.AddAttribute(10, "Color", Color.Dark);
                toolbar.AddAttribute(11, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(12, "<i>Poll has been attached. A Result preview will appear on the event</i>");
                }));
                toolbar.CloseComponent();
                toolbar.AddMarkupContent(13, "\n        ");
                toolbar.OpenComponent<MudSpacer>(14);
                toolbar.CloseComponent();
                toolbar.AddMarkupContent(15, "\n        ");
                toolbar.OpenComponent<MudTooltip>(16);
                toolbar.AddAttribute(17, "Text", "Delete poll");
                toolbar.AddAttribute(18, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudIconButton>(19);
                    tooltip.AddAttribute(20, "Icon", DeleteIcon);
                    tooltip.AddAttribute(21, "Color", Color.Error);
                    // A click deletes through `OnDeleteClick`, which returns early when no poll is
                    // loaded.
                    tooltip.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnDeleteClick));
                    tooltip.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<GamePollForm>(23);
        builder.AddAttribute(24, "PollRef", PollRef);
        // `EmbedMode` is passed so the form renders inside this component; `PollRef` here is null
        // or a reference that did not resolve to a poll.
        builder.AddAttribute(25, "EmbedMode", true);
        // Keeps the instance so `TryCreateExternal` can forward to it.
        builder.AddComponentReferenceCapture(26, value => pollFormRef = (GamePollForm)value);
        builder.CloseComponent();
    }
}
