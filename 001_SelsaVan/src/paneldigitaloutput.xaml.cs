/*
 * Shows and edits up to eight drive digital outputs through SDO-style reads and writes made by one
 * BaseProtocol instance. Each output row has a function combobox, an on/off toggle, a force button
 * and an indicator. Their handlers patch a cached 16-bit word or a 32-bit mask and write it at
 * once. The host calls SetDriveFamily and SetDriveAxis, then EnterPanel, which fills the lists,
 * picks object indices and rows for the family, requests every object in vectData and starts a
 * one-second poll of 0x60fe subindex 1. Replies reach CheckFrameUsb through AddtoQueue and
 * UpdateChartData and are pushed back into the controls, while Init_Panel and Flag_FillCmb stop
 * handlers from writing during fill and load.
 */
namespace SelsaVan
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Timers;

    /// <summary>Interaction logic for paneldigitaloutput.xaml</summary>
    public partial class PanelDigitalOutput : UserControl, IPanel
    {
        /// <summary>
        /// Drive family code, compared with Global.NetworkType values. It has to be set before
        /// EnterPanel because the combobox list, the visible rows and the object indices all depend
        /// on it.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Per-axis index offset set by SetDriveAxis. Received indices are ANDed with its
        /// complement so that replies for an axis match the base indices held in vectData.
        /// </summary>
        private ushort IdxOffset = 0;

        /// <summary>
        /// Sends every read and write, and owns the send and receive queues that this panel exposes
        /// through IPanel.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Force mask for 0x60fe subindex 2, using bits 16 to 19 for outputs 1 to 4. It starts at
        /// zero and only the btForceS1 to btForceS4 handlers change it. Received frames and
        /// chkForceEn leave it untouched.
        /// </summary>
        private uint ValueDigitalMask;
        /// <summary>
        /// True between EnterPanel and ExitPanel; isPanelActive reports it.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// True from EnterPanel until the reply for 0x60fe subindex 2 is handled. While it is true,
        /// the force and enable handlers skip their writes, so controls set from the drive's values
        /// are not sent straight back.
        /// </summary>
        private bool Init_Panel = false;
        /// <summary>
        /// Static, so every instance of the panel shares it. It is false only while FillCombobox
        /// rebuilds the lists, and the selection handlers return without writing during that time.
        /// </summary>
        private static bool Flag_FillCmb = true;

        /// <summary>
        /// The constructor replaces this instance with a new timer that carries the Elapsed
        /// handler.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);

        /// <summary>
        /// Static list of output function names, copied from Drive_Output in FillCombobox. An
        /// item's position in this list is the function code written to the low byte of an output
        /// word.
        /// </summary>
        private static string[] Digital_Output = null;

        /// <summary>
        /// One object to read: its index, its subindex and its data size in bytes. ReadParameters
        /// uses the size to choose a byte, word or double-word read.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public Byte SubIdx;
            /// <summary>
            /// Size in bytes. ReadParameters reads only for 1, 2 or 4 and skips any other value.
            /// </summary>
            public UInt16 Lenght;
        }
        /// <summary>
        /// Entries 0 to 7 are the configuration words of outputs 1 to 8, entry 8 is 0x60fe subindex
        /// 1 and entry 9 is 0x60fe subindex 2. Their order is the order of the reads in
        /// ReadParameters.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[10];

        /// <summary>
        /// Fill for an indicator whose status bit is set. Both gradient stops share one color, so
        /// the fill looks solid.
        /// </summary>
        private LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        /// <summary>
        /// Fill for a cleared status bit. It is gray, and it is also the initial fill of every
        /// indicator.
        /// </summary>
        private LinearGradientBrush ColBrushRed = new LinearGradientBrush();
        /// <summary>
        /// Cached configuration word for each output. The low byte holds the combobox index, bit 15
        /// holds the toggle state, and bits 8 to 14 keep their last received value. Only the low 16
        /// bits are written.
        /// </summary>
        private UInt32[] ValueDigitalSetting = new UInt32[8];

        public PanelDigitalOutput()
        {
            this.InitializeComponent();

            // Forcing starts off: the force buttons cannot be used until chkForceEn is checked.
            chkForceEn.IsChecked = false;
            btForceS1.IsEnabled = false;
            btForceS2.IsEnabled = false;
            btForceS3.IsEnabled = false;
            btForceS4.IsEnabled = false;
            btForceS5.IsEnabled = false;
            btForceS6.IsEnabled = false;
            btForceS7.IsEnabled = false;
            btForceS8.IsEnabled = false;

            cbxS1.SelectedIndex = 0;
            // The indicators hold a reference to this brush object. The gradient stops added
            // further down change that same object, so the fill still shows gray.
            clS1.Fill = ColBrushRed;

            cbxS2.SelectedIndex = 0;
            clS2.Fill = ColBrushRed;

            cbxS3.SelectedIndex = 0;
            clS3.Fill = ColBrushRed;

            cbxS4.SelectedIndex = 0;
            clS4.Fill = ColBrushRed;

            cbxS5.SelectedIndex = 0;
            clS5.Fill = ColBrushRed;

            cbxS6.SelectedIndex = 0;
            clS6.Fill = ColBrushRed;

            cbxS7.SelectedIndex = 0;
            clS7.Fill = ColBrushRed;

            cbxS8.SelectedIndex = 0;
            clS8.Fill = ColBrushRed;

            ColBrushGreen.StartPoint = new Point(0, 0);
            ColBrushGreen.EndPoint = new Point(1, 1);
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0));
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));

            ColBrushRed.StartPoint = new Point(0, 0);
            ColBrushRed.EndPoint = new Point(1, 1);
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0));
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.3));

            // Replaces the timer created by the field initializer. This instance gets the Elapsed
            // handler, fires every 1000 ms and stays stopped until EnableTimer.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            timerReadPos.Enabled = false;

            // Length minus 2 covers entries 0 to 7, the word-sized output objects. Entries 8 and 9
            // are set up separately below.
            for (int i = 0; i < vectData.Length - 2; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }
            // Default indices for outputs 1 to 8. SetIndex overwrites them in EnterPanel according
            // to the drive family.
            vectData[0].Index = 0x2210;
            vectData[1].Index = 0x2211;
            vectData[2].Index = 0x2212;
            vectData[3].Index = 0x2213;
            vectData[4].Index = 0x2214;
            vectData[5].Index = 0x2215;
            vectData[6].Index = 0x2216;
            vectData[7].Index = 0x2217;
            vectData[8] = new _OBJECT_TUNINNG_();
            // Entries 8 and 9 address the same object. Subindex 1 carries the force states in bits
            // 16 to 23 and the status bits 24 to 31; subindex 2 carries the force mask.
            vectData[8].Index = 0x60fe;
            vectData[8].SubIdx = 1;
            vectData[8].Lenght = 4;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x60fe;
            vectData[9].SubIdx = 2;
            vectData[9].Lenght = 4;
        }

        /// <summary>
        /// The mask is 0x7FFF, so this clears bit 15 (the toggle bit) and every bit above it. For
        /// example, 0x18005 becomes 0x0005.
        /// </summary>
        private UInt32 ResetLastBit(UInt32 value)
        { return (UInt32)value & 0x7FFF; }

        /// <summary>
        /// Sets bit 15, the toggle bit; 0x0003 becomes 0x8003.
        /// </summary>
        private UInt32 SetLastBit(UInt32 value)
        { return (UInt32)value | 0x8000; }

        /// <summary>
        /// Clears the low byte (the function code) and every bit from 16 up, keeping bits 8 to 15;
        /// 0x8003 becomes 0x8000.
        /// </summary>
        private UInt32 ResetValue(UInt32 value)
        { return (UInt32)value & 0xFF00; }

        /// <summary>
        /// ORs param in without clearing anything, so ResetValue has to run first. After it, 0x8000
        /// with param 3 gives 0x8003.
        /// </summary>
        private UInt32 SetValue(UInt32 value, UInt32 param)
        { return (UInt32)value | param; }

        private UInt32 ResetBit(UInt32 value, Int32 bitpos)
        {
            // Math.Pow gives an exact power of two for positions 0 to 31, so the cast yields a
            // one-bit mask; position 16 gives 0x10000.
            UInt32 temp = (UInt32)Math.Pow(2, bitpos);
            return (UInt32)value & ~temp;
        }

        private UInt32 SetBit(UInt32 value, Int32 bitpos)
        {
            // Builds the same one-bit mask as ResetBit and ORs it in; SetBit(0, 17) returns
            // 0x20000.
            UInt32 temp = (UInt32)Math.Pow(2, bitpos);
            return (UInt32)value | temp;
        }

        /// <summary>
        /// No SynchronizingObject is set, so the timer raises Elapsed on a thread-pool thread. This
        /// handler only queues a read of 0x60fe subindex 1; the reply updates the force buttons and
        /// indicators in CheckFrameUsb.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // read data
            msg.ReadSdoDWord(vectData[8].Index, vectData[8].SubIdx);
        }

        private void EnableTimer()
        {
            // Called last in EnterPanel, after the initial reads are queued.
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        private void DisableTimer()
        {
            // Called by ExitPanel to stop polling. Reads that are already queued are not removed
            // here.
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

        private void btS1_Checked(object sender, RoutedEventArgs e)
        {
            // Turning output 1 on sets bit 15 of its cached word and writes the whole word, so the
            // function code in the low byte is sent again unchanged.
            ValueDigitalSetting[0] = SetLastBit(ValueDigitalSetting[0]);
            msg.WriteSdoWord(vectData[0].Index, 0, (UInt16)ValueDigitalSetting[0]);
        }

        private void btS1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears bit 15 and writes the word. Because ResetLastBit masks with 0x7FFF, any bits
            // above 15 are also dropped from the cache.
            ValueDigitalSetting[0] = ResetLastBit(ValueDigitalSetting[0]);
            msg.WriteSdoWord(vectData[0].Index, 0, (UInt16)ValueDigitalSetting[0]);
        }

        private void cbxS1_SelectionChanged(object sender, System.EventArgs e)
        {
            // The write is skipped while FillCombobox is clearing and refilling the lists.
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            // SelectedIndex -1, meaning no selection, cast to UInt32 sets every bit, so nothing is
            // written in that case.
            if (cmb.SelectedIndex < 0)
                return;
            // Example: a cached 0x8005 with index 3 selected becomes 0x8000, then 0x8003, which is
            // written to vectData[0].Index at subindex 0.
            ValueDigitalSetting[0] = ResetValue(ValueDigitalSetting[0]);
            ValueDigitalSetting[0] = SetValue(ValueDigitalSetting[0], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[0].Index, 0, (UInt16)ValueDigitalSetting[0]);
        }


        /// <summary>
        /// Rebuilds the full force state from all eight buttons on each change, with bit 16 for
        /// output 1 up to bit 23 for output 8. With outputs 1 and 3 forced, the value is 0x050000.
        /// </summary>
        private void btForce_Changed(object sender, RoutedEventArgs e)
        {
            UInt32 Override = 0;
            if (btForceS1.IsChecked == true)
            {
                Override |= (1 << 16);
                btForceS1.Content = "ON";
            }
            else
            {
                btForceS1.Content = "OFF";
            }
            if (btForceS2.IsChecked == true)
            {
                Override |= (1 << 17);
                btForceS2.Content = "ON";
            }
            else
            {
                btForceS2.Content = "OFF";
            }
            if (btForceS3.IsChecked == true)
            {
                Override |= (1 << 18);
                btForceS3.Content = "ON";
            }
            else
            {
                btForceS3.Content = "OFF";
            }
            if (btForceS4.IsChecked == true)
            {
                Override |= (1 << 19);
                btForceS4.Content = "ON";
            }
            else
            {
                btForceS4.Content = "OFF";
            }
            if (btForceS5.IsChecked == true)
            {
                Override |= (1 << 20);
                btForceS5.Content = "ON";
            }
            else
            {
                btForceS5.Content = "OFF";
            }
            if (btForceS6.IsChecked == true)
            {
                Override |= (1 << 21);
                btForceS6.Content = "ON";
            }
            else
            {
                btForceS6.Content = "OFF";
            }
            if (btForceS7.IsChecked == true)
            {
                Override |= (1 << 22);
                btForceS7.Content = "ON";
            }
            else
            {
                btForceS7.Content = "OFF";
            }
            if (btForceS8.IsChecked == true)
            {
                Override |= (1 << 23);
                btForceS8.Content = "ON";
            }
            else
            {
                btForceS8.Content = "OFF";
            }
            // During panel entry the buttons are set from the drive's reply, so a write here would
            // echo that state back. The write waits until Init_Panel is cleared.
            if (Init_Panel == false)
                msg.WriteSdoDWord(0x60fe, 1, Override);
        }

        private void btForceS1_Checked(object sender, RoutedEventArgs e)
        {
            // Adds output 1 (bit 16) to the force mask and writes the whole mask to 0x60fe
            // subindex 2.
            ValueDigitalMask = SetBit(ValueDigitalMask, 16);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btForceS1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Removes bit 16 and writes the mask. The other bits keep the values this panel last
            // wrote, not values read from the drive.
            ValueDigitalMask = ResetBit(ValueDigitalMask, 16);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btS2_Checked(object sender, RoutedEventArgs e)
        {
            // Same scheme as output 1, using ValueDigitalSetting[1] and the index in vectData[1].
            ValueDigitalSetting[1] = SetLastBit(ValueDigitalSetting[1]);
            msg.WriteSdoWord(vectData[1].Index, 0, (UInt16)ValueDigitalSetting[1]);
        }

        private void btS2_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[1] = ResetLastBit(ValueDigitalSetting[1]);
            msg.WriteSdoWord(vectData[1].Index, 0, (UInt16)ValueDigitalSetting[1]);
        }

        private void cbxS2_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            // Only the low byte of output 2's word changes; bit 15 and bits 8 to 14 are kept.
            ValueDigitalSetting[1] = ResetValue(ValueDigitalSetting[1]);
            ValueDigitalSetting[1] = SetValue(ValueDigitalSetting[1], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[1].Index, 0, (UInt16)ValueDigitalSetting[1]);
        }

        private void btForceS2_Checked(object sender, RoutedEventArgs e)
        {
            // Output 2 uses bit 17 of the same mask.
            ValueDigitalMask = SetBit(ValueDigitalMask, 17);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btForceS2_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 17);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btS3_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[2] = SetLastBit(ValueDigitalSetting[2]);
            msg.WriteSdoWord(vectData[2].Index, 0, (UInt16)ValueDigitalSetting[2]);
        }

        private void btS3_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[2] = ResetLastBit(ValueDigitalSetting[2]);
            msg.WriteSdoWord(vectData[2].Index, 0, (UInt16)ValueDigitalSetting[2]);
        }

        private void cbxS3_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            ValueDigitalSetting[2] = ResetValue(ValueDigitalSetting[2]);
            ValueDigitalSetting[2] = SetValue(ValueDigitalSetting[2], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[2].Index, 0, (UInt16)ValueDigitalSetting[2]);
        }

        private void btForceS3_Checked(object sender, RoutedEventArgs e)
        {
            // Output 3 uses bit 18 of the mask.
            ValueDigitalMask = SetBit(ValueDigitalMask, 18);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btForceS3_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 18);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btS4_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[3] = SetLastBit(ValueDigitalSetting[3]);
            msg.WriteSdoWord(vectData[3].Index, 0, (UInt16)ValueDigitalSetting[3]);
        }

        private void btS4_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[3] = ResetLastBit(ValueDigitalSetting[3]);
            msg.WriteSdoWord(vectData[3].Index, 0, (UInt16)ValueDigitalSetting[3]);
        }

        private void cbxS4_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            ValueDigitalSetting[3] = ResetValue(ValueDigitalSetting[3]);
            // For output 4, index 2 on a word of 0x0007 gives 0x0002.
            ValueDigitalSetting[3] = SetValue(ValueDigitalSetting[3], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[3].Index, 0, (UInt16)ValueDigitalSetting[3]);
        }

        private void btForceS4_Checked(object sender, RoutedEventArgs e)
        {
            // Output 4 uses bit 19, the highest mask bit these handlers touch.
            ValueDigitalMask = SetBit(ValueDigitalMask, 19);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btForceS4_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 19);
            msg.WriteSdoDWord(0x60fe, 2, ValueDigitalMask);
        }

        private void btS5_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[4] = SetLastBit(ValueDigitalSetting[4]);
            msg.WriteSdoWord(vectData[4].Index, 0, (UInt16)ValueDigitalSetting[4]);
        }

        private void btS5_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[4] = ResetLastBit(ValueDigitalSetting[4]);
            msg.WriteSdoWord(vectData[4].Index, 0, (UInt16)ValueDigitalSetting[4]);
        }

        private void cbxS5_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            ValueDigitalSetting[4] = ResetValue(ValueDigitalSetting[4]);
            // Output 5 writes to vectData[4].Index, which is 0x220E under LEXIUMET and 0x2214
            // otherwise.
            ValueDigitalSetting[4] = SetValue(ValueDigitalSetting[4], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[4].Index, 0, (UInt16)ValueDigitalSetting[4]);
        }

        private void btForceS5_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS5_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btS6_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[5] = SetLastBit(ValueDigitalSetting[5]);
            msg.WriteSdoWord(vectData[5].Index, 0, (UInt16)ValueDigitalSetting[5]);
        }

        private void btS6_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[5] = ResetLastBit(ValueDigitalSetting[5]);
            msg.WriteSdoWord(vectData[5].Index, 0, (UInt16)ValueDigitalSetting[5]);
        }

        private void cbxS6_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            ValueDigitalSetting[5] = ResetValue(ValueDigitalSetting[5]);
            ValueDigitalSetting[5] = SetValue(ValueDigitalSetting[5], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[5].Index, 0, (UInt16)ValueDigitalSetting[5]);
        }

        private void btForceS6_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS6_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btS7_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[6] = SetLastBit(ValueDigitalSetting[6]);
            msg.WriteSdoWord(vectData[6].Index, 0, (UInt16)ValueDigitalSetting[6]);
        }

        private void btS7_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[6] = ResetLastBit(ValueDigitalSetting[6]);
            msg.WriteSdoWord(vectData[6].Index, 0, (UInt16)ValueDigitalSetting[6]);
        }

        private void cbxS7_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            ValueDigitalSetting[6] = ResetValue(ValueDigitalSetting[6]);
            ValueDigitalSetting[6] = SetValue(ValueDigitalSetting[6], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[6].Index, 0, (UInt16)ValueDigitalSetting[6]);
        }

        private void btForceS7_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS7_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btS8_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[7] = SetLastBit(ValueDigitalSetting[7]);
            msg.WriteSdoWord(vectData[7].Index, 0, (UInt16)ValueDigitalSetting[7]);
        }

        private void btS8_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[7] = ResetLastBit(ValueDigitalSetting[7]);
            msg.WriteSdoWord(vectData[7].Index, 0, (UInt16)ValueDigitalSetting[7]);
        }

        private void cbxS8_SelectionChanged(object sender, System.EventArgs e)
        {
            if (Flag_FillCmb == false)
                return;
            ComboBox cmb = (ComboBox)sender;
            if (cmb.SelectedIndex < 0)
                return;
            ValueDigitalSetting[7] = ResetValue(ValueDigitalSetting[7]);
            ValueDigitalSetting[7] = SetValue(ValueDigitalSetting[7], (UInt32)cmb.SelectedIndex);
            msg.WriteSdoWord(vectData[7].Index, 0, (UInt16)ValueDigitalSetting[7]);
        }

        private void btForceS8_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS8_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void chkForceEn_Checked(object sender, RoutedEventArgs e)
        {
            // Turns on the eight force buttons and writes 0xFF0000 (mask bits 16 to 23 for all
            // eight outputs) to 0x60fe subindex 2. ValueDigitalMask is not updated, so the next
            // btForceS1 to btForceS4 change writes a mask built only from that field's own bits.
            btForceS1.IsEnabled = true;
            btForceS2.IsEnabled = true;
            btForceS3.IsEnabled = true;
            btForceS4.IsEnabled = true;
            btForceS5.IsEnabled = true;
            btForceS6.IsEnabled = true;
            btForceS7.IsEnabled = true;
            btForceS8.IsEnabled = true;
            // When CheckFrameUsb checks this box from the drive's reply, Init_Panel is still true,
            // so nothing is written back.
            if (Init_Panel == false)
                msg.WriteSdoDWord(0x60fe, 2, 0xFF0000);
        }

        private void chkForceEn_Unchecked(object sender, RoutedEventArgs e)
        {
            btForceS1.IsEnabled = false;
            btForceS2.IsEnabled = false;
            btForceS3.IsEnabled = false;
            btForceS4.IsEnabled = false;
            btForceS5.IsEnabled = false;
            btForceS6.IsEnabled = false;
            btForceS7.IsEnabled = false;
            btForceS8.IsEnabled = false;
            // Clears the whole mask on subindex 2. As when checking, this is skipped while
            // Init_Panel is true.
            if (Init_Panel == false)
                msg.WriteSdoDWord(0x60fe, 2, 0x00);
        }

        private void SetForce()
        {
            // Builds force bits for outputs 1 to 4 only (bits 16 to 19), colors those buttons
            // green or light gray, and writes to 0x60fe subindex 1 without checking Init_Panel.
            // Outputs 5 to 8 are always sent as 0 by this method.
            UInt32 Override = 0;
            if (btForceS1.IsChecked == true)
            {
                Override |= (1 << 16);
                btForceS1.Content = "ON";
                btForceS1.Background = Brushes.Green;
            }
            else
            {
                btForceS1.Content = "OFF";
                btForceS1.Background = Brushes.LightGray;
            }

            if (btForceS2.IsChecked == true)
            {
                Override |= (1 << 17);
                btForceS2.Content = "ON";
                btForceS2.Background = Brushes.Green;
            }
            else
            {
                btForceS2.Content = "OFF";
                btForceS2.Background = Brushes.LightGray;
            }

            if (btForceS3.IsChecked == true)
            {
                Override |= (1 << 18);
                btForceS3.Content = "ON";
                btForceS3.Background = Brushes.Green;
            }
            else
            {
                btForceS3.Content = "OFF";
                btForceS3.Background = Brushes.LightGray;
            }

            if (btForceS4.IsChecked == true)
            {
                Override |= (1 << 19);
                btForceS4.Content = "ON";
                btForceS4.Background = Brushes.Green;
            }
            else
            {
                btForceS4.Content = "OFF";
                btForceS4.Background = Brushes.LightGray;
            }
            msg.WriteSdoDWord(0x60fe, 1, Override);
        }

        /// <summary>
        /// 0x1010 subindex 1 is the CANopen store-parameters entry; writing this signature asks the
        /// drive to keep its current settings.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            // ASCII "save"
            msg.WriteSdoDWord(0x1010, 1, 0x65766173);
        }

        private void btRestore_Click(object sender, RoutedEventArgs e)
        {
        }

        // interfaccia per pannello
        // invia frame sulla seriale
        public FRAMEUSB DeQueueData()
        {
            // Hands the next outgoing frame from msg to the caller, which sends it.
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            // The frame is handed to msg, then the whole receive queue is drained at once, so the
            // controls update during this call on the caller's thread.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and byte count are byte-swapped before use. SubIndex is a single byte and
            // needs no swap.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            Byte SubIndex = frame.sd.SubIndex;
            UInt16 NumBytes = msg.SWAP16(frame.sd.NumberofBytes);

            // Example: for axis 1 the offset is 0x0800, and a reply for 0x2A10 masks to 0x2210,
            // output 1.
            Index &= (UInt16)(~IdxOffset);
            // frame dati risposta a richiesta
            if (frame.sd.ProtocolCtrl != 0)
                return;
            // Both index sets are matched whatever the family: 0x220A to 0x220E for outputs 1 to
            // 5, and 0x2210 to 0x2217 for outputs 1 to 8.
            switch (Index)
            {
                case 0x220A:
                    // The word is cached before the combobox and the toggle are set, so any
                    // handler these assignments raise rebuilds its word from the received value.
                    // The low byte selects the function and bit 15 sets the toggle; for example,
                    // 0x8004 selects item 4 and checks btS1.
                    ValueDigitalSetting[0] = msg.SWAP16(frame.sd.DataWord);
                    cbxS1.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS1.IsChecked = true;
                    else
                        btS1.IsChecked = false;
                    break;
                case 0x220B:
                    ValueDigitalSetting[1] = msg.SWAP16(frame.sd.DataWord);
                    cbxS2.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS2.IsChecked = true;
                    else
                        btS2.IsChecked = false;
                    break;
                case 0x220C:
                    ValueDigitalSetting[2] = msg.SWAP16(frame.sd.DataWord);
                    cbxS3.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS3.IsChecked = true;
                    else
                        btS3.IsChecked = false;
                    break;
                case 0x220D:
                    ValueDigitalSetting[3] = msg.SWAP16(frame.sd.DataWord);
                    cbxS4.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS4.IsChecked = true;
                    else
                        btS4.IsChecked = false;
                    break;
                case 0x220E:
                    ValueDigitalSetting[4] = msg.SWAP16(frame.sd.DataWord);
                    cbxS5.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS5.IsChecked = true;
                    else
                        btS5.IsChecked = false;
                    break;
                case 0x2210:
                    // Handled the same way as 0x220A, for output 1's default index.
                    ValueDigitalSetting[0] = msg.SWAP16(frame.sd.DataWord);
                    cbxS1.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS1.IsChecked = true;
                    else
                        btS1.IsChecked = false;
                    break;
                case 0x2211:
                    ValueDigitalSetting[1] = msg.SWAP16(frame.sd.DataWord);
                    cbxS2.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS2.IsChecked = true;
                    else
                        btS2.IsChecked = false;
                    break;
                case 0x2212:
                    ValueDigitalSetting[2] = msg.SWAP16(frame.sd.DataWord);
                    cbxS3.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS3.IsChecked = true;
                    else
                        btS3.IsChecked = false;
                    break;
                case 0x2213:
                    ValueDigitalSetting[3] = msg.SWAP16(frame.sd.DataWord);
                    cbxS4.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS4.IsChecked = true;
                    else
                        btS4.IsChecked = false;
                    break;
                case 0x2214:
                    ValueDigitalSetting[4] = msg.SWAP16(frame.sd.DataWord);
                    cbxS5.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS5.IsChecked = true;
                    else
                        btS5.IsChecked = false;
                    break;
                case 0x2215:
                    ValueDigitalSetting[5] = msg.SWAP16(frame.sd.DataWord);
                    cbxS6.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS6.IsChecked = true;
                    else
                        btS6.IsChecked = false;
                    break;
                case 0x2216:
                    ValueDigitalSetting[6] = msg.SWAP16(frame.sd.DataWord);
                    cbxS7.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS7.IsChecked = true;
                    else
                        btS7.IsChecked = false;
                    break;
                case 0x2217:
                    ValueDigitalSetting[7] = msg.SWAP16(frame.sd.DataWord);
                    cbxS8.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xff);
                    if ((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000)
                        btS8.IsChecked = true;
                    else
                        btS8.IsChecked = false;
                    break;
                case 0x60fe:
                    if (SubIndex == 1)
                    {
                        // Example: 0x01030000 marks outputs 1 and 2 as forced (bits 16 and 17) and
                        // lights output 1 (bit 24).
                        UInt32 temp = msg.SWAP32(frame.sd.DataDWord);
                        // POSITIVE REGISTER 16 bit HIGH
                        UInt32 value = ((temp & 0x010000) >> 16);
                        // Each masked bit is shifted down to 0 or 1; only zero versus non-zero
                        // matters.
                        if (value != 0)
                        {
                            btForceS1.IsChecked = true;
                            btForceS1.Content = "ON";
                        }
                        else
                        {
                            btForceS1.IsChecked = false;
                            btForceS1.Content = "OFF";
                        }

                        value = ((temp & 0x020000) >> 17);
                        if (value != 0)
                        {
                            btForceS2.IsChecked = true;
                            btForceS2.Content = "ON";
                        }
                        else
                        {
                            btForceS2.IsChecked = false;
                            btForceS2.Content = "OFF";
                        }

                        value = ((temp & 0x040000) >> 18);
                        if (value != 0)
                        {
                            btForceS3.IsChecked = true;
                            btForceS3.Content = "ON";
                        }
                        else
                        {
                            btForceS3.IsChecked = false;
                            btForceS3.Content = "OFF";
                        }

                        value = ((temp & 0x080000) >> 19);
                        if (value != 0)
                        {
                            btForceS4.IsChecked = true;
                            btForceS4.Content = "ON";
                        }
                        else
                        {
                            btForceS4.IsChecked = false;
                            btForceS4.Content = "OFF";
                        }

                        value = ((temp & 0x100000) >> 20);
                        if (value != 0)
                        {
                            btForceS5.IsChecked = true;
                            btForceS5.Content = "ON";
                        }
                        else
                        {
                            btForceS5.IsChecked = false;
                            btForceS5.Content = "OFF";
                        }

                        value = ((temp & 0x200000) >> 21);
                        if (value != 0)
                        {
                            btForceS6.IsChecked = true;
                            btForceS6.Content = "ON";
                        }
                        else
                        {
                            btForceS6.IsChecked = false;
                            btForceS6.Content = "OFF";
                        }

                        value = ((temp & 0x400000) >> 22);
                        if (value != 0)
                        {
                            btForceS7.IsChecked = true;
                            btForceS7.Content = "ON";
                        }
                        else
                        {
                            btForceS7.IsChecked = false;
                            btForceS7.Content = "OFF";
                        }

                        value = ((temp & 0x800000) >> 23);
                        if (value != 0)
                        {
                            btForceS8.IsChecked = true;
                            btForceS8.Content = "ON";
                        }
                        else
                        {
                            btForceS8.IsChecked = false;
                            btForceS8.Content = "OFF";
                        }
                        // STATUS REGISTER
                        value = ((temp & 0x1000000) >> 24);
                        if (value != 0)
                        {
                            clS1.Fill = ColBrushGreen;
                        }
                        else
                            clS1.Fill = ColBrushRed;
                        value = ((temp & 0x2000000) >> 25);
                        if (value != 0)
                        {
                            clS2.Fill = ColBrushGreen;
                        }
                        else
                            clS2.Fill = ColBrushRed;
                        value = ((temp & 0x4000000) >> 26);
                        if (value != 0)
                        {
                            clS3.Fill = ColBrushGreen;
                        }
                        else
                            clS3.Fill = ColBrushRed;
                        value = ((temp & 0x8000000) >> 27);
                        if (value != 0)
                        {
                            clS4.Fill = ColBrushGreen;
                        }
                        else
                            clS4.Fill = ColBrushRed;
                        value = ((temp & 0x10000000) >> 28);
                        if (value != 0)
                        {
                            clS5.Fill = ColBrushGreen;
                        }
                        else
                            clS5.Fill = ColBrushRed;
                        value = ((temp & 0x20000000) >> 29);
                        if (value != 0)
                        {
                            clS6.Fill = ColBrushGreen;
                        }
                        else
                            clS6.Fill = ColBrushRed;
                        value = ((temp & 0x40000000) >> 30);
                        if (value != 0)
                        {
                            clS7.Fill = ColBrushGreen;
                        }
                        else
                            clS7.Fill = ColBrushRed;
                        // Bit 31 fits in the unsigned value, so this shift also yields 0 or 1.
                        value = ((temp & 0x80000000) >> 31);
                        if (value != 0)
                        {
                            clS8.Fill = ColBrushGreen;
                        }
                        else
                            clS8.Fill = ColBrushRed;
                    }
                    else if (SubIndex == 2)
                    {
                        // Subindex 2 is applied once per EnterPanel: it is ignored unless
                        // Init_Panel is set, and handling it clears Init_Panel. After that, the
                        // force handlers write again.
                        if (Init_Panel == false)
                            return;
                        UInt32 temp = msg.SWAP32(frame.sd.DataDWord);
                        // Mask byte 0xff (all eight outputs) or 0x7f (outputs 1 to 7) counts as
                        // forcing enabled. Any other value, such as 0x0f, unchecks chkForceEn.
                        UInt32 value = ((temp & 0xff0000) >> 16);
                        if ((value == 0xff) || (value == 0x7f))
                        {
                            chkForceEn.IsChecked=true;
                        }
                        else
                        {
                            chkForceEn.IsChecked = false;

                        }
                        // ReadParameters requests subindex 1 before subindex 2. If the replies
                        // arrive in that order, the force buttons are set while writes are still
                        // suppressed.
                        Init_Panel = false;
                    }
                    break;
                case 0x220F:
                    // 0x220F is matched here only to be ignored.
                    break;
                default:
                    // frame non correlato a pannello
                    break;
            }
        }

        void ReadParameters()
        {
            // Queues one read per vectData entry in array order, with the size taken from Lenght.
            // Under LEXIUMET, entries 5 to 7 hold index 0 after SetIndex and are read as words
            // too.
            for (Int32 k = 0; k < vectData.Length; k++)
            {
                if (vectData[k].Lenght == 1)
                    msg.ReadSdoByte(vectData[k].Index, vectData[k].SubIdx);
                else if (vectData[k].Lenght == 2)
                    msg.ReadSdoWord(vectData[k].Index, vectData[k].SubIdx);
                else if (vectData[k].Lenght == 4)
                    msg.ReadSdoDWord(vectData[k].Index, vectData[k].SubIdx);
            }

        }
        // inteface for UI
        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Only requests every object again; it does not start the timer or set Init_Panel.
        /// </summary>
        public void ShowCmdPanel()
        {
            // send request data
            ReadParameters();
        }

        /// <summary>
        /// Handles queued frames one at a time in queue order, while holding msg.lockObj for the
        /// whole drain, including the control updates.
        /// </summary>
        public void UpdateChartData()
        {
            // check received frame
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
            // Order matters here. The lists are filled before any reply can set SelectedIndex, and
            // Init_Panel is raised before replies arrive. SetIndex runs before ReadParameters so
            // the reads use the family's indices, and polling starts last.
            FillCombobox();
            Init_Panel = true;
            SetVisiableForDrive();
            SetIndex();
            isActive = true;
            ReadParameters();
            EnableTimer();
        }

        public void ExitPanel()
        {
            // Marks the panel inactive and stops polling. Init_Panel and the cached values are
            // left as they are.
            isActive = false;
            // stop
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(UInt16 index)
        {
            // Masks the axis offset the same way as CheckFrameUsb, then compares against all ten
            // entries. Entries 8 and 9 hold 0x60fe whatever the family.
            index &= (UInt16)(~IdxOffset);
            for (int index_obj = 0; index_obj < vectData.Length; index_obj++)
            {
                if (index == vectData[index_obj].Index)
                    return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            // Only stores the code; it takes effect at the next EnterPanel.
            nDrvFamily = drvType;
        }
        public void SetDriveAxis(UInt16 numAxis, String Axis)
        {
            // Each axis adds 0x800: axis 1 gives 0x0800 and axis 2 gives 0x1000. The product is
            // cast to 16 bits, so axis 32 wraps to 0.
            IdxOffset = (UInt16)(numAxis * 2048);
        }

        public void SetIndex()
        {
            // LEXIUMET uses 0x220A to 0x220E for outputs 1 to 5 and sets entries 5 to 7 to 0.
            // Every other family uses 0x2210 to 0x2217. Entries 8 and 9 are not touched.
            if (nDrvFamily == (UInt16)Global.NetworkType.LEXIUMET)
            {
                vectData[0].Index = 0x220A;
                vectData[1].Index = 0x220B;
                vectData[2].Index = 0x220C;
                vectData[3].Index = 0x220D;
                vectData[4].Index = 0x220E;
                vectData[5].Index = 0x0;
                vectData[6].Index = 0x0;
                vectData[7].Index = 0x0;
            }
            else
            {
                vectData[0].Index = 0x2210;
                vectData[1].Index = 0x2211;
                vectData[2].Index = 0x2212;
                vectData[3].Index = 0x2213;
                vectData[4].Index = 0x2214;
                vectData[5].Index = 0x2215;
                vectData[6].Index = 0x2216;
                vectData[7].Index = 0x2217;
            }
        }

        private void FillCombobox()
        {
            // Flag_FillCmb is false while the lists are cleared (which leaves no selection) and
            // refilled, so none of this is written to the drive.
            Flag_FillCmb = false;
            ClearComboBoxItems();
            switch (nDrvFamily)
            {
                // These families get the 12 names from Drive_Output.L7NH, and Array.Copy needs
                // that source to hold at least 12 entries. Every other family takes 24 names from
                // L7P.
                case (UInt16)Global.NetworkType.CAN:
                case (UInt16)Global.NetworkType.ECAT:
                case (UInt16)Global.NetworkType.CIA402:
                case (UInt16)Global.NetworkType.ANOPROFINET:
                case (UInt16)Global.NetworkType.RS485:
                case (UInt16)Global.NetworkType.CCLINK:
                case (UInt16)Global.NetworkType.ECATO2O:
                    Digital_Output = new string[12];
                    Array.Copy(Drive_Output.L7NH, Digital_Output, 12);
                    break;
                default:
                    Digital_Output = new string[24];
                    Array.Copy(Drive_Output.L7P, Digital_Output, 24);
                    break;
            }
            // All eight comboboxes get the same list, so an item's index means the same function
            // code on every output.
            foreach (var s in Digital_Output)
            {
                cbxS1.Items.Add(s);
                cbxS2.Items.Add(s);
                cbxS3.Items.Add(s);
                cbxS4.Items.Add(s);
                cbxS5.Items.Add(s);
                cbxS6.Items.Add(s);
                cbxS7.Items.Add(s);
                cbxS8.Items.Add(s);
            }
            // From here on the selection handlers write again, including when replies set
            // SelectedIndex.
            Flag_FillCmb = true;
        }

        private void ClearComboBoxItems()
        {
            // Called only from FillCombobox, while Flag_FillCmb is false.
            cbxS1.Items.Clear();
            cbxS2.Items.Clear();
            cbxS3.Items.Clear();
            cbxS4.Items.Clear();
            cbxS5.Items.Clear();
            cbxS6.Items.Clear();
            cbxS7.Items.Clear();
            cbxS8.Items.Clear();
        }

        public void SetVisiableForDrive()
        { // gestione diversa per altre famiglie di azionamenti
            // Output i uses OutGrid row i+1; a height of 24 pixels shows it and 0 hides it.
            // OutGrid needs at least nine rows, and row 0 is never changed. A family with no case
            // here keeps the heights it had.
            switch (nDrvFamily)
            {
                // CAN shows outputs 1 and 2, as ANOMECH does; RS485 and ECATO2O show three
                // outputs.
                case (UInt16)Global.NetworkType.CAN:
                    for (Int32 i = 0; i < 2; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 2; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.RS485:
                    for (Int32 i = 0; i < 3; i++)
                      OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 3; i < 8; i++)
                      OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.ECAT:
                case (UInt16)Global.NetworkType.CCLINK:
                case (UInt16)Global.NetworkType.EIP:
                    for (Int32 i = 0; i < 4; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 4; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                // PNT shows all eight rows, and ANODRV below hides all of them.
                case (UInt16)Global.NetworkType.PNT:
                    for (Int32 i = 0; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.CIA402:
                case (UInt16)Global.NetworkType.ANOPROFINET:
                    for (Int32 i = 0; i < 4; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 4; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.ANOMECH:
                    for (Int32 i = 0; i < 2; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 2; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.ANODRV:
                    for (Int32 i = 0; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.LEXIUMET:
                    // The five rows match the five indices SetIndex gives LEXIUMET.
                    for (Int32 i = 0; i < 5; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 5; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case (UInt16)Global.NetworkType.ECATO2O:
                    for (Int32 i = 0; i < 3; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24, GridUnitType.Pixel);
                    for (Int32 i = 3; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0, GridUnitType.Pixel);
                    break;
            }
        }
    }
}
