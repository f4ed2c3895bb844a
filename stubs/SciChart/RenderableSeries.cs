// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): renderable series
// (a data series drawn on a surface in a colour against a Y axis: as a line, or as the point marker
// of a scatter series).
using System.Windows;
using System.Windows.Media;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.PointMarkers;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    public abstract class BaseRenderableSeries : FrameworkElement
    {
        private IDataSeries dataSeries;
        private bool isVisible = true;
        private Color seriesColor = Colors.Blue;
        private string yAxisId;

        internal SciChartSurface ParentSurface { get; set; }

        /// <summary>The points drawn; the surface redraws when they change.</summary>
        public IDataSeries DataSeries
        {
            get { return dataSeries; }
            set
            {
                if (dataSeries != null) dataSeries.DataSeriesChanged -= DataChanged;
                dataSeries = value;
                if (dataSeries != null) dataSeries.DataSeriesChanged += DataChanged;
                Changed();
            }
        }

        public new bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; Changed(); }
        }

        public Color SeriesColor
        {
            get { return seriesColor; }
            set { seriesColor = value; Changed(); }
        }

        /// <summary>The Id of the Y axis this series is drawn against (none: the first Y axis).</summary>
        public string YAxisId
        {
            get { return yAxisId; }
            set { yAxisId = value; Changed(); }
        }

        /// <summary>Maps a data point into the plot area.</summary>
        protected static Point ToPixel(Point2 p, Rect plot, DoubleRange xr, DoubleRange yr)
        {
            return new Point(plot.Left + (p.X - xr.Min) / (xr.Max - xr.Min) * plot.Width,
                             plot.Bottom - (p.Y - yr.Min) / (yr.Max - yr.Min) * plot.Height);
        }

        internal abstract void Draw(DrawingContext dc, Rect plot, DoubleRange xr, DoubleRange yr);

        private void DataChanged(object sender, System.EventArgs e)
        {
            Changed();
        }

        protected void Changed()
        {
            if (ParentSurface != null) ParentSurface.Redraw();
        }
    }

    /// <summary>Draws the points joined in order by straight lines in the series colour.</summary>
    public class FastLineRenderableSeries : BaseRenderableSeries
    {
        internal override void Draw(DrawingContext dc, Rect plot, DoubleRange xr, DoubleRange yr)
        {
            Pen pen = new Pen(new SolidColorBrush(SeriesColor), 1);
            lock (DataSeries.SyncRoot)
            {
                for (int i = 1; i < DataSeries.Count; i++)
                {
                    dc.DrawLine(pen, ToPixel(DataSeries[i - 1], plot, xr, yr), ToPixel(DataSeries[i], plot, xr, yr));
                }
            }
        }
    }

    /// <summary>Draws each point as its point marker.</summary>
    public class XyScatterRenderableSeries : BaseRenderableSeries
    {
        public XyScatterRenderableSeries()
        {
            PointMarker = new BasePointMarker();
        }

        public BasePointMarker PointMarker { get; set; }

        internal override void Draw(DrawingContext dc, Rect plot, DoubleRange xr, DoubleRange yr)
        {
            Brush fill = new SolidColorBrush(PointMarker != null ? PointMarker.Fill : SeriesColor);
            lock (DataSeries.SyncRoot)
            {
                for (int i = 0; i < DataSeries.Count; i++)
                {
                    dc.DrawEllipse(fill, null, ToPixel(DataSeries[i], plot, xr, yr), 2.5, 2.5);
                }
            }
        }
    }
}

namespace Abt.Controls.SciChart.Visuals.PointMarkers
{
    /// <summary>The mark drawn at each point of a scatter series.</summary>
    public class BasePointMarker
    {
        public BasePointMarker()
        {
            Fill = Colors.Blue;
        }

        public Color Fill { get; set; }
    }
}
