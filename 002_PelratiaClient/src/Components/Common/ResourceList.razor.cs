using Microsoft.AspNetCore.Components;
using Pelratia.Shared.Model;

namespace Pelratia.Client.Components.Common;

public partial class ResourceList
{
    [Parameter, EditorRequired] public GameMeta Game { get; set; } = default!;

    private List<Resource> resources = new();
    private int loadedRef;

    protected override async Task OnParametersSetAsync()
    {
        // Fetched once per game, not on every re-render of the parent.
        if (Game == null || Game.Ref == loadedRef) return;
        loadedRef = Game.Ref;
        resources = (await referenceRepo.GetResources(Game)).Where(r => r.Type != ResourceType.Unknown).ToList();
    }

    /// <summary>
    /// The link's host, followed by its tags, e.g. "example.com [FREE]".
    /// </summary>
    private static string Label(Resource resource)
    {
        var host = Uri.TryCreate(resource.Source, UriKind.Absolute, out var uri) ? uri.Host : resource.Source;
        var tags = resource.Tags.Where(t => t != ResourceTag.Unknown).Select(t => $" [{t.ToString().ToUpperInvariant()}]");
        return host + string.Concat(tags);
    }
}
