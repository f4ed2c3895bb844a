/*
 * Monitors six drive objects and sends one-shot manual commands to the drive. The constructor
 * builds the vectData read table and a 2-second timer. EnterPanel reads once and starts the timer,
 * and each tick ReadParameters issues a sized read for every table entry. Reply frames enter
 * through AddtoQueue, which drains the receive queue under msg.lockObj into CheckFrameUsb; that
 * method removes the axis offset from the index and writes the scaled value to a text box.
 * SetDriveFamily and SetDriveAxis set which controls are shown and the per-axis index offset that
 * both CheckFrameUsb and isObjectListed mask away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Threading;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelProcGeneral.xaml
    /// </summary>
    public partial class PanelProcGeneral : UserControl, IPanel
    {
        /// <summary>
        /// 조그 속도 데이터를 EEPROM으로 보내기 위해 사용하는 구조체
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;

        }

  
        public PanelProcGeneral()
        {
            InitializeComponent();

            #region 조그 속도 설정에 사용하는 Timer
            // Replaces the 1000 ms timer made by the field initializer, so the interval in effect
            // is the 2000 ms set below.
            timerReadParam = new System.Timers.Timer();

            // Hook up the Elapsed event for the timer. 
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);

            // The timer stays disabled until EnterPanel turns it on.
            timerReadParam.Interval = 2000;
            timerReadParam.Enabled = false;



            #endregion

            #region 모니터링 읽을 리스트 생성
            // Lenght decides the read width in ReadParameters: 2 bytes for 0x2604 and
            // 0x2015–0x2017, and 4 bytes for 0x2607 and 0x260a. Only 0x260a and 0x2015–0x2017 have
            // a display case in CheckFrameUsb.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2604;
            vectData[0].SubIdx = 0x00;
            vectData[0].Lenght = 2;
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2607;
            vectData[1].SubIdx = 0x00;
            vectData[1].Lenght = 4;
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x260a;
            vectData[2].SubIdx = 0x00;
            vectData[2].Lenght = 4;
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2015;
            vectData[3].SubIdx = 0x00;
            vectData[3].Lenght = 2;
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2016;
            vectData[4].SubIdx = 0x00;
            vectData[4].Lenght = 2;
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2017;    
            vectData[5].SubIdx = 0x00;
            vectData[5].Lenght = 2;
            #endregion

            // Any culture other than ko-KR or zh-CN gets the English notes.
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


        #region OnTimedEvent

        void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            ReadParameters();
        }
        #endregion

        #region Event Function
        private void btClearMaxOperOverload_Click(object sender, RoutedEventArgs e)
        {
            // All four command buttons pass CMDARG (1) as the argument; only the command code
            // differs.
            msg.SendCmdDriveMov((ushort)CommandManual.CLEARMAXOPERATION, (ushort)CommandArgManualJog.CMDARG);
        }

        private void btClearAbsEncoder_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.ABSOLUTEENCODERRESET, (ushort)CommandArgManualJog.CMDARG);
        }

        private void btClearCurrentPhase_Click(object sender, RoutedEventArgs e)
        {

            msg.SendCmdDriveMov((ushort)CommandManual.ADJUSTOPERATION, (ushort)CommandArgManualJog.CMDARG);
            
        }

        /// <summary>
        /// Sends SWRESET only when the user answers Yes; any other answer sends nothing.
        /// </summary>
        private void btSwReset_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBoxResult.None;



            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    result = MessageBox.Show("소프트웨어 리셋하시겠습니까? 서보 오프 및 통신을 정지하여 주십시오!", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    break;
                case "zh-CN":
                    result = MessageBox.Show("需要重置软件吗？请把伺服与通信关掉!", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    break;
                default:
                    result = MessageBox.Show("Do you want to softreset a drive? Need to be servo-off status and communication could be stopped!", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    break;
            }

            if (result == MessageBoxResult.Yes)
            {
                msg.SendCmdDriveMov( (ushort)CommandManual.SWRESET, (ushort)CommandArgManualJog.CMDARG);
            }
        }

        #endregion

        #region Utility Function


        /// <summary>
        /// Uses Dispatcher.Invoke, which blocks until the UI thread has run the lambda, so it can
        /// be called from a non-UI thread. With the drive enabled, the phase-adjust and reset
        /// buttons are disabled; otherwise both are enabled.
        /// </summary>
        private void CheckDriveEnabled()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => 
            {
                bool flag = false;

                if (ParserFile.DriveEnable)
                {
                    btClearCurrentPhase.IsEnabled = btSwReset.IsEnabled = flag = false;
                }
                else
                {
                    btClearCurrentPhase.IsEnabled = btSwReset.IsEnabled = flag = true;
                }
            }));
            
        }
        #endregion

        #region Data Pakcet Transfer 

        /// <summary>
        /// For WorkerThread - MainWindow. Data를 보내기 위해 Packet Thread에서 Window Thread로 데이터 DeQueue
        /// </summary>
        /// <returns></returns>
        public FRAMEUSB DeQueueData()
        {
            return (msg.DeQueueData());
        }

        /// <summary>
        ///  For WorkerThread - MainWindow. Packet을 읽어 들여서 Manual Panel Thread의 Queue에 데이터를 Enqueue 함
        /// </summary>
        /// <param name="fr"></param>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);

            UpdateChartData();

        }

        /// <summary>
        /// For Main Window, Thread Queue Full 상태인지  확인함
        /// </summary>
        /// <returns></returns>
        public int GetNumberSendFrame()
        {
            return (msg.GetNumberSendFrame());
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort Index;
            byte SubIndex;
            ushort Size;

            // The index and byte count are 16-bit fields swapped from frame byte order, while the
            // one-byte SubIndex needs no swap.
            Index = msg.SWAP16(frame.sd.Index);
            SubIndex = frame.sd.SubIndex;
            Size = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the axis offset bits. For example, on axis 1 the offset is 2048 (0x0800), so
            // a reply for 0x2815 becomes 0x2015.
            Index &= (ushort)(~IdxOffset);
            
            // 에러 프레임인 경우
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                // Any index without a case, including 0x2604 and 0x2607, is ignored.
                switch (Index)
                {
                    case 0x260a:
                        // Shows the value as a signed 32-bit integer.
                        txtMultiTurnData.Text       = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2015:
                        // The phase value is a signed 16-bit raw count scaled by 0.1. For example,
                        // raw 25 displays as 2.5 and raw -25 as -2.5.
                        txtCurrentUPhase.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
                        break;
                    case 0x2016:
                        txtCurrentVPhase.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
                        break;
                    case 0x2017:
                        txtCurrentWPhase.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
                        break;

                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Each entry is read at the width given by its Lenght. A length other than 1, 2 or 4
        /// issues no read, and no return value is used because the values arrive later as frames
        /// handled in CheckFrameUsb.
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

        #endregion


        #region Implements IPanel Interface

        public void StopCommandAndHidePanel()
        {

        }

        /// <summary>
        /// Reads once without starting the timer.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// 주기적으로 TimerThread에서 Command Panel Data를 Update 하기 위한 Interface
        /// </summary>
        public void UpdateChartData()
        {
       
            //  다음 명령을 실행해서 Packet 처리함
            lock (msg.lockObj)
            {
                // Holds msg.lockObj for the whole drain, so the count check and each dequeue
                // cannot interleave with other code that locks the same object.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }

        }

        /// <summary>
        /// Sets visibility first and reads once immediately, because the timer's first tick comes
        /// only after one full interval.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();
            timerReadParam.Enabled = true;
        }

        /// <summary>
        /// Stops only the periodic reads; frames already queued stay until the next drain or
        /// ClearQueue.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            timerReadParam.Enabled = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(ushort index)
        {
            // Applies the same offset mask as CheckFrameUsb. For example, with IdxOffset 0x0800,
            // index 0x2815 becomes 0x2015, which is listed.
            index &= (ushort)~IdxOffset;

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }


        #region Implements DrivePanel Interface

        public void SetDriveFamily(ushort drvType)
        {
            // The family is stored before SetVisiableForDrive runs because that method switches on
            // nDrvFamily.
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // Each axis shifts object indexes by 2048; axis 2 gives 4096 (0x1000). The ushort cast
            // wraps at 32 axes, since 32 × 2048 = 65536 becomes 0.
            IdxOffset = (ushort)(numAxis * 2048);
            lblAxis.Content = "("+ Axis+")";
        }

        /// <summary>
        /// Resets the defaults on each call (encoder group enabled, axis label and note hidden), so
        /// a change of family never keeps the previous family's settings. Family 0 disables the
        /// encoder group, and families 4, 13, 14 and 15 show the axis label.
        /// </summary>
        public void SetVisiableForDrive()
        {
            gbxEncoderReset.IsEnabled = true;
            lblAxis.Visibility = Visibility.Hidden;
            tbNote2.Visibility = Visibility.Hidden;

            switch (nDrvFamily)
            {
                case 0:
                    gbxEncoderReset.IsEnabled = false;
                    break;
                case 4:
                case 13:
                case 14:
                case 15:
                    lblAxis.Visibility = Visibility.Visible ;
                    break;
                case 12:
                    ushort res = 0;
                    if (ParserFile.DriveName != null)
                    {
                        try
                        {
                            // Parses characters 6–8 of DriveName as a number and shows the note
                            // when the value is 4 or less; for example, "003" there gives 3. A
                            // name that is too short or not numeric throws, and the catch leaves
                            // the note hidden.
                            res = Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                            if (res <= 4)
                                tbNote2.Visibility = Visibility.Visible;
                        }
                        catch { }
                    }
                    break;
                default:
                    break;
            }
        }


        #endregion

        #endregion


        private ushort ValDirection = 0;
        /// <summary>
        /// The table has six entries, matching the constructor; both ReadParameters and
        /// isObjectListed walk all of them.
        /// </summary>
        private PanelProcGeneral._OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[6];
        System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);
        private bool isActive;
        /// <summary>
        /// Each panel holds its own protocol instance, so its send and receive queues are separate
        /// from other panels.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        

        private ushort nDrvFamily = 0;
        private ushort IdxOffset = 0;

        Utility util = new Utility();

        /// <summary>
        /// These command codes are sent through SendCmdDriveMov with the CMDARG argument.
        /// </summary>
        private enum CommandManual : ushort
        {
            ABSOLUTEENCODERRESET = 0x6,
            CLEARMAXOPERATION = 0x7,
            ADJUSTOPERATION = 0x8,
            SWRESET = 0x9,
        }
    

        private enum CommandArgManualJog : ushort
        {
            CMDARG = 0x1,
        }


    }



}
