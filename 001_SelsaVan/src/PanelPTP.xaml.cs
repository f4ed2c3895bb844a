/*
 * Drives one axis of a servo drive through point-to-point moves, using SDO reads and writes sent
 * by a BaseProtocol instance, with a WPF panel for targets, profile values, jogging and an
 * optional back-and-forth repeat between two positions. EnterPanel, for every drive family except
 * 0x13, queues reads for every object in vectData and starts a 250 ms timer. Replies reach
 * CheckFrameUsb through AddtoQueue and UpdateChartData; it strips the per-axis index offset and
 * updates the controls and the shared Axis_PTP_DATA entry. Each timer tick polls position and
 * status and calls SetMotion, which uses those polled values to switch the target between the two
 * positions after the dwell. Targets, dwell, relative mode and repeat are kept per axis in the
 * registry, and homing values read on entry are written back by ExitPanel when their replies
 * arrived.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Threading;
using System.Timers;

using Utility.ModifyRegistry;


namespace SelsaVan
{
    public partial class PanelPTP : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        private bool isActive;
       
        /// <summary>
        /// Drive family code; SetVisiableForDrive and EnterPanel branch on it, and 0x13 disables
        /// the panel and skips all reads and polling.
        /// </summary>
        public ushort nDrvFamily { get; private set; }
        /// <summary>
        /// Bits that replies for this axis carry in their object index; SetDriveAxis sets it to
        /// axis × 0x800, and CheckFrameUsb and isObjectListed mask them off before matching.
        /// </summary>
        public ushort IdxOffset { get; private set; }

        /// <summary>
        /// Registry accessor; the constructor appends \Setup to its subkey before anything is read,
        /// so all per-axis values live under that key.
        /// </summary>
        private ModifyRegistry reg = new ModifyRegistry();
        
        /// <summary>
        /// Owns the send and receive queues and the lock used by UpdateChartData; every SDO read
        /// and write from this panel goes through it.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Poll interval in ms of timerReadPos, and also the unit of dwell_time, which stores the
        /// dwell as a count of these ticks.
        /// </summary>
        private double TIMER_PERIOD = 250;
        /// <summary>
        /// Interval in ms between the repeated step commands sent by OnTimedEvent1 while a jog
        /// button is held.
        /// </summary>
        private double JOG_TIMER_PERIOD = 500;
        
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimedEvent and
        /// OnTimedEvent1 run off the UI thread and must not touch controls.
        /// </summary>
        private System.Timers.Timer timerReadPos;
        private System.Timers.Timer timerJog;

        private const int MAXSPEED = 5000;
        
        /// <summary>
        /// Index into Axis_PTP_DATA used by the handlers and by the poll timer; SetDriveAxis keeps
        /// it equal to the axis behind IdxOffset, so it must stay in 0..3.
        /// </summary>
        private ushort selected_axis = 0;

        private System.Windows.Media.LinearGradientBrush ColBrushGreen = new System.Windows.Media.LinearGradientBrush();
        private System.Windows.Media.LinearGradientBrush ColBrushRed = new System.Windows.Media.LinearGradientBrush();

        private static bool Flag_FillCmb = false;

        /// <summary>
        /// Describes one drive object to read: index, sub-index and data size in bytes, which
        /// ReadParameters uses to choose a byte, word or double-word read.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
        /// <summary>
        /// Table of the objects this panel reads and accepts replies for; isObjectListed matches
        /// against it after removing IdxOffset.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[16];

        private UInt16 DbugNum1 ;
        private UInt16 DbugNum2 ;

        /// <summary>
        /// Homing values captured from the replies to ReadParameters, so ExitPanel can restore what
        /// btSetActualPosition_Click overwrites.
        /// </summary>
        private sbyte bk_HomingMode;
        private int bk_HomeOffset;
        /// <summary>
        /// True once the matching reply has been seen in the current visit; EnterPanel clears them
        /// so values from an earlier visit are not written back.
        /// </summary>
        private bool bk_HomingModeRead;
        private bool bk_HomeOffsetRead;

        /// <summary>
        /// Per-axis settings and run state; user settings come from the registry and the controls,
        /// while positions and in-position state come from drive replies.
        /// </summary>
        private struct _AXIS_PTP_PARAMETER_
        {
            // Register Value
            public int wPosition1;
            /// <summary>
            /// wPosition1 and wPosition2 are the two user targets; in relative mode they are
            /// distances added to the actual position at the start of each leg.
            /// </summary>
            public int wPosition2;
            /// <summary>
            /// Expected arrival points of the current cycle: equal to the targets in absolute mode,
            /// or actual position plus target in relative mode; SetMotion compares the polled
            /// position against them.
            /// </summary>
            public int wMemPos1;
            public int wMemPos2;
            /// <summary>
            /// Last 0x6064 value from CheckFrameUsb; both the in-window test and the relative
            /// arrival points use it.
            /// </summary>
            public int diActualposition;
            /// <summary>
            /// Window from the last 0x6067 reply; SetMotion treats a position as reached when it
            /// lies within this distance of the expected point.
            /// </summary>
            public UInt32 diWindowPos;

            public bool bStartPos1; // Running On Production
            public bool bStartPos2; // Running On Production
            public bool isInPos1; // Finish Motion On Production
            public bool isInPos2; // Finish Motion On Production

            public bool isRepeat;
            public bool bStartMotion; // Whole Motion to finish
            /// <summary>
            /// Bit 10 of the last 0x6041 status reply.
            /// </summary>
            public bool bINPOS;
            /// <summary>
            /// Copy of bRelative taken when the move starts, so SetMotion keeps the same arithmetic
            /// even if the checkbox changes mid-cycle.
            /// </summary>
            public bool bRelativeMotion;

            /// <summary>
            /// Dwell as a number of TIMER_PERIOD ticks, not milliseconds; e.g. 1000 ms is stored as
            /// 4.
            /// </summary>
            public ushort dwell_time;
            /// <summary>
            /// Ticks counted by OnTimedEvent while repeating; SetMotion resets it each time it
            /// exceeds dwell_time.
            /// </summary>
            public ushort dwell_cnt;
            

            public bool Repeat_Absolute_Move;
            public bool Repeat_Relative_Move;

            /// <summary>
            /// Relative/absolute choice of the checkboxes, saved as PTPRelative; SetPTPParameter
            /// copies it into bRelativeMotion.
            /// </summary>
            public bool bRelative;
        }
        /// <summary>
        /// One entry per axis 0..3, matching the four registry slots loaded by GetRegSavedData.
        /// </summary>
        _AXIS_PTP_PARAMETER_[] Axis_PTP_DATA = new _AXIS_PTP_PARAMETER_[4];
        private void Setup_BrandUI()
        {
            lbUnit1.Content = lbUnit2.Content = lbUnit3.Content = lbUnit4.Content = "UU/s";
        }
        /// <summary>
        /// Builds the object table, binds each input box to its object and value range, prepares
        /// the two timers (both stopped), picks localized notes, then loads saved per-axis
        /// settings.
        /// </summary>
        public PanelPTP()
        {
            InitializeComponent();
            Setup_BrandUI();
            
            // Initialize Struct Parameters
            for (int i = 0; i < vectData.Length-1; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 4;
                vectData[i].SubIdx = 0;
            }
            // The loop leaves entries 0 to 4 as 4-byte objects; from entry 5 on, each entry is
            // rebuilt with its own size.
            vectData[0].Index = 0x607A;   vectData[1].Index = 0x6081; 
            vectData[2].Index = 0x6083;   vectData[3].Index = 0x6084; 
            vectData[4].Index = 0x6064;  
            vectData[5] = new _OBJECT_TUNINNG_();   
            vectData[5].Index = 0x6060;
            vectData[5].Lenght = 1;
            vectData[5].SubIdx = 0;
            vectData[6] = new _OBJECT_TUNINNG_();   
            vectData[6].Index = 0x6040;
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0;
            vectData[7] = new _OBJECT_TUNINNG_();   
            vectData[7].Index = 0x6041;
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0;
            vectData[8] = new _OBJECT_TUNINNG_();    
            vectData[8].Index = 0x6061;
            vectData[8].Lenght = 1;
            vectData[8].SubIdx = 0;
            vectData[9] = new _OBJECT_TUNINNG_();    
            vectData[9].Index = 0x240B;
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0;
            vectData[10] = new _OBJECT_TUNINNG_();    
            vectData[10].Index = 0x240C;
            vectData[10].Lenght = 4;
            vectData[10].SubIdx = 0;
            vectData[11] = new _OBJECT_TUNINNG_();    
            vectData[11].Index = 0x6067;
            vectData[11].Lenght = 4;
            vectData[11].SubIdx = 0;
            vectData[12] = new _OBJECT_TUNINNG_();    
            vectData[12].Index = 0x6068;
            vectData[12].Lenght = 2;
            vectData[12].SubIdx = 0;
            vectData[13] = new _OBJECT_TUNINNG_();    
            vectData[13].Index = 0x6085;
            vectData[13].Lenght = 4;
            vectData[13].SubIdx = 0;
            vectData[14] = new _OBJECT_TUNINNG_();   
            vectData[14].Index = 0x607C;
            vectData[14].Lenght = 4;
            vectData[14].SubIdx = 0;
            vectData[15] = new _OBJECT_TUNINNG_();    
            vectData[15].Index = 0x6098;
            vectData[15].Lenght = 1;
            vectData[15].SubIdx = 0;


            // Each box gets the object index and sub-index that its KeyDown handler later writes
            // to, plus the accepted range; e.g. txtProfileVel accepts 0 to 2147483647.
            txtTargetPos.SetRangeSDWord(vectData[0].Index, vectData[0].SubIdx, -2147483647, 2147483647);
            txtProfileVel.SetRangeDWord(vectData[1].Index, vectData[1].SubIdx, 0, 2147483647);
            txtProfAcc.SetRangeDWord(vectData[2].Index, vectData[2].SubIdx, 0, 2147483647);
            txtProfDec.SetRangeDWord(vectData[3].Index, vectData[3].SubIdx, 0, 2147483647);
            // The second target and the dwell have no drive object (index 0); their values only go
            // to Axis_PTP_DATA and the registry.
            txtTargetPos2.SetRangeSDWord(0, 0, -2147483647, 2147483647);
            txtDwellTime.SetRangeWord(0, 0, 0, 65535);
            txtModFactor.SetRangeDWord(vectData[10].Index, vectData[10].SubIdx, 0, 1073741823);
            txtPosWindow.SetRangeDWord(vectData[11].Index, vectData[11].SubIdx, 0, 1073741823);
            txtPosTime.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, 65535);
            txtStopDec.SetRangeDWord(vectData[13].Index, vectData[13].SubIdx, 0, 2147483647);

            //for Gradient color design
            ColBrushGreen.StartPoint = new System.Windows.Point(0,0);
            ColBrushGreen.EndPoint = new System.Windows.Point(1,1);
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.Black, 0f));
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));

            ColBrushRed.StartPoint = new System.Windows.Point(0, 0);
            ColBrushRed.EndPoint = new System.Windows.Point(1, 1);
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Black, 0f));
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Red, 0.3));

            // Both timers start disabled; EnterPanel enables the poll timer and the jog buttons
            // enable the jog timer.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = TIMER_PERIOD;
            timerReadPos.Enabled = false;

            timerJog = new System.Timers.Timer();
            timerJog.Elapsed += new ElapsedEventHandler(OnTimedEvent1);
            timerJog.Interval = JOG_TIMER_PERIOD;
            timerJog.Enabled = false;
            // Korean and Chinese cultures get their own note texts; any other culture falls back
            // to English.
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
            
            // Must precede GetRegSavedData so values are read from the Setup subkey.
            reg.SubKey += @"\Setup";
            GetRegSavedData();
        }

        #region ____ Registry Method ______
        /// <summary>
        /// Reads a per-axis value whose name is regName followed by the axis number, e.g.
        /// Pos1ForPTP2 for axis 2; a missing or empty value comes back as an empty string, so the
        /// callers' TryParse fails and they fall back to defaults.
        /// </summary>
        private String GetRegister(String regName, UInt16 ax)
        {
            String str = reg.Read(regName + ax.ToString());
            if (string.IsNullOrEmpty(str))
                str = "";
            return str;
        }


        /// <summary>
        /// Stores under the same name scheme as GetRegister; a failing write is reported in a
        /// message box and not rethrown, so callers go on with the in-memory value they already
        /// updated.
        /// </summary>
        private void SetRegister(String regName, UInt16 ax, String value)
        {
            try
            {
                reg.Write(regName + ax.ToString(), value);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Write Regiter Error : " + ex.ToString());
            }
        }
        /// <summary>
        /// Loads all four axes; any value that is missing or not parseable becomes 0 or false.
        /// </summary>
        private void GetRegSavedData()
        {
            int iVal = 0;
            UInt16 uiVal = 0;
            bool bVal = false;

            for (UInt16 i = 0; i < 4; i++)
            {
                if (int.TryParse(GetRegister("Pos1ForPTP", i), out iVal))
                {
                    Axis_PTP_DATA[i].wPosition1 = iVal;
                }
                else
                {
                    Axis_PTP_DATA[i].wPosition1 = 0;
                }

                if (int.TryParse(GetRegister("Pos2ForPTP", i), out iVal))
                {
                    Axis_PTP_DATA[i].wPosition2 = iVal;
                }
                else
                {
                    Axis_PTP_DATA[i].wPosition2 = 0;
                }

                if (UInt16.TryParse(GetRegister("DTimeForPTP", i), out uiVal))
                {
                    // Converts ms to timer ticks with truncation: 1100 gives 1100 / 250 = 4.4,
                    // stored as 4, so UpdatePTPData later shows 1000.
                    Axis_PTP_DATA[i].dwell_time = (UInt16)(uiVal / TIMER_PERIOD); 
                }
                else
                {
                    Axis_PTP_DATA[i].dwell_time = 0;
                }

                if (bool.TryParse(GetRegister("PTPRelative", i), out bVal))
                {
                    Axis_PTP_DATA[i].bRelative = bVal;
                }
                else
                {
                    Axis_PTP_DATA[i].bRelative = false;
                }

                if (bool.TryParse(GetRegister("PTPRepeat", i), out bVal))
                {
                    Axis_PTP_DATA[i].isRepeat = bVal;
                }
                else
                {
                    Axis_PTP_DATA[i].isRepeat = false;
                }
            }
         }
        #endregion ____ Registry Method ______
        
        /// <summary>
        /// Starts the 250 ms poll; in this class only EnterPanel calls it.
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
        /// Poll tick: queues position and status reads, advances the dwell counter, then lets
        /// SetMotion decide on the next leg. Replies are handled later through CheckFrameUsb, so
        /// SetMotion works on values from earlier ticks.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            // The reads are skipped while 3 or more frames wait to be sent, so a slow link does
            // not pile up poll requests.
            if (msg.queueSendReq.nCount() < 3)
            {
                msg.ReadSdoWord(0x6064, 0);
                msg.ReadSdoWord(0x6041, 0);
            }

            // Counting runs only while repeat is on and a move was started; otherwise the counter
            // stays at 0.
            if (Axis_PTP_DATA[selected_axis].isRepeat && Axis_PTP_DATA[selected_axis].bStartMotion)
            {
                Axis_PTP_DATA[selected_axis].dwell_cnt++;
               
            }
            else
            {
                Axis_PTP_DATA[selected_axis].dwell_cnt = 0;
            }

            SetMotion(selected_axis);
        }

        /// <summary>
        /// Jog tick, every 500 ms while a jog button is held: writes 0x0060 to 0x6040, which
        /// includes the 0x0040 bit that SetPTPParameter uses for relative moves, then sets 0x2120
        /// to 0 and back to 1, so each tick repeats the step written by the button handler.
        /// </summary>
        private void OnTimedEvent1(object source, ElapsedEventArgs e)
        {           
            msg.WriteSdoWord(0x6040, 0, 0x0060);
            msg.WriteSdoWord(0x2120, 0, 0);
            msg.WriteSdoWord(0x2120, 0, 1);           
        }

        #region _____ Implement Interface IPanel _______
        /// <summary>
        /// Starts a visit: clears the homing-read flags, applies drive-family visibility, then, for
        /// families other than 0x13, queues all parameter reads, shows the stored settings for the
        /// selected axis and starts polling.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            bk_HomingModeRead = false;
            bk_HomeOffsetRead = false;
            SetVisiableForDrive();
            if (nDrvFamily == 0x13)
            {
                DisableTimer();
                return;
            }
            
            
            // The reads include 0x6098 and 0x607C, whose replies fill the bk_ fields restored on
            // exit.
            ReadParameters();
            UpdatePTPData(selected_axis);
            EnableTimer();
        }

        public void ExitPanel()
        {
            // bk_HomingMode and bk_HomeOffset are filled only by CheckFrameUsb replies to
            // ReadParameters. If no reply has arrived, nothing is written back for that value.
            if (bk_HomingModeRead)
                msg.WriteSdoByte(0x6098, 0, (byte)bk_HomingMode);
            if (bk_HomeOffsetRead)
                msg.WriteSdoDWord(0x607C, 0, (uint)bk_HomeOffset);
            // ServoOff also stops the poll timer; DisableTimer here repeats that.
            ServoOff();
            DisableTimer();
            isActive = false;
        }

        /// <summary>
        /// Queues one read per vectData entry, sized by Lenght; an entry with any size other than
        /// 1, 2 or 4 would be skipped.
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
        /// Handles one reply: index and size are converted with SWAP16, the axis offset is masked
        /// off, frames with a non-zero ProtocolCtrl are dropped, and the index selects which
        /// control or Axis_PTP_DATA field is updated.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 index = msg.SWAP16(frame.sd.Index);
            byte subIndex = frame.sd.SubIndex;
            UInt16 NOB = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the axis bits: with IdxOffset 0x1000 (axis 2), a reply for 0x7064 becomes
            // 0x6064. For axis 0, ~0 is 0xFFFF and leaves the index unchanged.
            index &= (UInt16)~IdxOffset;
            if (frame.sd.ProtocolCtrl != 0)
                return;

            switch (index)
            {               
                case 0x6098:
                    bk_HomingMode = frame.sd.DataSByte;
                    bk_HomingModeRead = true;
                    break;
                case 0x607C:
                    bk_HomeOffset = msg.SWAPI32(frame.sd.DataInt32);
                    bk_HomeOffsetRead = true;
                    break;
                // The target box keeps the stored per-axis value; the drive's 0x607A reply does
                // not overwrite it.
                case 0x607A:
                    break;
                case 0x6081:
                    {

                        txtProfileVel.tb.Text = System.Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                    }
                    break;
                case 0x6083:
                    {
                        txtProfAcc.tb.Text = System.Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                    }
                    break;
                case 0x6084:
                    {
                        txtProfDec.tb.Text = System.Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                    }
                    break;

                // Updates the position that SetMotion compares against its expected arrival
                // points.
                case 0x6064:
                    Axis_PTP_DATA[selected_axis].diActualposition = msg.SWAPI32(frame.sd.DataInt32);
                    txtPosActualValue.Text = System.Convert.ToString(Axis_PTP_DATA[selected_axis].diActualposition);
                    break;
                case 0x6060:
                    break;
                case 0x6040:
                    break;
                case 0x6041:
                    {
                        UInt16 buf = msg.SWAP16(frame.sd.DataWord);
                        // Isolates bit 10: a status of 0x0437 gives 0x0400 >> 10 = 1, so
                        // in-position is shown and the set-position button is enabled.
                        if (((buf & 0x0400) >> 10) ==1)
                        {
                            txtSignalInPosition.Background = Brushes.LightGreen;
                            Axis_PTP_DATA[selected_axis].bINPOS = true;
                            btSetActualPosition.IsEnabled = true;
                        }
                        else
                        {
                            txtSignalInPosition.Background = Brushes.LightGray;
                            Axis_PTP_DATA[selected_axis].bINPOS = false;
                            btSetActualPosition.IsEnabled = false;
                        }
                    }
                    break;
                
                case 0x240B:
                    // Setting SelectedIndex raises cbxModulo_SelectionChanged when the index
                    // changes, which writes the same value back to 0x240B; a non-zero index also
                    // checks the modulo box.
                    cbxModulo.SelectedIndex = System.Convert.ToUInt16(msg.SWAP16(frame.sd.DataWord));

                    if (cbxModulo.SelectedIndex != 0)
                        chkEnableModulo.IsChecked = true;
                    else
                        chkEnableModulo.IsChecked = false;
                    break;
                case 0x240C:
                    txtModFactor.tb.Text = System.Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x6067:
                    // diWindowPos changes only here, so SetMotion uses the window from the latest
                    // reply.
                    Axis_PTP_DATA[selected_axis].diWindowPos = msg.SWAP32(frame.sd.DataDWord);
                    txtPosWindow.tb.Text = System.Convert.ToString(Axis_PTP_DATA[selected_axis].diWindowPos);
                    break;
                case 0x6068:
                    txtPosTime.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case 0x6085:
                    txtStopDec.tb.Text = System.Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Hands the frame to msg, then at once drains the receive queue so any waiting replies are
        /// applied to the panel.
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

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Processes every queued reply under msg.lockObj, so CheckFrameUsb runs while the lock is
        /// held.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void StopCommandAndHidePanel()
        {
           
        }

        /// <summary>
        /// Re-reads all listed objects, refreshing the controls from the drive.
        /// </summary>
        public void ShowCmdPanel()
        {
             ReadParameters(); 
        }

        
        /// <summary>
        /// Loads the stored settings of one axis into the controls. A checkbox whose state changes
        /// raises its handler, which unchecks the other mode box and saves the value again; dwell
        /// is shown in ms as ticks × 250.
        /// </summary>
        private void UpdatePTPData(UInt16 ax)
        {           
            if (Axis_PTP_DATA[ax].bRelative)
                chkRelative.IsChecked = true;
            else
                chkAbsolute.IsChecked = true;

            chkRepeat.IsChecked = Axis_PTP_DATA[ax].isRepeat;
            txtTargetPos.tb.Text = Axis_PTP_DATA[ax].wPosition1.ToString();
            txtTargetPos2.tb.Text = Axis_PTP_DATA[ax].wPosition2.ToString();
            txtTargetPos2.tb.Text = Axis_PTP_DATA[ax].wPosition2.ToString();
            txtDwellTime.tb.Text = (Axis_PTP_DATA[ax].dwell_time * TIMER_PERIOD).ToString();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Tells the caller whether a reply index belongs to this panel after removing the axis
        /// offset; e.g. with IdxOffset 0x0800, 0x6867 matches 0x6067.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }
        public void SetDriveFamily(UInt16 drvType)
        {
            this.nDrvFamily = drvType;
            SetVisiableForDrive();
        }
        /// <summary>
        /// Switches the panel to another axis: axis n gives offset n × 0x800 (axis 3 gives 0x1800).
        /// Axis_PTP_DATA has four entries, so numAxis must be 0 to 3; the parameters are re-read
        /// and the stored settings shown.
        /// </summary>
        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {            
            IdxOffset = (ushort)(numAxis * 0x800);
            lblAxis.Content = "(" + Axis + ")";
            selected_axis = numAxis;
            ReadParameters();
            UpdatePTPData(selected_axis);
        }

        #endregion _____ Implement Interface IPanel _______
        
        /// <summary>
        /// Resets every control it changes to a default first, then applies the family-specific
        /// exception, so switching families leaves no earlier state behind.
        /// </summary>
        public void SetVisiableForDrive()
        {
            chkEnableModulo.IsEnabled = true;
            lblAxis.Visibility = Visibility.Collapsed;
            tbNote2.Visibility = Visibility.Collapsed;
            IsEnabled = true;
            switch (this.nDrvFamily)
            {
                case 0x04:
                case 0x0D:
                case 0x0E:
                case 0x0F:
                        lblAxis.Visibility = Visibility.Visible;
                    break;
                case 0x02:
                    chkEnableModulo.IsEnabled = false;
                    break;

                case 0x13:
                    IsEnabled = false;
                    break;
                // For this family the note shows when characters 6 to 8 of DriveName form a number
                // up to 4, e.g. 004; a shorter name or non-digits throw and the note stays hidden.
                case 0x0C:
                    UInt16 temp = 0;
                    if (ParserFile.DriveName != null)
                    {

                        try
                        {
                            temp = System.Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                            if (temp <= 4)
                                tbNote2.Visibility = Visibility.Visible;
                        }
                        catch { /* don't matter */ }
                    }
                    break;  

                case 0x10:
                case 0x11:
                case 0x12:
                default:
                    break;
            }
        }

        #region _____  추가된 코드_______
        /// <summary>
        /// IsChanged gates the write, so a key press that leaves the value unchanged sends nothing;
        /// the other KeyDown handlers follow the same pattern.
        /// </summary>
        private void txtPosWindow_KeyDown(object sender, KeyEventArgs e)
        {           
            if (txtPosWindow.IsChanged())
            {
                msg.WriteSdoDWord(txtPosWindow.Index, txtPosWindow.SubIdx, txtPosWindow.oprVal.DATA32);
            }
        }

        private void txtPosTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPosTime.IsChanged())
            {
                msg.WriteSdoWord(txtPosTime.Index, txtPosTime.SubIdx, txtPosTime.oprVal.DATA16);
            }
        }

        private void txtStopDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtStopDec.IsChanged())
            {
                msg.WriteSdoDWord(txtStopDec.Index, txtStopDec.SubIdx, txtStopDec.oprVal.DATA32);
            }
        }
        
        /// <summary>
        /// Saves the dwell in ms to the registry but keeps it in ticks in memory (e.g. 750 ms
        /// becomes 3 ticks) and restarts the count, so the new dwell applies from the next tick.
        /// </summary>
        private void txtDwellTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime.IsChanged())
            {
                SetRegister("DTimeForPTP", selected_axis, txtDwellTime.oprVal.DATA16.ToString());
                Axis_PTP_DATA[selected_axis].dwell_time = (ushort)(txtDwellTime.oprVal.DATA16 / TIMER_PERIOD);
                Axis_PTP_DATA[selected_axis].dwell_cnt = 0;
            }
        }
        
        private void chkEnableModulo_Checked(object sender, RoutedEventArgs e)
        {
            txtModFactor.IsEnabled = true;
            cbxModulo.IsEnabled = true;
        }

        private void chkEnableModulo_Unchecked(object sender, RoutedEventArgs e)
        {
            txtModFactor.IsEnabled = false;
            cbxModulo.IsEnabled = false;
        }
        
        /// <summary>
        /// Absolute and relative behave as a pair: checking one unchecks the other and saves the
        /// choice for this axis. The new choice takes effect at the next Move, since
        /// bRelativeMotion and the 0x6040 word are set then.
        /// </summary>
        private void chkAbsolute_Checked(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].bRelative = false;
            chkRelative.IsChecked = false;
            SetRegister("PTPRelative", selected_axis, Axis_PTP_DATA[selected_axis].bRelative.ToString());
        }

        private void chkRelative_Checked(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].bRelative = true;
            chkAbsolute.IsChecked = false;
            SetRegister("PTPRelative", selected_axis, Axis_PTP_DATA[selected_axis].bRelative.ToString());
        }
        

        /// <summary>
        /// Turning repeat on also enables the second target and dwell inputs and saves the choice
        /// per axis; cycling starts only after Move sets bStartMotion.
        /// </summary>
        private void chkRepeat_Checked(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].isRepeat = true;
            if (Axis_PTP_DATA[selected_axis].isRepeat && !Axis_PTP_DATA[selected_axis].bRelative)
            {
                Axis_PTP_DATA[selected_axis].Repeat_Absolute_Move = true;
                Axis_PTP_DATA[selected_axis].Repeat_Relative_Move = false;
            }
            if (Axis_PTP_DATA[selected_axis].isRepeat && Axis_PTP_DATA[selected_axis].bRelative)
            {
                Axis_PTP_DATA[selected_axis].Repeat_Absolute_Move = false;
                Axis_PTP_DATA[selected_axis].Repeat_Relative_Move = true;
            }

            SetRegister("PTPRepeat", selected_axis, Axis_PTP_DATA[selected_axis].isRepeat.ToString());
            txtTargetPos2.IsEnabled = true;
            txtDwellTime.IsEnabled = true;
        }

        private void chkRepeat_Unchecked(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].isRepeat = false;
            Axis_PTP_DATA[selected_axis].Repeat_Absolute_Move = false;
            Axis_PTP_DATA[selected_axis].Repeat_Relative_Move = false;
            SetRegister("PTPRepeat", selected_axis, Axis_PTP_DATA[selected_axis].isRepeat.ToString());
            txtTargetPos2.IsEnabled = false;
            txtDwellTime.IsEnabled = false;
        }

        /// <summary>
        /// Ignores selection changes before the control is loaded and when nothing is selected
        /// (-1), so the initial XAML selection sends no write.
        /// </summary>
        private void cbxModulo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxModulo.IsLoaded || cbxModulo.SelectedIndex < 0)
                return;
            msg.WriteSdoWord(0x240B, 0, (ushort)cbxModulo.SelectedIndex);
            if (cbxModulo.SelectedIndex != 0)
                chkEnableModulo.IsChecked = true;
            else
                chkEnableModulo.IsChecked = false;
        }

        private void txtModFactor_KeyDown(object sender, KeyEventArgs e)
        {         
            if (txtModFactor.IsChanged())
            {
                msg.WriteSdoDWord(txtModFactor.Index, txtModFactor.SubIdx, txtModFactor.oprVal.DATA32);
            }
        }

        #endregion _____  추가된 코드_______
        /// <summary>
        /// The target is only stored and saved here; it is written to the drive by SetPTPParameter
        /// when Move is pressed.
        /// </summary>
        private void txtTargetPos_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTargetPos.IsChanged())
            {
                Axis_PTP_DATA[selected_axis].wPosition1 = (Int32)txtTargetPos.oprVal.DATA32S;
                SetRegister("Pos1ForPTP", selected_axis, Axis_PTP_DATA[selected_axis].wPosition1.ToString());
            }
        }
        
        private void txtProfileVel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtProfileVel.IsChanged())
            {
                msg.WriteSdoDWord(txtProfileVel.Index, txtProfileVel.SubIdx, txtProfileVel.oprVal.DATA32);
            }
        }

        private void txtProfAcc_KeyDown(object sender, KeyEventArgs e)
        {
             if (txtProfAcc.IsChanged())
            {
                msg.WriteSdoDWord(txtProfAcc.Index, txtProfAcc.SubIdx, txtProfAcc.oprVal.DATA32);
            }
        }

        private void txtProfDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtProfDec.IsChanged())
            {
                msg.WriteSdoDWord(txtProfDec.Index, txtProfDec.SubIdx, txtProfDec.oprVal.DATA32);
            }
        }

        /// <summary>
        /// Servo on: writes 0x01 to 0x6060 and 0x1000 to 0x211F. Setting both leg flags true keeps
        /// bStartPos1 and bStartPos2 false in SetMotion until Move clears them.
        /// </summary>
        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].isInPos1 = true;
            Axis_PTP_DATA[selected_axis].isInPos2 = true;
            msg.WriteSdoByte(0x6060, 0, 0x01);
            msg.WriteSdoWord(0x211F, 0, 0x1000);
            btMove.IsEnabled = true;
            btStop.IsEnabled = true;
        }

        /// <summary>
        /// Clears the 0x211F word, disables Move and Stop, then writes the two words marked as
        /// alarm off.
        /// </summary>
        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {

            Axis_PTP_DATA[selected_axis].isInPos1 = true;
            Axis_PTP_DATA[selected_axis].isInPos2 = true;
            msg.WriteSdoWord(0x211F, 0, 0x0000);
            btMove.IsEnabled = false;
            btStop.IsEnabled = false;

            // Alarm off
            msg.WriteSdoWord(0x2701, 0, 0x0002);
            msg.WriteSdoWord(0x2700, 0, 0x0000);
        }

        /// <summary>
        /// Clears both leg flags so SetMotion may react at either position, sends target 1 and the
        /// 0x6040 word via SetPTPParameter, then writes 1 and 0 to 0x2120 to start the first leg.
        /// </summary>
        private void btMove_Click(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].isInPos1 = false;
            Axis_PTP_DATA[selected_axis].isInPos2 = false;

            SetPTPParameter();

            // 모션 시작 
            msg.WriteSdoWord(0x2120, 0, 0x0001);
            msg.WriteSdoWord(0x2120, 0, 0x0000);	// restart 準備
            // Marks the move as running; with repeat on, this lets OnTimedEvent count the dwell
            // and SetMotion alternate the targets.
            Axis_PTP_DATA[selected_axis].bStartMotion = true;

            // Counters of leg switches made by SetMotion, reset for each new move.
            DbugNum1 = 0;
            DbugNum2 = 0;
        }

        /// <summary>
        /// Stops cycling and sends the same 0x1008 then 0x1000 pair as releasing a jog button,
        /// leaving 0x211F at the value servo on writes.
        /// </summary>
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            Axis_PTP_DATA[selected_axis].bStartMotion = false;
            Axis_PTP_DATA[selected_axis].isInPos1 = true;
            Axis_PTP_DATA[selected_axis].isInPos2 = true;

            msg.WriteSdoWord(0x211F, 0, 0x1008);
            msg.WriteSdoWord(0x211F, 0, 0x1000);

        }

        /// <summary>
        /// Servo off plus halting the repeat cycle and the poll timer; ExitPanel uses it.
        /// </summary>
        private void ServoOff()
        {
            msg.WriteSdoWord(0x211F, 0, 0x0000);
            Axis_PTP_DATA[selected_axis].isInPos1 = true;
            Axis_PTP_DATA[selected_axis].isInPos2 = true;
            Axis_PTP_DATA[selected_axis].bStartMotion = false;

            timerReadPos.Stop();
            timerReadPos.Enabled = false;
        }

        /// <summary>
        /// Repeat engine, called every poll tick. The leg flags make the targets alternate: after
        /// switching toward position 2, isInPos2 is true, which blocks another switch at position 1
        /// until position 2 is reached, and vice versa.
        /// </summary>
        private void SetMotion(UInt16 ax)
        {
            if (Axis_PTP_DATA[ax].isRepeat && Axis_PTP_DATA[ax].bStartMotion)
            {
                // Distances from the polled position to the two expected arrival points; e.g.
                // actual 1495 and wMemPos2 1500 give 5, inside a window of 10.
                double deltaP1 = Math.Abs(Axis_PTP_DATA[ax].diActualposition - Axis_PTP_DATA[ax].wMemPos1);
                double deltaP2 = Math.Abs(Axis_PTP_DATA[ax].diActualposition - Axis_PTP_DATA[ax].wMemPos2);

                Axis_PTP_DATA[ax].bStartPos1 = Axis_PTP_DATA[ax].bINPOS && !Axis_PTP_DATA[ax].isInPos2 
                    && deltaP1 <= Convert.ToDouble(Axis_PTP_DATA[ax].diWindowPos);
                Axis_PTP_DATA[ax].bStartPos2 = Axis_PTP_DATA[ax].bINPOS && !Axis_PTP_DATA[ax].isInPos1 
                    && deltaP2 <= Convert.ToDouble(Axis_PTP_DATA[ax].diWindowPos);
                
                // The switch is tested once every dwell_time + 1 ticks: with dwell_time 4 the
                // counter reaches 5 on the fifth tick, about 1250 ms. The counter is reset whether
                // or not a position was reached.
                if (Axis_PTP_DATA[ax].dwell_cnt > Axis_PTP_DATA[ax].dwell_time)
                {
                    Axis_PTP_DATA[ax].dwell_cnt = 0;
                    if (Axis_PTP_DATA[ax].bStartPos1)
                    {
                        // The (UInt32) cast keeps the bit pattern, so a negative target such as
                        // -100 is sent as 0xFFFFFF9C.
                        msg.WriteSdoDWord(0x607A, 0, (UInt32)Axis_PTP_DATA[ax].wPosition2);
                        if (Axis_PTP_DATA[ax].bRelativeMotion)
                        {
                            // Relative leg: the arrival point is measured from where the axis is
                            // now, e.g. actual 1000 plus wPosition2 500 gives 1500.
                            Axis_PTP_DATA[ax].wMemPos2 = Axis_PTP_DATA[ax].diActualposition + Axis_PTP_DATA[ax].wPosition2;
                        }
                        else
                        {
                            Axis_PTP_DATA[ax].wMemPos2 = Axis_PTP_DATA[ax].wPosition2;
                        }
                        // Writing 0 then 1 to 0x2120 starts the next leg and leaves the word at 1,
                        // while btMove_Click leaves it at 0.
                        msg.WriteSdoWord(0x2120, 0, 0x0000);
                        msg.WriteSdoWord(0x2120, 0, 0x0001);
                        // Now heading to position 2: isInPos2 true blocks bStartPos1 until
                        // bStartPos2 fires.
                        Axis_PTP_DATA[ax].isInPos1 = false;
                        Axis_PTP_DATA[ax].isInPos2 = true;

                        DbugNum1++;
                    }
                    else if (Axis_PTP_DATA[ax].bStartPos2)
                    {                      
                        msg.WriteSdoDWord(0x607A, 0, (UInt32)Axis_PTP_DATA[ax].wPosition1);
                        if (Axis_PTP_DATA[ax].bRelativeMotion)
                        {
                            Axis_PTP_DATA[ax].wMemPos1 = Axis_PTP_DATA[ax].diActualposition + Axis_PTP_DATA[ax].wPosition1; 
                        }
                        else
                        {
                            Axis_PTP_DATA[ax].wMemPos1 = Axis_PTP_DATA[ax].wPosition1;
                        }
                        msg.WriteSdoWord(0x2120, 0, 0x0000);
                        msg.WriteSdoWord(0x2120, 0, 0x0001);
                        // Now heading to position 1: isInPos1 true blocks bStartPos2 until
                        // bStartPos1 fires.
                        Axis_PTP_DATA[ax].isInPos1 = true;
                        Axis_PTP_DATA[ax].isInPos2 = false;

                        DbugNum2++;

                    }

                }


            }
        }


        /// <summary>
        /// Waits the given number of DateTime ticks (100 ns each, so 5,000,000 is 0.5 s) while
        /// letting the dispatcher run queued work.
        /// </summary>
        private void Yield(long ticks)
        {
            long tm;
            DateTime tt = DateTime.Now;
            tt = tt.AddTicks(ticks);
            tm = tt.Ticks;

            while (true)
            {
                // Invoking an empty delegate at Background priority returns only after pending
                // work of higher priority has run.
                Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new System.Windows.Threading.DispatcherOperationCallback(delegate {
                                return null;
                    }), null);

                tt = DateTime.Now;
                if (tt.Ticks >= tm) break;
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
            (sender as TextBox).Focus();
        }



        private void txtTargetPos2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTargetPos2.IsChanged())
            {
                Axis_PTP_DATA[selected_axis].wPosition2 = (Int32)txtTargetPos2.oprVal.DATA32S;
                SetRegister("Pos2ForPTP", selected_axis, Axis_PTP_DATA[selected_axis].wPosition2.ToString());
            }
        }

        

        /// <summary>
        /// Busy-waits MS milliseconds on the calling thread while pumping messages with DoEvents,
        /// so the UI stays responsive; returns the time the wait ended.
        /// </summary>
        private static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);
            while (AfterWards >= ThisMoment)
            {                
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = DateTime.Now;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Sets the current position to the value in txtActualPosition: writes 0x23 to 0x6098 and
        /// the value to 0x607C, writes 0 then 8 to 0x2120, waits 500 ms, then writes 0x01 to
        /// 0x6060. Move stays disabled during the wait, and ExitPanel later restores 0x6098 and
        /// 0x607C.
        /// </summary>
        private void btSetActualPosition_Click(object sender, RoutedEventArgs e)
        {
            btMove.IsEnabled = false;

            msg.WriteSdoByte(0x6098, 0, 0x23);
            int value;
            // If the text is not an integer, TryParse sets value to 0, and 0 is what gets written.
            bool result = Int32.TryParse(txtActualPosition.tb.Text, out value);

            msg.WriteSdoDWord(0x607C, 0, (UInt32)value);
            msg.WriteSdoWord(0x2120, 0, 0x0000);
            msg.WriteSdoWord(0x2120, 0, 0x0008);            
            // Delay pumps messages, so other handlers and incoming frames can be processed during
            // these 500 ms.
            Delay(500);
                       
            msg.WriteSdoByte(0x6060, 0, 0x01);
            btMove.IsEnabled = true;
        }
        
        /// <summary>
        /// Jog negative: writes the negated profile velocity as the target, e.g. a confirmed
        /// velocity of 2000 gives -2000, and lets the jog timer repeat the step until the button is
        /// released.
        /// </summary>
        private void btJogNeg_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int i32Val = - System.Convert.ToInt32(txtProfileVel.sTextConfirmed);
            msg.WriteSdoSDWord(txtTargetPos.Index, txtTargetPos.SubIdx, i32Val);
            timerJog.Enabled = true;
            btJogNeg.Foreground = Brushes.Red;
            btJogPos.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Stops the jog timer before sending the 0x1008 then 0x1000 pair, so no further step
        /// follows the stop.
        /// </summary>
        private void btJogNeg_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            timerJog.Enabled = false;
            msg.WriteSdoWord(0x211F, 0, 0x1008);
            msg.WriteSdoWord(0x211F, 0, 0x1000); 
            btJogNeg.Foreground = Brushes.Black;
            btJogPos.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Same as the negative jog, with a positive target.
        /// </summary>
        private void btJogPos_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int i32Val = System.Convert.ToInt32(txtProfileVel.sTextConfirmed);
            msg.WriteSdoSDWord(txtTargetPos.Index, txtTargetPos.SubIdx, i32Val);
            timerJog.Enabled = true; 
            btJogNeg.Foreground = Brushes.Black;
            btJogPos.Foreground = Brushes.Red;
        }

        private void btJogPos_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            timerJog.Enabled = false;
            msg.WriteSdoWord(0x211F, 0, 0x1008);
            msg.WriteSdoWord(0x211F, 0, 0x1000);
            btJogNeg.Foreground = Brushes.Black;
            btJogPos.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Copies the polled actual position into the first target and saves it for this axis.
        /// </summary>
        private void btSetNowPosition_Click(object sender, RoutedEventArgs e)
        {
            txtTargetPos.tb.Text = Axis_PTP_DATA[selected_axis].diActualposition.ToString();
            Axis_PTP_DATA[selected_axis].wPosition1 = (Int32)txtTargetPos.oprVal.DATA32S;
            SetRegister("Pos1ForPTP", selected_axis, Axis_PTP_DATA[selected_axis].wPosition1.ToString());
        }


        /// <summary>
        /// Same as btSetNowPosition_Click, for the second target.
        /// </summary>
        private void btSetNowPosition2_Click(object sender, RoutedEventArgs e)
        {
            txtTargetPos2.tb.Text = Axis_PTP_DATA[selected_axis].diActualposition.ToString();
            Axis_PTP_DATA[selected_axis].wPosition2 = (Int32)txtTargetPos2.oprVal.DATA32S;
            SetRegister("Pos2ForPTP", selected_axis, Axis_PTP_DATA[selected_axis].wPosition2.ToString());
        }

        /// <summary>
        /// Opens the link's address with the shell and marks the navigation handled so the control
        /// does not navigate itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }


        /// <summary>
        /// Prepares a move: writes target 1 to 0x607A, computes both expected arrival points and
        /// latches bRelativeMotion. In relative mode both points are based on the current position,
        /// e.g. actual 1000 with targets 200 and -200 gives 1200 and 800.
        /// </summary>
        private void SetPTPParameter()
        {
            msg.WriteSdoDWord(0x607A, 0, (UInt32)Axis_PTP_DATA[selected_axis].wPosition1);

            if (Axis_PTP_DATA[selected_axis].bRelative)
            {
                Axis_PTP_DATA[selected_axis].wMemPos1 = Axis_PTP_DATA[selected_axis].diActualposition + Axis_PTP_DATA[selected_axis].wPosition1;
                Axis_PTP_DATA[selected_axis].wMemPos2 = Axis_PTP_DATA[selected_axis].diActualposition + Axis_PTP_DATA[selected_axis].wPosition2;
                Axis_PTP_DATA[selected_axis].bRelativeMotion = true;
            }
            else
            {
                Axis_PTP_DATA[selected_axis].wMemPos1 = Axis_PTP_DATA[selected_axis].wPosition1;
                Axis_PTP_DATA[selected_axis].wMemPos2 = Axis_PTP_DATA[selected_axis].wPosition2;
                Axis_PTP_DATA[selected_axis].bRelativeMotion = false;
            }

            // The relative choice goes to the drive as bit 0x0040 of the 0x6040 word; these writes
            // precede the 0x2120 start written by btMove_Click.
            if (Axis_PTP_DATA[selected_axis].bRelative)
            {
                msg.WriteSdoWord(0x6040, 0, 0x0040);
            }
            else
            {
                msg.WriteSdoWord(0x6040, 0, 0x0000);
            }
        }

        
        /// <summary>
        /// Marshals to the UI thread and disables the six motion buttons when
        /// ParserFile.DriveEnable is true and ParserFile.SW_SVON is false, enabling them otherwise.
        /// </summary>
        private void CheckDriveEnabled()
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                delegate()
                {
                    if (ParserFile.DriveEnable && !ParserFile.SW_SVON)
                    {
                        btMove.IsEnabled = btStop.IsEnabled = btJogNeg.IsEnabled = btJogPos.IsEnabled = btServoOn.IsEnabled = btServoOff.IsEnabled = false;
                    }
                    else
                    {
                        btMove.IsEnabled = btStop.IsEnabled = btJogNeg.IsEnabled = btJogPos.IsEnabled = btServoOn.IsEnabled = btServoOff.IsEnabled = true;
                    }
                }
            ));
        }

       

    }
}
