/*
 * Runs a five-step motor phasing wizard against a drive's object dictionary. The panel backs up
 * the encoder-direction, phase-configuration and Hall-offset objects, then writes them to zero. It
 * then moves the motor with manual commutation commands and works out motor swap, encoder
 * reversal, Hall inversion and Hall swap bits from feedback position, operator answers and
 * captured Hall states. Requests go out through the BaseProtocol instance msg; replies come back
 * through AddtoQueue, which drains the receive queue into CheckFrameUsb, and that method updates
 * fields and controls by object index. A 100 ms DispatcherTimer polls whatever the enabled step
 * needs and performs writes deferred through nWrite. Which Step panel is enabled is the wizard's
 * state, and btEnd_Click or ExitPanel either keeps the result or writes the backups back.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Timers;
using static SelsaVan.BaseProtocol;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelAutoPhasing.xaml
    /// </summary>
    public partial class PanelAutoPhasing : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Polls the drive every 100 ms on the dispatcher that created the panel; it is created
        /// stopped and runs from EnableTimer, called by SetVisiableForDrive, until ExitPanel calls
        /// DisableTimer.
        /// </summary>
        readonly DispatcherTimer tmrRead;
        /// <summary>
        /// One-shot 5 s timer whose Elapsed handler ends a pending Step 2 move; the constructor
        /// creates it disabled.
        /// </summary>
        Timer timerStep = null;

        /// <summary>
        /// Argument values sent with TC_COMMUTANGLE; the members after SERVOON count up from 1, so
        /// SERVOOFF is 2, STOP is 5, ROTATEPOS1 is 7 and ROTATENEG2 is 10.
        /// </summary>
        private enum CommandArgManualJog : ushort
        {
            SERVOON = 0x01,
            SERVOOFF,
            ROTATEPOS,
            ROTATENEG,
            STOP,
            SERVOON1, // pulse mode
            ROTATEPOS1,
            ROTATENEG1,
            ROTATEPOS2,
            ROTATENEG2,
        }
        private enum CommandManual : ushort
        {
            TC_COMMUTANGLE = 0x1003,
        }

        /// <summary>
        /// Describes one drive object by index, subindex and byte length; ReadParameters picks the
        /// request size from Lenght.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };

        /// <summary>
        /// Held by the step buttons while they change step state, position captures and
        /// PhaseConfiguration.
        /// </summary>
        object lockObject = new object();
        /// <summary>
        /// Every object this panel reads, in the order ReadParameters requests them; ToBaseIndex
        /// and isObjectListed search the same array, so an object missing here is neither requested
        /// nor recognised in replies.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[15];

        /// <summary>
        /// Reported by isPanelActive; set by EnterPanel and SetVisiableForDrive, cleared by
        /// ExitPanel.
        /// </summary>
        bool isActive = false;
        /// <summary>
        /// Feedback positions taken before and after the Step 2 move; their order decides the
        /// encoder direction.
        /// </summary>
        int nPos1 = 0;
        int nPos2 = 0;

        

        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Drive family from SetDriveFamily; families 0, 6 and 7 keep Start disabled, and family 3
        /// selects a different list of encoder types in btStartAutoPhase_Click.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Last Hall state from a 0x2612 reply; bit 0x4 is U, 0x2 is V and 0x1 is W.
        /// </summary>
        ushort HallValue = 0;
        short nEncoderType = 0, nCommutationMethod = 0;
        /// <summary>
        /// Values read before the wizard changed anything; they are captured only while bParamBKP
        /// is false and are written back when a result is not kept. bk_UseSingleEnded holds bit
        /// 0x8000 of 0x2020 and is ORed into every PhaseConfiguration write so that bit survives
        /// the wizard.
        /// </summary>
        ushort bk_0x2004 = 0, bk_0x2020 = 0, bk_0x280C = 0, bk_UseSingleEnded;

        /// <summary>
        /// Outcome of the Step 2 position comparison, inverted when bMotorSwap is set.
        /// </summary>
        bool bEncoderDirectionReversed = false;
        /// <summary>
        /// Set when the operator answers No to the Step 2 direction question.
        /// </summary>
        bool bMotorSwap = false;
        /// <summary>
        /// Set when the captured Hall states do not follow the expected order; it toggles Hall Swap
        /// VW in Step 4.
        /// </summary>
        bool bHallSwap = false;
        bool bWrongSetup = false;
        /// <summary>
        /// True while the tick handler records Hall transitions for Step 4.
        /// </summary>
        bool bHallPhaseCheck = false;
        /// <summary>
        /// When true, btNext2_Click decides the encoder direction from the positions before and
        /// after the move.
        /// </summary>
        bool bSkip = false;
        bool bThirdParty = false;
        /// <summary>
        /// Working copy of 0x2020 as CheckFrameUsb decodes it: bit 0 motor swap, bits 8 to 10
        /// reverse U, V, W, bits 12 to 14 Hall swap UV, VW, WU, bit 15 the single-ended bit.
        /// </summary>
        ushort PhaseConfiguration = 0;
        /// <summary>
        /// Hall transition log: slot 0 keeps the -1 sentinel, slots 1 to 10 receive the first ten
        /// changes, and Step 4 evaluates slots 4 to 9.
        /// </summary>
        short[] nHallValueBuffer = new short[100];
        /// <summary>
        /// Index of the last stored Hall state in nHallValueBuffer.
        /// </summary>
        ushort nCnt = 0;
        /// <summary>
        /// Ring of the last ten 0x261C angle differences in degrees; idx is the slot the next reply
        /// overwrites.
        /// </summary>
        double[] dAngleDifference = new double[10];
        short idx = 0;
        /// <summary>
        /// Set by Start when the family and encoder combination is outside the checked list, so
        /// Next in Step 3 goes straight to Step 5.
        /// </summary>
        bool bSkipStep4 = false;
        /// <summary>
        /// Raw position subtracted for the Step 3 display; Reset Position adds to it.
        /// </summary>
        int nPositionOffset = 0;
        /// <summary>
        /// Deferred write request served by the tick handler: 2 writes 0x2004 and 0x2020, 4 writes
        /// only 0x2020, and the handler sets it back to 0 afterwards.
        /// </summary>
        short nWrite = 0;
        ushort nRotationDir = 0;
        string osVer;
        /// <summary>
        /// True once End applied the result, which keeps ExitPanel from restoring the backups.
        /// </summary>
        bool bEndPhasing = false;
        /// <summary>
        /// Closes the backup window once the 0x2004 reply arrives; SetVisiableForDrive reopens it.
        /// </summary>
        bool bParamBKP = false;
        /// <summary>
        /// Previous Hall angle in degrees; -1 means none yet, so the first reading is not compared.
        /// </summary>
        double HallPhaseAngle = -1.0;
        /// <summary>
        /// True between a jog button's mouse-down and the forward button's mouse-up; only then are
        /// Hall angle jumps checked.
        /// </summary>
        bool isJogPressed = false;
        /// <summary>
        /// Hall offset in degrees latched by Servo On from the averaged angle difference; End
        /// writes it to the Hall offset object.
        /// </summary>
        short LatchedHallOffset = 0;
        /// <summary>
        /// Set when a Hall angle jump above 90 degrees was seen while jogging; End then asks for a
        /// second confirmation.
        /// </summary>
        bool bHallAngleErr = false;
        string sCulture = "";
        /// <summary>
        /// Axis index shift set by SetDriveAxis.
        /// </summary>
        ushort IdxOffset = 0;

        /// <summary>
        /// True from the Step 2 move command until the drive reports the move finished.
        /// </summary>
        bool bStartStep = false;
        bool bCommuteMove = false;
        

        public PanelAutoPhasing()
        {
            InitializeComponent();

            // The culture picks the language of every message box; anything other than ko-KR and
            // zh-CN falls back to English.
            sCulture = ParserFile.Culture;

            #region Timer

            timerStep = new Timer();
            timerStep.Elapsed += new ElapsedEventHandler(OnTimedStepEvent);
            timerStep.Interval = 5000;
            timerStep.Enabled = false;
            
            
            


            // Normal priority on the current dispatcher, so Tick runs on the UI thread and can
            // touch controls directly.
            tmrRead = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.Normal, dispatcherTimer_Tick, Dispatcher.CurrentDispatcher);
            // Stays stopped until EnableTimer, so nothing is polled before the panel is entered.
            tmrRead.Stop();

            #endregion

            TGauge1.Value = TGauge2.Value = 0;

            #region PARAM LIST DEFINE

            //Set current	
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x4004;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0x00;
            // The bounds 50 to 100 go to the control together with the object's index and
            // subindex; the KeyDown write handlers read Index and SubIdx back from the control.
            txtSetCurrent.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 50, 100);

            //Set velocity
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x4005;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0x00;
            txtSetSpeed.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 10, 60);

            // Motor Swap , Encoder Reverse
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2020;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0x00;

            // Hall Phase
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2612;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0x00;

            // Encoder SPC count
            vectData[4] = new _OBJECT_TUNINNG_();
            // Four bytes, so it is read as a DWord both in ReadParameters and in the Step 1 and
            // Step 3 poll.
            vectData[4].Index = 0x6064;
            vectData[4].Lenght = 4;
            vectData[4].SubIdx = 0x00;

            // ElecAngle Command
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x261A;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0x00;

            // Hall Angle
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x261B;
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0x00;

            // Hall Electric Angle Offset
            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x280C;
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0x00;
            // The Hall offset control accepts 0 to 359, the same range Servo On produces for
            // LatchedHallOffset.
            txtHallOffset.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 0, 359);

            // Angle Difference
            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x261C;
            vectData[8].Lenght = 2;
            vectData[8].SubIdx = 0x00;

            //3rd Party Motor Selection
            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x2000;
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0x00;

            //Encoder type
            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2001;
            vectData[10].Lenght = 2;
            vectData[10].SubIdx = 0x00;

            //CommutationMethod	
            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x201A;
            vectData[11].Lenght = 2;
            vectData[11].SubIdx = 0x00;

            // Encoder direction (backup)
            vectData[12] = new _OBJECT_TUNINNG_();
            // Read last among the backed-up objects; its reply is what closes the backup window.
            vectData[12].Index = 0x2004;
            vectData[12].Lenght = 2;
            vectData[12].SubIdx = 0x00;

            // software version
            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x100A;
            vectData[13].SubIdx = 0x00;
            // A length of 6 routes this entry to the DWord request followed by a 500 ms pause in
            // ReadParameters.
            vectData[13].Lenght = 6;

            // comm move
            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x4015;
            vectData[14].SubIdx = 0x00;
            vectData[14].Lenght = 2;


            #endregion


            
            // Starts at "0" so btNext1_Click's Convert.ToInt32 has a number before any position
            // reply arrives.
            txtFeedbackPos.Text = "0";

        }



        /// <summary>
        /// If a Step 2 move is still pending it is marked done and Next and Stop are re-enabled, as
        /// the 0x4015 reply handler does; the timer is then stopped, so it fires at most once per
        /// start.
        /// </summary>
        private void OnTimedStepEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            if (bStartStep == true)
            {
                tbStep2.Text = "Move Done.";
                btNext2.IsEnabled = true;
                btStop2.IsEnabled = true;
                bStartStep = false;
            }

            timerStep.Stop();
            
        }


        /// <summary>
        /// Each tick queues reads for the enabled step, advances the Hall capture and serves
        /// deferred writes; replies are handled later in CheckFrameUsb, so the values used here
        /// come from earlier ticks.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            lock (tmrRead)
            {
                // Step 1 and Step 3 display the feedback position, so 0x6064 is polled while
                // either is enabled.
                if (Step1.IsEnabled || Step3.IsEnabled)
                    msg.ReadSdoDWord(vectData[4].Index, vectData[4].SubIdx);
                // Step 2 polls 0x4015 only until its reply handler clears bStartStep.
                if (Step2.IsEnabled && bStartStep)
                    msg.ReadSdoWord(vectData[14].Index, vectData[14].SubIdx);
                if (Step4.IsEnabled)
                    msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx);
                // Step 5 polls the commanded angle, the Hall angle and the angle difference,
                // feeding both gauges and the averaged difference.
                if (Step5.IsEnabled)
                {
                    msg.ReadSdoWord(vectData[5].Index, vectData[5].SubIdx);
                    msg.ReadSdoWord(vectData[6].Index, vectData[6].SubIdx);
                    msg.ReadSdoWord(vectData[8].Index, vectData[8].SubIdx);
                }
                // A state is stored only when it differs from the last stored one, so repeated
                // polls of an unchanged state add nothing; readings 5, 5, 4, 4, 6 store 5 in slot
                // 1, 4 in slot 2 and 6 in slot 3.
                if (bHallPhaseCheck)
                {
                    if (nHallValueBuffer[nCnt] != (short)HallValue)
                    {
                        nHallValueBuffer[++nCnt] = (short)HallValue;
                        // After ten changes capture stops and Next in Step 4 is enabled; slot 10
                        // is the highest slot written, well inside the 100-entry array.
                        if (nCnt == 10)
                        {
                            bHallPhaseCheck = false;
                            btNext4.IsEnabled = true;
                        }
                    }
                }
                // Set by btNext2_Click: 0x2004 follows chkEncDirection as 0 or 1, and 0x2020 gets
                // the new bit 0 with the backed-up single-ended bit.
                if (nWrite == 2)
                {
                    if (chkEncDirection.IsChecked == false)
                        msg.WriteSdoWord(0x2004, 0x00, 0);// disable S/W encoder directions
                    else
                        msg.WriteSdoWord(0x2004, 0x00, 1);

                    msg.WriteSdoWord(0x2020, 0x00, (ushort)(PhaseConfiguration | bk_UseSingleEnded));

                    nWrite = 0;
                }
                // Set by btNext4_Click after the Hall reverse and swap bits were updated.
                if (nWrite == 4)
                {
                    msg.WriteSdoWord(0x2020, 0x00, (ushort)(PhaseConfiguration | bk_UseSingleEnded));
                    nWrite = 0;
                }
            }
        }


        private void EnableTimer()
        {
            // Both angle gauges are zeroed so they show no stale angles before the first replies.
            TGauge1.Value = TGauge2.Value = 0;

            tmrRead.Start();
        }
        private void DisableTimer()
        {
            tmrRead.Stop();
        }
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // Every incoming frame triggers a full drain of the receive queue, so replies are
            // handled in the order they were queued.
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort index;
            byte subIdx;
            ushort Lenght;

            // Index and length pass through msg.SWAP16 before use, as do the data words below.
            index = msg.SWAP16(frame.sd.Index);
            subIdx = frame.sd.SubIndex;
            Lenght = msg.SWAP16(frame.sd.NumberofBytes);

            // Axis-shifted indexes are mapped back to vectData's base index so one switch serves
            // every axis.
            index = ToBaseIndex(index);

            // Only read replies are handled; other frames are ignored.
            if (frame.sd.ProtocolCtrl == ProtocolCtrlSdo.READ)
            {
                switch (index)
                {
                    case 0x100A:
                        // The name text of a 0x100A reply is kept in osVer.
                        osVer = GetNameFromSdo(frame, Lenght);
                        break;
                    case 0x4004: //Set Current
                        txtSetCurrent.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x4005: //Set velocity
                        txtSetSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4015:
                        {
                            ushort tmpData;

                            if (bStartStep == true)
                            {
                                // Bit 0x1000 set means the move is still running: 0x1005 & 0x1000
                                // = 0x1000 keeps waiting, while 0x0005 gives 0 and finishes the
                                // step.
                                tmpData = (ushort)(msg.SWAP16(frame.sd.DataWord) & 0x1000);
                                if (tmpData > 0)
                                {
                                    tbStep2.Text = "Move Positive Direction.";
                                    bCommuteMove = true;
                                }
                                else
                                {
                                    tbStep2.Text = "Move Done.";
                                    btNext2.IsEnabled = true;
                                    btStop2.IsEnabled = true;
                                    bStartStep = false;
                                }
                            }
                        }
                        break;
                    case 0x2020: //Phase Config.
                        // Only replies inside the backup window are kept; later reads, such as
                        // those after Start zeroed the object, update the working copy only.
                        if (bParamBKP != true) bk_0x2020 = msg.SWAP16(frame.sd.DataWord);
                        PhaseConfiguration = msg.SWAP16(frame.sd.DataWord);

                        // Each checkbox mirrors one bit; 0x2101, for example, checks Swap Motor,
                        // Reverse U and Hall Swap VW.
                        chkSwapMotor.IsChecked = ((PhaseConfiguration & 0x0001) == 0x0001) ? true : false;
                        chkReverseU.IsChecked = ((PhaseConfiguration & 0x0100) == 0x0100) ? true : false;
                        chkReverseV.IsChecked = ((PhaseConfiguration & 0x0200) == 0x0200) ? true : false;
                        chkReverseW.IsChecked = ((PhaseConfiguration & 0x0400) == 0x0400) ? true : false;
                        chkHallSwapUV.IsChecked = ((PhaseConfiguration & 0x1000) == 0x1000) ? true : false;
                        chkHallSwapVW.IsChecked = ((PhaseConfiguration & 0x2000) == 0x2000) ? true : false;
                        chkHallSwapWU.IsChecked = ((PhaseConfiguration & 0x4000) == 0x4000) ? true : false;

                        // Bit 0x8000 has no checkbox; it is set aside once and ORed into every
                        // later 0x2020 write.
                        if (bParamBKP != true) bk_UseSingleEnded = (ushort)(PhaseConfiguration & 0x8000);
                        break;
                    case 0x2612: // Hall Phase		
                        HallValue = msg.SWAP16(frame.sd.DataWord);
                        // Each Hall input is lit from one bit: a state of 5 (101b) lights U and W
                        // and leaves V gray.
                        txtHallU.Background = ((HallValue & 0x0004) == 0x0004) ? Brushes.LightGreen : Brushes.LightGray;
                        txtHallV.Background = ((HallValue & 0x0002) == 0x0002) ? Brushes.LightGreen : Brushes.LightGray;
                        txtHallW.Background = ((HallValue & 0x0001) == 0x0001) ? Brushes.LightGreen : Brushes.LightGray;
                        break;
                    case 0x6064:
                        txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        // Step 3 shows the position relative to nPositionOffset; a raw 12000 with
                        // offset 10000 shows 2000.
                        if (Step3.IsEnabled == true) txtFeedbackPos3.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32) - nPositionOffset);
                        break;
                    case 0x261A:
                        // The raw value is scaled by 0.1: 1800 becomes 180.0 on the gauge.
                        TGauge1.Value = msg.SWAPI16(frame.sd.DataInt16) * 0.1;
                        break;
                    case 0x261B:
                        TGauge2.Value = msg.SWAPI16(frame.sd.DataInt16) * 0.1;
                        // Compared only when an earlier reading exists and only while a jog button
                        // is held.
                        if (HallPhaseAngle > 0)
                        {
                            if (isJogPressed == true)
                            {
                                double diffAngle = TGauge2.Value - HallPhaseAngle;

                                // The difference is wrapped into -270 to 270 so crossing 0/360 is
                                // not a jump: 355 after 10 gives 345, corrected to -15, which
                                // passes; 150 after 10 gives 140, which flags the error.
                                if (diffAngle > 270.0) diffAngle -= 360.0;
                                if (diffAngle < -270.0) diffAngle += 360.0;

                                if (System.Math.Abs(diffAngle) > 90.0)
                                {
                                    TGauge2.Background = Brushes.Red;
                                    lbErrorMessage.Visibility = Visibility.Visible;
                                    bHallAngleErr = true;
                                }
                            }
                        }
                        // Every reading becomes the reference for the next, so the check compares
                        // consecutive polls about 100 ms apart.
                        HallPhaseAngle = TGauge2.Value;
                        break;
                    case 0x261C:
                        double nr = 0;

                        // The newest difference goes into the ten-slot ring and the text shows the
                        // sum times 0.1, the mean of the ten slots; slots not yet filled count as
                        // 0, so three readings of 30.0 first show 9.0.
                        dAngleDifference[idx] = msg.SWAPI16(frame.sd.DataInt16) * 0.1;
                        if (++idx == 10) idx = 0;
                        for (short ii = 0; ii < 10; ii++) nr += dAngleDifference[ii];
                        txtAngleDiffernce.Text = Convert.ToString(nr * 0.1);
                        break;
                    case 0x280C:
                        if (bParamBKP != true) bk_0x280C = msg.SWAP16(frame.sd.DataWord);
                        // The text shows the signed value while oprVal is set to the same bits, so
                        // the control's stored value matches the drive.
                        txtHallOffset.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        txtHallOffset.oprVal.DATA16 = (ushort)msg.SWAPI16(frame.sd.DataInt16);
                        break;
                    case 0x2000:
                        // Only 9999 marks a third-party motor; Start refuses to run the wizard
                        // otherwise.
                        if (msg.SWAPI16(frame.sd.DataInt16) == 9999)
                            bThirdParty = true;
                        else
                            bThirdParty = false;
                        break;
                    case 0x2001:
                        nEncoderType = msg.SWAPI16(frame.sd.DataInt16);
                        break;
                    case 0x201A:
                        nCommutationMethod = msg.SWAPI16(frame.sd.DataInt16);
                        break;
                    case 0x2004:
                        // 0x2004 is the last backed-up object in vectData order, so its reply
                        // closes the window; the 0x2020 and 0x280C backups are taken first as long
                        // as replies keep request order.
                        if (bParamBKP != true) bk_0x2004 = msg.SWAP16(frame.sd.DataWord);
                        bParamBKP = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Queues one read per vectData entry sized by Lenght; lengths other than 1, 2, 4 and 6 are
        /// not requested. Replies arrive later through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            int i;

            for (i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 6)
                {
                    // The 6-byte entry uses a DWord request and then Delay(500), during which
                    // window messages, and other handlers on this thread, keep running.
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                    Delay(500);
                }
            }
        }
        public void StopCommandAndHidePanel()
        {


        }
        public void ShowCmdPanel()
        {
            // Re-reads every listed object; inside the backup window this also refreshes the bk_
            // values.
            ReadParameters();
        }
        public void UpdateChartData()
        {
            // msg.lockObj is held while queueRcvReq is emptied, so every frame taken out is
            // handled by CheckFrameUsb before the lock is released.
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
            // SetVisiableForDrive then resets the steps, reopens the backup window and starts
            // polling for supported families.
            isActive = true;
            SetVisiableForDrive();
        }

        /// <summary>
        /// Unless End applied the results or no backups were taken, the three backed-up objects are written back, with 50 ms
        /// gaps between writes. The 0x4009 clear is sent in both cases.
        /// </summary>
        public void ExitPanel()
        {
            if (bEndPhasing == false && bParamBKP == true)
            {
                msg.WriteSdoWord(0x2004, 0x00, bk_0x2004);
                Delay(50);

                msg.WriteSdoWord(0x2020, 0x00, bk_0x2020);
                Delay(50);

                msg.WriteSdoWord(0x280C, 0x00, bk_0x280C);
            }
            // 3rd party clear
            msg.WriteSdoWord(0x4009, 0x00, 0x0000);

            isActive = false;
            // Polling stops last, after the restore and clear writes were queued.
            DisableTimer();
        }
        public bool isPanelActive()
        {
            return isActive;
        }
        public bool isObjectListed(ushort index)
        {
            // The index is normalised as CheckFrameUsb does, then matched against the vectData
            // objects.
            index = ToBaseIndex(index);

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a reply index back to its base index in vectData, the one BaseProtocol.CheckIndexOffset
        /// shifted to it. Indexes that it leaves alone, such as 0x100A, come back unchanged.
        /// </summary>
        private ushort ToBaseIndex(ushort index)
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (msg.CheckIndexOffset(vectData[i].Index) == index)
                    return vectData[i].Index;
            }
            return index;
        }
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;

        }
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // Each axis shifts indexes by 0x800: axis 1 gives 0x800 and axis 2 gives 0x1000; the
            // ushort cast wraps at axis 32, which yields 0.
            IdxOffset = (ushort)(numAxis * 0x800);
        }
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {

        }

        /// <summary>
        /// Busy-waits at least MS milliseconds, calling DoEvents on each pass so queued window
        /// messages keep being handled; it returns the time at exit.
        /// </summary>
        private static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);

            // The >= comparison means the loop ends only once the clock has passed the deadline.
            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Shows a warning, then a box that closes itself after 5 s, and turns the servo off; only
        /// a third-party motor gets past this to the encoder check, the zeroing writes and the Step
        /// 1 setup.
        /// </summary>
        private void btStartAutoPhase_Click(object sender, RoutedEventArgs e)
        {
            switch (sCulture)
            {
                case "ko-KR":
                    MessageBox.Show("자동 각 설정을 실행하기 전, 기본 파라메터(극수, 폴 피치, 상저항, 상인덕턴스, 엔코더 분해능등)에 알맞은 값을 설정하셔야 됩니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
                case "zh-CN":
                    MessageBox.Show("在进行自动角度调整之前请正确设定参数（极数,磁极距,相电阻，相感应，编码器分辨率）.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
                case "en-US":
                default:
                    MessageBox.Show("Before start auto phase procedures, you need to set basic parameters(number of poles, pole pitch, phase resistance/inductance, encoder resolution and so on) properly!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
            }
            

            // Execution waits here until the box is closed, by the operator or by the 5000 ms
            // timer.
            ShowAutoClosingMessageBox("Please wait a few seconds while Aligning Motor, \n This message box will disappear automatically", "", 5000);

            ServoOff();

            // bThirdParty comes from the 0x2000 reply; without it the wizard stays idle and
            // nothing is written.
            if (bThirdParty != true)
            {                      
                switch (sCulture)
                {
                    case "ko-KR":
                        {
                            MessageBoxResult result = MessageBox.Show("3rd 모터 설정이 필요합니다!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        break;
                    case "zh-CN":
                        {
                            MessageBoxResult result = MessageBox.Show("需要对3rd电机设定.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        break;
                    case "en-US":
                    default:
                        {
                            MessageBoxResult result = MessageBox.Show("You need to configure 3rd party motor first!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        break;
                }                           
            }
            else
            {
                // These encoder types, per family, go through Step 4: family 2 with encoder 7
                // qualifies, as does family 3 with encoder 5, while family 3 with encoder 0 sets
                // bSkipStep4 so Step 3 leads directly to Step 5.
                if (((nDrvFamily != 3) && ((nEncoderType == 0) || (nEncoderType == 1) || (nEncoderType == 7))) || ((nDrvFamily == 3) && ((nEncoderType == 1 || nEncoderType == 2) || nEncoderType == 5)))
                {
                    // For the listed combinations, commutation method 1 aborts Start with a
                    // message before any write.
                    if (nCommutationMethod == 1)
                    {
                        switch (sCulture)
                        {
                            case "ko-KR":
                                {
                                    MessageBoxResult result = MessageBox.Show("엔코더 타입 및 커뮤테이션 방법을 알맞게 설정하여 주십시오!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                break;
                            case "zh-CN":
                                {
                                    MessageBoxResult result = MessageBox.Show("请正确设定编码器类型与通信方式.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                break;
                            case "en-US":
                            default:
                                {
                                    MessageBoxResult result = MessageBox.Show("You need to configure encoder type and commutation method properly!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                                break;
                        }
                        return;
                    }
                    bSkipStep4 = false;
                }
                else bSkipStep4 = true;

                // Writes start only after every check passed; each is followed by a 50 ms Delay,
                // and the three zeroed objects are exactly the ones held in the bk_ fields.
                msg.WriteSdoWord(0x4009, 0x00, 0x07DF);
                Delay(50);

                msg.WriteSdoWord(0x2004, 0x00, 0x0000);
                Delay(50);

                msg.WriteSdoWord(0x2020, 0x00, 0x0000);
                Delay(50);

                msg.WriteSdoWord(0x280C, 0x00, 0x0000);
                Delay(50);

                // Step 1 gets the thick border that marks the current step; the later steps are
                // disabled so the tick handler polls only the position.
                Step1.IsEnabled = true;
                Step1.BorderThickness = new Thickness(2.0);
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1.0);
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1.0);
                Step4.IsEnabled = false;
                Step4.BorderThickness = new Thickness(1.0);
                Step5.IsEnabled = false;
                Step5.BorderThickness = new Thickness(1.0);

                btNext1.IsEnabled = true;

                // Once the entry-time 0x2004 reply has set bParamBKP, these replies refresh the
                // working values and leave the backups holding the settings from before Start.
                ReadParameters();

                chkEncDirection.IsChecked = false;
                chkHallSwapUV.IsChecked = false;
                chkHallSwapVW.IsChecked = false;
                chkHallSwapWU.IsChecked = false;
                chkReverseU.IsChecked = false;
                chkReverseV.IsChecked = false;
                chkReverseW.IsChecked = false;

                // Clears every result of an earlier run so Steps 2 to 4 start from an unswapped,
                // unreversed configuration.
                bEncoderDirectionReversed = false;
                bMotorSwap = false;
                bHallSwap = false;
                bWrongSetup = false;
                bHallPhaseCheck = false;
                bSkip = false;
                chkSwapMotor.IsChecked = false;
                chkEncDirection.IsChecked = false;
                nPositionOffset = 0;
                PhaseConfiguration = 0;
                HallPhaseAngle = -1.0;
                lbErrorMessage.Visibility = Visibility.Collapsed;
                TGauge2.Background = Brushes.LightGray;
                bHallAngleErr = false;
                tbStep2.Text = "";
                txtStatus.Text = "";
                bStartStep = false;
            }
        }

        /// <summary>
        /// Moves to Step 2 and records the current feedback position as the start of the direction
        /// test.
        /// </summary>
        private void btNext1_Click(object sender, RoutedEventArgs e)
        {
            Step1.IsEnabled = false;
            Step1.BorderThickness = new Thickness(1.0);
            Step2.IsEnabled = true;
            Step2.BorderThickness = new Thickness(2.0);

            btNext2.IsEnabled = false;

            nPos1 = Convert.ToInt32(txtFeedbackPos.Text);

            // Both positions come from the same text here, so their difference is 0 and bSkip
            // becomes true; btNext2_Click then decides the direction after the move.
            if (bSkip == false)
            {
                nPos2 = Convert.ToInt32(txtFeedbackPos.Text);

                if ((nPos1 - nPos2 > -100) && (nPos1 - nPos2 < 100))
                    bSkip = true;
                else
                {
                    if (nPos2 > nPos1)
                        bEncoderDirectionReversed = false;
                    else
                        bEncoderDirectionReversed = true;
                }
            }
        }

        private void btBack2_Click(object sender, RoutedEventArgs e)
        {
            // Stops the motor, returns to Step 1 and restarts the direction test from the current
            // position.
            lock (lockObject)
            {
                ServoOff();

                Step1.IsEnabled = true;
                Step1.BorderThickness = new Thickness(2.0);
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1.0);

                nPos1 = Convert.ToInt32(txtFeedbackPos.Text);

                bSkip = false;
                bEncoderDirectionReversed = false;
            }
        }

        private void btNext2_Click(object sender, RoutedEventArgs e)
        {
            // Stops the motor, moves to Step 3 and derives encoder reversal from the position
            // change; the drive writes happen on the next tick through nWrite = 2.
            lock (lockObject)
            {
                ServoOff();

                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1.0);
                Step3.IsEnabled = true;
                Step3.BorderThickness = new Thickness(2.0);

                btNext3.IsEnabled = false;

                // With bMotorSwap false, a rise from nPos1 1000 to nPos2 5000 means not reversed,
                // and equal positions count as reversed; after a No in Step 2 the same rise means
                // reversed.
                if (bSkip == true)
                {
                    nPos2 = Convert.ToInt32(txtFeedbackPos.Text);

                    if (bMotorSwap == false)
                    {
                        if (nPos2 > nPos1)
                            bEncoderDirectionReversed = false;
                        else
                            bEncoderDirectionReversed = true;
                    }
                    else
                    {
                        if (nPos2 > nPos1)
                            bEncoderDirectionReversed = true;
                        else
                            bEncoderDirectionReversed = false;
                    }
                }

                // Bit 0 ends up set exactly when one of the two flags is true, and chkEncDirection
                // always follows bEncoderDirectionReversed.
                if (bEncoderDirectionReversed == false && bMotorSwap == false)
                {
                    chkEncDirection.IsChecked = false;
                    PhaseConfiguration = (ushort)ResetBit(PhaseConfiguration, 0);
                    chkSwapMotor.IsChecked = false;
                }
                else if (bEncoderDirectionReversed == false && bMotorSwap == true)
                {
                    chkEncDirection.IsChecked = false;
                    PhaseConfiguration = (ushort)SetBit(PhaseConfiguration, 0);
                    chkSwapMotor.IsChecked = true;
                }
                else if (bEncoderDirectionReversed == true && bMotorSwap == false)
                {
                    chkEncDirection.IsChecked = true;
                    PhaseConfiguration = (ushort)SetBit(PhaseConfiguration, 0);
                    chkSwapMotor.IsChecked = true;
                }
                else
                {
                    chkEncDirection.IsChecked = true;
                    PhaseConfiguration = (ushort)ResetBit(PhaseConfiguration, 0);
                    chkSwapMotor.IsChecked = false;
                }
                nWrite = 2;
            }
        }

        private void btBack3_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObject)
            {
                // Undoes Step 2's result at once rather than through the tick: encoder direction 0
                // and bit 0 cleared, keeping the single-ended bit, with 50 ms between writes.
                ServoOff();

                msg.WriteSdoWord(0x2004, 0, 0);
                Delay(50);
                chkEncDirection.IsChecked = false;

                PhaseConfiguration = (ushort)ResetBit(PhaseConfiguration, 0);
                msg.WriteSdoWord(0x2020, 0x00, (ushort)(PhaseConfiguration | bk_UseSingleEnded));
                Delay(50);
                chkSwapMotor.IsChecked = false;


                Step2.IsEnabled = true;
                Step2.BorderThickness = new Thickness(2.0);
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1.0);
            }
        }

        private void btNext3_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();

            // Goes to Step 4, or straight to Step 5 when Start set bSkipStep4; Next in Step 4
            // stays disabled until a fresh Hall capture finishes.
            if (bSkipStep4 == false)
            {
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1.0);
                Step4.IsEnabled = true;
                Step4.BorderThickness = new Thickness(2.0);

                btNext4.IsEnabled = false;
            }
            else
            {
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1.0);
                Step5.IsEnabled = true;
                Step5.BorderThickness = new Thickness(2.0);
            }
        }

        private void btBack4_Click(object sender, RoutedEventArgs e)
        {
            // Back from Step 4 returns to Step 3 with the motor stopped.
            ServoOff();

            Step3.IsEnabled = true;
            Step3.BorderThickness = new Thickness(2.0);
            Step4.IsEnabled = false;
            Step4.BorderThickness = new Thickness(1.0);
        }

        private void btNext4_Click(object sender, RoutedEventArgs e)
        {
            bool bDataOK = true;
            int i;

            lock (lockObject)
            {
                // Refuses while the Hall capture is still running and leaves the step unchanged.
                if (bHallPhaseCheck == true)
                {
                    switch (sCulture)
                    {
                        case "ko-KR":
                            MessageBoxResult result1 = MessageBox.Show("Hall 신호 확인이 완료될 때까지 기다려주십시오!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        case "zh-CN":
                            MessageBoxResult result2 = MessageBox.Show("请等待至Hall信号确认完成.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        case "en-US":
                        default:
                            MessageBoxResult result3 = MessageBox.Show("Please wait until hall checking is done!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                    }
                    return;
                }

                ServoOff();

                bDataOK = true;

                // States 0 (000b) and 7 (111b) count as invalid; one of them among the six
                // captured states marks the set as bad.
                for (i = 0; i < (6); i++)
                {
                    if ((nHallValueBuffer[i + 4] == 0) || (nHallValueBuffer[i + 4] == 7))
                    {
                        bDataOK = false;
                        break;
                    }
                }

                short[] nDataBuffer = new short[6];

                // Flips one Hall bit at a time, U, then V, then W; the first flip that makes all
                // six states valid toggles that input's Reverse checkbox. Captured 1, 0, 2, 6, 7,
                // 5 XOR 0x4 gives 5, 4, 6, 2, 3, 1, all valid, so Reverse U toggles.
                if (bDataOK == false)
                {
                    // invert Hall U
                    for (i = 0; i < 6; i++) nDataBuffer[i] = nHallValueBuffer[i + 4];
                    for (i = 0; i < 6; i++)
                    {
                        nDataBuffer[i] ^= 0x04;			// 100b exor
                        if ((nDataBuffer[i] == 0x00) || (nDataBuffer[i] == 0x07))
                        {
                            break;
                        }
                    }
                    // i reaches 6 only when the loop never broke, meaning every flipped state was
                    // valid.
                    if (i == 6)
                    {
                        chkReverseU.IsChecked = (chkReverseU.IsChecked == false) ? true : false;
                    }
                    else
                    {
                        // invert Hall V
                        for (i = 0; i < 6; i++) nDataBuffer[i] = nHallValueBuffer[i + 4];
                        for (i = 0; i < 6; i++)
                        {
                            nDataBuffer[i] ^= 0x02;			// 010B exor
                            if ((nDataBuffer[i] == 0x00) || (nDataBuffer[i] == 0x07))
                            {
                                break;
                            }
                        }
                        if (i == 6)
                        {
                            chkReverseV.IsChecked = (chkReverseV.IsChecked == false) ? true : false;
                        }
                        else
                        {
                            // invert Hall W
                            for (i = 0; i < 6; i++) nDataBuffer[i] = nHallValueBuffer[i + 4];
                            for (i = 0; i < 6; i++)
                            {
                                nDataBuffer[i] ^= 0x01;			// 001B exor
                                if ((nDataBuffer[i] == 0x00) || (nDataBuffer[i] == 0x07))
                                {
                                    break;
                                }
                            }
                            if (i == 6)
                            {
                                chkReverseW.IsChecked = (chkReverseW.IsChecked == false) ? true : false;
                            }
                        }
                    }
                }
                else
                {
                    // Valid data is used as captured.
                    for (i = 0; i < 6; i++)
                    {
                        nDataBuffer[i] = nHallValueBuffer[i + 4];
                    }
                }

                // The expected order is the cycle 5, 4, 6, 2, 3, 1; each case starts that cycle at
                // the first captured state and flags a swap on any mismatch. A first state of 0, 7
                // or -1 matches no case, leaving bHallSwap unchanged.
                switch (nDataBuffer[0])
                {
                    case 0x05:
                        if (nDataBuffer[1] != 0x04) bHallSwap = true;
                        if (nDataBuffer[2] != 0x06) bHallSwap = true;
                        if (nDataBuffer[3] != 0x02) bHallSwap = true;
                        if (nDataBuffer[4] != 0x03) bHallSwap = true;
                        if (nDataBuffer[5] != 0x01) bHallSwap = true;
                        break;
                    case 0x04:
                        if (nDataBuffer[1] != 0x06) bHallSwap = true;
                        if (nDataBuffer[2] != 0x02) bHallSwap = true;
                        if (nDataBuffer[3] != 0x03) bHallSwap = true;
                        if (nDataBuffer[4] != 0x01) bHallSwap = true;
                        if (nDataBuffer[5] != 0x05) bHallSwap = true;
                        break;
                    case 0x06:
                        if (nDataBuffer[1] != 0x02) bHallSwap = true;
                        if (nDataBuffer[2] != 0x03) bHallSwap = true;
                        if (nDataBuffer[3] != 0x01) bHallSwap = true;
                        if (nDataBuffer[4] != 0x05) bHallSwap = true;
                        if (nDataBuffer[5] != 0x04) bHallSwap = true;
                        break;
                    case 0x02:
                        if (nDataBuffer[1] != 0x03) bHallSwap = true;
                        if (nDataBuffer[2] != 0x01) bHallSwap = true;
                        if (nDataBuffer[3] != 0x05) bHallSwap = true;
                        if (nDataBuffer[4] != 0x04) bHallSwap = true;
                        if (nDataBuffer[5] != 0x06) bHallSwap = true;
                        break;
                    case 0x03:
                        if (nDataBuffer[1] != 0x01) bHallSwap = true;
                        if (nDataBuffer[2] != 0x05) bHallSwap = true;
                        if (nDataBuffer[3] != 0x04) bHallSwap = true;
                        if (nDataBuffer[4] != 0x06) bHallSwap = true;
                        if (nDataBuffer[5] != 0x02) bHallSwap = true;
                        break;
                    case 0x01:
                        if (nDataBuffer[1] != 0x05) bHallSwap = true;
                        if (nDataBuffer[2] != 0x04) bHallSwap = true;
                        if (nDataBuffer[3] != 0x06) bHallSwap = true;
                        if (nDataBuffer[4] != 0x02) bHallSwap = true;
                        if (nDataBuffer[5] != 0x03) bHallSwap = true;
                        break;
                }

                // Swapping V and W maps 5, 4, 6, 2, 3, 1 onto 6, 4, 5, 1, 3, 2, the same cycle run
                // backwards.
                if (bHallSwap == true)
                {
                    chkHallSwapVW.IsChecked = (chkHallSwapVW.IsChecked == false) ? true : false;
                }


                // The checkboxes are mirrored into bits 8, 9, 10 and 13; every other bit keeps its
                // value.
                PhaseConfiguration = (chkReverseU.IsChecked == false) ? (ushort)ResetBit(PhaseConfiguration, 8) : (ushort)SetBit(PhaseConfiguration, 8);
                PhaseConfiguration = (chkReverseV.IsChecked == false) ? (ushort)ResetBit(PhaseConfiguration, 9) : (ushort)SetBit(PhaseConfiguration, 9);
                PhaseConfiguration = (chkReverseW.IsChecked == false) ? (ushort)ResetBit(PhaseConfiguration, 10) : (ushort)SetBit(PhaseConfiguration, 10);
                PhaseConfiguration = (chkHallSwapVW.IsChecked == false) ? (ushort)ResetBit(PhaseConfiguration, 13) : (ushort)SetBit(PhaseConfiguration, 13);

                // 0x2020 is written on the next tick.
                nWrite = 4;

                Step4.IsEnabled = false;
                Step4.BorderThickness = new Thickness(1.0);
                Step5.IsEnabled = true;
                Step5.BorderThickness = new Thickness(2.0);

                // The Hall angle error is cleared so Step 5 judges only its own jogs.
                lbErrorMessage.Visibility = Visibility.Collapsed;
                TGauge2.Background = Brushes.LightGray;
                bHallAngleErr = false;
            }
        }

        private void btBack5_Click(object sender, RoutedEventArgs e)
        {
            // Back from Step 5 always returns to Step 4, even when Start set bSkipStep4.
            ServoOff();

            Step4.IsEnabled = true;
            Step4.BorderThickness = new Thickness(2.0);
            Step5.IsEnabled = false;
            Step5.BorderThickness = new Thickness(1.0);
        }
        private void btEnd_Click(object sender, RoutedEventArgs e)
        {
            // Ends the wizard either way: all steps are disabled, and the result is applied or the
            // backups are written back, followed by the 0x4009 clear.
            MessageBoxResult resultYesNo = MessageBoxResult.None;

            lock (lockObject)
            {
                ServoOff();
                switch (sCulture)
                {
                    case "ko-KR":
                        resultYesNo = MessageBox.Show("모터 위상 각은 홀 각도와 일치합니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "zh-CN":
                        resultYesNo = MessageBox.Show("电机的相位角度与Hall角度一致?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "en-US":
                    default:
                        resultYesNo = MessageBox.Show("Does motor phase angle come into line with hall angle?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                }
                

                Step1.IsEnabled = false;
                Step1.BorderThickness = new Thickness(1.0);
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1.0);
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1.0);
                Step4.IsEnabled = false;
                Step4.BorderThickness = new Thickness(1.0);
                Step5.IsEnabled = false;
                Step5.BorderThickness = new Thickness(1.0);

                bool bApply = false;

                // Applying needs a Yes, and a second Yes when a Hall angle jump was flagged.
                if (resultYesNo == MessageBoxResult.Yes)
                {
                    if(bHallAngleErr == false)
                    {
                        bApply = true;
                    }
                    else
                    {
                        switch (sCulture)
                        {
                            case "ko-KR":
                                resultYesNo = MessageBox.Show("홀 각도 확인 동안 오류가 발생하였습니다. 결과를 적용하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            case "zh-CN":
                                resultYesNo = MessageBox.Show("在确认HALL角度过程中发生错误，确定使用该结果吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            case "en-US":
                            default:
                                resultYesNo = MessageBox.Show("There was error during cheking hall anlge value. Do you want apply results anyway?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                        }

                        if (resultYesNo == MessageBoxResult.Yes)
                            bApply = true;
                        else
                            bApply = false;
                    }
                }
                else
                {
                    bApply = false;
                }

                if (bApply == true)
                {
                    // Only the Hall offset is written here; the phase configuration and encoder
                    // direction written during the steps stay in place, and bEndPhasing keeps
                    // ExitPanel from restoring them.
                    msg.WriteSdoWord(txtHallOffset.Index, txtHallOffset.SubIdx, (ushort)LatchedHallOffset);
                    Delay(50);
                    txtHallOffset.tb.Text = Convert.ToString(LatchedHallOffset);
                    bEndPhasing = true;
                }
                else
                {
                    // Restores the three values captured at panel entry, 50 ms apart, and leaves
                    // bEndPhasing false so ExitPanel restores them again.
                    msg.WriteSdoWord(0x2004, 0x00, bk_0x2004);
                    Delay(50);

                    msg.WriteSdoWord(0x2020, 0x00, bk_0x2020);
                    Delay(50);

                    msg.WriteSdoWord(0x280C, 0x00, bk_0x280C);
                    Delay(50);

                    bEndPhasing = false;
                }

                // 3rd party clear
                msg.WriteSdoWord(0x4009, 0x00, 0x0000);
                Delay(50);
            }
        }
        private void txtSetCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            // Writes the control's value on a key press once IsChanged reports a change.
            if (txtSetCurrent.IsChanged())
            {
                msg.WriteSdoWord(txtSetCurrent.Index, txtSetCurrent.SubIdx, txtSetCurrent.oprVal.DATA16);
            }
        }

        private void txtSetSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, txtSetSpeed.oprVal.DATA16);
            }
        }
        private void txtHallOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHallOffset.IsChanged())
            {
                msg.WriteSdoWord(txtHallOffset.Index, txtHallOffset.SubIdx, txtHallOffset.oprVal.DATA16);
            }
        }

        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            // The jog buttons stay disabled during the 5 s alignment Delay, which keeps handling
            // window messages, so polling and replies continue meanwhile.
            btMoveBackward.IsEnabled = false;
            btMoveForward.IsEnabled = false;

            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.SERVOON);
            txtStatus.Text = "Motor Aligning";
            Delay(5000);
            txtStatus.Text = "Motor Align Complete";


            // Convert.ToInt16 rounds the displayed double to the nearest whole degree, to even on
            // a tie; negative results get 360 added, so -30.4 becomes -30 and then 330.
            LatchedHallOffset = Convert.ToInt16(Convert.ToDouble(txtAngleDiffernce.Text));
            
            
            if (LatchedHallOffset < 0) LatchedHallOffset += 360;
            
            btMoveBackward.IsEnabled = true;
            btMoveForward.IsEnabled = true;
            
        }
        private void btStartMove2_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBoxResult.None;

            // The 2 s Sleep blocks the UI thread before the direction question appears.
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS1);
            System.Threading.Thread.Sleep(2000);

            btStop2.IsEnabled = false;

            // From here the tick polls 0x4015, and its reply re-enables Next and Stop when the
            // move ends.
            bStartStep = true;

            switch (sCulture)
            {
                case "ko-KR":
                    result = MessageBox.Show("모터가 정방향으로 구동합니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
                case "zh-CN":
                    result = MessageBox.Show("电机是正方向运转吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
                case "en-US":
                default:
                    result = MessageBox.Show("Does motor move positive direction?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
            }
            

            // A No marks the motor phases as swapped; btNext2_Click then inverts the direction
            // inference.
            if (result == MessageBoxResult.Yes)
            {
                bMotorSwap = false;
            }
            else
            {
                bMotorSwap = true;
            }
        }
        private void btStartMove3_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBoxResult.None;

            // Direction follows bMotorSwap, negative when false and positive when true; variant 1
            // is used when Swap Motor and Encoder Direction agree and variant 2 when they differ,
            // so an unchecked Swap Motor with a checked Encoder Direction and bMotorSwap false
            // sends ROTATENEG2.
            if (bMotorSwap == false)
            {
                if ((bool)chkSwapMotor.IsChecked == false && (bool)chkEncDirection.IsChecked == false)
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATENEG1);
                }
                else if ((bool)chkSwapMotor.IsChecked == true && (bool)chkEncDirection.IsChecked == true)
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATENEG1);
                }
                else
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATENEG2);
                }

                System.Threading.Thread.Sleep(2000);
                switch (sCulture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("모터가 역방향으로 전기각 2사이클 이동하였습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("电机有无反方向运转 2 electric cycles?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("Does motor move negative two electric cycles?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                }
               
            }
            else
            {
                if ((bool)chkSwapMotor.IsChecked == false && (bool)chkEncDirection.IsChecked == false)
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS1);
                }
                else if ((bool)chkSwapMotor.IsChecked == true && (bool)chkEncDirection.IsChecked == true)
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS1);
                }
                else
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS2);
                }

                System.Threading.Thread.Sleep(2000);
                switch (sCulture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("모터가 정방향으로 전기각 2사이클 이동하였습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("电机有无正方向运转 2 electric cycles.?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("Does motor move positive two electric cycles?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                }
                
            }
            // The answer sets bWrongSetup; Next in Step 3 is enabled either way.
            if (result == MessageBoxResult.Yes)
            {
                bWrongSetup = false;
            }
            else
            {
                bWrongSetup = true;
            }
            btNext3.IsEnabled = true;
        }
        private void btStartMove4_Click(object sender, RoutedEventArgs e)
        {
            // Starts a positive move and a fresh Hall capture; every slot becomes -1, so the first
            // reading other than 0xFFFF differs from slot 0 and lands in slot 1.
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS1);

            for (int i = 0; i < 100; i++) nHallValueBuffer[i] = -1;

            bHallPhaseCheck = true;
            nCnt = 0;
        }


        private void btMoveBackward_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATENEG);
        }

        private void btMoveForward_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS);
        }



        private void ManualStop()
        {
            // Sends the STOP argument with the commutation command.
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.STOP);

        }
        public void ServoOff()
        {
            // STOP goes out before SERVOOFF; most step buttons call this before changing step.
            ManualStop();
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.SERVOOFF);
        }

        private uint ResetBit(uint value, int bitpos)
        {
            uint bmask;

            // Math.Pow(2, 13) gives 8192 = 0x2000, so ResetBit(0x2101, 13) returns 0x0101.
            bmask = (uint)Math.Pow(2, bitpos);
            return (value & ~bmask);
        }
        private uint SetBit(uint value, int bitpos)
        {
            uint bmask;

            // SetBit(0x0000, 8) returns 0x0100; callers cast the uint result back to ushort.
            bmask = (uint)Math.Pow(2, bitpos);
            return (value | bmask);
        }

        private void btSkip_Click(object sender, RoutedEventArgs e)
        {
            // Makes btNext1_Click leave direction detection to btNext2_Click.
            bSkip = true;
        }

        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
            txtStatus.Text = "SV_OFF";
        }
        private void btResetPosition_Click(object sender, RoutedEventArgs e)
        {
            // Adds the shown relative position to the offset so the Step 3 display restarts at 0:
            // shown 2000 with offset 10000 gives offset 12000.
            nPositionOffset += Convert.ToInt32(txtFeedbackPos3.Text);
        }

        private void btMoveForward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Jogging starts on mouse-down and sets isJogPressed, which arms the Hall angle jump
            // check in CheckFrameUsb.
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATEPOS);
            isJogPressed = true;
            txtStatus.Text = "Move Positive";
        }

        private void btMoveForward_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse-up stops the jog and disarms the Hall angle check.
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.STOP);
            isJogPressed = false;
            txtStatus.Text = "Stop";
        }

        private void btMoveBackward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (int)CommandArgManualJog.ROTATENEG);
            isJogPressed = true;
            txtStatus.Text = "Move Negative";
        }


        public void SetVisiableForDrive()
        {
            // Opens a new backup window and disables every step; families 0, 6 and 7 only disable
            // Start and return, leaving polling off and nothing read.
            bEndPhasing = bParamBKP = false;

            Step1.IsEnabled = false;
            Step2.IsEnabled = false;
            Step3.IsEnabled = false;
            Step4.IsEnabled = false;
            Step5.IsEnabled = false;

            switch (nDrvFamily)
            {
                case 0:
                case 6:
                case 7:
                    btStart.IsEnabled = false;
                    return;
                default:
                    btStart.IsEnabled = true;
                    break;
            }

            bSkip = false;
            isActive = true;
            // This read captures the backups because bParamBKP was just cleared.
            ReadParameters();
            EnableTimer();
        }
        public void ShowAutoClosingMessageBox(string message, string caption, short nWait)
        {
            // A one-shot timer posts WM_CLOSE (0x0010) to the window found by caption after nWait
            // ms, while MessageBox.Show blocks until then or until the operator closes it; nWait
            // is a short, so the longest wait is 32767 ms.
            System.Timers.Timer timerForpopup = new System.Timers.Timer(nWait) { AutoReset = false };
            timerForpopup.Elapsed += (a, c) =>
            {
                IntPtr bar = FindWindowByCaption(IntPtr.Zero, caption);
                // FindWindow returns zero when no window matches, and then nothing is posted.
                if (bar.ToInt32() != 0) PostMessage(bar, 0x0010, 0, 0);
            };
            timerForpopup.Enabled = true;
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// The class-name argument is passed as IntPtr.Zero, so only the caption is matched.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        /// <summary>
        /// PostMessage queues the message and returns without waiting for the target window.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int PostMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);
    }
}
