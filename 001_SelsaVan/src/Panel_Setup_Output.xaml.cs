/*
 * Lets the user map each of up to eight drive digital outputs to a signal chosen from a list, with
 * a logic toggle per output, and stores each choice as a four-digit hex word in
 * ObjectData.LEVEL_6. The drive type in ObjectData.LEVEL_0[0] decides how many rows are shown,
 * which signal list fills the combo boxes, and which LEVEL_6 slots are read and written.
 * EnterPanel builds the lists before loading the stored words into the controls. Each row's
 * handler rebuilds its word and writes it back. UpdateCollape then compares all slots with the
 * per-drive defaults and raises evtUpdateCollapeData with a Default or User Setting label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupOutput.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupOutput : UserControl
    {
        public PanelSetupOutput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry point when the panel is shown. InitControl must run before ReadParameter, so the
        /// combo boxes already hold their items when ReadParameter sets SelectedIndex from the
        /// stored words.
        /// </summary>
        public void EnterPanel()
        {
            InitControl();
            ReadParameter();
        }

        /// <summary>
        /// Clearing comes first so that a repeated EnterPanel does not append a second copy of the
        /// signal list to each combo box.
        /// </summary>
        private void InitControl()
        {
            ClearComboBox();
            FillComboBox();
            VisibleComboBox();
        }

        /// <summary>
        /// Every row starts hidden, and the switch then shows only the rows the drive type
        /// supports. Hidden, unlike Collapsed, keeps the rows' layout space. An unrecognised drive
        /// type leaves all eight rows hidden.
        /// </summary>
        private void VisibleComboBox()
        {
            stpOutput1.Visibility =
            stpOutput2.Visibility =
            stpOutput3.Visibility =
            stpOutput4.Visibility =
            stpOutput5.Visibility =
            stpOutput6.Visibility =
            stpOutput7.Visibility =
            stpOutput8.Visibility = Visibility.Hidden;
            
            // Visible row counts: L7P 8, L7C 5, L7NH, L7MMT and PHOX 4, iX7NH 3, PEGA 2.
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7P":
                    stpOutput1.Visibility =
                    stpOutput2.Visibility =
                    stpOutput3.Visibility =
                    stpOutput4.Visibility =
                    stpOutput5.Visibility =
                    stpOutput6.Visibility =
                    stpOutput7.Visibility =
                    stpOutput8.Visibility = Visibility.Visible;
                    break;

                case "L7NH":
                case "L7MMT":
                    stpOutput1.Visibility =
                    stpOutput2.Visibility =
                    stpOutput3.Visibility =
                    stpOutput4.Visibility = Visibility.Visible;
                    break;

                case "PEGA":                    
                    stpOutput1.Visibility =
                    stpOutput2.Visibility = Visibility.Visible;
                    break;

                case "L7C":
                    stpOutput1.Visibility =
                    stpOutput2.Visibility =
                    stpOutput3.Visibility =
                    stpOutput4.Visibility =
                    stpOutput5.Visibility = Visibility.Visible;
                    break;

                case "iX7NH":
                    stpOutput1.Visibility =
                    stpOutput2.Visibility =
                    stpOutput3.Visibility = Visibility.Visible;
                    break;

                case "PHOX":                    
                    stpOutput1.Visibility =
                    stpOutput2.Visibility =
                    stpOutput3.Visibility =
                    stpOutput4.Visibility = Visibility.Visible;
                    break;

            }
        }

        /// <summary>
        /// Decodes each stored output word into the two controls of its row. Bit 15 (0x8000) drives
        /// the logic toggle, and the low byte is the combo box index. For example, "8002" parses to
        /// 0x8002, so the toggle is checked and index 2 is selected, while "000A" gives an
        /// unchecked toggle and index 10. A slot holding a string that is not hex makes
        /// ushort.Parse throw.
        /// </summary>
        private void ReadParameter()
        {
            ushort temp = 0;

            switch (ObjectData.LEVEL_0[0])
            {
                // L7C keeps its five output words in slots 10 to 14.
                case "L7C":
                    temp = ushort.Parse(ObjectData.LEVEL_6[10], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput1.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[11], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput2.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[12], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput3.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[13], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput4.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[14], System.Globalization.NumberStyles.HexNumber);
                    btLogic5.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput5.SelectedIndex = temp & 0xFF;
                    break;


                // iX7NH uses slots 16 to 18, the same slots as the first three rows of the default
                // branch.
                case "iX7NH":
                    temp = ushort.Parse(ObjectData.LEVEL_6[16], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput1.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[17], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput2.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[18], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput3.SelectedIndex = temp & 0xFF;
                    break;


                // PHOX keeps its four output words in slots 4 to 7.
                case "PHOX":
                    temp = ushort.Parse(ObjectData.LEVEL_6[4], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput1.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[5], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput2.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[6], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput3.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[7], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput4.SelectedIndex = temp & 0xFF;
                    break;


                // L7P, L7NH, L7MMT, PEGA and any other drive type fall here. This branch reads
                // slots 16 to 23 into all eight rows, including rows that VisibleComboBox has
                // hidden for that drive.
                default:
                    temp = ushort.Parse(ObjectData.LEVEL_6[16], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput1.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[17], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput2.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[18], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput3.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[19], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput4.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[20], System.Globalization.NumberStyles.HexNumber);
                    btLogic5.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput5.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[21], System.Globalization.NumberStyles.HexNumber);
                    btLogic6.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput6.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[22], System.Globalization.NumberStyles.HexNumber);
                    btLogic7.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput7.SelectedIndex = temp & 0xFF;

                    temp = ushort.Parse(ObjectData.LEVEL_6[23], System.Globalization.NumberStyles.HexNumber);
                    btLogic8.IsChecked = (temp & 0x8000) == 0x8000;
                    cbOutput8.SelectedIndex = temp & 0xFF;
                    break;
            }
        }

        /// <summary>
        /// Shared signal list for the current drive type. It is rebuilt on every FillComboBox call,
        /// and its entries are added to the combo boxes in order, so an entry's array index is the
        /// number stored in the low byte of an output word.
        /// </summary>
        private static string[] Digital_Output;

        /// <summary>
        /// Array.Copy takes exactly 24 or 12 entries, so Drive_Output.L7P must hold at least 24 and
        /// Drive_Output.L7NH at least 12, or the copy throws.
        /// </summary>
        private void FillComboBox()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7P":
                case "L7C":
                case "PHOX": 
                    Digital_Output = new string[24];
                    Array.Copy(Drive_Output.L7P, Digital_Output, 24);
                    break;

                case "L7NH":
                case "L7MMT":
                case "iX7NH":
                case "PEGA":
                    Digital_Output = new string[12];
                    Array.Copy(Drive_Output.L7NH, Digital_Output, 12);
                    break;

                // An unknown drive type gets an empty list, which leaves every combo box without
                // items.
                default:
                    Digital_Output = new string[0];
                    break;
            }

            // All eight combo boxes get the same list, including rows that will stay hidden.
            foreach (string buf in Digital_Output)
            {
                cbOutput1.Items.Add(buf);
                cbOutput2.Items.Add(buf);
                cbOutput3.Items.Add(buf);
                cbOutput4.Items.Add(buf);
                cbOutput5.Items.Add(buf);
                cbOutput6.Items.Add(buf);
                cbOutput7.Items.Add(buf);
                cbOutput8.Items.Add(buf);
            }
        }

        private void ClearComboBox()
        {
            cbOutput1.Items.Clear();
            cbOutput2.Items.Clear();
            cbOutput3.Items.Clear();
            cbOutput4.Items.Clear();
            cbOutput5.Items.Clear();
            cbOutput6.Items.Clear();
            cbOutput7.Items.Clear();
            cbOutput8.Items.Clear();
        }

        /// <summary>
        /// Nothing has to be saved on exit, because the row handlers already write each change
        /// straight into ObjectData.LEVEL_6.
        /// </summary>
        public void ExitPanel()
        {
        }

        /// <summary>
        /// Rebuilds the row 1 word from the toggle and the selected index and stores it in the
        /// drive's slot for output 1. For example, toggle checked and index 3 gives 0x8000 | 3 =
        /// 0x8003, stored as "8003".
        /// </summary>
        private void Update_Output1(object sender, RoutedEventArgs e)
        {
            // With no selection there is no word to build, so ObjectData is left untouched.
            if (cbOutput1.SelectedIndex == -1) return;

            ushort temp = (btLogic1.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            // The index is ORed into the low bits, which works because the lists hold at most 24
            // entries and never reach bit 15.
            temp |= (ushort)cbOutput1.SelectedIndex;

            // X4 yields four uppercase hex digits, the same form ReadParameter parses and
            // ConfirmDefault compares as strings. Slot mapping: L7C uses 10, PHOX uses 4, and
            // every other drive type uses 16.
            if (ObjectData.LEVEL_0[0] == "L7C")
                ObjectData.LEVEL_6[10] = temp.ToString("X4");
            else if (ObjectData.LEVEL_0[0] == "PHOX")
                ObjectData.LEVEL_6[4] = temp.ToString("X4");
            else
                ObjectData.LEVEL_6[16] = temp.ToString("X4");

            // Refreshes the Default or User Setting label and tells subscribers after each stored
            // change.
            UpdateCollape();
        }

        /// <summary>
        /// Same encoding as row 1, for output 2. Slots: L7C 11, PHOX 5, others 17.
        /// </summary>
        private void Update_Output2(object sender, RoutedEventArgs e)
        {
            if (cbOutput2.SelectedIndex == -1) return;

            ushort temp = (btLogic2.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput2.SelectedIndex;

            if (ObjectData.LEVEL_0[0] == "L7C")
                ObjectData.LEVEL_6[11] = temp.ToString("X4");
            else if (ObjectData.LEVEL_0[0] == "PHOX")
                ObjectData.LEVEL_6[5] = temp.ToString("X4");
            else
                ObjectData.LEVEL_6[17] = temp.ToString("X4");            

            UpdateCollape();
        }

        /// <summary>
        /// Same encoding as row 1, for output 3. Slots: L7C 12, PHOX 6, others 18.
        /// </summary>
        private void Update_Output3(object sender, RoutedEventArgs e)
        {
            if (cbOutput3.SelectedIndex == -1) return;

            ushort temp = (btLogic3.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput3.SelectedIndex;

            if (ObjectData.LEVEL_0[0] == "L7C")
                ObjectData.LEVEL_6[12] = temp.ToString("X4");
            else if (ObjectData.LEVEL_0[0] == "PHOX")
                ObjectData.LEVEL_6[6] = temp.ToString("X4");
            else
                ObjectData.LEVEL_6[18] = temp.ToString("X4");

            UpdateCollape();
        }

        /// <summary>
        /// Same encoding as row 1, for output 4. Slots: L7C 13, PHOX 7, others 19.
        /// </summary>
        private void Update_Output4(object sender, RoutedEventArgs e)
        {
            if (cbOutput4.SelectedIndex == -1) return;

            ushort temp = (btLogic4.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput4.SelectedIndex;

            if (ObjectData.LEVEL_0[0] == "L7C")
                ObjectData.LEVEL_6[13] = temp.ToString("X4");
            else if (ObjectData.LEVEL_0[0] == "PHOX")
                ObjectData.LEVEL_6[7] = temp.ToString("X4");
            else
                ObjectData.LEVEL_6[19] = temp.ToString("X4");

            UpdateCollape();
        }

        /// <summary>
        /// Row 5 has only two slot choices, L7C 14 or 20. No drive type that shows five or more
        /// rows uses the PHOX slots.
        /// </summary>
        private void Update_Output5(object sender, RoutedEventArgs e)
        {
            if (cbOutput5.SelectedIndex == -1) return;

            ushort temp = (btLogic5.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput5.SelectedIndex;

            if (ObjectData.LEVEL_0[0] == "L7C")
                ObjectData.LEVEL_6[14] = temp.ToString("X4");
            else
                ObjectData.LEVEL_6[20] = temp.ToString("X4");

            UpdateCollape();
        }

        /// <summary>
        /// Rows 6 to 8 are shown only for L7P, so each of these handlers writes a single fixed slot
        /// (21, 22 and 23).
        /// </summary>
        private void Update_Output6(object sender, RoutedEventArgs e)
        {
            if (cbOutput6.SelectedIndex == -1) return;

            ushort temp = (btLogic6.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput6.SelectedIndex;

            ObjectData.LEVEL_6[21] = temp.ToString("X4");

            UpdateCollape();
        }

        private void Update_Output7(object sender, RoutedEventArgs e)
        {
            if (cbOutput7.SelectedIndex == -1) return;

            ushort temp = (btLogic7.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput7.SelectedIndex;

            ObjectData.LEVEL_6[22] = temp.ToString("X4");

            UpdateCollape();
        }

        private void Update_Output8(object sender, RoutedEventArgs e)
        {
            if (cbOutput8.SelectedIndex == -1) return;

            ushort temp = (btLogic8.IsChecked == true) ? (ushort)0x8000 : (ushort)0x0000;

            temp |= (ushort)cbOutput8.SelectedIndex;

            ObjectData.LEVEL_6[23] = temp.ToString("X4");

            UpdateCollape();
        }

        /// <summary>
        /// Writes the factory words for the current drive type, then calls ReadParameter so the
        /// controls show them. These strings must stay identical to the ones ConfirmDefault
        /// compares against, or a panel reset to defaults would still report User Setting. An
        /// unknown drive type writes nothing.
        /// </summary>
        private void SetDefaultParameter()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7NH":
                case "L7MMT":
                    ObjectData.LEVEL_6[16] = "8001";
                    ObjectData.LEVEL_6[17] = "8002";
                    ObjectData.LEVEL_6[18] = "0003";
                    ObjectData.LEVEL_6[19] = "0004";
                    break;

                case "L7P":
                    ObjectData.LEVEL_6[16] = "8002";
                    ObjectData.LEVEL_6[17] = "0003";
                    ObjectData.LEVEL_6[18] = "8001";
                    ObjectData.LEVEL_6[19] = "0005";
                    ObjectData.LEVEL_6[20] = "0010";
                    ObjectData.LEVEL_6[21] = "0011";
                    ObjectData.LEVEL_6[22] = "000A";
                    ObjectData.LEVEL_6[23] = "0006";
                    break;

                case "PEGA":
                    ObjectData.LEVEL_6[16] = "8001";
                    ObjectData.LEVEL_6[17] = "8002";
                    break;

                case "L7C":
                    ObjectData.LEVEL_6[10] = "8002";
                    ObjectData.LEVEL_6[11] = "0003";
                    ObjectData.LEVEL_6[12] = "0004";
                    ObjectData.LEVEL_6[13] = "8001";
                    ObjectData.LEVEL_6[14] = "0005";
                    break;

                case "iX7NH":
                    ObjectData.LEVEL_6[16] = "8001";
                    ObjectData.LEVEL_6[17] = "8002";
                    ObjectData.LEVEL_6[18] = "0003";
                    break;

                case "PHOX":
                    ObjectData.LEVEL_6[4] = "8001";
                    ObjectData.LEVEL_6[5] = "8002";
                    ObjectData.LEVEL_6[6] = "0003";
                    ObjectData.LEVEL_6[7] = "0004";
                    break;
            }
            // This only reloads the controls and does not call UpdateCollape itself.
            ReadParameter();
        }

        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            SetDefaultParameter();
        }

        /// <summary>
        /// Raised by UpdateCollape with the current collapse texts so another view can show this
        /// panel's summary.
        /// </summary>
        public event ReceiveCollapseIOSignalDataHandler evtUpdateCollapeData;

        /// <summary>
        /// ConfirmDefault runs first so that CollapseText.txtOutput is up to date before it goes
        /// into the event arguments. The null check skips raising the event when there is no
        /// subscriber.
        /// </summary>
        private void UpdateCollape()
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
        /// Builds a bit mask with one bit per output slot. A bit is set when that slot's string
        /// differs from the factory value in SetDefaultParameter. The comparison is by exact
        /// string, so the X4 form matters: "000a" would not match "000A". For example, an L7C with
        /// slot 12 set to "0007" sets bit 0x0004, the mask becomes nonzero, and the label reads
        /// User Setting.
        /// </summary>
        private void ConfirmDefault()
        {
            // The mask starts at zero, so the clearing branches leave it unchanged and only a
            // mismatch can make it nonzero.
            int bufSetting = 0;

            switch (ObjectData.LEVEL_0[0])
            {
                // L7P checks all eight slots, 16 to 23, against the defaults "8002", "0003",
                // "8001", "0005", "0010", "0011", "000A" and "0006".
                case "L7P":
                    if (ObjectData.LEVEL_6[16] == "8002") bufSetting &= (int)(~(0x0001)); else bufSetting |= (0x0001);
                    if (ObjectData.LEVEL_6[17] == "0003") bufSetting &= (int)(~(0x0002)); else bufSetting |= (0x0002);
                    if (ObjectData.LEVEL_6[18] == "8001") bufSetting &= (int)(~(0x0004)); else bufSetting |= (0x0004);

                    if (ObjectData.LEVEL_6[19] == "0005") bufSetting &= (int)(~(0x0008)); else bufSetting |= (0x0008);
                    if (ObjectData.LEVEL_6[20] == "0010") bufSetting &= (int)(~(0x0010)); else bufSetting |= (0x0010);
                    if (ObjectData.LEVEL_6[21] == "0011") bufSetting &= (int)(~(0x0020)); else bufSetting |= (0x0020);
                    if (ObjectData.LEVEL_6[22] == "000A") bufSetting &= (int)(~(0x0040)); else bufSetting |= (0x0040);
                    if (ObjectData.LEVEL_6[23] == "0006") bufSetting &= (int)(~(0x0080)); else bufSetting |= (0x0080);

                    break;

                case "L7NH":
                case "L7MMT":
                    if (ObjectData.LEVEL_6[16] == "8001") bufSetting &= (int)(~(0x0001)); else bufSetting |= (0x0001);
                    if (ObjectData.LEVEL_6[17] == "8002") bufSetting &= (int)(~(0x0002)); else bufSetting |= (0x0002);
                    if (ObjectData.LEVEL_6[18] == "0003") bufSetting &= (int)(~(0x0004)); else bufSetting |= (0x0004);
                    if (ObjectData.LEVEL_6[19] == "0004") bufSetting &= (int)(~(0x0008)); else bufSetting |= (0x0008);
                    break;

                case "L7C":
                    if (ObjectData.LEVEL_6[10] == "8002") bufSetting &= (int)(~(0x0001)); else bufSetting |= (0x0001);
                    if (ObjectData.LEVEL_6[11] == "0003") bufSetting &= (int)(~(0x0002)); else bufSetting |= (0x0002);
                    if (ObjectData.LEVEL_6[12] == "0004") bufSetting &= (int)(~(0x0004)); else bufSetting |= (0x0004);
                    if (ObjectData.LEVEL_6[13] == "8001") bufSetting &= (int)(~(0x0008)); else bufSetting |= (0x0008);
                    if (ObjectData.LEVEL_6[14] == "0005") bufSetting &= (int)(~(0x0010)); else bufSetting |= (0x0010);
                    break;

                case "PEGA":
                    if (ObjectData.LEVEL_6[16] == "8001") bufSetting &= (int)(~(0x0001)); else bufSetting |= (0x0001);
                    if (ObjectData.LEVEL_6[17] == "8002") bufSetting &= (int)(~(0x0002)); else bufSetting |= (0x0002);
                    break;

                case "iX7NH":
                    if (ObjectData.LEVEL_6[16] == "8001") bufSetting &= (int)(~(0x0001)); else bufSetting |= (0x0001);
                    if (ObjectData.LEVEL_6[17] == "8002") bufSetting &= (int)(~(0x0002)); else bufSetting |= (0x0002);
                    if (ObjectData.LEVEL_6[18] == "0003") bufSetting &= (int)(~(0x0004)); else bufSetting |= (0x0004);
                    break;

                case "PHOX":
                    if (ObjectData.LEVEL_6[4] == "8001") bufSetting &= (int)(~(0x0001)); else bufSetting |= (0x0001);
                    if (ObjectData.LEVEL_6[5] == "8002") bufSetting &= (int)(~(0x0002)); else bufSetting |= (0x0002);
                    if (ObjectData.LEVEL_6[6] == "0003") bufSetting &= (int)(~(0x0004)); else bufSetting |= (0x0004);
                    if (ObjectData.LEVEL_6[7] == "0004") bufSetting &= (int)(~(0x0008)); else bufSetting |= (0x0008);
                    break;
            }

            // With any bit set, or with none set for a drive type no case matches, the label is
            // chosen here. The Korean text is used only when ParserFile.Culture is exactly
            // "ko-KR", and English is used otherwise.
            if (bufSetting != 0)
            {
                if (ParserFile.Culture == "ko-KR") CollapseText.txtOutput = "사용자 설정";
                else CollapseText.txtOutput = "User Setting";
            }
            else
            {
                if (ParserFile.Culture == "ko-KR") CollapseText.txtOutput = "초기값";
                else CollapseText.txtOutput = "Default";
            }
        }
}
}
