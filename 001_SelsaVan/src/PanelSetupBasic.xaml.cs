/*
 * Edits the basic setup values of the drive model named in ObjectData.LEVEL_0[0], reading them
 * from the shared ObjectData.LEVEL_5 string array and writing them back. The constructor fills the
 * combo boxes with Korean or English labels, chosen by ParserFile.Culture, and sets numeric limits
 * on the text boxes. EnterPanel then runs InitControl, ReadParameters and UpdateCollape in that
 * order to pick the gear panel, load the values and publish the summary. The same LEVEL_5 index
 * holds a different setting on each model, so every handler picks its slot by model. Edits flow
 * back through KeyDown and SelectionChanged handlers, and gear-ratio edits refresh CollapseText
 * and raise evtUpdateCollapeData.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    public partial class PanelSetupBasic : UserControl
    {
        public PanelSetupBasic()
        {
            InitializeComponent();

            cmbEncOutMode.Items.Clear();
            cmbEncOutMode.Items.Clear();
            cmbEncOutLogic.Items.Clear();

            // Korean gets its own labels, while zh-CN, en-US and any other culture share the
            // English set. Item order matters because the selected index itself is what gets
            // stored in LEVEL_5.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    cmbElectricGearMode.Items.Add("전자 기어 1~4 사용");
                    cmbElectricGearMode.Items.Add("전자 기어 오프셋 사용");

                    cmbEncOutMode.Items.Add("라인드라이버");
                    cmbEncOutMode.Items.Add("라인드라이버+오픈컬렉터");

                    cmbEncOutLogic.Items.Add("A상 리드");
                    cmbEncOutLogic.Items.Add("B상 리드");
                    break;

                case "zh-CN":
                case "en-US":
                default:
                    cmbElectricGearMode.Items.Add("Use Electric Gear 1~4");
                    cmbElectricGearMode.Items.Add("Use Elsctric Gear Offset");

                    cmbEncOutMode.Items.Add("Line Drive only");
                    cmbEncOutMode.Items.Add("Line Drive+Open Collector");

                    cmbEncOutLogic.Items.Add("Phase A lead");
                    cmbEncOutLogic.Items.Add("Phase B lead");
                    break;
            }

            // Numerators and denominators accept 0 up to 2147483647, the largest signed 32-bit
            // value, even though they are set as unsigned DWORD ranges.
            txtElecGearNum1.SetRangeDWord(0, 0, 0U, 2147483647U);
            txtElecGearNum2.SetRangeDWord(0, 0, 0U, 2147483647U);
            txtElecGearNum3.SetRangeDWord(0, 0, 0U, 2147483647U);
            txtElecGearNum4.SetRangeDWord(0, 0, 0U, 2147483647U);

            txtElecGearDen1.SetRangeDWord(0, 0, 0U, 2147483647U);
            txtElecGearDen2.SetRangeDWord(0, 0, 0U, 2147483647U);
            txtElecGearDen3.SetRangeDWord(0, 0, 0U, 2147483647U);
            txtElecGearDen4.SetRangeDWord(0, 0, 0U, 2147483647U);

            // The offset is the only signed field here, limited to the 16-bit range -32768..32767.
            txtElecGearOffset.SetRangeSWord(0, 0, -32768, 32767);
            txtEncOutPulse.SetRangeDWord(0, 0, 0U, 2147483647U);

            // Resolutions are capped at 1073741824, which is 2^30.
            txtMotorRes.SetRangeDWord(0, 0, 0U, 1073741824U);
            txtShaftRes.SetRangeDWord(0, 0, 0U, 1073741824U);
        }

        /// <summary>
        /// Copies LEVEL_5 into the controls using a per-model layout. For L7C, slots 1-4 are gear
        /// numerators, 5-8 are denominators, 9 is gear mode, 10 is offset, 11 is pulse count and 12
        /// is output mode. For every other model, slot 1 is motor resolution, 2 is shaft
        /// resolution, 3 is pulse count, and 4 is output logic on iX7NH or output mode elsewhere.
        /// Convert.ToInt16 throws on non-numeric text.
        /// </summary>
        private void ReadParameters()
        {
            if (ObjectData.LEVEL_0[0] == "L7C")
            {
                txtElecGearNum1.tb.Text = ObjectData.LEVEL_5[1];
                txtElecGearNum2.tb.Text = ObjectData.LEVEL_5[2];
                txtElecGearNum3.tb.Text = ObjectData.LEVEL_5[3];
                txtElecGearNum4.tb.Text = ObjectData.LEVEL_5[4];

                txtElecGearDen1.tb.Text = ObjectData.LEVEL_5[5];
                txtElecGearDen2.tb.Text = ObjectData.LEVEL_5[6];
                txtElecGearDen3.tb.Text = ObjectData.LEVEL_5[7];
                txtElecGearDen4.tb.Text = ObjectData.LEVEL_5[8];

                // Setting SelectedIndex raises cmbElectricGearMode_SelectionChanged once the
                // control is loaded and the index actually changes. That handler shows or hides
                // the offset and gear 2-4 rows and stores the index back into slot 9.
                cmbElectricGearMode.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_5[9]);

                txtElecGearOffset.tb.Text = ObjectData.LEVEL_5[10];
                txtEncOutPulse.tb.Text = ObjectData.LEVEL_5[11];

                cmbEncOutMode.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_5[12]);
            }
            else if (ObjectData.LEVEL_0[0] == "iX7NH")
            {
                txtMotorRes.tb.Text = ObjectData.LEVEL_5[1];
                txtShaftRes.tb.Text = ObjectData.LEVEL_5[2];

                txtEncOutPulse.tb.Text = ObjectData.LEVEL_5[3];
                cmbEncOutLogic.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_5[4]);

                // iX7NH shows the output logic row in place of the output mode row.
                stpEncOutPulse.Visibility = Visibility.Visible;
                stpEncOutLogic.Visibility = Visibility.Visible;
                stpEncOutMode.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtMotorRes.tb.Text = ObjectData.LEVEL_5[1];
                txtShaftRes.tb.Text = ObjectData.LEVEL_5[2];

                txtEncOutPulse.tb.Text = ObjectData.LEVEL_5[3];
                cmbEncOutMode.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_5[4]);

                // These three models only hide the pulse row; the other rows keep whatever
                // visibility they already have.
                if (ObjectData.LEVEL_0[0] == "L7NH" || ObjectData.LEVEL_0[0] == "PEGA" || ObjectData.LEVEL_0[0] == "L7MMT")
                {
                    stpEncOutPulse.Visibility = Visibility.Collapsed;
                }
                else
                {
                    stpEncOutMode.Visibility = stpEncOutPulse.Visibility = Visibility.Visible;
                    stpEncOutLogic.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Order matters here. InitControl picks the gear panel first, then ReadParameters fills
        /// the values and may trigger selection handlers, and UpdateCollape publishes the summary
        /// from the freshly loaded slots.
        /// </summary>
        public void EnterPanel()
        {
            InitControl();
            ReadParameters();
            UpdateCollape();
        }

        /// <summary>
        /// L7C shows the four-gear panel stpEGearPanel1, and every other model shows
        /// stpEGearPanel0.
        /// </summary>
        private void InitControl()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7C":
                    stpEGearPanel0.Visibility = Visibility.Collapsed;
                    stpEGearPanel1.Visibility = Visibility.Visible;
                    break;

                default:
                    stpEGearPanel0.Visibility = Visibility.Visible;
                    stpEGearPanel1.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        public void ExitPanel()
        {
        }

        /// <summary>
        /// The IsLoaded check keeps selections made before the control loads from writing to
        /// LEVEL_5. iX7NH is skipped because its slot 4 holds the output logic written by
        /// cmbEncOutLogic_SelectionChanged. An index of -1, meaning no selection, is never stored.
        /// </summary>
        private void cmbEncOutMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbEncOutMode.IsLoaded) return;
            if (ObjectData.LEVEL_0[0] == "iX7NH") return;

            if (cmbEncOutMode.SelectedIndex != -1)
            {
                // L7C keeps output mode in slot 12 and other models keep it in slot 4; for
                // example, choosing the second item stores "1".
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[12] = Convert.ToString(cmbEncOutMode.SelectedIndex);
                else
                    ObjectData.LEVEL_5[4] = Convert.ToString(cmbEncOutMode.SelectedIndex);
            }
        }

        private void cmbElectricGearMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbElectricGearMode.IsLoaded) return;

            if (cmbElectricGearMode.SelectedIndex != -1)
            {
                // Index 0 shows gears 2-4 and hides the offset, and index 1 does the reverse.
                // Hidden, unlike Collapsed, keeps the rows' layout space.
                switch (cmbElectricGearMode.SelectedIndex)
                {
                    case 0:
                        stpGearOffset.Visibility = Visibility.Hidden;
                        stpEGear2.Visibility = stpEGear3.Visibility = stpEGear4.Visibility = Visibility.Visible;
                        break;

                    case 1:
                        stpGearOffset.Visibility = Visibility.Visible;
                        stpEGear2.Visibility = stpEGear3.Visibility = stpEGear4.Visibility = Visibility.Hidden;
                        break;
                }

                ObjectData.LEVEL_5[9] = Convert.ToString(cmbElectricGearMode.SelectedIndex);
            }
        }

        /// <summary>
        /// This mirrors cmbEncOutMode_SelectionChanged. Only iX7NH stores output logic, in slot 4,
        /// because on other models that slot holds output mode or a gear numerator.
        /// </summary>
        private void cmbEncOutLogic_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbEncOutLogic.IsLoaded) return;
            if (ObjectData.LEVEL_0[0] != "iX7NH") return;

            if (cmbEncOutLogic.SelectedIndex != -1)
            {
                ObjectData.LEVEL_5[4] = Convert.ToString(cmbEncOutLogic.SelectedIndex);
            }
        }

        /// <summary>
        /// Each KeyDown handler copies its text into LEVEL_5 only when IsChanged() returns true.
        /// Handlers whose slot feeds the gear-ratio summary also call UpdateCollape: slots 1 and 2
        /// for non-L7C models, and slots 1 and 5 for L7C.
        /// </summary>
        private void txtMotorRes_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorRes.IsChanged())
            {
                ObjectData.LEVEL_5[1] = txtMotorRes.tb.Text;
                UpdateCollape();
            }
        }

        private void txtShaftRes_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtShaftRes.IsChanged())
            {
                ObjectData.LEVEL_5[2] = txtShaftRes.tb.Text;
                UpdateCollape();
            }
        }

        private void txtElecGearOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearOffset.IsChanged())
            {
                ObjectData.LEVEL_5[10] = txtElecGearOffset.tb.Text;
            }
        }

        /// <summary>
        /// Slot 1 is also the L7C ratio numerator, so the summary is refreshed.
        /// </summary>
        private void txtElecGearNum1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearNum1.IsChanged())
            {
                ObjectData.LEVEL_5[1] = txtElecGearNum1.tb.Text;
                UpdateCollape();
            }
        }

        private void txtElecGearNum2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearNum2.IsChanged())
            {
                ObjectData.LEVEL_5[2] = txtElecGearNum2.tb.Text;
            }
        }

        private void txtElecGearNum3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearNum3.IsChanged())
            {
                ObjectData.LEVEL_5[3] = txtElecGearNum3.tb.Text;
            }
        }

        private void txtElecGearNum4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearNum4.IsChanged())
            {
                ObjectData.LEVEL_5[4] = txtElecGearNum4.tb.Text;
            }
        }

        /// <summary>
        /// Slot 5 is the L7C ratio denominator shown in the summary.
        /// </summary>
        private void txtElecGearDen1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearDen1.IsChanged())
            {
                ObjectData.LEVEL_5[5] = txtElecGearDen1.tb.Text;
                UpdateCollape();
            }
        }

        private void txtElecGearDen2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearDen2.IsChanged())
            {
                ObjectData.LEVEL_5[6] = txtElecGearDen2.tb.Text;
            }
        }

        private void txtElecGearDen3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearDen3.IsChanged())
            {
                ObjectData.LEVEL_5[7] = txtElecGearDen3.tb.Text;
            }
        }

        private void txtElecGearDen4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtElecGearDen4.IsChanged())
            {
                ObjectData.LEVEL_5[8] = txtElecGearDen4.tb.Text;
            }
        }

        /// <summary>
        /// L7C stores the pulse count in slot 11, and other models store it in slot 3.
        /// </summary>
        private void txtEncOutPulse_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEncOutPulse.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[11] = txtEncOutPulse.tb.Text;
                else
                    ObjectData.LEVEL_5[3] = txtEncOutPulse.tb.Text;
            }
        }

        /// <summary>
        /// Builds the ratio text as "numerator / denominator", using slots 1 and 5 for L7C and
        /// slots 1 and 2 otherwise. For example, slot 1 "10000" and slot 5 "1" give "10000 / 1". It
        /// then sends every CollapseText field, so values set by other panels are resent too.
        /// </summary>
        private void UpdateCollape()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7C":
                    CollapseText.txtGearRatio = ObjectData.LEVEL_5[1] + " / " + ObjectData.LEVEL_5[5];
                    break;

                default:
                    CollapseText.txtGearRatio = ObjectData.LEVEL_5[1] + " / " + ObjectData.LEVEL_5[2];
                    break;
            }

            // With no subscribers, the new ratio is only stored in CollapseText.
            if (evtUpdateCollapeData != null)
            {
                evtUpdateCollapeData(new ReceiveGeneralDataEventArgs()
                {
                    Rotate = CollapseText.txtRotate,
                    GearRatio = CollapseText.txtGearRatio,
                    EmgStop = CollapseText.txtEmgStop,
                    EmgTorque = CollapseText.txtEmgTorque,
                    BakeSignal = CollapseText.txtBakeSignal,
                    TqLmTFunc = CollapseText.txtTqLmTFunc,
                    POSSignal = CollapseText.txtPOSSignal,
                    SPDSignal = CollapseText.txtSPDSignal
                });
            }
        }

        /// <summary>
        /// Raised with the current CollapseText summary strings each time the gear ratio is
        /// recomputed.
        /// </summary>
        public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;
    }
}
