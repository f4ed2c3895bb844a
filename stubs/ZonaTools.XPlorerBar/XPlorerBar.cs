// Stand-in for the outside ZonaTools.XPlorerBar library (assembly ZonaTools.XPlorerBar), which no
// registry serves. Only what part 001's main window names: the side bar with its sections and
// clickable items, and the theme of a bar (ThemeManager.ThemeProperty, Themes.Default and the theme
// statics of XPlorerBar). A theme here is a plain name, kept on the bar; it changes no look.
using System.Windows;
using System.Windows.Controls;

namespace ZonaTools.XPlorerBar
{
    public enum Themes
    {
        Default
    }

    /// <summary>A named look of the bar.</summary>
    public class XPlorerTheme
    {
        public XPlorerTheme(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>The attached theme of a bar, set by name.</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(string), typeof(ThemeManager), new PropertyMetadata(Themes.Default.ToString()));
    }

    /// <summary>The bar: a vertical list of sections.</summary>
    public class XPlorerBar : ItemsControl
    {
        public static readonly XPlorerTheme AeroNormalColorTheme = new XPlorerTheme("AeroNormalColor");
        public static readonly XPlorerTheme ClassicTheme = new XPlorerTheme("Classic");
        public static readonly XPlorerTheme LunaNormalColorTheme = new XPlorerTheme("LunaNormalColor");
        public static readonly XPlorerTheme LunaHomesteadTheme = new XPlorerTheme("LunaHomestead");
        public static readonly XPlorerTheme LunaMetallicTheme = new XPlorerTheme("LunaMetallic");
        public static readonly XPlorerTheme RoyaleNormalColorTheme = new XPlorerTheme("RoyaleNormalColor");
        public static readonly XPlorerTheme ZuneNormalColorTheme = new XPlorerTheme("ZuneNormalColor");
        public static readonly XPlorerTheme BlendTheme = new XPlorerTheme("Blend");
    }

    /// <summary>A section with a header; its content is the section's body.</summary>
    public class XPlorerSection : Expander
    {
        public XPlorerSection()
        {
            IsExpanded = true;
        }
    }

    /// <summary>A clickable entry inside a section.</summary>
    public class XPlorerItem : Button
    {
    }
}
