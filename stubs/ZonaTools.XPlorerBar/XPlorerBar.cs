// Stand-in for the ZonaTools.XPlorerBar explorer-bar library (no package serves it): a plain WPF bar whose
// sections list their items, and whose items raise Click. Only the members the program uses.
using System.Windows;
using System.Windows.Controls;

namespace ZonaTools.XPlorerBar
{
    public enum Themes { Standard }

    /// <summary>A theme of the bar; the program reads only its name.</summary>
    public class XPlorerTheme
    {
        public XPlorerTheme(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class XPlorerBar : TreeView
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

    public class XPlorerSection : TreeViewItem
    {
        public XPlorerSection() { IsExpanded = true; }
    }

    public class XPlorerItem : Button
    {
    }

    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(Themes.Standard.ToString()));
    }
}
