/*
 * Shows a fixed list of onboarding missions, each with a pending title, a done title and an HTML
 * description, and records progress on a shared tutorial tracker. OnInitialized fetches the
 * tracker and fills the profile and community links into the descriptions. It then starts the
 * completion check, which reads the current user, the account's friends and the collection, and
 * marks at most one step on the tracker.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Services; 
using Pelratia.Client.Shared.Contexts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace Pelratia.Client.Components.Tutorial;

[Authorize]
public partial class TutorialComponent
{
//     - `{0}` - The shareable URL to the account
// - `{1}` - The URL to the discord
    private List<TutorialMission> missions = new() {new TutorialMission
    {
        Title = "👉 Add games to your collection",
        DoneTitle = "Quite the collector ✔",
        Description = "Everything on <b>PelraTia</b>.example is centered around your board game collection." +
                      "<br />Navigate to the <u><a href='/collection'>collection tab</a></u> using the menu on the right and start adding the games you own." +
                      "<br />You can also <u><a href='/import'>import directly from BoardGameGeek</a></u> if you have an account there.",
    },
        new TutorialMission
        {
            Title = "👉 Check out your public profile",
            DoneTitle = "Checked out your public profile ✔",
            Description = "You can share your collection with friends, family or even strangers on the internet." +
                          "<br />People with this link will be able to search in your entire collection. No account required!" +
                          "<br />Your public profile can be found at <u><a href='{0}'><b>PelraTia</b>.example/{0}</a></u> - the link can also be found in the menu."
        },
        new TutorialMission
        {
            Title = "👉 Make a friend",
            DoneTitle = "Better with friends ✔",
            Description = "Board games are better with friends! Friends can search in each other's collections to find the perfect game to play." +
                          "<br />You can add new friends from their public profiles. Everyone with an account on <b>PelraTia</b>.example can apply to be your friend." +
                          "<br />Head over to <u><a href='/friends'>the friend section</a></u> I bet someone wants to be your friend already!"
        },
        new TutorialMission
        {
            Title = "👉 Perform an advanced search",
            DoneTitle = "MSc in Advanced Search™ ✔",
            Description = "Playing with John and Beatrice but only have 15 minutes and feel like rolling dice? We got you covered." +
                          "<br />At the core of <b>PelraTia</b>.example is searching in the combined collections of your friends." +
                          "<br />Try an advanced search that searches in multiple collections at once with a multiple filters."
        },
        new TutorialMission
        {
            Title = "👉 That picture does not look like you?",
            DoneTitle = "Awesome avatar - you look great ✔",
            Description = "We took a wild guess on how you looked when you signed up and we were wrong! You look much greater in realiaty." +
                          "<br />Go to your <u><a href='/account'>account settings</a></u> and pick a new avatar so your friends can recognize you on <b>PelraTia</b>.example" +
                          "<br />Your avatar is used on your public profile and throughout the site - so make sure you pick a nice one."
        },
        new TutorialMission
        {
            Title = "Officially licensed to use PelraTia 🎉",
            DoneTitle = "Officially licensed to use PelraTia ✔",
            Description = "You have officially completed your training at the <b>PelraTia</b>.example academy! Your diploma should arrive shortly." +
                          "<br />Feel free to brag about it to friends. Consider joining our <u><a href='{1}'>Discord community</a></u> to report bugs and share your ideas" +
                          "<br />These secret missions will self-destruct on your next login!"
        }};

    [Inject] private AccountManager accountManager { get; set; } = default!;
    [Inject] private ICollectionManager collectionManager { get; set; } = default!;
    /// <summary>
    /// Null until OnInitialized assigns it.
    /// </summary>
    private TutorialTracker? tracker;

    
    internal class TutorialMission
    {
        public string Title { get; set; } = string.Empty;
        public string DoneTitle { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
    }

    protected override void OnInitialized()
    {
        // Fetched first because DetectCompletedQuests, started at the end of this method,
        // dereferences it with !.
        tracker = TutorialTracker.GetInstance();
        
        string accountLink = accountManager.ProfileLink();
        string discordLink = "https://discord.gg/INVITE_CODE";
        
        foreach (var mission in missions)
        {
            // Every description gets both arguments, and those without placeholders come back
            // unchanged. The profile mission uses {0} twice, so the returned profile link fills
            // both its href and its visible text.
            mission.Description = string.Format(mission.Description, accountLink, discordLink);
        }
        
        // The returned task is not awaited, so OnInitialized returns and the first render happens
        // while the collection lookup may still be pending.
        DetectCompletedQuests();
    }

    private async Task DetectCompletedQuests()
    {
        // Checks run from the most advanced step down, and only the first match marks the tracker.
        // An image that does not contain the user's name marks up to UpdatedAvatar; otherwise any
        // friend marks up to AddedFriend; otherwise a non-empty collection marks up to
        // CollectionCreated. With no current user the comparison is null == false, which is false,
        // so the friend check runs next.
        if (GlobalState.CurrentUser?.Image.Contains(GlobalState.CurrentUser.Name) == false)
        {
            tracker!.MarkTill(TutorialTracker.TutorialStep.UpdatedAvatar);
        } else if (accountManager.Friends.Any())
        {
            tracker!.MarkTill(TutorialTracker.TutorialStep.AddedFriend);
        } else if ((await collectionManager.Get(false)).Any())
        {
            tracker!.MarkTill(TutorialTracker.TutorialStep.CollectionCreated);
            // The first two branches finish synchronously inside OnInitialized, before the first
            // render. This branch resumes after an await, so it requests a re-render to show the
            // marked step.
            StateHasChanged();
        }
    }
}
