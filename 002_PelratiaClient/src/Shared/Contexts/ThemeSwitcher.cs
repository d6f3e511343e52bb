/*
 * One class plays two parts. Built with a config provider, it reads and writes the theme choice
 * and raises Changed. Placed as a component, it injects that instance, redraws on its Changed and
 * hands clicks to its Toggle. Initialize waits for the stored config, then raises Changed so
 * listeners redraw with the stored choice.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Pelratia.Client.Settings;

namespace Pelratia.Client.Shared.Contexts;

/// <summary>
/// The light/dark choice, kept through IConfigProvider&lt;ThemeConfig&gt;. The instance the services
/// hold tells its listeners (RootLayout) when the choice changes; placed as a component, it renders
/// the switch for that instance.
/// </summary>
public class ThemeSwitcher : ComponentBase, IDisposable
{
    private readonly IConfigProvider<ThemeConfig> config;

    public ThemeSwitcher(IConfigProvider<ThemeConfig> config)
    {
        this.config = config;
    }

    [Inject] private ThemeSwitcher Service { get; set; } = null!;

    public event Action? Changed;

    /// <summary>
    /// With no stored choice, this falls back to ThemeConfig.Default, so that default must have
    /// DarkTheme set or .Value throws.
    /// </summary>
    public bool IsDarkMode => config.Config.DarkTheme ?? ThemeConfig.Default.DarkTheme!.Value;

    public async Task Initialize()
    {
        await config.AwaitConfig();
        Changed?.Invoke();
    }

    public void Toggle()
    {
        // Writes a fresh ThemeConfig holding only DarkTheme, then raises Changed so this button
        // and other listeners redraw.
        config.Config = new ThemeConfig { DarkTheme = !IsDarkMode };
        Changed?.Invoke();
    }

    protected override void OnInitialized() => Service.Changed += StateHasChanged;

    public void Dispose()
    {
        if (Service is not null) Service.Changed -= StateHasChanged;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudIconButton>(0);
        builder.AddAttribute(1, "Icon", IsDarkMode ? Icons.Material.Filled.LightMode : Icons.Material.Filled.DarkMode);
        builder.AddAttribute(2, "Color", Color.Inherit);
        builder.AddAttribute(3, "title", IsDarkMode ? "Light theme" : "Dark theme");
        // Clicks go to the injected instance, so the stored choice and every listener see the
        // toggle, not only this button.
        builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Service.Toggle()));
        builder.CloseComponent();
    }
}
