// Stand-in for the outside WpfGauge library (assembly WpfGauge), which no registry serves.
// Only what part 001 calls: the Gauge control (PanelAutoPhasing.xaml) and its Value in degrees,
// which it holds. It draws no dial.
using System.Windows;
using System.Windows.Controls;

namespace WpfGauge
{
    public class Gauge : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(Gauge), new PropertyMetadata(0.0));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
