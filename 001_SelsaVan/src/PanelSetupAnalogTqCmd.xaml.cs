/*
 * Edits the analog torque command settings (scale, offset, filter) and the speed limit used with
 * them, held as strings in ObjectData.LEVEL_4 slots 9 to 13. EnterPanel fills the speed limit
 * combo box for the current culture and model, then loads the controls and builds the summary.
 * Handlers write changed values back to their slots; scale and offset are also copied into
 * ObjectData.LEVEL_5 at a model-dependent slot. UpdateCollape puts the scale and speed limit text
 * into CollapseText and raises evtUpdateCollapeData with every reference summary field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupAnalogTqCmd.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupAnalogTqCmd : UserControl
    {
        public PanelSetupAnalogTqCmd()
        {
            InitializeComponent();
            txtAnTqCmdScale.SetRangeSWord(0, 0, -1000, 1000);
            txtAnTqCmdOffset.SetRangeSWord(0, 0, -1000, 1000);
            txtAnTqCmdFilter.SetRangeWord(0, 0, 0, 1000);
            txtSpdLmtAtTq.SetRangeWord(0, 0, 0, 6000);
        }

        private void ReadParameters()
        {
            txtAnTqCmdScale.tb.Text = ObjectData.LEVEL_4[9];
            txtAnTqCmdOffset.tb.Text = ObjectData.LEVEL_4[10];
            txtAnTqCmdFilter.tb.Text = ObjectData.LEVEL_4[11];
            cmbSpdLmtFunc.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[12]);
            txtSpdLmtAtTq.tb.Text = ObjectData.LEVEL_4[13];

            UpdateCollape();
        }

        public void EnterPanel()
        {
            // InitControl must run before ReadParameters, because the index read from slot 12 and
            // the summary built from SelectedItem both need the combo box items in place.
            InitControl();
            ReadParameters();
        }

        private void InitControl()
        {
            // Only PHOX gets the third and fourth options; other models get two, so indexes 0 and
            // 1 are the only ones they can select.
            cmbSpdLmtFunc.Items.Clear();
            switch(ParserFile.Culture)
            {
                case "ko-KR":
                    cmbSpdLmtFunc.Items.Add("속도 제한 값으로 제한");
                    cmbSpdLmtFunc.Items.Add("모터 최대 속도 값으로 제한");
                    if (ObjectData.LEVEL_0[0] == "PHOX")
                    {
                        cmbSpdLmtFunc.Items.Add("아날로그 속도 입력으로 제한");
                        cmbSpdLmtFunc.Items.Add("속도 / 아날로그 속도 중 작은 값으로 제한");
                    }
                    break;

                case "en-US":
                case "zh-CN":
                default:
                    cmbSpdLmtFunc.Items.Add("Limited by Parameter Set Velocity (0x230E)");
                    cmbSpdLmtFunc.Items.Add("Limited by Maximum Motor Velocity");
                    if (ObjectData.LEVEL_0[0] == "PHOX")
                    {
                        cmbSpdLmtFunc.Items.Add("Limited by Analog Command Velocity ");
                        cmbSpdLmtFunc.Items.Add("Limited by smaller of parameter or analog input.");
                    }
                    break;
            }
        }

        public void ExitPanel()
        {

        }

        private void cmbSpdLmtFunc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSpdLmtFunc.IsLoaded != true) return;

            // No selection gives index -1, which casts to 65535 as a ushort, so a cleared combo
            // box writes nothing.
            if ((ushort)cmbSpdLmtFunc.SelectedIndex != ushort.MaxValue)
            {
                ObjectData.LEVEL_4[12] = Convert.ToString(cmbSpdLmtFunc.SelectedIndex);
                // The speed limit value box is enabled only for option 0, matching UpdateCollape,
                // which shows slot 13 only when option 0 is stored.
                if (cmbSpdLmtFunc.SelectedIndex == 0) pSpdLmtAtTq.IsEnabled = true;
                else pSpdLmtAtTq.IsEnabled = false;
                UpdateCollape();
            }
        }

        private void txtAnTqCmdScale_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnTqCmdScale.IsChanged())
            {
                int temp;
                // The scale is written only if the text parses as an integer, because the labels
                // below are computed from it.
                bool ret = int.TryParse(txtAnTqCmdScale.tb.Text, out temp);

                if (ret)
                {
                    string strtemp;
                    // The scale is copied into LEVEL_5 slot 28 for L7C and slot 22 for other
                    // models; the offset handler uses slots 29 and 23 the same way.
                    if (ObjectData.LEVEL_0[0] == "L7C")
                    {
                        ObjectData.LEVEL_4[9] = ObjectData.LEVEL_5[28] = strtemp = txtAnTqCmdScale.tb.Text;
                    }
                    else
                    {
                        ObjectData.LEVEL_4[9] = ObjectData.LEVEL_5[22] = strtemp = txtAnTqCmdScale.tb.Text;
                    }
                    // The labels convert the 0.1% unit to percent: a scale of 500 gives 50% and
                    // -50%.
                    lblAnToqPos.Content = (System.Convert.ToString(temp * 0.1) + "%");
                    lblAnToqNeg.Content = ("-" + System.Convert.ToString(temp * 0.1) + "%");
                    UpdateCollape();
                }
            }
        }

        private void txtAnTqCmdOffset_KeyDown(object sender, KeyEventArgs e)
        {
            // The offset, like the filter below, is not part of the summary, so no refresh
            // follows.
            if (txtAnTqCmdOffset.IsChanged())
            {
                string strtemp;
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_4[10] = ObjectData.LEVEL_5[29] = strtemp = txtAnTqCmdOffset.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_4[10] = ObjectData.LEVEL_5[23] = strtemp = txtAnTqCmdOffset.tb.Text;
                }
            }
        }

        private void txtAnTqCmdFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAnTqCmdFilter.IsChanged())
            {
                ObjectData.LEVEL_4[11] = txtAnTqCmdFilter.tb.Text;
            }
        }

        private void txtSpdLmtAtTq_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSpdLmtAtTq.IsChanged())
            {
                ObjectData.LEVEL_4[13] = txtSpdLmtAtTq.tb.Text;
                UpdateCollape();
            }
        }

        #region collapse event handler
        public event ReceiveCollapseReferenceDataHandler evtUpdateCollapeData;
        
        void UpdateCollape()
        {
            // The speed limit summary names the selected option and, for option 0 only, adds the
            // limit from slot 13; for example, option 0 with 3000 gives the option text followed
            // by " : 3000 [rpm]".
            CollapseText.txtAntqCmd = ObjectData.LEVEL_4[9] + " [0.1%/V]";
            if (ObjectData.LEVEL_4[12] == "0") CollapseText.txtSpdLmt = cmbSpdLmtFunc.SelectedItem.ToString() + " : " + ObjectData.LEVEL_4[13] + " [rpm]";
            else CollapseText.txtSpdLmt = cmbSpdLmtFunc.SelectedItem.ToString();

            if (evtUpdateCollapeData != null)
            {
                // Fields other than AntqCmd and SpdLmt are passed on from CollapseText as other
                // panels last set them.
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
