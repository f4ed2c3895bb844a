/*
 * Edits a drive's torque-limit settings, reading and writing them in place in the shared
 * ObjectData.LEVEL_5 string table, whose slot layout depends on whether ObjectData.LEVEL_0[0] is
 * "L7C". EnterPanel calls ReadParameter, which checks the radio button for the stored mode, shows
 * its matching stack panel and fills the text boxes. Choosing another radio button stores the new
 * mode code and runs ReadParameter again. Each KeyDown handler writes a changed box straight to
 * its slot and mirrors the value into the twin box that shows the same limit on another panel.
 * After every read, the selected mode's caption is copied to CollapseText and the summary event is
 * raised.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriveCM;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupTorqueLimit.xaml 的互動邏輯
    /// </summary>
    public partial class PanelSetupTorqueLimit : UserControl
    {
        #region Event

        /// <summary>
        /// Raised by UpdateCollape after every ReadParameter with a snapshot of the CollapseText
        /// summary strings, but only when a handler is attached.
        /// </summary>
        public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;

        #endregion

        #region InitialParameter

        public PanelSetupTorqueLimit()
        {
            InitializeComponent();

            // These calls must follow InitializeComponent, because the named boxes exist only
            // after it runs; every limit box gets the same SetRangeDWord arguments (0, 0, 0,
            // 5000).
            this.txtstp0Pos.SetRangeDWord(0, 0, 0, 5000);
            this.txtstp0Neg.SetRangeDWord(0, 0, 0, 5000);
            this.txtstp0Max.SetRangeDWord(0, 0, 0, 5000);

            this.txtstp1Max.SetRangeDWord(0, 0, 0, 5000);

            this.txtstp2exPos.SetRangeDWord(0, 0, 0, 5000);
            this.txtstp2exNeg.SetRangeDWord(0, 0, 0, 5000);

            this.txtstp3Pos.SetRangeDWord(0, 0, 0, 5000);
            this.txtstp3exPos.SetRangeDWord(0, 0, 0, 5000);
            this.txtstp3Neg.SetRangeDWord(0, 0, 0, 5000);
            this.txtstp3exNeg.SetRangeDWord(0, 0, 0, 5000);

            this.txtAnLmtScale.SetRangeDWord(0, 0, 0, 5000);
            this.txtAnLmtOffset.SetRangeDWord(0, 0, 0, 5000);
        }

        /// <summary>
        /// Rebuilds the whole panel from ObjectData. The mode code picks one radio button and one
        /// of five stack panels, and then every box is filled from LEVEL_5. The mode sits in slot
        /// 19 for L7C and slot 11 otherwise; for example, code "2" checks rbExTqLmt and shows
        /// stpExLmT. A code outside "0" to "4" leaves all panels collapsed and changes no radio
        /// button.
        /// </summary>
        private void ReadParameter()
        {
            // Collapsing everything first leaves at most the one panel the switch turns visible.
            this.HiddenStackPanel();

            if (ObjectData.LEVEL_0[0] == "L7C")
            {
                switch (ObjectData.LEVEL_5[19])
                {
                    case "0":
                        this.rbIntqLmt1.IsChecked = true;
                        this.stpInterLmT1.Visibility = Visibility.Visible;
                        break;
                    case "1":
                        this.rbIntqLmt2.IsChecked = true;
                        this.stpInterLmT2.Visibility = Visibility.Visible;
                        break;
                    case "2":
                        this.rbExTqLmt.IsChecked = true;
                        this.stpExLmT.Visibility = Visibility.Visible;
                        break;
                    case "3":
                        this.rbInExtqLmt.IsChecked = true;
                        this.stpInExLmT.Visibility = Visibility.Visible;
                        break;
                    case "4":
                        this.rbAnTqLmt.IsChecked = true;
                        this.stpAnLmT.Visibility = Visibility.Visible;
                        break;
                }

                // The L7C layout puts the positive and negative limits in slots 20 and 21, the
                // external pair in 22 and 23, the panel-3 copies in 24 to 27, and the analog scale
                // and offset in 28 and 29.
                this.txtstp0Pos.tb.Text = ObjectData.LEVEL_5[20];
                this.txtstp0Neg.tb.Text = ObjectData.LEVEL_5[21];
                // L7C reads no slot for the two max boxes; they show a fixed "3000" and are
                // disabled, on the inner tb for txtstp0Max but on the whole control for
                // txtstp1Max.
                this.txtstp0Max.tb.Text = "3000";
                this.txtstp0Max.tb.IsEnabled = false;

                this.txtstp1Max.tb.Text = "3000";
                this.txtstp1Max.IsEnabled = false;

                this.txtstp2exPos.tb.Text = ObjectData.LEVEL_5[22];
                this.txtstp2exNeg.tb.Text = ObjectData.LEVEL_5[23];

                this.txtstp3Pos.tb.Text = ObjectData.LEVEL_5[24];
                this.txtstp3exPos.tb.Text = ObjectData.LEVEL_5[25];
                this.txtstp3Neg.tb.Text = ObjectData.LEVEL_5[26];
                this.txtstp3exNeg.tb.Text = ObjectData.LEVEL_5[27];

                this.txtAnLmtScale.tb.Text = ObjectData.LEVEL_5[28];
                this.txtAnLmtOffset.tb.Text = ObjectData.LEVEL_5[29];

            }
            else
            {
                switch (ObjectData.LEVEL_5[11])
                {
                    case "0":
                        this.rbIntqLmt1.IsChecked = true;
                        this.stpInterLmT1.Visibility = Visibility.Visible;
                        break;
                    case "1":
                        this.rbIntqLmt2.IsChecked = true;
                        this.stpInterLmT2.Visibility = Visibility.Visible;
                        break;
                    case "2":
                        this.rbExTqLmt.IsChecked = true;
                        this.stpExLmT.Visibility = Visibility.Visible;
                        break;
                    case "3":
                        this.rbInExtqLmt.IsChecked = true;
                        this.stpInExLmT.Visibility = Visibility.Visible;
                        break;
                    case "4":
                        this.rbAnTqLmt.IsChecked = true;
                        this.stpAnLmT.Visibility = Visibility.Visible;
                        break;
                }

                // The other layout uses slots 12 and 13 for the limits, 14 and 15 for the two max
                // values, 16 and 17 for the external pair, 18 to 21 for the panel-3 copies, and 22
                // and 23 for the analog values.
                this.txtstp0Pos.tb.Text = ObjectData.LEVEL_5[12];
                this.txtstp0Neg.tb.Text = ObjectData.LEVEL_5[13];
                this.txtstp0Max.tb.Text = ObjectData.LEVEL_5[14];
                // On this layout the max boxes are editable and backed by slots 14 and 15.
                this.txtstp0Max.IsEnabled = true;

                this.txtstp1Max.tb.Text = ObjectData.LEVEL_5[15];
                this.txtstp1Max.IsEnabled = true;

                this.txtstp2exPos.tb.Text = ObjectData.LEVEL_5[16];
                this.txtstp2exNeg.tb.Text = ObjectData.LEVEL_5[17];

                this.txtstp3Pos.tb.Text = ObjectData.LEVEL_5[18];
                this.txtstp3exPos.tb.Text = ObjectData.LEVEL_5[19];
                this.txtstp3Neg.tb.Text = ObjectData.LEVEL_5[20];
                this.txtstp3exNeg.tb.Text = ObjectData.LEVEL_5[21];

                this.txtAnLmtScale.tb.Text = ObjectData.LEVEL_5[22];
                this.txtAnLmtOffset.tb.Text = ObjectData.LEVEL_5[23];
            }

            // Refreshes the summary so its caption follows the mode just shown.
            this.UpdateCollape();
        }

        /// <summary>
        /// Collapses all five mode panels; both ReadParameter and Update_TorqueLmt call it before
        /// showing one.
        /// </summary>
        private void HiddenStackPanel()
        {
            this.stpInterLmT1.Visibility = Visibility.Collapsed;
            this.stpInterLmT2.Visibility = Visibility.Collapsed;
            this.stpExLmT.Visibility = Visibility.Collapsed;
            this.stpInExLmT.Visibility = Visibility.Collapsed;
            this.stpAnLmT.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region DriveControl

        /// <summary>
        /// Entry point for showing the panel; it reads the data first and then decides whether the
        /// analog option is offered.
        /// </summary>
        public void EnterPanel()
        {
            this.ReadParameter();

            // On PEGA drives the analog radio button is Hidden rather than Collapsed, so it keeps
            // its layout space.
            if (ObjectData.LEVEL_0[0] == "PEGA")
                this.rbAnTqLmt.Visibility = Visibility.Hidden;
            else
                this.rbAnTqLmt.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Has nothing to write back on exit, since every edit already went to ObjectData in its
        /// radio or KeyDown handler.
        /// </summary>
        public void ExitPanel()
        {

        }

        /// <summary>
        /// The clicked radio's Name picks a code from 0 to 4, written to slot 19 on L7C and slot 11
        /// otherwise. For example, rbInExtqLmt on a non-L7C drive stores "3" in LEVEL_5[11]. A name
        /// outside the list writes nothing, and the panel is redrawn from the stored value.
        /// </summary>
        private void Update_TorqueLmt(object sender, RoutedEventArgs e)
        {
            // Takes the radio button from OriginalSource rather than from sender.
            RadioButton rb = e.OriginalSource as RadioButton;

            this.HiddenStackPanel();

            switch (rb.Name.ToString())
            {
                case "rbIntqLmt1":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[19] = "0";
                    else
                        ObjectData.LEVEL_5[11] = "0";
                    break;
                case "rbIntqLmt2":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[19] = "1";
                    else
                        ObjectData.LEVEL_5[11] = "1";
                    break;
                case "rbExTqLmt":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[19] = "2";
                    else
                        ObjectData.LEVEL_5[11] = "2";
                    break;
                case "rbInExtqLmt":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[19] = "3";
                    else
                        ObjectData.LEVEL_5[11] = "3";
                    break;
                case "rbAnTqLmt":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[19] = "4";
                    else
                        ObjectData.LEVEL_5[11] = "4";
                    break;
            }

            // Reading again shows the panel for the new code and raises the summary event with the
            // new caption.
            this.ReadParameter();

        }



        #endregion

        #region DriveChangeNotice

        /// <summary>
        /// txtstp0Pos and txtstp3Pos show the same positive limit, so typing in either box writes
        /// both slots and updates the other box: slots 20 and 24 on L7C, 12 and 18 otherwise.
        /// </summary>
        private void txtstp0Pos_KeyDown(object sender, KeyEventArgs e)
        {
            // Writes only when IsChanged returns true.
            if (this.txtstp0Pos.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[20] = this.txtstp0Pos.tb.Text;
                    // The chained assignment runs right to left, so slot 24 and txtstp3Pos both
                    // receive txtstp0Pos's text.
                    this.txtstp3Pos.tb.Text = ObjectData.LEVEL_5[24] = this.txtstp0Pos.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[12] = this.txtstp0Pos.tb.Text;
                    this.txtstp3Pos.tb.Text = ObjectData.LEVEL_5[18] = this.txtstp0Pos.tb.Text;
                }
            }
        }

        /// <summary>
        /// Negative-limit pair with txtstp3Neg: slots 21 and 26 on L7C, 13 and 20 otherwise.
        /// </summary>
        private void txtstp0Neg_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp0Neg.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[21] = this.txtstp0Neg.tb.Text;
                    this.txtstp3Neg.tb.Text = ObjectData.LEVEL_5[26] = this.txtstp0Neg.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[13] = this.txtstp0Neg.tb.Text;
                    this.txtstp3Neg.tb.Text = ObjectData.LEVEL_5[20] = this.txtstp0Neg.tb.Text;
                }
            }
        }

        /// <summary>
        /// Has no model check: the two max boxes always write slots 14 and 15, which ReadParameter
        /// reads back only on non-L7C drives. For example, typing 2500 here stores "2500" in both
        /// slots and in txtstp1Max.
        /// </summary>
        private void txtstp0Max_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp0Max.IsChanged() == true)
            {
                ObjectData.LEVEL_5[14] = this.txtstp1Max.tb.Text = ObjectData.LEVEL_5[15] = this.txtstp0Max.tb.Text;
            }
        }

        /// <summary>
        /// Mirror of txtstp0Max_KeyDown, so either max box keeps the two slots and the other box
        /// equal.
        /// </summary>
        private void txtstp1Max_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp1Max.IsChanged() == true)
            {
                ObjectData.LEVEL_5[14] = this.txtstp0Max.tb.Text = ObjectData.LEVEL_5[15] = this.txtstp1Max.tb.Text;
            }
        }

        /// <summary>
        /// External positive pair with txtstp3exPos: slots 22 and 25 on L7C, 16 and 19 otherwise.
        /// Slot 19 thus holds this limit on other drives but the mode code on L7C.
        /// </summary>
        private void txtstp2exPos_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp2exPos.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[22] = this.txtstp2exPos.tb.Text;
                    this.txtstp3exPos.tb.Text = ObjectData.LEVEL_5[25] = this.txtstp2exPos.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[16] = this.txtstp2exPos.tb.Text;
                    this.txtstp3exPos.tb.Text = ObjectData.LEVEL_5[19] = this.txtstp2exPos.tb.Text;
                }
            }
        }

        /// <summary>
        /// External negative pair with txtstp3exNeg: slots 23 and 27 on L7C, 17 and 21 otherwise.
        /// </summary>
        private void txtstp2exNeg_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp2exNeg.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[23] = this.txtstp2exNeg.tb.Text;
                    this.txtstp3exNeg.tb.Text = ObjectData.LEVEL_5[27] = this.txtstp2exNeg.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[17] = this.txtstp2exNeg.tb.Text;
                    this.txtstp3exNeg.tb.Text = ObjectData.LEVEL_5[21] = this.txtstp2exNeg.tb.Text;
                }
            }
        }

        /// <summary>
        /// Reverse direction of txtstp0Pos_KeyDown, pushing the panel-3 value back to txtstp0Pos
        /// and its slot.
        /// </summary>
        private void txtstp3Pos_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp3Pos.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[24] = this.txtstp3Pos.tb.Text;
                    this.txtstp0Pos.tb.Text = ObjectData.LEVEL_5[20] = this.txtstp3Pos.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[18] = this.txtstp3Pos.tb.Text;
                    this.txtstp0Pos.tb.Text = ObjectData.LEVEL_5[12] = this.txtstp3Pos.tb.Text;
                }
            }
        }

        /// <summary>
        /// Reverse direction of txtstp2exPos_KeyDown, keeping slots 25 and 22 (L7C) or 19 and 16
        /// equal.
        /// </summary>
        private void txtstp3exPos_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp3exPos.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[25] = this.txtstp3exPos.tb.Text;
                    this.txtstp2exPos.tb.Text = ObjectData.LEVEL_5[22] = this.txtstp3exPos.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[19] = this.txtstp3exPos.tb.Text;
                    this.txtstp2exPos.tb.Text = ObjectData.LEVEL_5[16] = this.txtstp3exPos.tb.Text;
                }
            }
        }

        /// <summary>
        /// Reverse direction of txtstp0Neg_KeyDown, keeping slots 26 and 21 (L7C) or 20 and 13
        /// equal.
        /// </summary>
        private void txtstp3Neg_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp3Neg.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[26] = this.txtstp3Neg.tb.Text;
                    this.txtstp0Neg.tb.Text = ObjectData.LEVEL_5[21] = this.txtstp3Neg.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[20] = this.txtstp3Neg.tb.Text;
                    this.txtstp0Neg.tb.Text = ObjectData.LEVEL_5[13] = this.txtstp3Neg.tb.Text;
                }
            }
        }

        /// <summary>
        /// Reverse direction of txtstp2exNeg_KeyDown, keeping slots 27 and 23 (L7C) or 21 and 17
        /// equal.
        /// </summary>
        private void txtstp3exNeg_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtstp3exNeg.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[27] = this.txtstp3exNeg.tb.Text;
                    this.txtstp2exNeg.tb.Text = ObjectData.LEVEL_5[23] = this.txtstp3exNeg.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[21] = this.txtstp3exNeg.tb.Text;
                    this.txtstp2exNeg.tb.Text = ObjectData.LEVEL_5[17] = this.txtstp3exNeg.tb.Text;
                }
            }
        }
        #endregion

        #region DriveAnalyzer
        /// <summary>
        /// Besides its LEVEL_5 slot (28 on L7C, 22 otherwise), the analog scale is also written to
        /// LEVEL_4[9]. No other box on this panel shows it, so no text box is mirrored.
        /// </summary>
        private void txtAnLmtScale_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAnLmtScale.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_4[9] = ObjectData.LEVEL_5[28] = this.txtAnLmtScale.tb.Text;
                else
                    ObjectData.LEVEL_4[9] = ObjectData.LEVEL_5[22] = this.txtAnLmtScale.tb.Text;
            }
        }

        /// <summary>
        /// The analog offset goes to LEVEL_5 slot 29 on L7C or 23 otherwise, and also to
        /// LEVEL_4[10].
        /// </summary>
        private void txtAnLmtOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.txtAnLmtOffset.IsChanged() == true)
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_4[10] = ObjectData.LEVEL_5[29] = this.txtAnLmtOffset.tb.Text;
                else
                    ObjectData.LEVEL_4[10] = ObjectData.LEVEL_5[23] = this.txtAnLmtOffset.tb.Text;
            }
        }

        #endregion

        #region  CollapseControl

        /// <summary>
        /// Only the torque-limit caption is set here. The other seven fields of the event arguments
        /// are passed as CollapseText currently holds them.
        /// </summary>
        private void UpdateCollape()
        {
            this.UpdateTorqueLmtText();
            if (this.evtUpdateCollapeData != null)
            {
                this.evtUpdateCollapeData(new ReceiveGeneralDataEventArgs()
                {
                    Rotate = CollapseText.txtRotate,
                    GearRatio = CollapseText.txtGearRatio,
                    EmgStop = CollapseText.txtEmgStop,
                    EmgTorque = CollapseText.txtEmgTorque,
                    BakeSignal = CollapseText.txtBakeSignal,
                    TqLmTFunc = CollapseText.txtTqLmTFunc,
                    POSSignal = CollapseText.txtPOSSignal,
                    SPDSignal = CollapseText.txtSPDSignal,
                });
            }
        }

        /// <summary>
        /// Maps the stored mode code to the caption of its radio button; for example, "1" takes
        /// rbIntqLmt2.Content as text. An unknown code leaves the previous caption in CollapseText.
        /// </summary>
        private void UpdateTorqueLmtText()
        {
            string _isSelectedIndex;
            if (ObjectData.LEVEL_0[0] == "L7C")
                _isSelectedIndex = ObjectData.LEVEL_5[19];
            else
                _isSelectedIndex = ObjectData.LEVEL_5[11];

            switch (_isSelectedIndex)
            {
                case "0":
                    CollapseText.txtTqLmTFunc = this.rbIntqLmt1.Content.ToString();
                    break;
                case "1":
                    CollapseText.txtTqLmTFunc = this.rbIntqLmt2.Content.ToString();
                    break;
                case "2":
                    CollapseText.txtTqLmTFunc = this.rbExTqLmt.Content.ToString();
                    break;
                case "3":
                    CollapseText.txtTqLmTFunc = this.rbInExtqLmt.Content.ToString();
                    break;
                case "4":
                    CollapseText.txtTqLmTFunc = this.rbAnTqLmt.Content.ToString();
                    break;
            }
        }

        #endregion
    }
}
