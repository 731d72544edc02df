using System.Windows;

namespace caltevia.empower.UI.Themes.Model;

/// <summary>
///     Puts a skin dictionary in effect in the application's look-and-feel dictionary,
///     in place of the skin applied before it.
/// </summary>
public class ThemeSwitcher
{
    private readonly ResourceDictionary _lookAndFeelFullDictionary;
    private ResourceDictionary? _currentTheme;

    public ThemeSwitcher(ResourceDictionary lookAndFeelFullDictionary)
    {
        _lookAndFeelFullDictionary = lookAndFeelFullDictionary;
    }

    protected void ApplyTheme(ResourceDictionary themeDictionary)
    {
        // Skipped on the first call; afterwards the previous skin is removed so its resources stop
        // applying.
        if (_currentTheme != null)
            _lookAndFeelFullDictionary.MergedDictionaries.Remove(_currentTheme);

        // Added last, so its keys take precedence over earlier merged dictionaries.
        _lookAndFeelFullDictionary.MergedDictionaries.Add(themeDictionary);
        _currentTheme = themeDictionary;
    }
}
