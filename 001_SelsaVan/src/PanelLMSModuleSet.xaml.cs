/*
 * Provides a WPF panel that sends LMS calibration, module-ID, L/R sensor-difference and amplitude
 * commands to a module, and shows seven 16-bit objects listed in vectData. Every request is queued
 * on the BaseProtocol instance msg. Received frames come in through AddtoQueue, which drains msg's
 * receive queue into CheckFrameUsb. CheckFrameUsb updates text boxes, indicator colors and the
 * busy flags in register_access_status. While the panel is active, between EnterPanel and
 * ExitPanel, a one-second timer polls the status, home-sensor and busy words. Command handlers
 * refuse to start while checkProcess or the matching busy bit is set, then wait in Delay loops
 * that keep the UI pumping until the busy bit clears.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.Timers;



namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelLMSModuleSet.xaml
    /// </summary>
   
    public partial class PanelLMSModuleSet : UserControl, IPanel
    {
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Describes one object the panel reads: its 16-bit index, sub-index and byte length.
        /// ReadParameters chooses a byte, word or double-word read from Lenght (1, 2 or 4) and
        /// skips any other length.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public Byte SubIdx;
            public UInt16 Lenght;
        }

        /// <summary>
        /// Busy flags decoded from the 0x4018 status word in CheckFrameUsb. Handlers read them to
        /// refuse a new command and to wait for one to finish.
        /// </summary>
        private Register_Access register_access_status;
        /// <summary>
        /// Command codes passed as the first argument of msg.SendCmdDriveMov; each is paired with
        /// an argument from one of the ARG_ enums below or with a raw number.
        /// </summary>
        enum CommandCode : UInt16
        {
            LMS_CALIBRATION = 16,
            LMS_Module_ID_ACCESS = 17,
            LMS_LR_SENSOR_DIFFERENCE = 18,
            LMS_HOME_SENSOR_ACCESS = 19,
            LMS_EEPROM_BUSY_RESET = 20,
        }
        /// <summary>
        /// Arguments for LMS_CALIBRATION: start, stop and EEPROM store, each for the left and the
        /// right side.
        /// </summary>
        enum ARG_LMS_CALIBRATION : UInt16
        {
            L_WRITE_EEPROM = 1,
            L_START = 2,
            R_START = 3,
            R_WRITE_EEPROM = 4,
            L_STOP = 5,
            R_STOP = 6,

        }
        /// <summary>
        /// Arguments for LMS_Module_ID_ACCESS; LMS_LR_SENSOR_DIFFERENCE reuses the same WRITE and
        /// READ values.
        /// </summary>
        enum ARG_LMS_MODULE_ACCESS : UInt16
        {

            WRITE = 1,
            READ = 2,
        }
        /// <summary>
        /// Arguments for LMS_HOME_SENSOR_ACCESS. btnStartReadAmp_Click sends LEFT_AMP and RIGHT_AMP
        /// back to back, and btnReadHSensor_Click sends one of them.
        /// </summary>
        enum ARG_LMS_HOME_SENSOR_ACCESS : UInt16
        {
            READ = 1,
            LEFT_AMP = 2,
            RIGHT_AMP = 3,
        }
        /// <summary>
        /// Table of the seven objects, filled in the constructor. Positions matter: entry 1 is the
        /// write target for the L/R difference, entries 2, 3 and 6 are polled on every timer tick,
        /// and entries 4 and 5 are polled only in continuous read. Entry 6 is the busy-status word,
        /// which ReadParameters leaves out.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];

        /// <summary>
        /// Side selected by the radio buttons. The Checked handlers keep at most one of LEFT and
        /// RIGHT true; both stay false until one is checked.
        /// </summary>
        private Read_Amplitude readAmplitude;

        /// <summary>
        /// Values 0 to 12 match the bit positions of the 0x4018 status word that CheckFrameUsb
        /// decodes into Register_Access.
        /// </summary>
        enum Register_Process : UInt16
        {
            L_EEPROM_WRITE = 0,
            R_EEPROM_WRITE = 1,
            L_AUTO_CALIB_CMD = 2,
            R_AUTO_CALIB_CMD = 3,
            L_IDLE_CMD = 4,
            R_IDLE_CMD = 5,
            READ_MODULE_ID = 6,
            WRITE_MODULE_ID = 7,
            READ_SEN_DIFF = 8,
            WRITE_SEN_DIFF = 9,
            READ_HOME_SEN = 10,
            L_READ_AMP = 11,
            R_READ_AMP = 12,
        };

        struct Read_Amplitude
        {
            public bool LEFT;
            public bool RIGHT;
        };

        /// <summary>
        /// One flag per bit of the 0x4018 word, in bit order from L_WRITE_EEP_BUSY at bit 0 to
        /// READ_R_AMP at bit 12. A set flag means the module's last reply showed that operation as
        /// still in progress.
        /// </summary>
        struct Register_Access
        {
            public bool L_WRITE_EEP_BUSY;
            public bool R_WRITE_EEP_BUSY;
            public bool L_CAL_CMD_BUSY;
            public bool R_CAL_CMD_BUSY;

            public bool L_IDLE_CMD_BUSY;
            public bool R_IDLE_CMD_BUSY;

            public bool READ_ID_BUSY;
            public bool WRITE_ID_BUSY;

            public bool READ_DIFF_BUSY;
            public bool WRITE_DIFF_BUSY;

            public bool READ_HOME_SEN;

            public bool READ_L_AMP;
            public bool READ_R_AMP;
        };
        /// <summary>
        /// Protocol object that holds the send and receive queues; every read, write and command in
        /// this panel goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Polls the module once per second while the panel is active. The constructor replaces
        /// this instance and leaves the new one disabled until EnableTimer.
        /// </summary>
        private System.Timers.Timer monitorData = new System.Timers.Timer(1000);

        /// <summary>
        /// Wires the timer handler and fills vectData. The timer stays off, so nothing is polled
        /// before EnterPanel.
        /// </summary>
        public PanelLMSModuleSet()
        {
            InitializeComponent();

            monitorData = new System.Timers.Timer();
            monitorData.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            monitorData.Interval = 1000;    //1 sec
            monitorData.Enabled = false;

            // All seven entries are 2-byte words with sub-index 0, so ReadParameters issues
            // ReadSdoWord for each of the entries it covers.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2000;
            vectData[0].SubIdx = 0x00;
            vectData[0].Lenght = 2;

            vectData[1].Index = 0x2086;
            vectData[1].SubIdx = 0x00;
            vectData[1].Lenght = 2;

            vectData[2].Index = 0x2625;
            vectData[2].SubIdx = 0x00;
            vectData[2].Lenght = 2;

            vectData[3].Index = 0x2624;
            vectData[3].SubIdx = 0x00;
            vectData[3].Lenght = 2;

            vectData[4].Index = 0x262A;
            vectData[4].SubIdx = 0x00;
            vectData[4].Lenght = 2;

            vectData[5].Index = 0x262B;
            vectData[5].SubIdx = 0x00;
            vectData[5].Lenght = 2;

            vectData[6].Index = 0x4018;
            vectData[6].SubIdx = 0x00;
            vectData[6].Lenght = 2;
            
        }

        /// <summary>
        /// Runs on each timer tick and queues new reads only when msg has no pending send requests,
        /// so ticks do not stack requests while sending is slow. It reads the L/R difference
        /// (0x2625), the home-sensor bits (0x2624) and the busy word (0x4018), plus both amplitudes
        /// when continuous_read is set. Replies are applied later by CheckFrameUsb.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() < 1)
            {
                msg.ReadSdoWord(vectData[2].Index, vectData[2].SubIdx);
                msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx);
                msg.ReadSdoWord(vectData[6].Index, vectData[6].SubIdx);

                if (continuous_read)
                {
                    msg.ReadSdoWord(vectData[4].Index, vectData[4].SubIdx);
                    msg.ReadSdoWord(vectData[5].Index, vectData[5].SubIdx);
                }
            }

        }

        /// <summary>
        /// Passes the next outgoing frame from msg to whoever transmits it.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Stores a received frame in msg and then drains the whole receive queue at once, so the
        /// display is updated on the calling thread as each frame arrives.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Number of frames msg still has to send.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Queues a fresh read of vectData entries 0 to 5; the values appear only when the replies
        /// pass through CheckFrameUsb.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();

        }

        /// <summary>
        /// Clears the command and continuous-read state before polling starts, so state left from
        /// an earlier visit cannot block the handlers.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            continuous_read = false;
            checkProcess = false;
            EnableTimer();
            ReadParameters();
            lbStatus.Content = "-";
        }

        /// <summary>
        /// Stops the timer first so no new polls are queued once the panel is left.
        /// </summary>
        public void ExitPanel()
        {
            DisableTimer();
            continuous_read = false;
            checkProcess = false;
            isActive = false;
        }

        /// <summary>
        /// Applies one received frame to the UI or to register_access_status. Index, length and
        /// data arrive byte-swapped and go through SWAP16 or SWAPI16 before use. Only frames with
        /// ProtocolCtrl equal to 0 are handled, and indexes not listed in the switch are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 index = msg.SWAP16(frame.sd.Index);
            Byte subIndex = frame.sd.SubIndex;
            UInt16 lenght = msg.SWAP16(frame.sd.NumberofBytes);

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (index)
                {
                    case 0x2000://Device ID
                        txtModuleID.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2625://9765
                        // 0x2625 and 0x2086 are signed, so SWAPI16 on DataInt16 keeps negative
                        // differences negative.
                        txtLRDiff.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case 0x2086://8326
                        txtWriteLRDiff.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case 0x2624: //9764
                        // Bits 0 to 3 light txtR0 to txtR3, and bits 4 to 7 light txtL0 to txtL3.
                        // For example, 0x21 turns R0 and L1 green and leaves the other six gray.
                        // Higher bits are ignored.
                        UInt32 element = msg.SWAP16(frame.sd.DataWord);
                        if ((element & 0x01) == 0x01)
                        {
                            txtR0.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtR0.Background = Brushes.LightGray;
                        }

                        if ((element & 0x02) >> 1 == 0x01)
                        {
                            txtR1.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtR1.Background = Brushes.LightGray;
                        }

                        if ((element & 0x04) >> 2 == 0x01)
                        {
                            txtR2.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtR2.Background = Brushes.LightGray;
                        }

                        if ((element & 0x08) >> 3 == 0x01)
                        {
                            txtR3.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtR3.Background = Brushes.LightGray;
                        }

                    

                        if ((element & 0x10) >> 4 == 0x01)
                        {
                            txtL0.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtL0.Background = Brushes.LightGray;
                        }

                        if ((element & 0x20) >> 5 == 0x01)
                        {
                            txtL1.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtL1.Background = Brushes.LightGray;
                        }

                        if ((element & 0x40) >> 6 == 0x01)
                        {
                            txtL2.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtL2.Background = Brushes.LightGray;
                        }

                        if ((element & 0x80) >> 7 == 0x01)
                        {
                            txtL3.Background = Brushes.LimeGreen;
                        }
                        else
                        {
                            txtL3.Background = Brushes.LightGray;
                        }
                        break;
                    case 0x262A: // 9770
                        txtAmplitudeL.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x262B: //9771
                        txtAmplitudeR.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x4018: //16408
                        // Keeps the raw word and splits bits 0 to 12 into the busy flags. A later
                        // 0x4018 reply with the bit cleared is the only thing that clears a flag,
                        // and that is what ends the wait loops in the command handlers.
                        checkEEPROMbusy = msg.SWAP16(frame.sd.DataWord);
                        register_access_status.L_WRITE_EEP_BUSY = Convert.ToBoolean(checkEEPROMbusy & 0x0001);
                        register_access_status.R_WRITE_EEP_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0002) >> 1);

                        register_access_status.L_CAL_CMD_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0004) >> 2);
                        register_access_status.R_CAL_CMD_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0008) >> 3);

                        register_access_status.L_IDLE_CMD_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0010) >> 4);
                        register_access_status.R_IDLE_CMD_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0020) >> 5);

                        register_access_status.READ_ID_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0040) >> 6);
                        register_access_status.WRITE_ID_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0080) >> 7);

                        register_access_status.READ_DIFF_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0100) >> 8);
                        register_access_status.WRITE_DIFF_BUSY = Convert.ToBoolean((checkEEPROMbusy & 0x0200) >> 9);

                        register_access_status.READ_HOME_SEN = Convert.ToBoolean((checkEEPROMbusy & 0x0400) >> 10);

                        register_access_status.READ_L_AMP = Convert.ToBoolean((checkEEPROMbusy & 0x0800) >> 11);
                        register_access_status.READ_R_AMP = Convert.ToBoolean((checkEEPROMbusy & 0x1000) >> 12);
                        break;
                }
            }
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Linear search over the seven vectData indexes. It returns true for any of them,
        /// including the 0x4018 busy word.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            for (int idx = 0; idx < vectData.Length; idx++)
            {
                if (index == vectData[idx].Index) return true;
            }
            return false;
        }
        ushort nDrvFamily = 0;

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {


        }
        /// <summary>
        /// Last raw 0x4018 status word, decoded bit by bit in CheckFrameUsb.
        /// </summary>
        UInt16 checkEEPROMbusy = 0;

        /// <summary>
        /// True while a multi-step command runs in this panel. Handlers set it before their waits
        /// and clear it afterwards, and EnterPanel and ExitPanel reset it.
        /// </summary>
        bool checkProcess = false;
        /// <summary>
        /// When set, each timer tick also reads both amplitudes, and btnReadHSensor_Click only
        /// reports the mode.
        /// </summary>
        bool continuous_read = false;
        /// <summary>
        /// Stores the left and then the right calibration to EEPROM, one side at a time.
        /// CheckEEPROMBusyStatus only queues a read, so the check right after it uses the flags
        /// from the last 0x4018 reply already processed. Each do-while re-reads 0x4018 about every
        /// 50 ms and repeats while that side's busy bit is set.
        /// </summary>
        private void btnSaveToEEPROM_Click(object sender, RoutedEventArgs e)
        {
            SetPasswordForCommand(true);
            CheckContinuousRead();

            CheckEEPROMBusyStatus();
            if (checkProcess || register_access_status.L_WRITE_EEP_BUSY || register_access_status.R_WRITE_EEP_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Set before sending, so a second click during the waits, which DoEvents lets through,
            // is turned away by the check above.
            checkProcess = true;

            lbStatus.Content = "Writing L_EEPROM";
            msg.SendCmdDriveMov((ushort)CommandCode.LMS_CALIBRATION, (ushort)ARG_LMS_CALIBRATION.L_WRITE_EEPROM);
            // The 100 ms pause gives the module time to raise its busy bit before the loop tests
            // it. Otherwise an old clear flag could end the loop at once.
            Delay(100);
            do
            {
                CheckEEPROMBusyStatus();
                Delay(50);
            }
            while (register_access_status.L_WRITE_EEP_BUSY);
            
            // The right side is started only after the left busy bit has cleared, so the two
            // EEPROM writes never overlap.
            lbStatus.Content = "Writing R_EEPROM";
            msg.SendCmdDriveMov((ushort)CommandCode.LMS_CALIBRATION, (ushort)ARG_LMS_CALIBRATION.R_WRITE_EEPROM);
            Delay(100);
            do
            {
                CheckEEPROMBusyStatus();
                Delay(50);
            }
            while (register_access_status.R_WRITE_EEP_BUSY);
            checkProcess = false;
            SetPasswordForCommand(false);


        }

        /// <summary>
        /// Starts left-side calibration and returns without waiting. The 20 ms Delay gives a reply
        /// to the busy read a chance to arrive before L_CAL_CMD_BUSY is tested.
        /// SetPasswordForCommand(false) is left to btnLMSCalibStop_Click.
        /// </summary>
        private void btnLMSCalibStart_Click(object sender, RoutedEventArgs e)
        {

            SetPasswordForCommand(true);
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.L_CAL_CMD_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            msg.SendCmdDriveMov((ushort)CommandCode.LMS_CALIBRATION, (ushort)ARG_LMS_CALIBRATION.L_START);

            lbStatus.Content = "L Sensor Calib. 시작";
        }

        /// <summary>
        /// Stops left-side calibration. It does not call SetPasswordForCommand(true), but calls
        /// SetPasswordForCommand(false) after sending L_STOP, closing the sequence opened by the
        /// start handler.
        /// </summary>
        private void btnLMSCalibStop_Click(object sender, RoutedEventArgs e)
        {
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.L_IDLE_CMD_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            msg.SendCmdDriveMov((ushort)CommandCode.LMS_CALIBRATION, (ushort)ARG_LMS_CALIBRATION.L_STOP);
            lbStatus.Content = "L Sensor Calib. 정지";

            SetPasswordForCommand(false);
        }

        private void btnWriteCalib_Click(object sender, RoutedEventArgs e)
        {


        }

        /// <summary>
        /// Right-side counterpart of btnLMSCalibStart_Click; it tests R_CAL_CMD_BUSY instead.
        /// </summary>
        private void btnLMSCalibStart_R_Click(object sender, RoutedEventArgs e)
        {

            SetPasswordForCommand(true);
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.R_CAL_CMD_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_CALIBRATION, (ushort)ARG_LMS_CALIBRATION.R_START);

            lbStatus.Content = "R Sensor Calib. 시작";
        }

        /// <summary>
        /// Right-side counterpart of btnLMSCalibStop_Click; it tests R_IDLE_CMD_BUSY instead.
        /// </summary>
        private void btnLMSCalibStop_R_Click(object sender, RoutedEventArgs e)
        {
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.R_IDLE_CMD_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_CALIBRATION, (ushort)ARG_LMS_CALIBRATION.R_STOP);
            lbStatus.Content = "R Sensor Calib. 정지";

            SetPasswordForCommand(false);
        }

        private void btnWriteCalib_R_Click(object sender, RoutedEventArgs e)
        {


        }

        /// <summary>
        /// Waits on WRITE_ID_BUSY after the store command, then re-reads vectData entries 0 to 5,
        /// so txtModuleID ends up showing the value the module reports for 0x2000.
        /// </summary>
        private void btnWriteID_Click(object sender, RoutedEventArgs e)
        {

            SetPasswordForCommand(true);
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.WRITE_ID_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            ushort moduleId;
            if (!UInt16.TryParse(txtModuleID.Text, out moduleId))
            {
                return;
            }
            checkProcess = true;
            // The value is written to 0x2000 first and the module is then told to store it. Text
            // that is not a number in 0..65535 ends the handler above, before checkProcess is set.
            msg.WriteSdoWord(0x2000, 0x00, moduleId);
            Delay(100);

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_Module_ID_ACCESS, (ushort)ARG_LMS_MODULE_ACCESS.WRITE);


            Delay(100);

            do
            {
                CheckEEPROMBusyStatus();
                Delay(50);
            }
            while (register_access_status.WRITE_ID_BUSY);
            lbStatus.Content = "모듈 ID 쓰기 완료";

            ReadParameters();
            checkProcess = false;
            SetPasswordForCommand(false);
        }
        /// <summary>
        /// Asks the module to load its ID, waits for READ_ID_BUSY to clear, then re-reads the
        /// objects so the reply for 0x2000 refreshes txtModuleID.
        /// </summary>
        private void btnReadID_Click(object sender, RoutedEventArgs e)
        {

            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.READ_ID_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            checkProcess = true;
            msg.SendCmdDriveMov((ushort)CommandCode.LMS_Module_ID_ACCESS, (ushort)ARG_LMS_MODULE_ACCESS.READ);
            Delay(100);

            do
            {
                CheckEEPROMBusyStatus();
                Delay(50);
            }
            while (register_access_status.READ_ID_BUSY);
            lbStatus.Content = "모듈 ID 호출 완료";

            ReadParameters();

            checkProcess = false;
            SetPasswordForCommand(false);
        }

        /// <summary>
        /// Writes the L/R sensor difference through object 0x2086 (vectData[1]) followed by
        /// LMS_LR_SENSOR_DIFFERENCE WRITE, then waits on WRITE_DIFF_BUSY before re-reading.
        /// </summary>
        private void btnWriteLnRDiff_Click(object sender, RoutedEventArgs e)
        {
            SetPasswordForCommand(true);
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.WRITE_DIFF_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            short diff;
            if (!Int16.TryParse(txtLRDiff.Text, out diff))
            {
                return;
            }
            checkProcess = true;
            // The value read from the module is copied into the write box and then written back.
            // Int16.TryParse accepts -32768..32767, and the cast to ushort keeps the bit pattern,
            // so -1 is sent as 0xFFFF.
            txtWriteLRDiff.Text = txtLRDiff.Text;
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, (ushort)diff);
            Delay(100);

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_LR_SENSOR_DIFFERENCE, (ushort)ARG_LMS_MODULE_ACCESS.WRITE);
            Delay(100);

            do
            {
                CheckEEPROMBusyStatus();
                Delay(50);
            }
            while (register_access_status.WRITE_DIFF_BUSY);
            ReadParameters();

            lbStatus.Content = "L/R Sensor Diff. 쓰기완료";
            checkProcess = false;
            SetPasswordForCommand(false);
        }

        /// <summary>
        /// Unlike the other read handlers, it does not loop on READ_DIFF_BUSY. It waits a fixed 100
        /// ms and then queues the re-read, so txtLRDiff changes only when that reply or a later
        /// timer poll is processed.
        /// </summary>
        private void btnReadLnRDiff_Click(object sender, RoutedEventArgs e)
        {
            CheckContinuousRead();
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || register_access_status.READ_DIFF_BUSY)
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            checkProcess = true;

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_LR_SENSOR_DIFFERENCE, (ushort)ARG_LMS_MODULE_ACCESS.READ);
            Delay(100);
            ReadParameters();
            
            lbStatus.Content = "L/R Sensor Diff. 호출 완료";
            checkProcess = false;
            SetPasswordForCommand(false);
        }

        /// <summary>
        /// Turns on continuous mode and asks the module for both amplitudes. From then on each
        /// timer tick also reads 0x262A and 0x262B.
        /// </summary>
        private void btnStartReadAmp_Click(object sender, RoutedEventArgs e)
        {
            CheckContinuousRead();
            continuous_read = true;

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_HOME_SENSOR_ACCESS, (ushort)ARG_LMS_HOME_SENSOR_ACCESS.LEFT_AMP);
            Delay(10);

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_HOME_SENSOR_ACCESS, (ushort)ARG_LMS_HOME_SENSOR_ACCESS.RIGHT_AMP);
            Delay(10);

            lbStatus.Content = "Read Amp 시작";
        }

        /// <summary>
        /// Sends LMS_HOME_SENSOR_ACCESS with raw arguments 5 and 6, which have no name in
        /// ARG_LMS_HOME_SENSOR_ACCESS, then leaves continuous mode so the timer stops reading
        /// amplitudes.
        /// </summary>
        private void btnStopReadAmp_Click(object sender, RoutedEventArgs e)
        {
            lbStatus.Content = "Read Amp 중지";

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_HOME_SENSOR_ACCESS, 5);
            Delay(10);

            msg.SendCmdDriveMov((ushort)CommandCode.LMS_HOME_SENSOR_ACCESS, 6);
            Delay(10);

            continuous_read = false;
        }

        /// <summary>
        /// One-shot amplitude read for the side chosen by the radio buttons; in continuous mode it
        /// only shows which side is selected. The later ReadParameters call includes 0x262A and
        /// 0x262B, so the new value reaches txtAmplitudeL or txtAmplitudeR. With neither button
        /// checked, no command is sent, but the objects are still re-read.
        /// </summary>
        private void btnReadHSensor_Click(object sender, RoutedEventArgs e)
        {
            if (continuous_read)
            {
                if (readAmplitude.LEFT)
                {
                    lbStatus.Content = "Left Amp. 연속 읽기";
                }
                else if (readAmplitude.RIGHT)
                {
                    lbStatus.Content = "Right Amp. 연속 읽기";
                }
                return;
            }
            CheckEEPROMBusyStatus();
            Delay(20);
            if (checkProcess || (readAmplitude.LEFT && register_access_status.READ_L_AMP) || (readAmplitude.RIGHT && register_access_status.READ_R_AMP))
            {
                System.Windows.MessageBox.Show("이전 명령 처리중입니다. 확인 후 다시 실행하여 주십시오.", "확인", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            checkProcess = true;

            if (readAmplitude.LEFT)
            {
                msg.SendCmdDriveMov((ushort)CommandCode.LMS_HOME_SENSOR_ACCESS, (ushort)ARG_LMS_HOME_SENSOR_ACCESS.LEFT_AMP);
                lbStatus.Content = "Left Amp. 호출 완료";
            }
            else if (readAmplitude.RIGHT)
            {
                msg.SendCmdDriveMov((ushort)CommandCode.LMS_HOME_SENSOR_ACCESS, (ushort)ARG_LMS_HOME_SENSOR_ACCESS.RIGHT_AMP);
                lbStatus.Content = "Right Amp. 호출 완료";
            }

            Delay(100);
            ReadParameters();

            Delay(50);

            checkProcess = false;
        }
        private void CheckContinuousRead()
        {
        }
        /// <summary>
        /// Queues one read per entry for entries 0 to 5, sized by Lenght. The loop bound stops
        /// before entry 6, the busy word, which CheckEEPROMBusyStatus and the timer request
        /// separately.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < (vectData.Length - 1); i++)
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
        /// Holds msg.lockObj while emptying the receive queue, so each frame is taken out under the
        /// lock and applied by CheckFrameUsb.
        /// </summary>
        private void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }

        }
        
        private void EnableTimer()
        {
            monitorData.Enabled = true;
            monitorData.Start();
        }

        private void DisableTimer()
        {
            monitorData.Enabled = false;
            monitorData.Stop();
        }
        /// <summary>
        /// Only queues a read of 0x4018; register_access_status changes later, when the reply is
        /// processed, so callers Delay before testing the flags.
        /// </summary>
        private void CheckEEPROMBusyStatus()
        {

            msg.ReadSdoWord(vectData[6].Index, vectData[6].SubIdx);
        }
        /// <summary>
        /// Shows the first busy operation in a fixed priority order, from EEPROM write down to
        /// amplitude read. If no flag is set, the label keeps its current text.
        /// </summary>
        private void displayStatus()
        {
            if (register_access_status.L_WRITE_EEP_BUSY || register_access_status.R_WRITE_EEP_BUSY)
            {

                lbStatus.Content = "Writing EEPROM";
            }
            else if (register_access_status.L_CAL_CMD_BUSY || register_access_status.R_CAL_CMD_BUSY)
            {

                lbStatus.Content = "Calib. busy";

            }
            else if (register_access_status.L_IDLE_CMD_BUSY || register_access_status.R_IDLE_CMD_BUSY)
            {

                lbStatus.Content = "Idle busy";

            }
            else if (register_access_status.READ_ID_BUSY)
            {

                lbStatus.Content = "Read ID busy";

            }
            else if (register_access_status.WRITE_ID_BUSY)
            {

                lbStatus.Content = "Write ID busy";

            }
            else if (register_access_status.READ_DIFF_BUSY)
            {

                lbStatus.Content = "Read Diff. busy";

            }
            else if (register_access_status.WRITE_DIFF_BUSY)
            {

                lbStatus.Content = "Write Diff. busy";

            }
            else if (register_access_status.READ_HOME_SEN)
            {

                lbStatus.Content = "Read Home Sen. busy";
            }
            else if (register_access_status.READ_L_AMP || register_access_status.READ_R_AMP)
            {


                lbStatus.Content = "Read Amp. busy";

            }
        }

        /// <summary>
        /// Busy-waits at least MS milliseconds while calling DoEvents, so the window keeps handling
        /// messages instead of freezing. The loop runs until the target time has passed, so
        /// Delay(0) still makes one pass. It returns the time at exit.
        /// </summary>
        private static DateTime Delay(int MS)
        {
            //Compute when to stop, in DateTime units
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);

            //Keep idling until the time is reached
            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Selects the right side for btnReadHSensor_Click and clears the left, so only one side is
        /// set.
        /// </summary>
        private void rbReadRAmp_Checked(object sender, RoutedEventArgs e)
        {
            if (continuous_read)
                lbStatus.Content = "Right Amp. 연속 읽기";
            readAmplitude.RIGHT = true;
            readAmplitude.LEFT = false;
        }

        /// <summary>
        /// Left-side mirror of rbReadRAmp_Checked.
        /// </summary>
        private void rbReadLAmp_Checked(object sender, RoutedEventArgs e)
        {
            if (continuous_read)
                lbStatus.Content = "Left Amp. 연속 읽기";
            readAmplitude.RIGHT = false;
            readAmplitude.LEFT = true;
        }

        /// <summary>
        /// Sets the same flag that the start and stop amplitude buttons set and clear.
        /// </summary>
        private void chkContinousRead_Checked(object sender, RoutedEventArgs e)
        {
            continuous_read = true;
        }

        private void chkContinousRead_Unchecked(object sender, RoutedEventArgs e)
        {
            continuous_read = false;
        }

        /// <summary>
        /// Sends the busy-reset command at once, without testing the busy flags or calling
        /// SetPasswordForCommand.
        /// </summary>
        private void btnBusyReset_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandCode.LMS_EEPROM_BUSY_RESET, 1);
        }

     
        /// <summary>
        /// Writes 2020 to object 0x4009 when cmd is true and 1234 when it is false. Handlers call
        /// it with true before sending a command and with false when they are done.
        /// </summary>
        private void SetPasswordForCommand(bool cmd)
        {
            if (cmd)
            {
                msg.WriteSdoWord(0x4009, 0x00, 2020);
            }
            else
            {
                msg.WriteSdoWord(0x4009, 0x00, 1234);
            }
        }


        public void SetVisiableForDrive()
        {
        }
    }
}
