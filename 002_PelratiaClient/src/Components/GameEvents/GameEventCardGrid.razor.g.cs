using System;
using System.Collections.Generic;
using System.Linq;
using Pelratia.Client.Services;
using Pelratia.Client.Shared.Contexts;
using Pelratia.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Pelratia.Client.Components.GameEvents
{
    public partial class GameEventCardGrid : global::Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (IsLoading)
            {
                __builder.OpenComponent<global::MudBlazor.MudSkeleton>(0);
                __builder.AddAttribute(1, "Height", "140px");
                __builder.CloseComponent();
                return;
            }

            if (Index?.Any() == true)
            {
                __builder.OpenComponent<global::MudBlazor.MudGrid>(2);
                __builder.AddAttribute(3, "Spacing", 2);
                __builder.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    foreach (var gameEvent in Index)
                    {
                        __builder2.OpenComponent<global::MudBlazor.MudItem>(5);
                        __builder2.AddAttribute(6, "xs", 12);
                        __builder2.AddAttribute(7, "sm", 6);
                        __builder2.AddAttribute(8, "md", 3);
                        __builder2.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<global::Pelratia.Client.Components.GameEvents.GameEventCard>(10);
                            __builder3.AddAttribute(11, "Event", gameEvent);
                            __builder3.AddAttribute(12, "Clicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Pelratia.Shared.Model.GameEventIndex>(this, () => {
                                OnClick(gameEvent);
                            }));
                            __builder3.AddAttribute(13, "AcceptInviteClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Pelratia.Shared.Model.GameEventIndex>(this, AcceptInviteClicked));
                            __builder3.AddAttribute(14, "DeleteClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Pelratia.Shared.Model.GameEventIndex>(this, DeleteClicked));
                            __builder3.AddAttribute(15, "ArchiveClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Pelratia.Shared.Model.GameEventIndex>(this, ArchiveClicked));
                            __builder3.AddAttribute(16, "UnarchiveClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Pelratia.Shared.Model.GameEventIndex>(this, UnarchiveClicked));
                            __builder3.CloseComponent();
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
                ));
                __builder.CloseComponent();
            }
            else if (EmptyPlaceholder != null)
            {
                __builder.AddContent(17, EmptyPlaceholder);
            }
        }

        [Inject] private ThemeSwitcher themeSwitcher { get; set; }
        [Inject] private INotificationService notification { get; set; }

        [Parameter, EditorRequired] public IEnumerable<GameEventIndex> Index { get; set; } = Enumerable.Empty<GameEventIndex>();

        [Parameter] public bool IsLoading { get; set; } = true;
    }
}
