 /*
  * Drives a factory-settings panel that reads and writes 23 drive objects (0x4000 to 0x4015, plus
  * 0x4019) over the SDO messaging in BaseProtocol. The constructor builds the vectData table and
  * gives each range-checked text box its object index, sub-index and bounds. ReadParameters sends
  * one read per table entry; replies come in through AddtoQueue, and UpdateChartData drains the
  * receive queue into CheckFrameUsb. CheckFrameUsb strips the axis offset from the index and
  * writes the value into the matching control. Edits made through KeyDown or DropDownClosed
  * handlers write the value back and, in most cases, set flag_Refresh, so the 200 ms timer rereads
  * the whole table.
  */
 using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace SelsaVan
{
    /// <summary>
    /// PanelFactorySet.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelFactorySet : UserControl,IPanel
    {
        /// <summary>
        /// One table row. Index and SubIdx identify the drive object. Lenght is its size in bytes:
        /// 4 for the two turn offsets at 0x4007/0x4008 and 2 for every other row. ReadParameters
        /// and isObjectListed use only Index and SubIdx.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
            public string Default;           
        }
        /// <summary>
        /// Static, so every PanelFactorySet instance shares this lock. Queue drains in
        /// UpdateChartData therefore never overlap, even across instances.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Holds 23 rows whose order is the order of the read requests. Rows 11, 16, 20, 21 and 22
        /// have no range-checked text box; their replies go to txtNodeSwitch or to combo boxes in
        /// CheckFrameUsb.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[23];
        /// <summary>
        /// Owns the outgoing frame queue and queueRcvReq, the receive queue drained by
        /// UpdateChartData.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        private bool isActive = false;
        /// <summary>
        /// Set by edit handlers after a write. OnTimeEvent clears it once it has reread the table,
        /// so each batch of edits triggers one full reread.
        /// </summary>
        private bool flag_Refresh = false;
        /// <summary>
        /// Holds a DRIVETYPE value from SetDriveFamily. It decides which rows are visible and
        /// whether the current-offset option lives in 0x4015 bit 5 or in object 0x4019.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        /// <summary>
        /// The constructor replaces this instance with a new timer and sets its interval to 200 ms.
        /// </summary>
        private System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);
        /// <summary>
        /// Axis offset, numAxis * 0x800, cleared from incoming indexes. For example, with axis 1
        /// the offset is 0x0800, so a reply for 0x4800 is matched as 0x4000.
        /// </summary>
        UInt16 IdxOffset = 0;
        /// <summary>
        /// Last word read from 0x4015. The low-battery and current-offset handlers change bit 1 or
        /// bit 5 of this copy and write the whole word back, so the other bits keep the values last
        /// read.
        /// </summary>
        private UInt16 functionSwitchBits = 0;

        public PanelFactorySet()
        {
            InitializeComponent();

            // Each block fills one table row and copies Index and SubIdx into its text box, so
            // that box's KeyDown handler knows which object to write. It then passes the allowed
            // bounds, here 0 to 37000.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x4000;
            vectData[0].SubIdx = 0x0;
            vectData[0].Lenght = 2;
            txtDrvCapacity.Index = vectData[0].Index;
            txtDrvCapacity.SubIdx = vectData[0].SubIdx;
            txtDrvCapacity.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 0, 37000);

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x4001;
            vectData[1].SubIdx = 0x0;
            vectData[1].Lenght = 2;
            txtDCLinkOffset.Index = vectData[1].Index;
            txtDCLinkOffset.SubIdx = vectData[1].SubIdx;
            // Signed 16-bit row: both bounds may be negative. The reply is decoded with SWAPI16
            // and the write casts DATA16S to UInt16.
            txtDCLinkOffset.SetRangeSWord(vectData[1].Index, vectData[1].SubIdx, -50,50);

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x4002;
            vectData[2].SubIdx = 0x0;
            vectData[2].Lenght = 2;
            txtAMonitorOffset1.Index = vectData[2].Index;
            txtAMonitorOffset1.SubIdx = vectData[2].SubIdx;
            txtAMonitorOffset1.SetRangeSWord(vectData[2].Index, vectData[2].SubIdx, -100, 100);

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x4003;
            vectData[3].SubIdx = 0x0;
            vectData[3].Lenght = 2;
            txtAMonitorOffset2.Index = vectData[3].Index;
            txtAMonitorOffset2.SubIdx = vectData[3].SubIdx;
            txtAMonitorOffset2.SetRangeSWord(vectData[3].Index, vectData[3].SubIdx, -100, 100);

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x4004;
            vectData[4].SubIdx = 0x0;
            vectData[4].Lenght = 2;
            txtAgingOverload.Index = vectData[4].Index;
            txtAgingOverload.SubIdx = vectData[4].SubIdx;
            txtAgingOverload.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 0, 100);

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x4005;
            vectData[5].SubIdx = 0x0;
            vectData[5].Lenght = 2;
            txtAgingSpeed.Index = vectData[5].Index;
            txtAgingSpeed.SubIdx = vectData[5].SubIdx;
            txtAgingSpeed.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 100);

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x4006;
            vectData[6].SubIdx = 0x0;
            vectData[6].Lenght = 2;
            txtAgingTime.Index = vectData[6].Index;
            txtAgingTime.SubIdx = vectData[6].SubIdx;
            txtAgingTime.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 1, 100);

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x4007;
            vectData[7].SubIdx = 0x0;
            vectData[7].Lenght = 4;
            txtMTurnOffset.Index = vectData[7].Index;
            txtMTurnOffset.SubIdx = vectData[7].SubIdx;
            // The lower bound here is -2147483647, one above Int32.MinValue, while the next row
            // uses the full Int32 range.
            txtMTurnOffset.SetRangeSDWord(vectData[7].Index, vectData[7].SubIdx, -2147483647, 2147483647);

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x4008;
            vectData[8].SubIdx = 0x0;
            vectData[8].Lenght = 4;
            txtSTurnOffset.Index = vectData[8].Index;
            txtSTurnOffset.SubIdx = vectData[8].SubIdx;
            txtSTurnOffset.SetRangeSDWord(vectData[8].Index, vectData[8].SubIdx, Int32.MinValue, Int32.MaxValue);
            
            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x4009;
            vectData[9].SubIdx = 0x0;
            vectData[9].Lenght = 2;
            txtPassword.Index = vectData[9].Index;
            txtPassword.SubIdx = vectData[9].SubIdx;
            txtPassword.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 0, 65535);

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x400A;
            vectData[10].SubIdx = 0x0;
            vectData[10].Lenght = 2;
            txtAMonitorTestValue.Index = vectData[10].Index;
            txtAMonitorTestValue.SubIdx = vectData[10].SubIdx;
            txtAMonitorTestValue.SetRangeSWord(vectData[10].Index, vectData[10].SubIdx, -32768, 32767);

            // Object 0x400B has no range setup. CheckFrameUsb only shows its value in
            // txtNodeSwitch.
            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x400B;
            vectData[11].SubIdx = 0x0;
            vectData[11].Lenght = 2;

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x400C;
            vectData[12].SubIdx = 0x0;
            vectData[12].Lenght = 2;
            txtAMonitorScale1.Index = vectData[12].Index;
            txtAMonitorScale1.SubIdx = vectData[12].SubIdx;
            txtAMonitorScale1.SetRangeSWord(vectData[12].Index, vectData[12].SubIdx, -32768, 32767);

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x400D;
            vectData[13].SubIdx = 0x0;
            vectData[13].Lenght = 2;
            txtAMonitorScale2.Index = vectData[13].Index;
            txtAMonitorScale2.SubIdx = vectData[13].SubIdx;
            txtAMonitorScale2.SetRangeSWord(vectData[13].Index, vectData[13].SubIdx, -32768, 32767);

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x400E;
            vectData[14].SubIdx = 0x0;
            vectData[14].Lenght = 2;
            txtAInputScale1.Index = vectData[14].Index;
            txtAInputScale1.SubIdx = vectData[14].SubIdx;
            txtAInputScale1.SetRangeSWord(vectData[14].Index, vectData[14].SubIdx, -32768, 32767);

            vectData[15] = new _OBJECT_TUNINNG_();
            vectData[15].Index = 0x400F;
            vectData[15].SubIdx = 0x0;
            vectData[15].Lenght = 2;
            txtAInputScale2.Index = vectData[15].Index;
            txtAInputScale2.SubIdx = vectData[15].SubIdx;
            txtAInputScale2.SetRangeSWord(vectData[15].Index, vectData[15].SubIdx, -32768, 32767);

            // Object 0x4010 is bound to cbxEncDebounceFLT. The raw word is used directly as the
            // combo's SelectedIndex.
            vectData[16] = new _OBJECT_TUNINNG_();
            vectData[16].Index = 0x4010;
            vectData[16].SubIdx = 0x0;
            vectData[16].Lenght = 2;

            vectData[17] = new _OBJECT_TUNINNG_();
            vectData[17].Index = 0x4011;
            vectData[17].SubIdx = 0x0;
            vectData[17].Lenght = 2;
            txtLinearThetaOffset.Index = vectData[17].Index;
            txtLinearThetaOffset.SubIdx = vectData[17].SubIdx;
            txtLinearThetaOffset.SetRangeWord(vectData[17].Index, vectData[17].SubIdx, 0, 65535);

            vectData[18] = new _OBJECT_TUNINNG_();
            vectData[18].Index = 0x4012;
            vectData[18].SubIdx = 0x0;
            vectData[18].Lenght = 2;
            txtBrandLabelCode.Index = vectData[18].Index;
            txtBrandLabelCode.SubIdx = vectData[18].SubIdx;
            txtBrandLabelCode.SetRangeWord(vectData[18].Index, vectData[18].SubIdx, 0, 65535);

            vectData[19] = new _OBJECT_TUNINNG_();
            vectData[19].Index = 0x4013;
            vectData[19].SubIdx = 0x0;
            vectData[19].Lenght = 2;
            txtDOutInitDefine.Index = vectData[19].Index;
            txtDOutInitDefine.SubIdx = vectData[19].SubIdx;
            txtDOutInitDefine.SetRangeWord(vectData[19].Index, vectData[19].SubIdx, 0, 65535);

            // Object 0x4014 is the voltage class. CheckFrameUsb and cbxInputVoltage_DropDownClosed
            // translate between 0, VOLT_220 and VOLT_440 and combo indexes 0, 1 and 2.
            vectData[20] = new _OBJECT_TUNINNG_();
            vectData[20].Index = 0x4014;
            vectData[20].SubIdx = 0x0;
            vectData[20].Lenght = 2;

            // Object 0x4015 is the function-switch word. Bits 1 and 5 drive the low-battery and
            // current-offset combos.
            vectData[21] = new _OBJECT_TUNINNG_();
            vectData[21].Index = 0x4015;
            vectData[21].SubIdx = 0x0;
            vectData[21].Lenght = 2;

            // The index jumps from 0x4015 to 0x4019. IH_SERVO, TELLEDEX_EU and both inverter
            // families keep the current-offset option here.
            vectData[22] = new _OBJECT_TUNINNG_();
            vectData[22].Index = 0x4019;
            vectData[22].SubIdx = 0x0;
            vectData[22].Lenght = 2;

            // Timer Event
            timerReadParam = new System.Timers.Timer();
            // The interval bounds how soon a write is followed by a reread, at most about 200 ms.
            // Elapsed is raised on a thread-pool thread, so OnTimeEvent runs ReadParameters off
            // the UI thread.
            timerReadParam.Interval = 200;
            timerReadParam.Elapsed += OnTimeEvent;
            
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// After handing the frame to msg, this drains msg.queueRcvReq at once, so replies waiting
        /// there reach the controls without waiting for the timer.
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
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        public void StopCommandAndHidePanel()
        {
            
        }
        public void ShowCmdPanel()
        {
            // Rereads the full table each time the panel is shown. It does not touch isActive or
            // the timer.
            ReadParameters();
        }
        public void EnterPanel()
        {
            // Marks the panel active and starts the timer, then reads everything. Clearing
            // flag_Refresh afterwards stops a refresh left pending from an earlier visit from
            // causing a second full read.
            isActive = true;
            EnableTimer();
            ReadParameters();
            flag_Refresh = false;
        }
        public void ExitPanel()
        {
            // Relocks the factory area and empties the password box, so the password must be
            // entered again on the next visit.
            bdFactory.IsEnabled = false;
            txtFactoryPassword.Password = "";            
            isActive = false;
        }

        /// <summary>
        /// Multi-byte fields arrive byte-swapped and are passed through SWAP16, SWAPI16 or SWAPI32.
        /// The signed or unsigned choice per object matches the range set in the constructor.
        /// Indexes not in the switch are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            byte SubIndex = frame.sd.SubIndex;
            UInt16 NumberOfBytes = msg.SWAP16(frame.sd.NumberofBytes);
            // Clearing the axis bits lets one set of case labels serve every axis. For example,
            // with IdxOffset 0x1000, an index of 0x5003 becomes 0x4003.
            Index &= (UInt16)(~IdxOffset);
            // Only frames with ProtocolCtrl 0 update controls; all others are dropped here.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Index)
                {
                    case 0x4000:
                        txtDrvCapacity.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4001:
                        txtDCLinkOffset.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x4002:
                        txtAMonitorOffset1.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x4003:
                        txtAMonitorOffset2.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x4004:
                        txtAgingOverload.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4005:
                        txtAgingSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4006:
                        txtAgingTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4007:
                        // 32-bit rows read DataInt32. A reply of 0xFFFFFFFF after swapping shows
                        // as -1.
                        txtMTurnOffset.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x4008:
                        txtSTurnOffset.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x4009:
                        txtPassword.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x400A:
                        txtAMonitorTestValue.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x400B:
                        txtNodeSwitch.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x400C:
                        txtAMonitorScale1.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x400D:
                        txtAMonitorScale2.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x400E:
                        txtAInputScale1.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x400F:
                        txtAInputScale2.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x4010:
                        // The combo's item order must match the object's values, because the word
                        // is applied as an index with no translation.
                        cbxEncDebounceFLT.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x4011:
                        txtLinearThetaOffset.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4012:
                        txtBrandLabelCode.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4013:
                        txtDOutInitDefine.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x4014:
                        // 0 selects index 0, VOLT_220 selects 1 and VOLT_440 selects 2. Any other
                        // value leaves the combo's selection unchanged.
                        UInt16 _DataWord = msg.SWAP16(frame.sd.DataWord);
                        switch (_DataWord)
                        {
                            case 0:
                                cbxInputVoltage.SelectedIndex = 0;
                                break;
                            case (UInt16)VOLTAGE_CLASS.VOLT_220:
                                cbxInputVoltage.SelectedIndex = 1;
                                break;
                            case (UInt16)VOLTAGE_CLASS.VOLT_440:
                                cbxInputVoltage.SelectedIndex = 2;
                                break;
                        }
                        break;
                    case 0x4015:
                        // Kept in the field so the low-battery and current-offset handlers can
                        // change single bits and write the rest back.
                        functionSwitchBits = msg.SWAP16(frame.sd.DataWord);
                        Function_Switch_Bit(functionSwitchBits);
                        break;
                    case 0x4019:
                        // Only these four families read 0x4019 into cmbUseCurrOffset. F_SERVO and
                        // I_SERVO set it from bit 5 of 0x4015 in Function_Switch_Bit.
                        if ((nDrvFamily == (ushort)DRIVETYPE.IH_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.TELLEDEX_EU) || (nDrvFamily == (ushort)DRIVETYPE.S_INVERTER) ||
                            (nDrvFamily == (ushort)DRIVETYPE.N_INVERTER))
                        {
                            cmbUseCurrOffset.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Queues one ReadSdoWord per table row, 23 requests, with base indexes. The replies arrive
        /// later through AddtoQueue, not as return values.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++ )
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
        }
        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Applies the same axis masking as CheckFrameUsb, then scans the table. For example, with
        /// IdxOffset 0x1000, 0x5019 masks to 0x4019 and returns true. With offset 0 the mask is
        /// 0xFFFF and changes nothing.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)(~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;                
            }
            return false;
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            // Visibility is reapplied right away, because it depends only on the family.
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // For example, numAxis 2 gives IdxOffset 0x1000. The label shows the axis name in
            // parentheses, and the table is reread for the new axis.
            IdxOffset = (ushort)((UInt16)numAxis * 0x800);
            lblAxis.Content = "(" + Axis + ")";
            ReadParameters();
        }

        public void SetVisiableForDrive()
        {
            // Starts from the all-visible baseline, so switching families never leaves rows hidden
            // by a previous family.
            AllVisiblePanel();
            switch (nDrvFamily)
            {
                // TELLEDEX_EU and both inverter families hide the analog monitor and input rows,
                // the encoder filter, brand label, DO state, voltage class and low-battery rows,
                // and show the axis label. Every other family keeps all rows and a hidden axis
                // label.
                case (ushort)DRIVETYPE.TELLEDEX_EU:     
                case (ushort)DRIVETYPE.S_INVERTER:
                case (ushort)DRIVETYPE.N_INVERTER:
                    lblAxis.Visibility = Visibility.Visible;
                    stpAMonCH1Offset.Visibility = Visibility.Collapsed;
                    stpAMonCH2Offset.Visibility = Visibility.Collapsed;
                    stpAMonTestValue.Visibility = Visibility.Collapsed;
                    stpAMonCH1Scale.Visibility = Visibility.Collapsed;
                    stpAMonCH2Scale.Visibility = Visibility.Collapsed;
                    stpAInCH1Scale.Visibility = Visibility.Collapsed;
                    stpAInCH2Scale.Visibility = Visibility.Collapsed;
                    stpEncDeFilter.Visibility = Visibility.Collapsed;

                    stpBrandelabel.Visibility = Visibility.Collapsed;
                    stpDOutState.Visibility = Visibility.Collapsed;

                    stpVoltageClass.Visibility = Visibility.Collapsed;
                    stpMaskLowbatt.Visibility = Visibility.Collapsed;
                    break;
            }
        }
        public void AllVisiblePanel()
        {
            // Baseline for SetVisiableForDrive: every row visible, axis label collapsed.
            stpCapacity.Visibility = System.Windows.Visibility.Visible;
            stpDCLink.Visibility = System.Windows.Visibility.Visible;
            stpAMonCH1Offset.Visibility = System.Windows.Visibility.Visible;
            stpAMonCH2Offset.Visibility = System.Windows.Visibility.Visible;
            stpAgingOverload.Visibility = System.Windows.Visibility.Visible;
            stpAgingSpeed.Visibility = System.Windows.Visibility.Visible;
            stpAgingTime.Visibility = System.Windows.Visibility.Visible;
            stpMultiOffset.Visibility = System.Windows.Visibility.Visible;
            stpSingleOffset.Visibility = System.Windows.Visibility.Visible;
            stpPassword.Visibility = System.Windows.Visibility.Visible;
            stpAMonTestValue.Visibility = System.Windows.Visibility.Visible;
            stpNodeSW.Visibility = System.Windows.Visibility.Visible;
            stpAMonCH1Scale.Visibility = System.Windows.Visibility.Visible;
            stpAMonCH2Scale.Visibility = System.Windows.Visibility.Visible;
            stpAInCH1Scale.Visibility = System.Windows.Visibility.Visible;
            stpAInCH2Scale.Visibility = System.Windows.Visibility.Visible;
            stpEncDeFilter.Visibility = System.Windows.Visibility.Visible;
            stpThetaOffset.Visibility = System.Windows.Visibility.Visible;
            stpBrandelabel.Visibility = System.Windows.Visibility.Visible;
            stpDOutState.Visibility = System.Windows.Visibility.Visible;
            stpVoltageClass.Visibility = System.Windows.Visibility.Visible;
            stpCurrOffsetAtSvon.Visibility = System.Windows.Visibility.Visible;
            stpMaskLowbatt.Visibility = System.Windows.Visibility.Visible;
            lblAxis.Visibility = System.Windows.Visibility.Collapsed;
        }
        public void UpdateChartData()
        {
            lock (lockObj)
            {
                // Pulls frames one at a time until the queue is empty. CheckFrameUsb sets control
                // properties directly, which WPF allows only on the control's dispatcher thread.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        private void EnableTimer()
        {
            // Setting Enabled to true already starts a System.Timers.Timer, so the Start call has
            // the same effect.
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }

        private void DisableTimer()
        {
            // Setting Enabled to false already stops the timer, so Stop is equivalent.
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }
        private void OnTimeEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Does nothing unless a write has set the flag. Then it rereads the whole table once
            // and clears the flag.
            if (flag_Refresh)
            {
                ReadParameters();
                flag_Refresh = false;
            }
        }

        private void txtFactoryPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Input.KeyEventArgs keyEvent = e as System.Windows.Input.KeyEventArgs;

            // Only Enter is acted on. A matching password enables bdFactory; any other text
            // disables it again.
            if (keyEvent.Key == System.Windows.Input.Key.Enter)
            {
                if (txtFactoryPassword.Password == "<factory-password>")
                {
                    bdFactory.IsEnabled = true;
                }
                else
                {
                    bdFactory.IsEnabled = false;
                }
            }
        }

        private void txtDrvCapacity_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Every text-box handler follows this pattern. IsChanged gates the write, so key
            // presses that leave the value unchanged send nothing. The flag then lets the timer
            // reread what the drive actually stored.
            if (txtDrvCapacity.IsChanged() == true)
            {
                msg.WriteSdoWord(txtDrvCapacity.Index, txtDrvCapacity.SubIdx, txtDrvCapacity.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtDCLinkOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtDCLinkOffset.IsChanged() == true)
            {
                // Casting the signed value to UInt16 keeps its two's-complement bits; for example,
                // -5 is sent as 0xFFFB.
                msg.WriteSdoWord(txtDCLinkOffset.Index, txtDCLinkOffset.SubIdx, (UInt16)txtDCLinkOffset.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAMonitorOffset1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAMonitorOffset1.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAMonitorOffset1.Index, txtAMonitorOffset1.SubIdx, (UInt16)txtAMonitorOffset1.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAMonitorOffset2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAMonitorOffset2.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAMonitorOffset2.Index, txtAMonitorOffset2.SubIdx, (UInt16)txtAMonitorOffset2.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAgingOverload_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAgingOverload.IsChanged() == true)
            {
                // Unsigned rows send DATA16 unchanged, within the bounds set in the constructor.
                msg.WriteSdoWord(txtAgingOverload.Index, txtAgingOverload.SubIdx, txtAgingOverload.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtAgingSpeed_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAgingSpeed.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAgingSpeed.Index, txtAgingSpeed.SubIdx, txtAgingSpeed.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtAgingTime_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAgingTime.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAgingTime.Index, txtAgingTime.SubIdx, txtAgingTime.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtMTurnOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtMTurnOffset.IsChanged() == true)
            {
                // The 32-bit rows use WriteSdoDWord. For example, -1 is cast to 0xFFFFFFFF.
                msg.WriteSdoDWord(txtMTurnOffset.Index, txtMTurnOffset.SubIdx, (UInt32)txtMTurnOffset.oprVal.DATA32S);
                flag_Refresh = true;
            }
        }

        private void txtSTurnOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtSTurnOffset.IsChanged() == true)
            {           
                msg.WriteSdoDWord(txtSTurnOffset.Index, txtSTurnOffset.SubIdx, (UInt32)txtSTurnOffset.oprVal.DATA32S);
                flag_Refresh = true;
            }
        }

        private void txtPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtPassword.IsChanged() == true)
            {
                // Object 0x4009 is written like any other unsigned word, with range 0 to 65535.
                msg.WriteSdoWord(txtPassword.Index, txtPassword.SubIdx, txtPassword.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtAMonitorTestValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAMonitorTestValue.IsChanged() == true)
            {
                // The test value is signed, so the full -32768 to 32767 range passes through the
                // same UInt16 cast.
                msg.WriteSdoWord(txtAMonitorTestValue.Index, txtAMonitorTestValue.SubIdx, (UInt16)txtAMonitorTestValue.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAMonitorScale1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAMonitorScale1.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAMonitorScale1.Index, txtAMonitorScale1.SubIdx, (UInt16)txtAMonitorScale1.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAMonitorScale2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAMonitorScale2.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAMonitorScale2.Index, txtAMonitorScale2.SubIdx, (UInt16)txtAMonitorScale2.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAInputScale1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAInputScale1.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAInputScale1.Index, txtAInputScale1.SubIdx, (UInt16)txtAInputScale1.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtAInputScale2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtAInputScale2.IsChanged() == true)
            {
                msg.WriteSdoWord(txtAInputScale2.Index, txtAInputScale2.SubIdx, (UInt16)txtAInputScale2.oprVal.DATA16S);
                flag_Refresh = true;
            }
        }

        private void txtLinearThetaOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtLinearThetaOffset.IsChanged() == true)
            {
                // 0x4011, 0x4012 and 0x4013 use the whole unsigned 16-bit range.
                msg.WriteSdoWord(txtLinearThetaOffset.Index, txtLinearThetaOffset.SubIdx, txtLinearThetaOffset.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtBrandLabelCode_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtBrandLabelCode.IsChanged() == true)
            {
                msg.WriteSdoWord(txtBrandLabelCode.Index, txtBrandLabelCode.SubIdx, txtBrandLabelCode.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void txtDOutInitDefine_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtDOutInitDefine.IsChanged() == true)
            {
                msg.WriteSdoWord(txtDOutInitDefine.Index, txtDOutInitDefine.SubIdx, txtDOutInitDefine.oprVal.DATA16);
                flag_Refresh = true;
            }
        }

        private void cbxEncDebounceFLT_DropDownClosed(object sender, EventArgs e)
        {
            // The IsLoaded check skips events raised before the combo is loaded. This handler does
            // not set flag_Refresh, so no reread follows.
            if (!((ComboBox)sender).IsLoaded) return;
            // SelectedIndex is written as the object value. With no selection, -1 would be cast to
            // 0xFFFF.
            msg.WriteSdoWord((UInt16)0x4010, (byte)0x00, (UInt16)cbxEncDebounceFLT.SelectedIndex);
        }

        private void cbxInputVoltage_DropDownClosed(object sender, EventArgs e)
        {
            if (!((ComboBox)sender).IsLoaded) return;
            // Reverse of the mapping in CheckFrameUsb. Other indexes send nothing, but the reread
            // is still flagged.
            switch (cbxInputVoltage.SelectedIndex)
            {
                case 0:
                    msg.WriteSdoWord((UInt16)0x4014, (byte)0x00, (UInt16)0);
                    break;
                case 1:
                    msg.WriteSdoWord((UInt16)0x4014, (byte)0x00, (UInt16)VOLTAGE_CLASS.VOLT_220);
                    break;
                case 2:
                    msg.WriteSdoWord((UInt16)0x4014, (byte)0x00, (UInt16)VOLTAGE_CLASS.VOLT_440);
                    break;
            }
            flag_Refresh = true;
        }

        private void cmbUseResetLowBatt_DropDownClosed(object sender, EventArgs e)
        {
            if (!((ComboBox)sender).IsLoaded) return;
            switch (cmbUseResetLowBatt.SelectedIndex)
            {
                case 0:
                    // Only F_SERVO, I_SERVO and IH_SERVO write here. Index 0 sets bit 1; for
                    // example, 0x0020 becomes 0x0022.
                    if ((nDrvFamily == (ushort)DRIVETYPE.F_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.I_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.IH_SERVO))
                    {
                        functionSwitchBits |= (ushort)(1 << 1);
                        msg.WriteSdoWord((UInt16)0x4015, (byte)0x00, functionSwitchBits);
                    }
                break;
                case 1:
                    if ((nDrvFamily == (ushort)DRIVETYPE.F_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.I_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.IH_SERVO))
                    {
                        // Index 1 clears bit 1 with mask 0xFFFD, leaving the other bits of the
                        // last-read word as they were.
                        functionSwitchBits &= (ushort)0xFFFD;
                        msg.WriteSdoWord((UInt16)0x4015, (byte)0x00, functionSwitchBits);
                    }
                break;
            }
            flag_Refresh = true;
        }
        /// <summary>
        /// The parameter shadows the field of the same name. Callers pass the freshly read word.
        /// </summary>
        private void Function_Switch_Bit(UInt16 functionSwitchBits)
        {
            if ((nDrvFamily == (ushort)DRIVETYPE.F_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.I_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.IH_SERVO))
            {
                // The mapping is inverted: bit 1 set selects index 0 and bit 1 clear selects index
                // 1. For example, 0x0022 gives Oper 1 and index 0.
                int Oper = (functionSwitchBits & 0x0002) >> 1;
                if (Oper == 1) cmbUseResetLowBatt.SelectedIndex = 0;
                else cmbUseResetLowBatt.SelectedIndex = 1;

                if (nDrvFamily != (ushort)DRIVETYPE.IH_SERVO)
                {
                    // Bit 5 becomes the index directly: 0x0022 & 0x0020 is 0x0020, shifted right 5
                    // gives index 1. IH_SERVO skips this step because its option comes from
                    // 0x4019.
                    cmbUseCurrOffset.SelectedIndex = ((functionSwitchBits & 0x0020) >> 5);
                }
            }
        }
        private void cmbUseCurrOffset_DropDownClosed(object sender, EventArgs e)
        {
            if (!((ComboBox)sender).IsLoaded) return;
            switch (cmbUseCurrOffset.SelectedIndex)
            {
                case 0:
                    // F_SERVO and I_SERVO keep this option as bit 5 of 0x4015. IH_SERVO and the
                    // TELLEDEX_EU and inverter families use object 0x4019 with a value of 0 or 1.
                    if ((nDrvFamily == (ushort)DRIVETYPE.F_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.I_SERVO))
                    {
                        // Mask 0xFFDF clears only bit 5; for example, 0x0022 becomes 0x0002.
                        functionSwitchBits &= 0xFFDF;
                        msg.WriteSdoWord((UInt16)0x4015, (byte)0x00, functionSwitchBits);
                    }
                    else if ((nDrvFamily == (ushort)DRIVETYPE.IH_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.TELLEDEX_EU) || 
                        (nDrvFamily == (ushort)DRIVETYPE.S_INVERTER) || (nDrvFamily == (ushort)DRIVETYPE.N_INVERTER))
                    {
                        // Families that use 0x4019 write a plain 0 or 1 there instead of changing
                        // bits.
                        msg.WriteSdoWord((UInt16)0x4019, (byte)0x00, 0);
                    }
                break;
                case 1:
                    if ((nDrvFamily == (ushort)DRIVETYPE.F_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.I_SERVO))
                    {
                        // Sets bit 5; for example, 0x0002 becomes 0x0022. The whole word goes back
                        // to 0x4015.
                        functionSwitchBits |= 0x0020;
                        msg.WriteSdoWord((UInt16)0x4015, (byte)0x00, functionSwitchBits);
                    }
                    else if ((nDrvFamily == (ushort)DRIVETYPE.IH_SERVO) || (nDrvFamily == (ushort)DRIVETYPE.TELLEDEX_EU) ||
                        (nDrvFamily == (ushort)DRIVETYPE.S_INVERTER) || (nDrvFamily == (ushort)DRIVETYPE.N_INVERTER))
                    {
                        msg.WriteSdoWord((UInt16)0x4019, (byte)0x00, 1);
                    }
                break;
            }
            // Set for every index, so the timer rereads the table even when no family branch wrote
            // anything.
            flag_Refresh = true;
        }
    }
}
