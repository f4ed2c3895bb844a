// Stand-in for the outside WpfGauge library (assembly WpfGauge), which no registry serves.
// Only what part 001 calls: the Gauge control (PanelAutoPhasing.xaml) and its Value in degrees.
// It draws a plain dial: a circle in Background, a needle at Value degrees and the value as text.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfGauge
{
    public class Gauge : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(Gauge),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        static Gauge()
        {
            BackgroundProperty.OverrideMetadata(typeof(Gauge),
                new FrameworkPropertyMetadata(Brushes.LightGray, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            double r = Math.Min(ActualWidth, ActualHeight) / 2 - 2;
            if (r <= 0) return;
            Point c = new Point(ActualWidth / 2, ActualHeight / 2);
            Pen pen = new Pen(Brushes.Black, 1);
            dc.DrawEllipse(Background, pen, c, r, r);

            // 0 degrees points up, angles grow clockwise.
            double a = (Value - 90.0) * Math.PI / 180.0;
            dc.DrawLine(new Pen(Brushes.Red, 2), c, new Point(c.X + r * 0.9 * Math.Cos(a), c.Y + r * 0.9 * Math.Sin(a)));

            FormattedText text = new FormattedText(Value.ToString("0.0", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black, 1.0);
            dc.DrawText(text, new Point(c.X - text.Width / 2, c.Y + r / 2 - text.Height / 2));
        }
    }
}
