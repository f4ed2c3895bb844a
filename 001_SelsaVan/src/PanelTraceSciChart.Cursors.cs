/*
 * Drives a pair of vertical measurement cursors on four single-channel charts and one combined
 * chart, and shows the readings in per-channel text fields. Checking the cursor box reveals both
 * lines on every slice modifier, places them 50 pixels apart around the plot centre and disables
 * the Cur0 to CurMulti controls. Unchecking hides the lines, resets every readout to the "#.###"
 * placeholder and re-enables those controls. When a line is released with the mouse, the matching
 * handler reads the line positions and the series values the modifier reports at them, then writes
 * x, y and their differences, plus the reciprocal of the x gap for single charts.
 * CalculateFixedCursor moves the lines on the four single-channel charts to given x values without
 * touching the readouts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Input;

using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.Annotations;

namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, SelsaVan.IPanel
    {
        #region SciChart
        /// <summary>
        /// Refreshes the channel 3 readout after a cursor line on the third single-channel chart is
        /// released. SeriesInfo must hold exactly two entries, index 0 for the first line and 1 for
        /// the second; any other count leaves the previous text unchanged.
        /// </summary>
        void VerticalLineAnnotation_MouseLeftButtonUp_2(object sender, MouseButtonEventArgs e)
        {
            if (sliceModifier2.SeriesData.SeriesInfo.Count != 2) return;
            // X values use four decimals and y values use three, matching the dx and dy fields
            // below.
            ch3_x1.Text = Convert.ToString(String.Format("{0:0.0000}", (sliceModifier2.VerticalLines[0].LabelValue)));
            ch3_x2.Text = Convert.ToString(String.Format("{0:0.0000}", (sliceModifier2.VerticalLines[1].LabelValue)));
            ch3_y1.Text = Convert.ToString(String.Format("{0:0.000}", sliceModifier2.SeriesData.SeriesInfo[0].Value));
            ch3_y2.Text = Convert.ToString(String.Format("{0:0.000}", sliceModifier2.SeriesData.SeriesInfo[1].Value));
            // dx is the second line minus the first, so it is negative when the lines are crossed;
            // for example, 0.0150 - 0.0100 gives 0.0050.
            ch3_dx.Text = String.Format("{0:0.0000}",
                 ((Convert.ToDouble(sliceModifier2.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier2.VerticalLines[0].LabelValue))));
            ch3_dy.Text = String.Format("{0:0.000}",
                 ((Convert.ToDouble(sliceModifier2.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier2.SeriesData.SeriesInfo[0].Value))));
            // Frequency is the reciprocal of dx, so a gap of 0.0050 shows 200.000. The division is
            // on doubles, so equal line positions give infinity rather than an exception.
            ch3_freq.Text = String.Format("{0:0.000}",
                 (1 / (Convert.ToDouble(sliceModifier2.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier2.VerticalLines[0].LabelValue))));
        }

        /// <summary>
        /// Works like the channel 3 handler, but reads sliceModifier3 and writes the ch4 fields.
        /// </summary>
        void VerticalLineAnnotation_MouseLeftButtonUp_3(object sender, MouseButtonEventArgs e)
        {
            if (sliceModifier3.SeriesData.SeriesInfo.Count != 2) return;
            ch4_x1.Text = Convert.ToString(String.Format("{0:0.0000}", (sliceModifier3.VerticalLines[0].LabelValue)));
            ch4_x2.Text = Convert.ToString(String.Format("{0:0.0000}", (sliceModifier3.VerticalLines[1].LabelValue)));
            ch4_y1.Text = Convert.ToString(String.Format("{0:0.000}", sliceModifier3.SeriesData.SeriesInfo[0].Value));
            ch4_y2.Text = Convert.ToString(String.Format("{0:0.000}", sliceModifier3.SeriesData.SeriesInfo[1].Value));
            ch4_dx.Text = String.Format("{0:0.0000}",
                  ((Convert.ToDouble(sliceModifier3.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier3.VerticalLines[0].LabelValue))));
            ch4_dy.Text = String.Format("{0:0.000}",
                  ((Convert.ToDouble(sliceModifier3.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier3.SeriesData.SeriesInfo[0].Value))));
            // Reciprocal of the x gap, as for channel 3, so it takes the sign of dx.
            ch4_freq.Text = String.Format("{0:0.000}",
                 (1 / (Convert.ToDouble(sliceModifier3.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier3.VerticalLines[0].LabelValue))));
        }

        /// <summary>
        /// Puts the first line of each single-channel modifier at cursor1 and the second at
        /// cursor2, in each chart's x data units. The combined chart's lines and the text readouts
        /// are not updated here.
        /// </summary>
        private void CalculateFixedCursor(IComparable cursor1, IComparable cursor2)
        {
            sliceModifier0.VerticalLines[0].X1 = cursor1;
            sliceModifier0.VerticalLines[1].X1 = cursor2;

            sliceModifier1.VerticalLines[0].X1 = cursor1;
            sliceModifier1.VerticalLines[1].X1 = cursor2;
            
            sliceModifier2.VerticalLines[0].X1 = cursor1;
            sliceModifier2.VerticalLines[1].X1 = cursor2;
            
            sliceModifier3.VerticalLines[0].X1 = cursor1;
            sliceModifier3.VerticalLines[1].X1 = cursor2;
        }

        /// <summary>
        /// Refreshes every channel's readout from the combined chart, whose two lines cut across
        /// all four traces.
        /// </summary>
        void VerticalLineAnnotation_MouseLeftButtonUp_Multi(object sender, MouseButtonEventArgs e)
        {

            // Eight entries are expected: indices 0 to 3 are channels 1 to 4 at the first line,
            // and 4 to 7 are the same channels at the second line. Any other count leaves all
            // fields as they were.
            if (sliceModifierMulti.SeriesData.SeriesInfo.Count != 8) return;
            // Both lines are shared by all channels, so one x value goes to all four channel
            // fields, formatted here with three decimals instead of four.
            ch1_x1.Text = ch2_x1.Text = ch3_x1.Text = ch4_x1.Text = Convert.ToString(String.Format("{0:0.000}", (sliceModifierMulti.VerticalLines[0].LabelValue)));
            ch1_x2.Text = ch2_x2.Text = ch3_x2.Text = ch4_x2.Text = Convert.ToString(String.Format("{0:0.000}", (sliceModifierMulti.VerticalLines[1].LabelValue)));
            ch1_dx.Text = ch2_dx.Text = ch3_dx.Text = ch4_dx.Text = String.Format("{0:0.000}",
                        ((Convert.ToDouble(sliceModifierMulti.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifierMulti.VerticalLines[0].LabelValue))));
            ch1_y1.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[0].Value));
            ch2_y1.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[1].Value));
            ch3_y1.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[2].Value));
            ch4_y1.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[3].Value));
            ch1_y2.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[4].Value));
            ch2_y2.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[5].Value));
            ch3_y2.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[6].Value));
            ch4_y2.Text   = Convert.ToString(String.Format("{0:0.000}", sliceModifierMulti.SeriesData.SeriesInfo[7].Value));
            // Each dy takes a channel's second-line value minus its first-line value, four indices
            // apart. This handler does not write the freq fields.
            ch1_dy.Text   = String.Format("{0:0.000}", ((Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[4].Value) - Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[0].Value))));
            ch2_dy.Text   = String.Format("{0:0.000}", ((Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[5].Value) - Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[1].Value))));
            ch3_dy.Text   = String.Format("{0:0.000}", ((Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[6].Value) - Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[2].Value))));
            ch4_dy.Text   = String.Format("{0:0.000}", ((Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[7].Value) - Convert.ToDouble(sliceModifierMulti.SeriesData.SeriesInfo[3].Value))));
        }
        #endregion


        /// <summary>
        /// Shows both cursor lines on every chart and places them 50 pixels apart around the plot
        /// centre.
        /// </summary>
        private void cbCursor_Checked(object sender, RoutedEventArgs e)
        {
            // n is half the grid width of the first visible single-channel chart, checked in order
            // from channel 1 to 4. It stays 0 when none is visible, which puts the lines at pixels
            // -25 and 25.
            int n = 0;
            if (bIsPanelVisible[0]) n = PlotCh1.GridLinesPanel.Width / 2;
            else if (bIsPanelVisible[1]) n = PlotCh2.GridLinesPanel.Width / 2;
            else if (bIsPanelVisible[2]) n = PlotCh3.GridLinesPanel.Width / 2;
            else if (bIsPanelVisible[3]) n = PlotCh4.GridLinesPanel.Width / 2;


            // The combined chart gets its own centre, taken from its own grid width.
            int m = PlotMulti.GridLinesPanel.Width / 2;

            sliceModifier0.VerticalLines[0].IsHidden = false;
            sliceModifier0.VerticalLines[1].IsHidden = false;

            sliceModifier1.VerticalLines[0].IsHidden = false;
            sliceModifier1.VerticalLines[1].IsHidden = false;

            sliceModifier2.VerticalLines[0].IsHidden = false;
            sliceModifier2.VerticalLines[1].IsHidden = false;

            sliceModifier3.VerticalLines[0].IsHidden = false;
            sliceModifier3.VerticalLines[1].IsHidden = false;

            sliceModifierMulti.VerticalLines[0].IsHidden = false;
            sliceModifierMulti.VerticalLines[1].IsHidden = false;

            // GetDataValue converts a pixel offset into an x data value; with a 400-pixel grid, n
            // is 200 and the lines land at pixels 175 and 225. The same n is used for all four
            // single-channel charts.
            sliceModifier0.VerticalLines[0].X1 = PlotCh1.XAxis.GetDataValue(n - 25);
            sliceModifier0.VerticalLines[1].X1 = PlotCh1.XAxis.GetDataValue(n + 25);

            sliceModifier1.VerticalLines[0].X1 = PlotCh2.XAxis.GetDataValue(n - 25);
            sliceModifier1.VerticalLines[1].X1 = PlotCh2.XAxis.GetDataValue(n + 25);

            sliceModifier2.VerticalLines[0].X1 = PlotCh3.XAxis.GetDataValue(n - 25);
            sliceModifier2.VerticalLines[1].X1 = PlotCh3.XAxis.GetDataValue(n + 25);

            sliceModifier3.VerticalLines[0].X1 = PlotCh4.XAxis.GetDataValue(n - 25);
            sliceModifier3.VerticalLines[1].X1 = PlotCh4.XAxis.GetDataValue(n + 25);

            sliceModifierMulti.VerticalLines[0].X1 = PlotMulti.XAxis.GetDataValue(m - 25);
            sliceModifierMulti.VerticalLines[1].X1 = PlotMulti.XAxis.GetDataValue(m + 25);

            // These controls stay disabled while the cursors are shown, and cbCursor_Unchecked
            // enables them again.
            Cur0.IsEnabled = false;
            Cur1.IsEnabled = false;
            Cur2.IsEnabled = false;
            Cur3.IsEnabled = false;
            CurMulti.IsEnabled = false;

        }

        /// <summary>
        /// Reverses cbCursor_Checked: it hides all ten lines, restores the placeholder text and
        /// re-enables the Cur controls. The line positions are left where they were.
        /// </summary>
        private void cbCursor_Unchecked(object sender, RoutedEventArgs e)
        {
            sliceModifier0.VerticalLines[0].IsHidden = true;
            sliceModifier0.VerticalLines[1].IsHidden = true;

            sliceModifier1.VerticalLines[0].IsHidden = true;
            sliceModifier1.VerticalLines[1].IsHidden = true;

            sliceModifier2.VerticalLines[0].IsHidden = true;
            sliceModifier2.VerticalLines[1].IsHidden = true;

            sliceModifier3.VerticalLines[0].IsHidden = true;
            sliceModifier3.VerticalLines[1].IsHidden = true;

            sliceModifierMulti.VerticalLines[0].IsHidden = true;
            sliceModifierMulti.VerticalLines[1].IsHidden = true;

            // "#.###" is the placeholder for every field, including freq, which only the
            // single-chart handlers fill.
            ch2_freq.Text = ch1_freq.Text = ch4_freq.Text = ch3_freq.Text = "#.###";
            ch1_x1.Text = ch1_y1.Text = ch1_x2.Text = ch1_y2.Text = ch1_dx.Text = ch1_dy.Text = "#.###";
            ch2_x1.Text = ch2_y1.Text = ch2_x2.Text = ch2_y2.Text = ch2_dx.Text = ch2_dy.Text = "#.###";
            ch3_x1.Text = ch3_y1.Text = ch3_x2.Text = ch3_y2.Text = ch3_dx.Text = ch3_dy.Text = "#.###";
            ch4_x1.Text = ch4_y1.Text = ch4_x2.Text = ch4_y2.Text = ch4_dx.Text = ch4_dy.Text = "#.###";

            Cur0.IsEnabled = true;
            Cur1.IsEnabled = true;
            Cur2.IsEnabled = true;
            Cur3.IsEnabled = true;
            CurMulti.IsEnabled = true;
        }

        /// <summary>
        /// The sender is not used, so the same four auto-plot boxes are checked whichever plot
        /// raised the double-click.
        /// </summary>
        private void PlotChx_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
        }
        public void InitSamplingTime() { }

    }


}
