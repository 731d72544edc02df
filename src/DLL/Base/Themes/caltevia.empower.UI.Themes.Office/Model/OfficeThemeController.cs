/*
 * Fills the static ThemeRegister with skin resource paths when constructed, then passes scheme
 * changes to the injected switcher, which looks up those same paths. The register is process-wide,
 * so constructing this controller is what lets a switch resolve anything but an unset default.
 */
using caltevia.Common.Core;
using caltevia.empower.UI.Themes.Office.Contracts;

namespace caltevia.empower.UI.Themes.Office.Model;

public class OfficeThemeController : IOfficeThemeController
{
    private const string SKINS_PATH_BASE =
        "/caltevia.empower.UI.Styles;component/Skins";

    private readonly IOfficeThemeSwitcher _officeThemeSwitcher;

    public OfficeThemeController(IOfficeThemeSwitcher officeThemeSwitcher)
    {
        _officeThemeSwitcher = officeThemeSwitcher;
        // Registration writes to static state, so every new instance repeats it; AddTheme skips
        // keys that already exist, so the first registration is the one kept.
        Initialize();
    }

    public void UpdateScheme(OfficeColorScheme newTheme, OfficeVersion? officeVersion)
    {
        _officeThemeSwitcher.ApplyTheme(newTheme, officeVersion);
    }

    private void Initialize()
    {
        RegisterDefaultTheme();
        // Every key here is version-invariant, so a request with any Office version falls back to
        // these entries; Blue, Silver, LightGray, System and Unknown have no entry and resolve to
        // the default, which is Colorful.xaml.
        RegisterTheme(OfficeColorScheme.Colorful, SKINS_PATH_BASE + "/Colorful.xaml");
        RegisterTheme(OfficeColorScheme.DarkGray, SKINS_PATH_BASE + "/Dark Gray.xaml");
        RegisterTheme(OfficeColorScheme.Black, SKINS_PATH_BASE + "/Black.xaml");
        RegisterTheme(OfficeColorScheme.White, SKINS_PATH_BASE + "/White.xaml");
    }

    private void RegisterDefaultTheme()
    {
        const string themeFileName = SKINS_PATH_BASE + "/Colorful.xaml";
        ThemeRegister.SetDefaultTheme(themeFileName);
    }

    private void RegisterTheme(OfficeColorScheme colorScheme, string themeResourceFileName)
    {
        RegisterThemeInternal(colorScheme, null, themeResourceFileName);
    }

    /// <summary>
    /// Registers a skin for one Office version; GetTheme tries such an exact key before the
    /// version-invariant one.
    /// </summary>
    private void RegisterTheme(OfficeColorScheme colorScheme, OfficeVersion officeVersion, string themeResourceFileName)
    {
        RegisterThemeInternal(colorScheme, officeVersion, themeResourceFileName);
    }

    private void RegisterThemeInternal(OfficeColorScheme colorScheme, OfficeVersion? officeVersion,
        string themeResourceFileName)
    {
        // A null version and OfficeVersion.Unknown both produce the same invariant key, so either
        // form hits the same entry.
        var key = officeVersion != null ? new ThemeKey(colorScheme, officeVersion.Value) : new ThemeKey(colorScheme);
        ThemeRegister.AddTheme(key, themeResourceFileName);
    }
}
