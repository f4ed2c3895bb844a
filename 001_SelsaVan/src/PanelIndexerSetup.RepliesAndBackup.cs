/*
 * Reads, shows, backs up and restores the indexer table of a drive: the SDO objects 0x3100 to
 * 0x313F, each with 11 subindices. ReadParameters sends one SDO read per entry in the eight
 * IndexData tables. Replies queued in msg.queueRcvReq are drained by UpdateChartData into
 * CheckFrameUsb, which puts each value into the matching on-screen slot. While bBackupToFile is
 * set, CheckFrameUsb also appends a "label,value" line to the sw writer, and after 704 replies (64
 * × 11) it asks for a file name. btRestoreIndex_Click reads the same line format back, either as
 * SDO writes to a connected drive or into the IndexDataOffline grid, and the button enable flags
 * are switched off and on around both jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Model.DataSeries;
using Microsoft.Win32;

using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Handles one SDO reply. While a backup runs it first logs the value to the text buffer.
        /// It then fills the control for the reply's subindex in whichever of the eight slots has a
        /// matching IndexDataN[0].Index. A reply that matches no slot changes no control, but it is
        /// still counted and logged during a backup.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // The drive's Index, NumberofBytes and data fields are byte-swapped, so each is passed
            // through msg.SWAP16, SWAP32 or SWAPI32 before it is compared or shown.
            ushort Index = (ushort)msg.SWAP16(frame.sd.Index);
            byte SubIndex = (byte)frame.sd.SubIndex;
            ushort NumberofByte = (ushort)msg.SWAP16(frame.sd.NumberofBytes);

            // Frames with a non-zero ProtocolCtrl are ignored entirely, both for backup and for
            // display.
            if ((ushort)frame.sd.ProtocolCtrl == 0)
            {
                if (bBackupToFile == true)
                {
                    // Every handled reply advances the counter, whatever its index. The block
                    // numbering and the 704 limit therefore rely on each index answering exactly
                    // 11 times, in subindex order 1 to 11.
                    nCounterBackUpObject++;
                    pgbSaveReadFile.Value = nCounterBackUpObject;

                    switch (SubIndex)
                    {
                        case 1:
                            // Header number = counter / 11 at subindex 1. The first block has
                            // counter 1, giving 1/11 = 0 and "[INDEX 0]". The second has counter
                            // 12, giving 12/11 = 1. Block k (counting from 0) gets 11k+1, which
                            // divides to k.
                            sw.Write("[INDEX " + (nCounterBackUpObject / 11).ToString() + "]");
                            sw.WriteLine();
                            // Word values are written unsigned through SWAP16. All 32-bit values
                            // in the file go through SWAPI32 and are written as signed numbers.
                            sw.Write("Index type," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 2:
                            // Restore parses Distance and Reg. Distance as Int32 and casts them to
                            // uint, so the signed text round-trips to the same 32-bit pattern.
                            sw.Write("Distance," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 3:
                            sw.Write("Velocity," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 4:
                            sw.Write("Acceleration," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 5:
                            sw.Write("Deceleration," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 6:
                            sw.Write("Reg. Distance," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 7:
                            sw.Write("Reg. Velocity," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 8:
                            sw.Write("Repeat Count," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 9:
                            sw.Write("Dwell Time," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 10:
                            sw.Write("Next Index," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 11:
                            // Action is the last field of a block. The empty line after it makes
                            // each block 13 lines: a header, 11 fields and a blank line.
                            sw.Write("Action," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            sw.Write("");
                            sw.WriteLine();
                            break;
                        default:
                            break;

                    }
                    // 64 × 11 = 704 replies, matching the progress bar maximum set in
                    // btSaveIndex_Click. Only when this count is reached does the dialog open and
                    // backup mode end.
                    if (nCounterBackUpObject >= 64 * 11)
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.Filter = "Text|*.txt|Csv |*.csv";
                        sfd.Title = "Save Index data";
                        // The dialog opens from inside UpdateChartData, so msg.lockObj stays held
                        // until the user closes it.
                        sfd.ShowDialog();
                        // A cancelled dialog leaves FileName empty. The buffered text is then not
                        // written, and it is not cleared until the next backup starts.
                        if (sfd.FileName != "")
                        {
                            TextWriter tw = new StreamWriter(sfd.FileName);
                            // TextWriter.Write(object) writes sw.ToString(), which is all the text
                            // accumulated since the backup began.
                            tw.Write(sw);
                            tw.Close();

                            // Emptying the StringBuilder behind sw resets the buffer so the next
                            // backup starts from nothing.
                            sb = sw.GetStringBuilder();
                            sb.Remove(0, sb.Length);
                        }

                        // Ends backup mode and re-enables the buttons that btSaveIndex_Click
                        // turned off. btSaveIndex itself was never disabled.
                        bBackupToFile = false;
                        btCopyIndex.IsEnabled = true;
                        btNextIndex.IsEnabled = true;
                        btPrevIndex.IsEnabled = true;
                        btRefreshIndex.IsEnabled = true;
                        btRestoreIndex.IsEnabled = true;
                    }
                }


                // Each of the eight slots is identified only by the Index of its first IndexData
                // entry. The slot's 11 controls always share that one object.
                if (Index == IndexData0[0].Index)  //인덱스 0~7
                {
                    switch (SubIndex)
                    {
                        case 1:
                            // The raw code becomes the combo box position, so the item order in
                            // the list has to follow the drive's numbering. A code beyond the item
                            // count leaves nothing selected.
                            cbxIndexType0.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:  //distance
                            // Distance and Reg. Distance are shown signed (SWAPI32). Velocity,
                            // acceleration, deceleration and Reg. Velocity are shown unsigned
                            // (SWAP32). Counts, times and codes are shown as 16-bit words.
                            txtDistance0.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString(); //subindex2   // dis
                            break;
                        case 3:
                            txtVelocity0.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();   //subindex3   // vel 
                            break;
                        case 4:
                            txtAcceleration0.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString(); //subindex4
                            break;
                        case 5:
                            txtDeceleration0.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString(); //subindex5
                            break;
                        case 6:
                            txtRegDistance0.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString(); //subindex6
                            break;
                        case 7:
                            txtRegVelocity0.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString(); //subindex7
                            break;
                        case 8:
                            txtRepCnt0.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString(); //subindex8
                            break;
                        case 9:
                            txtDwellTime0.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString(); //subindex9
                            break;
                        case 10:
                            cbxNextIndex0.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord); //subindex10
                            break;
                        case 11:
                            cbxAction0.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);  //subindex11
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData1[0].Index)  //인덱스 8~15
                {
                    // Slots 1 to 7 repeat slot 0's subindex-to-control mapping exactly, each
                    // writing to its own numbered controls.
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType1.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance1.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity1.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration1.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration1.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance1.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity1.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt1.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime1.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex1.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction1.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData2[0].Index)
                {
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType2.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance2.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity2.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration2.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration2.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance2.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity2.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt2.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime2.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex2.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction2.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData3[0].Index)
                {
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType3.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance3.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity3.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration3.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration3.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance3.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity3.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt3.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime3.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex3.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction3.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData4[0].Index)
                {
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType4.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance4.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity4.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration4.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration4.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance4.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity4.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt4.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime4.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex4.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction4.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData5[0].Index)
                {
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType5.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance5.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity5.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration5.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration5.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance5.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity5.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt5.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime5.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex5.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction5.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData6[0].Index)
                {
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType6.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance6.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity6.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration6.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration6.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance6.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity6.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt6.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime6.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex6.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction6.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }
                else if (Index == IndexData7[0].Index)  //인덱스 56~63
                {
                    switch (SubIndex)
                    {
                        case 1:
                            cbxIndexType7.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 2:
                            txtDistance7.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 3:
                            txtVelocity7.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 4:
                            txtAcceleration7.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 5:
                            txtDeceleration7.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 6:
                            txtRegDistance7.tb.Text = (msg.SWAPI32(frame.sd.DataInt32)).ToString();
                            break;
                        case 7:
                            txtRegVelocity7.tb.Text = (msg.SWAP32(frame.sd.DataDWord)).ToString();
                            break;
                        case 8:
                            txtRepCnt7.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 9:
                            txtDwellTime7.tb.Text = (msg.SWAP16(frame.sd.DataWord)).ToString();
                            break;
                        case 10:
                            cbxNextIndex7.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 11:
                            cbxAction7.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                            break;
                        default:
                            break;
                    }
                }

            }
        }
        /// <summary>
        /// Queues one SDO read for every entry of the eight slot tables. The values are not
        /// returned here; they arrive later as replies through UpdateChartData and CheckFrameUsb.
        /// </summary>
        void ReadParameters()
        {
            int i;

            for (i = 0; i < IndexData0.Length; i++)
            {
                // Lenght picks the read width: 1, 2 or 4 bytes. An entry with any other length
                // sends no request, and its control keeps its old value.
                if (IndexData0[i].Lenght == 1) { msg.ReadSdoByte(IndexData0[i].Index, IndexData0[i].SubIdx); }
                else if (IndexData0[i].Lenght == 2) { msg.ReadSdoWord(IndexData0[i].Index, IndexData0[i].SubIdx); }
                else if (IndexData0[i].Lenght == 4) { msg.ReadSdoDWord(IndexData0[i].Index, IndexData0[i].SubIdx); }
            }
            for (i = 0; i < IndexData1.Length; i++)
            {
                if (IndexData1[i].Lenght == 1) { msg.ReadSdoByte(IndexData1[i].Index, IndexData1[i].SubIdx); }
                else if (IndexData1[i].Lenght == 2) { msg.ReadSdoWord(IndexData1[i].Index, IndexData1[i].SubIdx); }
                else if (IndexData1[i].Lenght == 4) { msg.ReadSdoDWord(IndexData1[i].Index, IndexData1[i].SubIdx); }
            }
            for (i = 0; i < IndexData2.Length; i++)
            {
                if (IndexData2[i].Lenght == 1) { msg.ReadSdoByte(IndexData2[i].Index, IndexData2[i].SubIdx); }
                else if (IndexData2[i].Lenght == 2) { msg.ReadSdoWord(IndexData2[i].Index, IndexData2[i].SubIdx); }
                else if (IndexData2[i].Lenght == 4) { msg.ReadSdoDWord(IndexData2[i].Index, IndexData2[i].SubIdx); }
            }
            for (i = 0; i < IndexData3.Length; i++)
            {
                if (IndexData3[i].Lenght == 1) { msg.ReadSdoByte(IndexData3[i].Index, IndexData3[i].SubIdx); }
                else if (IndexData3[i].Lenght == 2) { msg.ReadSdoWord(IndexData3[i].Index, IndexData3[i].SubIdx); }
                else if (IndexData3[i].Lenght == 4) { msg.ReadSdoDWord(IndexData3[i].Index, IndexData3[i].SubIdx); }
            }
            for (i = 0; i < IndexData4.Length; i++)
            {
                if (IndexData4[i].Lenght == 1) { msg.ReadSdoByte(IndexData4[i].Index, IndexData4[i].SubIdx); }
                else if (IndexData4[i].Lenght == 2) { msg.ReadSdoWord(IndexData4[i].Index, IndexData4[i].SubIdx); }
                else if (IndexData4[i].Lenght == 4) { msg.ReadSdoDWord(IndexData4[i].Index, IndexData4[i].SubIdx); }
            }
            for (i = 0; i < IndexData5.Length; i++)
            {
                if (IndexData5[i].Lenght == 1) { msg.ReadSdoByte(IndexData5[i].Index, IndexData5[i].SubIdx); }
                else if (IndexData5[i].Lenght == 2) { msg.ReadSdoWord(IndexData5[i].Index, IndexData5[i].SubIdx); }
                else if (IndexData5[i].Lenght == 4) { msg.ReadSdoDWord(IndexData5[i].Index, IndexData5[i].SubIdx); }
            }
            for (i = 0; i < IndexData6.Length; i++)
            {
                if (IndexData6[i].Lenght == 1) { msg.ReadSdoByte(IndexData6[i].Index, IndexData6[i].SubIdx); }
                else if (IndexData6[i].Lenght == 2) { msg.ReadSdoWord(IndexData6[i].Index, IndexData6[i].SubIdx); }
                else if (IndexData6[i].Lenght == 4) { msg.ReadSdoDWord(IndexData6[i].Index, IndexData6[i].SubIdx); }
            }
            for (i = 0; i < IndexData7.Length; i++)
            {
                if (IndexData7[i].Lenght == 1) { msg.ReadSdoByte(IndexData7[i].Index, IndexData7[i].SubIdx); }
                else if (IndexData7[i].Lenght == 2) { msg.ReadSdoWord(IndexData7[i].Index, IndexData7[i].SubIdx); }
                else if (IndexData7[i].Lenght == 4) { msg.ReadSdoDWord(IndexData7[i].Index, IndexData7[i].SubIdx); }
            }
        }


        #region IPanel 인터페이스 구현

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Showing the command panel refreshes all eight displayed slots from the drive.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Drains every queued reply in arrival order while holding msg.lockObj, so the queue
        /// cannot be changed elsewhere mid-drain. Each frame goes through CheckFrameUsb on the
        /// caller's thread.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// SetVisiableForDrive runs before the read, so any half-finished backup is cancelled and
        /// the edit group reflects the current nDrvFamily before new replies arrive.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();
            // The parameter-read timer is switched off on entry, and also on exit.
            timerReadParam.Enabled = false;
        }

        public void ExitPanel()
        {
            isActive = false;
            // Clearing the flag abandons a running backup. Replies that arrive later only update
            // the controls, and the partial text stays in the buffer.
            bBackupToFile = false;
            timerReadParam.Enabled = false;
        }
        public bool isPanelActive()
        {
            return isActive;
        }
        public bool isObjectListed(ushort index)
        {
            // Accepts the 64 indexer objects 0x3100 to 0x313F, bounds included.
            if (index >= 0x3100 && index <= 0x313F) return true; else return false;
        }
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(ushort drvType)
        {
            // The stored family is used only when SetVisiableForDrive next runs, so it should be
            // set before EnterPanel.
            nDrvFamily = drvType;
        }
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
        }
        #endregion

        /// <summary>
        /// Cancels backup mode, re-enables every index button, and allows editing only for the
        /// three drive families listed. Every other family value disables gbxIndexEdit.
        /// </summary>
        public void SetVisiableForDrive()
        {
            bBackupToFile = false;
            btCopyIndex.IsEnabled = true;
            btNextIndex.IsEnabled = true;
            btPrevIndex.IsEnabled = true;
            btRefreshIndex.IsEnabled = true;
            btSaveIndex.IsEnabled = true;
            btRestoreIndex.IsEnabled = true;
            switch (nDrvFamily)
            {
                case (ushort)DRV_FAMILY.FAM_RENVOLIO_S1:
                    gbxIndexEdit.IsEnabled = true;
                    break;
                case (ushort)DRV_FAMILY.FAM_RENVOLIO_S2:
                    gbxIndexEdit.IsEnabled = true;
                    break;
                case (ushort)DRV_FAMILY.FAM_RENVOLIO_SB:
                    gbxIndexEdit.IsEnabled = true;
                    break;
                default:
                    gbxIndexEdit.IsEnabled = false;
                    break;
            }
        }

        private void btCopyIndex_Click(object sender, RoutedEventArgs e)
        {
            if (CommManager.IsConnection)
            {
                // The SDO write is sent without waiting for a reply. The 3000 ms auto-closing box
                // is what covers the drive's save time.
                msg.WriteSdoDWord(0x1010, 0x05, 0x65766173);      //[파라메터 저장] Save_system

                // The message language follows sCulture, and any culture other than ko-KR or zh-CN
                // falls through to English.
                switch (sCulture)
                {
                    case "ko-KR":
                        ShowAutoClosingMessageBox("파라메터 저장을 위해 기다려 주십시오. 저장 후 메시지 창이 사라집니다.", " ", 3000);
                        break;
                    case "zh-CN":
                        ShowAutoClosingMessageBox("为正常保存数据，请等待！待正常保存后，窗口会自动消失..", " ", 3000);
                        break;
                    case "en-US":
                    default:
                        ShowAutoClosingMessageBox("Please wait a few second while saving parameters! This message box will disappear automatically.", " ", 3000);
                        break;
                }
            }
            else
            {
                switch (sCulture)
                {
                    case "ko-KR":
                        MessageBox.Show("파라메터 저장 전에 통신 연결을 해주십시오!");
                        break;
                    case "zh-CN":
                        MessageBox.Show("保存参数之前，请连接通信.!");
                        break;
                    case "en-US":
                    default:
                        MessageBox.Show("Please connect communication in advance to save parameters!");
                        break;
                }
            }
        }
        /// <summary>
        /// Shows a modal message box and arms a one-shot timer that closes it after nWait
        /// milliseconds. Because nWait is a short, the longest wait is 32767 ms.
        /// </summary>
        public void ShowAutoClosingMessageBox(string message, string caption, short nWait)
        {
            System.Timers.Timer timer = new System.Timers.Timer(nWait);
            timer.AutoReset = false;
            // System.Timers.Timer raises Elapsed on a thread-pool thread. The handler therefore
            // never touches WPF objects and closes the box through Win32 calls instead.
            timer.Elapsed += delegate
            {
                // Looks up the top-level window whose title equals caption. All callers here pass
                // " ", and if no such window exists by then (already closed by the user), nothing
                // is posted.
                IntPtr hWnd = FindWindowByCaption(IntPtr.Zero, caption);
                if (hWnd.ToInt32() != 0)
                    PostMessage(hWnd, WM_CLOSE, 0, 0);
            };
            timer.Enabled = true;
            // MessageBox.Show blocks until the box closes, either by the user clicking OK or by
            // the timer's WM_CLOSE.
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void WriteCurrentIndex()
        {
        }

        /// <summary>
        /// Starts a backup. When connected, it requests every object from the drive and lets
        /// CheckFrameUsb collect the replies. When offline, it builds the file from data already
        /// held by the panel.
        /// </summary>
        private void btSaveIndex_Click(object sender, RoutedEventArgs e)
        {
            if (CommManager.IsConnection)
            {
                // 704 = 64 indices × 11 subindices, one progress step per reply counted in
                // CheckFrameUsb.
                pgbSaveReadFile.Maximum = 704.0;
                // Clears any leftover text, such as a cancelled earlier backup, so the file holds
                // only this run's replies.
                sb = sw.GetStringBuilder();
                sb.Remove(0, sb.Length);
                ReadAllIndexData();
                bBackupToFile = true;
                nCounterBackUpObject = 0;
                btCopyIndex.IsEnabled = false;
                btNextIndex.IsEnabled = false;
                btPrevIndex.IsEnabled = false;
                btRefreshIndex.IsEnabled = false;
                btRestoreIndex.IsEnabled = false;
            }
            else
            {
                // 0x3138 − 0x3100 = 56, so the offline path runs only once the panel shows the
                // last page of indices 56 to 63. Otherwise the user is told to move there.
                if (nStartIndexVect >= 0x3138)
                {                    
                    // The offline progress bar counts 64 steps, one per index.
                    pgbSaveReadFile.Maximum = 64.0;
                    bBackupToFile = true;
                    nCounterBackUpObject = 0;
                    btCopyIndex.IsEnabled = false;
                    btNextIndex.IsEnabled = false;
                    btPrevIndex.IsEnabled = false;
                    btRefreshIndex.IsEnabled = false;
                    btRestoreIndex.IsEnabled = false;
                    // SaveLsatParameter runs before ReadAllIndexDataOff_line.
                    SaveLsatParameter();
                    ReadAllIndexDataOff_line();
                }
                else
                {
                    switch (sCulture)
                    {
                        case "ko-KR":
                            MessageBox.Show("패널을 [인덱스 63]까지 이동시켜 주십시오!");
                            break;
                        case "zh-CN":
                            MessageBox.Show("请移动到【Index 63】界面.!");
                            break;
                        case "en-US":
                        default:
                            MessageBox.Show("Please move the panel up to [index 63]!");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a "label,value" file such as one written by a backup. When connected, each value
        /// is written to the drive by SDO; otherwise the values are stored in IndexDataOffline.
        /// Each "[INDEX" header line moves to the next object.
        /// </summary>
        private void btRestoreIndex_Click(object sender, RoutedEventArgs e)
        {
            // The progress bar moves one step per file line, online and offline alike. A full
            // 64-index backup is 64 × 13 = 832 lines.
            pgbSaveReadFile.Maximum = 800.0;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Text|*.txt|Csv |*.csv";
            ofd.Title = "Read Index Data";

            string strText;
            uint nCounter = 0;
            // One below 0x3100, so the first "[INDEX" header brings it to 0x3100. The header's own
            // number is never read, only the count of headers seen.
            ushort nUpdateIndex = 0x30FF;

            if (CommManager.IsConnection)
            {
                TextReader tr = null;
                try
                {
                    ofd.ShowDialog();
                    if (ofd.FileName != "")
                    {
                        tr = new StreamReader(ofd.FileName);

                        nCounterBackUpObject = 0;
                        pgbSaveReadFile.Value = 0;
                        btCopyIndex.IsEnabled = false;
                        btNextIndex.IsEnabled = false;
                        btPrevIndex.IsEnabled = false;
                        btRefreshIndex.IsEnabled = false;
                        btSaveIndex.IsEnabled = false;
                        while ((strText = tr.ReadLine()) != null)
                        {
                            string[] words = strText.Split(',');
                            // Header lines only advance the target object. Lines before the first
                            // header would be written to 0x30FF.
                            if (strText.Contains("INDEX"))
                            {
                                nUpdateIndex++;
                            }
                            else if (words[0] != null)
                            {
                                // The label picks the subindex and write width, mirroring the
                                // backup format. A value that is not a number throws
                                // FormatException, which stops the restore part-way through.
                                if (words[0] == "Index type") msg.WriteSdoWord(nUpdateIndex, 1, Convert.ToUInt16(words[1]));
                                else if (words[0] == "Distance") msg.WriteSdoDWord(nUpdateIndex, 2, (uint)Convert.ToInt32(words[1])); 
                                else if (words[0] == "Velocity") msg.WriteSdoDWord(nUpdateIndex, 3, Convert.ToUInt32(words[1]));
                                else if (words[0] == "Acceleration") msg.WriteSdoDWord(nUpdateIndex, 4, Convert.ToUInt32(words[1]));
                                else if (words[0] == "Deceleration") msg.WriteSdoDWord(nUpdateIndex, 5, Convert.ToUInt32(words[1]));
                                else if (words[0] == "Reg. Distance") msg.WriteSdoDWord(nUpdateIndex, 6, (uint)Convert.ToInt32(words[1]));
                                else if (words[0] == "Reg. Velocity") msg.WriteSdoDWord(nUpdateIndex, 7, Convert.ToUInt32(words[1]));
                                else if (words[0] == "Repeat Count") msg.WriteSdoWord(nUpdateIndex, 8, Convert.ToUInt16(words[1]));
                                else if (words[0] == "Dwell Time") msg.WriteSdoWord(nUpdateIndex, 9, Convert.ToUInt16(words[1]));
                                else if (words[0] == "Next Index") msg.WriteSdoWord(nUpdateIndex, 10, Convert.ToUInt16(words[1]));
                                else if (words[0] == "Action") msg.WriteSdoWord(nUpdateIndex, 11, Convert.ToUInt16(words[1]));

                                // 200000 ticks × 100 ns = 20 ms pause after every non-header line,
                                // blank lines included. During the pause the dispatcher keeps
                                // running, so the UI stays responsive while the writes go out.
                                Yield(200000);
                            }
                            pgbSaveReadFile.Value += 1;
                        }

                        tr.Close();
                        btCopyIndex.IsEnabled = true;
                        btNextIndex.IsEnabled = true;
                        btPrevIndex.IsEnabled = true;
                        btRefreshIndex.IsEnabled = true;
                        btSaveIndex.IsEnabled = true;
                        // After the last write, the display is cleared and reread, so the controls
                        // show what the drive actually holds.
                        ClearCurrentData();
                        ReadParameters();
                    }
                }
                catch (IOException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
                catch (FormatException ex)
                {
                    // A parse error closes the file and restores the buttons. Values written
                    // before the bad line stay on the drive.
                    if (tr != null) tr.Close();
                    btCopyIndex.IsEnabled = true;
                    btNextIndex.IsEnabled = true;
                    btPrevIndex.IsEnabled = true;
                    btRefreshIndex.IsEnabled = true;
                    btSaveIndex.IsEnabled = true;
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                TextReader tr = null;
                try
                {
                    ofd.ShowDialog();
                    if (ofd.FileName != "")
                    {
                        tr = new StreamReader(ofd.FileName);

                        nCounterBackUpObject = 0;
                        pgbSaveReadFile.Value = 0;
                        // The grid is filled 8 × 8 in file order. cntIndex2 steps through
                        // positions inside one group and cntIndex1 steps through groups.
                        int cntIndex1 = 0, cntIndex2 = 0;

                        btCopyIndex.IsEnabled = false;
                        btNextIndex.IsEnabled = false;
                        btPrevIndex.IsEnabled = false;
                        btRefreshIndex.IsEnabled = false;
                        btSaveIndex.IsEnabled = false;
                        while ((strText = tr.ReadLine()) != null)
                        {
                            string[] words = strText.Split(',');
                            if (words[0] != null)
                            {
                                pgbSaveReadFile.Value++;
                                // Header and blank lines match no label and are skipped here. Only
                                // Type, NextIndex and Action are parsed as Int16; the other fields
                                // are stored as text.
                                if (words[0] == "Index type") IndexDataOffline[cntIndex1, cntIndex2].Type = Convert.ToInt16(words[1]);
                                else if (words[0] == "Distance") IndexDataOffline[cntIndex1, cntIndex2].Distance = words[1];
                                else if (words[0] == "Velocity") IndexDataOffline[cntIndex1, cntIndex2].Velocity = words[1];
                                else if (words[0] == "Acceleration") IndexDataOffline[cntIndex1, cntIndex2].Acceleration = words[1];
                                else if (words[0] == "Deceleration") IndexDataOffline[cntIndex1, cntIndex2].Deceleration = words[1];
                                else if (words[0] == "Reg. Distance") IndexDataOffline[cntIndex1, cntIndex2].RegDistance = words[1];
                                else if (words[0] == "Reg. Velocity") IndexDataOffline[cntIndex1, cntIndex2].RegVelocity = words[1];
                                else if (words[0] == "Repeat Count") IndexDataOffline[cntIndex1, cntIndex2].RepeatCnt = words[1];
                                else if (words[0] == "Dwell Time") IndexDataOffline[cntIndex1, cntIndex2].DwellTime = words[1];
                                else if (words[0] == "Next Index") IndexDataOffline[cntIndex1, cntIndex2].NextIndex = Convert.ToInt16(words[1]);
                                else if (words[0] == "Action")
                                {
                                    // An Action line closes an entry, so the grid position
                                    // advances only when an Action line is read.
                                    IndexDataOffline[cntIndex1, cntIndex2].Action = Convert.ToInt16(words[1]);
                                    cntIndex2++;
                                }

                                // After 8 Actions, cntIndex2 becomes 8 and rolls over to 0 while
                                // cntIndex1 becomes 1. After 64 Actions, cntIndex1 wraps to 0, so
                                // a 65th block would overwrite the first entry.
                                if (cntIndex2 == 8)
                                {
                                    cntIndex1++;
                                    cntIndex2 = 0;
                                    if (cntIndex1 == 8) cntIndex1 = 0;
                                }
                            }
                        }
                        // The whole file is read before SetIndexParameter gets the filled grid.
                        SetIndexParameter();
                        tr.Close();
                        btCopyIndex.IsEnabled = true;
                        btNextIndex.IsEnabled = true;
                        btPrevIndex.IsEnabled = true;
                        btRefreshIndex.IsEnabled = true;
                        btSaveIndex.IsEnabled = true;
                    }
                }
                catch (IOException ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
                catch (FormatException ex)
                {
                    if (tr != null) tr.Close();
                    btCopyIndex.IsEnabled = true;
                    btNextIndex.IsEnabled = true;
                    btPrevIndex.IsEnabled = true;
                    btRefreshIndex.IsEnabled = true;
                    btSaveIndex.IsEnabled = true;
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Waits for the given number of 100 ns ticks without blocking the UI thread. Each loop
        /// pass runs queued dispatcher work of higher priority than Background, such as input and
        /// rendering, then checks the clock again.
        /// </summary>
        private void Yield(long ticks)
        {
            // The end time is taken from the wall clock, so changing the system clock while this
            // runs shortens or stretches the wait.
            var stop = DateTime.Now.AddTicks(ticks).Ticks;

            while (DateTime.Now.Ticks < stop)
            {
                // Invoking an empty delegate at Background priority returns only after the
                // dispatcher has handled everything of higher priority ahead of it.
                this.Dispatcher.Invoke(DispatcherPriority.Background, (DispatcherOperationCallback)delegate { return null; }, null);
            }
        }
    }
}
