/*
 * Shows and edits a drive's digital input assignments for up to four axes (A to D) plus one common
 * input, and lights LEDs from the drive's input status words. EnterPanel fills the combo boxes,
 * asks the drive for all 17 objects listed in vectData, and starts a one-second timer that
 * re-reads only the four status dwords. Replies come back through AddtoQueue, which drains msg's
 * receive queue into CheckFrameUsb. CheckFrameUsb decodes each reply into the controls, through
 * VisibleDigitalInput for words and straight to LED backgrounds for status dwords. When a control
 * changes, an Update_Input handler packs the controls into one 16-bit word and writes it back with
 * FixedWriteSdoWord.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Threading;
using System.Timers;
using System.Windows.Threading;

using System.Collections.Generic;

using System;

namespace SelsaVan
{
    /// <summary>
    /// PanelMultiDigitalInput.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelMultiDigitalInput : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Set true at the end of EnterPanel and false in ExitPanel; isPanelActive reports it.
        /// </summary>
        bool isActive;
        /// <summary>
        /// Axis number from SetDriveAxis; when "all axes" is unchecked, only grid row selected_Axis
        /// + 3 is shown, so 0..3 maps to rows 3..6.
        /// </summary>
        ushort selected_Axis;
        /// <summary>
        /// Static, so every instance of this panel shares it. While false, every Update_Input
        /// handler returns at once, so filling or clearing combo boxes writes nothing to the drive.
        /// </summary>
        static bool Flag_FillCmb;
        /// <summary>
        /// Stays false until the parameterless SetVisiableForDrive runs in EnterPanel; until then,
        /// Update_Input handlers leave filter bits 8-11 at zero.
        /// </summary>
        bool bUse_filter;
        /// <summary>
        /// Static copies of the Drive_Input lists, rebuilt on each FillCombobox; the position of an
        /// entry is the number written into the object word.
        /// </summary>
        static string[] Digital_Input;
        static string[] Digital_filter;
        static string[] Common_Input;

        #region global value
        private LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        private LinearGradientBrush ColBrushRed = new LinearGradientBrush();

        /// <summary>
        /// Polls the status objects every 1000 ms between EnterPanel and ExitPanel; the constructor
        /// replaces this instance with a fresh one of the same interval.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(1000.0);

        /// <summary>
        /// Object table for the drive: entries 0..12 are 2-byte input setting objects (entry 3 is
        /// the common input), and entries 13..16 are the 4-byte status objects for axes A..D. Its
        /// order ties each entry to a DigitalInputValue slot and a timer read.
        /// </summary>
        private _OBJECT_TUNNING_[] vectData = new _OBJECT_TUNNING_[17];

        /// <summary>
        /// Drive family code from SetDriveFamily; SetVisiableForDrive uses it to choose how many
        /// axis rows to show and whether the common row is visible.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Sends SDO reads and writes and holds the receive queue that AddtoQueue fills and
        /// UpdateChartData drains.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        Dictionary<string, ushort> DictIndexForFixedCheckBox = new Dictionary<string, ushort>
        {
            { "chkAFixSig1",0x2200 },{ "chkAFixSig2",0x2201 },{ "chkAFixSig3",0x2202 },
            { "chkBFixSig1",0x2A00 },{ "chkBFixSig2",0x2A01 },{ "chkBFixSig3",0x2A02 },
            { "chkCFixSig1",0x3200 },{ "chkCFixSig2",0x3201 },{ "chkCFixSig3",0x3202 },
            { "chkDFixSig1",0x3A00 },{ "chkDFixSig2",0x3A01 },{ "chkDFixSig3",0x3A02 },
        };
        /// <summary>
        /// Last known setting word for each axis input: slots 0..2 are axis A (0x2200..0x2202),
        /// 3..5 are B (0x2A00..), 6..8 are C (0x3200..), and 9..11 are D (0x3A00..). The common
        /// input 0x2203 has no slot.
        /// </summary>
        ushort[] DigitalInputValue = new ushort[12];
        #endregion

        /// <summary>
        /// Builds the timer, resets the selections, and fills the object table; no frames are sent
        /// until EnterPanel.
        /// </summary>
        public PanelMultiDigitalInput()
        {
            InitializeComponent();
            timerReadPos = new System.Timers.Timer();
            this.timerReadPos.Interval = 1000.0;
            // The timer starts disabled, so nothing is polled while the panel is constructed but
            // not entered.
            this.timerReadPos.Elapsed += new ElapsedEventHandler(this.OnTimedEvent);
            this.timerReadPos.Enabled = false;

            cbxComSig1.SelectedIndex = cbxComDF1.SelectedIndex = 0;
            cbxASig1.SelectedIndex = cbxADF1.SelectedIndex = 0;
            cbxASig2.SelectedIndex = cbxADF2.SelectedIndex = 0;
            cbxASig3.SelectedIndex = cbxADF3.SelectedIndex = 0;
            cbxBSig1.SelectedIndex = cbxBDF1.SelectedIndex = 0;
            cbxBSig2.SelectedIndex = cbxBDF2.SelectedIndex = 0;
            cbxBSig3.SelectedIndex = cbxBDF3.SelectedIndex = 0;
            cbxCSig1.SelectedIndex = cbxCDF1.SelectedIndex = 0;
            cbxCSig2.SelectedIndex = cbxCDF2.SelectedIndex = 0;
            cbxCSig3.SelectedIndex = cbxCDF3.SelectedIndex = 0;
            cbxDSig1.SelectedIndex = cbxDDF1.SelectedIndex = 0;
            cbxDSig2.SelectedIndex = cbxDDF2.SelectedIndex = 0;
            cbxDSig3.SelectedIndex = cbxDDF3.SelectedIndex = 0;

            //Brush
            ColBrushGreen.StartPoint = new Point(0.0, 0.0);
            ColBrushGreen.EndPoint = new Point(1.0, 1.0);
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.0));
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));

            ColBrushRed.StartPoint = new Point(0.0, 0.0);
            ColBrushRed.EndPoint = new Point(1.0, 1.0);
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.0));
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.3));

            for (int count = 0; count < vectData.Length - 1; count++)
            {
                vectData[count] = new _OBJECT_TUNNING_();
                vectData[count].Lenght = 2;
                vectData[count].SubIdx = 0;
            }

            // Each axis uses its own index block (0x22xx, 0x2Axx, 0x32xx, 0x3Axx), with
            // sub-objects 00..02 for signals 1..3. Entry 3 (0x2203) is the common input, so
            // entries after it are shifted by one compared with DigitalInputValue slots.
            vectData[0] = new _OBJECT_TUNNING_() { Index = 0x2200, SubIdx = 0, Lenght = 2 };
            vectData[1] = new _OBJECT_TUNNING_() { Index = 0x2201, SubIdx = 0, Lenght = 2 };
            vectData[2] = new _OBJECT_TUNNING_() { Index = 0x2202, SubIdx = 0, Lenght = 2 };
            vectData[3] = new _OBJECT_TUNNING_() { Index = 0x2203, SubIdx = 0, Lenght = 2 };
            vectData[4] = new _OBJECT_TUNNING_() { Index = 0x2A00, SubIdx = 0, Lenght = 2 };
            vectData[5] = new _OBJECT_TUNNING_() { Index = 0x2A01, SubIdx = 0, Lenght = 2 };
            vectData[6] = new _OBJECT_TUNNING_() { Index = 0x2A02, SubIdx = 0, Lenght = 2 };
            vectData[7] = new _OBJECT_TUNNING_() { Index = 0x3200, SubIdx = 0, Lenght = 2 };
            vectData[8] = new _OBJECT_TUNNING_() { Index = 0x3201, SubIdx = 0, Lenght = 2 };
            vectData[9] = new _OBJECT_TUNNING_() { Index = 0x3202, SubIdx = 0, Lenght = 2 };
            vectData[10] = new _OBJECT_TUNNING_() { Index = 0x3A00, SubIdx = 0, Lenght = 2 };
            vectData[11] = new _OBJECT_TUNNING_() { Index = 0x3A01, SubIdx = 0, Lenght = 2 };
            vectData[12] = new _OBJECT_TUNNING_() { Index = 0x3A02, SubIdx = 0, Lenght = 2 };

            for (int count = 13; count < vectData.Length - 1; count++)
            {
                vectData[count] = new _OBJECT_TUNNING_();
                vectData[count].SubIdx = 0;
                vectData[count].Lenght = 4;
            }

            // The four status dwords are read as 4-byte SDOs; CheckFrameUsb turns their bits
            // 16..19 into LED colours.
            vectData[13] = new _OBJECT_TUNNING_() { Index = 0x60FD, SubIdx = 0, Lenght = 4 };
            vectData[14] = new _OBJECT_TUNNING_() { Index = 0x68FD, SubIdx = 0, Lenght = 4 };
            vectData[15] = new _OBJECT_TUNNING_() { Index = 0x70FD, SubIdx = 0, Lenght = 4 };
            vectData[16] = new _OBJECT_TUNNING_() { Index = 0x78FD, SubIdx = 0, Lenght = 4 };
        }

        /// <summary>
        /// Runs on each timer tick and requests only entries 13..16, the status dwords, so the LEDs
        /// refresh every second while the settings words are read once per EnterPanel or
        /// ShowCmdPanel.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            for (int count = 13; count < vectData.Length; count++)
            {
                // Chooses the read call by object size (1, 2 or 4 bytes); any other Lenght sends
                // nothing.
                if (vectData[count].Lenght == 1)
                    msg.FixedReadSdoByte(vectData[count].Index, vectData[count].SubIdx);
                else if (vectData[count].Lenght == 2)
                    msg.FixedReadSdoWord(vectData[count].Index, vectData[count].SubIdx);
                else if (vectData[count].Lenght == 4)
                    msg.fixedReadSdoDWord(vectData[count].Index, vectData[count].SubIdx);
            }
        }

        /// <summary>
        /// Starts periodic status polling; paired with DisableTimer in ExitPanel.
        /// </summary>
        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        private void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

        /// <summary>
        /// Rebuilds every combo box from the Drive_Input lists: 18 common signals, 37 axis signals,
        /// and 6 filter choices. The position of an item in a box is the number that Update_Input
        /// packs into the word and that VisibleDigitalInput selects again, so list order must match
        /// the drive's coding.
        /// </summary>
        private void FillCombobox()
        {
            // Blocks the Update_Input handlers while items are cleared and added, so selection
            // changes caused here are not written to the drive.
            Flag_FillCmb = false;
            ClearComboBoxItems();
            Digital_Input = new string[37];
            // Copies a fixed count from each Drive_Input array; Array.Copy throws
            // ArgumentException if a source array is shorter than the count.
            Array.Copy(Drive_Input.iX7NH, Digital_Input, 37);
            Digital_filter = new string[6];
            Array.Copy(Drive_Input.iX7M_Filter, Digital_filter, 6);
            Common_Input = new string[18];
            Array.Copy(Drive_Input.CommonInput, Common_Input, 18);

            // The common box gets its own list; all twelve axis boxes share the same signal list,
            // and all thirteen filter boxes share the filter list.
            foreach (var item in Common_Input)
            {
                cbxComSig1.Items.Add(item);
            }
            foreach (var item in Digital_Input)
            {
                cbxASig1.Items.Add(item);
                cbxASig2.Items.Add(item);
                cbxASig3.Items.Add(item);
                cbxBSig1.Items.Add(item);
                cbxBSig2.Items.Add(item);
                cbxBSig3.Items.Add(item);
                cbxCSig1.Items.Add(item);
                cbxCSig2.Items.Add(item);
                cbxCSig3.Items.Add(item);
                cbxDSig1.Items.Add(item);
                cbxDSig2.Items.Add(item);
                cbxDSig3.Items.Add(item);
            }
            foreach (var item in Digital_filter)
            {
                cbxComDF1.Items.Add(item);
                cbxADF1.Items.Add(item);
                cbxADF2.Items.Add(item);
                cbxADF3.Items.Add(item);
                cbxBDF1.Items.Add(item);
                cbxBDF2.Items.Add(item);
                cbxBDF3.Items.Add(item);
                cbxCDF1.Items.Add(item);
                cbxCDF2.Items.Add(item);
                cbxCDF3.Items.Add(item);
                cbxDDF1.Items.Add(item);
                cbxDDF2.Items.Add(item);
                cbxDDF3.Items.Add(item);
            }

            // Writes are allowed again once every box holds its items.
            Flag_FillCmb = true;
        }

        /// <summary>
        /// Run first in FillCombobox, which is called on every EnterPanel; without it, each entry
        /// would add the lists again.
        /// </summary>
        private void ClearComboBoxItems()
        {
            cbxComSig1.Items.Clear();
            cbxComDF1.Items.Clear();
            cbxASig1.Items.Clear();
            cbxASig2.Items.Clear();
            cbxASig3.Items.Clear();
            cbxADF1.Items.Clear();
            cbxADF2.Items.Clear();
            cbxADF3.Items.Clear();
            cbxBSig1.Items.Clear();
            cbxBSig2.Items.Clear();
            cbxBSig3.Items.Clear();
            cbxBDF1.Items.Clear();
            cbxBDF2.Items.Clear();
            cbxBDF3.Items.Clear();
            cbxCSig1.Items.Clear();
            cbxCSig2.Items.Clear();
            cbxCSig3.Items.Clear();
            cbxCDF1.Items.Clear();
            cbxCDF2.Items.Clear();
            cbxCDF3.Items.Clear();
            cbxDSig1.Items.Clear();
            cbxDSig2.Items.Clear();
            cbxDSig3.Items.Clear();
            cbxDDF1.Items.Clear();
            cbxDDF2.Items.Clear();
            cbxDDF3.Items.Clear();
        }

        /*IPanel member************/

        public void AddtoQueue(FRAMEUSB fr)
        {
            // Queues the frame, then drains the whole receive queue at once, so the controls
            // update as each reply arrives.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        /// <summary>
        /// Drains the receive queue under msg.lockObj until it is empty.
        /// </summary>
        private void UpdateChartData()
        {
            // Holds msg.lockObj for the whole drain, so the count check and the dequeue inside one
            // pass see the same queue.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Empties msg's queues.
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Hands the next frame from msg to the caller.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Order matters: the filter flag is set and the boxes are filled before ReadParameters.
        /// That way replies decoded by VisibleDigitalInput find items to select and write the
        /// filter bits correctly. Polling starts only after the full read is queued.
        /// </summary>
        public void EnterPanel()
        {
            chkAllAxisVisible.IsChecked = false;
            SetVisiableForDrive();
            Flag_FillCmb = false;
            // FillCombobox sets Flag_FillCmb back to true itself; the line after ReadParameters
            // only repeats that.
            FillCombobox();

            // Queues reads for all 17 objects; the results fill the controls later through
            // CheckFrameUsb.
            ReadParameters();
            EnableTimer();
            Flag_FillCmb = true;

            this.isActive = true;
        }

        /// <summary>
        /// Stops polling before marking the panel inactive; replies still in the queue are decoded
        /// if AddtoQueue is called again.
        /// </summary>
        public void ExitPanel()
        {
            DisableTimer();
            this.isActive = false;
        }

        /// <summary>
        /// Number of frames msg currently has to send.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Linear search over the 17 vectData indices; returns true for any index this panel reads
        /// or writes.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            for (int count = 0; count < vectData.Length; count++)
            {
                if (index == vectData[count].Index) return true;
            }
            return false;
        }

        public bool isPanelActive()
        {
            return this.isActive;
        }

        //For setting refer work (0,1,2,3) axis/drive
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // Shows the axis name in parentheses, e.g. "(B)", then recomputes which rows are
            // visible using the stored family.
            lblAxis.Content = "(" + Axis + ")";
            selected_Axis = numAxis;
            SetVisiableForDrive(nDrvFamily);
        }

        public void SetDriveFamily(ushort drvType)
        {
            // Stores the family before SetVisiableForDrive, which reads the field rather than its
            // argument.
            nDrvFamily = drvType;
            SetVisiableForDrive(nDrvFamily);
        }

        /// <summary>
        /// Re-reads all 17 objects without touching the timer or the combo lists.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void StopCommandAndHidePanel()
        {

        }

        /// <summary>
        /// Decodes one SDO reply. Frames with a nonzero ProtocolCtrl are dropped before any
        /// decoding. Word objects 0x2200..0x3A02 go to their DigitalInputValue slot and to
        /// VisibleDigitalInput. Status dwords 0x60FD..0x78FD set LED colours from bits 16..19.
        /// Indices not listed are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and data pass through msg.SWAP16 or SWAP32 before they are compared or
            // decoded.
            ushort Index = msg.SWAP16(frame.sd.Index);
            byte subIdx = (byte)frame.sd.SubIndex;
            ushort lenght = msg.SWAP16(frame.sd.NumberofBytes);

            ushort wStatus = 0x00;

            if (frame.sd.ProtocolCtrl != 0)
            {
                return;
            }

            // Case order mirrors vectData; each word case updates exactly the slot that
            // Update_Input writes for the same object.
            switch (Index)
            {
                case 0x2200:
                    DigitalInputValue[0] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[0]);
                    break;
                case 0x2201:
                    DigitalInputValue[1] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[1]);
                    break;
                case 0x2202:
                    DigitalInputValue[2] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[2]);
                    break;
                // The common input word is shown but not cached, since DigitalInputValue has no
                // slot for it.
                case 0x2203:
                    wStatus = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, wStatus);
                    break;
                case 0x2A00:
                    DigitalInputValue[3] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[3]);
                    break;
                case 0x2A01:
                    DigitalInputValue[4] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[4]);
                    break;
                case 0x2A02:
                    DigitalInputValue[5] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[5]);
                    break;
                case 0x3200:
                    DigitalInputValue[6] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[6]);
                    break;
                case 0x3201:
                    DigitalInputValue[7] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[7]);
                    break;
                case 0x3202:
                    DigitalInputValue[8] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[8]);
                    break;
                case 0x3A00:
                    DigitalInputValue[9] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[9]);
                    break;
                case 0x3A01:
                    DigitalInputValue[10] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[10]);
                    break;
                case 0x3A02:
                    DigitalInputValue[11] = msg.SWAP16(frame.sd.DataWord);
                    VisibleDigitalInput(Index, DigitalInputValue[11]);
                    break;
                // Axis A status: bits 16, 17 and 18 drive LEDs 1..3, and bit 19 drives the common
                // LED. Example: 0x0005_0000 has bits 16 and 18 set, so LED1 and LED3 turn
                // LimeGreen while LED2 and the common LED turn Gray.
                case 0x60FD:
                    uint dwStatus1 = msg.SWAP32(frame.sd.DataDWord);
                    // Masking then shifting leaves 0 or 1; only zero versus nonzero is tested.
                    uint DwOFF1 = (dwStatus1 & 0x0001_0000) >> 16;

                    if (DwOFF1 != 0)
                    {
                        lblALED1.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblALED1.Background = Brushes.Gray;
                    }

                    DwOFF1 = (dwStatus1 & 0x0002_0000) >> 17;
                    if (DwOFF1 != 0)
                    {
                        lblALED2.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblALED2.Background = Brushes.Gray;
                    }

                    DwOFF1 = (dwStatus1 & 0x0004_0000) >> 18;
                    if (DwOFF1 != 0)
                    {
                        lblALED3.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblALED3.Background = Brushes.Gray;
                    }

                    // Only the axis A status word carries the common input bit; the other three
                    // axes use bits 16..18 only.
                    DwOFF1 = (dwStatus1 & 0x0008_0000) >> 19;
                    if (DwOFF1 != 0)
                    {
                        lblCommLED1.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblCommLED1.Background = Brushes.Gray;
                    }
                    break;
                // Axis B status: bits 16..18 drive lblBLED1..3, green when set and gray when
                // clear.
                case 0x68FD:
                    uint dwStatus2 = msg.SWAP32(frame.sd.DataDWord);
                    uint DwOFF2 = (dwStatus2 & 0x0001_0000) >> 16;

                    if (DwOFF2 != 0)
                    {
                        lblBLED1.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblBLED1.Background = Brushes.Gray;
                    }

                    DwOFF2 = (dwStatus2 & 0x0002_0000) >> 17;
                    if (DwOFF2 != 0)
                    {
                        lblBLED2.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblBLED2.Background = Brushes.Gray;
                    }

                    DwOFF2 = (dwStatus2 & 0x0004_0000) >> 18;
                    if (DwOFF2 != 0)
                    {
                        lblBLED3.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblBLED3.Background = Brushes.Gray;
                    }
                    break;
                // Axis C status: same bit mapping as axis B, onto lblCLED1..3.
                case 0x70FD:
                    uint dwStatus3 = msg.SWAP32(frame.sd.DataDWord);
                    uint DwOFF3 = (dwStatus3 & 0x0001_0000) >> 16;

                    if (DwOFF3 != 0)
                    {
                        lblCLED1.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblCLED1.Background = Brushes.Gray;
                    }

                    DwOFF3 = (dwStatus3 & 0x0002_0000) >> 17;
                    if (DwOFF3 != 0)
                    {
                        lblCLED2.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblCLED2.Background = Brushes.Gray;
                    }

                    DwOFF3 = (dwStatus3 & 0x0004_0000) >> 18;
                    if (DwOFF3 != 0)
                    {
                        lblCLED3.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblCLED3.Background = Brushes.Gray;
                    }
                    break;
                // Axis D status: same bit mapping as axis B, onto lblDLED1..3.
                case 0x78FD:
                    uint dwStatus4 = msg.SWAP32(frame.sd.DataDWord);
                    uint DwOFF4 = (dwStatus4 & 0x0001_0000) >> 16;

                    if (DwOFF4 != 0)
                    {
                        lblDLED1.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblDLED1.Background = Brushes.Gray;
                    }

                    DwOFF4 = (dwStatus4 & 0x0002_0000) >> 17;
                    if (DwOFF4 != 0)
                    {
                        lblDLED2.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblDLED2.Background = Brushes.Gray;
                    }

                    DwOFF4 = (dwStatus4 & 0x0004_0000) >> 18;
                    if (DwOFF4 != 0)
                    {
                        lblDLED3.Background = Brushes.LimeGreen;
                    }
                    else
                    {
                        lblDLED3.Background = Brushes.Gray;
                    }
                    break;
            }
        }

        /// <summary>
        /// Requests every object in vectData, the 13 setting words and the 4 status dwords, and
        /// picks the read size from Lenght; replies arrive asynchronously through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for (int count = 0; count < vectData.Length; count++)
            {
                if (vectData[count].Lenght == 1)
                    msg.FixedReadSdoByte(vectData[count].Index, vectData[count].SubIdx);
                else if (vectData[count].Lenght == 2)
                    msg.FixedReadSdoWord(vectData[count].Index, vectData[count].SubIdx);
                else if (vectData[count].Lenght == 4)
                    msg.fixedReadSdoDWord(vectData[count].Index, vectData[count].SubIdx);
            }
        }

        uint ResetLastBit(uint value)
        {
            return value & (0x00007FFF);//32767 & value;
        }

        uint SetLastBit(uint value)
        {
            return value | 0x00008000;//32768; //
        }

        uint ResetValue(uint value)
        {
            return value & (0x0000FF00);
        }

        uint SetValue(uint value, uint param)
        {
            return value | param;
        }

        #region drive visible set

        /// <summary>
        /// Collapses all four axis rows, sets the common row, then reopens rows from the stored
        /// nDrvFamily. With "all axes" checked, the count depends on the family; otherwise only the
        /// selected axis row opens. A family not listed in the switch shows no axis row when "all
        /// axes" is checked.
        /// </summary>
        public void SetVisiableForDrive(ushort drvType)
        {
            setVisibleAxis(0, false);
            setVisibleAxis(1, false);
            setVisibleAxis(2, false);
            setVisibleAxis(3, false);

            // Families 16, 17 and 18 hide the common input row; every other value shows it at 82
            // units.
            if (nDrvFamily == 16 || nDrvFamily == 17 || nDrvFamily == 18)
            {
                setCommonInputVisible(false);
            }
            else
            {
                setCommonInputVisible(true);
            }

            if (chkAllAxisVisible.IsChecked == true)
            {
                // Axis count by family: 16 gives 1 row, 13 and 17 give 2, 14 and 18 give 3, and 15
                // gives 4.
                switch (nDrvFamily)
                {
                    case 16:
                        setVisibleAxis(0, true);
                        break;
                    case 13:
                    case 17:
                        setVisibleAxis(0, true);
                        setVisibleAxis(1, true);
                        break;
                    case 14:
                    case 18:
                        setVisibleAxis(0, true);
                        setVisibleAxis(1, true);
                        setVisibleAxis(2, true);
                        break;
                    case 15:
                        setVisibleAxis(0, true);
                        setVisibleAxis(1, true);
                        setVisibleAxis(2, true);
                        setVisibleAxis(3, true);
                        break;
                }
            }
            else
            {
                // Uses the stored selected_Axis, so SetDriveAxis must have set a value from 0 to 3
                // for the row index to exist.
                setVisibleAxis(selected_Axis, true);
            }
        }

        /// <summary>
        /// Row 2 of InGrid holds the common input; a height of 0 collapses it without removing the
        /// controls.
        /// </summary>
        private void setCommonInputVisible(bool vis)
        {
            if (vis)
            {
                InGrid.RowDefinitions[2].Height = new GridLength(82);
            }
            else
            {
                InGrid.RowDefinitions[2].Height = new GridLength(0);
            }
        }

        /// <summary>
        /// Axis rows start at row 3, so axis 0..3 maps to rows 3..6; the shown height is 130 and
        /// the hidden height is 0.
        /// </summary>
        private void setVisibleAxis(ushort selected_Axis, bool bvisible)
        {
            if (bvisible)
            {
                InGrid.RowDefinitions[selected_Axis + 3].Height = new GridLength(130);
            }
            else
            {
                InGrid.RowDefinitions[selected_Axis + 3].Height = new GridLength(0);
            }
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Checking or unchecking "all axes" recomputes row visibility from the stored family.
        /// </summary>
        private void chkAllAxisVisible_Checked(object sender, RoutedEventArgs e)
        {
            SetVisiableForDrive(nDrvFamily);
        }

        private void chkAllAxisVisible_Unchecked(object sender, RoutedEventArgs e)
        {
            SetVisiableForDrive(nDrvFamily);
        }

        /// <summary>
        /// Packs the common input controls into one word and writes it to 0x2203 (vectData[3]). It
        /// has no fixed bit, does not cache the word, and does not refresh the controls afterwards.
        /// </summary>
        private void Update_Input1(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            ushort sum = 0;
            // Word layout: bit 15 is the button state, bits 0-7 the signal item index, and bits
            // 8-11 the filter item index (only once bUse_filter is set). Example: button on,
            // signal 5, filter 1 gives 0x8000 | 0x0005 | 0x0100 = 0x8105.
            sum = (ushort)(btComSig1.IsChecked == true ? 0x8000 : 0x0000);
            sum |= (ushort)(cbxComSig1.SelectedIndex);
            if (bUse_filter && cbxComDF1.SelectedIndex >= 0)
                sum |= (ushort)(cbxComDF1.SelectedIndex << 8);
            msg.FixedWriteSdoWord(vectData[3].Index, 0x00, sum);
        }

        /// <summary>
        /// Axis A input 1: builds the word in DigitalInputValue[0], writes it to 0x2200, and
        /// redraws the controls from it. Example: button on, signal 2, filter 3, fixed checked
        /// gives 0x8000 | 0x0002 | 0x0300 | 0x4000 = 0xC302.
        /// </summary>
        private void Update_Input2(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[0] = (ushort)(btASig1.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[0] |= (ushort)(cbxASig1.SelectedIndex);
            if (bUse_filter && cbxADF1.SelectedIndex >= 0)
                DigitalInputValue[0] |= (ushort)(cbxADF1.SelectedIndex << 8);
            // Bit 14, the fixed flag, is kept only when the signal index is below 4. For other
            // signals it is forced clear with & 0xBFFF, even if the checkbox is still checked.
            if (VisibleFixedCheckBox(cbxASig1.SelectedIndex))
            {
                if (chkAFixSig1.IsChecked == true)
                    DigitalInputValue[0] = (ushort)(DigitalInputValue[0] | 0x4000);
                else
                    DigitalInputValue[0] = (ushort)(DigitalInputValue[0] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[0] = (ushort)(DigitalInputValue[0] & 0xBFFF);
            }

            // The write goes first; the redraw then sets the selections and the enabled state of
            // the fixed box from the word just sent.
            msg.FixedWriteSdoWord(vectData[0].Index, 0, DigitalInputValue[0]);
            VisibleDigitalInput(vectData[0].Index, DigitalInputValue[0]);
        }
        /// <summary>
        /// Axis A input 2: same packing as Update_Input2, into DigitalInputValue[1], written to
        /// 0x2201.
        /// </summary>
        private void Update_Input3(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[1] = (ushort)(btASig2.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[1] |= (ushort)(cbxASig2.SelectedIndex);
            if (bUse_filter && cbxADF2.SelectedIndex >= 0)
                DigitalInputValue[1] |= (ushort)(cbxADF2.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxASig2.SelectedIndex))
            {
                if (chkAFixSig2.IsChecked == true)
                    DigitalInputValue[1] = (ushort)(DigitalInputValue[1] | 0x4000);
                else
                    DigitalInputValue[1] = (ushort)(DigitalInputValue[1] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[1] = (ushort)(DigitalInputValue[1] & 0xBFFF);
            }

            msg.FixedWriteSdoWord(vectData[1].Index, 0, DigitalInputValue[1]);
            VisibleDigitalInput(vectData[1].Index, DigitalInputValue[1]);
        }
        /// <summary>
        /// Axis A input 3: same packing, into DigitalInputValue[2], written to 0x2202.
        /// </summary>
        private void Update_Input4(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[2] = (ushort)(btASig3.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[2] |= (ushort)(cbxASig3.SelectedIndex);
            if (bUse_filter && cbxADF3.SelectedIndex >= 0)
                DigitalInputValue[2] |= (ushort)(cbxADF3.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxASig3.SelectedIndex))
            {
                if (chkAFixSig3.IsChecked == true)
                    DigitalInputValue[2] = (ushort)(DigitalInputValue[2] | 0x4000);
                else
                    DigitalInputValue[2] = (ushort)(DigitalInputValue[2] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[2] = (ushort)(DigitalInputValue[2] & 0xBFFF);
            }

            msg.FixedWriteSdoWord(vectData[2].Index, 0, DigitalInputValue[2]);
            VisibleDigitalInput(vectData[2].Index, DigitalInputValue[2]);
        }

        /// <summary>
        /// Axis B input 1: slot 3, but it writes through vectData[4] (0x2A00), because vectData[3]
        /// is the common input.
        /// </summary>
        private void Update_Input5(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[3] = (ushort)(btBSig1.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[3] |= (ushort)(cbxBSig1.SelectedIndex);
            if (bUse_filter && cbxBDF1.SelectedIndex >= 0)
                DigitalInputValue[3] |= (ushort)(cbxBDF1.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxBSig1.SelectedIndex))
            {
                if (chkBFixSig1.IsChecked == true)
                    DigitalInputValue[3] = (ushort)(DigitalInputValue[3] | 0x4000);
                else
                    DigitalInputValue[3] = (ushort)(DigitalInputValue[3] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[3] = (ushort)(DigitalInputValue[3] & 0xBFFF);
            }

            msg.FixedWriteSdoWord(vectData[4].Index, 0, DigitalInputValue[3]);
            VisibleDigitalInput(vectData[4].Index, DigitalInputValue[3]);
        }
        /// <summary>
        /// Axis B input 2: slot 4 is written to vectData[5], 0x2A01.
        /// </summary>
        private void Update_Input6(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[4] = (ushort)(btBSig2.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[4] |= (ushort)(cbxBSig2.SelectedIndex);
            if (bUse_filter && cbxBDF2.SelectedIndex >= 0)
                DigitalInputValue[4] |= (ushort)(cbxBDF2.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxBSig2.SelectedIndex))
            {
                if (chkBFixSig2.IsChecked == true)
                    DigitalInputValue[4] = (ushort)(DigitalInputValue[4] | 0x4000);
                else
                    DigitalInputValue[4] = (ushort)(DigitalInputValue[4] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[4] = (ushort)(DigitalInputValue[4] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[5].Index, 0, DigitalInputValue[4]);
            VisibleDigitalInput(vectData[5].Index, DigitalInputValue[4]);
        }
        /// <summary>
        /// Axis B input 3: slot 5 is written to vectData[6], 0x2A02.
        /// </summary>
        private void Update_Input7(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[5] = (ushort)(btBSig3.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[5] |= (ushort)(cbxBSig3.SelectedIndex);
            if (bUse_filter && cbxBDF3.SelectedIndex >= 0)
                DigitalInputValue[5] |= (ushort)(cbxBDF3.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxBSig3.SelectedIndex))
            {
                if (chkBFixSig3.IsChecked == true)
                    DigitalInputValue[5] = (ushort)(DigitalInputValue[5] | 0x4000);
                else
                    DigitalInputValue[5] = (ushort)(DigitalInputValue[5] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[5] = (ushort)(DigitalInputValue[5] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[6].Index, 0, DigitalInputValue[5]);
            VisibleDigitalInput(vectData[6].Index, DigitalInputValue[5]);
        }

        /// <summary>
        /// Axis C input 1: slot 6 is written to vectData[7], 0x3200.
        /// </summary>
        private void Update_Input8(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[6] = (ushort)(btCSig1.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[6] |= (ushort)(cbxCSig1.SelectedIndex);
            if (bUse_filter && cbxCDF1.SelectedIndex >= 0)
                DigitalInputValue[6] |= (ushort)(cbxCDF1.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxCSig1.SelectedIndex))
            {
                if (chkCFixSig1.IsChecked == true)
                    DigitalInputValue[6] = (ushort)(DigitalInputValue[6] | 0x4000);
                else
                    DigitalInputValue[6] = (ushort)(DigitalInputValue[6] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[6] = (ushort)(DigitalInputValue[6] & 0xBFFF);
            }

            msg.FixedWriteSdoWord(vectData[7].Index, 0, DigitalInputValue[6]);
            VisibleDigitalInput(vectData[7].Index, DigitalInputValue[6]);
        }
        /// <summary>
        /// Axis C input 2: slot 7 is written to vectData[8], 0x3201.
        /// </summary>
        private void Update_Input9(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[7] = (ushort)(btCSig2.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[7] |= (ushort)(cbxCSig2.SelectedIndex);
            if (bUse_filter && cbxCDF2.SelectedIndex >= 0)
                DigitalInputValue[7] |= (ushort)(cbxCDF2.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxCSig2.SelectedIndex))
            {
                if (chkCFixSig2.IsChecked == true)
                    DigitalInputValue[7] = (ushort)(DigitalInputValue[7] | 0x4000);
                else
                    DigitalInputValue[7] = (ushort)(DigitalInputValue[7] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[7] = (ushort)(DigitalInputValue[7] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[8].Index, 0, DigitalInputValue[7]);
            VisibleDigitalInput(vectData[8].Index, DigitalInputValue[7]);
        }
        /// <summary>
        /// Axis C input 3: slot 8 is written to vectData[9], 0x3202.
        /// </summary>
        private void Update_Input10(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[8] = (ushort)(btCSig3.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[8] |= (ushort)(cbxCSig3.SelectedIndex);
            if (bUse_filter && cbxCDF3.SelectedIndex >= 0)
                DigitalInputValue[8] |= (ushort)(cbxCDF3.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxCSig3.SelectedIndex))
            {
                if (chkCFixSig3.IsChecked == true)
                    DigitalInputValue[8] = (ushort)(DigitalInputValue[8] | 0x4000);
                else
                    DigitalInputValue[8] = (ushort)(DigitalInputValue[8] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[8] = (ushort)(DigitalInputValue[8] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[9].Index, 0, DigitalInputValue[8]);
            VisibleDigitalInput(vectData[9].Index, DigitalInputValue[8]);
        }

        /// <summary>
        /// Axis D input 1: slot 9 is written to vectData[10], 0x3A00.
        /// </summary>
        private void Update_Input11(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[9] = (ushort)(btDSig1.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[9] |= (ushort)(cbxDSig1.SelectedIndex);
            if (bUse_filter && cbxDDF1.SelectedIndex >= 0)
                DigitalInputValue[9] |= (ushort)(cbxDDF1.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxDSig1.SelectedIndex))
            {
                if (chkDFixSig1.IsChecked == true)
                    DigitalInputValue[9] = (ushort)(DigitalInputValue[9] | 0x4000);
                else
                    DigitalInputValue[9] = (ushort)(DigitalInputValue[9] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[9] = (ushort)(DigitalInputValue[9] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[10].Index, 0, DigitalInputValue[9]);
            VisibleDigitalInput(vectData[10].Index, DigitalInputValue[9]);
        }
        /// <summary>
        /// Axis D input 2: slot 10 is written to vectData[11], 0x3A01.
        /// </summary>
        private void Update_Input12(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[10] = (ushort)(btDSig2.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[10] |= (ushort)(cbxDSig2.SelectedIndex);
            if (bUse_filter && cbxDDF2.SelectedIndex >= 0)
                DigitalInputValue[10] |= (ushort)(cbxDDF2.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxDSig2.SelectedIndex))
            {
                if (chkDFixSig2.IsChecked == true)
                    DigitalInputValue[10] = (ushort)(DigitalInputValue[10] | 0x4000);
                else
                    DigitalInputValue[10] = (ushort)(DigitalInputValue[10] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[10] = (ushort)(DigitalInputValue[10] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[11].Index, 0, DigitalInputValue[10]);
            VisibleDigitalInput(vectData[11].Index, DigitalInputValue[10]);
        }

        /// <summary>
        /// Axis D input 3: slot 11 is written to vectData[12], 0x3A02.
        /// </summary>
        private void Update_Input13(object sender, EventArgs e)
        {
            if (!Flag_FillCmb)
                return;

            DigitalInputValue[11] = (ushort)(btDSig3.IsChecked == true ? 0x8000 : 0x0000);
            DigitalInputValue[11] |= (ushort)(cbxDSig3.SelectedIndex);
            if (bUse_filter && cbxDDF3.SelectedIndex >= 0)
                DigitalInputValue[11] |= (ushort)(cbxDDF3.SelectedIndex << 8);
            if (VisibleFixedCheckBox(cbxDSig3.SelectedIndex))
            {
                if (chkDFixSig3.IsChecked == true)
                    DigitalInputValue[11] = (ushort)(DigitalInputValue[11] | 0x4000);
                else
                    DigitalInputValue[11] = (ushort)(DigitalInputValue[11] & 0xBFFF);
            }
            else
            {
                DigitalInputValue[11] = (ushort)(DigitalInputValue[11] & 0xBFFF);
            }
            msg.FixedWriteSdoWord(vectData[12].Index, 0, DigitalInputValue[11]);
            VisibleDigitalInput(vectData[12].Index, DigitalInputValue[11]);
        }
        #endregion

        /// <summary>
        /// Reverses the Update_Input packing for one object. It selects the signal from the low
        /// byte and the filter from bits 8-11, sets the button from bit 15 and the fixed box from
        /// bit 14. The fixed box is enabled only for signal indices below 4. Indices not listed,
        /// including the status dwords, change nothing.
        /// </summary>
        private void VisibleDigitalInput(ushort Index, ushort Data)
        {
            switch (Index)
            {
                case 0x2200:
                    // Example: Data 0xC302 selects signal 2 and filter 3 (0xC3 & 0xF), checks the
                    // button (bit 15), checks the fixed box (bit 14), and enables it because 2 <
                    // 4.
                    cbxASig1.SelectedIndex = Data & 0xFF;
                    cbxADF1.SelectedIndex = (Data >> 8) & 0xF;
                    btASig1.IsChecked = (Data & 0x8000) == 0x8000;
                    chkAFixSig1.IsChecked = (Data & 0x4000) == 0x4000;
                    chkAFixSig1.IsEnabled = VisibleFixedCheckBox(cbxASig1.SelectedIndex);
                    break;
                case 0x2201:
                    cbxASig2.SelectedIndex = Data & 0xFF;
                    cbxADF2.SelectedIndex = (Data >> 8) & 0xF;
                    btASig2.IsChecked = (Data & 0x8000) == 0x8000;
                    chkAFixSig2.IsChecked = (Data & 0x4000) == 0x4000;
                    chkAFixSig2.IsEnabled = VisibleFixedCheckBox(cbxASig2.SelectedIndex);
                    break;
                case 0x2202:
                    cbxASig3.SelectedIndex = Data & 0xFF;
                    cbxADF3.SelectedIndex = (Data >> 8) & 0xF;
                    btASig3.IsChecked = (Data & 0x8000) == 0x8000;
                    chkAFixSig3.IsChecked = (Data & 0x4000) == 0x4000;
                    chkAFixSig3.IsEnabled = VisibleFixedCheckBox(cbxASig3.SelectedIndex);
                    break;
                // The common input has no fixed checkbox, so bit 14 is not read here.
                case 0x2203:
                    cbxComSig1.SelectedIndex = Data & 0xFF;
                    cbxComDF1.SelectedIndex = (Data >> 8) & 0xF;
                    btComSig1.IsChecked = (Data & 0x8000) == 0x8000;
                    break;
                case 0x2A00:
                    cbxBSig1.SelectedIndex = Data & 0xFF;
                    cbxBDF1.SelectedIndex = (Data >> 8) & 0xF;
                    btBSig1.IsChecked = (Data & 0x8000) == 0x8000;
                    chkBFixSig1.IsChecked = (Data & 0x4000) == 0x4000;
                    chkBFixSig1.IsEnabled = VisibleFixedCheckBox(cbxBSig1.SelectedIndex);
                    break;
                case 0x2A01:
                    cbxBSig2.SelectedIndex = Data & 0xFF;
                    cbxBDF2.SelectedIndex = (Data >> 8) & 0xF;
                    btBSig2.IsChecked = (Data & 0x8000) == 0x8000;
                    chkBFixSig2.IsChecked = (Data & 0x4000) == 0x4000;
                    chkBFixSig2.IsEnabled = VisibleFixedCheckBox(cbxBSig2.SelectedIndex);
                    break;
                case 0x2A02:
                    cbxBSig3.SelectedIndex = Data & 0xFF;
                    cbxBDF3.SelectedIndex = (Data >> 8) & 0xF;
                    btBSig3.IsChecked = (Data & 0x8000) == 0x8000;
                    chkBFixSig3.IsChecked = (Data & 0x4000) == 0x4000;
                    chkBFixSig3.IsEnabled = VisibleFixedCheckBox(cbxBSig3.SelectedIndex);
                    break;
                case 0x3200:
                    cbxCSig1.SelectedIndex = Data & 0xFF;
                    cbxCDF1.SelectedIndex = (Data >> 8) & 0xF;
                    btCSig1.IsChecked = (Data & 0x8000) == 0x8000;
                    chkCFixSig1.IsChecked = (Data & 0x4000) == 0x4000;
                    chkCFixSig1.IsEnabled = VisibleFixedCheckBox(cbxCSig1.SelectedIndex);
                    break;
                case 0x3201:
                    cbxCSig2.SelectedIndex = Data & 0xFF;
                    cbxCDF2.SelectedIndex = (Data >> 8) & 0xF;
                    btCSig2.IsChecked = (Data & 0x8000) == 0x8000;
                    chkCFixSig2.IsChecked = (Data & 0x4000) == 0x4000;
                    chkCFixSig2.IsEnabled = VisibleFixedCheckBox(cbxCSig2.SelectedIndex);
                    break;
                case 0x3202:
                    cbxCSig3.SelectedIndex = Data & 0xFF;
                    cbxCDF3.SelectedIndex = (Data >> 8) & 0xF;
                    btCSig3.IsChecked = (Data & 0x8000) == 0x8000;
                    chkCFixSig3.IsChecked = (Data & 0x4000) == 0x4000;
                    chkCFixSig3.IsEnabled = VisibleFixedCheckBox(cbxCSig3.SelectedIndex);
                    break;
                case 0x3A00:
                    cbxDSig1.SelectedIndex = Data & 0xFF;
                    cbxDDF1.SelectedIndex = (Data >> 8) & 0xF;
                    btDSig1.IsChecked = (Data & 0x8000) == 0x8000;
                    chkDFixSig1.IsChecked = (Data & 0x4000) == 0x4000;
                    chkDFixSig1.IsEnabled = VisibleFixedCheckBox(cbxDSig1.SelectedIndex);
                    break;
                case 0x3A01:
                    cbxDSig2.SelectedIndex = Data & 0xFF;
                    cbxDDF2.SelectedIndex = (Data >> 8) & 0xF;
                    btDSig2.IsChecked = (Data & 0x8000) == 0x8000;
                    chkDFixSig2.IsChecked = (Data & 0x4000) == 0x4000;
                    chkDFixSig2.IsEnabled = VisibleFixedCheckBox(cbxDSig2.SelectedIndex);
                    break;
                case 0x3A02:
                    cbxDSig3.SelectedIndex = Data & 0xFF;
                    cbxDDF3.SelectedIndex = (Data >> 8) & 0xF;
                    btDSig3.IsChecked = (Data & 0x8000) == 0x8000;
                    chkDFixSig3.IsChecked = (Data & 0x4000) == 0x4000;
                    chkDFixSig3.IsEnabled = VisibleFixedCheckBox(cbxDSig3.SelectedIndex);
                    break;
            }
        }

        /// <summary>
        /// Despite its name, this overload changes no visibility; it only turns on filter packing
        /// in the Update_Input handlers and is called from EnterPanel.
        /// </summary>
        public void SetVisiableForDrive()
        {
            bUse_filter = true;
        }

        /// <summary>
        /// True for signal indices below 4, which includes -1 when nothing is selected; both the
        /// fixed bit and the enabled state of the fixed checkbox depend on it.
        /// </summary>
        private bool VisibleFixedCheckBox(int selectedIndex)
        {
            if (selectedIndex < 4)
                return true;
            else
                return false;
        }

        /// <summary>
        /// One drive object: its index, its sub-index (0 for every entry here), and its size in
        /// bytes, which chooses the read call.
        /// </summary>
        private struct _OBJECT_TUNNING_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
    }
}
