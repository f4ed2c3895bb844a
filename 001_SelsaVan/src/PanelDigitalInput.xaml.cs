/*
 * Configures and monitors sixteen drive digital inputs through SDO reads and writes sent via a
 * BaseProtocol instance. Each input row has a signal selector (cbxS), a filter selector (cbxDF)
 * and a checkable btS control, packed into one 16-bit word per object from 0x2200 to 0x220F, plus
 * a status LED driven by bits 16–31 of object 0x60FD. EnterPanel rebuilds the selector lists and
 * row layout for the family set by SetDriveFamily, reads every object once and starts a one-second
 * poll of 0x60FD; ExitPanel stops that poll. Replies come back through AddtoQueue, which drains
 * the receive queue under msg.lockObj and decodes each frame in CheckFrameUsb after removing the
 * per-axis index offset from SetDriveAxis. Changing a selector writes its packed word back, except
 * while FillCombobox has the static Flag_FillCmb cleared.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Timers;



namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelDigitalInput.xaml
    /// </summary>
    public partial class PanelDigitalInput : UserControl, IPanel
    {
        /// <summary>
        /// Static, so one value is shared by every PanelDigitalInput instance. FillCombobox sets it
        /// false while it clears and refills the selectors, and every Update_Input handler returns
        /// without writing while it is false.
        /// </summary>
        private static bool Flag_FillCmb = true;
        /// <summary>
        /// Signal names for the current drive family, chosen in FillCombobox. A name's position in
        /// this array is the number written into the low byte of the input's configuration word.
        /// </summary>
        private static string[] Digital_Input = null;
        /// <summary>
        /// Filter names shown in each cbxDF selector. The chosen position is written into bits 8
        /// and up of the configuration word.
        /// </summary>
        private static string[] Digital_filter = null;
        /// <summary>
        /// Describes one object to read: its object index, its subindex and its data size in bytes.
        /// ReadParameters uses the size (1, 2 or 4) to pick a byte, word or DWord read.
        /// </summary>
        private struct _OBJECT_TUNINNG_ { 
            public UInt16   Index;  
            public byte     SubIdx;   
            public UInt16   Lenght;
        }

        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        private bool            isActive = false;
        /// <summary>
        /// Drives the periodic read of object 0x60FD that refreshes the LEDs.
        /// </summary>
        private Timer           timerReadPos = new Timer(1000);
        /// <summary>
        /// Holds 17 descriptors. Entries 0–15 are the per-input configuration words at
        /// 0x2200–0x220F, and entry 16 is the 4-byte input-state object at 0x60FD.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[17];
        private UInt32 []       ValueDigitalSetting = new UInt32[16];
        private LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        private LinearGradientBrush ColBrushRed = new LinearGradientBrush();
        ///  Communication ///
        BaseProtocol            msg = new BaseProtocol();
        /// <summary>
        /// Drive family code. It stays 0 until SetDriveFamily is called and is read by both
        /// FillCombobox and EnterPanel.
        /// </summary>
        UInt16                  nDrvFamily = 0;
        /// <summary>
        /// Per-axis offset computed in SetDriveAxis. Its bits are cleared from incoming object
        /// indices before they are matched against vectData.
        /// </summary>
        UInt16                  IdxOffset = 0;
        
        /// <summary>
        /// Sets initial selections, builds two brushes, prepares the timer in a stopped state and
        /// fills the vectData descriptor table.
        /// </summary>
        public PanelDigitalInput()
        {
            InitializeComponent();
            // Every signal and filter selector starts at index 0. FillCombobox rebuilds their item
            // lists later, when EnterPanel runs.
            cbxS1.SelectedIndex = 0; cbxDF1.SelectedIndex = 0;
            cbxS2.SelectedIndex = 0; cbxDF2.SelectedIndex = 0;
            cbxS3.SelectedIndex = 0; cbxDF3.SelectedIndex = 0;
            cbxS4.SelectedIndex = 0; cbxDF4.SelectedIndex = 0;
            cbxS5.SelectedIndex = 0; cbxDF5.SelectedIndex = 0;
            cbxS6.SelectedIndex = 0; cbxDF6.SelectedIndex = 0;
            cbxS7.SelectedIndex = 0; cbxDF7.SelectedIndex = 0;
            cbxS8.SelectedIndex = 0; cbxDF8.SelectedIndex = 0;
            cbxS9.SelectedIndex = 0; cbxDF9.SelectedIndex = 0;
            cbxS10.SelectedIndex = 0; cbxDF10.SelectedIndex = 0;
            cbxS11.SelectedIndex = 0; cbxDF11.SelectedIndex = 0;
            cbxS12.SelectedIndex = 0; cbxDF12.SelectedIndex = 0;
            cbxS13.SelectedIndex = 0; cbxDF13.SelectedIndex = 0;
            cbxS14.SelectedIndex = 0; cbxDF14.SelectedIndex = 0;
            cbxS15.SelectedIndex = 0; cbxDF15.SelectedIndex = 0;
            cbxS16.SelectedIndex = 0; cbxDF16.SelectedIndex = 0;
            // Each brush runs diagonally from (0,0) to (1,1). Both of its stops use the same
            // color, so the fill is uniform.
            ColBrushGreen.StartPoint = new Point(0, 0);
            ColBrushGreen.EndPoint = new Point(1, 1);
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0));
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));
            ColBrushRed.StartPoint = new Point(0, 0);
            ColBrushRed.EndPoint = new Point(1, 1);
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0));
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.3));
            /// Configura status timers ///
            timerReadPos = new Timer();
            // System.Timers.Timer raises Elapsed on a thread-pool thread. OnTimedEvent only sends
            // a read request through msg, and the reply reaches the controls through AddtoQueue.
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            // The timer stays off until EnterPanel calls EnableTimer.
            timerReadPos.Enabled = false;
            // The bound of Length - 1 covers entries 0–15 only, making each a 2-byte word at
            // subindex 0. Entry 16 gets its own size below.
            for (int i = 0; i < (vectData.Length - 1); i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = (int)2;
                vectData[i].SubIdx = (byte)0;
            }
            // Input n maps to entry n-1 with index 0x2200 + (n-1). For example, input 11 maps to
            // vectData[10], which is 0x220a.
            vectData[0].Index = 0x2200;
            vectData[1].Index = 0x2201;
            vectData[2].Index = 0x2202;
            vectData[3].Index = 0x2203;
            vectData[4].Index = 0x2204;
            vectData[5].Index = 0x2205;
            vectData[6].Index = 0x2206;
            vectData[7].Index = 0x2207;
            vectData[8].Index = 0x2208;
            vectData[9].Index = 0x2209;
            vectData[10].Index = 0x220a;
            vectData[11].Index = 0x220b;
            vectData[12].Index = 0x220c;
            vectData[13].Index = 0x220d;
            vectData[14].Index = 0x220e;
            vectData[15].Index = 0x220f;
            // The input-state object is read as a 4-byte DWord because CheckFrameUsb looks at bits
            // 16–31.
            vectData[16] = new _OBJECT_TUNINNG_();
            vectData[16].Index = 0x60fd;
            vectData[16].SubIdx = (byte)0;
            vectData[16].Lenght = (int)4;
        }

        /// <summary>
        /// Keeps only the low 15 bits, clearing bit 15 and everything above it. For example, 0x8203
        /// becomes 0x0203.
        /// </summary>
        UInt32 ResetLastBit (UInt32 value)
        {
            return (value & 0x00007FFF);
        }

        /// <summary>
        /// Sets bit 15, the same bit the btS controls map to. For example, 0x0203 becomes 0x8203.
        /// </summary>
        UInt32 SetLastBit(UInt32 value)
        {
            return (value | 0x00008000);
        }

        /// <summary>
        /// Keeps only bits 8–15, which clears the signal byte. For example, 0x8203 becomes 0x8200.
        /// </summary>
        UInt32 ResetValue(UInt32 value)
        {
            return (value & 0x0000FF00);
        }

        /// <summary>
        /// ORs param into value. For example, 0x8200 with param 3 gives 0x8203.
        /// </summary>
        UInt32 SetValue(UInt32 value, UInt32 param)
        {
            return (value | param);
        }

        //---- Method for timer read ----
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Requests object 0x60FD. The LEDs change only when the reply is later decoded by
            // CheckFrameUsb.
            msg.ReadSdoDWord(vectData[16].Index, vectData[16].SubIdx);
        }

        /// <summary>
        /// Starts the one-second poll. It is called at the end of EnterPanel, after the initial
        /// reads have been queued.
        /// </summary>
        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }
        /// <summary>
        /// Stops the poll. Frames that were already requested can still arrive and be decoded.
        /// </summary>
        private void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }
        //---- END -----

        private void Update_Input1(object sender, EventArgs e)
        {
            // Returns without writing while FillCombobox is rebuilding the lists, so clearing and
            // refilling items sends nothing to the drive.
            if (Flag_FillCmb != true) return;
            // A negative index means the filter selector has no selection, for example after its
            // items were cleared. In that case nothing is written.
            if (cbxDF1.SelectedIndex < 0) return;
            // Packs the word with bit 15 from btS1, the low byte from the signal index and bits 8
            // and up from the filter index. For example, checked, signal 3 and filter 2 give
            // 0x8000 | 0x0003 | 0x0200 = 0x8203, which is written to 0x2200 subindex 0.
            UInt16 val = (ushort)((btS1.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS1.SelectedIndex;
            val |= (ushort)(cbxDF1.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[0].Index, 0, val);
        }
        /// <summary>
        /// Same packing as Update_Input1, for input 2 and object 0x2201.
        /// </summary>
        private void Update_Input2(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF2.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS2.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS2.SelectedIndex;
            val |= (ushort)(cbxDF2.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[1].Index, 0, val);
        }
        private void Update_Input3(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF3.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS3.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS3.SelectedIndex;
            val |= (ushort)(cbxDF3.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[2].Index, 0, val);
        }
        private void Update_Input4(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF4.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS4.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS4.SelectedIndex;
            val |= (ushort)(cbxDF4.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[3].Index, 0, val);
        }
        private void Update_Input5(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF5.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS5.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS5.SelectedIndex;
            val |= (ushort)(cbxDF5.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[4].Index, 0, val);
        }
        private void Update_Input6(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF6.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS6.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS6.SelectedIndex;
            val |= (ushort)(cbxDF6.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[5].Index, 0, val);
        }
        private void Update_Input7(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF7.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS7.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS7.SelectedIndex;
            val |= (ushort)(cbxDF7.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[6].Index, 0, val);
        }
        private void Update_Input8(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF8.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS8.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS8.SelectedIndex;
            val |= (ushort)(cbxDF8.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[7].Index, 0, val);
        }
        private void Update_Input9(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF9.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS9.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS9.SelectedIndex;
            val |= (ushort)(cbxDF9.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[8].Index, 0, val);
        }
        private void Update_Input10(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF10.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS10.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS10.SelectedIndex;
            val |= (ushort)(cbxDF10.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[9].Index, 0, val);
        }
        private void Update_Input11(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF11.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS11.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS11.SelectedIndex;
            val |= (ushort)(cbxDF11.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[10].Index, 0, val);
        }
        private void Update_Input12(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF12.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS12.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS12.SelectedIndex;
            val |= (ushort)(cbxDF12.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[11].Index, 0, val);
        }
        private void Update_Input13(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF13.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS13.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS13.SelectedIndex;
            val |= (ushort)(cbxDF13.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[12].Index, 0, val);
        }
        private void Update_Input14(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF14.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS14.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS14.SelectedIndex;
            val |= (ushort)(cbxDF14.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[13].Index, 0, val);
        }
        private void Update_Input15(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF15.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS15.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS15.SelectedIndex;
            val |= (ushort)(cbxDF15.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[14].Index, 0, val);
        }
        /// <summary>
        /// Same packing as Update_Input1, for the last input and object 0x220F, which is
        /// vectData[15].
        /// </summary>
        private void Update_Input16(object sender, EventArgs e)
        {
            if (Flag_FillCmb != true) return;
            if (cbxDF16.SelectedIndex < 0) return;
            UInt16 val = (ushort)((btS16.IsChecked == true) ? 0x8000 : 0x0000);
            val |= (ushort)cbxS16.SelectedIndex;
            val |= (ushort)(cbxDF16.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[15].Index, 0, val);
        }

        /// <summary>
        /// Writes a fixed 32-bit value to object 0x1010 subindex 1. No reply to that object is
        /// decoded here, because CheckFrameUsb has no case for 0x1010.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(0x1010, (byte)1, 0x65766173);
        }

        private void btRestore_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Forwards to msg and returns the next outgoing frame it holds.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Hands the received frame to msg, then immediately drains the receive queue.
        /// CheckFrameUsb sets WPF control properties, so this must be called on the thread that
        /// owns the control.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }
        /// <summary>
        /// Forwards to msg, which keeps the count of sent frames.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        /// <summary>
        /// Decodes one received frame and updates the matching row's selectors and check state, or
        /// all sixteen LEDs for 0x60FD. Indices that match no case are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // The index, length and data fields are passed through msg.SWAP16 or msg.SWAP32 before
            // they are compared or decoded.
            UInt16 Idx = msg.SWAP16(frame.sd.Index);
            byte SubIdx = frame.sd.SubIndex;
            UInt16 Length = msg.SWAP16(frame.sd.NumberofBytes);
            // Removes the axis offset so that replies from any axis match the base indices. For
            // example, with axis 1 (offset 0x800), 0x2A00 & ~0x0800 gives 0x2200.
            Idx &= (UInt16)~this.IdxOffset;
            // Frames with a nonzero ProtocolCtrl byte are skipped entirely.
            if (frame.sd.ProtocolCtrl == (byte)0)
            {
                switch (Idx)
                {
                    case 0x2200:
                        // Reverses the packing done in Update_Input. For example, 0x8203 gives
                        // signal 0x03, filter (0x82 >> 0) & 0xf = 2, and checked true. Only 4
                        // filter bits are read, so filter positions above 15 cannot come back.
                        cbxS1.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF1.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS1.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2201:
                        cbxS2.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF2.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS2.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2202:
                        cbxS3.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF3.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS3.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2203:
                        cbxS4.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF4.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS4.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2204:
                        cbxS5.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF5.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS5.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2205:
                        cbxS6.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF6.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS6.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2206:
                        cbxS7.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF7.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS7.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2207:
                        cbxS8.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF8.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS8.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2208:
                        cbxS9.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF9.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS9.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x2209:
                        cbxS10.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF10.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS10.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x220a:
                        cbxS11.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF11.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS11.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x220b:
                        cbxS12.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF12.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS12.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x220c:
                        cbxS13.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF13.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS13.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x220d:
                        cbxS14.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF14.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS14.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x220e:
                        cbxS15.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF15.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS15.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                    case 0x220f:
                        cbxS16.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        cbxDF16.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xf;
                        btS16.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000);
                        break;
                     case 0x60fd:
                        // Bits 16–31 of the DWord drive lbLED1–lbLED16. A set bit paints the LED
                        // LimeGreen and a clear bit paints it Gray. For example, 0x00050000 lights
                        // LED1 and LED3 only.
                        UInt32 HwInput = msg.SWAP32(frame.sd.DataDWord);
                        UInt32 Value = (UInt32)((HwInput & 0x00010000) >> 16);
                        if (Value != (UInt32)0x0000)
                            lbLED1.Background = Brushes.LimeGreen;
                        else
                            lbLED1.Background = Brushes.Gray;
                        
                        // Each following block moves up one bit: bit 17 drives LED2, bit 18 drives
                        // LED3, and so on.
                        Value = (UInt32)((HwInput & 0x00020000) >> 17);
                        if (Value != (UInt32)0x0000)
                            lbLED2.Background = Brushes.LimeGreen;
                        else
                            lbLED2.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x00040000) >> 18);
                        if (Value != (UInt32)0x0000)
                            lbLED3.Background = Brushes.LimeGreen;
                        else
                            lbLED3.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x00080000) >> 19);
                        if (Value != (UInt32)0x0000)
                            lbLED4.Background = Brushes.LimeGreen;
                        else
                            lbLED4.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x00100000) >> 20);
                        if (Value != (UInt32)0x0000)
                            lbLED5.Background = Brushes.LimeGreen;
                        else
                            lbLED5.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x00200000) >> 21);
                        if (Value != (UInt32)0x0000)
                            lbLED6.Background = Brushes.LimeGreen;
                        else
                            lbLED6.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x00400000) >> 22);
                        if (Value != (UInt32)0x0000)
                            lbLED7.Background = Brushes.LimeGreen;
                        else
                            lbLED7.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x00800000) >> 23);
                        if (Value != (UInt32)0x0000)
                            lbLED8.Background = Brushes.LimeGreen;
                        else
                            lbLED8.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x01000000) >> 24);
                        if (Value != (UInt32)0x0000)
                            lbLED9.Background = Brushes.LimeGreen;
                        else
                            lbLED9.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x02000000) >> 25);
                        if (Value != (UInt32)0x0000)
                            lbLED10.Background = Brushes.LimeGreen;
                        else
                            lbLED10.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x04000000) >> 26);
                        if (Value != (UInt32)0x0000)
                            lbLED11.Background = Brushes.LimeGreen;
                        else
                            lbLED11.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x08000000) >> 27);
                        if (Value != (UInt32)0x0000)
                            lbLED12.Background = Brushes.LimeGreen;
                        else
                            lbLED12.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x10000000) >> 28);
                        if (Value != (UInt32)0x0000)
                            lbLED13.Background = Brushes.LimeGreen;
                        else
                            lbLED13.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x20000000) >> 29);
                        if (Value != (UInt32)0x0000)
                            lbLED14.Background = Brushes.LimeGreen;
                        else
                            lbLED14.Background = Brushes.Gray;

                        Value = (UInt32)((HwInput & 0x40000000) >> 30);
                        if (Value != (UInt32)0x0000)
                            lbLED15.Background = Brushes.LimeGreen;
                        else
                            lbLED15.Background = Brushes.Gray;

                        // For bit 31 the unsigned shift yields exactly 0 or 1, with no sign
                        // extension.
                        Value = (UInt32)((HwInput & 0x80000000) >> 31);
                        if (Value != (UInt32)0x0000)
                            lbLED16.Background = Brushes.LimeGreen;
                        else
                            lbLED16.Background = Brushes.Gray;
                        break;
                  }
            }
        }

        /// <summary>
        /// Queues one read per descriptor, sized by Lenght. That is 16 word reads for 0x2200–0x220F
        /// and one DWord read for 0x60FD. A descriptor with any other size sends nothing. Results
        /// arrive later through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)       msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)  msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)  msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Re-reads all 17 objects without refilling the selectors or starting the poll.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Holds msg.lockObj while it empties queueRcvReq, so frames are taken from the queue under
        /// the same lock object that msg exposes. Each frame is decoded in arrival order.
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

        /// <summary>
        /// Order matters here. The selector lists are rebuilt for the family first, then rows are
        /// shown or hidden, then the reads are queued and the poll starts.
        /// </summary>
        public void EnterPanel()
        {
            FillCombobox();
            // Rows 1–16 of InGrid hold the sixteen inputs. A height of 24 shows a row and 0 hides
            // it. Column 3 is shown at width 70 or hidden at width 0.
            switch (nDrvFamily)
            {
                case (ushort)VDRIVE_FAMILY.GEMINI:
                case (ushort)VDRIVE_FAMILY.PHOX:
                    // GEMINI and PHOX show inputs 1–4 and hide rows 5–16.
                    for (int i = 1; i < 5; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    for (int i = 5; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);
                    break;
                case (ushort)VDRIVE_FAMILY.L7NH_L7NA:
                case (ushort)VDRIVE_FAMILY.L7NB:
                    for (int i = 1; i < 9; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    for (int i = 9; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);
                    break;

                // L7NHF shows inputs 1–6 and hides column 3.
                case (ushort)VDRIVE_FAMILY.L7NHF:
                    for (int i = 1; i < 7; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    for (int i = 7; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;
                case (ushort)VDRIVE_FAMILY.L7P:
                    for (int i = 1; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);
                    break;

                case (ushort)VDRIVE_FAMILY.PHOX_R:
                case (ushort)VDRIVE_FAMILY.PHOX_L:
                    for (int i = 1; i < 9; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    for (int i = 9; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;

                case (ushort)VDRIVE_FAMILY.L7S:
                case (ushort)VDRIVE_FAMILY.L7SA:
                    // L7S and L7SA hide every input row and column 3.
                    for (int i = 1; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;

                case (ushort)VDRIVE_FAMILY.L7C:
                    for (int i = 1; i < 11; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    for (int i = 11; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;

                // IX7NH shows inputs 1–6 and leaves column 3 at whatever width it already had.
                case (ushort)VDRIVE_FAMILY.IX7NH:
                    for (int i = 1; i < 7; i++) InGrid.RowDefinitions[i].Height = new GridLength(24);
                    for (int i = 7; i < 17; i++) InGrid.RowDefinitions[i].Height = new GridLength(0);
                    break;

                // Other family codes, including the initial 0, leave the grid layout as it was.
                default:
                    break;
            }
            // The panel is marked active before the reads and the poll begin.
            isActive = true;
            ReadParameters();
            EnableTimer();
        }

        /// <summary>
        /// Marks the panel inactive and stops polling 0x60FD. Selector contents and LED colors keep
        /// their last values.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            DisableTimer();
        }

        /// <summary>
        /// Returns the flag set by EnterPanel and cleared by ExitPanel.
        /// </summary>
        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Strips the axis offset, then checks the result against all 17 descriptors. For example,
        /// with axis 1, 0x68FD &amp; ~0x0800 gives 0x60FD, which returns true, while 0x1010 returns
        /// false.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }

            return false;
        }

        /// <summary>
        /// Forwards to msg to empty every queue it holds.
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Stored only. It takes effect at the next EnterPanel, which rebuilds the lists and layout
        /// from it.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
        /// <summary>
        /// Only numAxis is used. Each axis shifts object indices by 0x800, so axis 0 gives 0, axis
        /// 1 gives 0x800 and axis 2 gives 0x1000. The UInt16 cast truncates, so numAxis 32 gives 0.
        /// </summary>
        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            IdxOffset = (UInt16)(numAxis * 0x800);
        }

        /// <summary>
        /// Rebuilds all 32 selector lists for nDrvFamily while Flag_FillCmb is false, so no
        /// configuration words are written during the rebuild.
        /// </summary>
        private void FillCombobox()
        {
            // This must come before ClearComboBoxItems, because clearing items can change the
            // selections and raise the Update_Input handlers.
            Flag_FillCmb = false;            
            ClearComboBoxItems();

            // All families start with 15 filter names. Array.Copy throws ArgumentException if
            // Drive_Input.Filter holds fewer than 15.
            Digital_filter = new string[15];
            Array.Copy(Drive_Input.Filter, Digital_filter, 15);
 
            // Chooses the signal table and its count per family. Unknown codes fall into the same
            // branch as L7P.
            switch (nDrvFamily)
            {
                // L7P and any unlisted code, including the initial 0, use the 37-entry L7P table.
                case (ushort)VDRIVE_FAMILY.L7P:
                default:
                    Digital_Input = new string[37];
                    Array.Copy(Drive_Input.L7P, Digital_Input, 37);
                    break;
                case (ushort)VDRIVE_FAMILY.L7NH_L7NA:
                case (ushort)VDRIVE_FAMILY.L7NB:
                    Digital_Input = new string[37];
                    Array.Copy(Drive_Input.L7NH, Digital_Input, 37);
                    break;
                case (ushort)VDRIVE_FAMILY.PHOX:
                    Digital_Input = new string[36];
                    Array.Copy(Drive_Input.PHOX, Digital_Input, 36);
                    break;
                case (ushort)VDRIVE_FAMILY.GEMINI:
                case (ushort)VDRIVE_FAMILY.PHOX_R:
                case (ushort)VDRIVE_FAMILY.PHOX_L:
                    Digital_Input = new string[13];
                    Array.Copy(Drive_Input.GEMINI, Digital_Input, 13);
                    break;
                case (ushort)VDRIVE_FAMILY.L7C:
                    Digital_Input = new string[39];
                    Array.Copy(Drive_Input.L7C, Digital_Input, 39);
                    break;
                case (ushort)VDRIVE_FAMILY.L7NHF:
                    Digital_Input = new string[16];
                    Array.Copy(Drive_Input.L7NHF, Digital_Input, 16);
                    break;
                // The IX7 families also replace the filter list with 7 names from Filter2.
                case (ushort)VDRIVE_FAMILY.IX7NH:
                case (ushort)VDRIVE_FAMILY.IX7NHF:
                case (ushort)VDRIVE_FAMILY.IX7NA:
                case (ushort)VDRIVE_FAMILY.IX7NAF:
                    Digital_Input = new string[37];
                    Array.Copy(Drive_Input.iX7NH, Digital_Input, 37);
                    Digital_filter = new string[7];
                    Array.Copy(Drive_Input.Filter2, Digital_filter, 7);
                    break;
            }

            // Each name is added to all 16 signal selectors in the same order, so a given index
            // means the same signal on every input.
            foreach (string item in Digital_Input)
            {
                cbxS1.Items.Add(item);
                cbxS2.Items.Add(item);
                cbxS3.Items.Add(item);
                cbxS4.Items.Add(item);
                cbxS5.Items.Add(item);
                cbxS6.Items.Add(item);
                cbxS7.Items.Add(item);
                cbxS8.Items.Add(item);
                cbxS9.Items.Add(item);
                cbxS10.Items.Add(item);
                cbxS11.Items.Add(item);
                cbxS12.Items.Add(item);
                cbxS13.Items.Add(item);
                cbxS14.Items.Add(item);
                cbxS15.Items.Add(item);
                cbxS16.Items.Add(item);
            }
            // The filter names are added the same way. Positions 0–14 all fit in the 4 bits that
            // CheckFrameUsb reads back.
            foreach (string item in Digital_filter)
            {
                cbxDF1.Items.Add(item);
                cbxDF2.Items.Add(item);
                cbxDF3.Items.Add(item);
                cbxDF4.Items.Add(item);
                cbxDF5.Items.Add(item);
                cbxDF6.Items.Add(item);
                cbxDF7.Items.Add(item);
                cbxDF8.Items.Add(item);
                cbxDF9.Items.Add(item);
                cbxDF10.Items.Add(item);
                cbxDF11.Items.Add(item);
                cbxDF12.Items.Add(item);
                cbxDF13.Items.Add(item);
                cbxDF14.Items.Add(item);
                cbxDF15.Items.Add(item);
                cbxDF16.Items.Add(item);
            }
            // Writing is re-enabled only after every list is complete.
            Flag_FillCmb = true;
        }

        /// <summary>
        /// Empties all 16 signal selectors and all 16 filter selectors, so that refilling does not
        /// append to the old entries.
        /// </summary>
        private void ClearComboBoxItems()
        {
            cbxS1.Items.Clear(); cbxS2.Items.Clear(); cbxS3.Items.Clear(); cbxS4.Items.Clear();
            cbxS5.Items.Clear(); cbxS6.Items.Clear(); cbxS7.Items.Clear(); cbxS8.Items.Clear();
            cbxS9.Items.Clear(); cbxS10.Items.Clear(); cbxS11.Items.Clear(); cbxS12.Items.Clear();
            cbxS13.Items.Clear(); cbxS14.Items.Clear(); cbxS15.Items.Clear(); cbxS16.Items.Clear();

            cbxDF1.Items.Clear(); cbxDF2.Items.Clear(); cbxDF3.Items.Clear(); cbxDF4.Items.Clear();
            cbxDF5.Items.Clear(); cbxDF6.Items.Clear(); cbxDF7.Items.Clear(); cbxDF8.Items.Clear();
            cbxDF9.Items.Clear(); cbxDF10.Items.Clear(); cbxDF11.Items.Clear(); cbxDF12.Items.Clear();
            cbxDF13.Items.Clear(); cbxDF14.Items.Clear(); cbxDF15.Items.Clear(); cbxDF16.Items.Clear();
        }

        public void SetVisiableForDrive()
        {
        }
    }
}
