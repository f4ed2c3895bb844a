/*
 * Moves indexer entries between four places: eight rows of edit controls, the IndexDataOffline
 * store (indexed by group and row 0..7), the drive (through ReadParameters and msg writes) and a
 * text backup file. The group on screen is set by nStartIndexVect, with group = (nStartIndexVect −
 * 0x3100) / 8. The IndexData0..IndexData7 arrays are aimed at objects nStartIndexVect..+7, so row
 * N uses object nStartIndexVect + N and field k uses element k. IndexGroupToRows either shows one
 * stored group in the rows or writes the rows back into it. A single IndexCopy record carries
 * values from any copy button to any paste button, and each paste writes its accepted fields
 * through msg.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup.xaml 的互動邏輯
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Copies all eleven fields of each of the eight rows into group 7 of IndexDataOffline,
        /// whatever group the rows are showing. By the 0x3100 + group*8 layout used below, group 7
        /// holds objects 0x3138..0x313F. Combo-box fields are stored as SelectedIndex, which is -1
        /// when nothing is selected. Text fields are stored as the raw typed text and are not
        /// parsed or range-checked here.
        /// </summary>
        private void SaveLsatParameter()
        {
            // Row 0 goes to entry [7, 0]. Each later block does the same for rows 1..7 in order,
            // and the digit in each control name is the entry's second index.
            IndexDataOffline[7, 0].Acceleration = txtAcceleration0.tb.Text;
            IndexDataOffline[7, 0].Action = cbxAction0.SelectedIndex;
            IndexDataOffline[7, 0].Deceleration = txtDeceleration0.tb.Text;
            IndexDataOffline[7, 0].Distance = txtDistance0.tb.Text;
            IndexDataOffline[7, 0].DwellTime = txtDwellTime0.tb.Text;
            IndexDataOffline[7, 0].NextIndex = cbxNextIndex0.SelectedIndex;
            IndexDataOffline[7, 0].RegDistance = txtRegDistance0.tb.Text;
            IndexDataOffline[7, 0].RegVelocity = txtRegVelocity0.tb.Text;
            IndexDataOffline[7, 0].RepeatCnt = txtRepCnt0.tb.Text;
            IndexDataOffline[7, 0].Type = cbxIndexType0.SelectedIndex;
            IndexDataOffline[7, 0].Velocity = txtVelocity0.tb.Text;

            IndexDataOffline[7, 1].Acceleration = txtAcceleration1.tb.Text;
            IndexDataOffline[7, 1].Action = cbxAction1.SelectedIndex;
            IndexDataOffline[7, 1].Deceleration = txtDeceleration1.tb.Text;
            IndexDataOffline[7, 1].Distance = txtDistance1.tb.Text;
            IndexDataOffline[7, 1].DwellTime = txtDwellTime1.tb.Text;
            IndexDataOffline[7, 1].NextIndex = cbxNextIndex1.SelectedIndex;
            IndexDataOffline[7, 1].RegDistance = txtRegDistance1.tb.Text;
            IndexDataOffline[7, 1].RegVelocity = txtRegVelocity1.tb.Text;
            IndexDataOffline[7, 1].RepeatCnt = txtRepCnt1.tb.Text;
            IndexDataOffline[7, 1].Type = cbxIndexType1.SelectedIndex;
            IndexDataOffline[7, 1].Velocity = txtVelocity1.tb.Text;
            IndexDataOffline[7, 2].Acceleration = txtAcceleration2.tb.Text;
            IndexDataOffline[7, 2].Action = cbxAction2.SelectedIndex;
            IndexDataOffline[7, 2].Deceleration = txtDeceleration2.tb.Text;
            IndexDataOffline[7, 2].Distance = txtDistance2.tb.Text;
            IndexDataOffline[7, 2].DwellTime = txtDwellTime2.tb.Text;
            IndexDataOffline[7, 2].NextIndex = cbxNextIndex2.SelectedIndex;
            IndexDataOffline[7, 2].RegDistance = txtRegDistance2.tb.Text;
            IndexDataOffline[7, 2].RegVelocity = txtRegVelocity2.tb.Text;
            IndexDataOffline[7, 2].RepeatCnt = txtRepCnt2.tb.Text;
            IndexDataOffline[7, 2].Type = cbxIndexType2.SelectedIndex;
            IndexDataOffline[7, 2].Velocity = txtVelocity2.tb.Text;
            IndexDataOffline[7, 3].Acceleration = txtAcceleration3.tb.Text;
            IndexDataOffline[7, 3].Action = cbxAction3.SelectedIndex;
            IndexDataOffline[7, 3].Deceleration = txtDeceleration3.tb.Text;
            IndexDataOffline[7, 3].Distance = txtDistance3.tb.Text;
            IndexDataOffline[7, 3].DwellTime = txtDwellTime3.tb.Text;
            IndexDataOffline[7, 3].NextIndex = cbxNextIndex3.SelectedIndex;
            IndexDataOffline[7, 3].RegDistance = txtRegDistance3.tb.Text;
            IndexDataOffline[7, 3].RegVelocity = txtRegVelocity3.tb.Text;
            IndexDataOffline[7, 3].RepeatCnt = txtRepCnt3.tb.Text;
            IndexDataOffline[7, 3].Type = cbxIndexType3.SelectedIndex;
            IndexDataOffline[7, 3].Velocity = txtVelocity3.tb.Text;
            IndexDataOffline[7, 4].Acceleration = txtAcceleration4.tb.Text;
            IndexDataOffline[7, 4].Action = cbxAction4.SelectedIndex;
            IndexDataOffline[7, 4].Deceleration = txtDeceleration4.tb.Text;
            IndexDataOffline[7, 4].Distance = txtDistance4.tb.Text;
            IndexDataOffline[7, 4].DwellTime = txtDwellTime4.tb.Text;
            IndexDataOffline[7, 4].NextIndex = cbxNextIndex4.SelectedIndex;
            IndexDataOffline[7, 4].RegDistance = txtRegDistance4.tb.Text;
            IndexDataOffline[7, 4].RegVelocity = txtRegVelocity4.tb.Text;
            IndexDataOffline[7, 4].RepeatCnt = txtRepCnt4.tb.Text;
            IndexDataOffline[7, 4].Type = cbxIndexType4.SelectedIndex;
            IndexDataOffline[7, 4].Velocity = txtVelocity4.tb.Text;
            IndexDataOffline[7, 5].Acceleration = txtAcceleration5.tb.Text;
            IndexDataOffline[7, 5].Action = cbxAction5.SelectedIndex;
            IndexDataOffline[7, 5].Deceleration = txtDeceleration5.tb.Text;
            IndexDataOffline[7, 5].Distance = txtDistance5.tb.Text;
            IndexDataOffline[7, 5].DwellTime = txtDwellTime5.tb.Text;
            IndexDataOffline[7, 5].NextIndex = cbxNextIndex5.SelectedIndex;
            IndexDataOffline[7, 5].RegDistance = txtRegDistance5.tb.Text;
            IndexDataOffline[7, 5].RegVelocity = txtRegVelocity5.tb.Text;
            IndexDataOffline[7, 5].RepeatCnt = txtRepCnt5.tb.Text;
            IndexDataOffline[7, 5].Type = cbxIndexType5.SelectedIndex;
            IndexDataOffline[7, 5].Velocity = txtVelocity5.tb.Text;
            IndexDataOffline[7, 6].Acceleration = txtAcceleration6.tb.Text;
            IndexDataOffline[7, 6].Action = cbxAction6.SelectedIndex;
            IndexDataOffline[7, 6].Deceleration = txtDeceleration6.tb.Text;
            IndexDataOffline[7, 6].Distance = txtDistance6.tb.Text;
            IndexDataOffline[7, 6].DwellTime = txtDwellTime6.tb.Text;
            IndexDataOffline[7, 6].NextIndex = cbxNextIndex6.SelectedIndex;
            IndexDataOffline[7, 6].RegDistance = txtRegDistance6.tb.Text;
            IndexDataOffline[7, 6].RegVelocity = txtRegVelocity6.tb.Text;
            IndexDataOffline[7, 6].RepeatCnt = txtRepCnt6.tb.Text;
            IndexDataOffline[7, 6].Type = cbxIndexType6.SelectedIndex;
            IndexDataOffline[7, 6].Velocity = txtVelocity6.tb.Text;
            IndexDataOffline[7, 7].Acceleration = txtAcceleration7.tb.Text;
            IndexDataOffline[7, 7].Action = cbxAction7.SelectedIndex;
            IndexDataOffline[7, 7].Deceleration = txtDeceleration7.tb.Text;
            IndexDataOffline[7, 7].Distance = txtDistance7.tb.Text;
            IndexDataOffline[7, 7].DwellTime = txtDwellTime7.tb.Text;
            IndexDataOffline[7, 7].NextIndex = cbxNextIndex7.SelectedIndex;
            IndexDataOffline[7, 7].RegDistance = txtRegDistance7.tb.Text;
            IndexDataOffline[7, 7].RegVelocity = txtRegVelocity7.tb.Text;
            IndexDataOffline[7, 7].RepeatCnt = txtRepCnt7.tb.Text;
            IndexDataOffline[7, 7].Type = cbxIndexType7.SelectedIndex;
            IndexDataOffline[7, 7].Velocity = txtVelocity7.tb.Text;
        }

        /// <summary>
        /// Shows the group of eight entries that starts at nStartIndexVect (objects nStartIndexVect
        /// to +7, sub 1-11) from IndexDataOffline[group, 0..7] in the eight rows of edit boxes.
        /// </summary>
        private void SetIndexParameter()
        {
            // The group number comes from the start object, for example 0x3100 → 0 and 0x3118 →
            // 0x18 / 8 = 3. Integer division drops any remainder, so a start that is not on an
            // 8-step boundary still resolves to the group that contains it.
            IndexGroupToRows((nStartIndexVect - 0x3100) / 8, true);
        }

        /// <summary>
        /// Offline, btNextIndex_Click has already moved nStartIndexVect 8 on, so the rows still
        /// show the group before it: their edited values are kept in that group of IndexDataOffline
        /// before SetIndexParameter shows the new one.
        /// </summary>
        private void SaveIndexParameterNext()
        {
            // Example: nStartIndexVect 0x3110 gives 0x10 / 8 − 1 = group 1. The start must be at
            // least 0x3108 here, because 0x3100 gives −1, which no array index accepts.
            IndexGroupToRows((nStartIndexVect - 0x3100) / 8 - 1, false);
        }

        /// <summary>
        /// The same for btPrevIndex_Click: the rows show the group after the new nStartIndexVect.
        /// </summary>
        private void SaveIndexParameterPre()
        {
            // Example: nStartIndexVect 0x3110 gives 2 + 1 = group 3. The start must leave one
            // stored group after it, or the index runs past the end of IndexDataOffline.
            IndexGroupToRows((nStartIndexVect - 0x3100) / 8 + 1, false);
        }

        /// <summary>
        /// Row id shows entry IndexDataOffline[setNum, id] (show) or keeps what the row holds in it,
        /// field for field as SaveLsatParameter does.
        /// </summary>
        private void IndexGroupToRows(int setNum, bool show)
        {
            // One array per column lets the loop reach row id's control by position instead of by
            // eleven separate names. Element id of every array must be row id's control, so the
            // order in each initializer has to follow the digits in the control names.
            ComboBox[] type = { cbxIndexType0, cbxIndexType1, cbxIndexType2, cbxIndexType3, cbxIndexType4, cbxIndexType5, cbxIndexType6, cbxIndexType7 };
            DriveCM.CoolTextBox[] distance = { txtDistance0, txtDistance1, txtDistance2, txtDistance3, txtDistance4, txtDistance5, txtDistance6, txtDistance7 };
            DriveCM.CoolTextBox[] velocity = { txtVelocity0, txtVelocity1, txtVelocity2, txtVelocity3, txtVelocity4, txtVelocity5, txtVelocity6, txtVelocity7 };
            DriveCM.CoolTextBox[] acceleration = { txtAcceleration0, txtAcceleration1, txtAcceleration2, txtAcceleration3, txtAcceleration4, txtAcceleration5, txtAcceleration6, txtAcceleration7 };
            DriveCM.CoolTextBox[] deceleration = { txtDeceleration0, txtDeceleration1, txtDeceleration2, txtDeceleration3, txtDeceleration4, txtDeceleration5, txtDeceleration6, txtDeceleration7 };
            DriveCM.CoolTextBox[] regDistance = { txtRegDistance0, txtRegDistance1, txtRegDistance2, txtRegDistance3, txtRegDistance4, txtRegDistance5, txtRegDistance6, txtRegDistance7 };
            DriveCM.CoolTextBox[] regVelocity = { txtRegVelocity0, txtRegVelocity1, txtRegVelocity2, txtRegVelocity3, txtRegVelocity4, txtRegVelocity5, txtRegVelocity6, txtRegVelocity7 };
            DriveCM.CoolTextBox[] repeatCnt = { txtRepCnt0, txtRepCnt1, txtRepCnt2, txtRepCnt3, txtRepCnt4, txtRepCnt5, txtRepCnt6, txtRepCnt7 };
            DriveCM.CoolTextBox[] dwellTime = { txtDwellTime0, txtDwellTime1, txtDwellTime2, txtDwellTime3, txtDwellTime4, txtDwellTime5, txtDwellTime6, txtDwellTime7 };
            ComboBox[] nextIndex = { cbxNextIndex0, cbxNextIndex1, cbxNextIndex2, cbxNextIndex3, cbxNextIndex4, cbxNextIndex5, cbxNextIndex6, cbxNextIndex7 };
            ComboBox[] action = { cbxAction0, cbxAction1, cbxAction2, cbxAction3, cbxAction4, cbxAction5, cbxAction6, cbxAction7 };

            // Each pass handles one row and entry id of group setNum. The show flag decides the
            // direction: store → controls, or controls → store. Both branches cover the same
            // eleven fields, so a field added to one branch has to be added to the other.
            for (int id = 0; id < 8; id++)
            {
                if (show)
                {
                    // Setting SelectedIndex selects the item at the stored position, and a stored
                    // -1 clears the selection.
                    type[id].SelectedIndex = IndexDataOffline[setNum, id].Type;
                    // Text fields are written straight into the inner tb of each CoolTextBox with
                    // no parsing, so any text saved earlier comes back exactly as typed.
                    distance[id].tb.Text = IndexDataOffline[setNum, id].Distance;
                    velocity[id].tb.Text = IndexDataOffline[setNum, id].Velocity;
                    acceleration[id].tb.Text = IndexDataOffline[setNum, id].Acceleration;
                    deceleration[id].tb.Text = IndexDataOffline[setNum, id].Deceleration;
                    regDistance[id].tb.Text = IndexDataOffline[setNum, id].RegDistance;
                    regVelocity[id].tb.Text = IndexDataOffline[setNum, id].RegVelocity;
                    repeatCnt[id].tb.Text = IndexDataOffline[setNum, id].RepeatCnt;
                    dwellTime[id].tb.Text = IndexDataOffline[setNum, id].DwellTime;
                    nextIndex[id].SelectedIndex = IndexDataOffline[setNum, id].NextIndex;
                    action[id].SelectedIndex = IndexDataOffline[setNum, id].Action;
                }
                else
                {
                    // Combo boxes are saved as their position, not their text, so a stored number
                    // keeps its meaning only while the item order in each list stays the same.
                    IndexDataOffline[setNum, id].Type = type[id].SelectedIndex;
                    IndexDataOffline[setNum, id].Distance = distance[id].tb.Text;
                    IndexDataOffline[setNum, id].Velocity = velocity[id].tb.Text;
                    IndexDataOffline[setNum, id].Acceleration = acceleration[id].tb.Text;
                    IndexDataOffline[setNum, id].Deceleration = deceleration[id].tb.Text;
                    IndexDataOffline[setNum, id].RegDistance = regDistance[id].tb.Text;
                    IndexDataOffline[setNum, id].RegVelocity = regVelocity[id].tb.Text;
                    IndexDataOffline[setNum, id].RepeatCnt = repeatCnt[id].tb.Text;
                    IndexDataOffline[setNum, id].DwellTime = dwellTime[id].tb.Text;
                    IndexDataOffline[setNum, id].NextIndex = nextIndex[id].SelectedIndex;
                    IndexDataOffline[setNum, id].Action = action[id].SelectedIndex;
                }
            }
        }


        /// <summary>
        /// Reads every group from the drive. For each setNum 0..7, every element of IndexDataN is
        /// pointed at object 12544 + setNum*8 + N, and then ReadParameters is called for that
        /// group. Example: setNum 2, row 5 → 12544 + 16 + 5 = 12565 (0x3115). All eight arrays use
        /// IndexData0.Length as their bound, so the other arrays must be at least that long.
        /// </summary>
        void ReadAllIndexData()
        {
            for (int setNum = 0; setNum < 8; setNum++)
            {
                // Every element of an array gets the same Index, so elements differ only by
                // SubIdx. SubIdx is left as it is throughout this code.
                for (int i = 0; i < IndexData0.Length; i++)
                {
                    // 12544 is 0x3100, the same base that SetIndexParameter subtracts, so the
                    // formulas agree: group g spans 12544 + 8g .. 12544 + 8g + 7.
                    IndexData0[i].Index = (ushort)(12544 + (setNum * 8));     //read the 0 value start from this index
                    IndexData1[i].Index = (ushort)(12544 + (setNum * 8) + 1); //read the 1 value start from this index
                    IndexData2[i].Index = (ushort)(12544 + (setNum * 8) + 2); //read the 2 value start from this index
                    IndexData3[i].Index = (ushort)(12544 + (setNum * 8) + 3); //read the 3 value start from this index
                    IndexData4[i].Index = (ushort)(12544 + (setNum * 8) + 4); //read the 4 value start from this index
                    IndexData5[i].Index = (ushort)(12544 + (setNum * 8) + 5); //read the 5 value start from this index
                    IndexData6[i].Index = (ushort)(12544 + (setNum * 8) + 6); //read the 6 value start from this index
                    IndexData7[i].Index = (ushort)(12544 + (setNum * 8) + 7); //read the 7 value start from this index
                }
                // ReadParameters is called while the arrays address this group. Placed after the
                // loop, it would see only the indices set on the last pass.
                ReadParameters();

            }
            // Re-aims the arrays at the displayed group. Later reads and the paste handlers, which
            // write through IndexDataN[k].Index, then address objects nStartIndexVect..+7 again
            // instead of group 7, which was read last.
            for (int i = 0; i < IndexData0.Length; i++)
            {
                // nStartIndexVect is assigned without a cast because it needs no addition. The
                // other lines add an int and must cast the sum back to ushort.
                IndexData0[i].Index = nStartIndexVect;     //read the 0 value start from this index
                IndexData1[i].Index = (ushort)(nStartIndexVect + 1); //read the 1 value start from this index
                IndexData2[i].Index = (ushort)(nStartIndexVect + 2); //read the 2 value start from this index
                IndexData3[i].Index = (ushort)(nStartIndexVect + 3); //read the 3 value start from this index
                IndexData4[i].Index = (ushort)(nStartIndexVect + 4); //read the 4 value start from this index
                IndexData5[i].Index = (ushort)(nStartIndexVect + 5); //read the 5 value start from this index
                IndexData6[i].Index = (ushort)(nStartIndexVect + 6); //read the 6 value start from this index
                IndexData7[i].Index = (ushort)(nStartIndexVect + 7); //read the 7 value start from this index
            }
        }


        /// <summary>
        /// Builds a text backup of every stored entry, saves it to a file the user picks, then ends
        /// backup mode. It reads only IndexDataOffline, so edits still sitting in the rows are
        /// included only if they were saved back into the store first.
        /// </summary>
        void ReadAllIndexDataOff_line()
        {
            // The whole backup is collected in memory first, so nothing is written to disk until a
            // file name has been chosen.
            StringWriter wt = new StringWriter();
            // The progress value also serves as the entry counter in the "[INDEX n]" headers
            // below, so resetting it to 0 makes the headers run 0..63.
            pgbSaveReadFile.Value = 0;
            for (int setNum = 0; setNum < 8; setNum++)
            {

                for (int i = 0; i < IndexData0.Length; i++)
                {
                    IndexData0[i].Index = (ushort)(12544 + (setNum * 8));     //read the 0 value start from this index
                    IndexData1[i].Index = (ushort)(12544 + (setNum * 8) + 1); //read the 1 value start from this index
                    IndexData2[i].Index = (ushort)(12544 + (setNum * 8) + 2); //read the 2 value start from this index
                    IndexData3[i].Index = (ushort)(12544 + (setNum * 8) + 3); //read the 3 value start from this index
                    IndexData4[i].Index = (ushort)(12544 + (setNum * 8) + 4); //read the 4 value start from this index
                    IndexData5[i].Index = (ushort)(12544 + (setNum * 8) + 5); //read the 5 value start from this index
                    IndexData6[i].Index = (ushort)(12544 + (setNum * 8) + 6); //read the 6 value start from this index
                    IndexData7[i].Index = (ushort)(12544 + (setNum * 8) + 7); //read the 7 value start from this index
                }
  
            }

            // Leaves every IndexDataN array addressing the displayed group, the same end state
            // that ReadAllIndexData produces.
            for (int i = 0; i < IndexData0.Length; i++)
            {
                IndexData0[i].Index = nStartIndexVect;     //read the 0 value start from this index
                IndexData1[i].Index = (ushort)(nStartIndexVect + 1); //read the 1 value start from this index
                IndexData2[i].Index = (ushort)(nStartIndexVect + 2); //read the 2 value start from this index
                IndexData3[i].Index = (ushort)(nStartIndexVect + 3); //read the 3 value start from this index
                IndexData4[i].Index = (ushort)(nStartIndexVect + 4); //read the 4 value start from this index
                IndexData5[i].Index = (ushort)(nStartIndexVect + 5); //read the 5 value start from this index
                IndexData6[i].Index = (ushort)(nStartIndexVect + 6); //read the 6 value start from this index
                IndexData7[i].Index = (ushort)(nStartIndexVect + 7); //read the 7 value start from this index
            }



            // Entries are written group by group, then row by row, so header n is group n / 8, row
            // n % 8. For example, "[INDEX 10]" is group 1, row 2. When bBackupToFile is false
            // nothing is appended, and a file saved below would be empty.
            for (int setNum = 0; setNum <= 7; setNum++)
            {
                for (int id = 0; id <= 7; id++)
                {
                    if (bBackupToFile)
                    {
                        // Each entry is one bracketed header, eleven "label,value" lines and a
                        // blank line. The comma-separated pairs suit both the .txt and .csv
                        // choices offered in the dialog.
                        wt.Write("[" + "INDEX " + pgbSaveReadFile.Value.ToString() + "]");
                        wt.WriteLine();
                        // Index type, Next Index and Action are written as list positions
                        // (SelectedIndex numbers), while the other fields are written as the
                        // stored text.
                        wt.Write("Index type," + (IndexDataOffline[setNum, id].Type).ToString()); wt.WriteLine();
                        wt.Write("Distance," + (IndexDataOffline[setNum, id].Distance)); wt.WriteLine();
                        wt.Write("Velocity," + (IndexDataOffline[setNum, id].Velocity)); wt.WriteLine();
                        wt.Write("Acceleration," + (IndexDataOffline[setNum, id].Acceleration)); wt.WriteLine();
                        wt.Write("Deceleration," + (IndexDataOffline[setNum, id].Deceleration)); wt.WriteLine();
                        wt.Write("Reg. Distance," + (IndexDataOffline[setNum, id].RegDistance)); wt.WriteLine();
                        wt.Write("Reg. Velocity," + (IndexDataOffline[setNum, id].RegVelocity)); wt.WriteLine();
                        wt.Write("Repeat Count," + (IndexDataOffline[setNum, id].RepeatCnt).ToString()); wt.WriteLine();
                        wt.Write("Dwell Time," + (IndexDataOffline[setNum, id].DwellTime)); wt.WriteLine();
                        wt.Write("Next Index," + (IndexDataOffline[setNum, id].NextIndex).ToString()); wt.WriteLine(); ;
                        wt.Write("Action," + (IndexDataOffline[setNum, id].Action).ToString()); wt.WriteLine();
                        wt.Write(""); wt.WriteLine();

                        // The counter is incremented only after an entry is complete, so the next
                        // header and the bar both count the entries already in the backup.
                        pgbSaveReadFile.Value++;
                    }
                }
            }

          
            // The result of ShowDialog is ignored. Cancelling leaves FileName empty, and the check
            // below relies on that to skip writing.
            var saveFileDialog2 = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog2.Filter = "Text|*.txt" + "|Csv |*.csv";
            saveFileDialog2.Title = "Save Index data";
            saveFileDialog2.ShowDialog();


            if (saveFileDialog2.FileName != "")
            {
                // Write(wt) writes the StringWriter's ToString(), which is everything collected
                // above. Close then flushes the text to disk and releases the file. Any exception
                // from opening the chosen path is not caught in this method.
                TextWriter txtWriter = new StreamWriter(saveFileDialog2.FileName);
                txtWriter.Write(wt);
                txtWriter.Close();
            }
            // These lines run whether or not a file was saved. The backup counter and flag are
            // cleared and the index buttons are enabled again, so backup mode also ends when the
            // user cancels.
            nCounterBackUpObject = 0;
            bBackupToFile = false;
            btCopyIndex.IsEnabled = true;
            btNextIndex.IsEnabled = true;
            btPrevIndex.IsEnabled = true;
            btRefreshIndex.IsEnabled = true;
            btRestoreIndex.IsEnabled = true;
        }

        /// <summary>
        /// When CommManager.IsConnection is true, the current values are cleared and then read
        /// again through ReadParameters. Otherwise InitialIndexParameter runs first, and then
        /// SetIndexParameter fills the rows from IndexDataOffline. That order matters, because the
        /// rows are filled from whatever the store holds at that moment.
        /// </summary>
        private void btRefreshIndex_Click(object sender, RoutedEventArgs e)
        {

            if (CommManager.IsConnection)
            {
                ClearCurrentData();
                ReadParameters();
            }
            else
            {
                InitialIndexParameter();
                SetIndexParameter();
            }


        }

        /// <summary>
        /// Captures row 0 into IndexCopy, the single record that every paste button reads, so a
        /// later copy from any row replaces it. The text is stored as typed, and it is parsed only
        /// when pasted.
        /// </summary>
        private void btCopy0_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType0.SelectedIndex;
            IndexCopy.Distance = txtDistance0.tb.Text;
            IndexCopy.Velocity = txtVelocity0.tb.Text;
            IndexCopy.Acceleration = txtAcceleration0.tb.Text;
            IndexCopy.Deceleration = txtDeceleration0.tb.Text;
            IndexCopy.RegDistance = txtRegDistance0.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity0.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt0.tb.Text;
            IndexCopy.DwellTime = txtDwellTime0.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex0.SelectedIndex;
            IndexCopy.Action = cbxAction0.SelectedIndex;
        }

        /// <summary>
        /// Pastes IndexCopy into row 0 and writes each accepted field to the object behind that
        /// row: element k of IndexData0 for field k (0 type, 1–6 distance through reg. velocity, 7
        /// repeat, 8 dwell, 9 next, 10 action). IndexDataOffline is not changed here. The pasted
        /// values reach the store only when the rows are next saved back into it.
        /// </summary>
        private void btPaste0_Click(object sender, RoutedEventArgs e)
        {

            cbxIndexType0.SelectedIndex = IndexCopy.Type;
            // Type is written without a check. A SelectedIndex of -1 cast to ushort is sent as
            // 65535.
            msg.WriteSdoWord(IndexData0[0].Index, IndexData0[0].SubIdx, (ushort)IndexCopy.Type);
            int v;
            // A 32-bit field is pasted only if its text parses as an int. Otherwise the text box
            // and the drive both keep their old value, while the fields before and after it are
            // still pasted. A negative value is sent as its two's-complement uint, so -1 becomes
            // 0xFFFFFFFF.
            if (int.TryParse(IndexCopy.Distance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDistance0.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData0[1].Index, IndexData0[1].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Velocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtVelocity0.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData0[2].Index, IndexData0[2].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Acceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtAcceleration0.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData0[3].Index, IndexData0[3].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Deceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDeceleration0.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData0[4].Index, IndexData0[4].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegDistance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegDistance0.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData0[5].Index, IndexData0[5].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegVelocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegVelocity0.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData0[6].Index, IndexData0[6].SubIdx, (uint)v);
                }
            ushort m;
            // ushort.TryParse already rejects negatives, decimals and values above 65535. The
            // extra m >= 1 also rejects "0", so a zero repeat count is never pasted and the row
            // keeps its previous count.
            if (ushort.TryParse(IndexCopy.RepeatCnt, out m))
                if ((m >= 1) && (m <= 65535))
                {
                    txtRepCnt0.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData0[7].Index, IndexData0[7].SubIdx, (ushort)m);
                }
            // Dwell time accepts any value that parses as a ushort, 0 included, unlike the repeat
            // count above.
            if (ushort.TryParse(IndexCopy.DwellTime, out m))
                if ((m >= 0) && (m <= ushort.MaxValue))
                {
                    txtDwellTime0.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData0[8].Index, IndexData0[8].SubIdx, (ushort)m);
                }

            // Next Index and Action are set and written without a check, as list positions cast to
            // ushort, just as Type is at the start.
            cbxNextIndex0.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData0[9].Index, IndexData0[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction0.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData0[10].Index, IndexData0[10].SubIdx, (ushort)IndexCopy.Action);

        }

        /// <summary>
        /// Same capture as btCopy0_Click, but from row 1. It overwrites whatever was copied before,
        /// from any row.
        /// </summary>
        private void btCopy1_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType1.SelectedIndex;
            IndexCopy.Distance = txtDistance1.tb.Text;
            IndexCopy.Velocity = txtVelocity1.tb.Text;
            IndexCopy.Acceleration = txtAcceleration1.tb.Text;
            IndexCopy.Deceleration = txtDeceleration1.tb.Text;
            IndexCopy.RegDistance = txtRegDistance1.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity1.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt1.tb.Text;
            IndexCopy.DwellTime = txtDwellTime1.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex1.SelectedIndex;
            IndexCopy.Action = cbxAction1.SelectedIndex;
        }

        /// <summary>
        /// Row 1 version of btPaste0_Click. Fields go through IndexData1, which addresses the
        /// object one after nStartIndexVect, so with a start of 0x3108 they land in 0x3109. The
        /// parse rules are the same.
        /// </summary>
        private void btPaste1_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType1.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData1[0].Index, IndexData1[0].SubIdx, (ushort)IndexCopy.Type);

            int v;
            // Elements 1..6 of IndexData1 carry distance through reg. velocity. A field whose text
            // does not parse as an int is skipped, and its text box keeps its old value.
            if (int.TryParse(IndexCopy.Distance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDistance1.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData1[1].Index, IndexData1[1].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Velocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtVelocity1.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData1[2].Index, IndexData1[2].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Acceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtAcceleration1.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData1[3].Index, IndexData1[3].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Deceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDeceleration1.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData1[4].Index, IndexData1[4].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegDistance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegDistance1.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData1[5].Index, IndexData1[5].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegVelocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegVelocity1.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData1[6].Index, IndexData1[6].SubIdx, (uint)v);
                }
            ushort m;
            // As in row 0, a repeat count of 0 or one that fails to parse is not pasted or
            // written.
            if (ushort.TryParse(IndexCopy.RepeatCnt, out m))
                if ((m >= 1) && (m <= 65535))
                {
                    txtRepCnt1.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData1[7].Index, IndexData1[7].SubIdx, (ushort)m);
                }
            if (ushort.TryParse(IndexCopy.DwellTime, out m))
                if ((m >= 0) && (m <= ushort.MaxValue))
                {
                    txtDwellTime1.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData1[8].Index, IndexData1[8].SubIdx, (ushort)m);
                }

            // Unlike the numeric fields, these two list positions are always applied, even when
            // some fields above were skipped.
            cbxNextIndex1.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData1[9].Index, IndexData1[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction1.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData1[10].Index, IndexData1[10].SubIdx, (ushort)IndexCopy.Action);

        }

        /// <summary>
        /// Copies row 2 into IndexCopy, replacing any earlier copy.
        /// </summary>
        private void btCopy2_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType2.SelectedIndex;
            IndexCopy.Distance = txtDistance2.tb.Text;
            IndexCopy.Velocity = txtVelocity2.tb.Text;
            IndexCopy.Acceleration = txtAcceleration2.tb.Text;
            IndexCopy.Deceleration = txtDeceleration2.tb.Text;
            IndexCopy.RegDistance = txtRegDistance2.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity2.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt2.tb.Text;
            IndexCopy.DwellTime = txtDwellTime2.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex2.SelectedIndex;
            IndexCopy.Action = cbxAction2.SelectedIndex;
        }

        /// <summary>
        /// Row 2 version of btPaste0_Click, writing through IndexData2, which is object
        /// nStartIndexVect + 2. For example, a start of 0x3108 gives 0x310A. Only fields that pass
        /// the same checks are written.
        /// </summary>
        private void btPaste2_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType2.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData2[0].Index, IndexData2[0].SubIdx, (ushort)IndexCopy.Type);

            int v;
            if (int.TryParse(IndexCopy.Distance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDistance2.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData2[1].Index, IndexData2[1].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Velocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtVelocity2.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData2[2].Index, IndexData2[2].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Acceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtAcceleration2.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData2[3].Index, IndexData2[3].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Deceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDeceleration2.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData2[4].Index, IndexData2[4].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegDistance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegDistance2.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData2[5].Index, IndexData2[5].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegVelocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegVelocity2.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData2[6].Index, IndexData2[6].SubIdx, (uint)v);
                }
            ushort m;
            // Here too, the repeat count needs a value of 1..65535 to be pasted and written.
            if (ushort.TryParse(IndexCopy.RepeatCnt, out m))
                if ((m >= 1) && (m <= 65535))
                {
                    txtRepCnt2.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData2[7].Index, IndexData2[7].SubIdx, (ushort)m);
                }
            if (ushort.TryParse(IndexCopy.DwellTime, out m))
                if ((m >= 0) && (m <= ushort.MaxValue))
                {
                    txtDwellTime2.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData2[8].Index, IndexData2[8].SubIdx, (ushort)m);
                }

            cbxNextIndex2.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData2[9].Index, IndexData2[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction2.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData2[10].Index, IndexData2[10].SubIdx, (ushort)IndexCopy.Action);
        }

        private void btCopy3_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType3.SelectedIndex;
            IndexCopy.Distance = txtDistance3.tb.Text;
            IndexCopy.Velocity = txtVelocity3.tb.Text;
            IndexCopy.Acceleration = txtAcceleration3.tb.Text;
            IndexCopy.Deceleration = txtDeceleration3.tb.Text;
            IndexCopy.RegDistance = txtRegDistance3.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity3.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt3.tb.Text;
            IndexCopy.DwellTime = txtDwellTime3.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex3.SelectedIndex;
            IndexCopy.Action = cbxAction3.SelectedIndex;
        }

        /// <summary>
        /// Row 3 version of btPaste0_Click, writing through IndexData3. With a start of 0x3108 this
        /// targets 0x310B, using the same field-by-field checks.
        /// </summary>
        private void btPaste3_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType3.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData3[0].Index, IndexData3[0].SubIdx, (ushort)IndexCopy.Type);

            int v;
            if (int.TryParse(IndexCopy.Distance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDistance3.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData3[1].Index, IndexData3[1].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Velocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtVelocity3.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData3[2].Index, IndexData3[2].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Acceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtAcceleration3.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData3[3].Index, IndexData3[3].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.Deceleration, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtDeceleration3.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData3[4].Index, IndexData3[4].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegDistance, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegDistance3.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData3[5].Index, IndexData3[5].SubIdx, (uint)v);
                }
            if (int.TryParse(IndexCopy.RegVelocity, out v))
                if (v >= Int32.MinValue && v <= UInt32.MaxValue)
                {
                    txtRegVelocity3.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData3[6].Index, IndexData3[6].SubIdx, (uint)v);
                }
            ushort m;
            // A repeat count of 0 or an unparsable one again leaves row 3's count and the drive
            // value unchanged.
            if (ushort.TryParse(IndexCopy.RepeatCnt, out m))
                if ((m >= 1) && (m <= 65535))
                {
                    txtRepCnt3.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData3[7].Index, IndexData3[7].SubIdx, (ushort)m);
                }
            if (ushort.TryParse(IndexCopy.DwellTime, out m))
                if ((m >= 0) && (m <= ushort.MaxValue))
                {
                    txtDwellTime3.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData3[8].Index, IndexData3[8].SubIdx, (ushort)m);
                }

            cbxNextIndex3.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData3[9].Index, IndexData3[9].SubIdx, (ushort)IndexCopy.NextIndex);
            cbxAction3.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData3[10].Index, IndexData3[10].SubIdx, (ushort)IndexCopy.Action);
        }

        /// <summary>
        /// Copies row 4 into IndexCopy, replacing any earlier copy, so a paste into another row
        /// then reproduces row 4's values.
        /// </summary>
        private void btCopy4_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType4.SelectedIndex;
            IndexCopy.Distance = txtDistance4.tb.Text;
            IndexCopy.Velocity = txtVelocity4.tb.Text;
            IndexCopy.Acceleration = txtAcceleration4.tb.Text;
            IndexCopy.Deceleration = txtDeceleration4.tb.Text;
            IndexCopy.RegDistance = txtRegDistance4.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity4.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt4.tb.Text;
            IndexCopy.DwellTime = txtDwellTime4.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex4.SelectedIndex;
            IndexCopy.Action = cbxAction4.SelectedIndex;
        }
    }
}
