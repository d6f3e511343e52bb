/*
 * Lists the signed-in user's active game polls in a MudBlazor table, under a title and an info
 * alert that links to events. OnInitializedAsync fetches a ClientPollIndex from the poll service
 * once. The clientPollRefs property flattens that index into table rows, and isLoading drives the
 * table's loading state until the fetch returns. From each row the user can copy a share URL built
 * from the poll's text identifier to the clipboard, or open that poll's results page. The render
 * tree is written by hand in BuildRenderTree, which passes header, row and empty-state fragments
 * to the table.
 */
using Pelratia.Client.Layouts;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;

namespace Pelratia.Client.Pages.Polls;

[Authorize]
[Layout(typeof(CenterLayout))]
[Route("/poll")]
public class GamePollOverviewPage : ComponentBase
{
    /// <summary>
    /// Starts true so the first render, which Blazor runs before the awaited fetch finishes, shows
    /// the table's loading indicator; it is cleared only after ActivePolls returns, so if that call
    /// throws it stays true.
    /// </summary>
    private bool isLoading = true;
    [Inject]
    private IJSRuntime JS { get; set; }
    [Inject]
    NavigationManager navManager { get; set; }
    [Inject]
    IGamePollService service { get; set; }
    [Inject]
    ThemeSwitcher themeSwitcher { get; set; }
    [Inject]
    INotificationService notification { get; set; }

    ClientPollIndex? index { get; set; }
    /// <summary>
    /// Rows are the created polls followed by the participating ones; Concat does not remove
    /// duplicates, so a poll in both lists shows twice. A null index yields no rows.
    /// </summary>
    IEnumerable<ClientPollRef> clientPollRefs => index is null ? Enumerable.Empty<ClientPollRef>() : index.Value.Created.Concat(index.Value.Participating);

    protected override async Task OnInitializedAsync()
    {
        // Runs once per component instance; Blazor re-renders after this method completes, which
        // picks up the new index and isLoading together.
        index = await service.ActivePolls();
        isLoading = false;
    }
    void OnAddClicked()
    {
        // A relative path, resolved by NavigationManager against the app's base URI.
        navManager.NavigateTo("event");
    }
    void OnResultBtnClicked(ClientPollRef item)
    {
        // Builds the path that GamePollPage's "/poll/{Slug}" route matches, e.g. identifier "abc"
        // gives "poll/abc".
        navManager.NavigateTo($"poll/{item.StableTextIdentifier()}");
    }
    async Task CopyCodeToClipboard(string stableTextIdentifier)
    {
        // The success toast is raised before the clipboard write is awaited.
        notification.Success($"Copied URL for #{stableTextIdentifier} to clipboard.");
        // Uses the browser Clipboard API through JS interop, with the same poll/{identifier} path
        // that the results button opens.
        await JS.InvokeVoidAsync("navigator.clipboard.writeText", $"https://app.example/poll/{stableTextIdentifier}");
    }

    /// <summary>
    /// Each sequence number is fixed to its call site, and Blazor's diffing uses it to match frames
    /// between renders, so numbers must stay constant and never be computed at run time; gaps
    /// between them are harmless.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Game Poll | IXVOVEL")));
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex flex-column my-6");

        builder.OpenComponent<MudText>(6);
        builder.AddAttribute(7, "Typo", Typo.h2);
        builder.AddAttribute(8, "Align", Align.Center);
        builder.AddAttribute(9, "Color", Color.Default);
        builder.AddAttribute(10, "Class", "mb-2");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(12, "Polls 🗳\uFE0F")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(14);
        builder.AddAttribute(15, "Typo", Typo.subtitle1);
        builder.AddAttribute(16, "Align", Align.Center);
        builder.AddAttribute(17, "Color", Color.Primary);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(19, "Vote for games to play with friends - this feature is ");
            text.AddMarkupContent(20, "<b>deprecated</b>.");
        }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenComponent<MudAlert>(22);
        builder.AddAttribute(23, "Severity", Severity.Info);
        builder.AddAttribute(24, "ContentAlignment", HorizontalAlignment.Center);
        builder.AddAttribute(25, "Square", true);
        builder.AddAttribute(26, "ShowCloseIcon", false);
        builder.AddAttribute(27, "Class", "mb-2");
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(alert =>
        {
            alert.AddMarkupContent(29, "Polls are being replaced by ");
            alert.OpenElement(30, "a");
            alert.AddAttribute(31, "href", "event");
            alert.AddMarkupContent(32, "<b>Events</b> - create a new event here!");
            alert.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTable<ClientPollRef>>(34);
        // The table enumerates this sequence when it renders, so a new index shows up on the next
        // render.
        builder.AddAttribute(35, "Items", clientPollRefs);
        builder.AddAttribute(36, "Loading", isLoading);
        builder.AddAttribute(37, "Height", "85vh");
        builder.AddAttribute(38, "Dense", true);
        builder.AddAttribute(39, "Elevation", 0);
        builder.AddAttribute(40, "Striped", false);
        builder.AddAttribute(41, "Breakpoint", Breakpoint.None);
        builder.AddAttribute(42, "HeaderContent", (RenderFragment)BuildHeader);
        builder.AddAttribute(60, "RowTemplate", (RenderFragment<ClientPollRef>)BuildRow);
        builder.AddAttribute(85, "NoRecordsContent", (RenderFragment)BuildNoRecords);
        builder.CloseComponent();
    }

    void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTh>(43);
        builder.AddAttribute(44, "ChildContent", (RenderFragment)(th => th.AddContent(45, "Code")));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(47);
        builder.AddAttribute(48, "Style", "width:100%");
        builder.AddAttribute(49, "ChildContent", (RenderFragment)(th => th.AddContent(50, "Title")));
        builder.CloseComponent();

        builder.OpenComponent<MudTh>(52);
        builder.AddAttribute(53, "Style", "text-align:right");
        builder.AddAttribute(54, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudIconButton>(55);
            th.AddAttribute(56, "Size", Size.Small);
            th.AddAttribute(57, "Icon", Icons.Material.Filled.Add);
            th.AddAttribute(58, "Color", Color.Primary);
            th.AddAttribute(59, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddClicked));
            th.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Returns a new fragment for each row whose lambdas capture that row's item, so each cell's
    /// click handlers act on their own poll.
    /// </summary>
    RenderFragment BuildRow(ClientPollRef item) => builder =>
    {
        builder.OpenComponent<MudTd>(61);
        builder.AddAttribute(62, "DataLabel", "ID");
        builder.AddAttribute(63, "Style", "cursor: pointer;");
        // A plain onclick attribute on the cell rather than a MudTd parameter; clicking the code
        // copies its share URL.
        builder.AddAttribute(64, "onclick", new Func<Task>(() => CopyCodeToClipboard(item.StableTextIdentifier())));
        builder.AddAttribute(65, "ChildContent", (RenderFragment)(cell =>
        {
            cell.AddContent(66, "#");
            cell.AddContent(67, item.StableTextIdentifier());
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(69);
        builder.AddAttribute(70, "DataLabel", "Title");
        builder.AddAttribute(71, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenElement(72, "b");
            cell.AddContent(73, item.Title);
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(75);
        builder.AddAttribute(76, "DataLabel", "Action");
        builder.AddAttribute(77, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudButton>(78);
            cell.AddAttribute(79, "Variant", Variant.Text);
            cell.AddAttribute(80, "EndIcon", Icons.Material.Filled.ChevronRight);
            cell.AddAttribute(81, "Color", Color.Primary);
            // Creating the callback with this as receiver makes the page re-render after the
            // handler runs.
            cell.AddAttribute(82, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnResultBtnClicked(item)));
            cell.AddAttribute(83, "ChildContent", (RenderFragment)(button => button.AddContent(84, "Results")));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// The table shows this when Items is empty, which also covers a null index.
    /// </summary>
    void BuildNoRecords(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(86);
        builder.AddAttribute(87, "Typo", Typo.h3);
        builder.AddAttribute(88, "Class", "pt-8");
        builder.AddAttribute(89, "Style", $"color:{Colors.Gray.Lighten1};");
        builder.AddAttribute(90, "Align", Align.Center);
        builder.AddAttribute(91, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(92, "(⊙_☉)")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(94);
        builder.AddAttribute(95, "Typo", Typo.h5);
        builder.AddAttribute(96, "Class", "pb-8");
        builder.AddAttribute(97, "Style", $"color:{Colors.Gray.Lighten1};");
        builder.AddAttribute(98, "Align", Align.Center);
        builder.AddAttribute(99, "ChildContent", (RenderFragment)(text => text.AddContent(100, "You have no active game polls to show...")));
        builder.CloseComponent();
    }
}
