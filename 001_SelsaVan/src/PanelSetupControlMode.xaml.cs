/*
 * Keeps a stored control-mode code (the string in ObjectData.LEVEL_3[0], "0" to "9") in step with
 * a group of radio buttons. EnterPanel reads the stored code and checks the matching button. When
 * a button is checked, the shared handler writes that button's code back, flags in CollapseText
 * whether the code changed, and saves the button's caption. It then raises evtUpdateCollapeData
 * with the numeric code and caption.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.IO.Ports;

using System.Management;

using System.Net.NetworkInformation;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupControlMode.xaml 的互動邏輯
    /// </summary>
    public partial class PanelSetupControlMode : UserControl
    {
        //傳送資料給CollapseControlMode.cs
        public event ReceiveCollapseControlModeDataHandler evtUpdateCollapeData;
        public PanelSetupControlMode()
        {
            InitializeComponent();
        }

        private void ReadParameter()
        {
            // Only the first element of LEVEL_3 holds the mode; each code from "0" to "9" selects
            // exactly one button.
            switch (ObjectData.LEVEL_3[0])
            {
                case "0":
                    rbIndex.IsChecked = true;
                    break;

                case "1":
                    rbPulse.IsChecked = true;
                    break;
                case "2":
                    rbVel.IsChecked = true;
                    break;
                case "3":
                    rbToque.IsChecked = true;
                    break;
                case "4":
                    rbIdxPls.IsChecked = true;
                    break;
                case "5":
                    rbPlsVel.IsChecked = true;
                    break;
                case "6":
                    rbPlsToq.IsChecked = true;
                    break;
                case "7":
                    rbVelToq.IsChecked = true;
                    break;
                case "8":
                    rbIdxVel.IsChecked = true;
                    break;
                case "9":
                    rbIdxToq.IsChecked = true;
                    break;
              

                // Any other value, including an empty string, leaves the current selection
                // untouched.
                default:

                    break;
            }

        }

        public void EnterPanel()
        {
            // Refreshes the buttons from shared data each time the panel is shown, since another
            // panel may have changed LEVEL_3.
            ReadParameter();
        }

        public void ExitPanel()
        {
         

        }

        private void rbIndex_Checked(object sender, RoutedEventArgs e)
        {
            // One handler serves every mode button, so the sender is identified by its Name and
            // each case label must match a XAML name exactly.
            RadioButton rbCheckBox = e.OriginalSource as RadioButton;
            // Snapshot taken before the switch overwrites the code, so a real change can be
            // detected below.
            string strBefore = ObjectData.LEVEL_3[0];//更改前的值

            // Example: checking rbPlsVel stores "5".
            switch (rbCheckBox.Name.ToString())
            {
                case "rbIndex":
                    ObjectData.LEVEL_3[0] = "0";
                    break;

                case "rbPulse":
                    ObjectData.LEVEL_3[0] = "1";
                    break;
                case "rbVel":
                    ObjectData.LEVEL_3[0] = "2";
                    break;
                case "rbToque":
                    ObjectData.LEVEL_3[0] = "3";
                    break;
                case "rbIdxPls":
                    ObjectData.LEVEL_3[0] = "4";
                    break;
                case "rbPlsVel":
                    ObjectData.LEVEL_3[0] = "5";
                    break;
                case "rbPlsToq":
                    ObjectData.LEVEL_3[0] = "6";
                    break;
                case "rbVelToq":
                    ObjectData.LEVEL_3[0] = "7";
                    break;
                case "rbIdxVel":
                    ObjectData.LEVEL_3[0] = "8";
                    break;
                case "rbIdxToq":
                    ObjectData.LEVEL_3[0] = "9";
                    break;

                // An unlisted button name keeps the old code, so changeConMode ends up false.
                default:
                    break;
            }

            // Example: the stored code is "2" and rbVel is checked again, so the value is
            // unchanged and the flag is cleared.
            if (strBefore != ObjectData.LEVEL_3[0])//如果有更改才顯示
            {
                CollapseText.changeConMode = true;
            }
            else
            {
                CollapseText.changeConMode = false;
            }

            CollapseText.txtControlMode = rbCheckBox.Content.ToString();
            UpdateCollape();
        }
        /// <summary>
        /// 傳送資料給CollapseControlMode.cs
        /// </summary>
        private void UpdateCollape()
        {
            if (evtUpdateCollapeData != null)
            {
                ReceiveControlModeDataEventArgs eventArgs = new ReceiveControlModeDataEventArgs();
                // The one-digit code string is parsed to a number, so "7" becomes 7.
                eventArgs.Num_controlMode = Convert.ToUInt16(ObjectData.LEVEL_3[0]);
                eventArgs.controlMode =  CollapseText.txtControlMode;

                evtUpdateCollapeData( eventArgs);
            }
        }

    }
}
