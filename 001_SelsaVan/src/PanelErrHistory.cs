/*
 * Shows a drive's alarm history as 16 rows for each of four axes, and sets up and views the
 * operation trace stored with each alarm. Online reads are SDO requests queued on msg. Replies
 * come back through AddtoQueue, which drains the receive queue into CheckFrameUsb, and that fills
 * the shared listAlarmHistory rows and the OnlineTraceData settings. As an alternative, a text
 * file holding the same records for four axes is parsed into listTraceData and copied into the
 * rows. Online_Read and Get_data_file decide whether the drive or the file supplies a selected
 * alarm's trace settings. SetPanel must run before EnterPanel or closing, because AlmTraceWnd
 * comes from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.IO;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Threading;



namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelErrHistory.xaml
    /// </summary>

 

    public partial class PanelErrHistory : Window, IPanel
    {
        /// <summary>
        /// These values match the literal command and argument (3 and 1) that btReset_Click passes
        /// to SendCmdDriveMov.
        /// </summary>
        enum CommandCodeAllarm : ushort
        {
            ALRM = 0x03,
        };

        enum CommandArgAllarm : ushort
        {
            RESET = 0x01
        };

        /// <summary>
        /// Chooses where LoadTraceData gets trace settings. CONFIG reads the current setup at
        /// 0x2704. LOAD asks the drive for the trace stored with one alarm and reads 0x2705. FlLE
        /// takes the settings from the parsed file in listTraceData.
        /// </summary>
        enum AlarmTraceData : ushort
        {
            CONFIG = 0,
            LOAD,
            FlLE,
        }


        /// <summary>
        /// Set by SetLanguageDictionary in the constructor and loaded by EnterPanel. It is static,
        /// so every instance shares it.
        /// </summary>
        public static string AlarmFileName;

        /// <summary>
        /// One polled object. Lenght is the byte size, and ReadParameters uses it to choose the
        /// read call (1, 2, 4 or 8 bytes).
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
        /// <summary>
        /// The constructor fills three 16-entry blocks with sub-indices 1..16. Entries 0..15 are
        /// 0x2702 words, 16..31 are 0x2703 dwords, and 32..47 are 0x2706 dwords. ReadParameters and
        /// CheckFrameUsb rely on this order to find the last object of a read.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[48];
       

        /// <summary>
        /// Online_Read is true when the rows came from the drive and false after a file load. It
        /// picks LOAD or FlLE on selection, and direct or axis-offset indexing when the trace is
        /// viewed.
        /// </summary>
        bool isActive, Online_Read;

        /// <summary>
        /// Owns the send and receive queues. The IPanel members DeQueueData, AddtoQueue,
        /// GetNumberSendFrame and ClearQueue only forward to it.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
                
     
        private List<FaultAlm> ListAlm = new List<FaultAlm>();
        /// <summary>
        /// Serves as a template for ResetHistoryData. Its Length of 16 also sets the row count per
        /// axis in every loop here.
        /// </summary>
        FaultAlm[] FaultAlarms = new FaultAlm[16];


        private String[] Alarms = new String[16];

        /// <summary>
        /// The alarm list that EnterPanel loads. dHistory_SelectedCellsChanged looks up names,
        /// causes and actions in it.
        /// </summary>
        XmlDocument doc = new XmlDocument();
        private string selAlmNo;
        private bool isKillingWindow = false;

        /// <summary>
        /// Family code from SetDriveFamily. Values of 3 and up poll all 48 objects. Families 12 to
        /// 19 enable the trace features, and 16 to 19 decode codes with SystemServo_Alarm_Info. It
        /// also picks the Devices/Device node in the alarm list.
        /// </summary>
        private ushort nDrvFamily = 0;
        
        /// <summary>
        /// Axis n's objects sit at index + n*0x800, and received indexes are masked with its
        /// complement. Example: on axis 1 the offset is 0x800, so a reply at 0x2F02 masks back to
        /// 0x2702.
        /// </summary>
        private ushort IdxOffset = 0;
        /// <summary>
        /// The selected axis (0..3). It picks the row set shown in the grid and the block of file
        /// records starting at axis*16.
        /// </summary>
        private ushort TraceDataAxis = 0;

        /// <summary>
        /// The trace chart window, taken from slot 0 in SetPanel. It supplies the sampling cycle,
        /// channel lists and object database, and it displays the selected trace.
        /// </summary>
        private PanelTraceSciChart AlmTraceWnd;
        bool Flag_Read = false;
        public TraceData traceData;

        private double alTrace_spanTime = 0;
        IPanel[] pPanel = new IPanel[42];

        double cursorAlarmPostion;
        /// <summary>
        /// Holds the last trace word reinterpreted as a float. It is only set for words 24..1023,
        /// just before they are stored into a channel.
        /// </summary>
        float Conv_float_data; 

        /// <summary>
        /// File records in line order, 16 per axis, so axis a, row r is record a*16+r. It is
        /// cleared at the start of each parse.
        /// </summary>
        public List<TraceData> listTraceData = new List<TraceData>();
        private AlarmTrace alarmTrace = new AlarmTrace();
        /// <summary>
        /// One row set per axis, created in the constructor. The grid binds to the set at
        /// TraceDataAxis.
        /// </summary>
        List<ViewAlarmHistory> listAlarmHistory = new List<ViewAlarmHistory>();

        /// <summary>
        /// While true, CheckFrameUsb accepts history replies. The read and reset buttons set it. It
        /// is cleared when the reply for the last polled object arrives.
        /// </summary>
        bool flag_readHistory = false;
        /// <summary>
        /// True only after every line of a file parsed. SetDriveAxis then refills the new axis's
        /// rows from the file.
        /// </summary>
        private bool Get_data_file;



        public PanelErrHistory()
        {
            int i = 0;
          
            InitializeComponent();
            this.SetLanguageDictionary();
            this.Closing+=new System.ComponentModel.CancelEventHandler(Window_Closing);
            

            // The four row sets must exist before ResetHistoryData and RefreshHistory index them
            // by axis.
            for (i=0; i < 4; i++)
            {
                listAlarmHistory.Add(new ViewAlarmHistory());
            }

            // Runs 16 times and fills one entry in each block per pass. For i = 0 that gives
            // entries 0, 16 and 32: 0x2702:1 (2 bytes), 0x2703:1 (4 bytes) and 0x2706:1 (4 bytes).
            for(i=0; i< FaultAlarms.Length; i++)
            {
                vectData[i].Index = 0x2702;
                vectData[i].SubIdx = (byte)(i + 1);
                vectData[i].Lenght = 2;

                vectData[16 + i].Index = 0x2703;
                vectData[16 + i].SubIdx = (byte)(i + 1);
                vectData[16 + i].Lenght = 4;

                vectData[32 + i].Index = 0x2706;
                vectData[32 + i].SubIdx = (byte)(i + 1);
                vectData[32 + i].Lenght = 4;
            }
            ResetHistoryData();

            txtSetPositionTrigger1.SetRangeWord(0, 0, 0, 100);

            // TraceDataAxis is still 0 here, so the grid starts on axis 0's rows.
            RefreshHistory();
        }

        /// <summary>
        /// Builds 16 blank rows for each of the four axes through AddAlarmHistory. The Message is a
        /// run of spaces, and the row highlight is WhiteSmoke. FaultAlarms is rebuilt on every axis
        /// pass, so the last pass's objects remain in it.
        /// </summary>
        private void ResetHistoryData()
        {
            for(int n = 0; n < 4; n++)
            {
                for (int i = 0; i < FaultAlarms.Length; i++)
                {
                    FaultAlarms[i] = new FaultAlm();

                    FaultAlarms[i].Num = Convert.ToString(i + 1);
                    FaultAlarms[i].Message = "                                                    ";
                    // Only the first and last rows get a label; rows 2 to 15 keep a null Comment.
                    if (i == 0)
                        FaultAlarms[i].Comment = "Newest alarm";
                    else if (i == FaultAlarms.Length - 1)
                        FaultAlarms[i].Comment = "Oldest alarm";

                    FaultAlarms[i].Occurence_Time = "";
                    FaultAlarms[i].Time = "";
                    listAlarmHistory[n].AddAlarmHistory(false, FaultAlarms[i].Num, FaultAlarms[i].Message, FaultAlarms[i].Occurence_Time, FaultAlarms[i].Time, FaultAlarms[i].Comment, Brushes.WhiteSmoke);
                }
            }
        }              

        /// <summary>
        /// Hiding and cancelling the close keeps the window object for reuse. Only after
        /// SetKillWindow(true) does the close go ahead. The chart's configuration is read before
        /// the panel goes inactive.
        /// </summary>
        void Window_Closing(object sender, CancelEventArgs e)
        {
            AlmTraceWnd.ReadSciConfig();
            ExitPanel();
            this.Hide();
            if (!isKillingWindow) e.Cancel = true;
            else e.Cancel = false;
        }

        
        public FRAMEUSB DeQueueData()
        {
           return  msg.DeQueueData();
        }
        /// <summary>
        /// Every reply that is pushed here is handled at once, because UpdateChartData drains the
        /// whole receive queue through CheckFrameUsb.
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
        public void ClearQueue() { msg.ClearAllQueue(); }
        
        /// <summary>
        /// Blanks the rows of all four axes: message empty, both times "-", unchecked. It also
        /// resets the trace setup controls to their first items and trigger 0, and disables trace
        /// viewing. ObjList must hold at least 16 rows per axis.
        /// </summary>
        private void ClearParameters()
        {
            for (int n = 0; n < 4; n++)
            {
                for (int i = 0; i < FaultAlarms.Length; i++)
                {
                    listAlarmHistory[n].ObjList[i].CheckItem = false;
                    listAlarmHistory[n].ObjList[i].Message = "";
                    listAlarmHistory[n].ObjList[i].OccurTime = "-";
                    listAlarmHistory[n].ObjList[i].Time = "-";
                }
            }
            txtAlaemCode.Text = txtAlaemName.Text = txtAlmAction.Text = "";
            cbxAlmCh1.SelectedIndex = cbxAlmCh2.SelectedIndex = cbxAlmCh3.SelectedIndex = cbxAlmCh4.SelectedIndex = 0;
            cbxSamplingTime1.SelectedIndex = 0;
            txtSetPositionTrigger1.tb.Text = "0";
            btnAlmTraceView.IsEnabled = false;
        }


        /// <summary>
        /// Resets the shared trace settings, so a newly selected alarm never shows the previous
        /// alarm's channels or sampling time.
        /// </summary>
        private void ClearTraceData()
        {
            OnlineTraceData.SamplingTime = "";
            OnlineTraceData.Position = 0;
            OnlineTraceData.Sel_CH1 = OnlineTraceData.Sel_CH2 = OnlineTraceData.Sel_CH3 = OnlineTraceData.Sel_CH4 = 0;
            OnlineTraceData.Sel_Object_CH1 = OnlineTraceData.Sel_Object_CH2 = OnlineTraceData.Sel_Object_CH3 = OnlineTraceData.Sel_Object_CH4 = 0;
            btnAlmTraceView.IsEnabled = false;
        }

        /// <summary>
        /// Queues one SDO read per vectData entry, with the call chosen by Lenght. Every entry here
        /// is 2 or 4 bytes.
        /// </summary>
        private void ReadParameters()
        {
            // Families 3 and up read all 48 entries: codes, operating times and dates. Lower
            // families read 24: all 16 codes plus operating times 1..8, ending at 0x2703:8.
            // CheckFrameUsb computes the same count to detect the end of a read.
            int nCount = nDrvFamily >= 3 ? vectData.Length : (vectData.Length >> 1);
            for (int i = 0; i < nCount; i++)
            {
                if (vectData[i].Lenght == 1)
                {
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                }
                else if (vectData[i].Lenght == 2)
                {
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                }
                else if (vectData[i].Lenght == 4)
                {
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
                else if (vectData[i].Lenght == 8)
                {
                    msg.ReadSdoWordLen(vectData[i].Index, vectData[i].SubIdx, 8);
                }
            }
        }

        public void StopCommandAndHidePanel()
        {

        }
        /// <summary>
        /// Only queues the reads. CheckFrameUsb stores the replies in rows only while
        /// flag_readHistory is set.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {

            // Received frames are drained under the protocol lock, so the receive queue is not
            // changed while it is being emptied. nCount() is re-read on every pass, so the loop
            // runs until the queue is empty.
            lock (msg.lockObj)
            {
                // Frames that arrive later are handled on the next AddtoQueue call.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        /// <summary>
        /// Sub-index n of the history objects is row n of the selected axis: 0x2702 the alarm code,
        /// named as a loaded file names it; 0x2703 the operating time at the alarm in seconds;
        /// 0x2706 its date as hex digits 00YYMMDD, the file's date form. Rows are taken only while a
        /// read asked for them, and ReadParameters' last entry gives the buttons back. 0x2704 (set)
        /// and 0x2705 (stored with the selected alarm) carry the trace settings in btApply_Click's
        /// order: sampling in 0.125 ms units, trigger position, CH1-CH4.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and values arrive byte-swapped and go through SWAP16/SWAP32. Value is the full
            // 32-bit data used for times, dates and trace settings. The alarm code is taken from
            // DataWord instead.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            byte SubIdx = frame.sd.SubIndex;
            uint Value = msg.SWAP32(frame.sd.DataDWord);

            // Removing the axis offset lets one set of index checks serve every axis.
            Index &= (ushort)~IdxOffset;
            // Only frames whose ProtocolCtrl is zero are processed; any other value is dropped
            // without effect.
            if (frame.sd.ProtocolCtrl != 0)
                return;

            if (flag_readHistory && (Index == 0x2702 || Index == 0x2703 || Index == 0x2706))
            {
                // Sub-indices 1..16 map to rows 0..15 of the currently selected axis. If the axis
                // changes during a read, the remaining replies land in the new axis's rows.
                AlarmHistory row = listAlarmHistory[TraceDataAxis].ObjList[SubIdx - 1];
                if (Index == 0x2702)
                {
                    uint code = msg.SWAP16(frame.sd.DataWord);
                    // Families 16 to 19 decode the code with SystemServo_Alarm_Info and all others
                    // with Alarm_Info, the same split Refresh_Trace_FileData uses.
                    if (nDrvFamily == 19 || nDrvFamily == 16 || nDrvFamily == 17 || nDrvFamily == 18)
                        row.Message = alarmTrace.SystemServo_Alarm_Info(code);
                    else
                        row.Message = alarmTrace.Alarm_Info(code);
                }
                else if (Index == 0x2703)
                {
                    // Operating seconds become "Ndays HHh:MMm:SSs" through SecToTime.
                    row.OccurTime = SecToTime(Value);
                }
                else
                {
                    // Padding to 8 restores leading zeros that the X format drops, so the fixed
                    // positions hold. Hex digits 00AABBCC become "BB/CC/20AA".
                    string date = string.Format("{0:X}", Value).PadLeft(8, '0');
                    row.Time = date.Substring(4, 2) + "/" + date.Substring(6, 2) + "/20" + date.Substring(2, 2);
                }

                // The end check must use the same count as ReadParameters. For family 3 and up the
                // last object is 0x2706:16; below that it is 0x2703:8.
                int nCount = nDrvFamily >= 3 ? vectData.Length : (vectData.Length >> 1);
                if (Index == vectData[nCount - 1].Index && SubIdx == vectData[nCount - 1].SubIdx)
                {
                    flag_readHistory = false;
                    // Gives back the buttons that btReadAll_Click and btReset_Click disabled.
                    stpGroupButton.IsEnabled = true;
                }
            }
            else if (Index == 0x2704 || Index == 0x2705)
            {
                // Trace settings from 0x2704 or 0x2705. They are accepted whether or not a history
                // read is running.
                switch (SubIdx)
                {
                    case 1:
                        // Sampling comes in 0.125 ms ticks, so a value of 8 gives "1.000 ms". This
                        // matches the text of the sampling items built in InitControl.
                        OnlineTraceData.SamplingTime = string.Format("{0:0.000} ms", Value * 0.125);
                        break;
                    case 2:
                        OnlineTraceData.Position = Value;
                        break;
                    default:
                        // CH1-CH4; the last one completes the set.
                        UpdateTraceChannel(SubIdx - 2, Value);
                        // Sub-indices 3..6 are channels 1..4. The settings are applied to the
                        // controls only when sub-index 6 arrives, which relies on the six reads
                        // being answered in the order queued.
                        if (SubIdx == 6)
                            LoadOnlineTraceConfig();
                        break;
                }
            }
        }

        /// <summary>
        /// Order matters. The alarm list is loaded first. InitControl needs AlmTraceWnd from
        /// SetPanel. ClearParameters then blanks every row, so history is not read automatically.
        /// flag_readHistory is cleared so late replies are ignored.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            // With no resolver, the load does not fetch external resources such as DTDs named in
            // the file.
            doc.XmlResolver = null;
            // AlarmFileName is relative, so it resolves against the process's current directory.
            // XmlDocument.Load throws if the file is missing or malformed.
            doc.Load(AlarmFileName);

            InitControl();
            
            ClearParameters();

            Online_Read = true;
            flag_readHistory = false;
            // Clearing the selection makes dHistory_SelectedCellsChanged return early rather than
            // act on a stale row.
            dHistory.SelectedIndex = -1;

            SetVisiableForDrive();

            this.SizeToContent = System.Windows.SizeToContent.Width;
            
        }

        public void ExitPanel() { isActive = false; }

        /// <summary>
        /// Tells the caller whether a reply index belongs to this panel once the axis offset is
        /// removed. 0x2704 and 0x2705 are always accepted, as is any index present in vectData.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {

            index &= (ushort)~IdxOffset;

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index || index == 0x2704 || index == 0x2705)
                {
                    return true;
                }
            }
            return false;
        }
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
        /// <summary>
        /// The offset is numAxis*0x800; axis 2 gives 0x1000. ClearParameters blanks the rows of all
        /// four axes, so history read online for another axis is lost on a switch. If a file is
        /// loaded, the new axis's rows are refilled from it.
        /// </summary>
        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            IdxOffset = (UInt16)(numAxis * 0x800);
            TraceDataAxis = numAxis;
            ClearParameters();
            
            if (Get_data_file)
            {
                Refresh_Trace_FileData(TraceDataAxis);
            }
            // Rebinds the grid to the new axis's rows. RefreshHistory only does this while the
            // grid has no DataContext.
            RefreshHistory();
        }
        /// <summary>
        /// Families 12 to 19 show the trace tab, the trace group, the file button and grid columns
        /// 3 and 4; all others hide them. It also re-enables the button group and returns to the
        /// first tab.
        /// </summary>
        public void SetVisiableForDrive()
        {
            stpGroupButton.IsEnabled = true;
            tabHistory.SelectedIndex = 0;
            
            switch (nDrvFamily)
            {
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                    tabTrace.Visibility = Visibility.Visible;
                    stpTraceData.Visibility = System.Windows.Visibility.Visible;
                    btnLoadFile.Visibility = System.Windows.Visibility.Visible;
                    
                    dHistory.Columns[3].Visibility = Visibility.Visible;
                    dHistory.Columns[4].Visibility = Visibility.Visible;
                    break;

                default:
                    tabTrace.Visibility = System.Windows.Visibility.Collapsed;
                    stpTraceData.Visibility = System.Windows.Visibility.Collapsed;
                    btnLoadFile.Visibility = System.Windows.Visibility.Collapsed;
                    

                    dHistory.Columns[3].Visibility = Visibility.Collapsed;
                    dHistory.Columns[4].Visibility = Visibility.Collapsed;
                    break;
            }
        }        

        public bool isPanelActive() { return isActive; }

        public void SetKillWindow(bool value) { isKillingWindow = value; }

        /// <summary>
        /// Starts an online read. It forgets any file data, opens the window in which CheckFrameUsb
        /// accepts rows, and disables the buttons until the last reply arrives.
        /// </summary>
        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ClearParameters();
            Online_Read = true;
            Get_data_file = false;

            flag_readHistory = true;
            stpGroupButton.IsEnabled = false;

            // Delay keeps pumping window events for one second before the reads are queued.
            Delay(1000);
            
            ReadParameters();


        }

        /// <summary>
        /// The panel is marked as file-based before the dialog opens, even if the dialog is then
        /// cancelled.
        /// </summary>
        private void btnLoadFile_Click(object sender, RoutedEventArgs e)
        {
            Online_Read = false;
            GetFileAlarmData();
        }

        /// <summary>
        /// Copies file records axis*16+i into that axis's rows; axis 2, row 5 reads record 37. The
        /// loop stops early when the file had fewer lines. An AlarmCode of 0xFFFFFFFF leaves the
        /// message as it was.
        /// </summary>
        private void Refresh_Trace_FileData(ushort selectedAxis)
        {
            int index = 0;
            string datetime;
            for(int i=0; i<FaultAlarms.Length; i++)
            {
                index = selectedAxis * 16+i;
                if (index >= listTraceData.Count)
                    break;
                
                if (listTraceData[index].AlarmCode != 0xFFFFFFFF)
                {
                    string alarm = "";
                    if (nDrvFamily == 19 || nDrvFamily == 16 || nDrvFamily == 17 || nDrvFamily == 18)
                    {
                        alarm = alarmTrace.SystemServo_Alarm_Info(listTraceData[index].AlarmCode);
                    }
                    else
                    {
                        alarm = alarmTrace.Alarm_Info(listTraceData[index].AlarmCode);
                    }
                    listAlarmHistory[selectedAxis].ObjList[i].Message = alarm;
                }
                

                // setDate holds hex digits 00YYMMDD and setTime holds 00HHMMSS, giving "MM/DD/20YY
                // HH:MM:SS".
                datetime = listTraceData[index].setDate.Substring(4, 2) + "/" + listTraceData[index].setDate.Substring(6, 2) + "/20" + listTraceData[index].setDate.Substring(2, 2) + " " +
                    listTraceData[index].setTime.Substring(2, 2) + ":" + listTraceData[index].setTime.Substring(4, 2) + ":" + listTraceData[index].setTime.Substring(6, 2);

                try
                {
                    DateTime now;
                    now = new DateTime();

                    // Convert.ToDateTime parses with the current culture. Any failure shows "-"
                    // instead of a time.
                    now = Convert.ToDateTime(datetime);
                    listAlarmHistory[selectedAxis].ObjList[i].Time = now.ToString();
                }
                catch (Exception)
                {

                    listAlarmHistory[selectedAxis].ObjList[i].Time = "-";
                }
                try
                {
                    listAlarmHistory[selectedAxis].ObjList[i].OccurTime = listTraceData[index].dureTime;
                }
                catch(FormatException)
                {
                    listAlarmHistory[selectedAxis].ObjList[i].OccurTime = "-";
                }
            }
            

        }


        /// <summary>
        /// Sends the alarm reset command (3, 1), then re-reads the history. The 4 s and 1.5 s
        /// pauses are pumped by Delay, so the window keeps handling events while it waits. The
        /// buttons come back only when the last history reply arrives.
        /// </summary>
        private void btReset_Click(object sender, RoutedEventArgs e)
        {
            stpGroupButton.IsEnabled = false;
            // Alarm Reset
            msg.SendCmdDriveMov(3, 1);

            Delay(4000);

            ClearParameters();

            flag_readHistory = true;

            Delay(1500);

            ReadParameters();
        }


        /// <summary>
        /// Handler for a grid of FaultAlm items. It lists numbered Action texts from Alarm/Code
        /// nodes keyed by a CodeID attribute. That is a different XML layout from the one
        /// dHistory_SelectedCellsChanged reads.
        /// </summary>
        private void dataGrid1_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            int index = 0;
            txtAlmAction.Text = "";
            string dataHex = ((sender as DataGrid).SelectedItem as FaultAlm).Message.Substring(1, 2);
            dataHex = "31";
            string Tmp = "0x" + dataHex;
            
            if (dataHex == "00")
            {
                MessageBox.Show("There is no alarm data.");
                btnAlmTraceView.IsEnabled = false;
            }
            else
            {
                btnAlmTraceView.IsEnabled = true;
                txtAlaemCode.Text = "0x" + dataHex;
                XmlNodeList pnodeLst = doc.SelectNodes("Alarm/Code");
                
                foreach (XmlNode node in pnodeLst)
                {
                    string value = node.Attributes.GetNamedItem("CodeID").Value;

                    if (dataHex == value)
                    {
                        XmlNodeList cnodeLst = node.SelectNodes("Description");
                        DescriptionAlarm[] description = new DescriptionAlarm[cnodeLst.Count];

                        foreach (XmlNode xmlDes in cnodeLst)
                        {
                            txtAlmAction.AppendText((index + 1).ToString() + ") " + xmlDes.SelectSingleNode("Action").InnerText + "\n");
                            index++;
                        }
                    }
                }
               
                progressBar2.Value = 0;
            }
        }

        /// <summary>
        /// Fills the sampling list. The first three entries depend on the chart's cycle count; the
        /// rest are whole milliseconds 1..32. With nCycle 8 the list starts 0.125, 0.250, 0.500 ms
        /// and then 1.000 to 32.000 ms. The "0.000 ms" form must match what CheckFrameUsb and
        /// LoadTraceData produce for LoadOnlineTraceConfig's text match.
        /// </summary>
        private void InitControl()
        {
            string strItem = "";
            cbxSamplingTime1.Items.Clear();

            strItem = string.Format("{0:0.000} ms", 1.0 / (double)AlmTraceWnd.nCycle);

            cbxSamplingTime1.Items.Add(strItem);

            strItem = string.Format("{0:0.000} ms", 2.0 / (double)AlmTraceWnd.nCycle);

            cbxSamplingTime1.Items.Add(strItem);

            // The third entry is 4/nCycle when nCycle is 8 and 3/nCycle otherwise.
            strItem = (AlmTraceWnd.nCycle == 8) ? string.Format("{0:0.000} ms", 4.0 / (double)AlmTraceWnd.nCycle) :
            string.Format("{0:0.000} ms", 3.0 / (double)AlmTraceWnd.nCycle);

            cbxSamplingTime1.Items.Add(strItem);


            for (int i = 1; i < 33; i++)
            {
                strItem = string.Format("{0:0.000} ms", (double)i);

                cbxSamplingTime1.Items.Add(strItem);
            }

            cbxSamplingTime1.SelectedIndex = 0;
            txtSetPositionTrigger1.tb.Text = "50";
            // The channel lists come from the chart window. The last item of each is the
            // object-select entry, which UpdateTraceChannel and the cbxAlmCh handlers treat
            // specially.
            cbxAlmCh1.ItemsSource = AlmTraceWnd.l2;
            cbxAlmCh2.ItemsSource = AlmTraceWnd.l3;
            cbxAlmCh3.ItemsSource = AlmTraceWnd.l4;
            cbxAlmCh4.ItemsSource = AlmTraceWnd.l5;

            RefreshDbase(AlmTraceWnd.xmlParser.GetObjectList(nDrvFamily));
         
            // Object pickers stay hidden until a channel's last item is selected.
            cbxCiA402Mon1.Visibility = System.Windows.Visibility.Collapsed;
            cbxCiA402Mon2.Visibility = System.Windows.Visibility.Collapsed;
            cbxCiA402Mon3.Visibility = System.Windows.Visibility.Collapsed;
            cbxCiA402Mon4.Visibility = System.Windows.Visibility.Collapsed;


            cbxAlmCh1.SelectedIndex = cbxAlmCh2.SelectedIndex = cbxAlmCh3.SelectedIndex = cbxAlmCh4.SelectedIndex = 0;
            cbxSetConfig.IsChecked = false;
            stpSetConfig.IsEnabled = false;
            btnAlmTraceView.IsEnabled = false;


            // The checkbox was just cleared, so this collapses the config panel.
            changeVisibleConfig();
        }

        /// <summary>
        /// Fills all four object pickers with identical entries built from the family's object
        /// list. The entries' text layout is what the cbxCiA402Mon handlers and UpdateTraceChannel
        /// later read back.
        /// </summary>
        public void RefreshDbase(ObjectIndx[] objList)
        {
            cbxCiA402Mon1.Items.Clear();
            cbxCiA402Mon2.Items.Clear();
            cbxCiA402Mon3.Items.Clear();
            cbxCiA402Mon4.Items.Clear();

            for (int i = 0; i < objList.Length; i++)
            {
                // Replaces the first character of the caller's Index strings with '0'. A string
                // that already starts with "0x" is unchanged.
                objList[i].Index = "0" + objList[i].Index.Substring(1);
                // Only indexes starting with 0x6 or 0x26 are listed, plus 0x2E for family 4.
                if (objList[i].Index.StartsWith("0x6") || objList[i].Index.StartsWith("0x26") ||
                    ( nDrvFamily == 4 && objList[i].Index.StartsWith("0x2E")))
                {
                    // Sub-objects are listed from sub-index 1, as "0xIIII:SS (name)subname". An
                    // object without sub-items gets a single ":00" entry, so the first nine
                    // characters are always "0xIIII:SS".
                    if (objList[i].nSubItems > 0)
                    {
                        for (int j = 1; j < objList[i].nSubItems; j++)
                        {
                            cbxCiA402Mon1.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                            cbxCiA402Mon2.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                            cbxCiA402Mon3.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                            cbxCiA402Mon4.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                        }
                    }
                    else
                    {
                        cbxCiA402Mon1.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                        cbxCiA402Mon2.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                        cbxCiA402Mon3.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                        cbxCiA402Mon4.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                    }
                }
            }
        }

        /// <summary>
        /// Copies up to 42 panels, so a longer array would overrun pPanel. Slot 0 must be a
        /// PanelTraceSciChart or the cast throws. This must run before EnterPanel, InitControl or
        /// closing.
        /// </summary>
        internal void SetPanel(IPanel[] PanelAutomation)
        {
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
            }
            AlmTraceWnd = (PanelTraceSciChart)pPanel[0];
        }
        /// <summary>
        /// Parses a saved alarm file. Each line is one record of space-separated hex bytes, and
        /// every four bytes make one 32-bit word. Words 0..9 are sampling, trigger position,
        /// CH1-CH4 selects, alarm code, time, date and operating seconds. Words 24..1023 are four
        /// channels of 250 float samples. Rows of every axis are written directly while parsing.
        /// </summary>
        private void GetFileAlarmData()
        {
            
            System.Windows.Forms.OpenFileDialog openFileDialog;
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Txt|*.txt";
            openFileDialog.Title = "Open saved Alarm data";
           
            string Dtime;
            int n = 0;
            string str = " ";
            
           
            ushort CMDType = 0, Target = 0;

            int[] result = new int[1024];
            uint[] alarm = new uint[64];
            Get_data_file = false;

            try
            {
                openFileDialog.ShowDialog();

                // A cancelled dialog leaves FileName empty, so nothing is parsed and Get_data_file
                // stays false.
                if (openFileDialog.FileName != "")
                {
                    int h;
                    TextReader tr;

                    tr = new StreamReader(openFileDialog.FileName);

                    // Only an exact ".txt" extension is parsed; the comparison is case-sensitive.
                    // Otherwise the rows are refreshed from whatever listTraceData already holds.
                    if (System.IO.Path.GetExtension(openFileDialog.FileName) == ".txt")
                    {
                        string text = File.ReadAllText(openFileDialog.FileName);

                        if (text.Length > 0)
                        {
                            // listTraceData contains datalog from 4 axes

                            listTraceData.Clear();
                            // Blank lines are removed before counting, so they do not shift record
                            // numbering.
                            string[] sbuffer = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                            for (ushort j = 0; j < sbuffer.Length; j++)
                            {
                                string[] temp = sbuffer[j].Split(' ');
                                ushort axis = Convert.ToUInt16(j >> 4); // 0~3
                                ushort index = Convert.ToUInt16(j % 16); // 0~15


                                traceData = new TraceData();
                                // Only whole groups of four tokens count, so a trailing partial
                                // group is ignored.
                                for (int i = 0; i < temp.Length / 4; i++)
                                {
                                    try
                                    {
                                        // The first token of a group becomes the top byte. The
                                        // result then goes through SWAPI32, as received frame
                                        // values go through SWAP16/SWAP32.
                                        h = (Convert.ToInt32(Convert.ToByte(temp[i * 4], 16) << 24 | Convert.ToByte(temp[i * 4 + 1], 16) << 16 | Convert.ToByte(temp[i * 4 + 2], 16) << 8 | Convert.ToByte(temp[i * 4 + 3], 16)));
                                        result[i] = msg.SWAPI32(h);
                                        // For trace words the raw bits are reinterpreted as an
                                        // IEEE float before the channel assignment below stores
                                        // them.
                                        if (i >= 24 && i < 24 + 1000)
                                        {
                                            byte[] bytes = BitConverter.GetBytes(result[i]);
                                            Conv_float_data = BitConverter.ToSingle(bytes, 0);
                                        }
                                        if (i == 0)
                                        {
                                            
                                            traceData.SamplingTime = (uint)result[i];
                                            // alTrace_spanTime is derived from the sampling word
                                            // by alarmTrace.SamplingTime.
                                            alTrace_spanTime = alarmTrace.SamplingTime(traceData.SamplingTime);
                                        }
                                        else if (i == 1)
                                            traceData.Position = (uint)result[i];
                                        else if (i == 2)
                                            traceData.Sel_CH1 = (uint)result[i];
                                        else if (i == 3)
                                            traceData.Sel_CH2 = (uint)result[i];
                                        else if (i == 4)
                                            traceData.Sel_CH3 = (uint)result[i];
                                        else if (i == 5)
                                            traceData.Sel_CH4 = (uint)result[i];
                                        else if (i == 6)
                                        {
                                            traceData.AlarmCode = (uint)result[i];
                                            // 0xFFFFFFFF marks an empty slot, and that row's
                                            // message is left unchanged.
                                            if (traceData.AlarmCode != 0xFFFFFFFF)
                                            {
                                                string alarmInfo = alarmTrace.Alarm_Info(traceData.AlarmCode);

                                                listAlarmHistory[axis].ObjList[index].Message = alarmInfo;


                                            }
                                        }
                                        else if (i == 8)
                                        {
                                            // Both words are formatted when word 8 is reached,
                                            // since word 7 is already stored in result. Padding
                                            // keeps the fixed substring positions valid.
                                            traceData.setDate = string.Format("{0:X}", (int)result[8]).PadLeft(8, '0');
                                            traceData.setTime = string.Format("{0:X}", (int)result[7]).PadLeft(8, '0');

                                            Dtime = traceData.setDate.Substring(4, 2) + "/" + traceData.setDate.Substring(6, 2) + "/20" + traceData.setDate.Substring(2, 2) + " " +
                                          traceData.setTime.Substring(2, 2) + ":" + traceData.setTime.Substring(4, 2) + ":" + traceData.setTime.Substring(6, 2);
                                            // If the built text does not parse, the row's time is
                                            // left as it was.
                                            try
                                            {
                                                DateTime now;
                                                now = new DateTime();

                                                now = Convert.ToDateTime(Dtime);

                                                listAlarmHistory[axis].ObjList[index].Time = now.ToString();
                                            }
                                            catch (FormatException)
                                            {

                                            }
                                        }
                                        else if (i == 9)
                                        {

                                            try
                                            {
                                                listAlarmHistory[axis].ObjList[index].OccurTime = traceData.dureTime = SecToTime((uint)result[i]);
                                            }
                                            catch (FormatException)
                                            {
                                                listAlarmHistory[axis].ObjList[index].OccurTime = traceData.dureTime = "-";
                                            }
                                        }
                                        else if (i >= 24 && i < 24 + 250)
                                        {
                                            traceData.Channel_1[i - 24] = Conv_float_data;
                                        }
                                        else if (i >= 24 + 250 && i < 24 + 500)
                                        {
                                            traceData.Channel_2[i - (24 + 250)] = Conv_float_data;
                                        }
                                        else if (i >= 24 + 500 && i < 24 + 750)
                                        {
                                            traceData.Channel_3[i - (24 + 500)] = Conv_float_data;
                                        }
                                        else if (i >= 24 + 750 && i < 24 + 1000)
                                        {
                                            traceData.Channel_4[i - (24 + 750)] = Conv_float_data;
                                        }

                                    }
                                    catch (Exception)
                                    {
                                        string temp_msg = "";
                                        switch (ParserFile.Culture)
                                        {
                                            case "ko-KR": temp_msg = "올바르지 않은 파일 형식입니다."; break;
                                            case "zh-CN": temp_msg = "文件格式無效."; break;
                                            default: temp_msg = "Invalid file format."; break;
                                        };
                                        System.Windows.MessageBox.Show(temp_msg, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                        return;
                                    }
                                }

                                // A record is added even when its line had fewer than 10 words;
                                // its unset fields keep their defaults.
                                listTraceData.Add(traceData);

                                alarm[j] = traceData.AlarmCode;
                            }

                            // Set only after every line parsed, so SetDriveAxis refreshes from the
                            // file only after a complete load.
                            Get_data_file = true;

                        }
                        
                    }
                    // Refreshes the selected axis's rows again with the family-specific alarm
                    // decoding.
                    Refresh_Trace_FileData(TraceDataAxis);
                }

            }
            catch (IOException e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Writes the trace setup to 0x2704:1..6 and then stores the parameters. It returns early
        /// without writing anything when no sampling item is chosen or the trigger box is empty.
        /// </summary>
        private void btApply_Click(object sender, RoutedEventArgs e)
        {


            UInt16 vlaueH;
            Byte valueU;
            UInt32 vlaueL;

            if(cbxSamplingTime1.SelectedItem == null || txtSetPositionTrigger1.tb.Text == "")
                return;

            string strTemp = cbxSamplingTime1.SelectedItem.ToString().Substring(0, 5);
            // The first five characters of the item are divided by 0.125 ms to get ticks. "0.125
            // ms" gives 1, and "10.000 ms" reads as "10.00" and gives 80.
            uint d_param1 = (uint)(float.Parse(strTemp) / 0.125);
            msg.WriteSdoDWord(0x2704, 1, d_param1);
            msg.WriteSdoDWord(0x2704, 2, uint.Parse(txtSetPositionTrigger1.tb.Text));
            // An item Value of 250 (251 to 253 for CH2 to CH4) selects an object channel. The
            // dword becomes index<<16 | sub<<8 | value. For text ending in "[0x6041:00]",
            // characters 19..22 are "6041" and 24..25 are "00", giving 0x604100FA.
            if (((ComboboxItem)cbxAlmCh1.Items[cbxAlmCh1.SelectedIndex]).Value == 250)
            {
                // Nothing is written for this sub-index unless the object item is among the last
                // four and its text has been extended past 16 characters by
                // cbxCiA402Mon1_SelectionChanged.
                if (cbxAlmCh1.SelectedIndex >= cbxAlmCh1.Items.Count - 4)
                {
                    if (cbxAlmCh1.SelectedItem.ToString().Length > 16)
                    {
                        string temp = cbxAlmCh1.SelectedItem.ToString().Substring(19, 4);
                        vlaueH = UInt16.Parse(temp, System.Globalization.NumberStyles.HexNumber);
                        temp = cbxAlmCh1.SelectedItem.ToString().Substring(24, 2);
                        valueU = byte.Parse(temp);
                        vlaueL = (UInt32)vlaueH << 16 | (UInt32)valueU << 8 | 250;
                        msg.WriteSdoDWord(0x2704, 3, vlaueL);
                    }
                }
            }
            else
                msg.WriteSdoDWord(0x2704, 3, (uint)((ComboboxItem)cbxAlmCh1.Items[cbxAlmCh1.SelectedIndex]).Value);

            if (((ComboboxItem)cbxAlmCh2.Items[cbxAlmCh2.SelectedIndex]).Value == 251)
            {
                if (cbxAlmCh2.SelectedIndex >= cbxAlmCh2.Items.Count - 4)
                {
                    if (cbxAlmCh2.SelectedItem.ToString().Length > 16)
                    {
                        string temp = cbxAlmCh2.SelectedItem.ToString().Substring(19, 4);
                        vlaueH = UInt16.Parse(temp, System.Globalization.NumberStyles.HexNumber);
                        temp = cbxAlmCh2.SelectedItem.ToString().Substring(24, 2);
                        valueU = byte.Parse(temp);
                        vlaueL = (UInt32)vlaueH << 16 | (UInt32)valueU << 8 | 251;
                        msg.WriteSdoDWord(0x2704, 4, vlaueL);
                    }
                }
            }
            else
                msg.WriteSdoDWord(0x2704, 4, (uint)((ComboboxItem)cbxAlmCh2.Items[cbxAlmCh2.SelectedIndex]).Value);

            if (((ComboboxItem)cbxAlmCh3.Items[cbxAlmCh3.SelectedIndex]).Value == 252)
            {
                if (cbxAlmCh3.SelectedIndex >= cbxAlmCh3.Items.Count - 4)
                {
                    if (cbxAlmCh3.SelectedItem.ToString().Length > 16)
                    {
                        string temp = cbxAlmCh3.SelectedItem.ToString().Substring(19, 4);
                        vlaueH = UInt16.Parse(temp, System.Globalization.NumberStyles.HexNumber);
                        temp = cbxAlmCh3.SelectedItem.ToString().Substring(24, 2);
                        valueU = byte.Parse(temp);
                        vlaueL = (UInt32)vlaueH << 16 | (UInt32)valueU << 8 | 252;
                        msg.WriteSdoDWord(0x2704, 5, vlaueL);
                    }
                }
            }
            else
                msg.WriteSdoDWord(0x2704, 5, (uint)((ComboboxItem)cbxAlmCh3.Items[cbxAlmCh3.SelectedIndex]).Value);


            if (((ComboboxItem)cbxAlmCh4.Items[cbxAlmCh4.SelectedIndex]).Value == 253)
            {
                if (cbxAlmCh4.SelectedIndex >= cbxAlmCh4.Items.Count - 4)
                {
                    if (cbxAlmCh4.SelectedItem.ToString().Length > 16)
                    {
                        string temp = cbxAlmCh4.SelectedItem.ToString().Substring(19, 4);
                        vlaueH = UInt16.Parse(temp, System.Globalization.NumberStyles.HexNumber);
                        temp = cbxAlmCh4.SelectedItem.ToString().Substring(24, 2);
                        valueU = byte.Parse(temp);
                        vlaueL = (UInt32)vlaueH << 16 | (UInt32)valueU << 8 | 253;
                        msg.WriteSdoDWord(0x2704, 6, vlaueL);
                    }
                }
            }
            else
                msg.WriteSdoDWord(0x2704, 6, (uint)((ComboboxItem)cbxAlmCh4.Items[cbxAlmCh4.SelectedIndex]).Value);

            // Store parameters ("save")
            msg.WriteSdoDWord(0x1010, 1, 0x65766173);
        }

        /// <summary>
        /// CONFIG and LOAD only queue requests. CheckFrameUsb applies the six replies when
        /// sub-index 6 arrives. FlLE applies file values at once.
        /// </summary>
        private void LoadTraceData(AlarmTraceData alarmTrace, int idx)
        {
            
            switch (alarmTrace)
            {
                case AlarmTraceData.CONFIG:
                    msg.ReadSdoDWord(0x2704, 1);
                    msg.ReadSdoDWord(0x2704, 2);
                    msg.ReadSdoDWord(0x2704, 3);
                    msg.ReadSdoDWord(0x2704, 4);
                    msg.ReadSdoDWord(0x2704, 5);
                    msg.ReadSdoDWord(0x2704, 6);
                    break;

                case AlarmTraceData.LOAD:
                    FRAMEUSB fr;
                    fr = new FRAMEUSB();

                    // Queued straight into the send queue ahead of the 0x2705 reads. TriggerSource
                    // carries the selected row index, without any axis offset.
                    fr.CmdUsb = 2;
                    fr.trigger.FunCode= 0x69;
                    fr.trigger.TriggerSource = (byte)idx;
                    fr.trigger.Control = 0;
                    msg.queueSendReq.AddToQueue(fr);
                    msg.ReadSdoDWord(0x2705, 1);
                    msg.ReadSdoDWord(0x2705, 2);
                    msg.ReadSdoDWord(0x2705, 3);
                    msg.ReadSdoDWord(0x2705, 4);
                    msg.ReadSdoDWord(0x2705, 5);
                    msg.ReadSdoDWord(0x2705, 6);
                    break;

                case AlarmTraceData.FlLE:
                    // Converts the row to a record index for the selected axis; axis 1, row 3 is
                    // record 19.
                    idx += TraceDataAxis * 16;
                    // Ticks are multiplied by 0.125, so 16 gives "2.000 ms", matching an
                    // InitControl item.
                    OnlineTraceData.SamplingTime = string.Format("{0:0.000} ms", (double)listTraceData[idx].SamplingTime * 0.125);
                    OnlineTraceData.Position = listTraceData[idx].Position;

                    UpdateTraceChannel(1, listTraceData[idx].Sel_CH1);
                    UpdateTraceChannel(2, listTraceData[idx].Sel_CH2);
                    UpdateTraceChannel(3, listTraceData[idx].Sel_CH3);
                    UpdateTraceChannel(4, listTraceData[idx].Sel_CH4);

                    LoadOnlineTraceConfig();
                    break;
            }
        }

        /// <summary>
        /// Pushes OnlineTraceData into the setup controls and mirrors them into the tbAlm text
        /// blocks. Trace viewing is enabled only when config editing is off and at least one
        /// channel is nonzero.
        /// </summary>
        public void LoadOnlineTraceConfig()
        {
            {
                // Every item whose text is contained in the stored string is selected in turn, so
                // the last match wins. "12.000 ms" contains both "2.000 ms" and "12.000 ms", and
                // the later 12.000 item ends selected.
                for (int i = 0; i < cbxSamplingTime1.Items.Count; i++)
                {
                    if (OnlineTraceData.SamplingTime.Contains(cbxSamplingTime1.Items[i].ToString()))
                    {
                        cbxSamplingTime1.SelectedIndex = i;
                    }
                }

                txtSetPositionTrigger1.tb.Text = OnlineTraceData.Position.ToString();

                // A channel on the last item is an object channel, so its object picker is set as
                // well.
                if (OnlineTraceData.Sel_CH1 == cbxAlmCh1.Items.Count - 1)
                {
                    cbxAlmCh1.SelectedIndex = (int)OnlineTraceData.Sel_CH1;
                    cbxCiA402Mon1.SelectedIndex = (int)OnlineTraceData.Sel_Object_CH1;
                }
                else
                {
                    cbxAlmCh1.SelectedIndex = (int)OnlineTraceData.Sel_CH1;

                }
                if (OnlineTraceData.Sel_CH2 == cbxAlmCh2.Items.Count - 1)
                {
                    cbxAlmCh2.SelectedIndex = (int)OnlineTraceData.Sel_CH2;
                    cbxCiA402Mon2.SelectedIndex = (int)OnlineTraceData.Sel_Object_CH2;
                }
                else
                {
                    cbxAlmCh2.SelectedIndex = (int)OnlineTraceData.Sel_CH2;
                }
                if (OnlineTraceData.Sel_CH3 == cbxAlmCh1.Items.Count - 1)
                {
                    cbxAlmCh3.SelectedIndex = (int)OnlineTraceData.Sel_CH3;
                    cbxCiA402Mon3.SelectedIndex = (int)OnlineTraceData.Sel_Object_CH3;
                }
                else
                {
                    cbxAlmCh3.SelectedIndex = (int)OnlineTraceData.Sel_CH3;

                }
                if (OnlineTraceData.Sel_CH4 == cbxAlmCh1.Items.Count - 1)
                {
                    cbxAlmCh4.SelectedIndex = (int)OnlineTraceData.Sel_CH4;
                    cbxCiA402Mon4.SelectedIndex = (int)OnlineTraceData.Sel_Object_CH4;
                }
                else
                {
                    cbxAlmCh4.SelectedIndex = (int)OnlineTraceData.Sel_CH4;
                }

                this.tbAlmCh1.Text = cbxAlmCh1.SelectedItem.ToString();
                this.tbAlmCh2.Text = cbxAlmCh2.SelectedItem.ToString();
                this.tbAlmCh3.Text = cbxAlmCh3.SelectedItem.ToString();
                this.tbAlmCh4.Text = cbxAlmCh4.SelectedItem.ToString();
                this.tbAlTime.Text = cbxSamplingTime1.SelectedItem.ToString();
                this.tbAlmPos.Text = txtSetPositionTrigger1.tb.Text;

            }
            if (cbxSetConfig.IsChecked == true)
            {
                btnAlmTraceView.IsEnabled = false;
            }
            else
            {
                if (OnlineTraceData.Sel_CH1 == 0 &&
                OnlineTraceData.Sel_CH2 == 0 &&
                OnlineTraceData.Sel_CH3 == 0 &&
                OnlineTraceData.Sel_CH4 == 0)
                {
                    btnAlmTraceView.IsEnabled = false;
                }
                else
                {
                    btnAlmTraceView.IsEnabled = true;
                }
            }
        }

        private void tbAlarm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        #region Nested type: FaultAlm

        /// <summary>
        /// Row shape used by ResetHistoryData and by the dataGrid1 handler; every field holds
        /// display text.
        /// </summary>
        private class FaultAlm
        {
            public string Num { get; set; }
            public string Message { get; set; }
            public string Occurence_Time { get; set; }
            public string Time { get; set; }
            public string Comment { get; set; }
        }
        public class DescriptionAlarm
        {
            public string Cause { get; set; }
            public string Action { get; set; }
        }

        #endregion

        public event EventHandler evtOpenChart;

        /// <summary>
        /// Raises evtOpenChart first, then feeds the chart. Online rows pass the row index with
        /// true. File rows pass the record index with false; axis 3, row 2 passes 50.
        /// </summary>
        private void btnAlmTraceView_Click(object sender, RoutedEventArgs e)
        {
            if (evtOpenChart != null)
            {
                evtOpenChart(sender, e);
            }
            if (dHistory.SelectedIndex >= 0)
            {
                if (Online_Read)
                {
                    AlmTraceWnd.AlarmTraceData(dHistory.SelectedIndex, true);
                }
                else
                {
                    AlmTraceWnd.AlarmTraceData(dHistory.SelectedIndex + TraceDataAxis * 16, false);
                }
            }

        }

        /// <summary>
        /// Queues reads of the current trace setup; CheckFrameUsb applies them when sub-index 6
        /// arrives.
        /// </summary>
        private void btLoad_Click(object sender, RoutedEventArgs e)
        {

            LoadTraceData(AlarmTraceData.CONFIG, 0);
        }       

        /// <summary>
        /// Maps a channel dword back to list positions. A low byte equal to 249 + channel marks an
        /// object channel: the channel goes to the last item and the picker goes to the last entry
        /// whose text contains the index as four hex digits and the sub-index as two. Example:
        /// 0x604100FA on channel 1 looks for "6041" and "00". Otherwise the item whose Value equals
        /// the low byte is chosen. With no match, the selection stays as ClearTraceData or the
        /// previous call left it.
        /// </summary>
        private void UpdateTraceChannel(int channel, uint data)
        {
            UInt16 T_1;
            byte T_2;
            switch (channel)
            {
                case 1:
                    if ((data &0xFF) == 250)
                    {
                        OnlineTraceData.Sel_CH1 = cbxAlmCh1.Items.Count-1;
                        T_1 = (UInt16)((data >> 16) & 0xFFFF);
                        T_2 = (byte)((data >> 8) & 0xFF);
                        for (int j = 0; j < cbxCiA402Mon1.Items.Count; j++)
                        {
                            
                            if (cbxCiA402Mon1.Items[j].ToString().Contains(T_1.ToString("X4")) && cbxCiA402Mon1.Items[j].ToString().Contains(T_2.ToString("X2")))
                            {
                                OnlineTraceData.Sel_Object_CH1 = j;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cbxAlmCh1.Items.Count; i++)
                        {
                            if (((ComboboxItem)cbxAlmCh1.Items[i]).Value == (data & 0xFF))
                            {
                                OnlineTraceData.Sel_CH1 = i;
                            }
                        }
                    }
                    break;
                case 2:
                    if ((data& 0xFF) == 251)
                    {
                        OnlineTraceData.Sel_CH2 = cbxAlmCh2.Items.Count-1;
                        T_1 = (UInt16)((data >> 16) & 0xFFFF);
                        T_2 = (byte)((data >> 8) & 0xFF);

                        for (int j = 0; j < cbxCiA402Mon2.Items.Count; j++)
                        {
                            if (cbxCiA402Mon2.Items[j].ToString().Contains(T_1.ToString("X4")) && cbxCiA402Mon2.Items[j].ToString().Contains(T_2.ToString("X2")))
                            {
                                OnlineTraceData.Sel_Object_CH2 = j;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cbxAlmCh2.Items.Count; i++)
                        {
                            if (((ComboboxItem)cbxAlmCh2.Items[i]).Value == (data & 0xFF))
                            {
                                OnlineTraceData.Sel_CH2 = i;
                            }
                        }
                    }
                    break;
                case 3:
                    if ((data&0xFF) == 252)
                    {
                        OnlineTraceData.Sel_CH3 = cbxAlmCh3.Items.Count-1;
                        T_1 = (UInt16)((data >> 16) & 0xFFFF);
                        T_2 = (byte)((data >> 8) & 0xFF);

                        for (int j = 0; j < cbxCiA402Mon3.Items.Count; j++)
                        {
                            if (cbxCiA402Mon3.Items[j].ToString().Contains(T_1.ToString("X4")) && cbxCiA402Mon3.Items[j].ToString().Contains(T_2.ToString("X2")))
                            {
                                OnlineTraceData.Sel_Object_CH3 = j;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cbxAlmCh3.Items.Count; i++)
                        {
                            if (((ComboboxItem)cbxAlmCh3.Items[i]).Value == (data & 0xFF))
                            {
                                OnlineTraceData.Sel_CH3 = i;
                            }
                        }
                    }
                    break;
                case 4:
                    if ((data&0xFF) == 253)
                    {
                        OnlineTraceData.Sel_CH4 = cbxAlmCh4.Items.Count-1;
                        T_1 = (UInt16)((data >> 16) & 0xFFFF);
                        T_2 = (byte)((data >> 8) & 0xFF);
                        for (int j = 0; j < cbxCiA402Mon4.Items.Count; j++)
                        {
                            if (cbxCiA402Mon4.Items[j].ToString().Contains(T_1.ToString("X4")) && cbxCiA402Mon4.Items[j].ToString().Contains(T_2.ToString("X2")))
                            {
                                OnlineTraceData.Sel_Object_CH4 = j;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cbxAlmCh4.Items.Count; i++)
                        {
                            if (((ComboboxItem)cbxAlmCh4.Items[i]).Value == (data &0xFF))
                            {
                                OnlineTraceData.Sel_CH4 = i;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the object picker only while the last, object-select item is chosen.
        /// </summary>
        private void cbxAlmCh1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAlmCh1.SelectedIndex == cbxAlmCh1.Items.Count - 1)
            {
                cbxCiA402Mon1.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon1.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void cbxAlmCh2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAlmCh2.SelectedIndex == cbxAlmCh2.Items.Count - 1)
            {
                cbxCiA402Mon2.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon2.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void cbxAlmCh3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAlmCh3.SelectedIndex == cbxAlmCh3.Items.Count - 1)
            {
                cbxCiA402Mon3.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon3.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void cbxAlmCh4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxAlmCh4.SelectedIndex == cbxAlmCh4.Items.Count - 1)
            {
                cbxCiA402Mon4.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon4.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rewrites the chosen channel item's text as its first 16 characters plus "[" + the first
        /// nine characters of the object entry + "]". That is the layout btApply_Click parses.
        /// Clearing the selection, refreshing and reselecting makes the box redisplay the changed
        /// text.
        /// </summary>
        private void cbxCiA402Mon1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxCiA402Mon1.SelectedIndex == -1)
            {
                return;
            }
            string temp = cbxAlmCh1.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon1.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxAlmCh1.Items[cbxAlmCh1.SelectedIndex]).Text = temp;
            int i = cbxAlmCh1.SelectedIndex;
            cbxAlmCh1.SelectedIndex = -1;
            cbxAlmCh1.Items.Refresh();
            cbxAlmCh1.SelectedIndex = i;
        }

        private void cbxCiA402Mon2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxCiA402Mon2.SelectedIndex == -1)
            {
                return;
            }
            string temp = cbxAlmCh2.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon2.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxAlmCh2.Items[cbxAlmCh2.SelectedIndex]).Text = temp;
            int i = cbxAlmCh2.SelectedIndex;
            cbxAlmCh2.SelectedIndex = -1;
            cbxAlmCh2.Items.Refresh();
            cbxAlmCh2.SelectedIndex = i;
        }

        private void cbxCiA402Mon3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxCiA402Mon3.SelectedIndex == -1)
            {
                return;
            }
            string temp = cbxAlmCh3.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon3.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxAlmCh3.Items[cbxAlmCh3.SelectedIndex]).Text = temp;
            int i = cbxAlmCh3.SelectedIndex;
            cbxAlmCh3.SelectedIndex = -1;
            cbxAlmCh3.Items.Refresh();
            cbxAlmCh3.SelectedIndex = i;
        }

        private void cbxCiA402Mon4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxCiA402Mon4.SelectedIndex == -1)
            {
                return;
            }
            string temp = cbxAlmCh4.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon4.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxAlmCh4.Items[cbxAlmCh4.SelectedIndex]).Text = temp;
            int i = cbxAlmCh4.SelectedIndex;
            cbxAlmCh4.SelectedIndex = -1;
            cbxAlmCh4.Items.Refresh();
            cbxAlmCh4.SelectedIndex = i;
        }

        /// <summary>
        /// Whole days and the remainder as hours, minutes and seconds. 90061 gives "1days
        /// 01h:01m:01s".
        /// </summary>
        private string SecToTime(uint sec)
        {
            uint day = sec / (24 * 3600); //24(h)*60(min)*60(sec)
            uint second = sec % (24 * 3600);
            return string.Format("{0}days {1:D2}h:{2:D2}m:{3:D2}s", day, second / 3600, (second % 3600) / 60, second % 60);
        }

        /// <summary>
        /// Chooses the string resource dictionary by culture, with any culture but ko-KR and zh-CN
        /// getting the default. The alarm file name is the same in every branch. The URIs are
        /// relative.
        /// </summary>
        private void SetLanguageDictionary()
        {

            ResourceDictionary dict = new ResourceDictionary();
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    AlarmFileName = "AlarmList.xml";
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    AlarmFileName = "AlarmList.xml";
                    break;
                // en-US
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    AlarmFileName = "AlarmList.xml";
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// While editing the setup, the grid is disabled so a new row selection cannot overwrite
        /// the fields, and trace viewing is off.
        /// </summary>
        private void cbxSetConfig_Checked(object sender, RoutedEventArgs e)
        {
            changeVisibleConfig();
            stpSetConfig.IsEnabled = true;
            btnAlmTraceView.IsEnabled = false;
            dHistory.IsEnabled = false;
        }

        /// <summary>
        /// Re-enables the grid but leaves the trace view button as it is until the next settings
        /// load.
        /// </summary>
        private void cbxSetConfig_Unchecked(object sender, RoutedEventArgs e)
        {
            changeVisibleConfig();
            stpSetConfig.IsEnabled = false;
            dHistory.IsEnabled = true;
        }

        private void changeVisibleConfig()
        {
            if (cbxSetConfig.IsChecked == true)
            {
                stpConfig.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                stpConfig.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Binds the grid only while it has no DataContext.
        /// </summary>
        private void RefreshHistory()
        {
            if (dHistory.DataContext == null)
            {
                dHistory.ItemsSource = listAlarmHistory[TraceDataAxis].ObjList;
            }
        }

        /// <summary>
        /// Same steps as Window_Closing, without a close event to cancel.
        /// </summary>
        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            AlmTraceWnd.ReadSciConfig();
            ExitPanel();
            this.Hide();
        }
        /// <summary>
        /// A one-shot timer of nWait milliseconds posts a close message to a top-level window with
        /// the given caption. MessageBox.Show blocks until that message or the user closes the box.
        /// Any window with the same caption matches. nWait is a short, so the wait is at most 32767
        /// ms.
        /// </summary>
        public void ShowAutoClosingMessageBox(string message, string caption, short nWait)
        {

            var _Timer = new System.Timers.Timer(nWait) { AutoReset = false };
            _Timer.Elapsed += delegate
            {
                IntPtr _hwnd = FindWindowByCaption(IntPtr.Zero, caption);
                if (_hwnd.ToInt32() != 0) PostMessage(_hwnd, 0x0010, 0, 0); // WM_CLOSE
            };
            _Timer.Enabled = true;
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);

        }
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);
        [DllImport("user32.dll")]
        static extern int PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);


        /// <summary>
        /// On a row selection it clears the highlight on all axes and the previous trace settings,
        /// then highlights the chosen row. Characters 1 and 2 of the row's message are taken as the
        /// hex code, with "00" meaning no alarm. The code is looked up for name, causes and
        /// actions, and for families 12 to 19 the alarm's trace settings are then loaded.
        /// </summary>
        private void dHistory_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            int index = 0;
            
            txtAlmAction.Text = "";
            string dataHex = "";
            

            if (dHistory.SelectedIndex < 0)
            {             
                return;
            }
            ResetSelectIndex();
            ClearTraceData();
            listAlarmHistory[TraceDataAxis].ObjList[dHistory.SelectedIndex].CheckItem = true;
            listAlarmHistory[TraceDataAxis].ObjList[dHistory.SelectedIndex].SelColor = Brushes.White;
            
            if(((sender as DataGrid).SelectedItem as AlarmHistory).Message == "")
            {
                MessageBox.Show("There is no alarm data.");
            }
            else
            {
                dataHex = ((sender as DataGrid).SelectedItem as AlarmHistory).Message.Substring(1, 2);

                if (dataHex == "00")
                {
                    MessageBox.Show("There is no alarm data.");
                    btnAlmTraceView.IsEnabled = false;
                }
                else
                {
                    txtAlaemCode.Text = "0x" + dataHex;
                    XmlNodeList pnodeLst = doc.SelectNodes("Devices/Device");
                    // Device nodes are taken by position, so the Device at position nDrvFamily
                    // must describe that family.
                    XmlNodeList pnodeLst2 = pnodeLst[nDrvFamily].SelectNodes("ALARM/CODE");
                    foreach (XmlNode node in pnodeLst2)
                    {
                        string value = node.Attributes.GetNamedItem("ID").Value;

                        if (dataHex == value)
                        {
                            XmlNodeList NameLst = node.SelectNodes("Name");
                            XmlNodeList cnodeLst = node.SelectNodes("Descriptions/Description");

                            string cause = "";
                            string action = "";
                            string Name = "";
                            index = 0;

                            // Only ko-KR picks texts with LcId 1042. Every other culture, zh-CN
                            // included, uses LcId 1033.
                            switch (ParserFile.Culture)
                            {
                                case "ko-KR":
                                    foreach (XmlNode xmlName in NameLst)
                                    {
                                        if (xmlName.Attributes.GetNamedItem("LcId").Value == "1042")  //코리안
                                        {
                                            txtAlaemName.Text = xmlName.InnerText;
                                        }
                                    }

                                    foreach (XmlNode xmlDes in cnodeLst)
                                    {
                                        XmlNodeList xmlcause = xmlDes.SelectNodes("Cause");
                                        XmlNodeList xmlaction = xmlDes.SelectNodes("Action");

                                        foreach (XmlNode xmlcau in xmlcause)
                                        {
                                            if (xmlcau.Attributes.GetNamedItem("LcId").Value == "1042")
                                            {
                                                cause = xmlcau.InnerText;
                                            }
                                        }

                                        foreach (XmlNode xmlact in xmlaction)
                                        {
                                            if (xmlact.Attributes.GetNamedItem("LcId").Value == "1042")
                                            {
                                                action = xmlact.InnerText;
                                            }
                                        }
                                        index++;
                                        // Each description becomes "n) cause" followed by an
                                        // indented "-> action" line.
                                        txtAlmAction.AppendText(index.ToString() + ") " + cause + "\n  -> " + action + "\n\n");
                                    }
                                    break;


                                default: // en-US
                                    foreach (XmlNode xmlName in NameLst)
                                    {
                                        if (xmlName.Attributes.GetNamedItem("LcId").Value == "1033") //영문
                                        {
                                            txtAlaemName.Text = xmlName.InnerText;
                                        }
                                    }

                                    foreach (XmlNode xmlDes in cnodeLst)
                                    {
                                        XmlNodeList xmlcause = xmlDes.SelectNodes("Cause");
                                        XmlNodeList xmlaction = xmlDes.SelectNodes("Action");

                                        foreach (XmlNode xmlcau in xmlcause)
                                        {
                                            if (xmlcau.Attributes.GetNamedItem("LcId").Value == "1033")
                                            {
                                                cause = xmlcau.InnerText;
                                            }
                                        }

                                        foreach (XmlNode xmlact in xmlaction)
                                        {
                                            if (xmlact.Attributes.GetNamedItem("LcId").Value == "1033")
                                            {
                                                action = xmlact.InnerText;
                                            }
                                        }
                                        index++;
                                        txtAlmAction.AppendText(index.ToString() + ") " + cause + "\n  -> " + action + "\n\n");
                                    }
                                    break;
                            }
                        }
                    }

                    progressBar2.Value = 0;
                    if (nDrvFamily == 12 /*Inverter supported Operation Trace*/|| nDrvFamily == 13 || nDrvFamily == 14 || nDrvFamily == 15|| nDrvFamily == 16 || nDrvFamily == 17 || nDrvFamily == 18 || nDrvFamily == 19)
                    {
                        // Online rows ask the drive for the stored trace settings; file rows read
                        // them from listTraceData.
                        if (Online_Read)
                        {
                            LoadTraceData(AlarmTraceData.LOAD, dHistory.SelectedIndex);
                        }
                        else
                        {
                            LoadTraceData(AlarmTraceData.FlLE, dHistory.SelectedIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the check and highlight on every row of all four axes, so only the newly selected
        /// row stands out.
        /// </summary>
        private void ResetSelectIndex()
        {
            for (int n = 0; n < 4; n++)
            {
                for (int i = 0; i < FaultAlarms.Length; i++)
                {
                    listAlarmHistory[n].ObjList[i].CheckItem = false;
                    listAlarmHistory[n].ObjList[i].SelColor = Brushes.WhiteSmoke;
                }
            }
        }

        /// <summary>
        /// Busy-waits until MS milliseconds of wall-clock time have passed, pumping window messages
        /// through DoEvents, so clicks and other events are handled during the wait. It returns the
        /// time at which the wait ended.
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
    }
}
