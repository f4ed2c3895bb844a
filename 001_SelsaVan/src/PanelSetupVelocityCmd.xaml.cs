/*
 * Edits a velocity-command mode and eight multi-step speeds that live in the shared
 * ObjectData.LEVEL_4 string array, in slots 19 through 27. EnterPanel copies those slots into the
 * radio buttons and speed boxes. Checking a mode button or pressing keys in a speed box writes the
 * new value back into the same slot. Choosing a mode also enables some of the eight step rows,
 * records the button caption in CollapseText, and raises evtUpdateCollapeData with a summary for
 * subscribers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelSetupVelocityCmd.xaml
    /// </summary>
    public partial class PanelSetupVelocityCmd : UserControl
    {
        /// <summary>
        /// Raised only from UpdateCollape, which runs after each mode selection.
        /// </summary>
        public event ReceiveCollapseReferenceDataHandler evtUpdateCollapeData;

        public PanelSetupVelocityCmd()
        {
            InitializeComponent();
            // All eight speed boxes get identical range settings, so changing the allowed range
            // means editing each line.
            txtMStepSpd1.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd2.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd3.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd4.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd5.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd6.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd7.SetRangeSWord(0, 0, -6000, 6000);
            txtMStepSpd8.SetRangeSWord(0, 0, -6000, 6000);
        }

        private void ReadParameters()
        {
            // Slot 19 holds the mode code "0" to "3". Any other value matches no case and leaves
            // the current radio selection as it was.
            switch (ObjectData.LEVEL_4[19])
            {
                case "0":
                    this.rbAnVel.IsChecked = true;
                    break;
                case "1":
                    this.rbAnVelSpd12.IsChecked = true;
                    break;
                case "2":
                    this.rbAnVelSpd123.IsChecked = true;
                    break;
                case "3":
                    this.rbSpd123.IsChecked = true;
                    break;
            }
            // Slots 20 to 27 map in order to speed boxes 1 to 8. The stored text is shown as is,
            // with no range check at this point.
            txtMStepSpd1.tb.Text = ObjectData.LEVEL_4[20];
            txtMStepSpd2.tb.Text = ObjectData.LEVEL_4[21];
            txtMStepSpd3.tb.Text = ObjectData.LEVEL_4[22];
            txtMStepSpd4.tb.Text = ObjectData.LEVEL_4[23];
            txtMStepSpd5.tb.Text = ObjectData.LEVEL_4[24];
            txtMStepSpd6.tb.Text = ObjectData.LEVEL_4[25];
            txtMStepSpd7.tb.Text = ObjectData.LEVEL_4[26];
            txtMStepSpd8.tb.Text = ObjectData.LEVEL_4[27];
        }

        /// <summary>
        /// Reloads from the shared array on every entry, so edits made elsewhere since the last
        /// visit appear here. ExitPanel saves nothing, because the handlers already write through
        /// on each change.
        /// </summary>
        public void EnterPanel()
        {
            ReadParameters();
        }
        public void ExitPanel()
        {

        }

        private void rbVelMode_Checked(object sender, RoutedEventArgs e)
        {
            // The match is made on the control's Name, so renaming a radio button in XAML stops
            // its case from matching. If the source is not a RadioButton, rb is null and the next
            // line throws.
            var rb = e.OriginalSource as RadioButton;
            switch (rb.Name.ToString())
            {
                // rbAnVel disables all eight step rows. rbAnVelSpd12 enables rows 1 to 4 and
                // disables rows 5 to 8. The other two modes enable all eight rows.
                case "rbAnVel":
                    ObjectData.LEVEL_4[19] = "0";
                    this.stpMstep1.IsEnabled = false; this.stpMstep2.IsEnabled = false; this.stpMstep3.IsEnabled = false;
                    this.stpMstep4.IsEnabled = false; this.stpMstep5.IsEnabled = false; this.stpMstep6.IsEnabled = false;
                    this.stpMstep7.IsEnabled = false; this.stpMstep8.IsEnabled = false;
                    break;

                case "rbAnVelSpd12":
                    ObjectData.LEVEL_4[19] = "1";
                    this.stpMstep1.IsEnabled = true; this.stpMstep2.IsEnabled = true; this.stpMstep3.IsEnabled = true;
                    this.stpMstep4.IsEnabled = true; this.stpMstep5.IsEnabled = false; this.stpMstep6.IsEnabled = false;
                    this.stpMstep7.IsEnabled = false; this.stpMstep8.IsEnabled = false;
                    break;

                case "rbAnVelSpd123":
                    ObjectData.LEVEL_4[19] = "2";
                    this.stpMstep1.IsEnabled = true; this.stpMstep2.IsEnabled = true; this.stpMstep3.IsEnabled = true;
                    this.stpMstep4.IsEnabled = true; this.stpMstep5.IsEnabled = true; this.stpMstep6.IsEnabled = true;
                    this.stpMstep7.IsEnabled = true; this.stpMstep8.IsEnabled = true;
                    break;

                case "rbSpd123":
                    ObjectData.LEVEL_4[19] = "3";
                    this.stpMstep1.IsEnabled = true; this.stpMstep2.IsEnabled = true; this.stpMstep3.IsEnabled = true;
                    this.stpMstep4.IsEnabled = true; this.stpMstep5.IsEnabled = true; this.stpMstep6.IsEnabled = true;
                    this.stpMstep7.IsEnabled = true; this.stpMstep8.IsEnabled = true;
                    break;
            }
            // Runs after the switch even when no case matched, so an unknown button still updates
            // the caption and raises the event while slot 19 stays unchanged.
            CollapseText.txtVelMode = rb.Content.ToString();
            UpdateCollape();
        }

        /// <summary>
        /// Writes slot 20 only when IsChanged returns true. Speed boxes 2 to 8 follow the same
        /// pattern for slots 21 to 27.
        /// </summary>
        private void txtMStepSpd1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd1.IsChanged() == true)
            {
                ObjectData.LEVEL_4[20] = txtMStepSpd1.tb.Text;
            }
        }

        private void txtMStepSpd2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd2.IsChanged() == true)
            {
                ObjectData.LEVEL_4[21] = txtMStepSpd2.tb.Text;
            }
        }

        private void txtMStepSpd3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd3.IsChanged() == true)
            {
                ObjectData.LEVEL_4[22] = txtMStepSpd3.tb.Text;
            }
        }

        private void txtMStepSpd4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd4.IsChanged() == true)
            {
                ObjectData.LEVEL_4[23] = txtMStepSpd4.tb.Text;
            }
        }

        private void txtMStepSpd5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd5.IsChanged() == true)
            {
                ObjectData.LEVEL_4[24] = txtMStepSpd5.tb.Text;
            }
        }

        private void txtMStepSpd6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd6.IsChanged() == true)
            {
                ObjectData.LEVEL_4[25] = txtMStepSpd6.tb.Text;
            }
        }

        private void txtMStepSpd7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd7.IsChanged() == true)
            {
                ObjectData.LEVEL_4[26] = txtMStepSpd7.tb.Text;
            }
        }

        private void txtMStepSpd8_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMStepSpd8.IsChanged() == true)
            {
                ObjectData.LEVEL_4[27] = txtMStepSpd8.tb.Text;
            }
        }

        private void UpdateCollape()
        {
            // With no subscribers, nothing is built or sent.
            if (evtUpdateCollapeData != null)
            {
                // A new args object is filled from the current CollapseText fields, so texts set
                // by other panels go out too. Select_VelMode carries the raw mode code from slot
                // 19.
                evtUpdateCollapeData(new ReceiveReferenceDataEventArgs()
                {
                    Coordinate = CollapseText.txtCoordinate,
                    Override = CollapseText.txtOverride,
                    PulseLogic = CollapseText.txtPulseLogic,
                    PulseFilter = CollapseText.txtPulseFilter,
                    VelMode = CollapseText.txtVelMode,
                    AntqCmd = CollapseText.txtAntqCmd,
                    SpdLmt = CollapseText.txtSpdLmt,
                    Select_VelMode = ObjectData.LEVEL_4[19]
                });
            }
        }
    }
}
