// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): chart modifiers,
// the interactions that sit on a surface; nothing is drawn. The cursor modifier reads every visible
// series at the X under the mouse, the vertical-slice modifier at each of its vertical lines; both
// hand the values out as SeriesData. The rollover, legend and zoom-extents modifiers are named by
// the trace panel only and do nothing here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Annotations;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart.ChartModifiers
{
    /// <summary>One series' value at an X: the X of the nearest point and its Y.</summary>
    public class SeriesInfo
    {
        public IComparable XValue { get; internal set; }
        public double Value { get; internal set; }
    }

    public class ChartDataObject
    {
        public ChartDataObject(List<SeriesInfo> seriesInfo)
        {
            SeriesInfo = seriesInfo;
        }

        public List<SeriesInfo> SeriesInfo { get; private set; }
    }

    public abstract class ChartModifierBase : FrameworkElement
    {
        protected SciChartSurface ParentSurface { get; private set; }

        internal virtual void Attach(SciChartSurface surface)
        {
            ParentSurface = surface;
        }

        /// <summary>
        /// For each X, in order, the value of every visible, non-empty series of the surface at the
        /// point nearest that X.
        /// </summary>
        protected ChartDataObject ReadAt(IEnumerable<double> xs)
        {
            List<SeriesInfo> infos = new List<SeriesInfo>();
            if (ParentSurface == null) return new ChartDataObject(infos);
            foreach (double x in xs)
            {
                foreach (BaseRenderableSeries series in ParentSurface.RenderableSeries)
                {
                    IDataSeries data = series.DataSeries;
                    if (!series.IsVisible || data == null) continue;
                    lock (data.SyncRoot)
                    {
                        if (data.Count == 0) continue;
                        Point2 best = data[0];
                        for (int i = 1; i < data.Count; i++)
                        {
                            if (Math.Abs(data[i].X - x) < Math.Abs(best.X - x)) best = data[i];
                        }
                        infos.Add(new SeriesInfo { XValue = best.X, Value = best.Y });
                    }
                }
            }
            return new ChartDataObject(infos);
        }
    }

    /// <summary>Several modifiers on one surface.</summary>
    [ContentProperty("ChildModifiers")]
    public class ModifierGroup : ChartModifierBase
    {
        private readonly ObservableCollection<ChartModifierBase> childModifiers = new ObservableCollection<ChartModifierBase>();

        public ModifierGroup()
        {
            // A group can be on its surface before its children are added.
            childModifiers.CollectionChanged += delegate
            {
                foreach (ChartModifierBase child in childModifiers) child.Attach(ParentSurface);
            };
        }

        public ObservableCollection<ChartModifierBase> ChildModifiers { get { return childModifiers; } }

        internal override void Attach(SciChartSurface surface)
        {
            base.Attach(surface);
            foreach (ChartModifierBase child in childModifiers) child.Attach(surface);
        }
    }

    public class RolloverModifier : ChartModifierBase
    {
    }

    public class LegendModifier : ChartModifierBase
    {
    }

    public class ZoomExtentsModifier : ChartModifierBase
    {
    }

    /// <summary>Follows the mouse over the surface; SeriesData holds the series at that X.</summary>
    public class CursorModifier : ChartModifierBase
    {
        private double? cursorX;

        public ChartDataObject SeriesData
        {
            get { return ReadAt(cursorX.HasValue ? new[] { cursorX.Value } : new double[0]); }
        }

        internal override void Attach(SciChartSurface surface)
        {
            if (ParentSurface != null) ParentSurface.PreviewMouseMove -= MouseMoved;
            base.Attach(surface);
            if (surface != null) surface.PreviewMouseMove += MouseMoved;
        }

        private void MouseMoved(object sender, MouseEventArgs e)
        {
            if (ParentSurface.XAxis == null) return;
            double pixel = e.GetPosition(ParentSurface).X;
            cursorX = Convert.ToDouble(ParentSurface.XAxis.GetDataValue(pixel));
        }
    }

    /// <summary>Vertical lines across the surface; SeriesData holds the series at each shown line.</summary>
    [ContentProperty("VerticalLines")]
    public class VerticalSliceModifier : ChartModifierBase
    {
        private readonly ObservableCollection<VerticalLineAnnotation> verticalLines = new ObservableCollection<VerticalLineAnnotation>();

        public ObservableCollection<VerticalLineAnnotation> VerticalLines { get { return verticalLines; } }

        public ChartDataObject SeriesData
        {
            get
            {
                List<double> xs = new List<double>();
                foreach (VerticalLineAnnotation line in verticalLines)
                {
                    if (!line.IsHidden && line.X1 != null) xs.Add(Convert.ToDouble(line.X1));
                }
                return ReadAt(xs);
            }
        }
    }
}
