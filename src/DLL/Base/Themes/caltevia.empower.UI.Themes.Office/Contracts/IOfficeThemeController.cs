/*
 * Contract for switching the color scheme, optionally tied to an Office version.
 */
using caltevia.Common.Core;

namespace caltevia.empower.UI.Themes.Office.Contracts;

public interface IOfficeThemeController
{
    void UpdateScheme(OfficeColorScheme newTheme, OfficeVersion? officeVersion);
}
