/*
 * Shows a reusable dialog for editing one motor encoder's settings and packs them into a single
 * 32-bit word, MotorEncoderConfig, whose bit layout depends on the encoder type. The caller fills
 * the public fields (Enc_Type, EncoderST, MotorEncoderConfig, CyclePerRev) and then calls
 * EnterPanel, which shows the panels for that type and loads the word into the controls. Every
 * later edit to a text box, radio button, check box or combo rebuilds the word through
 * SetMotorEncoderConfig and shows it as decimal and hex. OK raises evtClosePanel so the owner can
 * read the fields back, and closing only hides the window unless SetKillWindow(true) was called
 * first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelEncConfigPopup.xaml
    /// </summary>
    public partial class PanelEncConfigPopUp : Window
    {
        /// <summary>
        /// Only the text before the first comma selects the layout, so a value such as "SSI, extra"
        /// is treated as "SSI".
        /// </summary>
        public string Enc_Type = "";
        /// <summary>
        /// Set by RefreshVisible and switched on by both SetMotorEncoderConfig and
        /// GetMotorEncoderConfig, so RefreshVisible must run before either.
        /// </summary>
        string Selected_Enc = "";
        /// <summary>
        /// Single-turn count; the ST bit box holds its base-2 exponent, so it is expected to be a
        /// power of two (17 bits gives 131072).
        /// </summary>
        public uint EncoderST;
        /// <summary>
        /// Packed configuration word whose field positions differ per encoder type; it is rebuilt
        /// from the controls after each edit.
        /// </summary>
        public uint MotorEncoderConfig;
        /// <summary>
        /// Only read and written for the "Sinusoidal" and "Analog hall" types.
        /// </summary>
        public UInt16 CyclePerRev;

        public bool isKillingWindow = false;

        bool isActive = false;
        
        public event EventHandler evtClosePanel;

        public PanelEncConfigPopUp()
        {
            InitializeComponent();
            Closing += Window_Closing;
            // Combos below are filled by index, and SelectedIndex is the value packed into the
            // word, not the displayed text.
            txtSTbit.SetRangeDWord(0, 0, 0, 32);
            txtMTbit.SetRangeDWord(0, 0, 0, 32);
            txtCyclePerRev.SetRangeWord(0, 0, 0, 65535);
            txtEncST.SetRangeDWord(0, 0, 0, UInt32.MaxValue);

            // Eight entries "0 bit" to "7 bit" make each SelectedIndex equal its bit count and fit
            // the 3-bit fields these combos are packed into.
            for(int i = 0; i < 8; i++)
            {
                string data = i.ToString() + " bit";
                cmbAlignBit.Items.Add(data);
                cmbDummyBit.Items.Add(data);
                cmbDummyLSBBit.Items.Add(data);
            }

            // Index 0 means no filter and indices 1 to 10 pick a cutoff, so the stored debounce
            // value ranges 0 to 10 and fits the 4-bit mask used when reading it back.
            cmbDebounce.Items.Add("No filter");
            cmbDebounce.Items.Add("fc : 5.00 [Mhz]");
            cmbDebounce.Items.Add("fc : 3.33 [Mhz]");
            cmbDebounce.Items.Add("fc : 2.50 [Mhz]");
            cmbDebounce.Items.Add("fc : 2.00 [Mhz]");
            cmbDebounce.Items.Add("fc : 1.67 [Mhz]");
            cmbDebounce.Items.Add("fc : 1.43 [Mhz]");
            cmbDebounce.Items.Add("fc : 1.25 [Mhz]");
            cmbDebounce.Items.Add("fc : 1.00 [Mhz]");
            cmbDebounce.Items.Add("fc : 0.83 [Mhz]");
            cmbDebounce.Items.Add("fc : 0.71 [Mhz]");

            // For the resolver combos only the index (0 to 3) is stored, not the number shown.
            cmbResolverCycle.Items.Add("1");
            cmbResolverCycle.Items.Add("2");
            cmbResolverCycle.Items.Add("3");
            cmbResolverCycle.Items.Add("4");

            cmbExcitationFreq.Items.Add("20");
            cmbExcitationFreq.Items.Add("16");
            cmbExcitationFreq.Items.Add("10");
            cmbExcitationFreq.Items.Add("8");

            
            // Each clock entry is half the previous one, and the index 0 to 7 is packed into a
            // 3-bit field for SSI.
            cmbClockRate.Items.Add("10 Mhz");
            cmbClockRate.Items.Add("5 Mhz");
            cmbClockRate.Items.Add("2.5 Mhz");
            cmbClockRate.Items.Add("1.25 Mhz");
            cmbClockRate.Items.Add("625 Khz");
            cmbClockRate.Items.Add("312.5 Khz");
            cmbClockRate.Items.Add("156.25 Khz");
            cmbClockRate.Items.Add("78.125 Khz");

        }

        /// <summary>
        /// The caller must set the public fields before this call; the order matters because
        /// RefreshVisible sets Selected_Enc, which GetMotorEncoderConfig needs to decode the word.
        /// </summary>
        public void EnterPanel()
        {
            txtEncType.Text = Enc_Type;
            txtEncST.tb.Text = EncoderST.ToString();
            RefreshVisible(Enc_Type);
            GetMotorEncoderConfig();
            isActive = true;
        }


        void RefreshVisible(string enc_Type)
        {
            // Collapsing everything first means an unrecognised or empty type leaves no option
            // panels showing.
            HiddenAllItem();

            Selected_Enc = enc_Type.Split(',')[0].Trim();

            switch (Selected_Enc)
            {
                case "Quadrature":
                    stpDebounce.Visibility = Visibility.Visible;
                    break;

                case "BiSS":
                    stpSTbit.Visibility = stpMTbit.Visibility = stpAlignBit.Visibility
                    = stpBiSS.Visibility = stpBitPolarity.Visibility = stpBitPos.Visibility = stpErrBitPos.Visibility = Visibility.Visible;
                    break;

                case "Sinusoidal":
                case "Analog hall":
                    stpCyclePerRev.Visibility = stpDebounce.Visibility = Visibility.Visible;
                    break;

                case "SSI":
                    stpSTbit.Visibility = stpMTbit.Visibility = stpAlignBit.Visibility
                    = stpClkRate.Visibility = stpCoding.Visibility = stpIgnoreBit.Visibility = Visibility.Visible;
                    break;

                case "Panasonic":
                case "Tamagawa":
                case "Nikon/Sanyo":
                    stpSTbit.Visibility = stpMTbit.Visibility = stpDummyBit.Visibility = stpBattBit.Visibility = Visibility.Visible;
                    break;

                case "EnDat":
                    stpSTbit.Visibility = stpMTbit.Visibility = stpDummyBit.Visibility = stpCmdVer.Visibility = Visibility.Visible;
                    break;

                case "Resolver":
                    stpResolverCycle.Visibility = stpExcitationFreq.Visibility = Visibility.Visible;
                    break;

                case "BiSS converter(sinusoidal)":
                case "BiSS converter(analog hall)":
                    stpCyclePerRev.Visibility = stpDebounce.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Also collapses stpExErrBit and stpLSBBit, which no case in RefreshVisible makes visible
        /// again.
        /// </summary>
        void HiddenAllItem()
        {
            stpCyclePerRev.Visibility      = stpDebounce.Visibility 
                = stpSTbit.Visibility      = stpMTbit.Visibility      = stpAlignBit.Visibility
                = stpBiSS.Visibility       = stpBitPolarity.Visibility= stpBitPos.Visibility = stpErrBitPos.Visibility
                = stpClkRate.Visibility    = stpCoding.Visibility     = stpIgnoreBit.Visibility = stpExErrBit.Visibility
                = stpDummyBit.Visibility   = stpBattBit.Visibility    = stpLSBBit.Visibility   = stpCmdVer.Visibility
                = stpResolverCycle.Visibility = stpExcitationFreq.Visibility = Visibility.Collapsed;
        }

        void SetMotorEncoderConfig()
        {
            // Starting from zero means bits that no visible control represents are dropped, and a
            // type matching no case yields a word of 0.
            MotorEncoderConfig = 0;

            switch (Selected_Enc)
            {
                case "Quadrature":
                    MotorEncoderConfig = (uint)cmbDebounce.SelectedIndex;
                    cmbDebounce.IsEnabled = true;
                    break;

                case "BiSS":
                    // BiSS layout: bits 0-5 ST bits, 8-12 MT bits, 16 BiSS-B, 20 active low, 21
                    // position before, 22 warning/error order, 24 and up align index. Example: ST
                    // 17, MT 12, align 2, flags off gives 17 + (12 << 8) + (2 << 24) = 0x02000C11.
                    MotorEncoderConfig = Convert.ToUInt32(txtSTbit.tb.Text) & 0x3F;
                    MotorEncoderConfig |= (Convert.ToUInt32(txtMTbit.tb.Text) & 0x1F) << 8;
                    if (rbBissB.IsChecked == true) MotorEncoderConfig |= (uint)1 << 16;
                    if (rbActiveLow.IsChecked == true) MotorEncoderConfig |= (uint)1 << 20;
                    if (rbPosBefore.IsChecked == true) MotorEncoderConfig |= (uint)1 << 21;
                    if (rbWarnError.IsChecked == true) MotorEncoderConfig |= (uint)1 << 22;
                    MotorEncoderConfig |= (uint)cmbAlignBit.SelectedIndex << 24;
                    break;

                case "Sinusoidal":
                case "Analog hall":
                    MotorEncoderConfig = (uint)cmbDebounce.SelectedIndex;
                    // Only this case copies the cycles-per-revolution box back into the public
                    // field.
                    CyclePerRev = Convert.ToUInt16(txtCyclePerRev.tb.Text);
                    cmbDebounce.IsEnabled = true;
                    break;

                case "SSI":
                    // SSI uses full 8-bit fields for ST and MT, then bit 16 ignore bit, bit 17
                    // Gray code, align index from bit 20 and clock rate index from bit 24.
                    MotorEncoderConfig = Convert.ToUInt32(txtSTbit.tb.Text) & 0xFF;
                    MotorEncoderConfig |= (Convert.ToUInt32(txtMTbit.tb.Text) & 0xFF) << 8;
                    if (cbIgnoreBit.IsChecked == true) MotorEncoderConfig |= (uint)1 << 16;
                    if (rbGray.IsChecked == true) MotorEncoderConfig |= (uint)1 << 17;
                    MotorEncoderConfig |= (uint)cmbAlignBit.SelectedIndex << 20;
                    MotorEncoderConfig |= (uint)cmbClockRate.SelectedIndex << 24;
                    break;

                case "Panasonic":
                case "Tamagawa":
                case "Nikon/Sanyo":
                    // Bit 30 is set when the battery bit check box is checked, and the dummy-bit
                    // index starts at bit 16.
                    MotorEncoderConfig = Convert.ToUInt32(txtSTbit.tb.Text) & 0x3F;
                    MotorEncoderConfig |= (Convert.ToUInt32(txtMTbit.tb.Text) & 0x1F) << 8;
                    MotorEncoderConfig |= (uint)cmbDummyBit.SelectedIndex << 16;
                    if (cbBattBit.IsChecked == true) MotorEncoderConfig |= (uint)1 << 30;
                    break;

                case "EnDat":
                    MotorEncoderConfig = Convert.ToUInt32(txtSTbit.tb.Text) & 0x3F;
                    MotorEncoderConfig |= (Convert.ToUInt32(txtMTbit.tb.Text) & 0x1F) << 8;
                    // Bit 18 is set whenever rbEndot22 is not checked, which GetMotorEncoderConfig
                    // reads back as rbEndot21.
                    if (rbEndot22.IsChecked == false) MotorEncoderConfig |= (uint)1 << 18;
                    MotorEncoderConfig |= (uint)cmbDummyBit.SelectedIndex << 20;
                    break;

                case "Resolver":
                    // Cycle index goes in bits 0-3 and excitation index in bits 4-7, so index 2
                    // and 1 give 0x12.
                    MotorEncoderConfig = (uint)(cmbResolverCycle.SelectedIndex);
                    MotorEncoderConfig |= (uint)(cmbExcitationFreq.SelectedIndex << 4);
                    break;

                case "BiSS converter(sinusoidal)":
                case "BiSS converter(analog hall)":
                    MotorEncoderConfig = (uint)cmbDebounce.SelectedIndex;
                    // The converter types keep the debounce combo visible but locked;
                    // GetMotorEncoderConfig forces its index to 1.
                    cmbDebounce.IsEnabled = false;
                    break;
            }

            DisplayMotorEncoderConfig();
        }

        /// <summary>
        /// Decodes MotorEncoderConfig into the controls, then calls SetMotorEncoderConfig so the
        /// word is rebuilt from what the controls can represent.
        /// </summary>
        void GetMotorEncoderConfig()
        {
            switch (Selected_Enc)
            {
                case "Quadrature":
                    cmbDebounce.SelectedIndex = (int)MotorEncoderConfig & 0x0F;
                    break;

                case "BiSS":
                    // The ST bit box is not decoded from the word but derived from the single-turn
                    // count in txtEncST.
                    txtSTbit.tb.Text = ConvertUINTToBit(Convert.ToUInt32(txtEncST.tb.Text)).ToString();
                    txtMTbit.tb.Text = Convert.ToString((MotorEncoderConfig >> 8) & 0x1F);
                    if (((MotorEncoderConfig >> 16) & 1) == 1) rbBissB.IsChecked = true; else rbBissC.IsChecked = true;
                    if (((MotorEncoderConfig >> 20) & 1) == 1) rbActiveLow.IsChecked = true; else rbActiveHigh.IsChecked = true;
                    if (((MotorEncoderConfig >> 21) & 1) == 1) rbPosBefore.IsChecked = true; else rbPosAfter.IsChecked = true;
                    if (((MotorEncoderConfig >> 22) & 1) == 1) rbWarnError.IsChecked = true; else rbErrorWarn.IsChecked = true;
                    cmbAlignBit.SelectedIndex = (int)((MotorEncoderConfig >> 24) & 0x07);
                    break;

                case "Sinusoidal":
                case "Analog hall":
                    // No mask is applied here, so the whole word is used as the combo index.
                    cmbDebounce.SelectedIndex = (int)MotorEncoderConfig;
                    txtCyclePerRev.tb.Text = Convert.ToString(CyclePerRev);
                    cmbDebounce.IsEnabled = true;
                    break;

                case "SSI":
                    txtSTbit.tb.Text = ConvertUINTToBit(Convert.ToUInt32(txtEncST.tb.Text)).ToString();
                    txtMTbit.tb.Text = Convert.ToString((MotorEncoderConfig >> 8) & 0xFF);
                    cbIgnoreBit.IsChecked = Convert.ToBoolean((MotorEncoderConfig >> 16) & 1);
                    if (((MotorEncoderConfig >> 17) & 1) == 1) rbGray.IsChecked = true; else rbBin.IsChecked = true;
                    // Three bits are read back here, matching the full combo index that
                    // SetMotorEncoderConfig writes at bit 20.
                    cmbAlignBit.SelectedIndex = (int)((MotorEncoderConfig >> 20) & 0x07);
                    // Three bits are read back here, matching the full combo index that
                    // SetMotorEncoderConfig writes at bit 24.
                    cmbClockRate.SelectedIndex = (int)((MotorEncoderConfig >> 24) & 0x07);
                    break;

                case "Panasonic":
                case "Tamagawa":
                case "Nikon/Sanyo":
                    // A single-turn count that is not a power of two shows a message and sets the
                    // ST bit box to 0.
                    txtSTbit.tb.Text = ConvertUINTToBit(Convert.ToUInt32(txtEncST.tb.Text)).ToString();
                    txtMTbit.tb.Text = Convert.ToString((MotorEncoderConfig >> 8) & 0x1F);
                    cmbDummyBit.SelectedIndex = (int)((MotorEncoderConfig >> 16) & 0x07);
                    cbBattBit.IsChecked = Convert.ToBoolean((MotorEncoderConfig >> 30) & 1);
                    break;

                case "EnDat":
                    txtSTbit.tb.Text = ConvertUINTToBit(Convert.ToUInt32(txtEncST.tb.Text)).ToString();
                    txtMTbit.tb.Text = Convert.ToString((MotorEncoderConfig >> 8) & 0x1F);
                    if (((MotorEncoderConfig >> 18) & 1) == 1) rbEndot21.IsChecked = true; else rbEndot22.IsChecked = true;
                    // Three bits are read back here, matching the full dummy-bit index that
                    // SetMotorEncoderConfig writes at bit 20.
                    cmbDummyBit.SelectedIndex = (int)((MotorEncoderConfig >> 20) & 0x07);
                    break;

                case "Resolver":
                    // Reads the two 4-bit fields written by SetMotorEncoderConfig for the
                    // resolver.
                    cmbResolverCycle.SelectedIndex = (int)(MotorEncoderConfig & 0xF);
                    cmbExcitationFreq.SelectedIndex = (int)((MotorEncoderConfig >> 4) & 0xF);
                    break;

                case "BiSS converter(sinusoidal)":
                case "BiSS converter(analog hall)":
                    cmbDebounce.SelectedIndex = 1;
                    break;
            }

            // Rebuilding right after decoding shows the word as it will be saved, with any bits
            // outside the known fields cleared.
            SetMotorEncoderConfig();
            DisplayMotorEncoderConfig();
        }

        /// <summary>
        /// Returns the exponent of a power of two by counting '1' digits in the binary string:
        /// 131072 is "1" followed by 17 zeros, giving 17. Zero or values such as 12 ("1100") show a
        /// message and return 0.
        /// </summary>
        UInt16 ConvertUINTToBit(uint val)
        {
            UInt16 res = 0;
            char[] bitCount = Convert.ToString(val, 2).ToCharArray();

            if (bitCount.Count(c => c == '1') == 1)
                res = Convert.ToUInt16(bitCount.Length - 1);
            else
            {
                MessageBox.Show("This setting does not meet the conditions.");
                res = 0;
            }

            return res;
        }

        /// <summary>
        /// Inverse of ConvertUINTToBit: bit position 17 gives 1 &lt;&lt; 17 = 131072.
        /// </summary>
        Int32 BitposToUint32(Int32 pos)
        {
            return 1 << pos;
        }

        void DisplayMotorEncoderConfig()
        {
            // Shows the word as decimal and 8-digit hex, e.g. "33557521 ( 0x02000C11 )".
            txtEncConfig.Text = Convert.ToString(MotorEncoderConfig) + " ( 0x" + MotorEncoderConfig.ToString("X8") + " )";
        }


        public bool isPanelActive()
        {
            return isActive;
        }

        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }

        /// <summary>
        /// Cancelling the close keeps the window object for reuse; it is really closed only after
        /// SetKillWindow(true).
        /// </summary>
        void Window_Closing(object sender, CancelEventArgs e)
        {
            Hide();
            if (!isKillingWindow) e.Cancel = true;
            else e.Cancel = false;
            isActive = false;
        }

        #region Text Changed Event 

        private void txtSTbit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The config word is rebuilt first, then the single-turn count is derived from the new
            // ST bit value and mirrored into txtEncST.
            if (txtSTbit.IsChanged())
            {
                SetMotorEncoderConfig();
                EncoderST = (uint)BitposToUint32(Convert.ToInt32(txtSTbit.tb.Text));
                txtEncST.tb.Text = EncoderST.ToString();
                
            }
        }


        private void txtMTbit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtMTbit.IsChanged())
            {
                SetMotorEncoderConfig();
            }
        }

        private void txtCyclePerRev_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtCyclePerRev.IsChanged())
            {
                SetMotorEncoderConfig();
            }

            
        }



        #endregion

        private void rbEncConfig_Click(object sender, RoutedEventArgs e)
        {
            SetMotorEncoderConfig();
        }


        private void cbEncConfig_Checked(object sender, RoutedEventArgs e)
        {
            SetMotorEncoderConfig();
        }


        private void cmbDebounce_DropDownClosed(object sender, EventArgs e)
        {
            // Returns early until the combo is loaded, so it does not rebuild the word before the
            // window content is ready.
            if (!cmbDebounce.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void cmbAlignBit_DropDownClosed(object sender, EventArgs e)
        {
            if (!cmbAlignBit.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void cmbDummyBit_DropDownClosed(object sender, EventArgs e)
        {
            if (!cmbDummyBit.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void cmbClockRate_DropDownClosed(object sender, EventArgs e)
        {
            if (!cmbClockRate.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void cmbDummyLSBBit_DropDownClosed(object sender, EventArgs e)
        {
            if (!cmbDummyLSBBit.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void cmbResolverCycle_DropDownClosed(object sender, EventArgs e)
        {
            if (!cmbResolverCycle.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void cmbExcitationFreq_DropDownClosed(object sender, EventArgs e)
        {
            if (!cmbExcitationFreq.IsLoaded) return;

            SetMotorEncoderConfig();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // OK does nothing when no handler is subscribed; the event is raised before hiding so
            // the handler can read the public fields.
            if (evtClosePanel != null)
            {
                evtClosePanel(sender, e);
                Hide();
                isKillingWindow = false;
                isActive = false;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only hides the window; values already written by earlier edit handlers remain
            // in the public fields.
            Hide();
            isKillingWindow = false;
            isActive = false;
        }

        private void txtEncST_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtEncST.IsChanged())
            {
                // Works the other way from txtSTbit_KeyDown: the ST bit box is derived from the
                // typed single-turn count before the word is rebuilt.
                txtSTbit.tb.Text = ConvertUINTToBit(Convert.ToUInt32(txtEncST.tb.Text)).ToString();
                SetMotorEncoderConfig();

            }
        }
    }
}
