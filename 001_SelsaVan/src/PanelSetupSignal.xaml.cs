/*
 * Shows and edits three speed-signal settings (ZSPD, TGON, INSPD), stored as text in the shared
 * ObjectData.LEVEL_5 array. Slots 33–35 are used when ObjectData.LEVEL_0[0] is "L7C" and slots
 * 27–29 otherwise. EnterPanel loads those slots into the boxes, and each KeyDown handler writes
 * its box back once the box reports a change. Both paths end in UpdateCollape, which recomputes
 * the shared CollapseText.txtSPDSignal label and then raises evtUpdateCollapeData.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupSignal.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupSignal : UserControl
    {
        /// <summary>
        /// Raised after every load or edit. The payload carries every CollapseText summary field,
        /// not only the one this panel sets, so subscribers get the full current summary.
        /// </summary>
        public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;
   
        public PanelSetupSignal()
        {
            InitializeComponent();

            txtZSPDRange.SetRangeWord(0, 0, 0, 6000);
            txtTGONRange.SetRangeWord(0, 0, 0, 6000);
            txtINSPDRange.SetRangeWord(0, 0, 0, 6000);

        }

        /// <summary>
        /// Copies the stored text into each box without conversion, then refreshes the summary so
        /// it matches what was just loaded.
        /// </summary>
        private void ReadParameters()
        {
            // The model check picks which slot trio backs the boxes. The KeyDown handlers and
            // ConfirmDefault must use the same slots, or edits would land where this loader never
            // reads.
            if (ObjectData.LEVEL_0[0] == "L7C")
            {
                txtZSPDRange.tb.Text = ObjectData.LEVEL_5[33];
                txtTGONRange.tb.Text = ObjectData.LEVEL_5[34];
                txtINSPDRange.tb.Text = ObjectData.LEVEL_5[35];
            }
            else
            {
                txtZSPDRange.tb.Text = ObjectData.LEVEL_5[27];
                txtTGONRange.tb.Text = ObjectData.LEVEL_5[28];
                txtINSPDRange.tb.Text = ObjectData.LEVEL_5[29];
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

        #region +++++ Event Handler +++++

        private void txtZSPDRange_KeyDown(object sender, KeyEventArgs e)
        {
            // Writes back only when IsChanged() returns true, so keys that leave the value as it
            // was do not raise the update event.
            if (txtZSPDRange.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[33] = txtZSPDRange.tb.Text;
                else
                    ObjectData.LEVEL_5[27] = txtZSPDRange.tb.Text;
                UpdateCollape();
            }
        }

        private void txtTGONRange_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTGONRange.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[34] = txtTGONRange.tb.Text;
                else
                    ObjectData.LEVEL_5[28] = txtTGONRange.tb.Text;
                UpdateCollape();
            }
        }

        private void txtINSPDRange_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtINSPDRange.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[35] = txtINSPDRange.tb.Text;
                else
                    ObjectData.LEVEL_5[29] = txtINSPDRange.tb.Text;
                UpdateCollape();
            }
        }

        #endregion

        /// <summary>
        /// ConfirmDefault must run first, because the event payload reads
        /// CollapseText.txtSPDSignal, which that method rewrites.
        /// </summary>
        private void UpdateCollape()
        {
            ConfirmDefault();

            if (evtUpdateCollapeData != null)
            {
                evtUpdateCollapeData(new ReceiveGeneralDataEventArgs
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
        
        private void ConfirmDefault()
        {
            // Bit 0x1 flags ZSPD, 0x2 flags TGON and 0x4 flags INSPD when the slot differs from
            // the compared text, and any set bit marks the group as user-set. Example: slots
            // holding "10", "250", "100" give 0x0002, so the label becomes "User Setting".
            int nDefflag = 0x00;

            switch (ObjectData.LEVEL_0[0])
            {
                case "L7P":
                case "L7NH":
                case "PEGA":
                case "L7MMT":
                case "iX7NH":
                case "PHOX":
                    if (ObjectData.LEVEL_5[27] == "10") // ZSPD
                        nDefflag &= (~0x0001);
                    else
                        nDefflag |= 0x0001;

                    if (ObjectData.LEVEL_5[28] == "100") // TGON
                        nDefflag &= (~0x0002);
                    else
                        nDefflag |= (0x0002);

                    if (ObjectData.LEVEL_5[29] == "100") // INSPD
                        nDefflag &= (~0x0004);
                    else
                        nDefflag |= (0x0004);
                    break;

                case "L7C":
                    if (ObjectData.LEVEL_5[33] == "10") // ZSPD
                        nDefflag &= (~0x0001);
                    else
                        nDefflag |= 0x0001;

                    if (ObjectData.LEVEL_5[34] == "100") // TGON
                        nDefflag &= (~0x0002);
                    else
                        nDefflag |= (0x0002);

                    if (ObjectData.LEVEL_5[35] == "100") // INSPD
                        nDefflag &= (~0x0004);
                    else
                        nDefflag |= (0x0004);
                    break;

                // Model strings not listed leave the flag at zero, so the label reads as the
                // default text whatever the slots hold.
                default:
                    break;
            }

            // Only "ko-KR" gets Korean text; every other culture gets the English label.
            if (nDefflag != 0)
            {
                if (ParserFile.Culture == "ko-KR")	CollapseText.txtSPDSignal = "사용자 설정";
                else													    CollapseText.txtSPDSignal = "User Setting";
            }
            else
            {
                if (ParserFile.Culture == "ko-KR")	CollapseText.txtSPDSignal = "초기값";
                else													    CollapseText.txtSPDSignal = "Default";
            }
        }
    }
}
