// Stand-in for the outside chart library Abt.Controls.SciChart (a renderer), which no registry
// serves: a plain one that draws nothing. Only the types and members part 001's trace panel calls
// or its XAML names: data series keep the points they are given (FIFO
// capacity, extremes), surfaces, axes, series and annotations hold what they are set to, an axis
// maps a pixel to a value of its range, the modifiers read the series at the cursor and at their
// lines. This file: the value range of an axis, automatic ranging, and the theme name of an element.
using System.Windows;

namespace Abt.Controls.SciChart
{
    /// <summary>A min..max range.</summary>
    public interface IRange
    {
        double Min { get; }
        double Max { get; }
        void SetMinMax(double min, double max);
    }

    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; private set; }
        public double Max { get; private set; }

        public void SetMinMax(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>Never: an axis shows its VisibleRange. Always: it follows the data it shows.</summary>
    public enum AutoRange
    {
        Never,
        Always
    }

    /// <summary>The theme (by name) of an element, kept on the element.</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(string), typeof(ThemeManager), new PropertyMetadata(null));

        public static void SetTheme(DependencyObject element, string theme)
        {
            element.SetValue(ThemeProperty, theme);
        }
    }
}
