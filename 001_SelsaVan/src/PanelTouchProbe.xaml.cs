/*
 * Reads and writes the CiA 402 touch-probe objects of one drive axis and shows them in check
 * boxes, combo boxes and text boxes. EnterPanel queues reads of all six vectData objects and
 * starts a 250 ms timer. Each tick queues the five status and position reads again, but only while
 * msg's send queue is empty. Replies reach CheckFrameUsb through AddtoQueue or UpdateChartData,
 * which drain msg's receive queue under msg.lockObj. CheckFrameUsb strips the axis offset from
 * each index and fills the matching controls. ProbeFunction and ShowFunction convert between one
 * probe's controls and its byte of the function word.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// Procedure > Touch Probe: the CiA 402 touch-probe objects. 0x60B8 (function) is read on
    /// entry and written by Write; 0x60B9 (status) and the four latched positions 0x60BA..0x60BD
    /// are polled while the panel is shown.
    /// </summary>
    public partial class PanelTouchProbe : UserControl, IPanel
    {
        /// <summary>
        /// Lenght is the object size in bytes. ReadParameters sends requests only for sizes 2 and
        /// 4.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        /// <summary>
        /// Entry 0 is the function word, read once on entry; the others are polled.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[6];
        private System.Timers.Timer timerReadParam;
        private BaseProtocol msg = new BaseProtocol();
        private bool isActive;
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Set by SetDriveAxis to 0x800 per axis. It is cleared from reply indexes before they are
        /// matched.
        /// </summary>
        private ushort IdxOffset = 0;

        public PanelTouchProbe()
        {
            InitializeComponent();

            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Interval = 250;
            timerReadParam.Enabled = false;

            // Entry order matters: polling starts at entry 1, so the function word must stay at
            // entry 0.
            vectData[0] = new _OBJECT_TUNINNG_() { Index = 0x60B8, SubIdx = 0, Lenght = 2 };
            vectData[1] = new _OBJECT_TUNINNG_() { Index = 0x60B9, SubIdx = 0, Lenght = 2 };
            vectData[2] = new _OBJECT_TUNINNG_() { Index = 0x60BA, SubIdx = 0, Lenght = 4 };
            vectData[3] = new _OBJECT_TUNINNG_() { Index = 0x60BB, SubIdx = 0, Lenght = 4 };
            vectData[4] = new _OBJECT_TUNINNG_() { Index = 0x60BC, SubIdx = 0, Lenght = 4 };
            vectData[5] = new _OBJECT_TUNINNG_() { Index = 0x60BD, SubIdx = 0, Lenght = 4 };
        }

        /// <summary>
        /// Runs on a timer thread; it only queues requests. A new round is queued only when the
        /// last one has been sent.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Each round adds five requests. Waiting for an empty send queue stops rounds from
            // piling up when requests go out slower than the timer ticks.
            if (msg.queueSendReq.nCount() == 0)
                ReadParameters(1);
        }

        /// <summary>
        /// Function word bits per probe (probe 2 eight bits higher): 0 enable, 1 continuous, 2-3
        /// trigger source (0 probe input, 1 encoder zero pulse), 4 rising edge, 5 falling edge.
        /// </summary>
        private void btWriteFunction_Click(object sender, RoutedEventArgs e)
        {
            // Probe 1 fills the low byte and probe 2 the high byte. For example, probe 1 enabled
            // with rising edge gives 0x11, and probe 2 enabled with falling edge gives 0x21, so
            // 0x2111 is written.
            ushort nFunction = (ushort)(ProbeFunction(chkProbe1Enable, cbxProbe1Mode, cbxProbe1Source, chkProbe1Rising, chkProbe1Falling)
                                     | (ProbeFunction(chkProbe2Enable, cbxProbe2Mode, cbxProbe2Source, chkProbe2Rising, chkProbe2Falling) << 8));
            msg.WriteSdoWord(vectData[0].Index, vectData[0].SubIdx, nFunction);
        }

        /// <summary>
        /// Mode entry 1 sets the continuous bit and source entry 1 sets bit 2; any other entry
        /// leaves those bits clear. For example, enabled with falling edge only gives 0x01 | 0x20 =
        /// 0x21.
        /// </summary>
        private int ProbeFunction(CheckBox enable, ComboBox mode, ComboBox source, CheckBox rising, CheckBox falling)
        {
            int nBits = 0;
            if (enable.IsChecked == true) nBits |= 0x01;
            if (mode.SelectedIndex == 1) nBits |= 0x02;
            if (source.SelectedIndex == 1) nBits |= 0x04;
            if (rising.IsChecked == true) nBits |= 0x10;
            if (falling.IsChecked == true) nBits |= 0x20;
            return nBits;
        }

        private void ShowFunction(int nBits, CheckBox enable, ComboBox mode, ComboBox source, CheckBox rising, CheckBox falling)
        {
            enable.IsChecked = (nBits & 0x01) != 0;
            mode.SelectedIndex = ((nBits & 0x02) != 0) ? 1 : 0;
            // The source is read back from both bits 2-3, so a stored 2 or 3 selects combo entry 2
            // or 3, whereas ProbeFunction writes only 0 or 1 there.
            source.SelectedIndex = (nBits >> 2) & 0x03;
            rising.IsChecked = (nBits & 0x10) != 0;
            falling.IsChecked = (nBits & 0x20) != 0;
        }

        #region Data Pakcet Transfer

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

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
            // Index is swapped into host order, then the axis offset is cleared. For example, with
            // offset 0x800, 0x68B8 & ~0x0800 gives 0x60B8, so all axes share the case labels
            // below.
            ushort Index = msg.SWAP16(frame.sd.Index);

            // 축 오프셋을 지운다
            Index &= (ushort)(~IdxOffset);

            // Only read replies are shown; write confirmations and other codes fall through.
            if (frame.sd.ProtocolCtrl == ProtocolCtrlSdo.READ)
            {
                // DataWord is decoded for every read reply but used only by 0x60B8 and 0x60B9; the
                // position objects take DataInt32 instead.
                ushort nWord = msg.SWAP16(frame.sd.DataWord);
                switch (Index)
                {
                    case 0x60B8:
                        ShowFunction(nWord & 0xFF, chkProbe1Enable, cbxProbe1Mode, cbxProbe1Source, chkProbe1Rising, chkProbe1Falling);
                        // 0x2111 splits into 0x11 for probe 1 and 0x21 for probe 2.
                        ShowFunction(nWord >> 8, chkProbe2Enable, cbxProbe2Mode, cbxProbe2Source, chkProbe2Rising, chkProbe2Falling);
                        break;
                    case 0x60B9:
                        // The status word has bit 0 enabled, bit 1 rising edge stored and bit 2
                        // falling edge stored for probe 1; the same bits eight places higher serve
                        // probe 2.
                        chkProbe1Enabled.IsChecked = (nWord & 0x0001) != 0;
                        chkProbe1RisingStored.IsChecked = (nWord & 0x0002) != 0;
                        chkProbe1FallingStored.IsChecked = (nWord & 0x0004) != 0;
                        chkProbe2Enabled.IsChecked = (nWord & 0x0100) != 0;
                        chkProbe2RisingStored.IsChecked = (nWord & 0x0200) != 0;
                        chkProbe2FallingStored.IsChecked = (nWord & 0x0400) != 0;
                        break;
                    case 0x60BA:
                        txtProbe1PosRising.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BB:
                        txtProbe1PosFalling.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BC:
                        txtProbe2PosRising.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BD:
                        txtProbe2PosFalling.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// nFirst 0 includes the function word and 1 skips it, so the function controls are
        /// refreshed on entry but not on every tick.
        /// </summary>
        private void ReadParameters(int nFirst)
        {
            for (int i = nFirst; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 2)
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

        public void ShowCmdPanel()
        {
            ReadParameters(0);
        }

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

        public void EnterPanel()
        {
            isActive = true;
            ShowCmdPanel();
            timerReadParam.Enabled = true;
        }

        /// <summary>
        /// Stops the timer but leaves requests already queued in msg in place.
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

        /// <summary>
        /// Clears the offset the same way as CheckFrameUsb. With offset 0x800, 0x68BA matches
        /// 0x60BA; only the six vectData objects are claimed.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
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

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            // numAxis 1 gives 0x800 and numAxis 2 gives 0x1000. The product is cut to 16 bits, so
            // numAxis 32 gives 0. Masking with ~IdxOffset clears only the offset's bits; for
            // example, 0x1800 clears bits 11 and 12.
            IdxOffset = (ushort)(numAxis * 0x800);
            lblAxis.Content = "(" + Axis + ")";
        }

        public void SetVisiableForDrive()
        {
        }

        #endregion
    }
}
