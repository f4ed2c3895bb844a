/*
 * A WPF user control for jogging one drive axis by hand. Jog buttons send commands through a
 * single BaseProtocol instance, and text boxes and sliders write 16-bit parameters. A timer polls
 * two feedback objects every two seconds. Replies handed in through AddtoQueue are drained from
 * the receive queue under msg.lockObj. CheckFrameUsb routes each read response by object index,
 * with the axis offset masked off, to its box, slider or checkbox. The parent drives the
 * lifecycle: EnterPanel reads every parameter and starts polling, and ExitPanel stops the jog,
 * sends servo-off and stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// A plain holder for one object entry's descriptive strings. All string fields start as empty
    /// strings rather than null, and subObject stays null until something assigns it.
    /// </summary>
    public class ObjectIndx
    {
        public string Index = "", Name = "", Type = "", AccessRW = "";
        public string CurrentValue = "", DefaultValue = "", DefaultValueDec = "";
        public ushort nSubItems = 0;
        public string Comment = "", MaxValue = "", MinValue = "", ParamSet = "";
        public  SubItem[] subObject;
        
        public ObjectIndx()
        {

        }

        ~ObjectIndx()
        {
        }
    }

    /// <summary>
    /// Holds a device's name, product code and revision, which start as empty strings and zero.
    /// </summary>
    public class DeviceInfo
    {
        public string DeviceName="", ProductCode="";
        public int Revision = 0;
      
        public DeviceInfo()
        {

        }
        ~DeviceInfo()
        {

        }
    }
    /// <summary>
    /// Interaction logic for PanelManual.xaml
    /// </summary>
    public partial class PanelManual : UserControl, IPanel
    {
        #region Comment
        // Command DRIVE
        private enum CommandManual : ushort
        {
            /// <summary>
            /// The first argument of SendCmdDriveMov for every jog action in this control.
            /// </summary>
            MANUALJOG = 1,
        };

        /// <summary>
        /// The second argument of SendCmdDriveMov, selecting which jog action the MANUALJOG command
        /// performs.
        /// </summary>
        private enum CommandArgManualJog : ushort
        {
            SERVOON = 1,
            SERVOOFF = 2,
            ROTATEPOS = 3,
            ROTATENEG = 4,
            STOP = 5,
        };

        /// <summary>
        /// Describes one parameter object. ReadParameters uses Lenght in bytes to choose the read
        /// width, and only 1, 2 and 4 produce a read.
        /// </summary>
        struct _OBJECT_TUNINNG_
	    {
            public UInt16 Index;
            public Byte   SubIdx;
            public UInt16 Lenght;
	    };

        private bool isActive = false;
        private bool isMovingFwd = false;
        private bool isMovingBack = false;
        /// <summary>
        /// The constructor fills this table. Entries 0–3 are the four editable parameters tied to
        /// the text boxes and sliders, and entry 4 is the servo-lock object. Entries 5 and 6 are
        /// the feedback objects the timer polls. isObjectListed also searches this table to decide
        /// whether an index belongs to this panel.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimedEvent does not run
        /// on the UI thread.
        /// </summary>
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(2000);
        
        private UInt16 nDrvFamily = 0;
        /// <summary>
        /// Set by SetDriveAxis to numAxis * 0x0800 and masked off incoming indexes. For example,
        /// with axis 1 the offset is 0x0800, so a reply for 0x2B00 becomes 0x2B00 &amp; ~0x0800 =
        /// 0x2300 and is matched as the speed object.
        /// </summary>
        private UInt16 IdxOffset = 0;

        #endregion

        #region Initial

        public PanelManual()
        {
            // Must run first, because every named control used below is created here.
            InitializeComponent();
            // The timer stays disabled until EnterPanel calls EnableTimer, so nothing is polled
            // while the panel is inactive.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 2000;
            timerReadPos.Enabled = false;
            // default:
            trackSpeedBar.Minimum = 0;
            trackSpeedBar.Maximum = 10000;
            trackSpeedBar.Value = 100;
            trackAccTime.Minimum = 0;
            trackAccTime.Maximum = 10000;
            trackAccTime.Value = 200;
            trackDecTime.Minimum = 0;
            trackDecTime.Maximum = 10000;
            trackDecTime.Value = 200;
            trackSCurve.Minimum = 0;
            trackSCurve.Maximum = 1000;
            trackSCurve.Value = 100;

            // Copies the starting slider values into the text boxes so both controls agree before
            // any reply from the drive arrives.
            txtSetSpeed.tb.Text = Convert.ToString(trackSpeedBar.Value);
            txtSetAcc.tb.Text = Convert.ToString(trackAccTime.Value);
            txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
            txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);
            
            // SetRangeWord binds the text box to an object index, subindex and limits. The KeyDown
            // handlers later read Index and SubIdx back from the box rather than from this table.
            vectData[0].Index = 0x2300;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0x00;
            txtSetSpeed.SetRangeWord(vectData[0].Index, vectData[0].SubIdx,
                (ushort)trackSpeedBar.Minimum, (ushort)trackSpeedBar.Maximum);

            vectData[1].Index = 0x2301;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0x00;
            txtSetAcc.SetRangeWord(vectData[1].Index, vectData[1].SubIdx,
                (ushort)trackAccTime.Minimum, (ushort)trackAccTime.Maximum);

            vectData[2].Index = 0x2302;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0x00;
            txtSetDec.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 
                (ushort)trackDecTime.Minimum, (ushort)trackDecTime.Maximum);

            vectData[3].Index = 0x2303;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0x00;
            txtSetCurve.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 
                (ushort)trackSCurve.Minimum, (ushort)trackSCurve.Maximum);

            // Entries 4–6 have no text box. Entry 6 is four bytes long, so ReadParameters reads it
            // as a double word.
            vectData[4].Index = 0x2311;
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = 0x00;

            vectData[5].Index = 0x2600;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0x00;

            vectData[6].Index = 0x6064;
            vectData[6].Lenght = 4;
            vectData[6].SubIdx = 0x00;

            // Only two cultures get their own note texts, and any other culture falls back to
            // English.
            switch (ParserFile.Culture)
            {
                case ("ko-KR"):
                    {
                        tbNote1.Text = MessageCollection.PTPNote1_kr;
                        tbNote2.Text = MessageCollection.ManualJog_Note1_kr;
                        break;
                    }
                case ("zh-CN"):
                    {
                        tbNote1.Text = MessageCollection.PTPNote1_ch;
                        tbNote2.Text = MessageCollection.ManualJog_Note1_ch;
                        break;
                    }
                default:
                    {
                        tbNote1.Text = MessageCollection.PTPNote1_en;
                        tbNote2.Text = MessageCollection.ManualJog_Note1_en;
                        break;
                    }
            }
        }

        void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Polling is skipped while two or more requests are already waiting to be sent. This
            // keeps a slow link from piling up reads every two seconds.
            if (msg.queueSendReq.nCount() < 2)
            {
                msg.ReadSdoDWord(vectData[5].Index, vectData[5].SubIdx);
                msg.ReadSdoDWord(vectData[6].Index, vectData[6].SubIdx);
            }
        }
        #endregion

        #region Event from GUI controls

        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)(CommandManual.MANUALJOG),
                (ushort)CommandArgManualJog.SERVOON);
        }

        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)(CommandManual.MANUALJOG),
                (ushort)CommandArgManualJog.SERVOOFF);
            // After the explicit servo-off, ServoOff sends STOP and then a second SERVOOFF.
            ServoOff();
        }

        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        private void txtSetSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            // Runs on every key press, and the write happens only when IsChanged reports a new
            // value. The slider is then moved to the written value so both controls stay in step.
            if (txtSetSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, txtSetSpeed.oprVal.DATA16);
                trackSpeedBar.Value = txtSetSpeed.oprVal.DATA16;
            }
        }

        private void txtSetAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetAcc.IsChanged())
            {
                msg.WriteSdoWord(txtSetAcc.Index, txtSetAcc.SubIdx, txtSetAcc.oprVal.DATA16);
                trackAccTime.Value = txtSetAcc.oprVal.DATA16;
            }
        }

        private void txtSetDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetDec.IsChanged())
            {
                msg.WriteSdoWord(txtSetDec.Index, txtSetDec.SubIdx, txtSetDec.oprVal.DATA16);
                trackDecTime.Value = txtSetDec.oprVal.DATA16;
            }
        }
        private void txtSetCurve_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetCurve.IsChanged())
            {
                msg.WriteSdoWord(txtSetCurve.Index, txtSetCurve.SubIdx, txtSetCurve.oprVal.DATA16);
                trackSCurve.Value = txtSetCurve.oprVal.DATA16;
            }
        }

        /// <summary>
        /// Writes only when the mouse is released, so a drag sends one write instead of one per
        /// movement. The cast truncates any fraction, so a value of 150.7 writes 150 while the text
        /// box shows "150.7".
        /// </summary>
        private void trackSpeedBar_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2300, 0x00, (ushort)trackSpeedBar.Value);
            txtSetSpeed.tb.Text = Convert.ToString(trackSpeedBar.Value);
        }

        private void trackAccTime_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2301, 0x00, (ushort)trackAccTime.Value);
            txtSetAcc.tb.Text = Convert.ToString(trackAccTime.Value);
        }

        private void trackDecTime_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2302, 0x00, (ushort)trackDecTime.Value);
            txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
        }

        private void trackSCurve_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2303, 0x00, (ushort)trackSCurve.Value);
            txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);
        }

        /// <summary>
        /// A preview event, so it runs before the button's own handling, and e.Handled stops the
        /// press from going further. The isMovingBack flag keeps a repeated press from sending
        /// ROTATENEG again until ManualStop clears it. Red marks the active direction.
        /// </summary>
        private void btBackWard_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if(isMovingBack == false)
            {
                msg.SendCmdDriveMov((ushort)(CommandManual.MANUALJOG),
                    (ushort)CommandArgManualJog.ROTATENEG);
                isMovingBack = true;
            }
            e.Handled = true;
            btBackWard.Foreground = Brushes.Red;
            btForward.Foreground = Brushes.Black;
        }

        private void btBackWard_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Release always sends STOP, even if no jog command was sent for this press.
            ManualStop();
            btBackWard.Foreground = Brushes.Black;
        }

        private void btForward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (isMovingFwd == false)
            {
                msg.SendCmdDriveMov((ushort)(CommandManual.MANUALJOG), 
                    (ushort)CommandArgManualJog.ROTATEPOS);
                isMovingFwd = true;
            }
            e.Handled = true;
            btForward.Foreground = Brushes.Red;
            btBackWard.Foreground = Brushes.Black;
        }

        private void btForward_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btForward.Foreground = Brushes.Black;
        }

        private void btForward_MouseLeave(object sender, MouseEventArgs e)
        {
            // Stops a jog still in progress when the pointer leaves, since the matching mouse-up
            // may then never reach this button.
            if (isMovingFwd == true || isMovingBack == true)
            {
                ManualStop();
                btBackWard.Foreground = btForward.Foreground = Brushes.Black;
                isMovingFwd = isMovingBack = false;
            }
        }

        private void chkServoLock_Checked(object sender, RoutedEventArgs e)
        {
            // Writes 1 to lock and 0 to unlock. Setting IsChecked from a read reply in
            // CheckFrameUsb raises these events too, so a reply that changes the box writes the
            // same value back.
            msg.WriteSdoWord(0x2311, 0x00, 0x01);
        }

        private void chkServoLock_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2311, 0x00, 0x00);
        }
        #endregion

        #region Method invoke from parent
        /// <summary>
        /// Both flags are cleared so the next button press sends a fresh start command.
        /// </summary>
        private void ManualStop()
        {
            isMovingFwd = false;
            isMovingBack = false;
            msg.SendCmdDriveMov((ushort)(CommandManual.MANUALJOG), 
                (ushort)CommandArgManualJog.STOP);
        }

        /// <summary>
        /// STOP is sent before SERVOOFF, so the jog ends first. The parent calls this through
        /// StopCommandAndHidePanel and ExitPanel.
        /// </summary>
        public void ServoOff()
        {
            ManualStop();
            msg.SendCmdDriveMov((ushort)(CommandManual.MANUALJOG), 
                (ushort)CommandArgManualJog.SERVOOFF);
        }

        private void ReadParameters()
        {
            // Issues one read per table entry, sized by Lenght, and skips any other length.
            // Replies arrive later through AddtoQueue and CheckFrameUsb.
            for (int k = 0; k < vectData.Length; k++)
            {
                if (vectData[k].Lenght == 1)
                    msg.ReadSdoByte(vectData[k].Index, vectData[k].SubIdx);
                else if (vectData[k].Lenght == 2)
                    msg.ReadSdoWord(vectData[k].Index, vectData[k].SubIdx);
                else if (vectData[k].Lenght == 4)
                    msg.ReadSdoDWord(vectData[k].Index, vectData[k].SubIdx);
            }
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Drains the receive queue immediately on the calling thread. CheckFrameUsb sets WPF
        /// control properties, so this has to be called on the UI thread.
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

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and length are byte-swapped from frame order. The axis offset is then masked
            // off so one switch serves every axis.
            UInt16 objIdx = msg.SWAP16(frame.sd.Index);
            Byte objSub = frame.sd.SubIndex;
            UInt16 nBytes = msg.SWAP16(frame.sd.NumberofBytes);
            objIdx &= (UInt16)(~IdxOffset);

            // Only read responses update the panel. Other frames, and indexes with no case, are
            // ignored.
            if (frame.sd.ProtocolCtrl == (byte)MsgReadWriteCtrl.RSP_READ)
            {
                switch (objIdx)
                {
                    case (0x2300):
                        {
                            // The speed and feedback-speed objects are shown as signed 16-bit
                            // values, while the other parameters are shown as unsigned.
                            txtSetSpeed.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                            trackSpeedBar.Value = msg.SWAPI16(frame.sd.DataInt16);
                            break;
                        }
                    case (0x2301):
                        {
                            txtSetAcc.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            trackAccTime.Value = msg.SWAP16(frame.sd.DataWord);
                            break;
                        }
                    case (0x2302):
                        {
                            txtSetDec.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            trackDecTime.Value = msg.SWAP16(frame.sd.DataWord);
                            break;
                        }
                    case (0x2303):
                        {
                            txtSetCurve.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            trackSCurve.Value = msg.SWAP16(frame.sd.DataWord);
                            break;
                        }
                    case (0x2311):
                        {
                            UInt16 servoLock = msg.SWAP16(frame.sd.DataWord);
                            // Any non-zero value counts as locked.
                            if (servoLock > 0)
                                chkServoLock.IsChecked = true;
                            else
                                chkServoLock.IsChecked = false;
                            break;
                        }

                    case (0x2600):
                        {
                            txtFeedbacSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                            break;
                        }
                    case (0x6064):
                        {
                            // The position is read as a signed 32-bit value, matching the
                            // four-byte length in the table.
                            txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        }
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
            ServoOff();
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // The lock is held for the whole drain, and the loop dequeues until the queue is
            // empty.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        public void EnterPanel()
        {
            // The flags are reset before anything is sent, so a leftover jog state cannot block
            // the first press. The parameters are read before polling starts.
            isActive = true;
            isMovingFwd = false;
            isMovingBack = false;
            SetVisiableForDrive();
            ReadParameters();
            EnableTimer();
        }

        public void ExitPanel()
        {
            isActive = false;
            isMovingFwd = false;
            isMovingBack = false;
            ServoOff();
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Matches on index only, after masking the axis offset, and ignores the subindex.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)(~IdxOffset);
            for (int k = 0; k < vectData.Length; k++)
            {
                if (index == vectData[k].Index)
                    return true;
            }
            return false;
        }
        void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }
        void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }

        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            // For example, axis 2 gives 0x1000. The product is cast to UInt16, so axis 32 wraps to
            // an offset of 0. The parameters are read again because the displayed values belong to
            // the previous axis.
            IdxOffset = (UInt16)(numAxis * 0x0800);
            lblAxis.Content = "(" + Axis + ")";
            ReadParameters();
        }

        void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
        /// <summary>
        /// Both optional elements are hidden first and then shown only for the families listed, so
        /// switching family never leaves a stale label visible.
        /// </summary>
        public void SetVisiableForDrive()
        {
            lblAxis.Visibility = Visibility.Collapsed;
            tbNote2.Visibility = Visibility.Collapsed;
            switch (nDrvFamily)
            {
                case 4:
                case 13:
                case 14:
                case 15:
                    lblAxis.Visibility = Visibility.Visible;
                    break;
                case 12: // Exceptionally for 'L7SCDHD'
                    {
                        UInt16 nAxis = 0;
                        if (ParserFile.DriveName != null)
                        {
                            try
                            {
                                // Takes three characters starting at position 6 of the drive name.
                                // A name whose characters there read 003 gives 3, which shows the
                                // note. A name that is too short or not numeric there throws, and
                                // the note stays hidden.
                                nAxis = Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                                // Display jog parameter for rotary
                                if (nAxis <= 4)
                                    tbNote2.Visibility = Visibility.Visible;
                            }
                            catch
                            {

                            }
                        }
                        break;
                    }
            }
        }

        private void CheckDriveEnabled()
        {
            // Dispatcher.Invoke runs the check synchronously on the UI thread, so it can be called
            // from any thread. The jog and servo buttons are disabled only when DriveEnable is set
            // and SW_SVON is clear, and enabled otherwise.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action(
                        delegate()
                        {
                            if (ParserFile.DriveEnable && !ParserFile.SW_SVON)
                            {
                                btBackWard.IsEnabled = btForward.IsEnabled =
                                btServoOn.IsEnabled = btServoOff.IsEnabled = false;
                            }
                            else
                            {
                                btBackWard.IsEnabled = btForward.IsEnabled =
                                btServoOn.IsEnabled = btServoOff.IsEnabled = true;
                            }
                        }
                    ));
        }

        #endregion
    }
}
