/*
 * Copies one indexer slot's settings into the shared IndexCopy holder and pastes them into a slot,
 * sending each pasted value to the device through msg's SDO word and double-word writes. A copy
 * handler stores the combo selections as indices and the text fields as raw strings, so no parsing
 * happens until paste. A paste handler walks the same eleven fields in a fixed order, and
 * IndexDataN[k] supplies the index and subindex for field k: Type, Distance, Velocity,
 * Acceleration, Deceleration, RegDistance, RegVelocity, RepeatCnt, DwellTime, NextIndex, Action.
 * Because IndexCopy is one holder shared by every slot, a copy from slot 5 can be pasted into slot
 * 7.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Applies the IndexCopy snapshot to slot 4. Each field first updates its slot-4 control
        /// and then writes device entry IndexData4[k]. Numeric fields are applied only if their
        /// text parses. A field copied as blank or non-numeric text therefore leaves both the
        /// slot-4 box and the device value unchanged, while the other fields are still pasted.
        /// </summary>
        private void btPaste4_Click(object sender, RoutedEventArgs e)
        {
            // The combo index goes to the device as a word. A copied SelectedIndex of -1 (nothing
            // selected) clears the combo and is written as (ushort)-1 = 65535.
            cbxIndexType4.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData4[0].Index, IndexData4[0].SubIdx, (ushort)(IndexCopy.Type));
            // tempint is reused by the six signed fields below. Each write runs only inside a
            // successful parse, so a value left over from an earlier field is never sent.
            int tempint;
            // int.TryParse with default styles accepts surrounding whitespace and a leading sign.
            // A copied " 42" is written to the device as 42, while the box receives the copied
            // text exactly as stored.
            if (int.TryParse(IndexCopy.Distance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDistance4.tb.Text = IndexCopy.Distance;
                    // The signed value is sent as a double word by reinterpreting its bits: -1
                    // becomes 0xFFFFFFFF, and 100 stays 100.
                    msg.WriteSdoDWord(IndexData4[1].Index, IndexData4[1].SubIdx, (uint)(tempint));                    
                }
            }
            if (int.TryParse(IndexCopy.Velocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtVelocity4.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData4[2].Index, IndexData4[2].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Acceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtAcceleration4.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData4[3].Index, IndexData4[3].SubIdx, (uint)(tempint));                    
                }
            }
            if (int.TryParse(IndexCopy.Deceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDeceleration4.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData4[4].Index, IndexData4[4].SubIdx, (uint)(tempint));                    
                }
            }
            if (int.TryParse(IndexCopy.RegDistance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegDistance4.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData4[5].Index, IndexData4[5].SubIdx, (uint)(tempint));                    
                }
            }
            if (int.TryParse(IndexCopy.RegVelocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegVelocity4.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData4[6].Index, IndexData4[6].SubIdx, (uint)(tempint));                    
                }
            }

            // RepeatCnt and DwellTime are parsed as ushort. Negative text, or text above 65535,
            // fails the parse and is skipped rather than truncated.
            ushort tempushort;
            if (ushort.TryParse(IndexCopy.RepeatCnt, out tempushort))
            {
                // A repeat count of 0 parses but is rejected here, so only 1..65535 reaches the
                // device. For example, a copied "0" leaves slot 4's repeat count box and device
                // value untouched.
                if ((tempushort >= 1) && (tempushort <= ushort.MaxValue))
                {
                    txtRepCnt4.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData4[7].Index, IndexData4[7].SubIdx, (ushort)(tempushort));                    
                }
            }
            // Dwell time takes any value that parses as a ushort, including 0.
            if (ushort.TryParse(IndexCopy.DwellTime, out tempushort))
            {
                if ((tempushort >= 0) && (tempushort <= ushort.MaxValue))
                {
                    txtDwellTime4.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData4[8].Index, IndexData4[8].SubIdx, (ushort)(tempushort));                    
                }
            }
            // NextIndex and Action are sent without a check, like Type, because they were stored
            // as combo indices rather than text.
            cbxNextIndex4.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData4[9].Index, IndexData4[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction4.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData4[10].Index, IndexData4[10].SubIdx, (ushort)IndexCopy.Action);
        }

        /// <summary>
        /// Snapshots slot 5's current controls into the shared IndexCopy and overwrites every field
        /// of any earlier copy. Only the on-screen controls are read, not the device. Text is
        /// stored raw, so invalid text is carried along and only filtered out when it is pasted.
        /// </summary>
        private void btCopy5_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType5.SelectedIndex;
            IndexCopy.Distance = txtDistance5.tb.Text;
            IndexCopy.Velocity = txtVelocity5.tb.Text;
            IndexCopy.Acceleration = txtAcceleration5.tb.Text;
            IndexCopy.Deceleration = txtDeceleration5.tb.Text;
            IndexCopy.RegDistance = txtRegDistance5.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity5.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt5.tb.Text;
            IndexCopy.DwellTime = txtDwellTime5.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex5.SelectedIndex;
            IndexCopy.Action = cbxAction5.SelectedIndex;
        }

        /// <summary>
        /// Same sequence as the slot 4 paste, aimed at slot 5's controls and the IndexData5
        /// entries. Field k of IndexCopy is always written to IndexData5[k].
        /// </summary>
        private void btPaste5_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType5.SelectedIndex = IndexCopy.Type;
            // Type is written before any numeric field, so the device receives the new type even
            // if every numeric field below is skipped.
            msg.WriteSdoWord(IndexData5[0].Index, IndexData5[0].SubIdx, (ushort)(IndexCopy.Type));
            int tempint;
            // Distance: a copied "-2500" parses to -2500 and is written as 0xFFFFF63C.
            if (int.TryParse(IndexCopy.Distance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDistance5.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData5[1].Index, IndexData5[1].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Velocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtVelocity5.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData5[2].Index, IndexData5[2].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Acceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtAcceleration5.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData5[3].Index, IndexData5[3].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Deceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDeceleration5.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData5[4].Index, IndexData5[4].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.RegDistance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegDistance5.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData5[5].Index, IndexData5[5].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.RegVelocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegVelocity5.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData5[6].Index, IndexData5[6].SubIdx, (uint)(tempint));
                }
            }

            // RepeatCnt and DwellTime go out as 16-bit words, unlike the six 32-bit double words
            // above.
            ushort tempushort;
            if (ushort.TryParse(IndexCopy.RepeatCnt, out tempushort))
            {
                // As in slot 4, a repeat count of 0 is dropped, and 65535 is accepted.
                if ((tempushort >= 1) && (tempushort <= ushort.MaxValue))
                {
                    txtRepCnt5.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData5[7].Index, IndexData5[7].SubIdx, (ushort)(tempushort));
                }
            }
            if (ushort.TryParse(IndexCopy.DwellTime, out tempushort))
            {
                // Any parsed dwell time, 0 through 65535, is pasted.
                if ((tempushort >= 0) && (tempushort <= ushort.MaxValue))
                {
                    txtDwellTime5.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData5[8].Index, IndexData5[8].SubIdx, (ushort)(tempushort));
                }
            }
            // The last two fields are written in the same order as in every paste handler:
            // NextIndex first, then Action.
            cbxNextIndex5.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData5[9].Index, IndexData5[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction5.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData5[10].Index, IndexData5[10].SubIdx, (ushort)IndexCopy.Action);
        }

        /// <summary>
        /// Copy handler for slot 6. It reads the same eleven controls in the same order as the slot
        /// 5 copy. Pasting straight back into slot 6 rewrites slot 6's device entries with the
        /// values currently shown on screen.
        /// </summary>
        private void btCopy6_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType6.SelectedIndex;
            IndexCopy.Distance = txtDistance6.tb.Text;
            IndexCopy.Velocity = txtVelocity6.tb.Text;
            IndexCopy.Acceleration = txtAcceleration6.tb.Text;
            IndexCopy.Deceleration = txtDeceleration6.tb.Text;
            IndexCopy.RegDistance = txtRegDistance6.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity6.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt6.tb.Text;
            IndexCopy.DwellTime = txtDwellTime6.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex6.SelectedIndex;
            IndexCopy.Action = cbxAction6.SelectedIndex;
        }

        /// <summary>
        /// Paste handler for slot 6, using the IndexData6 entries. The field order, parse rules and
        /// skip behaviour match the slot 4 and slot 5 pastes.
        /// </summary>
        private void btPaste6_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType6.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData6[0].Index, IndexData6[0].SubIdx, (ushort)(IndexCopy.Type));
            int tempint;
            // Text such as "1.5" or "1,000" fails int.TryParse under default styles. In that case
            // slot 6's distance box and device value keep their previous contents.
            if (int.TryParse(IndexCopy.Distance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDistance6.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData6[1].Index, IndexData6[1].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Velocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtVelocity6.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData6[2].Index, IndexData6[2].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Acceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtAcceleration6.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData6[3].Index, IndexData6[3].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Deceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDeceleration6.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData6[4].Index, IndexData6[4].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.RegDistance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegDistance6.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData6[5].Index, IndexData6[5].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.RegVelocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegVelocity6.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData6[6].Index, IndexData6[6].SubIdx, (uint)(tempint));
                }
            }

            // tempushort is shared by the two word-sized fields, in the same way tempint is shared
            // by the double-word fields.
            ushort tempushort;
            // For example, "70000" fails ushort.TryParse, so slot 6's repeat count is not changed.
            if (ushort.TryParse(IndexCopy.RepeatCnt, out tempushort))
            {
                if ((tempushort >= 1) && (tempushort <= ushort.MaxValue))
                {
                    txtRepCnt6.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData6[7].Index, IndexData6[7].SubIdx, (ushort)(tempushort));
                }
            }
            if (ushort.TryParse(IndexCopy.DwellTime, out tempushort))
            {
                if ((tempushort >= 0) && (tempushort <= ushort.MaxValue))
                {
                    txtDwellTime6.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData6[8].Index, IndexData6[8].SubIdx, (ushort)(tempushort));
                }
            }
            // NextIndex is cast straight to ushort. A copied index of 3 writes 3, and -1 writes
            // 65535.
            cbxNextIndex6.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData6[9].Index, IndexData6[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction6.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData6[10].Index, IndexData6[10].SubIdx, (ushort)IndexCopy.Action);
        }

        /// <summary>
        /// Copy handler for slot 7. It overwrites the whole shared snapshot, so whichever slot was
        /// copied last is the one any later paste applies.
        /// </summary>
        private void btCopy7_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType7.SelectedIndex;
            IndexCopy.Distance = txtDistance7.tb.Text;
            IndexCopy.Velocity = txtVelocity7.tb.Text;
            IndexCopy.Acceleration = txtAcceleration7.tb.Text;
            IndexCopy.Deceleration = txtDeceleration7.tb.Text;
            IndexCopy.RegDistance = txtRegDistance7.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity7.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt7.tb.Text;
            IndexCopy.DwellTime = txtDwellTime7.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex7.SelectedIndex;
            IndexCopy.Action = cbxAction7.SelectedIndex;
        }

        /// <summary>
        /// Paste handler for slot 7, targeting the IndexData7 entries. Only fields that parse are
        /// changed, while Type, NextIndex and Action are always written.
        /// </summary>
        private void btPaste7_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType7.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData7[0].Index, IndexData7[0].SubIdx, (ushort)(IndexCopy.Type));
            int tempint;
            // Each numeric field is independent: a failed parse here does not stop the fields
            // after it from being pasted.
            if (int.TryParse(IndexCopy.Distance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDistance7.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData7[1].Index, IndexData7[1].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Velocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtVelocity7.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData7[2].Index, IndexData7[2].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Acceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtAcceleration7.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData7[3].Index, IndexData7[3].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.Deceleration, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtDeceleration7.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData7[4].Index, IndexData7[4].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.RegDistance, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegDistance7.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData7[5].Index, IndexData7[5].SubIdx, (uint)(tempint));
                }
            }
            if (int.TryParse(IndexCopy.RegVelocity, out tempint))
            {
                if ((tempint >= Int32.MinValue) && (tempint <= Int32.MaxValue))
                {
                    txtRegVelocity7.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData7[6].Index, IndexData7[6].SubIdx, (uint)(tempint));
                }
            }

            // The word-sized fields use ushort parsing, so "-1" fails here even though it would
            // parse for the double-word fields above.
            ushort tempushort;
            if (ushort.TryParse(IndexCopy.RepeatCnt, out tempushort))
            {
                // A repeat count is accepted only when it is 1 or more. An empty copied string
                // fails the parse before this check is reached.
                if ((tempushort >= 1) && (tempushort <= ushort.MaxValue))
                {
                    txtRepCnt7.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData7[7].Index, IndexData7[7].SubIdx, (ushort)(tempushort));
                }
            }
            if (ushort.TryParse(IndexCopy.DwellTime, out tempushort))
            {
                if ((tempushort >= 0) && (tempushort <= ushort.MaxValue))
                {
                    txtDwellTime7.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData7[8].Index, IndexData7[8].SubIdx, (ushort)(tempushort));
                }
            }
            // The combo selections are restored from the stored indices. They assume slot 7's
            // combos list their items in the same order as the slot they were copied from.
            cbxNextIndex7.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData7[9].Index, IndexData7[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction7.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData7[10].Index, IndexData7[10].SubIdx, (ushort)IndexCopy.Action);
        }
    }
}
