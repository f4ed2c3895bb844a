// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): the vertical line
// annotation, a line at X1 across a surface whose label shows its X value. Nothing is drawn.
using System;
using System.Windows;

namespace Abt.Controls.SciChart.Visuals.Annotations
{
    public class VerticalLineAnnotation : FrameworkElement
    {
        private object labelValue;

        public IComparable X1 { get; set; }

        public bool IsHidden { get; set; }

        /// <summary>The label's value: the one set, else the line's X1.</summary>
        public object LabelValue
        {
            get { return labelValue ?? X1; }
            set { labelValue = value; }
        }
    }
}
