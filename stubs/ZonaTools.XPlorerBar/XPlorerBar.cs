// Stand-in for the outside ZonaTools.XPlorerBar library (assembly ZonaTools.XPlorerBar), which no
// registry serves. Only what part 001's main window names: the side bar with its sections and
// clickable items, and the theme a bar is drawn in (ThemeManager.ThemeProperty, Themes.Default and
// the theme statics of XPlorerBar). A theme here is a plain name and background colour.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZonaTools.XPlorerBar
{
    public enum Themes
    {
        Default
    }

    /// <summary>A named look of the bar.</summary>
    public class XPlorerTheme
    {
        private static readonly Dictionary<string, XPlorerTheme> byName = new Dictionary<string, XPlorerTheme>();

        public XPlorerTheme(string name, Color background)
        {
            Name = name;
            Background = new SolidColorBrush(background);
            Background.Freeze();
            byName[name] = this;
        }

        public string Name { get; private set; }
        public Brush Background { get; private set; }

        public static XPlorerTheme Find(string name)
        {
            XPlorerTheme theme;
            return (name != null && byName.TryGetValue(name, out theme)) ? theme : null;
        }
    }

    /// <summary>The attached theme of a bar, set by name.</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(string), typeof(ThemeManager),
            new PropertyMetadata(Themes.Default.ToString(), OnThemeChanged));

        private static void OnThemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XPlorerBar bar = d as XPlorerBar;
            if (bar == null) return;
            XPlorerTheme theme = XPlorerTheme.Find((string)e.NewValue) ?? XPlorerBar.DefaultTheme;
            bar.Background = theme.Background;
        }
    }

    /// <summary>The bar: a vertical list of sections.</summary>
    public class XPlorerBar : ItemsControl
    {
        public static readonly XPlorerTheme DefaultTheme = new XPlorerTheme(Themes.Default.ToString(), Colors.WhiteSmoke);
        public static readonly XPlorerTheme AeroNormalColorTheme = new XPlorerTheme("AeroNormalColor", Color.FromRgb(0xD6, 0xE5, 0xF5));
        public static readonly XPlorerTheme ClassicTheme = new XPlorerTheme("Classic", Color.FromRgb(0xD4, 0xD0, 0xC8));
        public static readonly XPlorerTheme LunaNormalColorTheme = new XPlorerTheme("LunaNormalColor", Color.FromRgb(0x7A, 0xA1, 0xE6));
        public static readonly XPlorerTheme LunaHomesteadTheme = new XPlorerTheme("LunaHomestead", Color.FromRgb(0xCC, 0xD9, 0xAD));
        public static readonly XPlorerTheme LunaMetallicTheme = new XPlorerTheme("LunaMetallic", Color.FromRgb(0xC4, 0xC8, 0xD4));
        public static readonly XPlorerTheme RoyaleNormalColorTheme = new XPlorerTheme("RoyaleNormalColor", Color.FromRgb(0xB8, 0xC8, 0xE8));
        public static readonly XPlorerTheme ZuneNormalColorTheme = new XPlorerTheme("ZuneNormalColor", Color.FromRgb(0x3C, 0x3C, 0x3C));
        public static readonly XPlorerTheme BlendTheme = new XPlorerTheme("Blend", Color.FromRgb(0x59, 0x59, 0x59));

        public XPlorerBar()
        {
            Background = DefaultTheme.Background;
        }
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
