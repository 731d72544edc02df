/*
 * Contract for reading the theme colors resource dictionary and switching the color scheme.
 */
using System.Windows;

namespace caltevia.empower.UI.Themes.Office.Contracts;

public interface IThemeColorService
{
    ResourceDictionary GetThemeColorsResourceDictionary();
    void ChangeTheme(OfficeColorScheme theme);
}
