// Stand-in for the outside chart library Abt.Controls.SciChart (a renderer), which no registry
// serves. Only the types and members part 001's trace panel calls or its XAML names, written from
// those uses: data series keep the points they are given, the surface draws plainly (title, ranges,
// its line series, the markers of its scatter series, the cursor lines), the modifiers read the
// series at their lines. This file: the value range of an axis, automatic ranging, and the theme an
// element is drawn in.
using System;
using System.ComponentModel;
using System.Windows;

namespace Abt.Controls.SciChart
{
    /// <summary>A min..max range; raises PropertyChanged when it is moved.</summary>
    public interface IRange : INotifyPropertyChanged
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

        public event PropertyChangedEventHandler PropertyChanged;

        public void SetMinMax(double min, double max)
        {
            Min = min;
            Max = max;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Min"));
                PropertyChanged(this, new PropertyChangedEventArgs("Max"));
            }
        }
    }

    /// <summary>Never: an axis shows its VisibleRange. Always: it follows the data it shows.</summary>
    public enum AutoRange
    {
        Never,
        Always
    }

    /// <summary>The theme (by name) an element is drawn in, kept on the element.</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(string), typeof(ThemeManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static void SetTheme(DependencyObject element, string theme)
        {
            element.SetValue(ThemeProperty, theme);
        }
    }
}
