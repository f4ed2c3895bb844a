/*
 * Sets up the rotation direction page, where ObjectData.LEVEL_5[0] holds "0" or "1". The two
 * direction buttons write that slot, redraw which button is highlighted and rebuild the rotation
 * text in the shared CollapseText summary. L7MMT drives get their own pair of buttons, so
 * InitControl and UpdateVisible both branch on ObjectData.LEVEL_0[0] to act on the pair that is
 * shown. Each refresh raises evtUpdateCollapeData with the full general-data summary.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupRotation.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupRotation : UserControl
    {
        public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;

        public PanelSetupRotation()
        {
            InitializeComponent();
        }

        public void EnterPanel()
        {
            // The visible pair must be chosen before ReadParameter colors it, since UpdateVisible
            // only touches the pair that matches the current drive.
            InitControl();
            ReadParameter();
        }

        private void InitControl()
        {
            if(ObjectData.LEVEL_0[0] == "L7MMT")
            {
                btnRotate0.Visibility = btnRotate1.Visibility = Visibility.Collapsed;
                btnRotate0L7MMT.Visibility = btnRotate1L7MMT.Visibility = Visibility.Visible;
            }
            else
            {
                btnRotate0.Visibility = btnRotate1.Visibility = Visibility.Visible;
                btnRotate0L7MMT.Visibility = btnRotate1L7MMT.Visibility = Visibility.Collapsed;
            }
        }

        private void ReadParameter()
        {
            // Entering writes nothing. It redraws the highlight and resends the summary for the
            // stored value, so a listener is current even if no button is pressed.
            UpdateVisible();
            UpdateCollape();
        }
        public void ExitPanel()
        {
        }

        private void btnRotate0_Click(object sender, RoutedEventArgs e)
        {
            // The value is stored first because UpdateVisible and UpdateCollape both read slot 0
            // instead of taking the new value as an argument.
            ObjectData.LEVEL_5[0] = "0";
            UpdateVisible();
            UpdateCollape();
        }

        private void btnRotate1_Click(object sender, RoutedEventArgs e)
        {
            ObjectData.LEVEL_5[0] = "1";
            UpdateVisible();
            UpdateCollape();
        }

        private void UpdateVisible()
        {
            // Red marks the active direction and gray the other; a slot value other than "0" or
            // "1" leaves both colors as they were.
            if(ObjectData.LEVEL_5[0] == "0")
            {
                if (ObjectData.LEVEL_0[0] == "L7MMT")
                {
                    btnRotate0L7MMT.Background = System.Windows.Media.Brushes.Red;
                    btnRotate1L7MMT.Background = System.Windows.Media.Brushes.LightGray;
                }
                else
                {
                    btnRotate0.Background = System.Windows.Media.Brushes.Red;
                    btnRotate1.Background = System.Windows.Media.Brushes.LightGray;
                }
            }
            else if(ObjectData.LEVEL_5[0] == "1")
            {
                if (ObjectData.LEVEL_0[0] == "L7MMT")
                {
                    btnRotate0L7MMT.Background = System.Windows.Media.Brushes.LightGray;
                    btnRotate1L7MMT.Background = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    btnRotate0.Background = System.Windows.Media.Brushes.LightGray;
                    btnRotate1.Background = System.Windows.Media.Brushes.Red;
                }
            }
        }

        private void UpdateCollape()
        {
            // A slot value other than "0" or "1" keeps the previous txtRotate text. zh-CN and
            // unknown cultures get the English wording.
            if (ObjectData.LEVEL_5[0] == "0")
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        CollapseText.txtRotate = "정방향 지령으로 반시계 방향 회전";
                        break;
                    case "zh-CN":
                    case "en-US":
                    default:
                        CollapseText.txtRotate = "CCW rotate by positive command";
                        break;
                }
            }
            else if (ObjectData.LEVEL_5[0] == "1")
            {
                switch(ParserFile.Culture)
                {
                    case "ko-KR":
                        CollapseText.txtRotate = "정방향 지령으로 시계 방향 회전";
                        break;
                    case "zh-CN":
                    case "en-US":
                    default:
                        CollapseText.txtRotate = "CW rotate by positive command";
                        break;
                }
            }

            // The event also carries the gear ratio, stop, brake, torque limit and signal texts
            // that other panels keep in CollapseText, so each raise sends the whole general
            // section.
            if (evtUpdateCollapeData != null)
            {
                ReceiveGeneralDataEventArgs ea = new ReceiveGeneralDataEventArgs();

                ea.Rotate = CollapseText.txtRotate;
                ea.GearRatio = CollapseText.txtGearRatio;

                ea.EmgStop = CollapseText.txtEmgStop;
                ea.EmgTorque = CollapseText.txtEmgTorque;

                ea.BakeSignal = CollapseText.txtBakeSignal;
                ea.TqLmTFunc = CollapseText.txtTqLmTFunc;

                ea.POSSignal = CollapseText.txtPOSSignal;
                ea.SPDSignal = CollapseText.txtSPDSignal;

                evtUpdateCollapeData(ea);
            }
        }
    }
}
