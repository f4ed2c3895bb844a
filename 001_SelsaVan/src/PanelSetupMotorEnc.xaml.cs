/*
 * Switches the encoder setting between automatic ("smart") and manual, based on the drive model in
 * ObjectData.LEVEL_0[0]. The radio handlers write slots 0 and 2 of ObjectData.LEVEL_2 and the
 * shared CollapseText strings. They then raise evtUpdateCollapeData from those strings. EnterPanel
 * must run before use, because it restores the radio visibility that a "PHOX" drive hides.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    public partial class PanelSetupMotorEnc : UserControl
    {
        public event ReceiveCollapseMotorDataHandler evtUpdateCollapeData;

        public PanelSetupMotorEnc()
        {
            InitializeComponent();
        }

        UInt16 nDrvFamily = 0;

        void ReadParameter()
        {
            // The smart-encoder code depends on the drive: "1" for "L7C" and "4" for any other
            // model. Any other stored code selects manual.
            if (ObjectData.LEVEL_0[0] == "L7C")
            {
                if(ObjectData.LEVEL_2[2] == "1") 
                    rbSmartEnc.IsChecked = true;
                else                            
                    rbManual.IsChecked = true;
            }
            else 
            {
                if (ObjectData.LEVEL_2[2] == "4")
                    rbSmartEnc.IsChecked = true;
                else
                    rbManual.IsChecked = true;
            }
        }

        public void EnterPanel()
        {
            // Both buttons are made visible first, because a previous "PHOX" visit may have
            // collapsed the smart option.
            rbSmartEnc.Visibility = rbManual.Visibility = Visibility.Visible;
            // "PHOX" drives only get manual mode. rbManual_Checked fires only if the button was
            // not already checked.
            if (ObjectData.LEVEL_0[0] == "PHOX")
            {
                rbManual.IsChecked = true;
                rbSmartEnc.Visibility = Visibility.Collapsed;
            }
            else ReadParameter();


        }

        public void ExitPanel()
        {

        }

        private void rbSmartEnc_Checked(object sender, RoutedEventArgs e)
        {
            ObjectData.LEVEL_2[0] = "0";
            // Uses the same drive-specific code that ReadParameter checks, so a later visit
            // reselects this button.
            if (ObjectData.LEVEL_0[0] == "L7C")         ObjectData.LEVEL_2[2] = "1";
            else                                        ObjectData.LEVEL_2[2] = "4";

            // In auto mode, all three summary fields show "Auto" instead of slot values.
            string sText = "Auto";
            CollapseText.txtResolution = sText;
            CollapseText.txtEncoderType = sText;
            CollapseText.txtMotorID = sText;
            UpdateCollape();
        }

        private void rbManual_Checked(object sender, RoutedEventArgs e)
        {
            ObjectData.LEVEL_2[0] = "1";

            // Same unit rule as PanelSetupMotor.UpdateCollape: linear type "1" shows slot 20 in
            // nm, and otherwise slot 3 is shown in ppr.
            if (ObjectData.LEVEL_2[6] == "1")
            {
                CollapseText.txtMotorID = ObjectData.LEVEL_2[1];
                CollapseText.txtEncoderType = ObjectData.LEVEL_2[2];
                CollapseText.txtResolution = ObjectData.LEVEL_2[20] + " nm";
            }
            else
            {
                CollapseText.txtMotorID = ObjectData.LEVEL_2[1];
                CollapseText.txtEncoderType = ObjectData.LEVEL_2[2];
                CollapseText.txtResolution = ObjectData.LEVEL_2[3] + " ppr";
            }
            UpdateCollape();
        }

        /// <summary>
        /// Sends the CollapseText strings set by the radio handlers, not the raw slots. Calling it
        /// before either handler has run sends whatever those strings already hold.
        /// </summary>
        private void UpdateCollape()
        {
            if (this.evtUpdateCollapeData != null)
            {
                evtUpdateCollapeData(new ReceiveMotorDataEventArgs()
                {
                    Select_Manual = ObjectData.LEVEL_2[0],
                    MotorID = CollapseText.txtMotorID,
                    EncType = CollapseText.txtEncoderType,
                    EncRes = CollapseText.txtResolution
                });
            }
        }
    }
}
