// Stand-in for the outside chart library Abt.Controls.SciChart (see Ranges.cs): the vertical line
// annotation, a line at X1 across a surface whose label shows its X value.
using System;
using System.Windows;
using Abt.Controls.SciChart.ChartModifiers;

namespace Abt.Controls.SciChart.Visuals.Annotations
{
    public class VerticalLineAnnotation : FrameworkElement
    {
        private IComparable x1;
        private bool isHidden;
        private object labelValue;

        internal VerticalSliceModifier Owner { get; set; }

        public IComparable X1
        {
            get { return x1; }
            set { x1 = value; Changed(); }
        }

        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; Changed(); }
        }

        /// <summary>The label's value: the one set, else the line's X1.</summary>
        public object LabelValue
        {
            get { return labelValue ?? x1; }
            set { labelValue = value; }
        }

        private void Changed()
        {
            if (Owner != null) Owner.Redraw();
        }
    }
}
