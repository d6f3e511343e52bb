/*
 * Searches users for a typed query and lists each match as a clickable row with its avatar, name
 * and a FriendButton. The text field debounces input by searchInterval milliseconds and then calls
 * HandleIntervalElapsed, which filters short or repeated queries before Search asks AccountManager
 * for matches. Search shows a progress bar while loading and uses a run counter so only the newest
 * reply replaces the list. Clicking a row opens that user's profile, and friend changes from any
 * row are passed up through FriendStateChanged.
 */
using Grpc.Core;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Components.Friends;

[Authorize]
public class FriendSearchComponent : ComponentBase
{
    /// <summary>
    /// Bound to the text field through Value and ValueChanged; the search itself uses the debounced
    /// argument, not this field.
    /// </summary>
    private string searchString = "";
    /// <summary>
    /// Passed as DebounceInterval, so a query is sent one second after typing stops.
    /// </summary>
    private double searchInterval = 1000.0;

    private ICollection<User> matches = new List<User>();
    /// <summary>
    /// The last query sent, which IsValidQuery uses to skip resending the same text; reset to null
    /// after a failed search.
    /// </summary>
    private string? lastSearch;
    private bool loading = false;
    /// <summary>
    /// Increased by each Search; a search whose number no longer matches has been overtaken by a
    /// newer one.
    /// </summary>
    private int searchRun;

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; } = null!;

    [Inject]
    private INotificationService notification { get; set; } = null!;

    [Inject]
    private AccountManager accountManager { get; set; } = null!;

    [Inject]
    private NavigationManager navManager { get; set; } = null!;

    [Parameter]
    public EventCallback<User> FriendStateChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Justify", Justify.Center);
        builder.AddAttribute(2, "Spacing", 3);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(4);
            grid.AddAttribute(5, "xs", 12);
            grid.AddAttribute(6, "sm", 12);
            grid.AddAttribute(7, "ChildContent", (RenderFragment)(searchItem =>
            {
                searchItem.OpenComponent<MudTextField<string>>(8);
                searchItem.AddAttribute(9, "Placeholder", "Search users...");
                searchItem.AddAttribute(10, "Variant", Variant.Outlined);
                searchItem.AddAttribute(11, "Adornment", Adornment.End);
                searchItem.AddAttribute(12, "AdornmentIcon", Icons.Material.Filled.Search);
                // MudBlazor raises OnDebounceIntervalElapsed with the current text once the value
                // has stopped changing for the interval.
                searchItem.AddAttribute(13, "DebounceInterval", searchInterval);
                searchItem.AddAttribute(14, "OnDebounceIntervalElapsed", EventCallback.Factory.Create<string>(this, HandleIntervalElapsed));
                searchItem.AddAttribute(15, "Value", searchString);
                // Storing the value keeps the field's text in step with searchString across
                // re-renders.
                searchItem.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { searchString = value; }));
                searchItem.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(17, "\n    \n    ");
            grid.OpenComponent<MudItem>(18);
            grid.AddAttribute(19, "xs", 12);
            grid.AddAttribute(20, "ChildContent", (RenderFragment)(resultsItem =>
            {
                resultsItem.OpenComponent<MudGrid>(21);
                resultsItem.AddAttribute(22, "Spacing", 1);
                resultsItem.AddAttribute(23, "ChildContent", (RenderFragment)(results =>
                {
                    // While a search runs, the old matches are hidden behind a progress bar rather
                    // than shown beside it.
                    if (loading)
                    {
                        results.OpenComponent<MudProgressLinear>(24);
                        results.AddAttribute(25, "Indeterminate", true);
                        results.AddAttribute(26, "Class", "my-4");
                        results.CloseComponent();
                    }
                    else
                    {
                        // Each foreach iteration has its own user variable, so a row's click
                        // lambda and FriendButton keep that row's user.
                        foreach (var user in matches)
                        {
                            results.OpenComponent<MudItem>(27);
                            results.AddAttribute(28, "xs", 12);
                            results.AddAttribute(29, "md", 6);
                            results.AddAttribute(30, "ChildContent", (RenderFragment)(userItem =>
                            {
                                userItem.OpenComponent<MudPaper>(31);
                                userItem.AddAttribute(32, "Elevation", 0);
                                userItem.AddAttribute(33, "ChildContent", (RenderFragment)(paper =>
                                {
                                    paper.OpenComponent<MudButton>(34);
                                    paper.AddAttribute(35, "Class", "pa-4 mud-width-full");
                                    paper.AddAttribute(36, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick(user)));
                                    paper.AddAttribute(37, "ChildContent", (RenderFragment)(button =>
                                    {
                                        button.OpenElement(38, "div");
                                        button.AddAttribute(39, "class", "d-flex flex-row align-center");
                                        button.OpenComponent<MudAvatar>(40);
                                        button.AddAttribute(41, "ChildContent", (RenderFragment)(avatar =>
                                        {
                                            // Sequence numbers restart at 0 here because this
                                            // RenderFragment builds its own frame range.
                                            avatar.OpenComponent<MudImage>(0);
                                            avatar.AddAttribute(1, "Src", user.Image);
                                            avatar.CloseComponent();
                                        }));
                                        button.AddAttribute(42, "Size", Size.Medium);
                                        button.AddAttribute(43, "Class", "mr-3");
                                        button.CloseComponent();
                                        button.AddMarkupContent(44, "\n                                    ");
                                        button.OpenComponent<MudText>(45);
                                        button.AddAttribute(46, "Class", "px-2");
                                        button.AddAttribute(47, "ChildContent", (RenderFragment)(text =>
                                        {
                                            text.OpenElement(48, "b");
                                            text.AddContent(49, user.Name);
                                            text.CloseElement();
                                        }));
                                        button.CloseComponent();
                                        button.CloseElement();
                                        button.AddMarkupContent(50, "\n                                ");
                                        button.OpenElement(51, "div");
                                        button.AddAttribute(52, "class", "d-flex flex-row align-center ml-auto");
                                        button.OpenComponent<FriendButton>(53);
                                        button.AddAttribute(54, "User", user);
                                        // Every row's FriendStateChanged goes to one handler,
                                        // which re-renders this list and forwards the user.
                                        button.AddAttribute(55, "FriendStateChanged", EventCallback.Factory.Create<User>(this, OnFriendStateChanged));
                                        button.CloseComponent();
                                        button.CloseElement();
                                    }));
                                    paper.CloseComponent();
                                }));
                                userItem.CloseComponent();
                            }));
                            results.CloseComponent();
                        }
                    }
                }));
                resultsItem.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void OnClick(User user)
    {
        // A null user leads nowhere; otherwise the profile route is built from the user's stable
        // text identifier.
        if (user is null)
        {
            return;
        }
        navManager.NavigateTo($"profile/{user.StableTextIdentifier()}");
    }

    /// <summary>
    /// Re-renders the list, and hands the change on to the parent, whose own lists of friends and
    /// requests change with it.
    /// </summary>
    private Task OnFriendStateChanged(User user)
    {
        StateHasChanged();
        return FriendStateChanged.InvokeAsync(user);
    }

    /// <summary>
    /// Example: "ab" is ignored as too short; a pause after "abc" sends it, and returning to "abc"
    /// after further edits sends nothing new.
    /// </summary>
    private async Task HandleIntervalElapsed(string query)
    {
        if (IsValidQuery(query))
        {
            await Search(query);
        }
    }

    private async Task Search(string query)
    {
        // Setting loading before the first await lets the progress bar render while the request is
        // pending.
        loading = true;
        // Recorded before the call, so the same text is refused again even while this search is
        // still running.
        lastSearch = query;
        // Only the latest search may store its reply and clear loading; an older one that
        // finishes later is dropped.
        var run = ++searchRun;
        // Example: "abc" takes run 1 and "abcd" takes run 2; if run 1 returns last, 1 differs from
        // 2 and its result is dropped.
        try
        {
            // The second argument caps results at 24. The call replaces the whole list.
            var found = await accountManager.SearchUsers(query, 24);
            if (run != searchRun) return;
            matches = found;
        }
        catch (RpcException ex)
        {
            // A stale failure returns here without showing an error or clearing lastSearch,
            // leaving both to the newest run.
            if (run != searchRun) return;
            // A failed query may be sent again.
            lastSearch = null;
            notification.Error("Failed to search users", ex);
        }
        // Only the latest run reaches this line, so loading stays true while a newer search is
        // still pending.
        loading = false;
    }

    private bool IsValidQuery(string? query)
    {
        // A null query counts as length 0 and fails the three-character minimum.
        return (query?.Length ?? 0) >= 3 && query != lastSearch;
    }
}
