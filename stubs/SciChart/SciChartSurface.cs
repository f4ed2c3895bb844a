// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): the chart surface
// and its axes. Nothing is drawn: a surface holds its title, series, axes and modifier, and maps a
// pixel across its width to a value of an axis's range.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart.Visuals
{
    /// <summary>The plot area of a surface (here the whole surface); Width in whole pixels.</summary>
    public class GridLinesPanel
    {
        private readonly SciChartSurface surface;

        internal GridLinesPanel(SciChartSurface surface)
        {
            this.surface = surface;
        }

        public int Width { get { return (int)surface.ActualWidth; } }
    }

    public class SciChartSurface : Control
    {
        private readonly ObservableCollection<BaseRenderableSeries> renderableSeries = new ObservableCollection<BaseRenderableSeries>();
        private readonly AxisCollection xAxes = new AxisCollection();
        private readonly AxisCollection yAxes = new AxisCollection();
        private readonly GridLinesPanel gridLinesPanel;
        private ChartModifierBase chartModifier;

        public SciChartSurface()
        {
            gridLinesPanel = new GridLinesPanel(this);
            renderableSeries.CollectionChanged += Adopt;
            xAxes.CollectionChanged += Adopt;
            yAxes.CollectionChanged += Adopt;
        }

        public string ChartTitle { get; set; }

        public ObservableCollection<BaseRenderableSeries> RenderableSeries { get { return renderableSeries; } }
        public AxisCollection XAxes { get { return xAxes; } }
        public AxisCollection YAxes { get { return yAxes; } }
        public GridLinesPanel GridLinesPanel { get { return gridLinesPanel; } }

        /// <summary>The first X axis; setting it replaces that axis.</summary>
        public Axis XAxis
        {
            get { return xAxes.Count > 0 ? xAxes[0] : null; }
            set
            {
                if (xAxes.Count > 0) xAxes[0] = value;
                else xAxes.Add(value);
            }
        }

        /// <summary>The modifier (or group of modifiers) that works on this surface.</summary>
        public ChartModifierBase ChartModifier
        {
            get { return chartModifier; }
            set
            {
                if (chartModifier != null) { RemoveLogicalChild(chartModifier); chartModifier.Attach(null); }
                chartModifier = value;
                if (value != null) { AddLogicalChild(value); value.Attach(this); }
            }
        }

        /// <summary>Batches changes in the library; here there is nothing to hold back.</summary>
        public IDisposable SuspendUpdates()
        {
            return new UpdateSuspender();
        }

        private class UpdateSuspender : IDisposable
        {
            public void Dispose()
            {
            }
        }

        /// <summary>The Y axis a series belongs to: the one named by its YAxisId, else the first.</summary>
        internal Axis YAxisOf(BaseRenderableSeries series)
        {
            foreach (Axis axis in yAxes)
            {
                if (series.YAxisId != null && axis.Id == series.YAxisId) return axis;
            }
            return yAxes.Count > 0 ? yAxes[0] : null;
        }

        /// <summary>
        /// The range an axis shows: its VisibleRange, or the extent of the data against it when
        /// it ranges automatically or has no range yet.
        /// </summary>
        internal DoubleRange RangeOf(Axis axis, bool isX)
        {
            if (axis != null && axis.AutoRange == AutoRange.Never && axis.VisibleRange != null)
            {
                return new DoubleRange(axis.VisibleRange.Min, axis.VisibleRange.Max);
            }
            double min = double.PositiveInfinity, max = double.NegativeInfinity;
            foreach (BaseRenderableSeries series in renderableSeries)
            {
                IDataSeries data = series.DataSeries;
                if (data == null || !series.IsVisible || (!isX && YAxisOf(series) != axis)) continue;
                lock (data.SyncRoot)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        double v = isX ? data[i].X : data[i].Y;
                        if (v < min) min = v;
                        if (v > max) max = v;
                    }
                }
            }
            if (min > max) return new DoubleRange(0, 1);
            if (min == max) return new DoubleRange(min - 1, max + 1);
            return new DoubleRange(min, max);
        }

        /// <summary>Series and axes join the surface's logical tree (bindings reach their DataContext).</summary>
        private void Adopt(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (FrameworkElement old in e.OldItems) RemoveLogicalChild(old);
            }
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    AddLogicalChild(item);
                    if (item is Axis) ((Axis)item).ParentSurface = this;
                }
            }
        }
    }
}

namespace Abt.Controls.SciChart.Visuals.Axes
{
    public class AxisCollection : ObservableCollection<Axis>
    {
    }

    /// <summary>An axis of plain numbers (the kind the trace panel's XAML puts on its charts).</summary>
    public class NumericAxis : Axis
    {
    }

    /// <summary>An axis of a surface: the range it shows, how it ranges, its title.</summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty VisibleRangeProperty = DependencyProperty.Register(
            "VisibleRange", typeof(IRange), typeof(Axis), new PropertyMetadata(null));

        internal Visuals.SciChartSurface ParentSurface { get; set; }

        /// <summary>The name series give as their YAxisId to belong to this axis.</summary>
        public string Id { get; set; }

        public IRange VisibleRange
        {
            get { return (IRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        public AutoRange AutoRange { get; set; }

        public string AxisTitle { get; set; }

        /// <summary>The data value at a pixel offset from the left of the surface.</summary>
        public IComparable GetDataValue(double pixel)
        {
            if (ParentSurface == null) return pixel;
            DoubleRange range = ParentSurface.RangeOf(this, ParentSurface.XAxes.Contains(this));
            double width = ParentSurface.ActualWidth;
            if (width <= 0) return range.Min;
            return range.Min + pixel / width * (range.Max - range.Min);
        }
    }
}
