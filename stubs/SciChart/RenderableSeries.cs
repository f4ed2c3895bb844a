// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): renderable series
// (a data series on a surface in a colour against a Y axis: as a line, or as the point marker of a
// scatter series). Nothing is drawn; a series holds what it is given.
using System.Windows;
using System.Windows.Media;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.PointMarkers;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    public abstract class BaseRenderableSeries : FrameworkElement
    {
        public IDataSeries DataSeries { get; set; }

        public new bool IsVisible { get; set; } = true;

        public Color SeriesColor { get; set; }

        /// <summary>The Id of the Y axis this series belongs to (none: the first Y axis).</summary>
        public string YAxisId { get; set; }
    }

    /// <summary>The points joined in order by straight lines.</summary>
    public class FastLineRenderableSeries : BaseRenderableSeries
    {
    }

    /// <summary>Each point shown as its point marker.</summary>
    public class XyScatterRenderableSeries : BaseRenderableSeries
    {
        public XyScatterRenderableSeries()
        {
            PointMarker = new BasePointMarker();
        }

        public BasePointMarker PointMarker { get; set; }
    }
}

namespace Abt.Controls.SciChart.Visuals.PointMarkers
{
    /// <summary>The mark at each point of a scatter series.</summary>
    public class BasePointMarker
    {
        public Color Fill { get; set; }
    }
}
