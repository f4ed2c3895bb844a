/*
 * Wires the eight indexer rows (0 to 7) on this panel to device object writes, clears and labels
 * them, and passes frame queue calls through to `msg`. Text-field handlers run on every key press
 * but send a write only when the field reports a change, using the field's own `Index`, `SubIdx`
 * and `oprVal`. Combo-box handlers send the selected position to the `IndexData` entry at position
 * 9 or 10 of the matching row. `SetIndexNumber` gives every text field its index, subindex and
 * allowed range, pairing row N with `IndexDataN[0].Index` and a fixed subindex from 2 to 9.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using Microsoft.Win32;
using DriveCM;

namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Sends row 0's registration velocity as a signed 32-bit value (`DATA32S`).
        /// `SetIndexNumber` gives this field `IndexData0[0].Index`, subindex 7 and the range 0 to
        /// 2147483647. The other seven registration velocity handlers follow the same pattern, each
        /// with its own row's field.
        /// </summary>
        private void txtRegVelocity0_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires for every key, including navigation keys, so the `IsChanged` check
            // keeps the device from getting a write per keystroke unless the field reports an
            // edited value.
            if (txtRegVelocity0.IsChanged() == true) 
               msg.WriteSdoSDWord(txtRegVelocity0.Index, txtRegVelocity0.SubIdx, txtRegVelocity0.oprVal.DATA32S);
        }

        /// <summary>
        /// Same as row 0 but for row 1; the field's own `Index`/`SubIdx` pick the object, so no row
        /// number appears in the call.
        /// </summary>
        private void txtRegVelocity1_KeyDown(object sender, KeyEventArgs e)
        {
            // The signed double-word write must match the `SetRangeSDWord` setup of this field;
            // switching it to a word write would send only `DATA16` and drop the upper bits.
            if (txtRegVelocity1.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity1.Index, txtRegVelocity1.SubIdx, txtRegVelocity1.oprVal.DATA32S);
        }

        private void txtRegVelocity2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity2.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity2.Index, txtRegVelocity2.SubIdx, txtRegVelocity2.oprVal.DATA32S);
        }

        private void txtRegVelocity3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity3.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity3.Index, txtRegVelocity3.SubIdx, txtRegVelocity3.oprVal.DATA32S);
        }

        private void txtRegVelocity4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity4.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity4.Index, txtRegVelocity4.SubIdx, txtRegVelocity4.oprVal.DATA32S);
        }

        private void txtRegVelocity5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity5.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity5.Index, txtRegVelocity5.SubIdx, txtRegVelocity5.oprVal.DATA32S);
        }

        private void txtRegVelocity6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity6.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity6.Index, txtRegVelocity6.SubIdx, txtRegVelocity6.oprVal.DATA32S);
        }

        private void txtRegVelocity7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity7.IsChanged() == true)
                msg.WriteSdoSDWord(txtRegVelocity7.Index, txtRegVelocity7.SubIdx, txtRegVelocity7.oprVal.DATA32S);
        }

        /// <summary>
        /// Repeat-count handlers use word writes (`WriteSdoWord` with `DATA16`) because these
        /// fields are set up with `SetRangeWord`, subindex 8 and the range 0 to 65535, the full
        /// unsigned 16-bit span.
        /// </summary>
        private void txtRepCnt0_KeyDown(object sender, KeyEventArgs e)
        {
            // Only an edited value is sent; with no change, the key press leaves the device
            // untouched.
            if (txtRepCnt0.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt0.Index, txtRepCnt0.SubIdx, txtRepCnt0.oprVal.DATA16);
        }

        private void txtRepCnt1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt1.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt1.Index, txtRepCnt1.SubIdx, txtRepCnt1.oprVal.DATA16);
        }

        private void txtRepCnt2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt2.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt2.Index, txtRepCnt2.SubIdx, txtRepCnt2.oprVal.DATA16);
        }

        private void txtRepCnt3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt3.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt3.Index, txtRepCnt3.SubIdx, txtRepCnt3.oprVal.DATA16);
        }

        private void txtRepCnt4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt4.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt4.Index, txtRepCnt4.SubIdx, txtRepCnt4.oprVal.DATA16);
        }

        private void txtRepCnt5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt5.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt5.Index, txtRepCnt5.SubIdx, txtRepCnt5.oprVal.DATA16);
        }

        private void txtRepCnt6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt6.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt6.Index, txtRepCnt6.SubIdx, txtRepCnt6.oprVal.DATA16);
        }

        private void txtRepCnt7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt7.IsChanged() == true)
                msg.WriteSdoWord(txtRepCnt7.Index, txtRepCnt7.SubIdx, txtRepCnt7.oprVal.DATA16);
        }

        /// <summary>
        /// Dwell-time handlers work like the repeat-count ones: unsigned 16-bit values, subindex 9,
        /// range 0 to 65535, sent with `WriteSdoWord` only when `IsChanged` is true.
        /// </summary>
        private void txtDwellTime0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime0.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime0.Index, txtDwellTime0.SubIdx, txtDwellTime0.oprVal.DATA16);
        }

        private void txtDwellTime1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime1.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime1.Index, txtDwellTime1.SubIdx, txtDwellTime1.oprVal.DATA16);
        }

        private void txtDwellTime2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime2.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime2.Index, txtDwellTime2.SubIdx, txtDwellTime2.oprVal.DATA16);
        }

        private void txtDwellTime3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime3.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime3.Index, txtDwellTime3.SubIdx, txtDwellTime3.oprVal.DATA16);
        }

        private void txtDwellTime4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime4.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime4.Index, txtDwellTime4.SubIdx, txtDwellTime4.oprVal.DATA16);
        }

        private void txtDwellTime5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime5.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime5.Index, txtDwellTime5.SubIdx, txtDwellTime5.oprVal.DATA16);
        }

        private void txtDwellTime6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime6.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime6.Index, txtDwellTime6.SubIdx, txtDwellTime6.oprVal.DATA16);
        }

        private void txtDwellTime7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime7.IsChanged() == true)
                msg.WriteSdoWord(txtDwellTime7.Index, txtDwellTime7.SubIdx, txtDwellTime7.oprVal.DATA16);
        }

        /// <summary>
        /// Sends the list position of row 0's next-index combo box as a 16-bit value to
        /// `IndexData0[9]`. The target comes from `IndexData0` rather than from the control, unlike
        /// the text-field handlers. Picking the third entry sends 2, so the item order in the combo
        /// box must match the values the device expects.
        /// </summary>
        private void cbxNextIndex0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early before the control is loaded, so setting a selection during setup
            // sends nothing. It also returns when `SelectedIndex` is -1 (no selection, as after
            // `ClearCurrentData` blanks the text). Without this check, -1 would be cast to
            // `ushort` and sent as 65535.
            if (cbxNextIndex0.IsLoaded == false || cbxNextIndex0.SelectedIndex == -1)
                return;

            // The cast to `ushort` is safe here only because the guard above has already excluded
            // -1; any valid position from 0 upward fits.
            msg.WriteSdoWord(IndexData0[9].Index, IndexData0[9].SubIdx, (ushort)cbxNextIndex0.SelectedIndex);
        }

        /// <summary>
        /// Rows 1 to 7 repeat the row 0 logic against their own `IndexDataN[9]` entry and their own
        /// combo box.
        /// </summary>
        private void cbxNextIndex1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex1.IsLoaded == false || cbxNextIndex1.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData1[9].Index, IndexData1[9].SubIdx, (ushort)cbxNextIndex1.SelectedIndex);
        }

        private void cbxNextIndex2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex2.IsLoaded == false || cbxNextIndex2.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData2[9].Index, IndexData2[9].SubIdx, (ushort)cbxNextIndex2.SelectedIndex);
        }

        private void cbxNextIndex3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex3.IsLoaded == false || cbxNextIndex3.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData3[9].Index, IndexData3[9].SubIdx, (ushort)cbxNextIndex3.SelectedIndex);
        }

        private void cbxNextIndex4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex4.IsLoaded == false || cbxNextIndex4.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData4[9].Index, IndexData4[9].SubIdx, (ushort)cbxNextIndex4.SelectedIndex);
        }

        private void cbxNextIndex5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex5.IsLoaded == false || cbxNextIndex5.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData5[9].Index, IndexData5[9].SubIdx, (ushort)cbxNextIndex5.SelectedIndex);
        }

        private void cbxNextIndex6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex6.IsLoaded == false || cbxNextIndex6.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData6[9].Index, IndexData6[9].SubIdx, (ushort)cbxNextIndex6.SelectedIndex);
        }

        private void cbxNextIndex7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxNextIndex7.IsLoaded == false || cbxNextIndex7.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData7[9].Index, IndexData7[9].SubIdx, (ushort)cbxNextIndex7.SelectedIndex);
        }

        /// <summary>
        /// Action combo handlers follow the next-index pattern but write to entry 10 of the row's
        /// `IndexData`, again sending the selected list position as the value.
        /// </summary>
        private void cbxAction0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The same load and no-selection guard as the next-index handlers; it prevents a 65535
            // write when the selection is cleared.
            if (cbxAction0.IsLoaded == false || cbxAction0.SelectedIndex == -1)
                return;
            // Position 0 of the action list sends 0, position 1 sends 1, and so on, so reordering
            // the XAML items changes what the device receives.
            msg.WriteSdoWord(IndexData0[10].Index, IndexData0[10].SubIdx, (ushort)cbxAction0.SelectedIndex);
        }

        private void cbxAction1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction1.IsLoaded == false || cbxAction1.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData1[10].Index, IndexData1[10].SubIdx, (ushort)cbxAction1.SelectedIndex);
        }

        private void cbxAction2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction2.IsLoaded == false || cbxAction2.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData2[10].Index, IndexData2[10].SubIdx, (ushort)cbxAction2.SelectedIndex);
        }

        private void cbxAction3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction3.IsLoaded == false || cbxAction3.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData3[10].Index, IndexData3[10].SubIdx, (ushort)cbxAction3.SelectedIndex);
        }

        private void cbxAction4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction4.IsLoaded == false || cbxAction4.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData4[10].Index, IndexData4[10].SubIdx, (ushort)cbxAction4.SelectedIndex);
        }

        private void cbxAction5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction5.IsLoaded == false || cbxAction5.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData5[10].Index, IndexData5[10].SubIdx, (ushort)cbxAction5.SelectedIndex);
        }

        private void cbxAction6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction6.IsLoaded == false || cbxAction6.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData6[10].Index, IndexData6[10].SubIdx, (ushort)cbxAction6.SelectedIndex);
        }

        private void cbxAction7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAction7.IsLoaded == false || cbxAction7.SelectedIndex == -1)
                return;
            msg.WriteSdoWord(IndexData7[10].Index, IndexData7[10].SubIdx, (ushort)cbxAction7.SelectedIndex);
        }

        private void btSaveEEPROM_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Shared GotFocus handler for text boxes. It selects the whole existing value so the first
        /// typed character replaces it instead of being appended. The sender must be a `TextBox`,
        /// or the cast throws.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox t = (TextBox)sender;
            // `SelectAll` runs before `Focus` so the selection is already in place when the box
            // holds focus.
            t.SelectAll();
            t.Focus();
        }

        /// <summary>
        /// Pairs each of the eighty text fields (ten kinds times eight rows) with an object index,
        /// a subindex and a min/max range. Row N always uses `IndexDataN[0].Index`, and the kind of
        /// field picks the subindex: distance 2, velocity 3, acceleration 4, deceleration 5,
        /// registration distance 6, registration velocity 7, repeat count 8, dwell time 9. The key
        /// handlers send with each field's `Index` and `SubIdx`, so this mapping decides where
        /// edited values go.
        /// </summary>
        private void SetIndexNumber()
        {
            // Distances are signed double words with the range -2147483647 to 2147483647. The
            // lower bound is one above `int.MinValue`, so the range is the same size on both sides
            // of zero.
            txtDistance0.SetRangeSDWord(IndexData0[0].Index, 2,  -2147483647, 2147483647); 
            txtDistance1.SetRangeSDWord(IndexData1[0].Index, 2,  -2147483647,2147483647); 
            txtDistance2.SetRangeSDWord(IndexData2[0].Index, 2,  -2147483647, 2147483647); 
            txtDistance3.SetRangeSDWord(IndexData3[0].Index, 2,  -2147483647, 2147483647); 
            txtDistance4.SetRangeSDWord(IndexData4[0].Index, 2,  -2147483647, 2147483647); 
            txtDistance5.SetRangeSDWord(IndexData5[0].Index, 2,  -2147483647, 2147483647); 
            txtDistance6.SetRangeSDWord(IndexData6[0].Index, 2,  -2147483647, 2147483647); 
            txtDistance7.SetRangeSDWord(IndexData7[0].Index, 2,  -2147483647, 2147483647);

            // Velocities are double words limited to 0 to 2147483647, so negative entries fall
            // outside the set range.
            txtVelocity0.SetRangeSDWord(IndexData0[0].Index, 3,  0, 2147483647);
            txtVelocity1.SetRangeSDWord(IndexData1[0].Index, 3,  0, 2147483647);
            txtVelocity2.SetRangeSDWord(IndexData2[0].Index, 3,  0, 2147483647);
            txtVelocity3.SetRangeSDWord(IndexData3[0].Index, 3,  0, 2147483647);
            txtVelocity4.SetRangeSDWord(IndexData4[0].Index, 3,  0, 2147483647);
            txtVelocity5.SetRangeSDWord(IndexData5[0].Index, 3,  0, 2147483647);
            txtVelocity6.SetRangeSDWord(IndexData6[0].Index, 3,  0, 2147483647);
            txtVelocity7.SetRangeSDWord(IndexData7[0].Index, 3,  0, 2147483647);

            // Acceleration uses subindex 4 with the same non-negative 32-bit range as velocity.
            txtAcceleration0.SetRangeSDWord(IndexData0[0].Index, 4,  0, 2147483647);
            txtAcceleration1.SetRangeSDWord(IndexData1[0].Index, 4,  0, 2147483647);
            txtAcceleration2.SetRangeSDWord(IndexData2[0].Index, 4,  0, 2147483647);
            txtAcceleration3.SetRangeSDWord(IndexData3[0].Index, 4,  0, 2147483647);
            txtAcceleration4.SetRangeSDWord(IndexData4[0].Index, 4,  0, 2147483647);
            txtAcceleration5.SetRangeSDWord(IndexData5[0].Index, 4,  0, 2147483647);
            txtAcceleration6.SetRangeSDWord(IndexData6[0].Index, 4,  0, 2147483647);
            txtAcceleration7.SetRangeSDWord(IndexData7[0].Index, 4,  0, 2147483647);

            // Deceleration uses subindex 5 with the same non-negative 32-bit range.
            txtDeceleration0.SetRangeSDWord(IndexData0[0].Index, 5,  0, 2147483647);
            txtDeceleration1.SetRangeSDWord(IndexData1[0].Index, 5,  0, 2147483647);
            txtDeceleration2.SetRangeSDWord(IndexData2[0].Index, 5,  0, 2147483647);
            txtDeceleration3.SetRangeSDWord(IndexData3[0].Index, 5,  0, 2147483647);
            txtDeceleration4.SetRangeSDWord(IndexData4[0].Index, 5,  0, 2147483647);
            txtDeceleration5.SetRangeSDWord(IndexData5[0].Index, 5,  0, 2147483647);
            txtDeceleration6.SetRangeSDWord(IndexData6[0].Index, 5,  0, 2147483647);
            txtDeceleration7.SetRangeSDWord(IndexData7[0].Index, 5,  0, 2147483647);

            // Registration distance is signed like distance, with the same range of ±2147483647,
            // at subindex 6.
            txtRegDistance0.SetRangeSDWord(IndexData0[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance1.SetRangeSDWord(IndexData1[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance2.SetRangeSDWord(IndexData2[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance3.SetRangeSDWord(IndexData3[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance4.SetRangeSDWord(IndexData4[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance5.SetRangeSDWord(IndexData5[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance6.SetRangeSDWord(IndexData6[0].Index, 6,  -2147483647, 2147483647);
            txtRegDistance7.SetRangeSDWord(IndexData7[0].Index, 6,  -2147483647, 2147483647);

            // Registration velocity is non-negative, at subindex 7; these are the fields whose
            // KeyDown handlers appear at the top of this class.
            txtRegVelocity0.SetRangeSDWord(IndexData0[0].Index, 7,  0, 2147483647);
            txtRegVelocity1.SetRangeSDWord(IndexData1[0].Index, 7,  0, 2147483647);
            txtRegVelocity2.SetRangeSDWord(IndexData2[0].Index, 7,  0, 2147483647);
            txtRegVelocity3.SetRangeSDWord(IndexData3[0].Index, 7,  0, 2147483647);
            txtRegVelocity4.SetRangeSDWord(IndexData4[0].Index, 7,  0, 2147483647);
            txtRegVelocity5.SetRangeSDWord(IndexData5[0].Index, 7,  0, 2147483647);
            txtRegVelocity6.SetRangeSDWord(IndexData6[0].Index, 7,  0, 2147483647);
            txtRegVelocity7.SetRangeSDWord(IndexData7[0].Index, 7,  0, 2147483647);

            // Repeat count switches to `SetRangeWord`, so its handlers must send `DATA16` with
            // `WriteSdoWord`. The range 0 to 65535 covers every unsigned 16-bit value.
            txtRepCnt0.SetRangeWord(IndexData0[0].Index, 8,  0, 65535);
            txtRepCnt1.SetRangeWord(IndexData1[0].Index, 8,  0, 65535);
            txtRepCnt2.SetRangeWord(IndexData2[0].Index, 8,  0, 65535);
            txtRepCnt3.SetRangeWord(IndexData3[0].Index, 8,  0, 65535);
            txtRepCnt4.SetRangeWord(IndexData4[0].Index, 8,  0, 65535);
            txtRepCnt5.SetRangeWord(IndexData5[0].Index, 8,  0, 65535);
            txtRepCnt6.SetRangeWord(IndexData6[0].Index, 8,  0, 65535);
            txtRepCnt7.SetRangeWord(IndexData7[0].Index, 8,  0, 65535);

            // Dwell time is also a word field, at subindex 9, with range 0 to 65535.
            txtDwellTime0.SetRangeWord(IndexData0[0].Index, 9,  0, 65535);
            txtDwellTime1.SetRangeWord(IndexData1[0].Index, 9,  0, 65535);
            txtDwellTime2.SetRangeWord(IndexData2[0].Index, 9,  0, 65535);
            txtDwellTime3.SetRangeWord(IndexData3[0].Index, 9,  0, 65535);
            txtDwellTime4.SetRangeWord(IndexData4[0].Index, 9,  0, 65535);
            txtDwellTime5.SetRangeWord(IndexData5[0].Index, 9,  0, 65535);
            txtDwellTime6.SetRangeWord(IndexData6[0].Index, 9,  0, 65535);
            txtDwellTime7.SetRangeWord(IndexData7[0].Index, 9,  0, 65535);
        }

        /// <summary>
        /// Labels the eight rows with consecutive numbers counted from 0x3100. For `index` 0x3108,
        /// row 0 shows "Index 8" and row 7 shows "Index 15". The subtraction is done in `int`, so
        /// an `index` below 0x3100 gives negative labels, for example 0x30FF shows "Index -1" on
        /// row 0.
        /// </summary>
        private void SetLabelIndex(ushort index)
        {
            // Row 0 gets the base offset; each following row adds its row number to it.
            lbIndex0.Content = "Index " + Convert.ToString(index - 0x3100);
            lbIndex1.Content = "Index " + Convert.ToString((index - 0x3100) + 1);
            lbIndex2.Content = "Index " + Convert.ToString((index - 0x3100) + 2);
            lbIndex3.Content = "Index " + Convert.ToString((index - 0x3100) + 3);
            lbIndex4.Content = "Index " + Convert.ToString((index - 0x3100) + 4);
            lbIndex5.Content = "Index " + Convert.ToString((index - 0x3100) + 5);
            lbIndex6.Content = "Index " + Convert.ToString((index - 0x3100) + 6);
            lbIndex7.Content = "Index " + Convert.ToString((index - 0x3100) + 7);
        }

        /// <summary>
        /// Blanks every field of all eight rows, both text fields and combo boxes. It writes only
        /// displayed text: text fields through `tb.Text` and combo boxes through `Text`. No
        /// text-field handler runs, because those react only to key presses. A combo box that loses
        /// its selection this way reaches its handler with `SelectedIndex` -1, and the guard there
        /// stops any write.
        /// </summary>
        private void ClearCurrentData()
        {
            //index = 0
            cbxIndexType0.Text = string.Empty;
            // The text is cleared through the inner `tb` text box rather than through a value
            // property, so `oprVal` is not changed by this step.
            txtDistance0.tb.Text = string.Empty;
            txtVelocity0.tb.Text = string.Empty;
            txtAcceleration0.tb.Text = string.Empty;
            txtDeceleration0.tb.Text = string.Empty;
            txtRegDistance0.tb.Text = string.Empty;
            txtRegVelocity0.tb.Text = string.Empty;
            txtDwellTime0.tb.Text = string.Empty;
            txtRepCnt0.tb.Text = string.Empty;
            // The row ends with its action and next-index combo boxes, the two controls whose
            // handlers write to `IndexData0[10]` and `IndexData0[9]`.
            cbxAction0.Text = string.Empty;
            cbxNextIndex0.Text = string.Empty;

            //index = 1
            cbxIndexType1.Text = string.Empty;
            txtDistance1.tb.Text = string.Empty;
            txtVelocity1.tb.Text = string.Empty;
            txtAcceleration1.tb.Text = string.Empty;
            txtDeceleration1.tb.Text = string.Empty;
            txtRegDistance1.tb.Text = string.Empty;
            txtRegVelocity1.tb.Text = string.Empty;
            txtDwellTime1.tb.Text = string.Empty;
            txtRepCnt1.tb.Text = string.Empty;
            cbxAction1.Text = string.Empty;
            cbxNextIndex1.Text = string.Empty;

            //index = 2
            cbxIndexType2.Text = string.Empty;
            txtDistance2.tb.Text = string.Empty;
            txtVelocity2.tb.Text = string.Empty;
            txtAcceleration2.tb.Text = string.Empty;
            txtDeceleration2.tb.Text = string.Empty;
            txtRegDistance2.tb.Text = string.Empty;
            txtRegVelocity2.tb.Text = string.Empty;
            txtDwellTime2.tb.Text = string.Empty;
            txtRepCnt2.tb.Text = string.Empty;
            cbxAction2.Text = string.Empty;
            cbxNextIndex2.Text = string.Empty;

            //index = 3
            cbxIndexType3.Text = string.Empty;
            txtDistance3.tb.Text = string.Empty;
            txtVelocity3.tb.Text = string.Empty;
            txtAcceleration3.tb.Text = string.Empty;
            txtDeceleration3.tb.Text = string.Empty;
            txtRegDistance3.tb.Text = string.Empty;
            txtRegVelocity3.tb.Text = string.Empty;
            txtDwellTime3.tb.Text = string.Empty;
            txtRepCnt3.tb.Text = string.Empty;
            cbxAction3.Text = string.Empty;
            cbxNextIndex3.Text = string.Empty;

            //index = 4
            cbxIndexType4.Text = string.Empty;
            txtDistance4.tb.Text = string.Empty;
            txtVelocity4.tb.Text = string.Empty;
            txtAcceleration4.tb.Text = string.Empty;
            txtDeceleration4.tb.Text = string.Empty;
            txtRegDistance4.tb.Text = string.Empty;
            txtRegVelocity4.tb.Text = string.Empty;
            txtDwellTime4.tb.Text = string.Empty;
            txtRepCnt4.tb.Text = string.Empty;
            cbxAction4.Text = string.Empty;
            cbxNextIndex4.Text = string.Empty;

            //index = 5
            cbxIndexType5.Text = string.Empty;
            txtDistance5.tb.Text = string.Empty;
            txtVelocity5.tb.Text = string.Empty;
            txtAcceleration5.tb.Text = string.Empty;
            txtDeceleration5.tb.Text = string.Empty;
            txtRegDistance5.tb.Text = string.Empty;
            txtRegVelocity5.tb.Text = string.Empty;
            txtDwellTime5.tb.Text = string.Empty;
            txtRepCnt5.tb.Text = string.Empty;
            cbxAction5.Text = string.Empty;
            cbxNextIndex5.Text = string.Empty;

            //index = 6
            cbxIndexType6.Text = string.Empty;
            txtDistance6.tb.Text = string.Empty;
            txtVelocity6.tb.Text = string.Empty;
            txtAcceleration6.tb.Text = string.Empty;
            txtDeceleration6.tb.Text = string.Empty;
            txtRegDistance6.tb.Text = string.Empty;
            txtRegVelocity6.tb.Text = string.Empty;
            txtDwellTime6.tb.Text = string.Empty;
            txtRepCnt6.tb.Text = string.Empty;
            cbxAction6.Text = string.Empty;
            cbxNextIndex6.Text = string.Empty;

            //index = 7
            cbxIndexType7.Text = string.Empty;
            txtDistance7.tb.Text = string.Empty;
            txtVelocity7.tb.Text = string.Empty;
            txtAcceleration7.tb.Text = string.Empty;
            txtDeceleration7.tb.Text = string.Empty;
            txtRegDistance7.tb.Text = string.Empty;
            txtRegVelocity7.tb.Text = string.Empty;
            txtDwellTime7.tb.Text = string.Empty;
            txtRepCnt7.tb.Text = string.Empty;
            cbxAction7.Text = string.Empty;
            // The last row is cleared in the same order as the others; all eight rows are left
            // blank together.
            cbxNextIndex7.Text =string.Empty;
        }

        /// <summary>
        /// Takes the next frame from `msg`'s queue, so this panel and `msg` share a single queue.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Adds a frame to `msg`'s queue and then refreshes the chart.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
                     
            // Called after the frame is queued, so the chart update runs with the new frame
            // already in `msg`.
            UpdateChartData();
        }

        /// <summary>
        /// Returns the send-frame count that `msg` reports.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
    }
}
