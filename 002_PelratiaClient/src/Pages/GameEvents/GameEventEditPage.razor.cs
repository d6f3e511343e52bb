/*
 * Creates or edits a game event, reached through two route prefixes for each mode. On
 * initialization it requires a signed-in profile, then, when a slug is present, decodes it into an
 * event reference and loads that event; with no slug the page keeps a fresh empty event. Rendering
 * shows skeleton placeholders while loading, then a title row and an EditGameEvent form bound to
 * the GameEvent property. The form's Saved and Cancelled callbacks come back to this page, which
 * saves through the service or simply navigates away.
 */
using Grpc.Core;
using Pelratia.Client.Components.GameEvents;
using Pelratia.Client.Layouts;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Pages.GameEvents;

[Authorize]
[Layout(typeof(CenterLayout))]
[Route("/event/create")]
[Route("/gamevent/create")]
[Route("/event/edit/{Slug}")]
[Route("/gamevent/edit/{Slug}")]
public class GameEventEditPage : ComponentBase
{
	private const string EditIcon = Icons.Material.Filled.Edit;

	[Inject] private ThemeSwitcher themeSwitcher { get; set; } = null!;

	[Inject] private AccountManager AccountManager { get; set; } = null!;

	[Inject] private NavigationManager NavManager { get; set; } = null!;

	[Inject] private IGameEventsService Service { get; set; } = null!;

	[Inject] private INotificationService notification { get; set; } = null!;

	[Parameter]
	public string Slug { get; set; } = string.Empty;

	/// <summary>
	/// The create routes have no Slug segment, so Slug keeps its empty default and the title reads
	/// "Create event".
	/// </summary>
	public string PageTitle =>
		string.IsNullOrEmpty(Slug) ?
		"Create event" :
		"Edit event";

	/// <summary>
	/// Starts true so that the first render, which happens before OnInitializedAsync finishes
	/// awaiting, shows skeletons instead of a form for an empty event.
	/// </summary>
	private bool isLoading = true;

	public GameEvent GameEvent { get; set; } = new();

	protected override async Task OnInitializedAsync()
	{
		if (AccountManager.Profile == null)
		{
			notification.Error("Must be signed in to edit game events");
			NavManager.NavigateTo("login");
			// The early return leaves isLoading true, so the skeletons stay in place while the
			// redirect to login happens.
			return;
		}

		// Check if an existing event is being edited
		if (!String.IsNullOrWhiteSpace(Slug))
		{
			// Decoding runs outside LoadEvent's try block, so only failures from Service.Get are
			// turned into a notification.
			var eventRef = StableTextRef.DecodeGameEvent(Slug);
			GameEvent = await LoadEvent(eventRef);
		}

		isLoading = false;
	}

	private async Task<GameEvent> LoadEvent(IRef<GameEvent> eventRef)
	{
		try
		{
			// On failure this returns the current GameEvent, still the empty one from the property
			// initializer, so the form opens blank rather than the page failing.
			return await Service.Get(eventRef);
		}
		catch
		{
			notification.Error($"Could not load event '{(Slug ?? "<unknown>")}'");
			return GameEvent;
		}
	}

	private async Task OnSaveClick(GameEvent gameEvent)
	{
		try
		{
			// The slug is encoded from the event that Update returns, not from the argument passed
			// in.
			var savedEvent = await Service.Update(gameEvent);

			// Convert event to a form used for permalinks
			var slug = StableTextRef.EncodeGameEvent(savedEvent);

			NavManager.NavigateTo($"event/{slug}");
		}
		catch
		{
			// Any exception from the update or the encoding ends here, so the page stays on the
			// form and keeps the user's input.
			notification.Error("Encountered and error when saving the event!");
		}
	}

	private void OnCancelClick()
	{
		NavManager.NavigateTo("event");
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
		// The sequence numbers are fixed per source position; Blazor's diffing matches frames by
		// these numbers, so they must stay constant and unique.
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
		{
			titleBuilder.AddContent(2, $"{PageTitle} | IXVOVEL");
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\n\n");

		builder.OpenComponent<MudGrid>(4);
		builder.AddAttribute(5, "Spacing", 3);
		builder.AddAttribute(6, "ChildContent", (RenderFragment)(gridBuilder =>
		{
			// The early return means only the skeleton item is emitted while loading; the header
			// and form frames use sequence numbers from 18 onward.
			if (isLoading)
			{
				gridBuilder.OpenComponent<MudItem>(7);
				gridBuilder.AddAttribute(8, "xs", 12);
				gridBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(itemBuilder =>
				{
					itemBuilder.OpenComponent<MudSkeleton>(10);
					itemBuilder.AddAttribute(11, "Height", "100px");
					itemBuilder.CloseComponent();
					itemBuilder.AddMarkupContent(12, "\n            ");
					itemBuilder.OpenComponent<MudSkeleton>(13);
					itemBuilder.AddAttribute(14, "Height", "140px");
					itemBuilder.CloseComponent();
					itemBuilder.AddMarkupContent(15, "\n            ");
					itemBuilder.OpenComponent<MudSkeleton>(16);
					itemBuilder.AddAttribute(17, "Height", "120px");
					itemBuilder.CloseComponent();
				}));
				gridBuilder.CloseComponent();
				return;
			}

			gridBuilder.OpenComponent<MudItem>(18);
			gridBuilder.AddAttribute(19, "xs", 12);
			gridBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(itemBuilder =>
			{
				itemBuilder.OpenElement(21, "div");
				itemBuilder.AddAttribute(22, "class", "d-flex flex-row align-center justify-center pa-2");
				itemBuilder.AddAttribute(23, "style", "width: 100%");

				itemBuilder.OpenComponent<MudText>(24);
				itemBuilder.AddAttribute(25, "Typo", Typo.h3);
				itemBuilder.AddAttribute(26, "Align", Align.Center);
				itemBuilder.AddAttribute(27, "Color", Color.Primary);
				itemBuilder.AddAttribute(28, "Class", "mb-2");
				itemBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(textBuilder =>
				{
					textBuilder.AddContent(30, PageTitle);
				}));
				itemBuilder.CloseComponent();
				itemBuilder.AddMarkupContent(31, "\n                ");

				itemBuilder.OpenComponent<MudIcon>(32);
				itemBuilder.AddAttribute(33, "Icon", EditIcon);
				itemBuilder.AddAttribute(34, "Class", "ml-4");
				itemBuilder.AddAttribute(35, "Size", Size.Large);
				itemBuilder.AddAttribute(36, "Color", Color.Primary);
				itemBuilder.CloseComponent();

				itemBuilder.CloseElement();
			}));
			gridBuilder.CloseComponent();
			gridBuilder.AddMarkupContent(37, "\n        \n        ");

			gridBuilder.OpenComponent<MudItem>(38);
			gridBuilder.AddAttribute(39, "xs", 12);
			gridBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(itemBuilder =>
			{
				itemBuilder.OpenComponent<EditGameEvent>(41);
				itemBuilder.AddAttribute(42, "GameEvent", GameEvent);
				// Passing this as the receiver makes the page re-render after OnSaveClick's task
				// completes, so an error notification or navigation is reflected.
				itemBuilder.AddAttribute(43, "Saved", EventCallback.Factory.Create<GameEvent>(this, OnSaveClick));
				itemBuilder.AddAttribute(44, "Cancelled", EventCallback.Factory.Create(this, OnCancelClick));
				itemBuilder.CloseComponent();
			}));
			gridBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
