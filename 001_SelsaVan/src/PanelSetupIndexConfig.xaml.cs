/*
 * Shows and edits index and axis settings that live as strings in ObjectData.LEVEL_4, at slots 0,
 * 1, 4, 5, 14 and 28. A host calls EnterPanel, which picks the layout by the model string in
 * ObjectData.LEVEL_0[0] and then copies the stored values into the controls. After that, each
 * control handler writes the user's change straight back into the same slot, so there is nothing
 * left to save on exit. Slot 28 is shown in one of two ways. When the model is "PHOX" it is a bit
 * mask, edited through pairs of radio buttons and a numeric text box. Otherwise it is a combo box
 * index. Changes to the coordinate or override setting refresh the summary texts in CollapseText
 * and pass them to listeners through evtUpdateCollapeData.
 */
namespace SelsaVan
{
    using System.Windows.Controls;
    using System.Windows;
    using System;

    public partial class PanelSetupIndexConfig : UserControl
    {
        /// <summary>
        /// Raised by UpdateCollape with a snapshot of every CollapseText summary field; it is
        /// raised only when at least one handler is attached.
        /// </summary>
        public event ReceiveCollapseReferenceDataHandler evtUpdateCollapeData;

        public PanelSetupIndexConfig()
        {
            InitializeComponent();
            // The limits on the IOUT text box are set once here, before the combo boxes are
            // filled, so they apply before any value is loaded into it.
            txtIOUTconfig.SetRangeDWord(0, 0, 0, 128);
            InitControl();
        }

        /// <summary>
        /// Loads each control from LEVEL_4 by position, so the order of combo items built in
        /// InitControl must match the stored numbers. Convert.ToInt16 throws if a slot does not
        /// hold a whole number. Setting SelectedIndex or IsChecked here can raise the change
        /// handlers, which write the same value back.
        /// </summary>
        private void ReadParameters()
        {
            cmbCoordinate.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[0]);
            cmbBaudRate.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[1]);
            // Items 0 to 63 are the numbers themselves and item 64 is the OFF entry, so a stored
            // "64" selects OFF.
            cmbStartIdxNum.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[4]);
            cmbIdxBufMode.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[5]);
            // On PHOX, slot 28 is a bit mask shown in the text box and the radio buttons; on other
            // models it is the index of one of the two cmbIOUTConf entries.
            if (ObjectData.LEVEL_0[0] == "PHOX")
            {
                txtIOUTconfig.tb.Text = ObjectData.LEVEL_4[28];
                Update_PHOX_IOUT_Config(Convert.ToUInt16(ObjectData.LEVEL_4[28]));
            }
            else
                cmbIOUTConf.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_4[28]);
            chkVelOverride.IsChecked = Convert.ToBoolean(Convert.ToInt16(ObjectData.LEVEL_4[14]));
            // Called once after everything is loaded so listeners get the override text for the
            // loaded value even if no handler fired.
            UpdateCollape();
        }

        /// <summary>
        /// Must run each time the panel is shown. It switches between the combo layout and the
        /// radio-button expander first, then loads values, so the controls that get filled match
        /// the model.
        /// </summary>
        public void EnterPanel()
        {
            if (ObjectData.LEVEL_0[0] == "PHOX")
            {
                stpIOUTConf.Visibility = stBaudrate.Visibility = Visibility.Collapsed;
                expIOUTConf.Visibility = Visibility.Visible;
            }
            else
            {
                stpIOUTConf.Visibility = stBaudrate.Visibility = Visibility.Visible;
                expIOUTConf.Visibility = Visibility.Collapsed;
            }
            ReadParameters();
        }

        /// <summary>
        /// Fills every combo box from scratch, clearing it first so a second call does not
        /// duplicate entries. Only the coordinate, start-index OFF, buffer-mode and IOUT labels
        /// depend on the culture; "en-US", "zh-CN" and any other culture all get the English text.
        /// </summary>
        private void InitControl()
        {
            cmbCoordinate.Items.Clear();
            cmbBaudRate.Items.Clear();
            cmbIdxBufMode.Items.Clear();
            cmbIOUTConf.Items.Clear();
            cmbStartIdxNum.Items.Clear();
            // Adds the numeric choices 0 to 63 ahead of the culture-specific OFF item, which
            // therefore always ends up at index 64.
            for (int i = 0; i < 64; i++)
                cmbStartIdxNum.Items.Add(i.ToString());
            cmbBaudRate.Items.Add("9600");
            cmbBaudRate.Items.Add("19200");
            cmbBaudRate.Items.Add("38400");
            cmbBaudRate.Items.Add("57600");
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    cmbCoordinate.Items.Add("리니어 좌표계");
                    cmbCoordinate.Items.Add("회전 좌료계");
                    cmbStartIdxNum.Items.Add("OFF, 사용 안함");
                    cmbIdxBufMode.Items.Add("(2회 저장) Double Buffer Set ");
                    cmbIdxBufMode.Items.Add("(1회 저장) Single buffer set ");
                    cmbIOUTConf.Items.Add("현재 IOUT 출력");
                    cmbIOUTConf.Items.Add("이전 IOUT 출력");
                    break;
                case "en-US":
                case "zh-CN":
                default:
                    cmbCoordinate.Items.Add("Linear Axis");
                    cmbCoordinate.Items.Add("Rotary Axis");
                    cmbStartIdxNum.Items.Add("OFF, Not Used");
                    cmbIdxBufMode.Items.Add("Double Buffer Set");
                    cmbIdxBufMode.Items.Add("Single buffer set");
                    cmbIOUTConf.Items.Add("Current IOUT output");
                    cmbIOUTConf.Items.Add("Previous IOUT output");
                    break;
            }
        }

        /// <summary>
        /// Nothing to flush, because every handler has already written its value into LEVEL_4.
        /// </summary>
        public void ExitPanel() { }

        #region Control handler
        private void cmbCoordinate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips events raised before the control is loaded, for example while items are added
            // during construction, so those events do not overwrite stored data.
            if (!cmbCoordinate.IsLoaded) return;
            // SelectedIndex is -1 when nothing is selected, and casting -1 to ushort gives 65535,
            // so this test ignores an empty selection. The same test appears in each combo
            // handler.
            if ((ushort)cmbCoordinate.SelectedIndex != ushort.MaxValue)
            {
                ObjectData.LEVEL_4[0] = Convert.ToString(cmbCoordinate.SelectedIndex);
                // Caches the visible label so the next UpdateCollape call sends the new coordinate
                // text to listeners.
                CollapseText.txtCoordinate = cmbCoordinate.SelectedItem.ToString();
                UpdateCollape();
            }
        }

        private void cmbBaudRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbBaudRate.IsLoaded) return;
            if ((ushort)cmbBaudRate.SelectedIndex != ushort.MaxValue)
            {
                ObjectData.LEVEL_4[1] = Convert.ToString(cmbBaudRate.SelectedIndex);
            }
        }

        private void cmbStartIdxNum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbStartIdxNum.IsLoaded) return;
            if ((ushort)cmbStartIdxNum.SelectedIndex != ushort.MaxValue)
            {
                ObjectData.LEVEL_4[4] = Convert.ToString(cmbStartIdxNum.SelectedIndex);
            }
        }

        private void cmbIdxBufMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbIdxBufMode.IsLoaded) return;
            if ((ushort)cmbIdxBufMode.SelectedIndex != ushort.MaxValue)
            {
                ObjectData.LEVEL_4[5] = Convert.ToString(cmbIdxBufMode.SelectedIndex);
            }
        }

        private void cmbIOUTConf_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cmbIOUTConf.IsLoaded) return;
            if ((ushort)cmbIOUTConf.SelectedIndex != ushort.MaxValue)
            {
                ObjectData.LEVEL_4[28] = Convert.ToString(cmbIOUTConf.SelectedIndex);
            }
        }
        #endregion

        /// <summary>
        /// The checkbox is kept as "1" or "0" in slot 14, and UpdateCollape reads that string to
        /// choose the override label.
        /// </summary>
        private void chkVelOverride_Checked(object sender, RoutedEventArgs e)
        {
            ObjectData.LEVEL_4[14] = "1";
            UpdateCollape();
        }

        private void chkVelOverride_Unchecked(object sender, RoutedEventArgs e)
        {
            ObjectData.LEVEL_4[14] = "0";
            UpdateCollape();
        }

        /// <summary>
        /// Each of the seven option pairs owns one bit of the slot 28 mask. A button ending in 0
        /// clears the bit and a button ending in 1 sets it. For example, with the mask at 5 (bits 0
        /// and 2 set), clicking rbIOUT0 clears bit 0 and leaves 4. The clicked button turns red and
        /// its partner turns black.
        /// </summary>
        private void IOUTConfig_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rbSender = e.OriginalSource as RadioButton;
            ushort curVal = Convert.ToUInt16(ObjectData.LEVEL_4[28]);
            rbSender.Foreground = System.Windows.Media.Brushes.Red;
            switch (rbSender.Name.ToString())
            {
                case "rbIOUT0":
                    // ~0x0001 is the int -2, and the cast to ushort gives 0xFFFE, so the AND
                    // clears only bit 0. The later cases use the same pattern with masks 0x0002 to
                    // 0x0040.
                    curVal &= unchecked((ushort)(~0x0001));
                    rbIOUT1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbIOUT1":
                    curVal |= 0x0001;
                    rbIOUT0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbIdxStart0":
                    curVal &= unchecked((ushort)(~0x0002));
                    rbIdxStart1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbIdxStart1":
                    curVal |= 0x0002;
                    rbIdxStart0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbJog0":
                    curVal &= unchecked((ushort)(~0x0004));
                    rbJog1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbJog1":
                    curVal |= 0x0004;
                    rbJog0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbOverride0":
                    curVal &= unchecked((ushort)(~0x0008));
                    rbOverride1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbOverride1":
                    curVal |= 0x0008;
                    rbOverride0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbReg0":
                    curVal &= unchecked((ushort)(~0x0010));
                    rbReg1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbReg1":
                    curVal |= 0x0010;
                    rbReg0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbPosLimit0":
                    curVal &= unchecked((ushort)(~0x0020));
                    rbPosLimit1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbPosLimit1":
                    curVal |= 0x0020;
                    rbPosLimit0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbORG0":
                    curVal &= unchecked((ushort)(~0x0040));
                    rbORG1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case "rbORG1":
                    curVal |= 0x0040;
                    rbORG0.Foreground = System.Windows.Media.Brushes.Black;
                    break;
            }
            // Stores the mask as a decimal string and mirrors it in the text box, so both views
            // stay in step.
            ObjectData.LEVEL_4[28] = Convert.ToString(curVal);
            txtIOUTconfig.tb.Text = ObjectData.LEVEL_4[28];
        }

        /// <summary>
        /// Sets each radio pair from one bit of val and colours the chosen button red. BitConverter
        /// gives the two bytes of val and BitArray numbers bits from the lowest bit of the first
        /// byte. On a little-endian host, index n is therefore bit n of val. For example, 5 checks
        /// rbIOUT1 and rbJog1 and the 0 side of every other pair. Bits 7 and above are not shown.
        /// </summary>
        private void Update_PHOX_IOUT_Config(ushort val)
        {
            System.Collections.BitArray outConfig = new System.Collections.BitArray(BitConverter.GetBytes(val));
            if (outConfig[0])
            {
                rbIOUT1.IsChecked = true;
                rbIOUT0.Foreground = System.Windows.Media.Brushes.Black;
                rbIOUT1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbIOUT0.IsChecked = true;
                rbIOUT0.Foreground = System.Windows.Media.Brushes.Red;
                rbIOUT1.Foreground = System.Windows.Media.Brushes.Black;
            }
            if (outConfig[1])
            {
                rbIdxStart1.IsChecked = true;
                rbIdxStart0.Foreground = System.Windows.Media.Brushes.Black;
                rbIdxStart1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbIdxStart0.IsChecked = true;
                rbIdxStart0.Foreground = System.Windows.Media.Brushes.Red;
                rbIdxStart1.Foreground = System.Windows.Media.Brushes.Black;
            }
            if (outConfig[2])
            {
                rbJog1.IsChecked = true;
                rbJog0.Foreground = System.Windows.Media.Brushes.Black;
                rbJog1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbJog0.IsChecked = true;
                rbJog0.Foreground = System.Windows.Media.Brushes.Red;
                rbJog1.Foreground = System.Windows.Media.Brushes.Black;
            }
            if (outConfig[3])
            {
                rbOverride1.IsChecked = true;
                rbOverride0.Foreground = System.Windows.Media.Brushes.Black;
                rbOverride1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbOverride0.IsChecked = true;
                rbOverride0.Foreground = System.Windows.Media.Brushes.Red;
                rbOverride1.Foreground = System.Windows.Media.Brushes.Black;
            }
            if (outConfig[4])
            {
                rbReg1.IsChecked = true;
                rbReg0.Foreground = System.Windows.Media.Brushes.Black;
                rbReg1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbReg0.IsChecked = true;
                rbReg0.Foreground = System.Windows.Media.Brushes.Red;
                rbReg1.Foreground = System.Windows.Media.Brushes.Black;
            }
            if (outConfig[5])
            {
                rbPosLimit1.IsChecked = true;
                rbPosLimit0.Foreground = System.Windows.Media.Brushes.Black;
                rbPosLimit1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbPosLimit0.IsChecked = true;
                rbPosLimit0.Foreground = System.Windows.Media.Brushes.Red;
                rbPosLimit1.Foreground = System.Windows.Media.Brushes.Black;
            }
            if (outConfig[6])
            {
                rbORG1.IsChecked = true;
                rbORG0.Foreground = System.Windows.Media.Brushes.Black;
                rbORG1.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                rbORG0.IsChecked = true;
                rbORG0.Foreground = System.Windows.Media.Brushes.Red;
                rbORG1.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Chooses the override label from slot 14 and the current culture. Any value other than
        /// "1" counts as not used. It then publishes all the CollapseText fields, passing the
        /// others just as they currently stand.
        /// </summary>
        private void UpdateCollape()
        {
            if (ObjectData.LEVEL_4[14] == "1")
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        CollapseText.txtOverride = "사용";
                        break;
                    case "en-US":
                    case "zh-CN":
                    default:
                        CollapseText.txtOverride = "Used";
                        break;
                }
            }
            else
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        CollapseText.txtOverride = "사용 안함";
                        break;
                    case "en-US":
                    case "zh-CN":
                    default:
                        CollapseText.txtOverride = "Not Used";
                        break;
                }
            }
            // A new event-args object is built on every call, so a listener that keeps it sees no
            // later changes.
            if (evtUpdateCollapeData != null)
                evtUpdateCollapeData(new ReceiveReferenceDataEventArgs()
                {
                    Coordinate = CollapseText.txtCoordinate,
                    Override = CollapseText.txtOverride,
                    PulseLogic = CollapseText.txtPulseLogic,
                    PulseFilter = CollapseText.txtPulseFilter,
                    VelMode = CollapseText.txtVelMode,
                    AntqCmd = CollapseText.txtAntqCmd,
                    SpdLmt = CollapseText.txtSpdLmt
                });
        }

        /// <summary>
        /// When IsChanged reports a change, the raw text is stored into slot 28 and the radio
        /// buttons are redrawn from it. Convert.ToUInt16 throws if the text is not a whole number
        /// from 0 to 65535.
        /// </summary>
        private void txtIOUTconfig_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtIOUTconfig.IsChanged())
            {
                ObjectData.LEVEL_4[28] = txtIOUTconfig.tb.Text;
                Update_PHOX_IOUT_Config(Convert.ToUInt16(ObjectData.LEVEL_4[28]));
            }
        }
    }
}
