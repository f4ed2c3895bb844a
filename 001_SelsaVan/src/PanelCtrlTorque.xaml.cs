/*
 * Implements a WPF panel for viewing and editing a servo drive's torque-control objects, which it
 * reads and writes as SDO requests through one BaseProtocol instance, msg. EnterPanel fills the
 * combo boxes, sets per-drive visibility, reads every listed object once, and starts a 250 ms
 * timer that keeps polling the live values until ExitPanel stops it. Outside code takes outgoing
 * frames with DeQueueData and hands replies back through AddtoQueue. Those replies are drained
 * into CheckFrameUsb, which strips the axis offset from each index and writes the value into the
 * matching control. User edits in text boxes, combo boxes and toggle buttons go straight back out
 * as SDO writes, and the PCL/NCL buttons rebuild their word from the last 0x211F value that was
 * read.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Timers;

namespace SelsaVan
{
    public partial class PanelCtrlTorque : UserControl, IPanel
    {
        /// <summary>
        /// Describes one drive object: its index, sub-index and byte size. ReadParameters uses the
        /// size to choose a byte, word or dword read, and skips any entry whose size is not 1, 2 or
        /// 4.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public Byte SubIdx;
            public UInt16 Lenght;
        }

        /// <summary>
        /// Entries 0–12 hold configuration objects that are read once on entry or on an axis
        /// change. Entries 13–18 hold live values and status words, which OnTimedEvent polls by
        /// position, so the order of those six entries must not change.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[19];

        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        bool isActive = false;
        /// <summary>
        /// nDrvFamily selects the visibility layout in SetVisiableForDrive. IdxOffset is the
        /// per-axis index offset that SetDriveAxis sets and that incoming indexes are masked
        /// against.
        /// </summary>
        UInt16 nDrvFamily = 0, IdxOffset = 0;
        System.Timers.Timer timerReadToq = new System.Timers.Timer(250);

        public PanelCtrlTorque()
        {
            InitializeComponent();

            //0x6071
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x6071;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;

            // Each SetRange call links a text box to its object's index and sub-index and gives
            // the allowed range. KeyDown handlers read that index and sub-index back when writing.
            // Entries 3 and 5 have no text box because combo boxes edit them.
            txtTargetTorque.SetRangeSWord(vectData[0].Index, vectData[0].SubIdx, -5000, 5000);

            //0x6087
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x6087;
            vectData[1].Lenght = 4;
            vectData[1].SubIdx = 0;

            txtTorqueSlope.SetRangeDWord(vectData[1].Index, vectData[1].SubIdx, 0, Int32.MaxValue);

            //0x60B2
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x60b2;
            vectData[2].Lenght = 4;
            vectData[2].SubIdx = 0;

            txtTorqueOffset.SetRangeSWord(vectData[2].Index, vectData[2].SubIdx, -5000, 5000);

            //0x230d
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x230d;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0;

            //0x230e
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x230e;
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = 0;

            txtSpdLmt.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 0, 6000);

            //0x2110
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2110;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0;

            //0x60E0
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x60e0;
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0;

            txtPosTqLmt.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 0, 5000);

            //0x60E1
            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x60e1;
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0;

            txtNegTqLmt.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 0, 5000);

            //0x6072
            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x6072;
            vectData[8].Lenght = 2;
            vectData[8].SubIdx = 0;

            txtMaxTqLmt.SetRangeWord(vectData[8].Index, vectData[8].SubIdx, 0, 5000);

            //0x2111
            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x2111;
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0;

            txtExPosTqLmt.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 0, 5000);

            //0x2112
            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2112;
            vectData[10].Lenght = 2;
            vectData[10].SubIdx = 0;

            txtExNegTqLmt.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 0, 5000);

            //0x221C
            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x221c;
            vectData[11].Lenght = 2;
            vectData[11].SubIdx = 0;

            txtAnTqLmtScale.SetRangeSWord(vectData[11].Index, vectData[11].SubIdx, -1000, 1000);

            //0x221D
            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x221d;
            vectData[12].Lenght = 2;
            vectData[12].SubIdx = 0;

            txtAnTqLmtOffset.SetRangeSWord(vectData[12].Index, vectData[12].SubIdx, -1000, 1000);

            //0x6077
            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x6077;
            vectData[13].Lenght = 2;
            vectData[13].SubIdx = 0;

            //0x6074
            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x6074;
            vectData[14].Lenght = 2;
            vectData[14].SubIdx = 0;

            //0x6064
            vectData[15] = new _OBJECT_TUNINNG_();
            vectData[15].Index = 0x6064;
            vectData[15].Lenght = 4;
            vectData[15].SubIdx = 0;

            //0x2600
            vectData[16] = new _OBJECT_TUNINNG_();
            vectData[16].Index = 0x2600;
            vectData[16].SubIdx = 0;
            vectData[16].Lenght = 2;

            //2121
            vectData[17] = new _OBJECT_TUNINNG_();
            vectData[17].Index = 0x2121;
            vectData[17].SubIdx = 0;
            vectData[17].Lenght = 2;

            //0x211F
            vectData[18] = new _OBJECT_TUNINNG_();
            vectData[18].Index = 0x211f;
            vectData[18].SubIdx = 0;
            vectData[18].Lenght = 2;

            // The Elapsed event of a System.Timers.Timer fires on a thread-pool thread, not the UI
            // thread, and the timer stays off until EnableTimer runs.
            timerReadToq = new System.Timers.Timer();
            timerReadToq.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timerReadToq.Interval = 250;
            timerReadToq.Enabled = false;

            // Chooses the note texts by the culture string from ParserFile, and falls back to
            // English for any other value.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    tbNote1.Text = MessageCollection.PTPNote1_kr;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_kr;
                    break;
                case "zh-CN":
                    tbNote1.Text = MessageCollection.PTPNote1_ch;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_ch;
                    break;
                default:
                    tbNote1.Text = MessageCollection.PTPNote1_en;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_en;
                    break;
            }
        }

        private void ServoOff()
        {
        }

        /// <summary>
        /// Called last in EnterPanel, so polling starts only after the full parameter read has been
        /// requested.
        /// </summary>
        private void EnableTimer()
        {
            {
                timerReadToq.Enabled = true;
                timerReadToq.Start();
            }
        }

        private void DisableTimer()
        {
            timerReadToq.Enabled = false;
            timerReadToq.Stop();
        }

        /// <summary>
        /// Requests every object in vectData in array order, which includes the live-value entries.
        /// The replies come back later through AddtoQueue and CheckFrameUsb, not as return values
        /// here.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// Holds the last 0x211F word read from the drive, starting at 0. The PCL/NCL toggle
        /// handlers set or clear one bit in this cached value and write the result back, so a stale
        /// cache also changes the other bits that are written.
        /// </summary>
        ushort val_0x211F = 0;

        /// <summary>
        /// Hands the next outgoing frame from msg to the caller, which does the actual transfer.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Stores a received frame and then processes the whole receive queue at once. Because that
        /// path sets WPF control properties, this method must be called on the UI thread.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Only frames whose ProtocolCtrl is 0 are applied. Any other frame, or any index not
        /// listed in the switch, is ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and number fields arrive byte-swapped, so SWAP16 converts them before any
            // comparison is made.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            Byte SubIndex = frame.sd.SubIndex;
            UInt16 ObjectLenght = msg.SWAP16(frame.sd.NumberofBytes);
            // Removes the axis offset so one set of case labels serves every axis. For example,
            // with numAxis 1 the offset is 0x800, and a reply for 0x6871 masks to 0x6071.
            Index = (UInt16)((UInt16)Index & ~IdxOffset);

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Index)
                {
                    case 0x6071:
                        // Signed objects are decoded with SWAPI16, so a raw 0xFF9C shows as -100
                        // rather than 65436.
                        txtTargetTorque.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x6087:
                        txtTorqueSlope.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x60b2:
                        txtTorqueOffset.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x230d:
                        // Setting SelectedIndex from a read raises SelectionChanged when the index
                        // changes, and that handler writes the same value back to 0x230d.
                        cbxSpdLmtFunc.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x230e:
                        txtSpdLmt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2110:
                        cbxTqLmtFunc.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x60e0:
                        txtPosTqLmt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x60e1:
                        txtNegTqLmt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x6072:
                        txtMaxTqLmt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2111:
                        txtExPosTqLmt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2112:
                        txtExNegTqLmt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x221c:
                        txtAnTqLmtScale.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x221d:
                        txtAnTqLmtOffset.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case 0x6077:
                        // The raw value is shown in tenths. For example, a raw 123 is displayed as
                        // 12.3, and a raw -50 as -5.
                        txtTorqueActualValue.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
                        break;
                    case 0x6074:
                        txtTorqueDemandTorque.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
                        break;
                    case 0x2600:
                        txtSpdActualValue.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x6064:
                        txtPosActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2121: //TLMT
                        UInt16 val_0x2121 = msg.SWAP16(frame.sd.DataWord);
                        // Bit 5 (mask 0x20) lights the TLMT indicator. For example, 0x0025 has
                        // that bit set and turns it green, while 0x0005 turns it gray.
                        if (((val_0x2121 & 0x20) >> 5) == 1)
                        {
                            txtSignaTLMT.Background = Brushes.LightGreen;
                        }
                        else
                        {
                            txtSignaTLMT.Background = Brushes.LightGray;
                        }
                        break;
                    case 0x211f: //NCL, PCL
                        // The value is cached before the indicators are updated so that later
                        // PCL/NCL toggles start from the latest read word.
                        val_0x211F = msg.SWAP16(frame.sd.DataWord);
                        // Bit 6 (0x40) drives the PCL indicator and bit 7 (0x80) drives the NCL
                        // indicator. For example, 0x1080 shows NCL green and PCL gray.
                        if ((val_0x211F & 0x40) == 0x40)
                        {
                            txtSignaPCL.Background = Brushes.LightGreen;
                        }
                        else
                        {
                            txtSignaPCL.Background = Brushes.LightGray;
                        }
                        if ((val_0x211F & 0x80) == 0x80)
                        {
                            txtSignaNCL.Background = Brushes.LightGreen;
                        }
                        else
                        {
                            txtSignaNCL.Background = Brushes.LightGray;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Only re-requests all parameters. It does not reset the controls or start the timer.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Holds msg.lockObj while draining, and takes the count once at the start so the loop
        /// handles exactly the frames queued at that moment. An empty queue does nothing.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                int count = msg.queueRcvReq.nCount();
                for (int i = 0; i < count; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// InitControl must run before ReadParameters so the combo boxes already contain items when
        /// the 0x230d and 0x2110 replies set their SelectedIndex. SetVisiableForDrive depends on
        /// the family passed earlier to SetDriveFamily.
        /// </summary>
        public void EnterPanel()
        {
            InitControl();
            SetVisiableForDrive();
            isActive = true;
            ReadParameters();
            EnableTimer();
        }

        private void InitControl()
        {
            // Clearing the items sets SelectedIndex to -1, which fires SelectionChanged; an empty
            // selection is not written to the drive.
            cbxSpdLmtFunc.Items.Clear();
            cbxTqLmtFunc.Items.Clear();

            // Each combo item's position is the function code that is written. The Korean branch
            // changes only the text, not the order.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    cbxSpdLmtFunc.Items.Add("속도 제한값(0x230E)");
                    cbxSpdLmtFunc.Items.Add("모터 최대 속도");
                    cbxTqLmtFunc.Items.Add("내부 토크 제한 1");
                    cbxTqLmtFunc.Items.Add("내부 토크 제한 2");
                    cbxTqLmtFunc.Items.Add("외부 토크 제한");
                    cbxTqLmtFunc.Items.Add("내부/외부 토크 제한");
                    cbxTqLmtFunc.Items.Add("아날로그 토크 제한");
                    break;
                case "zh-CN":
                    cbxSpdLmtFunc.Items.Add("Speed Limit Value(0x230E)");
                    cbxSpdLmtFunc.Items.Add("Maximum Motor Speed");
                    cbxTqLmtFunc.Items.Add("Internal torque limit 1");
                    cbxTqLmtFunc.Items.Add("Internal torque limit 2");
                    cbxTqLmtFunc.Items.Add("External torque limit");
                    cbxTqLmtFunc.Items.Add("Internal and external torque limit");
                    cbxTqLmtFunc.Items.Add("Analog torque limit");
                    break;
                default:
                    cbxSpdLmtFunc.Items.Add("Speed Limit Value(0x230E)");
                    cbxSpdLmtFunc.Items.Add("Maximum Motor Speed");
                    cbxTqLmtFunc.Items.Add("Internal torque limit 1");
                    cbxTqLmtFunc.Items.Add("Internal torque limit 2");
                    cbxTqLmtFunc.Items.Add("External torque limit");
                    cbxTqLmtFunc.Items.Add("Internal and external torque limit");
                    cbxTqLmtFunc.Items.Add("Analog torque limit");
                    break;
            }
        }

        /// <summary>
        /// Stops polling but leaves already queued frames in msg; ClearQueue empties those
        /// separately.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            ServoOff();
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Applies the same offset mask as CheckFrameUsb and then searches all 19 entries. For
        /// example, with offset 0x800, index 0x6877 matches entry 13 (0x6077) and returns true,
        /// while an index not in vectData returns false.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index = (UInt16)((UInt16)index & ~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Empties the queues held by msg, so replies still pending from earlier requests no longer
        /// reach CheckFrameUsb.
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Each axis step adds 0x800 to the offset: axis 0 gives 0, and axis 2 gives 0x1000. All
        /// parameters are read again so the controls show the newly selected axis.
        /// </summary>
        public void SetDriveAxis(UInt16 numAxis, String Axis)
        {
            IdxOffset = (UInt16)(numAxis * 0x800);
            lblAxis.Content = "(" + Axis + ")";

            ReadParameters();
        }

        /// <summary>
        /// Both optional elements are hidden first, and only the matching family shows one again.
        /// Families 4, 13, 14 and 15 show the axis label, and every other family except 12 shows
        /// neither element.
        /// </summary>
        public void SetVisiableForDrive()
        {
            lblAxis.Visibility = System.Windows.Visibility.Hidden;
            tbNote2.Visibility = System.Windows.Visibility.Hidden;
            switch (nDrvFamily)
            {
                case 12:
                    {
                        UInt16 axisNo = 0;
                        if(ParserFile.DriveName != null)
                        {
                            try
                            {
                                // Reads three characters starting at position 6 of DriveName as an
                                // axis count. For example, "004" there gives 4, which shows the
                                // note. A name that is too short or has non-digits throws, the
                                // empty catch ignores the error, and the note stays hidden.
                                axisNo = System.Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                                if (axisNo <= 4)
                                    tbNote2.Visibility = System.Windows.Visibility.Visible;
                            }
                            catch
                            {
                            }
                        }
                    }
                    break;
                case 4:
                case 13:
                case 14:
                case 15:
                    lblAxis.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Selects the whole text when a box gets focus, so typing replaces the value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
            (sender as TextBox).Focus();
        }

        private static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);
            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = System.DateTime.Now;
            }
            return System.DateTime.Now;
        }

        private void CheckDriveEnabled()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
            delegate ()
            {
                if (ParserFile.DriveEnable && !ParserFile.SW_SVON)
                {
                    btPCL.IsEnabled = btNCL.IsEnabled = btServoOn.IsEnabled = btServoOff.IsEnabled = false;
                }
                else
                {
                    btPCL.IsEnabled = btNCL.IsEnabled = btServoOn.IsEnabled = btServoOff.IsEnabled = true;
                }
            }
            ));
        }

        #region Event
	    /// <summary>
	    /// Requests the six live values only when the send queue is empty, so slow replies cannot
	    /// make requests pile up on every 250 ms tick.
	    /// </summary>
	    private void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
	    {
            if (msg.queueSendReq.nCount() < 1)
            {
                msg.ReadSdoWord(vectData[13].Index, vectData[13].SubIdx);
                msg.ReadSdoWord(vectData[14].Index, vectData[14].SubIdx);
                msg.ReadSdoWord(vectData[15].Index, vectData[15].SubIdx);
                msg.ReadSdoWord(vectData[16].Index, vectData[16].SubIdx);
                msg.ReadSdoWord(vectData[17].Index, vectData[17].SubIdx);
                msg.ReadSdoWord(vectData[18].Index, vectData[18].SubIdx);
            }
	    }

        /// <summary>
        /// Code 0 enables the speed-limit value box and code 1 disables it. Any other index leaves
        /// the box as it was.
        /// </summary>
        private void cbxSpdLmtFunc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cbxSpdLmtFunc.SelectedIndex)
            {
                case 0:
                    txtSpdLmt.IsEnabled = true;
                    break;
                case 1:
                    txtSpdLmt.IsEnabled = false;
                    break;
                default:
                    break;
            }
            // The selected index is written as the function code, so item order in InitControl
            // must match the drive's codes. An empty selection (-1) is not written.
            if (cbxSpdLmtFunc.SelectedIndex >= 0)
                msg.WriteSdoWord(vectData[3].Index, vectData[3].SubIdx, (ushort)cbxSpdLmtFunc.SelectedIndex);
        }

        private void cbxTqLmtFunc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // All seven limit groups are hidden first so that switching codes never leaves an
            // earlier group showing. Code 0 shows positive, negative and max; 1 shows max only; 2
            // shows the two external limits; 3 shows the internal and external pairs; 4 shows the
            // analog scale and offset.
            stpPosLmt.Visibility = stpNegLmt.Visibility = stpMaxLmt.Visibility = stpExPosLmt.Visibility = stpExNegLmt.Visibility = stpAnLmtScale.Visibility = stpAnLmtOffset.Visibility = System.Windows.Visibility.Hidden;
            switch (cbxTqLmtFunc.SelectedIndex)
            {
                case 0:
                    stpPosLmt.Visibility = stpNegLmt.Visibility = stpMaxLmt.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 1:
                    stpMaxLmt.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 2:
                    stpExPosLmt.Visibility = stpExNegLmt.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 3:
                    stpPosLmt.Visibility = stpNegLmt.Visibility = stpExPosLmt.Visibility = stpExNegLmt.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 4:
                    stpAnLmtScale.Visibility = stpAnLmtOffset.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }
            // The index is written to 0x2110 as the function code, and the cleared state (-1) is
            // skipped.
            if (cbxTqLmtFunc.SelectedIndex >= 0)
                msg.WriteSdoWord(vectData[5].Index, vectData[5].SubIdx, (ushort)cbxTqLmtFunc.SelectedIndex);
        }

        /// <summary>
        /// Locks the speed-limit function box while the servo is on. It writes 4 to 0x6060 and
        /// 0x1000 to 0x211F, then reads 0x211F back so the indicators and val_0x211F match the
        /// drive.
        /// </summary>
        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            bdSPDLmtFunc.IsEnabled = false;
            msg.WriteSdoByte(0x6060, 0, 0x4);
            msg.WriteSdoWord(0x211F, 0, 0x1000);
            msg.ReadSdoWord(vectData[18].Index, vectData[18].SubIdx);
        }

        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            // Writing 0 clears every bit of 0x211F, including the PCL and NCL bits, and the
            // read-back that follows updates the cached word.
            msg.WriteSdoWord(0x211F, 0, 0x0000);
            bdSPDLmtFunc.IsEnabled = true;
            msg.ReadSdoWord(vectData[18].Index, vectData[18].SubIdx);
        }

        private void btNCL_Checked(object sender, RoutedEventArgs e)
        {
            // Sets only bit 7 on the cached word. For example, a cached 0x1000 is written as
            // 0x1080.
            msg.WriteSdoWord(0x211F, 0, (UInt16)(val_0x211F | 0x0080));
            btNCL.Background = Brushes.LightGreen;
        }

        private void btNCL_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears only bit 7. For example, a cached 0x10C0 is written as 0x1040.
            msg.WriteSdoWord(0x211F, 0, (UInt16)(val_0x211F & ~0x0080));
            btNCL.Background = Brushes.LightGray;
        }

        private void btPCL_Checked(object sender, RoutedEventArgs e)
        {
            // Sets only bit 6. For example, a cached 0x1000 is written as 0x1040.
            msg.WriteSdoWord(0x211F, 0, (UInt16)(val_0x211F | 0x0040));
            btPCL.Background = Brushes.LightGreen;
        }

        private void btPCL_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears only bit 6. For example, a cached 0x10C0 is written as 0x1080.
            msg.WriteSdoWord(0x211F, 0, (UInt16)(val_0x211F & ~0x0040));
            btPCL.Background = Brushes.LightGray;
        }

        private void txtTargetTorque_KeyDown(object sender, KeyEventArgs e)
        {
            // A write is sent only when IsChanged reports a new value, so keys that leave the
            // value unchanged send nothing.
            if(txtTargetTorque.IsChanged())
            {
                // Casting the signed value to ushort keeps its two's-complement bits. For example,
                // -100 is sent as 0xFF9C, which CheckFrameUsb decodes back to -100.
                msg.WriteSdoWord(txtTargetTorque.Index, txtTargetTorque.SubIdx, (ushort)(txtTargetTorque.oprVal.DATA16S));
            }
        }

        private void txtTorqueSlope_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueSlope.IsChanged())
            {
                // The slope is sent as a full 32-bit write, matching the 4-byte size of entry 1.
                msg.WriteSdoDWord(txtTorqueSlope.Index, txtTorqueSlope.SubIdx, (txtTorqueSlope.oprVal.DATA32));
            }
        }
    
        private void txtTorqueOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueOffset.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueOffset.Index, txtTorqueOffset.SubIdx, (ushort)(txtTorqueOffset.oprVal.DATA16S));
            }
        }

        private void txtSpdLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSpdLmt.IsChanged())
            {
                // Unsigned word objects send DATA16 without a cast. The limits set in the
                // constructor, such as 0–6000 here, bound what the box accepts.
                msg.WriteSdoWord(txtSpdLmt.Index, txtSpdLmt.SubIdx, txtSpdLmt.oprVal.DATA16);
            }
        }
    
        private void txtPosTqLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPosTqLmt.IsChanged())
            {
                msg.WriteSdoWord(txtPosTqLmt.Index, txtPosTqLmt.SubIdx, txtPosTqLmt.oprVal.DATA16);
            }
        }

        private void txtNegTqLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtNegTqLmt.IsChanged())
            {
                msg.WriteSdoWord(txtNegTqLmt.Index, txtNegTqLmt.SubIdx, txtNegTqLmt.oprVal.DATA16);
            }
        }

        private void txtMaxTqLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMaxTqLmt.IsChanged())
            {
                msg.WriteSdoWord(txtMaxTqLmt.Index, txtMaxTqLmt.SubIdx, txtMaxTqLmt.oprVal.DATA16);
            }
        }

        private void txtExPosTqLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtExPosTqLmt.IsChanged())
            {
                msg.WriteSdoWord(txtExPosTqLmt.Index, txtExPosTqLmt.SubIdx, txtExPosTqLmt.oprVal.DATA16);
            }
        }

        private void txtExNegTqLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtExNegTqLmt.IsChanged())
            {
                msg.WriteSdoWord(txtExNegTqLmt.Index, txtExNegTqLmt.SubIdx, txtExNegTqLmt.oprVal.DATA16);
            }
        }

        private void txtAnTqLmtScale_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnTqLmtScale.IsChanged())
            {
                // The analog scale is signed within -1000..1000, so it uses the same
                // two's-complement cast as the target torque.
                msg.WriteSdoWord(txtAnTqLmtScale.Index, txtAnTqLmtScale.SubIdx, (ushort)(txtAnTqLmtScale.oprVal.DATA16S));
            }
        }

        private void txtAnTqLmtOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnTqLmtOffset.IsChanged())
            {
                msg.WriteSdoWord(txtAnTqLmtOffset.Index, txtAnTqLmtOffset.SubIdx, (ushort)(txtAnTqLmtOffset.oprVal.DATA16S));
            }
        }
    
        #endregion
    }
}
