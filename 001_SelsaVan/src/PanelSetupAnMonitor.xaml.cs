/*
 * Edits the analog monitor settings of a drive: the output choice, and for each of two channels
 * the source, offset and scale, all held as strings in the shared ObjectData.LEVEL_6 array. The
 * model code in ObjectData.LEVEL_0[0] picks the slots: PHOX uses 10 to 16, and every other model
 * uses 26 to 32. EnterPanel loads the controls from those slots, and each control handler writes
 * its value straight back to the same slot. After a write, UpdateCollape compares the seven slots
 * with their defaults, stores a Default or User Setting label in CollapseText.txtAnMon and raises
 * evtUpdateCollapeData with it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupAnMonitor.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupAnMonitor : UserControl
    {
        public PanelSetupAnMonitor()
        {
            InitializeComponent();
            txtAnMonCh1Offset.SetRangeDWord(0, 0, 0, 1073741824);     // 2^30
            txtAnMonCh1Scale.SetRangeDWord(0, 0, 0, 1073741824);      // 2^30
            txtAnMonCh2Offset.SetRangeDWord(0, 0, 0, 1073741824);     // 2^30
            txtAnMonCh2Scale.SetRangeDWord(0, 0, 0, 1073741824);      // 2^30
        }

        private void ReadParameters()
        {
            // The PHOX branch and the shared branch read the same seven values in the same order,
            // only shifted by 16 slots: output choice, ch1 source, ch1 offset, ch1 scale, ch2
            // source, ch2 offset, ch2 scale.
            switch (ObjectData.LEVEL_0[0])
            {
                case "PHOX":
                    // A stored value other than "0" or "1" leaves both radio buttons as they were.
                    switch (ObjectData.LEVEL_6[10])
                    {
                        case "0": rbAnMon1.IsChecked = true; break;
                        case "1": rbAnMon2.IsChecked = true; break;
                    }
                    // The stored source string is the combo box index itself, so "2" selects the
                    // third entry; the selection handler writes the index back as text in the same
                    // form.
                    cmbAnMonCh1Source.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_6[11]);
                    txtAnMonCh1Offset.tb.Text = ObjectData.LEVEL_6[12];
                    txtAnMonCh1Scale.tb.Text = ObjectData.LEVEL_6[13];
                    cmbAnMonCh2Source.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_6[14]);
                    txtAnMonCh2Offset.tb.Text = ObjectData.LEVEL_6[15];
                    txtAnMonCh2Scale.tb.Text = ObjectData.LEVEL_6[16];
                    break;
                case "PEGA":
                case "L7P":
                case "L7NH":
                case "L7MMT":
                case "iX7NH":
                default:
                    switch (ObjectData.LEVEL_6[26])
                    {
                        case "0": rbAnMon1.IsChecked = true; break;
                        case "1": rbAnMon2.IsChecked = true; break;
                    }
                    cmbAnMonCh1Source.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_6[27]);
                    txtAnMonCh1Offset.tb.Text = ObjectData.LEVEL_6[28];
                    txtAnMonCh1Scale.tb.Text = ObjectData.LEVEL_6[29];
                    cmbAnMonCh2Source.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_6[30]);
                    txtAnMonCh2Offset.tb.Text = ObjectData.LEVEL_6[31];
                    txtAnMonCh2Scale.tb.Text = ObjectData.LEVEL_6[32];
                    break;
            }
        }

        public void EnterPanel()
        {
            //Read Parameter
            ReadParameters();
            // PEGA hides the channel 2 group and the listed models show it; any other model code
            // leaves its visibility as it was.
            switch (ObjectData.LEVEL_0[0])
            {
                case "PEGA": grpAnMon2.Visibility = System.Windows.Visibility.Collapsed; break;
                case "PHOX":
                case "L7P":
                case "L7NH":
                case "L7MMT":
                case "iX7NH": grpAnMon2.Visibility = System.Windows.Visibility.Visible; break;
            }
        }

        public void ExitPanel()
        {

        }

        /// <summary>
        /// Stores the choice in the slot for the current model and refreshes the summary; the
        /// second radio button stores "1" the same way.
        /// </summary>
        private void rbAnMon1_Checked(object sender, RoutedEventArgs e)
        {
            if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[10] = "0";
            else ObjectData.LEVEL_6[26] = "0";
            UpdateCollape();
        }

        private void rbAnMon2_Checked(object sender, RoutedEventArgs e)
        {
            if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[10] = "1";
            else ObjectData.LEVEL_6[26] = "1";
            UpdateCollape();
        }

        private void cmbAnMonCh1Source_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised before the combo box is loaded are ignored, so nothing is
            // written to ObjectData at that point.
            if (cmbAnMonCh1Source.IsLoaded != true) return;

            if (cmbAnMonCh1Source.SelectedIndex != ushort.MaxValue)
            {
                if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[11] = Convert.ToString(cmbAnMonCh1Source.SelectedIndex);
                else ObjectData.LEVEL_6[27] = Convert.ToString(cmbAnMonCh1Source.SelectedIndex);
                UpdateCollape();
            }
        }

        private void cmbAnMonCh2Source_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbAnMonCh2Source.IsLoaded != true) return;

            if (cmbAnMonCh2Source.SelectedIndex != ushort.MaxValue)
            {
                if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[14] = Convert.ToString(cmbAnMonCh2Source.SelectedIndex);
                else ObjectData.LEVEL_6[30] = Convert.ToString(cmbAnMonCh2Source.SelectedIndex);
                UpdateCollape();
            }
        }

        /// <summary>
        /// Each text box handler copies the text to ObjectData only when IsChanged reports a
        /// change, so a key press that leaves the value as it was writes nothing; offsets go to
        /// slot 12 or 15 for PHOX and 28 or 31 otherwise, and scales go to 13 or 16, or 29 or 32.
        /// </summary>
        private void txtAnMonCh1Offset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnMonCh1Offset.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[12] = txtAnMonCh1Offset.tb.Text;
                else ObjectData.LEVEL_6[28] = txtAnMonCh1Offset.tb.Text;
                UpdateCollape();
            }
        }

        private void txtAnMonCh1Scale_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnMonCh1Scale.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[13] = txtAnMonCh1Scale.tb.Text;
                else ObjectData.LEVEL_6[29] = txtAnMonCh1Scale.tb.Text;
                UpdateCollape();
            }
        }

        private void txtAnMonCh2Offset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnMonCh2Offset.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[15] = txtAnMonCh2Offset.tb.Text;
                else ObjectData.LEVEL_6[31] = txtAnMonCh2Offset.tb.Text;
                UpdateCollape();
            }
        }

        private void txtAnMonCh2Scale_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnMonCh2Scale.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "PHOX") ObjectData.LEVEL_6[16] = txtAnMonCh2Scale.tb.Text;
                else ObjectData.LEVEL_6[32] = txtAnMonCh2Scale.tb.Text;
                UpdateCollape();
            }
        }

        #region collapse event handler
        /// <summary>
        /// Raised after each refresh with the current summary text; listeners get the input, output
        /// and analog monitor texts together.
        /// </summary>
        public event ReceiveCollapseIOSignalDataHandler evtUpdateCollapeData;

        /// <summary>
        /// ConfirmDefault runs first so the event carries the label for the values just written;
        /// Input and Output are passed on from CollapseText as other code last set them.
        /// </summary>
        void UpdateCollape()
        {
            ConfirmDefault();
            if (evtUpdateCollapeData != null)
            {
                evtUpdateCollapeData(new ReceiveIOSignalDataEventArgs()
                {
                    Input = CollapseText.txtInput,
                    Output = CollapseText.txtOutput,
                    AnMonitor = CollapseText.txtAnMon,
                });
            }
        }

        /// <summary>
        /// Builds a bit mask with one bit per setting, set when the stored text differs from its
        /// default: output choice "0", ch1 source "0", ch2 source "1", offsets "0" and scales
        /// "500". The comparison is by exact text, so "500" matches but "0500" does not. For
        /// example, a PHOX scale of "1000" in slot 13 sets 0x0010, the mask is nonzero, and the
        /// label becomes User Setting.
        /// </summary>
        void ConfirmDefault()
        {
            int confirmflag = 0;

            switch (ObjectData.LEVEL_0[0])
            {
                case "PHOX":
                    if (ObjectData.LEVEL_6[10] == "0") confirmflag &= 0xfffe;
                    else confirmflag |= 0x0001;

                    if (ObjectData.LEVEL_6[11] == "0") confirmflag &= 0xfffd;
                    else confirmflag |= 0x0002;

                    if (ObjectData.LEVEL_6[14] == "1") confirmflag &= 0xfffb;
                    else confirmflag |= 0x0004;

                    if (ObjectData.LEVEL_6[12] == "0") confirmflag &= 0xfff7;
                    else confirmflag |= 0x0008;

                    if (ObjectData.LEVEL_6[13] == "500") confirmflag &= 0xffef;
                    else confirmflag |= 0x0010;

                    if (ObjectData.LEVEL_6[15] == "0") confirmflag &= 0xffdf;
                    else confirmflag |= 0x0020;

                    if (ObjectData.LEVEL_6[16] == "500") confirmflag &= 0xffbf;
                    else confirmflag |= 0x0040;
                    break;

                case "PEGA":
                case "L7P":
                case "L7NH":
                case "L7MMT":
                case "iX7NH":
                default:
                    if (ObjectData.LEVEL_6[26] == "0") confirmflag &= 0xfffe;
                    else confirmflag |= 0x0001;

                    if (ObjectData.LEVEL_6[27] == "0") confirmflag &= 0xfffd;
                    else confirmflag |= 0x0002;

                    // Slot 30 (channel 2 source) is expected to be "1", and slots 29 and 32
                    // (the scales) "500".
                    if (ObjectData.LEVEL_6[30] == "1") confirmflag &= 0xfffb;
                    else confirmflag |= 0x0004;

                    if (ObjectData.LEVEL_6[28] == "0") confirmflag &= 0xfff7;
                    else confirmflag |= 0x0008;

                    if (ObjectData.LEVEL_6[29] == "500") confirmflag &= 0xffef;
                    else confirmflag |= 0x0010;

                    if (ObjectData.LEVEL_6[31] == "0") confirmflag &= 0xffdf;
                    else confirmflag |= 0x0020;

                    if (ObjectData.LEVEL_6[32] == "500") confirmflag &= 0xffbf;
                    else confirmflag |= 0x0040;
                    break;
            }

            // Any set bit means at least one setting differs from its default; the label text
            // follows ParserFile.Culture, with Korean text for "ko-KR" and English for every other
            // culture.
            if (confirmflag != 0)
            {
                if (ParserFile.Culture == "ko-KR") CollapseText.txtAnMon = "사용자 설정";
                else CollapseText.txtAnMon = "User Setting";
            }
            else
            {
                if (ParserFile.Culture == "ko-KR") CollapseText.txtAnMon = "초기값";
                else CollapseText.txtAnMon = "Default";
            }
        }
        #endregion
    }
}
