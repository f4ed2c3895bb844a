// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): the chart surface
// and its axes. The surface draws plainly: title, axis titles and ranges, each visible series
// against its axes, and the lines of its vertical-slice modifiers.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart.Visuals
{
    /// <summary>The plot area of a surface; Width in whole pixels.</summary>
    public class GridLinesPanel
    {
        private readonly SciChartSurface surface;

        internal GridLinesPanel(SciChartSurface surface)
        {
            this.surface = surface;
        }

        public int Width { get { return (int)surface.PlotArea.Width; } }
    }

    public class SciChartSurface : Control
    {
        private const double Left = 50, Right = 10, Top = 24, Bottom = 30;

        public static readonly DependencyProperty ChartTitleProperty = DependencyProperty.Register(
            "ChartTitle", typeof(string), typeof(SciChartSurface),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        private readonly ObservableCollection<BaseRenderableSeries> renderableSeries = new ObservableCollection<BaseRenderableSeries>();
        private readonly AxisCollection xAxes = new AxisCollection();
        private readonly AxisCollection yAxes = new AxisCollection();
        private readonly GridLinesPanel gridLinesPanel;
        private ChartModifierBase chartModifier;
        private int suspended;
        private bool redrawPending;

        static SciChartSurface()
        {
            BackgroundProperty.OverrideMetadata(typeof(SciChartSurface),
                new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public SciChartSurface()
        {
            gridLinesPanel = new GridLinesPanel(this);
            renderableSeries.CollectionChanged += Adopt;
            xAxes.CollectionChanged += Adopt;
            yAxes.CollectionChanged += Adopt;
        }

        public string ChartTitle
        {
            get { return (string)GetValue(ChartTitleProperty); }
            set { SetValue(ChartTitleProperty, value); }
        }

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
                Redraw();
            }
        }

        /// <summary>Holds drawing until the returned object is disposed; nested calls count.</summary>
        public IDisposable SuspendUpdates()
        {
            suspended++;
            return new UpdateSuspender(this);
        }

        private class UpdateSuspender : IDisposable
        {
            private SciChartSurface surface;

            public UpdateSuspender(SciChartSurface surface) { this.surface = surface; }

            public void Dispose()
            {
                if (surface == null) return;
                surface.suspended--;
                surface.Redraw();
                surface = null;
            }
        }

        /// <summary>Asks for one redraw on the surface's thread, unless updates are suspended.</summary>
        internal void Redraw()
        {
            if (suspended > 0 || redrawPending) return;
            redrawPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(delegate
            {
                redrawPending = false;
                InvalidateVisual();
            }));
        }

        internal Rect PlotArea
        {
            get { return new Rect(Left, Top, Math.Max(0, ActualWidth - Left - Right), Math.Max(0, ActualHeight - Top - Bottom)); }
        }

        /// <summary>The Y axis a series is drawn against: the one named by its YAxisId, else the first.</summary>
        internal Axis YAxisOf(BaseRenderableSeries series)
        {
            foreach (Axis axis in yAxes)
            {
                if (series.YAxisId != null && axis.Id == series.YAxisId) return axis;
            }
            return yAxes.Count > 0 ? yAxes[0] : null;
        }

        /// <summary>
        /// The range an axis shows: its VisibleRange, or the extent of the data drawn against it when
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
                    if (item is BaseRenderableSeries) ((BaseRenderableSeries)item).ParentSurface = this;
                }
            }
            Redraw();
        }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Background, null, new Rect(0, 0, ActualWidth, ActualHeight));
            Rect plot = PlotArea;
            if (plot.Width <= 0 || plot.Height <= 0) return;
            Pen frame = new Pen(Brushes.Gray, 1);
            dc.DrawRectangle(null, frame, plot);

            if (!string.IsNullOrEmpty(ChartTitle)) DrawText(dc, ChartTitle, new Point(plot.Left, 4), 12);

            DoubleRange xr = RangeOf(XAxis, true);
            if (XAxis != null && XAxis.Visibility == Visibility.Visible)
            {
                DrawText(dc, xr.Min.ToString("G4", CultureInfo.InvariantCulture), new Point(plot.Left, plot.Bottom + 2), 10);
                DrawText(dc, xr.Max.ToString("G4", CultureInfo.InvariantCulture), new Point(plot.Right - 30, plot.Bottom + 2), 10);
                if (!string.IsNullOrEmpty(XAxis.AxisTitle)) DrawText(dc, XAxis.AxisTitle, new Point(plot.Left + plot.Width / 2 - 20, plot.Bottom + 14), 10);
            }

            dc.PushClip(new RectangleGeometry(plot));
            foreach (BaseRenderableSeries series in renderableSeries)
            {
                if (!series.IsVisible || series.DataSeries == null) continue;
                Axis yAxis = YAxisOf(series);
                if (yAxis != null && yAxis.Visibility != Visibility.Visible) continue;
                series.Draw(dc, plot, xr, RangeOf(yAxis, false));
            }
            foreach (VerticalSliceModifier slice in ChartModifierBase.Flatten<VerticalSliceModifier>(chartModifier))
            {
                foreach (Visuals.Annotations.VerticalLineAnnotation line in slice.VerticalLines)
                {
                    if (line.IsHidden || line.X1 == null) continue;
                    double x = plot.Left + (Convert.ToDouble(line.X1) - xr.Min) / (xr.Max - xr.Min) * plot.Width;
                    dc.DrawLine(new Pen(Brushes.DarkOrange, 1), new Point(x, plot.Top), new Point(x, plot.Bottom));
                }
            }
            dc.Pop();

            if (yAxes.Count > 0 && yAxes[0].Visibility == Visibility.Visible)
            {
                DoubleRange yr = RangeOf(yAxes[0], false);
                DrawText(dc, yr.Max.ToString("G4", CultureInfo.InvariantCulture), new Point(2, plot.Top), 10);
                DrawText(dc, yr.Min.ToString("G4", CultureInfo.InvariantCulture), new Point(2, plot.Bottom - 12), 10);
            }
        }

        private void DrawText(DrawingContext dc, string text, Point at, double size)
        {
            dc.DrawText(new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), size, Foreground ?? Brushes.Black, 1.0), at);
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
            "VisibleRange", typeof(IRange), typeof(Axis), new PropertyMetadata(null, OnVisibleRangeChanged));

        private AutoRange autoRange;
        private string axisTitle;

        internal Visuals.SciChartSurface ParentSurface { get; set; }

        /// <summary>The name series give as their YAxisId to be drawn against this axis.</summary>
        public string Id { get; set; }

        public IRange VisibleRange
        {
            get { return (IRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        public AutoRange AutoRange
        {
            get { return autoRange; }
            set { autoRange = value; Changed(); }
        }

        public string AxisTitle
        {
            get { return axisTitle; }
            set { axisTitle = value; Changed(); }
        }

        /// <summary>The data value at a pixel offset from the left of the plot area.</summary>
        public IComparable GetDataValue(double pixel)
        {
            if (ParentSurface == null) return pixel;
            DoubleRange range = ParentSurface.RangeOf(this, ParentSurface.XAxes.Contains(this));
            double width = ParentSurface.PlotArea.Width;
            if (width <= 0) return range.Min;
            return range.Min + pixel / width * (range.Max - range.Min);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty) Changed();
        }

        private static void OnVisibleRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Axis axis = (Axis)d;
            if (e.OldValue != null) ((IRange)e.OldValue).PropertyChanged -= axis.RangeMoved;
            if (e.NewValue != null) ((IRange)e.NewValue).PropertyChanged += axis.RangeMoved;
            axis.Changed();
        }

        private void RangeMoved(object sender, PropertyChangedEventArgs e)
        {
            Changed();
        }

        private void Changed()
        {
            if (ParentSurface != null) ParentSurface.Redraw();
        }
    }
}
