/*
 * Edits the analog velocity command scale, offset, filter and clamp, held as strings in
 * ObjectData.LEVEL_4 slots 15 to 18. EnterPanel loads the four text boxes and builds the summary;
 * each KeyDown handler writes its text back when IsChanged reports a change. Only the scale
 * appears in the summary, so only its handler calls UpdateCollape, which stores the scale in
 * CollapseText and raises evtUpdateCollapeData with every reference summary field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupAnalogVelCmd.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupAnalogVelCmd : UserControl
    {
        public PanelSetupAnalogVelCmd()
        {
            InitializeComponent();
            txtAnVelCmdScale.SetRangeSWord(0, 0, -1000, 1000);
            txtAnVelCmdOffset.SetRangeSWord(0, 0, -1000, 1000);
            txtAnVelCmdFilter.SetRangeWord(0, 0, 0, 1000);
            txtAnVelCmdClamp.SetRangeWord(0, 0, 0, 1000);
        }

        private void ReadParameters()
        {
            txtAnVelCmdScale.tb.Text = ObjectData.LEVEL_4[15];
            txtAnVelCmdOffset.tb.Text = ObjectData.LEVEL_4[16];
            txtAnVelCmdFilter.tb.Text = ObjectData.LEVEL_4[17];
            txtAnVelCmdClamp.tb.Text = ObjectData.LEVEL_4[18];

            // The summary is built on entry so listeners see the loaded scale before any edit.
            UpdateCollape();
        }

        public void EnterPanel()
        {
            ReadParameters();
        }

        public void ExitPanel()
        {

        }

        private void txtAnVelCmdScale_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnVelCmdScale.IsChanged())
            {
                ObjectData.LEVEL_4[15] = txtAnVelCmdScale.tb.Text;

                UpdateCollape();
            }
        }

        private void txtAnVelCmdOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnVelCmdOffset.IsChanged())
            {
                ObjectData.LEVEL_4[16] = txtAnVelCmdOffset.tb.Text;
            }
        }

        private void txtAnVelCmdFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnVelCmdFilter.IsChanged())
            {
                ObjectData.LEVEL_4[17] = txtAnVelCmdFilter.tb.Text;
            }
        }

        private void txtAnVelCmdClamp_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnVelCmdClamp.IsChanged())
            {
                ObjectData.LEVEL_4[18] = txtAnVelCmdClamp.tb.Text;
            }
        }

        #region collapse event handler
        public event ReceiveCollapseReferenceDataHandler evtUpdateCollapeData;

        void UpdateCollape()
        {
            // For example, a scale of "3000" in slot 15 becomes "3000 [rpm/V]".
            CollapseText.txtAnVelCmd = ObjectData.LEVEL_4[15] + " [rpm/V]";

            if (evtUpdateCollapeData != null)
            {
                // All other fields come unchanged from CollapseText, as the other reference panels
                // last set them.
                evtUpdateCollapeData(new ReceiveReferenceDataEventArgs()
                {
                    Coordinate = CollapseText.txtCoordinate,
                    Override = CollapseText.txtOverride,
                    PulseLogic = CollapseText.txtPulseLogic,
                    PulseFilter = CollapseText.txtPulseFilter,
                    VelMode = CollapseText.txtVelMode,
                    AnVelCmd = CollapseText.txtAnVelCmd,
                    AntqCmd = CollapseText.txtAntqCmd,
                    SpdLmt = CollapseText.txtSpdLmt
                });
            }
        }
        #endregion
    }
}
