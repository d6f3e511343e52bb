/*
 * Shows one hauling list chosen by the URL slug, with a subtitle naming its game event.
 * OnParametersSetAsync turns the slug into a list ref, fetches the list through the hauling
 * service, then fetches the event title and clears the loading flag. BuildRenderTree renders a
 * spinner while that flag is set, and otherwise a header plus the list component. Remote failures
 * raised as RpcException become error notifications instead of exceptions, leaving the list null
 * or the title "<unknown>".
 */
using Grpc.Core;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Fragments;
using Pelratia.Client.Layouts;
using Pelratia.Client.Modules.Hauling.Components;
using Pelratia.Client.Modules.Hauling.Service;
using Pelratia.Client.Services;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Pelratia.Client.Modules.Hauling.Pages;

[Authorize]
[AllowAnonymous]
[Layout(typeof(CenterLayout))]
[Route("/haul")]
[Route("/haul/{Slug}")]
public class HaulingListPage : ComponentBase
{
	/// <summary>
	/// Used both in the browser tab title and in the visible header.
	/// </summary>
	private const string PageHeading = "Hauling List";

	#region Injection
	[Inject] Shared.Contexts.ThemeSwitcher themeSwitcher { get; set; } = default!;

	[Inject]
	NavigationManager NavManager { get; set; } = default!;

	[Inject]
	IHaulingListService ListService { get; set; } = default!;

	[Inject]
	IGameEventsService GameEventService { get; set; } = default!;

	[Inject]
	INotificationService notification { get; set; } = default!;
	#endregion

	#region URI Parameters
	/// <summary>
	/// The identifier of the hauling list to show. This is deserialized from the URL.
	/// </summary>
	[Parameter]
	public string Slug { get; set; } = string.Empty;
	#endregion

	/// <summary>
	/// Stays null when no slug is given or the fetch fails; the grid then renders with no list
	/// inside.
	/// </summary>
	public HaulingList? HaulingList { get; set; }

	/// <summary>
	/// Starts true so that the first render, made before any fetch completes, shows the spinner.
	/// </summary>
	private bool isLoading = true;
	/// <summary>
	/// Placeholder shown in the subtitle until a title is loaded; it is kept if no list is loaded.
	/// </summary>
	private string eventTitle = "The Game Event";

	protected override async Task OnParametersSetAsync()
	{
		// A blank slug skips fetching, so HaulingList keeps whatever value it held before, which
		// is null on first load.
		if (!string.IsNullOrWhiteSpace(Slug))
		{
			IRef<HaulingList> listRef = StableTextRef.FromUrlIdentifier<HaulingList>(Slug);
			HaulingList = await FetchList(listRef);
		}

		if (HaulingList is not null)
		{
			// The loaded list itself is passed as the event reference.
			eventTitle = await LoadGameEventTitle(HaulingList);
		}

		// Cleared even when no slug was given, so the page leaves the spinner in every case.
		isLoading = false;
	}

	private async Task<HaulingList?> FetchList(IRef<HaulingList> listRef)
	{
		HaulingList? list = null;
		try
		{
			isLoading = true;

			// Only RpcException is caught; any other exception propagates out of
			// OnParametersSetAsync.
			list = await ListService.GetList(listRef);
		}
		catch (RpcException rpcException)
		{
			notification.Error("Unable to fetch HaulingList", rpcException);
		}
		finally
		{
			// Runs on success and failure alike, so the flag never stays set after this call.
			isLoading = false;
		}

		return list;
	}

	/// <summary>
	/// Performs a remote GameEvents.Get() in order to extract the GameEvent's title
	/// </summary>
	/// <param name="eventRef">A ref to a GameEvent.</param>
	/// <returns>The game event's display title or "<unknown>" on failure.</returns>
	private async Task<string> LoadGameEventTitle(IRef<GameEvent> eventRef)
	{
		try
		{
			GameEvent gameEvent = await GameEventService.Get(eventRef);
			return gameEvent.Title;
		}
		catch (RpcException gameEventNotFound)
		{
			notification.Error("Couldn't load game event title", gameEventNotFound);
			return "<unknown>";
		}
	}

	/// <summary>
	/// Sequence numbers are fixed literals because Blazor's diffing expects each source position to
	/// keep the same number across renders.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
			titleBuilder.AddContent(2, $"{PageHeading} | IXVOVEL")));
		builder.CloseComponent();

		// The early return skips the header and grid, so only the page title and the spinner are
		// emitted.
		if (isLoading)
		{
			RenderLoadingIndicator(builder);
			return;
		}

		builder.OpenComponent<ResponsiveHeader>(10);
		builder.AddAttribute(11, "Title", PageHeading);
		builder.AddAttribute(12, "SubTitle", $"Coordinate who brings what for '{eventTitle}'");
		builder.CloseComponent();
		builder.AddMarkupContent(13, "\n    ");

		builder.OpenComponent<MudGrid>(14);
		builder.AddAttribute(15, "Spacing", 3);
		builder.AddAttribute(16, "ChildContent", (RenderFragment)(gridBuilder =>
		{
			gridBuilder.OpenComponent<MudItem>(17);
			gridBuilder.AddAttribute(18, "xs", 12);
			gridBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(itemBuilder =>
			{
				// Null when the fetch failed or no slug was given; then there is no list to show.
				if (HaulingList is null)
					return;
				itemBuilder.OpenComponent<HaulingListComponent>(20);
				itemBuilder.AddAttribute(21, "List", HaulingList);
				itemBuilder.CloseComponent();
			}));
			gridBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Its numbers, 30 to 49, sit apart from those in BuildRenderTree, since both write into the
	/// same builder.
	/// </summary>
	private static void RenderLoadingIndicator(RenderTreeBuilder builder)
	{
		builder.OpenComponent<CenteringBox>(30);
		builder.AddAttribute(31, "Class", "ma-10");
		builder.AddAttribute(32, "Style", $"color:{Colors.Gray.Lighten1};");
		builder.AddAttribute(33, "ChildContent", (RenderFragment)(boxBuilder =>
		{
			boxBuilder.OpenComponent<MudText>(34);
			boxBuilder.AddAttribute(35, "Typo", Typo.h3);
			boxBuilder.AddAttribute(36, "Class", "pb-4");
			boxBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(textBuilder =>
				textBuilder.AddMarkupContent(38, "(￣ー￣)")));
			boxBuilder.CloseComponent();
			boxBuilder.AddMarkupContent(39, "\n        ");

			boxBuilder.OpenComponent<MudText>(40);
			boxBuilder.AddAttribute(41, "Typo", Typo.body1);
			boxBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(textBuilder =>
				textBuilder.AddContent(43, "Fetching list...")));
			boxBuilder.CloseComponent();
			boxBuilder.AddMarkupContent(44, "\n        ");

			boxBuilder.OpenComponent<MudProgressCircular>(45);
			boxBuilder.AddAttribute(46, "Class", "mt-4");
			boxBuilder.AddAttribute(47, "Color", Color.Primary);
			boxBuilder.AddAttribute(48, "Size", Size.Large);
			boxBuilder.AddAttribute(49, "Indeterminate", true);
			boxBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
