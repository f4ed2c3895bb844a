/*
 * Auto-tuning panel that reads and writes twelve drive parameters as SDO words through a
 * BaseProtocol instance. Releasing a slider, changing the direction combo or toggling the online
 * checkbox writes the new value right away. Received frames pass through AddtoQueue, which drains
 * the receive queue with UpdateChartData, and CheckFrameUsb applies each frame to the matching
 * control. Starting tuning sends the AUTOTUNING command and arms a timer that rereads every
 * parameter once, four seconds later. Object indexes are stored for axis 0, and the per-axis
 * IdxOffset is masked off incoming indexes so that one table serves every axis.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Timers;
using System.Windows.Threading;

namespace SelsaVan
{
    public partial class PanelTuning : UserControl, IPanel
    {
        public PanelTuning()
        {
            InitializeComponent();

            // The timer runs OnTimedEvent after 4000 ms. It stays disabled until
            // btStartTuning_Click enables it, and OnTimedEvent turns it off again after one read,
            // so it fires once per start.
            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new ElapsedEventHandler(this.OnTimedEvent);
            timerReadParam.Interval = 4000; //millisecond
            timerReadParam.Enabled = false;

            // The default label shares the en-US case, so any culture not listed falls back to the
            // English notes and direction items.
            switch (ParserFile.Culture)
            {
                default:
                case "en-US":
                    tbNote1.Text = MessageCollection.TuningNote1_en;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_en;
                    cbxDirection.Items.Add("Positive Direction");
                    cbxDirection.Items.Add("Negative Direction");
                    break;

                case "ko-KR":
                    tbNote1.Text = MessageCollection.TuningNote1_kr;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_kr;
                    cbxDirection.Items.Add("정방향 (Positive Direction)");
                    cbxDirection.Items.Add("역방향 (Negative Direction)");
                    break;

                case "zh-CN":
                    tbNote1.Text = MessageCollection.TuningNote1_ch;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_ch;
                    cbxDirection.Items.Add("正方向 (Positive Direction)");
                    cbxDirection.Items.Add("负方向 (Negative Direction)");
                    break;
            }

            // These start values stay on screen only until ReadParameters gets its replies and
            // CheckFrameUsb overwrites them.
            trackRigidity.Minimum = 1;
            trackRigidity.Maximum = 20;
            trackRigidity.Value = 5;
            trackDistance.Minimum = 1;
            trackDistance.Maximum = 10;
            trackDistance.Value = 5;
            trackAdaptSpeed.Minimum = 1;
            trackAdaptSpeed.Maximum = 5;
            trackAdaptSpeed.Value = 2;

            txtRigidity.Text = Convert.ToString(trackRigidity.Value);
            txtDistance.Text = Convert.ToString(trackDistance.Value);
            cbxDirection.SelectedIndex = 0;

            // Each entry is a 2-byte word at sub-index 0, so ReadParameters issues ReadSdoWord for
            // all twelve. Each index here has a case in CheckFrameUsb.
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }
            vectData[0].Index = 0x2100;
            vectData[1].Index = 0x2101;
            vectData[2].Index = 0x2102;
            vectData[3].Index = 0x2103;
            vectData[4].Index = 0x2104;
            vectData[5].Index = 0x2507;
            vectData[6].Index = 0x250A;
            vectData[7].Index = 0x250E;
            vectData[8].Index = 0x2510;
            vectData[9].Index = 0x2511;
            vectData[10].Index = 0x250D;
            vectData[11].Index = 0x250F;
        }

        void CheckDriveEnabled()
        {
            // Invoke runs the update on the control's dispatcher thread, which WPF controls
            // require. Start is disabled only when DriveEnable is true and SW_SVON is false.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                delegate()
                {
                    if ((ParserFile.DriveEnable == true)&&(ParserFile.SW_SVON==false))
                    {
                        btStartTuning.IsEnabled = false;
                    }
                    else
                    {
                        btStartTuning.IsEnabled = true;
                    }
                }));
        }

        enum CommandArgTuning : ushort
        {
            RUN = 1
        }
        enum CommandCodeTuning : ushort
        {
            /// <summary>
            /// Passed to SendCmdDriveMov with argument 1 to start auto-tuning.
            /// </summary>
            AUTOTUNING = 4
        }

        #region Define Variables
        /// <summary>
        /// 0 means positive direction and 1 means negative. The value is written to object 0x2510.
        /// </summary>
        ushort ValDirection;

        /// <summary>
        /// Lenght is the size in bytes and selects ReadSdoByte (1), ReadSdoWord (2) or ReadSdoDWord
        /// (4). Any other size is skipped.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[12];

        System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);

        BaseProtocol msg = new BaseProtocol();
        ushort nDrvFamily = 0;
        /// <summary>
        /// Offset of the current axis, numAxis * 0x800. It is cleared from incoming indexes before
        /// they are matched.
        /// </summary>
        ushort IdxOffset = 0;
        #endregion

        #region Event Function
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject
        /// is set. Disabling the timer after the read makes it a one-shot.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            ReadParameters();
            timerReadParam.Enabled = false; //stop timer instance
        }

        /// <summary>
        /// Writing only on mouse release means a drag sends one SDO write. The ushort cast drops
        /// any fractional part, so 5.7 is sent as 5.
        /// </summary>
        private void trackRigidity_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x250E, 0, (ushort)trackRigidity.Value);
            txtRigidity.Text = Convert.ToString(trackRigidity.Value);
        }
        private void trackDistance_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2511, 0, (ushort)trackDistance.Value);
            txtDistance.Text = Convert.ToString(trackDistance.Value);
        }
        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }
        private void btStartTuning_Click(object sender, RoutedEventArgs e)
        {
            // The timer is armed after the command so the parameters are read back once, about 4 s
            // later.
            msg.SendCmdDriveMov((ushort)CommandCodeTuning.AUTOTUNING, 1);
            timerReadParam.Enabled = true;
        }
        private void cbxDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // Index 0 maps to 0 and every other index, including -1 when nothing is selected, maps
            // to 1.
            if (cb.SelectedIndex == 0) ValDirection = 0; else ValDirection = 1;
            msg.WriteSdoWord(0x2510, 0, ValDirection);
        }
        private void trackAdaptSpeed_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x250F, 0, (ushort)trackAdaptSpeed.Value);
            txtAdaptSpeed.Text = Convert.ToString(trackAdaptSpeed.Value);
        }
        /// <summary>
        /// Checking enables the adaptive-speed controls and writes 1 to 0x250D. Unchecking disables
        /// them and writes 0.
        /// </summary>
        private void chkOnLine_Checked(object sender, RoutedEventArgs e)
        {
            trackAdaptSpeed.IsEnabled = true;
            txtAdaptSpeed.IsEnabled = true;
            msg.WriteSdoWord(0x250D, 0, 0x1);
        }
        private void chkOnLine_Unchecked(object sender, RoutedEventArgs e)
        {
            trackAdaptSpeed.IsEnabled = false;
            txtAdaptSpeed.IsEnabled = false;
            msg.WriteSdoWord(0x250D, 0, 0x0);
        }

        #endregion

        #region MessageQueueHandle
        public FRAMEUSB DeQueueData()
        {
            return (msg.DeQueueData());
        }
        /// <summary>
        /// After queuing the frame, UpdateChartData drains the receive queue into the controls.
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
        #endregion

        #region FrameMessageProcessing
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and length are converted with SWAP16. With IdxOffset 0x800 (axis 1), an
            // incoming 0x2900 masks to 0x2100 and updates txtInertiaRatio.
            ushort Idx = msg.SWAP16(frame.sd.Index);
            byte sIdx = frame.sd.SubIndex;
            ushort len = msg.SWAP16(frame.sd.NumberofBytes);

            Idx &= (ushort)(~IdxOffset);
            // Only frames with ProtocolCtrl 0 update the display. Other frames are ignored.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Idx)
                {
                    case 0x2100: txtInertiaRatio.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;
                    case 0x2101: txtPosLoop.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;
                    case 0x2102: txtSpeedLoopG1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;
                    case 0x2103: txtSpeedLoopInt1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;
                    case 0x2104: txtTorqueCmdFilter.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;
                    case 0x2507: txtNotchFilter3.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;
                    case 0x250A: txtNotchFilter4.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord)); break;

                    case 0x250E: 
                        // The slider coerces the value into its 1-20 range, so txtRigidity shows
                        // the coerced value: a received 25 shows as 20.
                        trackRigidity.Value = msg.SWAP16(frame.sd.DataWord);
                        txtRigidity.Text = Convert.ToString(trackRigidity.Value);
                        break;
                    // The raw word becomes the combo index, so 0 selects positive and 1 selects
                    // negative, matching cbxDirection_SelectionChanged.
                    case 0x2510: cbxDirection.SelectedIndex = msg.SWAP16(frame.sd.DataWord); break;
                    case 0x2511:
                        trackDistance.Value = msg.SWAP16(frame.sd.DataWord);
                        txtDistance.Text = Convert.ToString(trackDistance.Value);
                        break;
                    case 0x250D: 
                        ushort onlineAuto = msg.SWAP16(frame.sd.DataWord); 
                        // Any non-zero value counts as online mode switched on.
                        if(onlineAuto > 0)
                        {
                            chkOnLine.IsChecked = true;
                            trackAdaptSpeed.IsEnabled = true;
                            txtAdaptSpeed.IsEnabled = true;
                        }
                        else
                        {
                            chkOnLine.IsChecked = false;
                            trackAdaptSpeed.IsEnabled = false;
                            txtAdaptSpeed.IsEnabled = false;
                        }
                        break; 
                    case 0x250F:
                        trackAdaptSpeed.Value = msg.SWAP16(frame.sd.DataWord);
                        txtAdaptSpeed.Text = Convert.ToString(trackAdaptSpeed.Value);
                        break;
                    // These four indexes are matched but change nothing, and none of them is in
                    // vectData.
                    case 0x2508: break;
                    case 0x2509: break;
                    case 0x250B: break;
                    case 0x250C: break;
                }
            }
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Sends read requests only. The replies are applied later, when the frames reach
        /// CheckFrameUsb.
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

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        public void UpdateChartData()
        {
            // The loop holds msg.lockObj while draining, so other code that takes the same lock
            // cannot change the queue in the middle of the loop.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        #endregion

        bool isActive;
        /// <summary>
        /// Entering the panel refreshes visibility and rereads the parameters. Disabling the timer
        /// cancels any pending reread after tuning.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();
            timerReadParam.Enabled = false;
        }

        public void ExitPanel()
        {
            isActive = false;
            timerReadParam.Enabled = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        #region Another Functions
        /// <summary>
        /// Masks the axis offset the same way as CheckFrameUsb, so every axis's copy of a listed
        /// object matches: 0x2D0E with offset 0x800 becomes 0x250E.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)(~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }



        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // Each axis gets a 0x800-wide block of indexes, so axis 2 gives 0x1000. The ushort
            // cast wraps from axis 32 upward.
            IdxOffset = (ushort)(numAxis * 0x800);
            lblAxis.Content = "(" + Axis + ")";
            ReadParameters(); //Read parameters information
        }
        public void SetVisiableForDrive()
        {
            // Both labels start collapsed. Only the listed drive families show lblAxis again.
            lblAxis.Visibility = Visibility.Collapsed;
            tbNote2.Visibility = Visibility.Collapsed;
            switch ((DriverType)nDrvFamily)
            {
                case DriverType.SV_iS5_Simple_X:
                    lblAxis.Visibility = Visibility.Visible;
                    break;
                case DriverType.SV_iSV_L:
                    ushort nAxis = 0;
                    if (ParserFile.DriveName != null)
                    {
                        try
                        {
                            // The three characters from position 6 of DriveName must parse to 4 or
                            // less to show tbNote2. A name that is too short or not numeric there
                            // throws, the empty catch swallows it, and the note stays hidden.
                            nAxis = Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                            if(nAxis <= 4)
                                tbNote2.Visibility = Visibility.Visible;
                        }
                        catch { }
                    }
                    break;
                case DriverType.SV_iSV_A:
                case DriverType.SV_iSV_AW:
                case DriverType.SV_iSV_DL:
                    lblAxis.Visibility = Visibility.Visible;
                    break;
            }
        }

        #endregion
    }
}
