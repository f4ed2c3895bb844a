/*
 * Event handlers that keep two mirrored sets of range controls, a main set and a PEM set, in step
 * with the charts. For each of four plots, the auto checkbox switches Y auto-ranging on Plot[0..3]
 * and on the matching Y axis of Plot[4]. Unchecking it freezes the axes and applies the typed
 * limits through the matching UpdateYRangePlot method. Return in a min or max box also calls that
 * method, which reads whichever set is visible, applies the limits to both charts and copies the
 * text to the other set. The X-range buttons step _xRangePlot and NUMBUFFERFFT by the trigger
 * mode, then refresh the range text and call CalcuateTimeSpan.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model;
using Abt.Controls.SciChart.Visuals.Axes;
using DriveCM;
using Microsoft.Win32;
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for plotSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        #region Plot Events

        private void ckAutoPlot1_Checked(object sender, RoutedEventArgs e)
        {
            // Setting both checkboxes keeps the main and PEM copies showing the same state
            // whichever one was clicked. Assigning a dependency property its current value changes
            // nothing, so the box that fired this handler does not raise Checked again.
            ckPEMAutoPlot1.IsChecked = ckAutoPlot1.IsChecked = true;
            // Plot[4] carries one Y axis per plot, and YAxes[0] belongs to plot 1. Both axes must
            // switch together or the combined chart would drift from plot 1.
            Plot[0].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[0].AutoRange = AutoRange.Always;
        }

        private void ckAutoPlot1_Unchecked(object sender, RoutedEventArgs e)
        {
            ckPEMAutoPlot1.IsChecked = ckAutoPlot1.IsChecked = false;
            // Unchecking also sets the X axis of Plot[0] to Never. The Checked handler restores
            // only the Y axes, so the X axis stays at Never after re-checking.
            Plot[0].XAxes[0].AutoRange = AutoRange.Never;
            Plot[0].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[0].AutoRange = AutoRange.Never;
            // This runs after auto-ranging is switched off, so the axes move to the typed limits.
            // If the text does not parse or min is not below max, the axes keep the last automatic
            // range.
            UpdateYRangePlot1();
        }

        private void UpdateYRangePlot1()
        {
            double yMin, yMax;
            // When tabControl1 is on index 6, the PEM boxes are the source and the main boxes
            // receive the copy. On any other tab the roles are reversed.
            if (tabControl1.SelectedIndex == 6)
            {
                if (!double.TryParse(txtPEMRangeYmin1.tb.Text, out yMin) ||
                    !double.TryParse(txtPEMRangeYmax1.tb.Text, out yMax)) return;
                // Min must be strictly below max. Min 5 with max 5, or min 10 with max 2, is
                // ignored: the axes keep their range and the other set is not updated.
                if (Convert.ToDouble(txtPEMRangeYmin1.tb.Text) < Convert.ToDouble(txtPEMRangeYmax1.tb.Text))
                {
                    // The same limits go to plot 1 and to its axis on the combined chart so the
                    // two views agree.
                    Plot[0].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin1.tb.Text), Convert.ToDouble(txtPEMRangeYmax1.tb.Text));
                    Plot[4].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin1.tb.Text), Convert.ToDouble(txtPEMRangeYmax1.tb.Text));
                    // Mirroring happens only inside the accepted branch, so rejected text stays in
                    // the box that was edited.
                    txtRangeYmin1.tb.Text = txtPEMRangeYmin1.tb.Text;
                    txtRangeYmax1.tb.Text = txtPEMRangeYmax1.tb.Text;
                }
            }
            else
            {
                if (!double.TryParse(txtRangeYmin1.tb.Text, out yMin) ||
                    !double.TryParse(txtRangeYmax1.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtRangeYmin1.tb.Text) < Convert.ToDouble(txtRangeYmax1.tb.Text))
                {
                    Plot[0].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin1.tb.Text), Convert.ToDouble(txtRangeYmax1.tb.Text));
                    Plot[4].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin1.tb.Text), Convert.ToDouble(txtRangeYmax1.tb.Text));
                    txtPEMRangeYmin1.tb.Text = txtRangeYmin1.tb.Text;
                    txtPEMRangeYmax1.tb.Text = txtRangeYmax1.tb.Text;
                }
            }
        }

        /// <summary>
        /// Only Return acts. If either the main or the PEM max box reports a change, the new limits
        /// are applied; otherwise both boxes are reset to the main box's confirmed text.
        /// </summary>
        private void txtRangeYmax1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax1.IsChanged() || txtPEMRangeYmax1.IsChanged())
                {
                    UpdateYRangePlot1();
                }
                else
                {
                    // The chained assignment writes the confirmed text to both boxes, so an edit
                    // that was not committed is discarded in both sets.
                    txtRangeYmax1.tb.Text = txtPEMRangeYmax1.tb.Text = txtRangeYmax1.sTextConfirmed;
                }
            }
        }

        /// <summary>
        /// Same as the max handler, but for plot 1's lower limit. Applying still goes through
        /// UpdateYRangePlot1, which validates min against max.
        /// </summary>
        private void txtRangeYmin1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmin1.IsChanged() || txtPEMRangeYmin1.IsChanged())
                {
                    UpdateYRangePlot1();
                }
                else
                {
                    txtRangeYmin1.tb.Text = txtPEMRangeYmin1.tb.Text = txtRangeYmin1.sTextConfirmed;
                }
            }
        }

        private void ckAutoPlot2_Checked(object sender, RoutedEventArgs e)
        {
            // Plot 2 is tied to YAxes[1] of the combined Plot[4].
            ckPEMAutoPlot2.IsChecked = ckAutoPlot2.IsChecked = true;
            Plot[1].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[1].AutoRange = AutoRange.Always;
        }

        private void ckAutoPlot2_Unchecked(object sender, RoutedEventArgs e)
        {
            // Like plot 1, unchecking also freezes Plot[1]'s X axis, which re-checking does not
            // undo.
            ckPEMAutoPlot2.IsChecked = ckAutoPlot2.IsChecked = false;
            Plot[1].XAxes[0].AutoRange = AutoRange.Never;
            Plot[1].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[1].AutoRange = AutoRange.Never;
            UpdateYRangePlot2();
        }

        /// <summary>
        /// Same flow as UpdateYRangePlot1, applied to Plot[1] and Plot[4].YAxes[1], with the text
        /// mirrored only when the limits are accepted.
        /// </summary>
        private void UpdateYRangePlot2()
        {
            double yMin, yMax;
            if (tabControl1.SelectedIndex == 6)
            {
                if (!double.TryParse(txtPEMRangeYmin2.tb.Text, out yMin) ||
                    !double.TryParse(txtPEMRangeYmax2.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtPEMRangeYmin2.tb.Text) < Convert.ToDouble(txtPEMRangeYmax2.tb.Text))
                {
                    Plot[1].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin2.tb.Text), Convert.ToDouble(txtPEMRangeYmax2.tb.Text));
                    Plot[4].YAxes[1].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin2.tb.Text), Convert.ToDouble(txtPEMRangeYmax2.tb.Text));
                    txtRangeYmin2.tb.Text = txtPEMRangeYmin2.tb.Text;
                    txtRangeYmax2.tb.Text = txtPEMRangeYmax2.tb.Text;
                }
            }
            else
            {
                if (!double.TryParse(txtRangeYmin2.tb.Text, out yMin) ||
                    !double.TryParse(txtRangeYmax2.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtRangeYmin2.tb.Text) < Convert.ToDouble(txtRangeYmax2.tb.Text))
                {
                    Plot[1].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin2.tb.Text), Convert.ToDouble(txtRangeYmax2.tb.Text));
                    Plot[4].YAxes[1].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin2.tb.Text), Convert.ToDouble(txtRangeYmax2.tb.Text));
                    txtPEMRangeYmin2.tb.Text = txtRangeYmin2.tb.Text;
                    txtPEMRangeYmax2.tb.Text = txtRangeYmax2.tb.Text;
                }
            }
        }

        /// <summary>
        /// Return with a change in either copy applies plot 2's limits; otherwise both min boxes
        /// return to the confirmed text.
        /// </summary>
        private void txtRangeYmin2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmin2.IsChanged() || txtPEMRangeYmin2.IsChanged())
                {
                    UpdateYRangePlot2();
                }
                else
                {
                    txtRangeYmin2.tb.Text = txtPEMRangeYmin2.tb.Text = txtRangeYmin2.sTextConfirmed;
                }
            }
        }

        /// <summary>
        /// Return with a change in either copy applies plot 2's limits; otherwise both max boxes
        /// return to the confirmed text.
        /// </summary>
        private void txtRangeYmax2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax2.IsChanged() || txtPEMRangeYmax2.IsChanged())
                {
                    UpdateYRangePlot2();
                }
                else
                {
                    txtRangeYmax2.tb.Text = txtPEMRangeYmax2.tb.Text = txtRangeYmax2.sTextConfirmed;
                }
            }
        }

        private void ckAutoPlot3_Checked(object sender, RoutedEventArgs e)
        {
            // Plot 3 is tied to YAxes[2] of the combined Plot[4].
            ckPEMAutoPlot3.IsChecked = ckAutoPlot3.IsChecked = true;
            Plot[2].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[2].AutoRange = AutoRange.Always;
        }

        /// <summary>
        /// Freezes Plot[2]'s X and Y axes and the combined chart's third Y axis, then applies the
        /// typed limits.
        /// </summary>
        private void ckAutoPlot3_Unchecked(object sender, RoutedEventArgs e)
        {
            ckPEMAutoPlot3.IsChecked = ckAutoPlot3.IsChecked = false;
            Plot[2].XAxes[0].AutoRange = AutoRange.Never;
            Plot[2].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[2].AutoRange = AutoRange.Never;
            UpdateYRangePlot3();
        }

        /// <summary>
        /// Same source choice and parse checks as the other plots, but here the text is copied to
        /// the other set even when min is not below max.
        /// </summary>
        private void UpdateYRangePlot3()
        {
            double yMin, yMax;
            if (tabControl1.SelectedIndex == 6)
            {
                if (!double.TryParse(txtPEMRangeYmin3.tb.Text, out yMin) ||
                    !double.TryParse(txtPEMRangeYmax3.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtPEMRangeYmin3.tb.Text) < Convert.ToDouble(txtPEMRangeYmax3.tb.Text))
                {
                    Plot[2].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin3.tb.Text), Convert.ToDouble(txtPEMRangeYmax3.tb.Text));
                    Plot[4].YAxes[2].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin3.tb.Text), Convert.ToDouble(txtPEMRangeYmax3.tb.Text));
                }
                // This copy sits outside the range check. For example, min 10 and max 2 leave both
                // axes unchanged, yet the main boxes now also show 10 and 2.
                txtRangeYmin3.tb.Text = txtPEMRangeYmin3.tb.Text;
                txtRangeYmax3.tb.Text = txtPEMRangeYmax3.tb.Text;
            }
            else
            {
                if (!double.TryParse(txtRangeYmin3.tb.Text, out yMin) ||
                    !double.TryParse(txtRangeYmax3.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtRangeYmin3.tb.Text) < Convert.ToDouble(txtRangeYmax3.tb.Text))
                {
                    Plot[2].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin3.tb.Text), Convert.ToDouble(txtRangeYmax3.tb.Text));
                    Plot[4].YAxes[2].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin3.tb.Text), Convert.ToDouble(txtRangeYmax3.tb.Text));
                }
                // This copy also runs for rejected pairs; it is skipped only when a box fails to
                // parse, because of the early return.
                txtPEMRangeYmin3.tb.Text = txtRangeYmin3.tb.Text;
                txtPEMRangeYmax3.tb.Text = txtRangeYmax3.tb.Text;
            }
        }

        /// <summary>
        /// Return with a change in either copy applies plot 3's limits; otherwise both min boxes
        /// return to the confirmed text.
        /// </summary>
        private void txtRangeYmin3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmin3.IsChanged() || txtPEMRangeYmin3.IsChanged())
                {
                    UpdateYRangePlot3();
                }
                else
                {
                    txtRangeYmin3.tb.Text = txtPEMRangeYmin3.tb.Text = txtRangeYmin3.sTextConfirmed;
                }
            }
        }

        /// <summary>
        /// Return with a change in either copy applies plot 3's limits; otherwise both max boxes
        /// return to the confirmed text.
        /// </summary>
        private void txtRangeYmax3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax3.IsChanged() || txtPEMRangeYmax3.IsChanged())
                {
                    UpdateYRangePlot3();
                }
                else
                {
                    txtRangeYmax3.tb.Text = txtPEMRangeYmax3.tb.Text = txtRangeYmax3.sTextConfirmed;
                }
            }
        }

        private void ckAutoPlot4_Checked(object sender, RoutedEventArgs e)
        {
            // Plot 4 is tied to YAxes[3] of the combined Plot[4]. That index is the fourth Y axis
            // of the chart at index 4, not the chart itself.
            ckPEMAutoPlot4.IsChecked = ckAutoPlot4.IsChecked = true;
            Plot[3].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[3].AutoRange = AutoRange.Always;
        }

        private void ckAutoPlot4_Unchecked(object sender, RoutedEventArgs e)
        {
            // Freezes Plot[3]'s axes and the combined chart's fourth Y axis, then applies the
            // typed limits.
            ckPEMAutoPlot4.IsChecked = ckAutoPlot4.IsChecked = false;
            Plot[3].XAxes[0].AutoRange = AutoRange.Never;
            Plot[3].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[3].AutoRange = AutoRange.Never;
            UpdateYRangePlot4();
        }

        /// <summary>
        /// Same as UpdateYRangePlot1, with the text mirrored only inside the accepted branch.
        /// </summary>
        private void UpdateYRangePlot4()
        {
            double yMin, yMax;
            if (tabControl1.SelectedIndex == 6)
            {
                if (!double.TryParse(txtPEMRangeYmin4.tb.Text, out yMin) ||
                    !double.TryParse(txtPEMRangeYmax4.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtPEMRangeYmin4.tb.Text) < Convert.ToDouble(txtPEMRangeYmax4.tb.Text))
                {
                    Plot[3].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin4.tb.Text), Convert.ToDouble(txtPEMRangeYmax4.tb.Text));
                    Plot[4].YAxes[3].VisibleRange = new DoubleRange(Convert.ToDouble(txtPEMRangeYmin4.tb.Text), Convert.ToDouble(txtPEMRangeYmax4.tb.Text));
                    txtRangeYmin4.tb.Text = txtPEMRangeYmin4.tb.Text;
                    txtRangeYmax4.tb.Text = txtPEMRangeYmax4.tb.Text;
                }
            }
            else
            {
                if (!double.TryParse(txtRangeYmin4.tb.Text, out yMin) ||
                    !double.TryParse(txtRangeYmax4.tb.Text, out yMax)) return;
                if (Convert.ToDouble(txtRangeYmin4.tb.Text) < Convert.ToDouble(txtRangeYmax4.tb.Text))
                {
                    Plot[3].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin4.tb.Text), Convert.ToDouble(txtRangeYmax4.tb.Text));
                    Plot[4].YAxes[3].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin4.tb.Text), Convert.ToDouble(txtRangeYmax4.tb.Text));
                    txtPEMRangeYmin4.tb.Text = txtRangeYmin4.tb.Text;
                    txtPEMRangeYmax4.tb.Text = txtRangeYmax4.tb.Text;
                }
            }
        }

        /// <summary>
        /// Return with a change in either copy applies plot 4's limits; otherwise both min boxes
        /// return to the confirmed text.
        /// </summary>
        private void txtRangeYmin4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmin4.IsChanged() || txtPEMRangeYmin4.IsChanged())
                {
                    UpdateYRangePlot4();
                }
                else
                {
                    txtRangeYmin4.tb.Text = txtPEMRangeYmin4.tb.Text = txtRangeYmin4.sTextConfirmed;
                }
            }
        }

        /// <summary>
        /// Return with a change in either copy applies plot 4's limits; otherwise both max boxes
        /// return to the confirmed text.
        /// </summary>
        private void txtRangeYmax4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax4.IsChanged() || txtPEMRangeYmax4.IsChanged())
                {
                    UpdateYRangePlot4();
                }
                else
                {
                    txtRangeYmax4.tb.Text = txtPEMRangeYmax4.tb.Text = txtRangeYmax4.sTextConfirmed;
                }
            }
        }

        /// <summary>
        /// On Return, an unchanged box is reset to "50". A changed box must parse as a short
        /// between 0 and 100 inclusive, or it is also reset to "50".
        /// </summary>
        private void txtSetPositionTrigger_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!txtSetPositionTrigger.IsChanged())
                {
                    txtSetPositionTrigger.tb.Text = "50";
                }
                else
                {
                    short valueSetShort;
                    // Values outside the short range, such as 40000, fail TryParse and so also
                    // fall back to "50". For example, "-1" and "101" parse but fail the range
                    // test.
                    bool rs = Int16.TryParse(txtSetPositionTrigger.tb.Text, out valueSetShort);
                    if (!rs || valueSetShort < 0 || valueSetShort > 100)
                        txtSetPositionTrigger.tb.Text = "50";
                }
            }
        }

        /// <summary>
        /// Same rules as txtSetPositionTrigger: Return only, and any text that is unchanged,
        /// unparsable or outside 0..100 becomes "50".
        /// </summary>
        private void txtSetPositionTrigger1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!txtSetPositionTrigger1.IsChanged())
                {
                    txtSetPositionTrigger1.tb.Text = "50";
                }
                else
                {
                    short valueSetShort;
                    bool rs = Int16.TryParse(txtSetPositionTrigger1.tb.Text, out valueSetShort);
                    if (!rs || valueSetShort < 0 || valueSetShort > 100)
                        txtSetPositionTrigger1.tb.Text = "50";
                }
            }
        }

        /// <summary>
        /// Index 0 of cbxSelectTrigCont steps _xRangePlot up in linear steps. Index 1 walks a fixed
        /// power-of-two ladder. Any other index leaves the values alone but still refreshes the
        /// text and time span.
        /// </summary>
        private void btIncrDeltaXPlot_Click(object sender, RoutedEventArgs e)
        {
            if (cbxSelectTrigCont.SelectedIndex == 0)
            {
                _xRangePlot += 100;
                // Caps the range at 8000. For example, 7950 + 100 = 8050 is clipped to 8000.
                if (_xRangePlot > 8000) _xRangePlot = 8000;
            }
            else if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                // 256 goes to 512, and 512 goes to 1024. Any other value, including 1024 itself or
                // a linear value such as 3000, becomes 1024.
                _xRangePlot = (_xRangePlot == 256) ? 512 :
                    (_xRangePlot == 512) ? 1024 : 1024;

                // NUMBUFFERFFT follows the same ladder but is stepped from its own current value,
                // not copied from _xRangePlot.
                NUMBUFFERFFT = (NUMBUFFERFFT == 256) ? 512 :
                (NUMBUFFERFFT == 512) ? 1024 : 1024;
            }
            txtRangeX1.tb.Text = Convert.ToString(_xRangePlot);
            // The range text is refreshed before CalcuateTimeSpan runs, so the box always shows
            // the stepped value.
            CalcuateTimeSpan();
        }

        private void btDecDeltaXPlot_Click(object sender, RoutedEventArgs e)
        {
            if (cbxSelectTrigCont.SelectedIndex == 0)
            {
                // Steps down by 100 with a floor of 100. For example, 100 gives 0 and 50 gives
                // -50; both are reset to 100.
                _xRangePlot -= 100;
                if (_xRangePlot <= 0) _xRangePlot = 100;
            }
            else if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                // 1024 goes to 512, and 512 goes to 256. Any other value, such as 3000, drops
                // straight to 256.
                _xRangePlot = (_xRangePlot == 1024) ? 512 :
                    (_xRangePlot == 512) ? 256 : 256;

                // Steps NUMBUFFERFFT down the same ladder, independently of _xRangePlot.
                NUMBUFFERFFT = (NUMBUFFERFFT == 1024) ? 512 :
                    (NUMBUFFERFFT == 512) ? 256 : 256;
            }
            txtRangeX1.tb.Text = Convert.ToString(_xRangePlot);
            CalcuateTimeSpan();
        }

        /// <summary>
        /// Passes the click, with its original sender and arguments, to whatever handlers are
        /// attached to evtOpenGainWindow. If none are attached, the null check makes the click do
        /// nothing.
        /// </summary>
        private void btOpenGainWindow_Click(object sender, RoutedEventArgs e)
        {
            if (evtOpenGainWindow != null)
                evtOpenGainWindow(sender, e);
        }

        #endregion
    }
}
