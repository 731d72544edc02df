/*
 * Resolves a color scheme and optional Office version to a skin resource dictionary and hands it
 * to the base ThemeSwitcher, which was built with the full look-and-feel dictionary. ThemeKey
 * identifies a skin by scheme and version, and ThemeRegister is a static, process-wide map from
 * keys to pack paths with a two-step fallback and a default. The register must be filled, as
 * OfficeThemeController does, before ApplyTheme can resolve anything beyond the default.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using caltevia.Common.Core;
using caltevia.Common.Core.Logging;
using caltevia.empower.UI.Themes.Model;
using caltevia.empower.UI.Themes.Office.Contracts;

namespace caltevia.empower.UI.Themes.Office.Model;

public class OfficeThemeSwitcher : ThemeSwitcher, IOfficeThemeSwitcher
{
    private readonly ILogWrapper _logWrapper;

    public OfficeThemeSwitcher(ILogWrapper logWrapper, ResourceDictionary lookAndFeelFullDictionary)
        : base(lookAndFeelFullDictionary)
    {
        _logWrapper = logWrapper;
    }

    public void ApplyTheme(OfficeColorScheme newTheme, OfficeVersion? officeVersion)
    {
        try
        {
            // Built the same way as at registration, so the lookup keys match.
            var key = officeVersion != null ? new ThemeKey(newTheme, officeVersion.Value) : new ThemeKey(newTheme);

            var themeFileName = ThemeRegister.GetTheme(key);

            // RelativeOrAbsolute accepts component paths such as
            // "/caltevia.empower.UI.Styles;component/Skins/Black.xaml"; setting Source loads that
            // XAML.
            var officeColorsDictionary = new ResourceDictionary { Source = new Uri(themeFileName, UriKind.RelativeOrAbsolute) };
            ApplyTheme(officeColorsDictionary);
        }
        catch (Exception ex)
        {
            // The error is logged, then rethrown with its stack trace intact, so the caller still
            // sees the failure.
            _logWrapper.Error(ex);
            throw;
        }
    }
}

public readonly struct ThemeKey : IEquatable<ThemeKey>
{
    public ThemeKey(OfficeColorScheme officeColorTheme, OfficeVersion officeVersion)
    {
        OfficeColorTheme = officeColorTheme;
        OfficeVersion = officeVersion;
        // Passing Unknown yields a key equal to one from the single-argument constructor.
        IsOfficeVersionInvariant = officeVersion == OfficeVersion.Unknown;
    }

    public ThemeKey(OfficeColorScheme officeColorTheme)
    {
        OfficeColorTheme = officeColorTheme;
        IsOfficeVersionInvariant = true;
        OfficeVersion = OfficeVersion.Unknown;
    }

    public bool IsOfficeVersionInvariant { get; }

    public OfficeColorScheme OfficeColorTheme { get; }

    public OfficeVersion OfficeVersion { get; }

    public bool Equals(ThemeKey other)
    {
        return IsOfficeVersionInvariant.Equals(other.IsOfficeVersionInvariant) && OfficeColorTheme == other.OfficeColorTheme && OfficeVersion == other.OfficeVersion;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (obj is ThemeKey themeKey)
            return Equals(themeKey);

        return false;
    }

    public override int GetHashCode()
    {
        // Every field compared in Equals feeds the hash, so equal keys always hash alike.
        return ((IsOfficeVersionInvariant.GetHashCode() * 397 ^ (int)OfficeColorTheme) * 397) ^ (int)OfficeVersion;
    }
}

public static class ThemeRegister
{
    /// <summary>
    /// Shared by all callers for the life of the process; entries are only ever added.
    /// </summary>
    private static readonly IDictionary<ThemeKey, string> _registeredThemes = new Dictionary<ThemeKey, string>();
    /// <summary>
    /// Stays null until SetDefaultTheme is called.
    /// </summary>
    private static string _defaultTheme;

    /// <summary>
    /// Example: (Black, some version) with no exact entry falls back to (Black) and returns
    /// Black.xaml; (Silver, any version) has neither entry and returns the default.
    /// </summary>
    public static string GetTheme(ThemeKey key)
    {
        if (_registeredThemes.TryGetValue(key, out var value))
            return value;

        var themeKeyFallback = new ThemeKey(key.OfficeColorTheme);

        if (_registeredThemes.TryGetValue(themeKeyFallback, out var fallbackValue))
            return fallbackValue;

        return GetDefaultTheme();
    }

    public static void AddTheme(ThemeKey key, string themeResourceFileName)
    {
        // A duplicate key is ignored rather than overwritten.
        if (!_registeredThemes.ContainsKey(key)) _registeredThemes.Add(key, themeResourceFileName);
    }

    public static string GetDefaultTheme()
    {
        return _defaultTheme;
    }

    public static void SetDefaultTheme(string themeResourceFileName)
    {
        _defaultTheme = themeResourceFileName;
    }
}
