/*
 * Edits the emergency-stop mode, its torque value and the dynamic-brake mode. All three are kept
 * as text in ObjectData.LEVEL_5, at slots 13–15 when ObjectData.LEVEL_0[0] is "L7C" and at 5–7
 * otherwise. EnterPanel loads the slots into two radio groups and a torque box, and the Checked
 * and KeyDown handlers write the user's choice back to the same slots. After each load or edit,
 * UpdateEmgTorqueText and UpdateEmgStopText rebuild the CollapseText.txtEmgTorque and txtEmgStop
 * summaries from the stored slots. UpdateCollape then raises evtUpdateCollapeData with every
 * CollapseText field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupStopConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupStopConfig : UserControl
    {
        public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;
           
        /// <summary>
        /// Caption of the currently selected stop-mode radio button. It is kept so the torque box's
        /// KeyDown can rebuild the torque summary without knowing which button is checked. It stays
        /// null until a stop mode of "0" or "1" has been read or chosen.
        /// </summary>
        private string EmgTorqueContent;

        public PanelSetupStopConfig()
        {
            InitializeComponent();

            txtEmgTorque.SetRangeWord(0, 0, 0, 5000);
         }

        /// <summary>
        /// Only the torque slot goes straight into a box; the two mode slots become radio
        /// selections through the switches below.
        /// </summary>
        private void ReadParameters()
        {
            string str_emg_stop = "";
            string str_dynamic_stop = "";

            if (ObjectData.LEVEL_0[0] == "L7C")
            {
                str_emg_stop = ObjectData.LEVEL_5[13];
                txtEmgTorque.tb.Text = ObjectData.LEVEL_5[14];
                str_dynamic_stop = ObjectData.LEVEL_5[15];
            }
            else
            {
                str_emg_stop = ObjectData.LEVEL_5[5];
                txtEmgTorque.tb.Text = ObjectData.LEVEL_5[6];
                str_dynamic_stop = ObjectData.LEVEL_5[7];
            }

            // Values other than "0" or "1" check no button and leave EmgTorqueContent as it was.
            switch (str_emg_stop)
            {
                case "0":
                    rbDvnamicStop.IsChecked = true;
                    EmgTorqueContent = rbDvnamicStop.Content.ToString();
                    break;
                case "1":
                    rbEmgStop.IsChecked = true;
                    EmgTorqueContent = rbEmgStop.Content.ToString();
                    break;
            }

            // An unrecognized brake value leaves every brake button as it was.
            switch (str_dynamic_stop) 
            {
                case "0": 
                    rbDynamicBrake0.IsChecked = true;
                    break;
                case "1": 
                    rbDynamicBrake1.IsChecked = true; 
                    break;
                case "2": 
                    rbDynamicBrake2.IsChecked = true; 
                    break;
                case "3": 
                    rbDynamicBrake3.IsChecked = true; 
                    break;
            }

            // Both summary builders must run before UpdateCollape, since the event payload reads
            // the CollapseText fields they write.
            UpdateEmgTorqueText(EmgTorqueContent);
            UpdateEmgStopText();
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

        /// <summary>
        /// One handler serves both stop-mode buttons and tells them apart by the name of the button
        /// that raised the event.
        /// </summary>
        private void rbEmgStop_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = e.OriginalSource as RadioButton;
            switch (rb.Name.ToString())
            {
                case "rbDvnamicStop":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[13] = "0";
                    else
                        ObjectData.LEVEL_5[5] = "0";
                    // The torque box is editable only in the stop mode stored as "1", the only
                    // mode whose summary includes the torque value.
                    txtEmgTorque.IsEnabled = false;
                    break;
                case "rbEmgStop":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[13] = "1";
                    else
                        ObjectData.LEVEL_5[5] = "1";
                    txtEmgTorque.IsEnabled = true;
                    break;
            }

            // Storing the caption here lets a later torque edit reuse it as the summary prefix.
            EmgTorqueContent = rb.Content.ToString();
            UpdateEmgTorqueText(EmgTorqueContent);
            UpdateCollape();
        }

        /// <summary>
        /// Shared by the four brake buttons. The chosen mode is stored as the digit at the end of
        /// the button's name.
        /// </summary>
        private void rbDynamicBrake_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = e.OriginalSource as RadioButton;

            // All four borders reset to black before one is set red, so only the selected option
            // stays highlighted. An unknown name leaves all four black and stores nothing.
            bdDynamic0.BorderBrush = Brushes.Black;
            bdDynamic1.BorderBrush = Brushes.Black;
            bdDynamic2.BorderBrush = Brushes.Black;
            bdDynamic3.BorderBrush = Brushes.Black;

            switch (rb.Name.ToString())
            {
                case "rbDynamicBrake0":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[15] = "0";
                    else
                        ObjectData.LEVEL_5[7] = "0";
                    bdDynamic0.BorderBrush = Brushes.Red;
                    break;
                case "rbDynamicBrake1":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[15] = "1";
                    else
                        ObjectData.LEVEL_5[7] = "1";
                    bdDynamic1.BorderBrush = Brushes.Red;
                    break;
                case "rbDynamicBrake2":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[15] = "2";
                    else
                        ObjectData.LEVEL_5[7] = "2";
                    bdDynamic2.BorderBrush = Brushes.Red;
                    break;
                case "rbDynamicBrake3":
                    if (ObjectData.LEVEL_0[0] == "L7C")
                        ObjectData.LEVEL_5[15] = "3";
                    else
                        ObjectData.LEVEL_5[7] = "3";
                    bdDynamic3.BorderBrush = Brushes.Red;
                    break;
            }
            UpdateEmgStopText();
            UpdateCollape();
        }

        private void txtEmgTorque_KeyDown(object sender, KeyEventArgs e)
        {
            // The torque summary below is rebuilt from the stored slot, so the slot must be
            // written before it is rebuilt.
            if (txtEmgTorque.IsChanged())
            {
                if (ObjectData.LEVEL_0[0] == "L7C")
                    ObjectData.LEVEL_5[14] = txtEmgTorque.tb.Text;
                else
                    ObjectData.LEVEL_5[6] = txtEmgTorque.tb.Text;
                UpdateEmgTorqueText(EmgTorqueContent);
                UpdateCollape();
            }
        }

        #endregion

        /// <summary>
        /// Maps the stored brake mode to the panel's description text and the short summary label.
        /// For "zh-CN" the panel text is Chinese but the summary stays English, and any culture
        /// other than "ko-KR" or "zh-CN" falls to English. A mode other than "0" to "3" leaves both
        /// texts untouched.
        /// </summary>
        private void UpdateEmgStopText()
        {
            string str_temp = "";

            if (ObjectData.LEVEL_0[0] == "L7C")
                str_temp = ObjectData.LEVEL_5[15];
            else
                str_temp = ObjectData.LEVEL_5[7];

            switch (str_temp)
            {
                case "0":
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":	txtDynamicBrake.Text = "다이나믹 브레이크를 이용하여 정지 후 홀드"; CollapseText.txtEmgStop = "다이나믹 브레이크 정지 후 홀드"; break;
                        case "zh-CN":	txtDynamicBrake.Text = "利用动态制动器停止后Hold"; CollapseText.txtEmgStop = "Dynamic Break -> Stop -> Hold"; break;
                        case "en-US":
                        default:		txtDynamicBrake.Text = "Hold the dynamic brake after stopping the motor using the brake"; CollapseText.txtEmgStop = "Dynamic Break -> Stop -> Hold"; break;
                    }
                    break;
                case "1":
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":	txtDynamicBrake.Text = "다이나믹 브레이크를 이용하여 정지 후 릴리즈"; CollapseText.txtEmgStop = "다이나믹 브레이크 정지 후 릴리즈"; break;
                        case "zh-CN":	txtDynamicBrake.Text = "利用动态制动器停止后 Release"; CollapseText.txtEmgStop = "Dynamic Break -> Stop -> Release"; break;
                        case "en-US":
                        default:		txtDynamicBrake.Text = "Release the dynamic brake after stopping the motor using the brake"; CollapseText.txtEmgStop = "Dynamic Break -> Stop -> Release"; break;
                    }
                    break;
                case "2":
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":	txtDynamicBrake.Text = "프리런 정지 후 릴리즈"; CollapseText.txtEmgStop = "프리런 정지 후 릴리즈"; break;
                        case "zh-CN":	txtDynamicBrake.Text = "自有刹车停止后 Release"; CollapseText.txtEmgStop = "Free-run -> Stop -> Release"; break;
                        case "en-US":
                        default:		txtDynamicBrake.Text = "Release the dynamic brake after free-run stop"; CollapseText.txtEmgStop = "Free-run -> Stop -> Release"; break;
                    }
                    break;
                case "3":
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR":	txtDynamicBrake.Text = "프리런 정지 후 홀드"; CollapseText.txtEmgStop = "프리런 정지 후 홀드"; break;
                        case "zh-CN":	txtDynamicBrake.Text = "自由刹车停止后 Hold"; CollapseText.txtEmgStop = "Free-run -> Stop -> Hold"; break;
                        case "en-US":
                        default:		txtDynamicBrake.Text = "Hold the dynamic brake after free-run stop"; CollapseText.txtEmgStop = "Free-run -> Stop -> Hold"; break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Stop mode "0" shows the caption alone. Mode "1" appends the stored torque divided by ten
        /// as a percentage; for example, a stored "1000" gives "caption : 100 %". The stored text
        /// must parse with Convert.ToInt16, which throws on non-numeric text or on values beyond
        /// the Int16 range. Any other mode leaves txtEmgTorque unchanged.
        /// </summary>
        private void UpdateEmgTorqueText(string content)
        {
            string str_temp = "";

            if (ObjectData.LEVEL_0[0] == "L7C")
                str_temp = ObjectData.LEVEL_5[13];
            else
                str_temp = ObjectData.LEVEL_5[5];

            switch (str_temp)
            {
                case "0":
                    CollapseText.txtEmgTorque = content;
                    break;
                case "1":
                if (ObjectData.LEVEL_0[0] == "L7C")
                    CollapseText.txtEmgTorque = content + " : " + Convert.ToString(Convert.ToInt16(ObjectData.LEVEL_5[14]) * 0.1) + " %";
                else
                    CollapseText.txtEmgTorque = content + " : " + Convert.ToString(Convert.ToInt16(ObjectData.LEVEL_5[6]) * 0.1) + " %";
                     break;
            }
        }

        /// <summary>
        /// Sends the same payload as the signal panel's summary event: every CollapseText field,
        /// whichever panel set it. Nothing is raised when there is no subscriber.
        /// </summary>
        private void UpdateCollape()
        {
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
    }
}
