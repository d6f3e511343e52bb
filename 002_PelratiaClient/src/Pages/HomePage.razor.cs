/*
 * Drives the home page: it preselects the signed-in user for search, then, unless a tutorial is
 * active, builds an announcement list from the user's game events and the announcement fetcher.
 * The first search change after initialization warms the search provider once, while a search
 * click stores the model under the "s" query parameter and moves to the search page. Tiles link to
 * other pages, and the add-game tile opens a dialog before going to the collection page.
 * Dismissing the profile tip writes that choice back into the announcement config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pelratia.Client.AppState;
using Pelratia.Client.Components.Announcements;
using Pelratia.Client.Components.ClientVersion;
using Pelratia.Client.Components.HomeTile;
using Pelratia.Client.Components.SearchConfigurator;
using Pelratia.Client.Model.GameEvents;
using Pelratia.Client.Model.Search;
using Pelratia.Client.Repo;
using Pelratia.Client.Settings;
using Pelratia.Client.Shared;
using Pelratia.Client.Shared.Constants;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Client.Dialogs.AddGame;
using Pelratia.Client.Services;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.WebUtilities;
using MudBlazor;

namespace Pelratia.Client.Pages;

public partial class HomePage : ComponentBase
{
    [Inject]
    private AccountManager accountManager { get; set; }

    [Inject]
    private NavigationManager navManager { get; set; }

    [Inject]
    private ISearchProvider searchProvider { get; set; }

    [Inject]
    private IAnnouncementFetcher announcementFetcher { get; set; }

    [Inject]
    private IConfigProvider<AnnouncementConfig> announcementConfig { get; set; }

    [Inject]
    private ThemeSwitcher themeSwitcher { get; set; }

    [Inject]
    private INotificationService notification { get; set; }

    [Inject]
    private AddGameDialogFactory addGameDialog { get; set; }

    [Inject]
    private IGameEventsService GameEventService { get; set; }

    /// <summary>
    /// Set at the end of OnInitialized; OnSearchChanged ignores calls that arrive before it is
    /// true.
    /// </summary>
    private bool isInitialized;
    /// <summary>
    /// Becomes true after the first search completes, so the provider is searched at most once per
    /// page instance unless that search throws.
    /// </summary>
    private bool hasPopulatedSearchCache = false;

    private bool showTutorial = false;
    private bool showProfileTip = false;

    /// <summary>
    /// Holds the signed-in user, if any, as the starting collection selection.
    /// </summary>
    private HashSet<IRef<Collection>> preselectedCollections = new();
    private List<Announcement> announcements = new();
    private bool isLoadingAnnouncements = true;

    /// <summary>
    /// Only the "Add game" tile sets HasCustomClick, and OnCustomClick matches it by Title, so
    /// renaming that title here breaks the match.
    /// </summary>
    public IEnumerable<HomeTileModel> Tiles { get; set; } = new List<HomeTileModel>
    {
        new HomeTileModel { Title = "Search", Icon = PageIcons.Search, Href = "search", Color = Color.Primary },
        new HomeTileModel { Title = "Add game", Icon = PageIcons.Collection, Href = "collection", Color = Color.Primary, HasCustomClick = true },
        new HomeTileModel { Title = "Public Profile", Icon = PageIcons.Profile, Href = "profile", Color = Color.Primary },
        new HomeTileModel { Title = "Events", Icon = PageIcons.GameEvent, Href = "event", Color = Color.Primary },
        new HomeTileModel { Title = "Friends", Icon = PageIcons.Friends, Href = "friends", Color = Color.Primary },
        new HomeTileModel { Title = "Feedback", Icon = PageIcons.Discord, Href = "https://discord.example/invite", Color = Color.Secondary },
        new HomeTileModel { Title = "Donate", Icon = PageIcons.Donate, Href = "https://donate.example/support", Color = Color.Secondary },
        new HomeTileModel { Title = "About", Icon = PageIcons.About, Href = "about", Color = Color.Secondary }
    };

    /// <summary>
    /// A null account manager or friend request list counts as no requests, and an unset version
    /// flag counts as false.
    /// </summary>
    private bool AnyCustomAnnouncements =>
        showProfileTip ||
        (accountManager?.IncomingFriendRequests?.Any() ?? false) ||
        (ClientVersionComponent.versionUpdated ?? false);

    /// <summary>
    /// Blazor runs this synchronous hook before OnInitializedAsync.
    /// </summary>
    protected override void OnInitialized()
    {
        if (GlobalState.CurrentUser != null)
        {
            preselectedCollections.Add(GlobalState.CurrentUser);
        }

        isInitialized = true;
    }

    protected override async Task OnInitializedAsync()
    {
        // With an active tutorial nothing is loaded, so isLoadingAnnouncements stays true and
        // showProfileTip stays false.
        showTutorial = TutorialTracker.IsTutorialActive(GlobalState.CurrentUser);

        if (!showTutorial)
        {
            await LoadAnnouncements();
        }
    }

    private async Task LoadAnnouncements()
    {
        isLoadingAnnouncements = true;
        // Starts a fresh list on each call. Event announcements come first and fetched ones
        // follow.
        announcements = new List<Announcement>();

        announcements.AddRange(
            await LoadEventAnnouncements()
        );

        announcements.AddRange(
            await announcementFetcher.GetCurrent()
        );

        // A missing setting counts as true, so the tip shows until CloseProfileTip stores false.
        showProfileTip = announcementConfig.Config.ShowProfileTip ?? true;
        isLoadingAnnouncements = false;
    }

    private async Task<List<Announcement>> LoadEventAnnouncements()
    {
        var eventAnnouncements = new List<Announcement>();

        // Anonymous visitors get an empty list and GetIndex is never called.
        if (GlobalState.CurrentUser == null)
        {
            return eventAnnouncements;
        }

        var events = await GameEventService.GetIndex();
        // The window is now plus two days, in local time as the event times are; an attending event
        // shows as upcoming only if it starts after now and before this cutoff.
        var cutoff = DateTime.Now.AddDays(2);

        // Example: at Monday 10:00 the cutoff is Wednesday 10:00, so an event on Tuesday at 18:00
        // is kept and one on Wednesday at 11:00 is dropped. The query is lazy and reads
        // DateTime.Now when AddRange enumerates it.
        IEnumerable<Announcement> upcomingEventAnnouncements =
            events.Attending
                .Where(e => e.Timestamp.ToDateTimeLocal() > DateTime.Now && e.Timestamp.ToDateTimeLocal() < cutoff)
                .Select(
                    e => new Announcement
                    {
                        Title = $"Upcoming event @{e.Timestamp.ToDateTimeLocal():g}",
                        Text = $"The wait is over - your next event happens soon",
                        LinkText = $"Get to it here",
                        LinkUrl = $"event/{StableTextRef.EncodeGameEvent(AnyRef<GameEvent>.Create(e.Ref))}",
                        Type = AnnouncementType.Info
                    }
                );

        IEnumerable<Announcement> invitedEventAnnouncements =
            events.InvitedTo
                .Select(
                    e => new Announcement
                    {
                        Title = $"New game event invite",
                        Text = $"You've been invited to \"{e.Title}\" ",
                        LinkText = $"View event 🔎",
                        LinkUrl = $"event/{StableTextRef.EncodeGameEvent(AnyRef<GameEvent>.Create(e.Ref))}",
                        Type = AnnouncementType.Success
                    }
                );

        // Invitations are added before upcoming events, so they appear first.
        eventAnnouncements.AddRange(invitedEventAnnouncements);
        eventAnnouncements.AddRange(upcomingEventAnnouncements);

        return eventAnnouncements;
    }

    private void CloseProfileTip()
    {
        showProfileTip = false;
        // The modified value is assigned back so the change passes through the provider's Config
        // setter.
        var config = announcementConfig.Config;
        config.ShowProfileTip = false;
        announcementConfig.Config = config;
    }

    private void OnSearchClicked(SearchModel sm)
    {
        // Counts only searches beyond the basics, because && binds tighter than ||. For example,
        // one collection with a player filter gives false, and any single category gives true.
        var usedSearchConfigs =
            sm.Collections.Length > 1 && (sm.Players is not null || sm.Playtime is not null) ||
            sm.Categories.Length + sm.Mechanics.Length + sm.Complexity.Length > 0;

        if (usedSearchConfigs)
        {
            TutorialTracker.TrackProgress(TutorialTracker.TutorialStep.PerformedSearch);
        }

        // The saved value becomes the "s" query parameter, giving a URI like search?s=value.
        var paramValue = StateContainer.Save(sm);

        var newUri = navManager.GetUriWithQueryParameters(
            "search",
            new Dictionary<string, object?>
            {
                ["s"] = paramValue
            }
        );

        // forceLoad false keeps this a client-side navigation with no full page reload.
        navManager.NavigateTo(newUri, forceLoad: false);
    }

    private async Task OnSearchChanged(SearchModel sm)
    {
        // The first change after initialization runs a search, and every later change returns
        // here.
        if (!isInitialized || hasPopulatedSearchCache)
        {
            return;
        }

        await searchProvider.Search(sm);
        hasPopulatedSearchCache = true;
    }

    private void OnCustomClick(HomeTileModel tile)
    {
        // Matching is by title text, so any other custom-click tile does nothing.
        if (tile.Title == "Add game")
        {
            OnAddGameClick();
        }
    }

    private async Task OnAddGameClick()
    {
        await addGameDialog.Show();
        // Runs only after the dialog's Show task completes.
        navManager.NavigateTo("collection");
    }

}
