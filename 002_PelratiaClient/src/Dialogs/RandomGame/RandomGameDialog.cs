/*
 * Wraps the RandomGame search-configurator component in a MudBlazor dialog for one drawn game. It
 * passes the game down and turns the component's close event into the dialog outcome: a reroll
 * request closes the dialog normally, and anything else cancels it, which the factory reads as no
 * reroll.
 */
using Pelratia.Client.AppState;
using Pelratia.Client.Components.Common;
using Pelratia.Client.Components.SelectGame;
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

namespace Pelratia.Client.Dialogs.RandomGame
{
    [Authorize]
    public class RandomGameDialog : ComponentBase
    {
        [CascadingParameter] private MudDialogInstance DialogHandle { get; set; }
        [Parameter, EditorRequired] public GameMeta Game { get; set; }

        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] private INotificationService notification { get; set; }

        /// <summary>
        /// Receives the flag from the child's CloseClicked callback. The null-conditional calls do
        /// nothing when no dialog instance cascades in.
        /// </summary>
        private void OnClose(bool reroll) {
            if(reroll) {
                DialogHandle?.Close();
            } else {
                DialogHandle?.Cancel();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MudDialog>(0);
            // Turns off the dialog's own padding so the child component fills the content area.
            builder.AddAttribute(1, "Gutters", false);
            builder.AddAttribute(2, "DialogContent", (RenderFragment)(content => {
                content.OpenComponent<MudContainer>(3);
                // Caps the content at 90% of the viewport height and hides overflow, so anything
                // beyond that height is clipped rather than scrolled.
                content.AddAttribute(4, "Style", "max-height: 90vh; overflow-y: hidden");
                content.AddAttribute(5, "ChildContent", (RenderFragment)(body => {
                    body.OpenComponent<Pelratia.Client.Components.SearchConfigurator.RandomGame>(6);
                    body.AddAttribute(7, "Game", Game);
                    body.AddAttribute(8, "CloseClicked", EventCallback.Factory.Create<bool>(this, OnClose));
                    body.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
