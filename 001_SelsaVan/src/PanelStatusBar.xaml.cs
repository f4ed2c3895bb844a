/*
 * Shows a drive's live status as a bar of lamps and text by polling a fixed list of object indexes
 * and decoding the replies. A one-second timer, started by EnterPanel and stopped by ExitPanel,
 * calls ReadParameters to queue read requests through the BaseProtocol instance msg. Each frame
 * passed to AddtoQueue triggers UpdateChartData, which drains msg's receive queue into
 * CheckFrameUsb; that method strips the per-axis offset set by SetDriveAxis and repaints the
 * lamps, the alarm or warning text and the tuning label. The family given to SetDriveFamily
 * decides which indexes are polled (sysvectData for NRX, vectData otherwise) and which lamps are
 * visible. Decoded flags also go to static ParserFile fields and WizardGlobalVar.Connection, and
 * SetPanel must run before SetStatus or a 0x2617 reply, because only it sets pDriveInfo.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;

using Abt.Controls.SciChart.Model.DataSeries;
using System.Collections.Concurrent;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using System.Timers;
using System.Windows.Threading;
using System.Windows;
namespace SelsaVan
{
    public partial class PanelStatusBar : UserControl, IPanel
    {
        /// <summary>
        /// Replaced in the constructor by a new timer with the same one-second interval, so this
        /// initial instance never gets a handler.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);
        /// <summary>
        /// One polled object: its index, its sub-index, and its data length in bytes.
        /// ReadParameters and isObjectListed use only Index and SubIdx.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;

        }
        private bool isActive;
        private string AlarmCode;
        private string MsgAlm;
        private PanelDriveInfo pDriveInfo;
        
		enum CommandArgAllarm : ushort
        {
            RESET = (0x0001),
        }
        enum CommandCodeAllarm : ushort
        {
            ALRM = (0x3),
        }
        /// <summary>
        /// Ten slots, but the constructor fills only 0 to 8, so slot 9 keeps the default Index 0
        /// and SubIdx 0.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[10];
        _OBJECT_TUNINNG_[] sysvectData = new _OBJECT_TUNINNG_[1];
       
        uint[] ValueDigitalSetting = new uint[16];
        BaseProtocol msg = new BaseProtocol();
        public bool Drive_Enabled_flag = false;
        ushort nDrvFamily = 0;
        bool use_oneParmeter = false;
        bool use_onlineTune = false;
        private bool isAlarmIssued = false;
        private bool ResetAlmIsEnabled = false;
        /// <summary>
        /// Static, so the last warning word is shared by every instance of this panel.
        /// </summary>
        private static UInt32 bkWarnflag = 0;
        ushort rd_cnt = 0;
        IPanel[] pPanel = new IPanel[42];
        PanelDataBaseModel pDB = new PanelDataBaseModel();
        string strSelIndex = "";
        /// <summary>
        /// Added to every base index on the wire for the selected axis; CheckFrameUsb and
        /// isObjectListed mask it off again.
        /// </summary>
        ushort IdxOffset = 0;
        /// <summary>
        /// Maps each single warning bit, written as two uppercase hex digits, to its display text;
        /// strWarnCode looks codes up here.
        /// </summary>
        private Dictionary<string, string> dictWarnCode = new Dictionary<string, string>();
        public PanelStatusBar()
        {
            this.InitializeComponent();

            /* EtherCAT */
            // COMMAND
            vectData[0] = new _OBJECT_TUNINNG_();
            // The slot order is the order in which ReadParameters sends requests, so 0x2121 (which
            // sets isAlarmIssued) is requested before 0x2702 and 0x2614 (whose text that flag
            // selects).
            vectData[0].Index = 0x2121;//CTRL1
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0x00;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2122;//CTRL2
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0x00;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x60FD;

            vectData[2].Lenght = 4;
            vectData[2].SubIdx = 0x00;
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2702;//TAB CODE
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0x01;


            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2614;
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = 0x00;

            // RESET ALARM
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x250D;//CTRL3
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0x00;

            // ALARM
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x251A;//FAULT
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0x00;


            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x211F;// STATUS
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0x00;

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2617;//DRIVERINFO
            vectData[8].SubIdx = 0x00;
            vectData[8].Lenght = 8;

           /* NRX CAN*/
            sysvectData[0] = new _OBJECT_TUNINNG_();
            // NRX drives poll only this slot, in place of the whole vectData list.
            sysvectData[0].Index = 0x2023;//NRX CTRL1
            sysvectData[0].Lenght = 2;
            sysvectData[0].SubIdx = 0x00;


            // Without a SynchronizingObject, Elapsed is raised on a thread-pool thread, which is
            // why VisibleSystemTune marshals to the UI thread.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);

            // Set the Interval to 1 second.
            timerReadPos.Interval = 1000;
            // Polling stays off until EnableTimer, which EnterPanel calls.
            timerReadPos.Enabled = false;
  


            // Keys match the "X2" format used by strWarnCode, so a word with exactly one of these
            // bits set finds its text.
            dictWarnCode.Add("01", "Warncode_ RST_Fail");
            dictWarnCode.Add("02", "Warncode_ Low_Batt");
            dictWarnCode.Add("04","Warncode_ Soft_Position");
            dictWarnCode.Add("08","Warncode_ DB_Current");
            dictWarnCode.Add("10","Warncode_ OV_Load");
            dictWarnCode.Add("20","Warncode_ Setup");
            dictWarnCode.Add("40","Warncode_ Under_Voltage");
            dictWarnCode.Add("80","Warncode_ Emergency");

        }
        /// <summary>
        /// Runs every second on a pool thread while the timer is enabled. It polls, then shows or
        /// hides the tuning label from the flags decoded from earlier replies.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
          
            // Skips this tick's poll while five or more requests are still waiting, so a slow link
            // does not keep piling up requests.
            if (msg.queueSendReq.nCount() < 5)
            {
                this.ReadParameters();
            }
           
            // NRX drives never poll 0x250D or 0x251A, so the tuning label is left as
            // SetVisiableForDrive set it.
            if (!(nDrvFamily == (ushort)NetMotDriveFamily.NMDF_NRXDRV))
            {
                if (use_oneParmeter || use_onlineTune)
                    VisibleSystemTune(true);
                else
                    VisibleSystemTune(false);
            }
           

        }
        public void VisibleSystemTune(bool visible)
        {
            // Invoke blocks the calling thread until the UI thread has run the delegate. It is
            // needed because the timer calls this from outside the UI thread.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
            delegate ()
            {
                if (visible)
                {
                    // Width, not Visibility, is toggled, so this does not fight
                    // SetVisiableForDrive, which hides the label for NRX through Visibility.
                    lbTuning.Width = 150;
                }
                else
                    lbTuning.Width = 0;

            }));
        }
        public void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }
        public void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

  
    
        public FRAMEUSB DeQueueData()
        {

           
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
           // After the frame is handed to msg, any replies already in its receive queue are
           // decoded at once.
           msg.AddtoQueue(fr);
           UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void SetLedRcv(int val)
        {
            // Any positive value lights the receive LED green; zero or negative turns it dark
            // gray.
            if (val > 0)
            {
                sigLed.Fill = Brushes.LimeGreen;
            }
            else
                sigLed.Fill = Brushes.DimGray;

        }
        /// <summary>
        /// Turns a warning word into display text. Zero gives an empty string, a known single bit
        /// gives its named text, and anything else is shown as multiple. Example: 0x10 gives
        /// "[W-10] Warncode_ OV_Load"; 0x12 gives "[W-12] WARNCODE _ MULTIPLE".
        /// </summary>
        private string strWarnCode(uint code)
        {

            string strHexCode = "";
            // "X2" pads to at least two uppercase digits, so a value above 0xFF yields three or
            // more digits (0x100 gives "100"). Such a string is never a key and falls to the
            // multiple text.
            string strCode = code.ToString("X2");
            if (strCode == "00")
            {
                strHexCode = "";
                return strHexCode;
            }
            else
            {
                if (dictWarnCode.ContainsKey(strCode))
                {
                    strHexCode = "[W-" + strCode + "] " + dictWarnCode[strCode];


                }
                else
                {
                    strHexCode = "[W-" + strCode + "] " + "WARNCODE _ MULTIPLE";
                }
             

                return strHexCode;
            }



        }
        /// <summary>
        /// Sets the connection text. When Alm is true it turns red, marks
        /// WizardGlobalVar.Connection false and hides the drive-info segment display; otherwise it
        /// does the reverse. pDriveInfo is only set by SetPanel, so that must have run first.
        /// </summary>
        public void SetStatus(string Code, bool Alm)
        {
            lbStatus.Content = Code;
            if (Alm)
            {
                lbStatus.Foreground = Brushes.Red;
                WizardGlobalVar.Connection = false;
                pDriveInfo.VisibleSegment(false);
            }
            else
            {
                lbStatus.Foreground = Brushes.Green;
                WizardGlobalVar.Connection = true;
                pDriveInfo.VisibleSegment(true);
            }

            /* Flag Drive Status */
            lbAlarm.Content = "";
            // Every lamp and the alarm text are reset here; the next replies decoded by
            // CheckFrameUsb relight only the bits that are set.
            lbPWM.Foreground = Brushes.Gray;
            lbBRK.Foreground = Brushes.Gray;
            lbRDY.Foreground = Brushes.Gray;
            lbZSPD.Foreground = Brushes.Gray;
            lbWARN.Foreground = Brushes.Gray;
            lbINPOS1.Foreground = Brushes.Gray;
            lbTLMT.Foreground = Brushes.Gray;
            lbVLMT.Foreground = Brushes.Gray;
            lbINSPD.Foreground = Brushes.Gray;
            lbTGON.Foreground = Brushes.Gray;
            lbINPOS2.Foreground = Brushes.Gray;
            lbORG.Foreground = Brushes.Gray;
            lbEOS.Foreground = Brushes.Gray;
            lbIOUT0.Foreground = Brushes.Gray;
            lbIOUT1.Foreground = Brushes.Gray;
            lbIOUT2.Foreground = Brushes.Gray;
            lbIOUT3.Foreground = Brushes.Gray;
            lbIOUT4.Foreground = Brushes.Gray;
            lbIOUT5.Foreground = Brushes.Gray;
            lbPWM.Foreground = Brushes.Gray;
            lbSTO.Foreground = Brushes.Gray;
            lbCHARGE.Foreground = Brushes.Gray;
            lbALM.Foreground = Brushes.Gray;
        }
        /// <summary>
        /// Only queues read requests through msg; the answers arrive later through AddtoQueue and
        /// CheckFrameUsb.
        /// </summary>
        private void ReadParameters()
        {

           
            if (nDrvFamily == (ushort)NetMotDriveFamily.NMDF_NRXDRV)
            {
                msg.ReadSdoWord(sysvectData[0].Index, sysvectData[0].SubIdx);
            }
            else
            {
                for (int i = 0; i < vectData.Length; i++)
                {
                    // For any family other than 0x0c, the last slot (index 9) is skipped, so slots
                    // 0 to 8 are requested; for 0x0c all ten slots are requested.
                    if (nDrvFamily != 0x0c && i == (vectData.Length-1))
                    {
                       
                    break;
                    }
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                }
            }
        }
        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        /// <summary>
        /// Holds msg.lockObj while the whole receive queue is drained, so that frames are dequeued
        /// and decoded one at a time in queue order.
        /// </summary>
        public void UpdateChartData()
        {
            /* parsing data and update binding data chart*/
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                   
                }
            }
        }
       
       
        /// <summary>
        /// Decodes the replies to what ReadParameters polls (read replies only). 0x2121 and 0x2122
        /// hold the output signals one bit each, in the order of their assignment codes
        /// (Drive_Output): code n from 1 (BRAKE) to 11 (INPOS2) is bit n-1 of 0x2121, so TLMT is
        /// bit 5 as PanelCtrlTorque reads it; from code 16 (ORG) on they go on in 0x2122, so ORG is
        /// the home-done bit 0 PANELHOMING reads and IOUT0-5 the index number in bits 2-7 that
        /// PanelIndexerTest reads. The drive counts as enabled while its brake is released (BRAKE).
        /// 0x211F is the software control word the panels write back (DriveStatus; servo-on is
        /// 0x1000). The alarm text comes from 0x2702:1 while ALARM is on, the warning text from
        /// 0x2614 otherwise. 0x2617 is the 7-segment display of the drive information header.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and data word arrive in the other byte order, so both are swapped before they
            // are compared or decoded.
            ushort index = msg.SWAP16(frame.sd.Index);
            ushort value = msg.SWAP16(frame.sd.DataWord);

            // Example: with axis 1 the offset is 2048 (0x0800), so a reply for 0x2921 masks back
            // to 0x2121 and reaches the same case as axis 0.
            index = (ushort)(index & (~IdxOffset));
            if (frame.sd.ProtocolCtrl != 0)
                return;

            switch (index)
            {
                case 0x2121:
                    Lamp(lbBRK, value, 0x0001);
                    Lamp(lbRDY, value, 0x0004);
                    Lamp(lbZSPD, value, 0x0008);
                    Lamp(lbINPOS1, value, 0x0010);
                    Lamp(lbTLMT, value, 0x0020);
                    Lamp(lbVLMT, value, 0x0040);
                    Lamp(lbINSPD, value, 0x0080);
                    Lamp(lbWARN, value, 0x0100);
                    Lamp(lbTGON, value, 0x0200);
                    Lamp(lbINPOS2, value, 0x0400);
                    // Bit 1 is the alarm output. The flag chosen here decides whether the 0x2702
                    // or the 0x2614 reply writes lbAlarm.
                    isAlarmIssued = (value & 0x0002) != 0;
                    lbALM.Foreground = isAlarmIssued ? Brushes.Red : Brushes.Gray;

                    // The chained assignment sets both this panel's public flag and the static
                    // ParserFile.DriveEnable from the same bit.
                    Drive_Enabled_flag = ParserFile.DriveEnable = (value & 0x0001) != 0;
                    // The PWM lamp and its text follow bit 0, the same bit as the brake lamp
                    // above.
                    Lamp(lbPWM, value, 0x0001);
                    lbPWM.Content = Drive_Enabled_flag ? "Drive Enabled" : "Drive Disabled";
                    break;
                case 0x2122:
                    Lamp(lbORG, value, 0x0001);
                    Lamp(lbEOS, value, 0x0002);
                    Lamp(lbIOUT0, value, 0x0004);
                    Lamp(lbIOUT1, value, 0x0008);
                    Lamp(lbIOUT2, value, 0x0010);
                    Lamp(lbIOUT3, value, 0x0020);
                    Lamp(lbIOUT4, value, 0x0040);
                    Lamp(lbIOUT5, value, 0x0080);
                    break;
                case 0x211F:
                    // The raw word and its 0x1000 bit are stored in static ParserFile fields for
                    // other code; nothing on this bar shows them.
                    ParserFile.DriveStatus = value;
                    ParserFile.SW_SVON = (value & 0x1000) != 0;
                    break;
                case 0x2702:
                    // Only the sub-index polled here (the current alarm); Error History reads the others.
                    if (frame.sd.SubIndex != vectData[3].SubIdx)
                        break;
                    // Families 16 to 19 name their codes from the wider table, as the error
                    // history does.
                    AlarmCode = value.ToString("X2");
                    if (nDrvFamily >= 16 && nDrvFamily <= 19)
                        MsgAlm = new AlarmTrace().SystemServo_Alarm_Info(value);
                    else
                        MsgAlm = new AlarmTrace().Alarm_Info(value);
                    // The alarm text is always decoded, but it replaces lbAlarm only while the
                    // last 0x2121 reply reported an alarm.
                    if (isAlarmIssued)
                        lbAlarm.Content = MsgAlm;
                    break;
                case 0x2614:
                    // Stored before the alarm check, so the latest warning word is kept even while
                    // an alarm hides its text.
                    bkWarnflag = value;
                    if (!isAlarmIssued)
                        lbAlarm.Content = strWarnCode(value);
                    break;
                case 0x250D:
                    // Any non-zero word sets the online-tune flag, which OnTimedEvent reads to
                    // size the tuning label.
                    use_onlineTune = value != 0;
                    break;
                case 0x251A:
                    // Any non-zero word sets the one-parameter flag; either flag being set is
                    // enough to show the tuning label.
                    use_oneParmeter = value != 0;
                    break;
                case 0x2617:
                    // Passes the whole frame and its byte count, swapped to host order like the
                    // index, to the drive-info panel to decode.
                    pDriveInfo.GetSEG7DataFromSdo(frame, msg.SWAP16(frame.sd.NumberofBytes));
                    break;
                case 0x2023:
                    // NRX: bit 0 is the alarm flag and bit 1 the ready signal, as the cyclic monitor
                    // reads them.
                    isAlarmIssued = (value & 0x0001) != 0;
                    lbALM.Foreground = isAlarmIssued ? Brushes.Red : Brushes.Gray;
                    Lamp(lbRDY, value, 0x0002);
                    break;
            }
        }

        // A lamp is lit while its bit of the status word is set.
        private void Lamp(Label lb, ushort value, ushort bit)
        {
            lb.Foreground = ((value & bit) != 0) ? Brushes.LimeGreen : Brushes.Gray;
        }

        public void EnterPanel()
        {
            // Visibility is set before the first read so that its replies paint lamps that suit
            // the current family. The immediate read fills the bar without waiting a second for
            // the first tick.
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();

            EnableTimer();
            
        }
        public void ExitPanel()
        {
            lblAxis.Content = "";
            // Clears the shared enable flag on leaving, so other code does not see a stale
            // "enabled" after polling stops.
            ParserFile.DriveEnable = false;
            lbPWM.Content="Drive Disabled";
            DisableTimer();
            
        }

        public bool isPanelActive()
        {
            return this.isActive;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        /// <summary>
        /// Tells whether a reply belongs to this panel by comparing only its index, after the same
        /// axis masking as CheckFrameUsb. Any sub-index of a listed index matches, which is why the
        /// 0x2702 case re-checks the sub-index.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {

            index = (ushort)(index  & (~IdxOffset));
            if (nDrvFamily == (ushort)NetMotDriveFamily.NMDF_NRXDRV)
            {
                for (int i = 0; i < sysvectData.Length; i++)
                {
                    if (index == sysvectData[i].Index)
                        return true;
                }
            }
            else
            {
                
                for (int i = 0; i < vectData.Length; i++)
                {
                    if (index == vectData[i].Index)
                        return true;
                }
            }
            return false;
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            this.nDrvFamily = drvType;
            // Only the one-parameter flag is cleared. The online-tune flag keeps its last value
            // until a new 0x250D reply arrives.
            this.use_oneParmeter = false;

            SetVisiableForDrive();
        }
        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            
            // Each axis gets its own block of 2048 indexes. Example: axis 2 gives an offset of
            // 4096 (0x1000), so 0x2121 is sent as 0x3121.
            IdxOffset = (UInt16)(numAxis * 2048);
            strSelIndex = Axis;

        }
        /// <summary>
        /// Always starts from SetAllVisible, so switching families restores lamps that an earlier
        /// family had hidden. It then hides what the new family lacks; a family in none of the
        /// cases keeps the full default set.
        /// </summary>
        public void SetVisiableForDrive()
        {
             SetAllVisible();
            switch (nDrvFamily)
            {
                case (ushort)NetMotDriveFamily.NMDF_F1SPD:
                case (ushort)NetMotDriveFamily.NMDF_F1R1M:
                case (ushort)NetMotDriveFamily.NMDF_PGA12A:
                case (ushort)NetMotDriveFamily.NMDF_FlexSPD:
                case (ushort)NetMotDriveFamily.NMDF_F1SERV:
                case (ushort)NetMotDriveFamily.NMDF_F1RSTEP:
                case (ushort)NetMotDriveFamily.NMDF_F1STBLS:
                case (ushort)NetMotDriveFamily.NMDF_R1STEP:
                case (ushort)NetMotDriveFamily.NMDF_R1SERV:
                    lbEOS.Visibility = Visibility.Hidden;
                    lbIOUT0.Visibility = Visibility.Hidden;
                    lbIOUT1.Visibility = Visibility.Hidden;
                    lbIOUT2.Visibility = Visibility.Hidden;
                    lbIOUT3.Visibility = Visibility.Hidden;
                    lbIOUT4.Visibility = Visibility.Hidden;
                    lbIOUT5.Visibility = Visibility.Hidden;
                    break;
                case (ushort)NetMotDriveFamily.NMDF_F1S:
                case (ushort)NetMotDriveFamily.NMDF_F1R1G:

                    lbSTO.Visibility = Visibility.Hidden;
                    break;

                case (ushort)NetMotDriveFamily.NMDF_IDMxCH:
                    lbIOUT0.Visibility = Visibility.Hidden;
                    lbIOUT1.Visibility = Visibility.Hidden;
                    lbIOUT2.Visibility = Visibility.Hidden;
                    lbIOUT3.Visibility = Visibility.Hidden;
                    lbIOUT4.Visibility = Visibility.Hidden;
                    lbIOUT5.Visibility = Visibility.Hidden;
                    break;

                case (ushort)NetMotDriveFamily.NMDF_ARXDRV:
                case (ushort)NetMotDriveFamily.NMDF_ECAT:
                case (ushort)NetMotDriveFamily.NMDF_SANYO:
                case (ushort)NetMotDriveFamily.NMDF_CANOPEN:
                case (ushort)NetMotDriveFamily.NMDF_YASAKA:
                case (ushort)NetMotDriveFamily.NMDF_MECHATROLINK:
                    // Only these fieldbus families show the axis label, which SetAllVisible hides
                    // by default.
                    lblAxis.Visibility = Visibility.Visible;
                    break;
                case (ushort)NetMotDriveFamily.NMDF_NRXDRV:
                    // NRX keeps only the alarm text, the alarm, ready and warning lamps, and the
                    // charge lamp, which is hidden for every other family.
                    lbAlarm.Visibility = Visibility.Visible;
                    lbCHARGE.Visibility = Visibility.Visible;
                    lbTuning.Visibility = Visibility.Hidden;
                    lbPWM.Visibility = Visibility.Hidden;
                    lbSTO.Visibility = Visibility.Hidden;
                    lbBRK.Visibility = Visibility.Hidden;
                    lbZSPD.Visibility = Visibility.Hidden;
                    lbINPOS1.Visibility = Visibility.Hidden;
                    lbTLMT.Visibility = Visibility.Hidden;
                    lbVLMT.Visibility = Visibility.Hidden;
                    lbINSPD.Visibility = Visibility.Hidden;
                    lbTGON.Visibility = Visibility.Hidden;
                    lbINPOS2.Visibility = Visibility.Hidden;
                    lbORG.Visibility = Visibility.Hidden;
                    lbEOS.Visibility = Visibility.Hidden;
                    lbIOUT0.Visibility = Visibility.Hidden;
                    lbIOUT1.Visibility = Visibility.Hidden;
                    lbIOUT2.Visibility = Visibility.Hidden;
                    lbIOUT3.Visibility = Visibility.Hidden;
                    lbIOUT4.Visibility = Visibility.Hidden;
                    lbIOUT5.Visibility = Visibility.Hidden;
                    break;
            }
        }
        /// <summary>
        /// Baseline for SetVisiableForDrive: every lamp, the output panel and the tuning label are
        /// shown, while the charge lamp and the axis label are hidden.
        /// </summary>
        void SetAllVisible()
        {
            lbAlarm.Visibility = Visibility.Visible;
            lbPWM.Visibility = Visibility.Visible;
            lbSTO.Visibility = Visibility.Visible;
            lbWARN.Visibility = Visibility.Visible;
            lbBRK.Visibility = Visibility.Visible;
            lbRDY.Visibility = Visibility.Visible;
            lbZSPD.Visibility = Visibility.Visible;
            lbINPOS1.Visibility = Visibility.Visible;
            lbTLMT.Visibility = Visibility.Visible;
            lbVLMT.Visibility = Visibility.Visible;
            lbINSPD.Visibility = Visibility.Visible;
            lbTGON.Visibility = Visibility.Visible;
            lbINPOS2.Visibility = Visibility.Visible;
            // second block
            lbORG.Visibility = Visibility.Visible;
            lbEOS.Visibility = Visibility.Visible;
            lbIOUT0.Visibility = Visibility.Visible;
            lbIOUT1.Visibility = Visibility.Visible;
            lbIOUT2.Visibility = Visibility.Visible;
            lbIOUT3.Visibility = Visibility.Visible;
            lbIOUT4.Visibility = Visibility.Visible;
            lbIOUT5.Visibility = Visibility.Visible;

            // third block
            stpOuput.Visibility = Visibility.Visible;
            lbTuning.Visibility = Visibility.Visible;
           
            // default
            lbCHARGE.Visibility = Visibility.Hidden;
          
            lblAxis.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Copies the panel references into the fixed 42-slot array, so a longer input array
        /// throws. It then takes the drive-information panel from its MotPanel.eDrvInfo slot;
        /// SetStatus and the 0x2617 case both depend on that panel.
        /// </summary>
        public void SetPanel(IPanel[] PanelAutomation)
        {
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
            }

            pDriveInfo = (PanelDriveInfo) pPanel[(int)MotPanel.eDrvInfo];
        }

      
    }
}
