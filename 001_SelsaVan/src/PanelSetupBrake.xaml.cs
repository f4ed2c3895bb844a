/*
 * Edits three values stored in ObjectData.LEVEL_5 (brake output speed, brake output time and PWM
 * delay) and mirrors each one into a label beside its text box. L7C keeps them in slots 17, 18 and
 * 16, and other models use slots 9, 10 and 8. EnterPanel loads the values and publishes the
 * summary, and each edit writes back and republishes. ConfirmDefault compares the three slots with
 * their default strings and sets CollapseText.txtBakeSignal to a default or user-setting label in
 * Korean or English.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    public partial class PanelSetupBrake : UserControl
    {
        public PanelSetupBrake()
        {
            InitializeComponent();

            // Limits are speed 0..6000, and time and delay 0..1000.
            txtBrkOutSpd.SetRangeWord(0, 0, 0, 6000);
            txtBrkOutTime.SetRangeWord(0, 0, 0, 1000);
            txtPWMDelayTime.SetRangeWord(0, 0, 0, 1000);
        }

        /// <summary>
        /// Each chained assignment sets the label and the text box to the same slot string. The
        /// summary is refreshed at the end so the brake label matches what was loaded.
        /// </summary>
        private void ReadParameters()
        {
            if (ObjectData.LEVEL_0[0] == "L7C")
            {
                lbBrkOutSpd.Text = txtBrkOutSpd.tb.Text = ObjectData.LEVEL_5[17];
                lbBrkOutTime.Text = txtBrkOutTime.tb.Text = ObjectData.LEVEL_5[18];
                lbPWMDelayTime.Text = txtPWMDelayTime.tb.Text = ObjectData.LEVEL_5[16];
            }
            else
            {
                lbBrkOutSpd.Text = txtBrkOutSpd.tb.Text = ObjectData.LEVEL_5[9];
                lbBrkOutTime.Text = txtBrkOutTime.tb.Text = ObjectData.LEVEL_5[10];
                lbPWMDelayTime.Text = txtPWMDelayTime.tb.Text = ObjectData.LEVEL_5[8];
            }

            UpdateCollape();
        }

        public void EnterPanel()
        {
            ReadParameters();
        }

        public void ExitPanel()
        {
        }

        /// <summary>
        /// The chained assignment updates the model's slot and the label together. UpdateCollape
        /// follows so the default or user-setting label tracks the edit.
        /// </summary>
        private void txtBrkOutSpd_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtBrkOutSpd.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[17] = lbBrkOutSpd.Text = txtBrkOutSpd.tb.Text;
                else
                    ObjectData.LEVEL_5[9] = lbBrkOutSpd.Text = txtBrkOutSpd.tb.Text;

                UpdateCollape();
            }
        }

        private void txtBrkOutTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtBrkOutTime.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[18] = lbBrkOutTime.Text = txtBrkOutTime.tb.Text;
                else
                    ObjectData.LEVEL_5[10] = lbBrkOutTime.Text = txtBrkOutTime.tb.Text;

                UpdateCollape();
            }
        }

        private void txtPWMDelayTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPWMDelayTime.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[16] = lbPWMDelayTime.Text = txtPWMDelayTime.tb.Text;
                else
                    ObjectData.LEVEL_5[8] = lbPWMDelayTime.Text = txtPWMDelayTime.tb.Text;

                UpdateCollape();
            }
        }

        /// <summary>
        /// ConfirmDefault must run before the event so txtBakeSignal is current. The other
        /// CollapseText fields are sent as other panels last left them.
        /// </summary>
        private void UpdateCollape()
        {
            ConfirmDefault();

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
        /// nCount is a bit mask with one bit per value that differs from its default: 0x1 for speed
        /// ("100"), 0x2 for time ("100") and 0x4 for delay ("10"). The comparison is on exact
        /// strings, so "0100" counts as changed. For example, speed "100", time "50" and delay "10"
        /// give nCount 0x2, which selects the user-setting text.
        /// </summary>
        private void ConfirmDefault()
        {
            int nCount = 0;

            // A model in neither case list leaves nCount at 0 and is always reported as default.
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7P":
                case "L7NH":
                case "PEGA":
                case "L7MMT":
                case "iX7NH":
                case "PHOX":
                    if (ObjectData.LEVEL_5[9] == "100")
                        nCount &= ~0x1;
                    else
                        nCount |= 0x1;

                    if (ObjectData.LEVEL_5[10] == "100")
                        nCount &= ~0x2;
                    else
                        nCount |= 0x2;

                    if (ObjectData.LEVEL_5[8] == "10")
                        nCount &= ~0x4;
                    else
                        nCount |= 0x4;
                    break;

                case "L7C":
                    if (ObjectData.LEVEL_5[17] == "100")
                        nCount &= ~0x1;
                    else
                        nCount |= 0x1;

                    if (ObjectData.LEVEL_5[18] == "100")
                        nCount &= ~0x2;
                    else
                        nCount |= 0x2;

                    if (ObjectData.LEVEL_5[16] == "10")
                        nCount &= ~0x4;
                    else
                        nCount |= 0x4;
                    break;
            }


            // Any set bit selects the user-setting label. Korean culture gets Korean text, and
            // every other culture gets English.
            if (nCount != 0)
            {
                if (ParserFile.Culture == "ko-KR")
                    CollapseText.txtBakeSignal = "사용자 설정";
                else
                    CollapseText.txtBakeSignal = "User Setting";
            }
            else
            {
                if (ParserFile.Culture == "ko-KR")
                    CollapseText.txtBakeSignal = "초기값";
                else
                    CollapseText.txtBakeSignal = "Default";
            }
        }

        public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;
    }
}
