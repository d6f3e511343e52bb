/*
 * Shows, inside a MudBlazor dialog, who voted for one poll result and at what rank. When
 * parameters are set it fetches all the voting users in one bulk call through the cached user
 * repository and keeps them in a dictionary keyed by user reference. The render tree reads that
 * dictionary once per table row, and until it is filled the table shows its loading state. A
 * summary line above the table gives the game title, vote count and match score, and an
 * empty-state box takes the place of the rows when there are no votes.
 */
using Blazored.LocalStorage;
using Pelratia.Client.AppState;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Model;
using Pelratia.Client.Model.Voting;
using Pelratia.Client.Repo;
using Pelratia.Client.Services;
using Pelratia.Client.Shared;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using MudBlazor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelratia.Client.Dialogs.PollVotes
{
    [Authorize]
    public class PollVotesDialog : ComponentBase
    {
        /// <summary>
        /// Cached repository used here only to turn the user references in Result.Users into User
        /// objects for the name column.
        /// </summary>
        [Inject] private CachedProxyRepo<User> UserRepo { get; set; }
        [CascadingParameter] private MudDialogInstance DialogHandle { get; set; }

        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] private INotificationService notification { get; set; }

        [Parameter, EditorRequired] public Model.Voting.IPollResult Result { get; set; }

        /// <summary>
        /// Voters keyed by their Ref. This is null until OnParametersSetAsync finishes, and the
        /// name cells render empty through the null-conditional lookup until then.
        /// </summary>
        Dictionary<int, User> users;


        /// <summary>
        /// Runs on every parameter change, so a new Result fetches all its users again in a single
        /// GetBulk call. ToDictionary throws if two returned users share the same Ref.
        /// </summary>
        protected override async Task OnParametersSetAsync() {
            var voters = await UserRepo.GetBulk(Result.Users);
            users = voters.ToDictionary(e => e.Ref);
        }

        private void OnCloseClick() {
            DialogHandle.Close(DialogResult.Ok(false));
        }

        /// <summary>
        /// Builds the dialog by hand with RenderTreeBuilder. The integer arguments are sequence
        /// numbers that Blazor's diff uses to match positions between renders, so each call site
        /// keeps its own fixed number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MudDialog>(0);
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(content => {
                content.OpenComponent<MudText>(2);
                content.AddAttribute(3, "ChildContent", (RenderFragment)(text => {
                    text.OpenElement(4, "b");
                    text.AddContent(5, Result.Game.Title);
                    text.CloseElement();
                    text.AddContent(6, " received votes from ");
                    text.OpenElement(7, "b");
                    text.AddContent(8, Result.Votes.Count());
                    text.CloseElement();
                    text.AddContent(9, " ");
                    // Picks the noun from the vote count: 1 vote gives "1 person", while 0 or 3
                    // votes give "0 people" and "3 people".
                    text.AddContent(10, Result.Votes.Count() == 1 ? "person" : "people");
                    text.AddContent(11, " - giving it a match score of ");
                    text.OpenElement(12, "b");
                    text.AddContent(13, Result.MatchScore);
                    text.AddContent(14, " %");
                    text.CloseElement();
                }));
                content.CloseComponent();

                content.OpenComponent<MudTable<IPollVote>>(15);
                content.AddAttribute(16, "Items", Result.Votes);
                content.AddAttribute(17, "Dense", true);
                // The table shows as loading until the users have been fetched; until then the
                // rows show no names.
                content.AddAttribute(18, "Loading", users == null);
                // Breakpoint.None keeps the normal column layout at every width instead of
                // switching to MudBlazor's stacked small-screen view.
                content.AddAttribute(19, "Breakpoint", Breakpoint.None);
                content.AddAttribute(20, "HeaderContent", (RenderFragment)(header => {
                    header.OpenComponent<MudTh>(21);
                    header.AddAttribute(22, "ChildContent", (RenderFragment)(cell => cell.AddContent(23, "User")));
                    header.CloseComponent();
                    header.OpenComponent<MudTh>(24);
                    header.AddAttribute(25, "ChildContent", (RenderFragment)(cell => cell.AddContent(26, "Rank")));
                    header.CloseComponent();
                }));
                // Each row looks up its voter by vote.User.Identifier, so that identifier must
                // equal the Ref the repository returns for the same user.
                content.AddAttribute(27, "RowTemplate", (RenderFragment<IPollVote>)(vote => row => {
                    row.OpenComponent<MudTd>(28);
                    row.AddAttribute(29, "DataLabel", "User");
                    row.AddAttribute(30, "ChildContent", (RenderFragment)(cell => cell.AddContent(31, users?[vote.User.Identifier].Name)));
                    row.CloseComponent();
                    row.OpenComponent<MudTd>(32);
                    row.AddAttribute(33, "DataLabel", "Rank");
                    row.AddAttribute(34, "ChildContent", (RenderFragment)(cell => cell.AddContent(35, vote.Rank)));
                    row.CloseComponent();
                }));
                // MudTable shows this instead of rows when Result.Votes is empty: a small text
                // face and a message, in light gray, centred in a box.
                content.AddAttribute(36, "NoRecordsContent", (RenderFragment)(empty => {
                    empty.OpenComponent<CenteringBox>(37);
                    empty.AddAttribute(38, "Class", "my-2");
                    empty.AddAttribute(39, "Style", "color:" + Colors.Gray.Lighten1 + ";");
                    empty.AddAttribute(49, "ChildContent", (RenderFragment)(box => {
                        box.OpenComponent<MudText>(40);
                        box.AddAttribute(41, "Typo", Typo.h5);
                        box.AddAttribute(42, "Class", "pb-1");
                        box.AddAttribute(43, "ChildContent", (RenderFragment)(face => face.AddContent(44, "•ᴗ•")));
                        box.CloseComponent();
                        box.OpenComponent<MudText>(45);
                        box.AddAttribute(46, "Typo", Typo.body1);
                        box.AddAttribute(47, "ChildContent", (RenderFragment)(message => message.AddContent(48, "Nobody wants to play this")));
                        box.CloseComponent();
                    }));
                    empty.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
