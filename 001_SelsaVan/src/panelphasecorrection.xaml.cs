/*
 * Edits a bit-flag configuration word on a drive (object 0x2020) through check boxes, shows three
 * sensor-state bits and a position value, and jogs the motor with press-and-hold buttons, all by
 * SDO reads, SDO writes and drive commands sent through one BaseProtocol object. Replies reach the
 * panel through AddtoQueue, which drains msg.queueRcvReq under msg.lockObj and hands each frame to
 * CheckFrameUsb to refresh the controls. The vectData table sets which objects ReadParameters
 * requests and which ones isObjectListed claims, and IdxOffset is stripped from incoming indexes
 * so the per-axis offset still matches those base entries. EnterPanel reads the parameters, writes
 * 0x7DC to object 0x4009 and starts a 2-second poll, and ExitPanel turns the servo off, writes 0
 * there and stops the poll. Parameter and motion controls stay disabled until the user confirms
 * the warning behind chkApplyChange.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for panelphasecorrection.xaml
    /// </summary>
    public partial class PanelPhaseCorrection : UserControl, IPanel
    {
        /// <summary>
        /// Single protocol instance shared by every handler and by the timer callback, so all
        /// requests and received frames for this panel go through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Describes one object this panel reads: its index, sub-index and byte length, where the
        /// length picks the read width in ReadParameters.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
        /// <summary>
        /// Fixed table of the five objects read on refresh; its order has no effect on matching,
        /// but every index must also have a case in CheckFrameUsb for its reply to be shown.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[5];

        bool   isActive;
        bool   isMovingFwd;
        bool   isMovingBack;
        UInt16 nDrvFamily = 0x00;
        /// <summary>
        /// Local copy of the configuration word at 0x2020; each check box handler changes one bit
        /// in it and writes the whole word back, so it must hold the drive's current value first or
        /// unrelated bits would be overwritten.
        /// </summary>
        UInt16 PhaseCOnfiguration = 0x00;
        /// <summary>
        /// Axis offset set by SetDriveAxis and cleared from received indexes before matching; zero
        /// until an axis is chosen.
        /// </summary>
        UInt16 IdxOffset = 0x00;
        String sCulture = "";
        Timer timerReadPos = new Timer(2000);

        public PanelPhaseCorrection()
        {
            InitializeComponent();

            // The timer is recreated here with a 2000 ms interval and starts disabled; only
            // EnableTimer starts it.
            timerReadPos = new Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 2000;
            timerReadPos.Enabled = false;

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index  = 0x4004;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0x00;
            // Ties the torque text box to object 0x4004 so its KeyDown handler can write back with
            // the box's own Index and SubIdx, with the limits 10 and 100.
            txtSetTorque.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 10, 100);
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index  = 0x4005;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0x00;
            // Same wiring for object 0x4005 with the limits 1 and 60.
            txtSetSpeed.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 1, 60);            

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index  = 0x2020;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0x00;
            
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index  = 0x2612;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0x00;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index  = 0x6064;
            vectData[4].Lenght = 4;
            vectData[4].SubIdx = 0x00;

            sCulture = ParserFile.Culture;
            // Any culture other than Korean or simplified Chinese falls through to the English
            // texts.
            switch (sCulture)
            {
                case "ko-KR":
                    tbNote1.Text = MessageCollection.PTPNote1_kr;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_kr;
                    break;
                case "zh-CN":
                    tbNote1.Text = MessageCollection.PTPNote1_ch;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_ch;
                    break;
                case "en-US":
                default:
                    tbNote1.Text = MessageCollection.PTPNote1_en;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_en;
                    break;
            }
        }

        // Specify what you want to happen when the Elapsed event is raised.
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {            
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so this only sends the
            // requests; their replies are shown later by CheckFrameUsb as the sensor bits (0x2612)
            // and the 32-bit position (0x6064).
            msg.ReadSdoDWord(vectData[3].Index, vectData[3].SubIdx);
            msg.ReadSdoDWord(vectData[4].Index, vectData[4].SubIdx);
        }
        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            // Every motion command goes out under TC_COMMUTANGLE, and the enum argument selects
            // servo on, off, either rotation or stop.
            msg.SendCmdDriveMov((UInt16)CommandManual.TC_COMMUTANGLE, (UInt16)CommandArgManualJog.SERVOON);
        }
        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
        }
        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }
        private void txtSetTorque_KeyDown(object sender, KeyEventArgs e)
        {
            // A write goes out only when the text box reports a changed value, so plain key
            // presses that leave the number as it was send nothing.
            if (txtSetTorque.IsChanged())
            {
                msg.WriteSdoWord(txtSetTorque.Index, txtSetTorque.SubIdx, txtSetTorque.oprVal.DATA16);
            }
        }
        private void txtSetSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, txtSetSpeed.oprVal.DATA16);
            }
        }

        private void btBackWard_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown can repeat while the button is held, and the flag keeps ROTATENEG
            // from being sent again until a stop clears it.
            if (!isMovingBack)
            {
                msg.SendCmdDriveMov((UInt16)CommandManual.TC_COMMUTANGLE, (UInt16)CommandArgManualJog.ROTATENEG);
                isMovingBack = true;
            }
            // Marking the event handled stops its routing here, so the button's own press handling
            // does not also run.
            e.Handled = true;
            btBackWard.Background = Brushes.OrangeRed;
            btForward.Background = Brushes.AliceBlue;
        }
        private void btBackWard_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // ManualStop clears both direction flags before sending STOP, so the next press sends
            // its command again.
            ManualStop();
            btBackWard.Background = Brushes.AliceBlue;
        }

        private void btForward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMovingFwd)
            {
                msg.SendCmdDriveMov((UInt16)CommandManual.TC_COMMUTANGLE, (UInt16)CommandArgManualJog.ROTATEPOS);
                isMovingFwd = true;
            }
            e.Handled = true;
            btForward.Background = Brushes.OrangeRed;
            btBackWard.Background = Brushes.AliceBlue;
        }
        private void btForward_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btForward.Background = Brushes.AliceBlue;
        }

        private void btForward_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the button while a jog is active sends STOP, so the motor does not keep
            // turning when the mouse-up lands elsewhere.
            if (isMovingFwd || isMovingBack)
            {
                ManualStop();
                btForward.Foreground = btBackWard.Foreground = Brushes.Black;
                isMovingBack = isMovingFwd = false;
            }
        }
        private void chkSwapMotor_Checked(object sender, RoutedEventArgs e)
        {
            // Bit 0 of the word; for example, a word of 0x0100 becomes 0x0101 and the full word is
            // written to 0x2020 sub-index 0.
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 0);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkSwapMotor_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 0);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkReverseU_Checked(object sender, RoutedEventArgs e)
        {
            // Bits 8 to 10 belong to the U, V and W boxes, and bits 12 to 14 to the three
            // pair-swap boxes below.
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 8);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkReverseU_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 8);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkReverseV_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 9);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }

        private void chkReverseV_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 9);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkReverseW_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 10);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkReverseW_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 10);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkHallSwapUV_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 12);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkHallSwapUV_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 12);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }

        private void chkHallSwapVW_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 13);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkHallSwapVW_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 13);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkHallSwapWU_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)SetBit(PhaseCOnfiguration, 14);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }
        private void chkHallSwapWU_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (UInt16)ResetBit(PhaseCOnfiguration, 14);
            msg.WriteSdoWord(0x2020, 0x00, PhaseCOnfiguration);
        }

        private void ManualStop()
        {
            isMovingFwd = false;
            isMovingBack = false;
            // Both flags are cleared before STOP is sent, so a stop from mouse-up, mouse-leave or
            // servo off always re-arms the press handlers.
            msg.SendCmdDriveMov((UInt16)CommandManual.TC_COMMUTANGLE, (UInt16)CommandArgManualJog.STOP);
        }
        public void ServoOff()
        {
            // Motion is stopped before the servo is switched off, so SERVOOFF always follows a
            // STOP.
            ManualStop();

            msg.SendCmdDriveMov((UInt16)CommandManual.TC_COMMUTANGLE, (UInt16)CommandArgManualJog.SERVOOFF);
        }

        #region MESSAGES
        private void ReadParameters()
        {
            // Read width follows Lenght: with the current table this makes four word reads and one
            // double-word read (0x6064); a length other than 1, 2 or 4 is skipped.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1) msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2) msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4) msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }
        #endregion
        #region PUBLICS_SUBROUTINE

        // functions bit operation 
        UInt32 ResetBit(UInt32 value, Int32 bitpos)
        {
            // Builds the mask as 2 raised to bitpos; for bit 9 that is 512 (0x200), and AND with
            // its complement clears only that bit.
            UInt32 mask = (UInt32)Math.Pow(2, bitpos);
            return (value & (~mask));
        }
        // set bit.
        UInt32 SetBit(UInt32 value, Int32 bitpos)
        {
            // Same mask built with OR, so bit 12 on 0x0001 gives 0x1001; the callers cast the
            // result back to 16 bits, which keeps bit positions up to 15.
            UInt32 mask = (UInt32)Math.Pow(2, bitpos);
            return (value | mask);
        }
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // Every added frame is followed by a full drain of the receive queue, so the controls
            // update on each call.
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and length are converted with SWAP16 before use, and the sub-index is taken as
            // it stands.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            byte SubIdx = frame.sd.SubIndex;
            UInt16 Lenght = msg.SWAP16(frame.sd.NumberofBytes);
            // Clears the axis-offset bits; with IdxOffset 0x800, a received 0x4804 becomes 0x4004
            // and matches the torque case.
            Index = (UInt16)(Index & (~IdxOffset));

            // Only frames whose ProtocolCtrl is zero are shown; others are dropped without effect.
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch (Index)
                {
                    case 0x4004: txtSetTorque.tb.Text        = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));   break;
                    case 0x4005: txtSetSpeed.tb.Text         = Convert.ToString(msg.SWAP16(frame.sd.DataWord));    break;
                    case 0x2020: 
                        // The field is updated before the check boxes, because setting IsChecked
                        // raises their Checked or Unchecked handlers, which then rebuild the word
                        // from this fresh value rather than a stale one and write the same word
                        // back.
                        PhaseCOnfiguration                    = msg.SWAP16(frame.sd.DataWord);
                        chkSwapMotor.IsChecked               = (PhaseCOnfiguration & (1 << 0))     == (1 << 0);
                        chkReverseU.IsChecked                = (PhaseCOnfiguration & (1 << 8))     == (1 << 8);
                        chkReverseV.IsChecked                = (PhaseCOnfiguration & (1 << 9))     == (1 << 9);
                        chkReverseW.IsChecked                = (PhaseCOnfiguration & (1 << 10))    == (1 << 10);
                        chkHallSwapUV.IsChecked              = (PhaseCOnfiguration & (1 << 12))    == (1 << 12);
                        chkHallSwapVW.IsChecked              = (PhaseCOnfiguration & (1 << 13))    == (1 << 13);
                        chkHallSwapWU.IsChecked              = (PhaseCOnfiguration & (1 << 14))    == (1 << 14);
                        break;
                    case 0x2612: 
                        // Bit 2 lights U, bit 1 lights V and bit 0 lights W; for example, 0x5
                        // shows U and W green and V gray.
                        UInt16 Hall = msg.SWAP16(frame.sd.DataWord);
                        txtHallU.Background = (Hall & (1 << 2)) == (1 << 2) ? Brushes.LightGreen : Brushes.LightGray;
                        txtHallV.Background = (Hall & (1 << 1)) == (1 << 1) ? Brushes.LightGreen : Brushes.LightGray;
                        txtHallW.Background = (Hall & (1 << 0)) == (1 << 0) ? Brushes.LightGreen : Brushes.LightGray;
                        break;
                    // The position is read as a signed 32-bit value, so negative positions print
                    // with a minus sign.
                    case 0x6064: txtFeedbackPos.Text         = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));    break;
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
            // The lock is held for the whole drain, and each frame is handed to CheckFrameUsb
            // before the next is taken.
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
            isActive = true;
            // Resets the motion flags and relocks the controls before any request is sent.
            SetVisiableForDrive();

            ReadParameters();
            msg.WriteSdoWord(0x4009, 0x00, 0x7DC);
            EnableTimer();
        }
        public void ExitPanel()
        {
            isActive     = false;
            isMovingFwd  = false;
            isMovingBack = false;

            // ServoOff sends STOP and SERVOOFF before 0x4009 is written back to zero and polling
            // ends.
            ServoOff();
            msg.WriteSdoWord(0x4009, 0x00, 0x00);
            DisableTimer();
        }
        public bool isPanelActive()
        {
            return isActive;
        }
        public bool isObjectListed(UInt16 index)
        {
            // Uses the same offset masking as CheckFrameUsb; with IdxOffset 0x1000, index 0x3020
            // becomes 0x2020 and is reported as listed.
            index = (UInt16)(index & (~IdxOffset));
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }
            return false;
        }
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
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        #endregion

        #region DRIVE_AXIS
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }
        public void SetDriveAxis(UInt16 numAxis, String Axis)
        {
            // The product is computed as int and cast to 16 bits: axis 1 gives 0x800, axis 2 gives
            // 0x1000, and values from 32 up wrap, since 32 × 0x800 is 0x10000.
            IdxOffset = (UInt16)(numAxis * 0x800);

            lblAxis.Content = "(" + Axis + ")";
            // Parameters are re-read at once so the controls show the newly chosen axis.
            ReadParameters();
        }
        #endregion
        #region SET_VISIBLE
        public void SetVisiableForDrive()
        {
            isMovingFwd  = false;
            isMovingBack = false;

            // Unchecking here raises chkApplyChange_Unchecked if the box was checked, which also
            // writes zero to 0x4009.
            chkApplyChange.IsChecked = false;
            gbxParameter1.IsEnabled = false;
            gbxParameter2.IsEnabled = false;
            gridControl.IsEnabled = false;
            gridSvOnOff.IsEnabled = false;

            lblAxis.Visibility = Visibility.Collapsed;
            tbNote2.Visibility = Visibility.Collapsed;

            switch (nDrvFamily)
            {
                // For these four families only the axis label is shown.
                case (UInt16)eDRIVE_FAMILY_TYPE.SOLVORIA_DA30_2:
                case (UInt16)eDRIVE_FAMILY_TYPE.SOLVORIA_I6N_2:
                case (UInt16)eDRIVE_FAMILY_TYPE.SOLVORIA_XDB_2:
                case (UInt16)eDRIVE_FAMILY_TYPE.SOLVORIA_XDL_2:
                    lblAxis.Visibility = Visibility.Visible;
                    break;
                case (UInt16)eDRIVE_FAMILY_TYPE.RENVOLIO_G100_V3_2:
                    UInt16 nAxes = 0;
                    if (ParserFile.DriveName != null)
                    {
                        try
                        {
                            // Characters 6 to 8 of the drive name are read as a number; "004"
                            // gives 4 and shows the note, "010" gives 10 and keeps it hidden.
                            nAxes = Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                            if (nAxes <= 4) tbNote2.Visibility = Visibility.Visible;
                        }
                        catch { }
                    }
                    break;
            }
        }
        #endregion

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        private void chkApplyChange_Checked(object sender, RoutedEventArgs e)
        {
            MessageBoxResult dlgResult = MessageBoxResult.None;
            switch (sCulture)
            {
                case "ko-KR":
                    dlgResult = MessageBox.Show("다음 절차는 폐 루프 제어없이 모터에 전원을 공급합니다. 주의하시기 바랍니다. 계속하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
                case "zh-CN":
                    dlgResult = MessageBox.Show("下面的程序将使电机无闭环控制。请谨慎使用。继续吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
                case "en-US":
                default:
                    dlgResult = MessageBox.Show("The following procedures will energize motor without closed loop control. Please use caution. Continue?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
            }
            // Only a Yes answer writes 0x7DF to 0x4009 and unlocks the parameter, motion and servo
            // groups.
            if (dlgResult == MessageBoxResult.Yes)
            {
                msg.WriteSdoWord(0x4009, 0x00, 0x7DF);
                gbxParameter1.IsEnabled = true;
                gbxParameter2.IsEnabled = true;
                gridControl.IsEnabled = true;
                gridSvOnOff.IsEnabled = true;
            }
            else
            {
                // Unchecking on No raises chkApplyChange_Unchecked, which writes zero to 0x4009
                // and keeps the groups locked.
                chkApplyChange.IsChecked = false;
            }
        }
        private void chkApplyChange_Unchecked(object sender, RoutedEventArgs e)
        {
            // Writes zero to 0x4009, the same value ExitPanel sends, and locks the groups again.
            msg.WriteSdoWord(0x4009, 0x00, 0x00);
            gbxParameter1.IsEnabled = false;
            gbxParameter2.IsEnabled = false;
            gridControl.IsEnabled = false;
            gridSvOnOff.IsEnabled = false;
        }

        /// <summary>
        /// Argument values sent with TC_COMMUTANGLE by the servo buttons, the jog buttons and
        /// ManualStop.
        /// </summary>
        private enum CommandArgManualJog : ushort
        {
            SERVOON   = 1,
            SERVOOFF  = 2,
            ROTATEPOS = 3,
            ROTATENEG = 4,
            STOP      = 5,
        }
        private enum CommandManual : ushort
        {
            TC_COMMUTANGLE = 0x1003,
        }
    }
}
