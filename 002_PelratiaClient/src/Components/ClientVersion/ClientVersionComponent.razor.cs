using Microsoft.AspNetCore.Components;
using Pelratia.Client.Settings;

namespace Pelratia.Client.Components.ClientVersion;

public partial class ClientVersionComponent
{
    /// <summary>
    /// Whether the client was updated since the last visit; null until checked, which happens once
    /// per session.
    /// </summary>
    public static bool? versionUpdated;

    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (versionUpdated is not null)
            return;

        var seen = (await versionConfig.AwaitConfig()).ModuleVersionId;
        var current = typeof(ClientVersionComponent).Assembly.ManifestModule.ModuleVersionId;
        // A first visit has no earlier build to compare with.
        versionUpdated = seen != Guid.Empty && seen != current;
        versionConfig.Config = new ClientVersionConfig { ModuleVersionId = current };
    }
}
