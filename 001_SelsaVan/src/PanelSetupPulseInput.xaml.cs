/*
 * Sets up the pulse-input page. It fills the pulse filter and PCLEAR mode lists for the chosen
 * drive and culture, then loads the stored choices from ObjectData.LEVEL_4 slots 6 to 8. Each user
 * change is written back to those slots as an index string. Pulse logic and filter changes also
 * update the shared CollapseText summary and raise evtUpdateCollapeData, so a listener can redraw
 * the reference-data summary. EnterPanel must run on each entry, because the filter list depends
 * on the drive in ObjectData.LEVEL_0[0], which can change between visits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupPulseInput.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupPulseInput : UserControl
    {
        UInt16 nDrvFamily = 0;

        /// <summary>
        /// Raised with the full reference-data summary after a pulse logic or pulse filter change;
        /// a PCLEAR mode change does not raise it.
        /// </summary>
        public event ReceiveCollapseReferenceDataHandler evtUpdateCollapeData;

        public PanelSetupPulseInput()
        {
            InitializeComponent();
        }

        public void EnterPanel()
        {
            // Lists are filled before ReadParameter so the stored indexes in slots 7 and 8 have
            // items to select; reversing the order would select into empty or stale lists.
            InitControl();
            ReadParameter();
        }

        private void ReadParameter()
        {
            // Slot 6 holds "0" to "5", one value per pulse logic button; any other value leaves
            // every button as it was.
            switch (ObjectData.LEVEL_4[6])
            {
                case "0":
                    PulseLogic0.IsChecked = true;
                    break;
                case "1":
                    PulseLogic1.IsChecked = true;
                    break;
                case "2":
                    PulseLogic2.IsChecked = true;
                    break;
                case "3":
                    PulseLogic3.IsChecked = true;
                    break;
                case "4":
                    PulseLogic4.IsChecked = true;
                    break;
                case "5":
                    PulseLogic5.IsChecked = true;
                    break;
                default:
                    break;
            }
            // Convert.ToInt16 turns a null slot into 0 and throws FormatException on non-numeric
            // text. When the selection changes, cmbPulseFilter_SelectionChanged writes this same
            // index back to slot 7 and refreshes the summary text.
            cmbPulseFilter.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[7]);
            cmbPCLEARMode.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[8]);
        }

        private void InitControl()
        {
            // The L7C list has 16 entries against 5 for other drives. The same stored index
            // therefore names a different filter depending on the selected drive, and indexes
            // above 4 have no item in the short list.
            if(ObjectData.LEVEL_0[0] == "L7C")
            {
                cmbPulseFilter.Items.Clear();
                if (ParserFile.Culture == "ko-KR")
                    cmbPulseFilter.Items.Add("사용 안함");
                else
                    cmbPulseFilter.Items.Add("Not Used");
                cmbPulseFilter.Items.Add("25Mhz");
                cmbPulseFilter.Items.Add("12.5Mhz");
                cmbPulseFilter.Items.Add("6.25Mhz");
                cmbPulseFilter.Items.Add("4.167Mhz");
                cmbPulseFilter.Items.Add("3.125Mhz");
                cmbPulseFilter.Items.Add("2.083Mhz");
                cmbPulseFilter.Items.Add("1.562Mhz");
                cmbPulseFilter.Items.Add("1.042Mhz");
                cmbPulseFilter.Items.Add("0.781Mhz");
                cmbPulseFilter.Items.Add("625Khz");
                cmbPulseFilter.Items.Add("521Khz");
                cmbPulseFilter.Items.Add("391Khz");
                cmbPulseFilter.Items.Add("313Khz");
                cmbPulseFilter.Items.Add("260Khz");
                cmbPulseFilter.Items.Add("195Khz");
            }
            else
            {
                cmbPulseFilter.Items.Clear();
                if (ParserFile.Culture == "ko-KR")
                    cmbPulseFilter.Items.Add("사용 안함");
                else
                    cmbPulseFilter.Items.Add("Not Used");
                cmbPulseFilter.Items.Add("500Khz");
                cmbPulseFilter.Items.Add("750Khz");
                cmbPulseFilter.Items.Add("1Mhz");
                cmbPulseFilter.Items.Add("1.25Mhz");
            }

            // The three modes come in the same order for every culture, so index 0 to 2 in slot 8
            // names the same mode whatever language is shown. zh-CN gets the English text.
            cmbPCLEARMode.Items.Clear();
            switch(ParserFile.Culture)
            {
                case "ko-KR":
                    cmbPCLEARMode.Items.Add("Edge 모드 동작");
                    cmbPCLEARMode.Items.Add("Level 모드 동작(토크유지)");
                    cmbPCLEARMode.Items.Add("Level 모드 동작(토크 0)");
                    break;
                case "zh-CN":
                case "en-US":
                default:
                    cmbPCLEARMode.Items.Add("Enabled in edge");
                    cmbPCLEARMode.Items.Add("Enabled in level(hold torque)");
                    cmbPCLEARMode.Items.Add("Enabled in level(zero torque)");
                    break;
            }

        }
        public void ExitPanel()
        {
        }

        /// <summary>
        /// Resets all six diagram panels to gray, then stores the checked button's value in slot 6
        /// and outlines its panel in red. Values 0 to 2 mark the Phase, CW_CCW and Pulse panels of
        /// the Pos set, and 3 to 5 mark the same three of the Neg set. For example, PulseLogic4
        /// stores "4" and marks stpCW_CCW_Neg.
        /// </summary>
        private void RadioButton_Checked_1(object sender, RoutedEventArgs e)
        {
            RadioButton rbt = e.OriginalSource as RadioButton;

            stpPhasePos.BorderBrush = stpPhaseNeg.BorderBrush = stpCW_CCW_Pos.BorderBrush =
                stpCW_CCW_Neg.BorderBrush = stpPulsePos.BorderBrush = stpPulseNeg.BorderBrush = Brushes.LightGray;

            switch (rbt.Name.ToString())
            {
                case "PulseLogic0":
                    ObjectData.LEVEL_4[6] = "0";
                    stpPhasePos.BorderBrush = Brushes.Red;
                    break;
                case "PulseLogic1":
                    ObjectData.LEVEL_4[6] = "1";
                    stpCW_CCW_Pos.BorderBrush = Brushes.Red;
                    break;
                case "PulseLogic2":
                    ObjectData.LEVEL_4[6] = "2";
                    stpPulsePos.BorderBrush = Brushes.Red;
                    break;
                case "PulseLogic3":
                    ObjectData.LEVEL_4[6] = "3";
                    stpPhaseNeg.BorderBrush = Brushes.Red;
                    break;
                case "PulseLogic4":
                    ObjectData.LEVEL_4[6] = "4";
                    stpCW_CCW_Neg.BorderBrush = Brushes.Red;
                    break;
                case "PulseLogic5":
                    ObjectData.LEVEL_4[6] = "5";
                    stpPulseNeg.BorderBrush = Brushes.Red;
                    break;
                default:
                    break;
            }

            // The button's Content text becomes the summary line, so the summary shows whatever
            // label the button carries.
            CollapseText.txtPulseLogic = rbt.Content.ToString();
            UpdateCollape();
        }

        private void cmbPulseFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items.Clear in InitControl drops the selection and can raise this handler with index
            // -1. The guard keeps that from overwriting slot 7 or reading a null SelectedValue.
            if (cmbPulseFilter.SelectedIndex != -1)
            {
                ObjectData.LEVEL_4[7] = Convert.ToString(cmbPulseFilter.SelectedIndex);
                // Items are plain strings, so SelectedValue is the shown text. Index 2 gives
                // "12.5Mhz" for an L7C drive and "750Khz" for any other drive.
                CollapseText.txtPulseFilter = cmbPulseFilter.SelectedValue.ToString();
                UpdateCollape();
            }
        }

        private void cmbPCLEARMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbPCLEARMode.SelectedIndex != -1)
            {
                // Only the index is stored; no summary field holds the PCLEAR mode, so no event is
                // raised.
                ObjectData.LEVEL_4[8] = Convert.ToString(cmbPCLEARMode.SelectedIndex);
            }
        }

        /// <summary>
        /// Copies every reference field of the static CollapseText, including ones that other
        /// panels set, so the listener gets the whole summary and not only this panel's part.
        /// Nothing is built when no handler is attached.
        /// </summary>
        private void UpdateCollape()
        {
            if (evtUpdateCollapeData != null)
            {
                ReceiveReferenceDataEventArgs ea = new ReceiveReferenceDataEventArgs();

                ea.Coordinate = CollapseText.txtCoordinate;
                ea.Override = CollapseText.txtOverride;
                ea.PulseLogic = CollapseText.txtPulseLogic;
                ea.PulseFilter = CollapseText.txtPulseFilter;
                ea.VelMode = CollapseText.txtVelMode;
                ea.AntqCmd = CollapseText.txtAntqCmd;
                ea.SpdLmt = CollapseText.txtSpdLmt;

                evtUpdateCollapeData(ea);
            }
        }
    }
}
