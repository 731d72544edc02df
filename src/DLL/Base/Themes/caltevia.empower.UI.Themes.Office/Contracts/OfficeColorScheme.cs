/*
 * Color schemes a theme can be requested with; Unknown is the enum's default value.
 */
namespace caltevia.empower.UI.Themes.Office.Contracts;

public enum OfficeColorScheme
{
    Unknown,

    Blue,

    Silver,

    Black,

    LightGray,

    Colorful,

    DarkGray,

    White,

    System
}
