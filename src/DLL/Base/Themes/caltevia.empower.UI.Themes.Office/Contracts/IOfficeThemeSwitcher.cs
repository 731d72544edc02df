using caltevia.Common.Core;

namespace caltevia.empower.UI.Themes.Office.Contracts;

/// <summary>
///     Applies a theme to the application.
///     Office themes have a color and an associated version.
///     Office versions map to the applicable Office theme color scheme.
/// </summary>
public interface IOfficeThemeSwitcher
{
    /// <summary>
    /// A null version selects the scheme's version-less entry; unregistered keys get the default
    /// theme.
    /// </summary>
    void ApplyTheme(OfficeColorScheme newTheme, OfficeVersion? officeVersion);
}
