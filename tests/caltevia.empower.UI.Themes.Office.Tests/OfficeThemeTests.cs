/*
 * Checks that building an OfficeThemeController fills the static ThemeRegister with skin paths,
 * and that each of those paths names a XAML resource compiled into its assembly. Also checks that
 * UpdateScheme passes its arguments straight to the switcher, and how ThemeRegister ranks
 * duplicate and version-specific registrations. A fresh controller is built for every test,
 * wrapped around a RecordingSwitcher that only remembers the last call.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using caltevia.Common.Core;
using caltevia.empower.UI.Themes.Office.Contracts;
using caltevia.empower.UI.Themes.Office.Model;
using Xunit;

namespace caltevia.empower.UI.Themes.Office.Tests;

// ThemeRegister is static: these tests stay in one class so that they don't run in parallel.
public class OfficeThemeTests
{
    private const string SKINS_PATH_BASE = "/caltevia.empower.UI.Styles;component/Skins";

    private readonly RecordingSwitcher _switcher = new();
    private readonly OfficeThemeController _controller;

    public OfficeThemeTests()
    {
        _controller = new OfficeThemeController(_switcher);
    }

    [Fact]
    public void ControllerRegistersTheSkinsWithVersionAndDefaultFallbacks()
    {
        Assert.Equal(SKINS_PATH_BASE + "/Colorful.xaml", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.Colorful)));
        Assert.Equal(SKINS_PATH_BASE + "/Dark Gray.xaml", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.DarkGray)));
        Assert.Equal(SKINS_PATH_BASE + "/Black.xaml", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.Black)));
        Assert.Equal(SKINS_PATH_BASE + "/White.xaml", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.White, OfficeVersion.Office2016)));
        // Blue expects Colorful's path, so a scheme with no registered skin falls back to the
        // default skin.
        Assert.Equal(SKINS_PATH_BASE + "/Colorful.xaml", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.Blue)));
    }

    [Fact]
    public void EveryRegisteredSkinIsCompiledIntoItsAssembly()
    {
        foreach (var scheme in new[] { OfficeColorScheme.Colorful, OfficeColorScheme.DarkGray, OfficeColorScheme.Black, OfficeColorScheme.White })
        {
            // A pack path such as "/caltevia.empower.UI.Styles;component/Skins/Colorful.xaml"
            // splits into the assembly part and "Skins/Colorful.xaml".
            var path = ThemeRegister.GetTheme(new ThemeKey(scheme)).Split(";component/");
            var assemblyName = path[0].TrimStart('/');
            // WPF compiles an assembly's XAML into a resource stream named after the assembly plus
            // ".g.resources".
            using var stream = Assembly.Load(assemblyName).GetManifestResourceStream(assemblyName + ".g.resources")!;
            using var reader = new ResourceReader(stream);
            // The compiled keys are lowercase, with spaces written as %20 and a .baml extension,
            // so "Skins/Dark Gray.xaml" becomes "skins/dark%20gray.baml".
            var baml = Path.ChangeExtension(path[1].ToLowerInvariant().Replace(" ", "%20"), ".baml");

            Assert.Contains(baml, reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
        }
    }

    [Fact]
    public void UpdateSchemeHandsTheSchemeAndVersionToTheSwitcher()
    {
        _controller.UpdateScheme(OfficeColorScheme.DarkGray, OfficeVersion.Office2013);

        Assert.Equal((OfficeColorScheme.DarkGray, OfficeVersion.Office2013), _switcher.Applied);
    }

    [Fact]
    public void AddThemeKeepsTheFirstRegistrationAndAVersionedOneWinsForItsVersionOnly()
    {
        // These entries stay in the static register after this test ends.
        ThemeRegister.AddTheme(new ThemeKey(OfficeColorScheme.Silver), "first");
        ThemeRegister.AddTheme(new ThemeKey(OfficeColorScheme.Silver), "second");
        ThemeRegister.AddTheme(new ThemeKey(OfficeColorScheme.Silver, OfficeVersion.Office2010), "2010");

        Assert.Equal("first", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.Silver)));
        Assert.Equal("2010", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.Silver, OfficeVersion.Office2010)));
        // Office2013 has no entry of its own, so it falls back to the unversioned "first".
        Assert.Equal("first", ThemeRegister.GetTheme(new ThemeKey(OfficeColorScheme.Silver, OfficeVersion.Office2013)));
    }

    private class RecordingSwitcher : IOfficeThemeSwitcher
    {
        /// <summary>
        /// Holds the scheme and version from the most recent ApplyTheme call.
        /// </summary>
        public (OfficeColorScheme, OfficeVersion?) Applied { get; private set; }

        public void ApplyTheme(OfficeColorScheme newTheme, OfficeVersion? officeVersion)
        {
            Applied = (newTheme, officeVersion);
        }
    }
}
