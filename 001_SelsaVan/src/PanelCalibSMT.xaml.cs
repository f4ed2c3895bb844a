/*
 * Runs a WPF calibration panel for a drive. It reads a fixed table of sixteen object entries
 * through msg, shows the replies in text boxes, and sends manual commands for offset calibration,
 * open loop, motor alignment, jogging and sleep mode. EnterPanel reads every entry once and starts
 * a one-second timer that re-polls the first ten entries, and ExitPanel servos off and stops the
 * timer. Replies arrive through AddtoQueue, are drained from msg's receive queue under its lock,
 * and are dispatched by index in CheckFrameUsb. Edited values are written back in the KeyDown
 * handlers, and the jog buttons use press-and-hold mouse events guarded by two movement flags.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;
using System.Timers;
using System.Windows.Threading;

namespace SelsaVan
{
	/// <summary>
	/// PanelCalibSMT.xaml에 대한 상호 작용 논리
	/// </summary>
    public partial class PanelCalibSMT : UserControl,IPanel
    {
        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel, and reported by isPanelActive.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Command codes passed as the first argument of msg.SendCmdDriveMov, each paired with a
        /// small argument value by the handlers below.
        /// </summary>
        private enum CommandManual:ushort {
            ADJUSTOPERATION = 0x08,
            OPEN_LOOP       = 0x1000,
            MOTOR_ALIGN     = 0x2000,
            MANUAL_JOG      = 0x01,
            SLEEP_MODE      = 0x2001
        }
        /// <summary>
        /// Arguments for MANUAL_JOG. ManualStop and ServoOff use these names, while the button
        /// handlers pass the same values as literals: 0x03 positive, 0x04 negative, 0x05 move-stop,
        /// and 0x01 and 0x02 from the SV on and off buttons.
        /// </summary>
        private enum CommandArgManualJog: ushort {
            CMDARG      = 0x01,
            STOP        = 0x02,
            MOVE_POS    = 0x03,
            MOVE_NEG    = 0x04,
            MOVE_STOP   = 0x05
        }

        /// <summary>
        /// A System.Timers timer raises Elapsed on a thread-pool thread rather than the UI thread.
        /// It is created disabled in the constructor and is toggled only by EnableTimer and
        /// DisableTimer.
        /// </summary>
        private System.Timers.Timer timerRead;

        /// <summary>
        /// Copied once at construction, so later changes to ParserFile.Culture are not seen here.
        /// </summary>
        private string sCulture;
        
        /// <summary>
        /// One object entry to read. Index and SubIdx address it, and Lenght is its size in bytes,
        /// which picks the read call: 1, 2 and 4 map to byte, word and double-word reads, and 8
        /// also uses the double-word read. An entry with any other size is skipped by both read
        /// loops.
        /// </summary>
        struct _OBJECT_TUNINNG_ {
            public ushort Index;
            public byte   SubIdx;
            public ushort Lenght;
        }
        /// <summary>
        /// Order matters. Entries 0–9 are display-only values that the timer polls. Entries 10–15
        /// back the editable boxes and are read only by ReadParameters.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[16];

        private void EnableTimer()
        {
            timerRead.Enabled = true;
            timerRead.Start();
        }

        private void DisableTimer()
        {
            timerRead.Enabled = false;
            timerRead.Stop();
        }

        /// <summary>
        /// Fills vectData, binds each editable box to its entry's index and allowed range, and
        /// creates the timer without starting it. All of this must be in place before EnterPanel
        /// reads or polls.
        /// </summary>
        public PanelCalibSMT()
        {
            InitializeComponent();

            vectData[00] = new _OBJECT_TUNINNG_();
            vectData[00].Index = 0x6064;
            vectData[00].SubIdx = 0;
            vectData[00].Lenght = 4;

            vectData[01] = new _OBJECT_TUNINNG_();
            vectData[01].Index = 0x2607;
            vectData[01].SubIdx = 0;
            vectData[01].Lenght = 4;

            vectData[02] = new _OBJECT_TUNINNG_();
            vectData[02].Index = 0x2608;
            vectData[02].SubIdx = 0;
            vectData[02].Lenght = 2;

            vectData[03] = new _OBJECT_TUNINNG_();
            vectData[03].Index = 0x2609;
            vectData[03].SubIdx = 0;
            vectData[03].Lenght = 2;

            vectData[04] = new _OBJECT_TUNINNG_();
            vectData[04].Index = 0x260A;
            vectData[04].SubIdx = 0;
            vectData[04].Lenght = 4;

            vectData[05] = new _OBJECT_TUNINNG_();
            vectData[05].Index = 0x2617;
            vectData[05].SubIdx = 0;
            vectData[05].Lenght = 8;


            vectData[06] = new _OBJECT_TUNINNG_();
            vectData[06].Index = 0x2015;
            vectData[06].SubIdx = 0;
            vectData[06].Lenght = 2;
            
            vectData[07] = new _OBJECT_TUNINNG_();
            vectData[07].Index = 0x2016;
            vectData[07].SubIdx = 0;
            vectData[07].Lenght = 2;

            vectData[08] = new _OBJECT_TUNINNG_();
            vectData[08].Index = 0x2017;
            vectData[08].SubIdx = 0;
            vectData[08].Lenght = 2;



            vectData[09] = new _OBJECT_TUNINNG_();
            vectData[09].Index = 0x2600;
            vectData[09].SubIdx = 0;
            vectData[09].Lenght = 2;

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x4004;
            vectData[10].SubIdx = 0;
            vectData[10].Lenght = 2;
            // SetRangeWord ties the box to the same index and subindex that its KeyDown handler
            // later writes to, with the full word range 0..0xFFFF.
            txtSetTorque.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 0, 0xFFFF);

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x4005;
            vectData[11].SubIdx = 0;
            vectData[11].Lenght = 2;
            txtSetSpeed.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 0, 0xFFFF);

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x4006;
            vectData[12].SubIdx = 0;
            vectData[12].Lenght = 2;
            txtSetTime.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, 0xFFFF);

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x2300;
            vectData[13].SubIdx = 0;
            vectData[13].Lenght = 2;
            txtJogSpeed.SetRangeWord(vectData[13].Index, vectData[13].SubIdx, 0, 0xFFFF);

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x4015;
            vectData[14].SubIdx = 0;
            vectData[14].Lenght = 2;
            // Both brake-voltage boxes are limited to 0..0x32 (50) instead of the full word range.
            txtInitBrkVolt.SetRangeWord(vectData[14].Index, vectData[14].SubIdx, 0, 0x32);

            vectData[15] = new _OBJECT_TUNINNG_();
            vectData[15].Index = 0x4016;
            vectData[15].SubIdx = 0;
            vectData[15].Lenght = 2;
            txtOnBrkVolt.SetRangeWord(vectData[15].Index, vectData[15].SubIdx, 0, 0x32);

            // Interval is in milliseconds. The Elapsed handler is attached once here, and
            // EnableTimer starts the ticks.
            timerRead = new System.Timers.Timer();
            timerRead.Interval = 1000;
            timerRead.Elapsed += OnTimerEvent;
            timerRead.Enabled = false;

            sCulture = ParserFile.Culture;
        }

        /// <summary>
        /// Every read, write and drive command from this panel goes through this one instance,
        /// whose queues the public IPanel members expose.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();

        public void ClearQueue() { msg.ClearAllQueue(); }
        public FRAMEUSB DeQueueData() { return msg.DeQueueData(); }

        public int GetNumberSendFrame() { return msg.GetNumberSendFrame(); }

        private bool isKillingWindow = false;

        /// <summary>
        /// Clears both jog flags so a hold left over from an earlier visit cannot block the first
        /// press. It then queues a read of all sixteen entries before polling starts.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;            

            isMovingFwd = false;
            isMovingBack = false;                

            ReadParameters();
            
            EnableTimer();
        }

        /// <summary>
        /// ServoOff sends move-stop and then stop before the timer is halted.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            isMovingFwd = false;
            isMovingBack = false;                

            ServoOff();

            DisableTimer();
        }

        /// <summary>
        /// Queues a new round only while fewer than 3 send requests are pending, so once-a-second
        /// polling cannot pile up reads when replies are slow. The bound vectData.Length - 6 = 10
        /// covers indices 0–9 and leaves out the six editable entries.
        /// </summary>
        private void OnTimerEvent(object sender, ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() < 3)
            {
                for (int i=0; i < vectData.Length - 6; i++)
                {
                    if (vectData[i].Lenght == 1)
                        msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                    else if (vectData[i].Lenght == 2)
                        msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                    else if (vectData[i].Lenght == 4)
                        msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                    else if (vectData[i].Lenght == 8)
                    {
                        // The 8-byte entry (0x2617) is polled with the double-word read. Its reply
                        // is decoded by length in GetSEG7DataFromSdo.
                        msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                    }
                }

            }
        }

        /// <summary>
        /// Queues reads for all sixteen entries without checking queue depth. The values show up
        /// later, when AddtoQueue hands the replies to CheckFrameUsb.
        /// </summary>
        private void ReadParameters()
        {
            for (int i=0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 8)
                {
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
            }
        }

        /// <summary>
        /// Only servos off. The timer and isActive are left as they are.
        /// </summary>
        public void StopCommandAndHidePanel()
        {	
            ServoOff();
        }

        public void SetVisiableForDrive()
        {
            
        }

        /// <summary>
        /// Masks IdxOffset out of the index before comparing. With IdxOffset at 0, the only value
        /// SetDriveAxis sets, the mask is 0xFFFF and the index is compared unchanged: 0x4004
        /// returns true, 0x6065 returns false.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)~IdxOffset;

            for (int i = 0; i< vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        private ushort IdxOffset = 0;
        /// <summary>
        /// Ignores both arguments and resets the offset to zero.
        /// </summary>
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            IdxOffset = 0;
        }

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        private ushort nDrvFamily = 0;

        /// <summary>
        /// Queues a read of the whole table again, the same as on entry, without touching the
        /// timer.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Adds the received frame to msg, then drains the receive queue at once so the boxes
        /// update within this call.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        /// <summary>
        /// Holds msg.lockObj while emptying queueRcvReq, dequeuing and dispatching one frame at a
        /// time. An empty queue returns immediately.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    FRAMEUSB ftmp = msg.queueRcvReq.DeToQueue();
                    CheckFrameUsb(ftmp);
                }
            }
        }

        /// <summary>
        /// Takes index, subindex and length from the frame through msg's swap helpers and handles
        /// only frames whose ProtocolCtrl is 0. Each known index picks how the data field is read
        /// (signed 32, unsigned 32, signed 16 scaled by 0.1, or unsigned 16), and unknown indices
        /// are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort Index = msg.SWAP16(frame.sd.Index);
            byte SubIndex = (byte)frame.sd.SubIndex;
            ushort lenh = msg.SWAP16(frame.sd.NumberofBytes);
            
            // Same mask as isObjectListed, so lookups and dispatch agree on the index.
            Index &= (ushort)~IdxOffset;

            if (frame.sd.ProtocolCtrl == 0)
            {
                if (Index == 0x6064)
                {
                    txtPosActVal.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else if (Index == 0x2607)
                {
                    txtSingleTurnData.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else if (Index == 0x2609)
                {
                    // The raw signed 16-bit value is scaled by 0.1, so 1234 shows as 123.4 and -25
                    // as -2.5. The same text goes into both angle boxes.
                    txtDspElectAngle.Text = txtElectAngle.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                }
                else if (Index == 0x2600)
                {
                    txtFBSpd.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else if (Index == 0x260A)
                {
                    txtMultiTurnData.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }

                else if (Index == 0x2015)
                {
                    txtPhaseU.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                }
                else if (Index == 0x2016)
                {
                    txtPhaseV.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                }
                else if (Index == 0x2017)
                {
                    txtPhaseW.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                }
                else if (Index == 0x2300)
                {
                    // Editable boxes are filled through their inner tb, which sets only the
                    // displayed text.
                    txtJogSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Index == 0x4004)
                {
                    txtSetTorque.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Index == 0x4005)
                {
                    ushort val16 = msg.SWAP16(frame.sd.DataWord);
                    // Uses integer arithmetic: 60 * val16 / 4 is 15 × the raw value, truncated.
                    // Raw 3 shows as 45 and raw 100 as 1500, which is the reverse of the
                    // conversion in txtSetSpeed_KeyDown.
                    txtSetSpeed.tb.Text = Convert.ToString((60 * val16) / 4);
                }
                else if (Index == 0x4006)
                {
                    txtSetTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Index == 0x4015)
                {
                    txtInitBrkVolt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Index == 0x4016)
                {
                    txtOnBrkVolt.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Index == 0x2617)
                {
                    // Passes the reply's own byte count on, rather than the table's Lenght.
                    GetSEG7DataFromSdo(frame, lenh);
                }
                
            }
        }

        /// <summary>
        /// Forwards the frame and its length to MinSevenSegment, together with the five digit
        /// controls Seg0–Seg4.
        /// </summary>
        private void GetSEG7DataFromSdo(FRAMEUSB frame, ushort Len)
        {
            MinSevenSegment.SetDigitsFromSdo(frame, Len, Seg0, Seg1, Seg2, Seg3, Seg4);
        }

        /// <summary>
        /// Writes only when IsChanged reports true. The value sent is the box's DATA16, sent to the
        /// index bound in the constructor.
        /// </summary>
        private void txtSetTorque_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetTorque.IsChanged())
            {
                msg.WriteSdoWord(txtSetTorque.Index, txtSetTorque.SubIdx, txtSetTorque.oprVal.DATA16);
            }
        }

        private void txtSetSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetSpeed.IsChanged())
            {
                // Converts the displayed value back to raw by multiplying by 0.0666668 (about
                // 1/15) and rounding before the ushort cast. For example, 1500 gives 100.0002,
                // sent as 100; 50 gives 3.33, sent as 3, which reads back as 45.
                double valRPM = Math.Round(txtSetSpeed.oprVal.DATA16 * 0.0666668);
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, (ushort)valRPM);
            }
        }

        private void txtSetTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetTime.IsChanged())
            {
                msg.WriteSdoWord(txtSetTime.Index, txtSetTime.SubIdx, txtSetTime.oprVal.DATA16);
            }
        }

        private void txtJogSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtJogSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtJogSpeed.Index, txtJogSpeed.SubIdx, txtJogSpeed.oprVal.DATA16);
            }
        }
        private void txtInitBrkVolt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtInitBrkVolt.IsChanged())
            {
                msg.WriteSdoWord(txtInitBrkVolt.Index, txtInitBrkVolt.SubIdx, txtInitBrkVolt.oprVal.DATA16);
            }
        }
        private void txtOnBrkVolt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOnBrkVolt.IsChanged())
            {
                msg.WriteSdoWord(txtOnBrkVolt.Index, txtOnBrkVolt.SubIdx, txtOnBrkVolt.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Sends ADJUSTOPERATION with argument 1 and shows a status message. It then disables
        /// stpCalibration for 5 s through Delay so no other calibration command can be clicked
        /// meanwhile, and afterwards re-enables it and clears the message.
        /// </summary>
        private void btCalibrate_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.ADJUSTOPERATION, 1);
            lbComment.Content = "Current Offset Setting...";
            stpCalibration.IsEnabled = false;
            Delay(5000);
            stpCalibration.IsEnabled = true;
            lbComment.Content = "";
        }

        /// <summary>
        /// Open-loop start sends argument 0x01 and stop sends 0x02, with no UI lock.
        /// </summary>
        private void btOpenLoopStart_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.OPEN_LOOP, 0x01);
        }

        private void btOpenLoopStop_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.OPEN_LOOP, 0x02);
        }

        /// <summary>
        /// Sends alignment start, then keeps stpCalibration disabled for 2.5 s.
        /// </summary>
        private void btAlignStart_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MOTOR_ALIGN, 0x01);
            
            stpCalibration.IsEnabled = false;
            Delay(2500);
            stpCalibration.IsEnabled = true;
            
        }

        /// <summary>
        /// After alignment stop, waits 3.5 s, then calls MainWindow.AppWindow.Online_Click before
        /// re-enabling stpCalibration.
        /// </summary>
        private void btAlignStop_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MOTOR_ALIGN, 0x02);
                       
            stpCalibration.IsEnabled = false;
            Delay(3500);
            MainWindow.AppWindow.Online_Click();
            stpCalibration.IsEnabled = true;               
        }


        /// <summary>
        /// Click handlers send jog arguments as literals: 0x04 equals MOVE_NEG, 0x03 equals
        /// MOVE_POS and 0x05 equals MOVE_STOP.
        /// </summary>
        private void btJogNeg_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, 0x04);
        }

        private void btJogPos_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, 0x03);
        }

        private void btJogStop_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, 0x05);
        }

        /// <summary>
        /// 0x01 equals CMDARG. The SV off button's 0x02 equals STOP, the same argument ServoOff
        /// ends with.
        /// </summary>
        private void btJogSVOn_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, 0x01);
        }

        private void btJogSVOff_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, 0x02);
        }

        /// <summary>
        /// Clears both flags before sending move-stop, so the next press is free to send its move
        /// command again.
        /// </summary>
        private void ManualStop()
        {
             isMovingFwd = false;
             isMovingBack = false;

             msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, (ushort)CommandArgManualJog.MOVE_STOP);
        }
        /// <summary>
        /// Sends move-stop and then stop. It is called by ExitPanel and StopCommandAndHidePanel.
        /// </summary>
        public void ServoOff()
        {
            ManualStop();
            msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, (ushort)CommandArgManualJog.STOP);
        }

        /// <summary>
        /// Spins until DateTime.Now passes the start time plus MS, calling DoEvents on each turn so
        /// the window keeps handling input and painting while the calling handler waits. It returns
        /// the finish time, which callers ignore.
        /// </summary>
        private static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);

            // Uses >= so the loop ends only once the current time is strictly later than the
            // target.
            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Press-and-hold state for the jog buttons. ManualStop, EnterPanel, ExitPanel and the
        /// MouseLeave handlers clear it.
        /// </summary>
        private bool isMovingFwd = false;
        private bool isMovingBack = false;

        /// <summary>
        /// Sends MOVE_POS only when not already moving forward, so repeated down events do not
        /// resend it. It marks the event handled so it routes no further, and highlights this
        /// button red.
        /// </summary>
        private void btJogPos_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMovingFwd)
            {
                msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, (ushort)CommandArgManualJog.MOVE_POS);
                isMovingFwd = true;
            }
            e.Handled = true;
            btJogPos.Foreground = Brushes.Red;
            btJogNeg.Foreground = Brushes.Black;
        }
        /// <summary>
        /// Releasing the button sends move-stop through ManualStop and resets its colour.
        /// </summary>
        private void btJogPos_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btJogPos.Foreground = Brushes.Black;
        }
        /// <summary>
        /// Leaving the button while either flag is set counts as a release: it stops the motion and
        /// resets both colours.
        /// </summary>
        private void btJogPos_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isMovingFwd || isMovingBack)
            {
                ManualStop();

                btJogNeg.Foreground = btJogPos.Foreground = Brushes.Black;
                isMovingFwd = isMovingBack = false;
            }
        }
        /// <summary>
        /// Checks isMovingBack before sending MOVE_NEG, then marks the event handled and highlights
        /// the negative button.
        /// </summary>
        private void btJogNeg_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMovingBack)
            {
                msg.SendCmdDriveMov((ushort)CommandManual.MANUAL_JOG, (ushort)CommandArgManualJog.MOVE_NEG);
                isMovingFwd = true;
            }
            e.Handled = true;
            btJogPos.Foreground = Brushes.Black;
            btJogNeg.Foreground = Brushes.Red;
        }
        /// <summary>
        /// Releasing the button sends move-stop through ManualStop and resets the negative button's
        /// colour.
        /// </summary>
        private void btJogNeg_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btJogNeg.Foreground = Brushes.Black;
        }
        private void btJogNeg_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isMovingFwd || isMovingBack)
            {
                ManualStop();

                btJogNeg.Foreground = btJogPos.Foreground = Brushes.Black;
                isMovingFwd = isMovingBack = false;
            }
        }

        /// <summary>
        /// Sends SLEEP_MODE with argument 0x01, with no UI lock or follow-up.
        /// </summary>
        private void btnSleepMode_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.SLEEP_MODE, 0x01);
        }

    }
}
