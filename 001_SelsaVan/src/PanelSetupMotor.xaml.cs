/*
 * Edits the motor parameters held in the shared string array ObjectData.LEVEL_2 and shows them in
 * the panel's input boxes. EnterPanel calls ReadParameters to copy slots 1 and 4–18 into the
 * controls. The KeyDown, combo-box and check-box handlers write each edit back to its own slot.
 * Save writes slots 4–19 as "Label : value" lines to Motor\<manufacturer>\<model>.dat. Load parses
 * such a file back into the slots, and Default fills fixed values; both then call ReadParameters.
 * Changes to the motor ID, motor type or third-party state raise evtUpdateCollapeData with summary
 * text built from slots 0–3 and 20.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.IO;

namespace SelsaVan
{
    public partial class PanelSetupMotor : UserControl
    {

        /// <summary>
        /// Raised only through UpdateCollape, and only when a handler is attached. It carries the
        /// manual/auto flag, the motor ID, the encoder type and the resolution text with its unit.
        /// </summary>
        public event ReceiveCollapseMotorDataHandler evtUpdateCollapeData;

        private string MotorID;
        private string Manufacture;

        public PanelSetupMotor()
        {
            InitializeComponent();

            // The motor-type items must exist before ReadParameters sets SelectedIndex. Otherwise
            // an index of 0 or 1 would be out of range for the empty combo box.
            InitControl();

            #region Number range set
            // Each input box gets its own limits here. The motor ID limits end at 9999, the same
            // ID that ReadParameters and chk3rdParty_Checked treat as a third-party motor.
            txtMotorID.SetRangeDWord(0, 0, 1, 9999);
            txtMotorPole.SetRangeDWord(0, 0, 2, 1000);
            txtMotorCurrent.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorMaxCurrent.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorSpd.SetRangeDWord(0, 0, 1, 60000);
            txtMotorMaxSpd.SetRangeDWord(0, 0, 1, 60000);
            txtMotorInertia.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorTq.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorRS.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorLS.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorTN1.SetRangeDWord(0, 0, 1, 60000);
            txtMotorTN2.SetRangeFloat(0, 0, 0, int.MaxValue);
            txtMotorHall.SetRangeDWord(0, 0, 1, 360);
            // The manufacturer and model boxes show the current slot 4 and 5 text straight away,
            // before EnterPanel has run.
            txtManufacture.tb.Text = ObjectData.LEVEL_2[4];
            txtManufacture.SetRangeString(0, 0, 0, 0);
            txtModel.tb.Text = ObjectData.LEVEL_2[5];
            txtModel.SetRangeString(0, 0, 0, 0);
            #endregion

        }

        void InitControl()
        {
            cmbMotorType.Items.Clear();
            // Only "ko-KR" gets Korean labels; every other culture falls through to the English
            // ones. Item order matters in both branches: index 0 is rotary and index 1 is linear,
            // because slot 6 stores this index and UpdateCollape treats "1" as linear.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    cmbMotorType.Items.Add("로터리");
                    cmbMotorType.Items.Add("리니어");
                    break;
                case "zh-CN":
                case "en-US":
                default:
                    cmbMotorType.Items.Add("Rotary");
                    cmbMotorType.Items.Add("Linear");
                    break;
            }
            
        }

        /// <summary>
        /// Pushes the shared slots into the controls. Setting IsChecked and SelectedIndex can fire
        /// the check-box and combo handlers, which write slots again and raise
        /// evtUpdateCollapeData.
        /// </summary>
        void ReadParameters()
        {
            // Slot 6 is captured before the check box is touched. If IsChecked goes from true to
            // false, chk3rdParty_Unchecked resets the combo to index 0, and SelectionChanged then
            // overwrites slot 6 with "0". Reading it afterwards would lose the stored type.
            string motorType = ObjectData.LEVEL_2[6];
            // Motor ID "9999" marks a third-party motor. Only then are the parameter inputs and
            // the Default, Load and Save buttons available.
            if (ObjectData.LEVEL_2[1] == "9999")
            {
                chk3rdParty.IsChecked = true;
                stp3rdParty.IsEnabled = true;
                btnDefault.Visibility = btnLoad.Visibility = btnSave.Visibility = Visibility.Visible;
            }
            else
            {
                chk3rdParty.IsChecked = false;
                stp3rdParty.IsEnabled = false;
                btnDefault.Visibility = btnLoad.Visibility = btnSave.Visibility = Visibility.Hidden;
            }

            txtMotorID.tb.Text = ObjectData.LEVEL_2[1];
            // The stored type text becomes the combo index: "0" selects Rotary and "1" selects
            // Linear. Convert.ToInt16 throws FormatException on non-numeric text, and nothing here
            // catches it. A changed index fires cmbMotorType_SelectionChanged.
            cmbMotorType.SelectedIndex = Convert.ToInt16(motorType);
            txtMotorPole.tb.Text = ObjectData.LEVEL_2[7];
            txtMotorCurrent.tb.Text = ObjectData.LEVEL_2[8];
            txtMotorMaxCurrent.tb.Text = ObjectData.LEVEL_2[9];
            txtMotorSpd.tb.Text = ObjectData.LEVEL_2[10];
            txtMotorMaxSpd.tb.Text = ObjectData.LEVEL_2[11];
            txtMotorInertia.tb.Text = ObjectData.LEVEL_2[12];
            txtMotorTq.tb.Text = ObjectData.LEVEL_2[13];
            txtMotorRS.tb.Text = ObjectData.LEVEL_2[14];
            txtMotorLS.tb.Text = ObjectData.LEVEL_2[15];
            txtMotorTN1.tb.Text = ObjectData.LEVEL_2[16];
            txtMotorTN2.tb.Text = ObjectData.LEVEL_2[17];
            txtMotorHall.tb.Text = ObjectData.LEVEL_2[18];
            txtManufacture.tb.Text = ObjectData.LEVEL_2[4];
            txtModel.tb.Text = ObjectData.LEVEL_2[5];
        }

        public void SaveParameter()
        {
            ObjectData.LEVEL_2[1] = MotorID;
        }

        /// <summary>
        /// Runs each time the panel is shown, so values changed through the shared array, by Load
        /// or by Default, reach the controls.
        /// </summary>
        public void EnterPanel()
        {
            ReadParameters();
        }

        public void ExitPanel()
        {

        }

        private object idxObject = new Object();
        /// <summary>
        /// Static, so one lock is shared by every instance of the panel. Saves therefore run one at
        /// a time.
        /// </summary>
        private static readonly object lockObj = new object();
        private void cmbMotorType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the index as text ("0" rotary, "1" linear). UpdateCollape then picks the
            // resolution unit from this slot.
            ObjectData.LEVEL_2[6] = System.Convert.ToString(cmbMotorType.SelectedIndex);
            UpdateCollape();
        }

        private void chk3rdParty_Checked(object sender, RoutedEventArgs e)
        {
            // The ID box and slot 1 are set together so both show the third-party ID. When
            // ReadParameters checks the box, slot 1 already holds "9999", so the rewrite changes
            // nothing.
            txtMotorID.tb.Text = "9999";
            ObjectData.LEVEL_2[1] = "9999";
            stp3rdParty.IsEnabled = true;
            btnDefault.Visibility = btnLoad.Visibility = btnSave.Visibility = Visibility.Visible;
            UpdateCollape();
        }

        private void chk3rdParty_Unchecked(object sender, RoutedEventArgs e)
        {
            stp3rdParty.IsEnabled = false;
            btnDefault.Visibility = btnLoad.Visibility = btnSave.Visibility = Visibility.Hidden;
            // Unchecking forces the type back to rotary. If the index was 1, SelectionChanged
            // writes "0" to slot 6 and raises the event once; UpdateCollape below raises it again.
            // Slot 1 is left as it was.
            cmbMotorType.SelectedIndex = 0;
            UpdateCollape();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObj)
            {
                try
                {
                    // Both names are needed because they become the folder and file names below.
                    // An empty one stops the save before any directory is created.
                    if ((txtManufacture.tb.Text == "") || (txtModel.tb.Text == ""))
                    {
                        MessageBox.Show("Input Setting Value");
                        return;
                    }
                    // Paths are built from Directory.GetCurrentDirectory, the process working
                    // directory, which may differ from the executable's folder. btnLoad opens its
                    // dialog in the same Motor folder.
                    DirectoryInfo m_Directory = new DirectoryInfo(System.IO.Directory.GetCurrentDirectory() + "\\Motor");

                    if (m_Directory.Exists == false)
                    {
                        m_Directory.Create();
                    }

                    // One subfolder per manufacturer. The box text goes into the path as typed.
                    m_Directory = new DirectoryInfo(System.IO.Directory.GetCurrentDirectory() + "\\Motor\\" + txtManufacture.tb.Text);
                    if (m_Directory.Exists == false)
                    {
                        m_Directory.Create();
                    }

                    // The path uses the model box text, but the lines written come from slots 4
                    // and 5. StreamWriter with only a path replaces an existing file and writes
                    // UTF-8.
                    TextWriter tw = new StreamWriter(m_Directory.FullName + "\\" + txtModel.tb.Text + ".dat");

                    // btnLoad checks that the first line equals this header.
                    tw.WriteLine("Motor Information");
                    // Every value line is "label : value", and btnLoad splits it on ':' to read it
                    // back. For example, "  Manufacture : ABC" gives the key "Manufacture" and the
                    // value "ABC" after trimming.
                    tw.WriteLine("  Manufacture : " + ObjectData.LEVEL_2[4]);
                    tw.WriteLine("  Model : " + ObjectData.LEVEL_2[5]);
                    tw.WriteLine("  Type : " + ObjectData.LEVEL_2[6]);
                    tw.WriteLine("  Number of Poles : " + ObjectData.LEVEL_2[7]);
                    tw.WriteLine("  Rated current : " + ObjectData.LEVEL_2[8]);
                    tw.WriteLine("  Maximum current : " + ObjectData.LEVEL_2[9]);
                    tw.WriteLine("  Rated speed : " + ObjectData.LEVEL_2[10]);
                    tw.WriteLine("  Maximum speed : " + ObjectData.LEVEL_2[11]);
                    tw.WriteLine("  Inertia or Mass : " + ObjectData.LEVEL_2[12]);
                    tw.WriteLine("  Torque or Force constant : " + ObjectData.LEVEL_2[13]);
                    tw.WriteLine("  Phase Resistance : " + ObjectData.LEVEL_2[14]);
                    tw.WriteLine("  Phase Inductance : " + ObjectData.LEVEL_2[15]);
                    tw.WriteLine("  TN curve data 1 : " + ObjectData.LEVEL_2[16]);
                    tw.WriteLine("  TN curve data 2 : " + ObjectData.LEVEL_2[17]);
                    tw.WriteLine("  Hall Offset : " + ObjectData.LEVEL_2[18]);
                    tw.WriteLine("  Magnetic Pole Pitch : " + ObjectData.LEVEL_2[19]);

                    // The writer is not inside using, so an exception before this line leaves the
                    // file open. The catch then shows the error, and "Save Complete" is not
                    // shown.
                    tw.Close();

                    System.Windows.MessageBox.Show("Save Complete");
                }
                catch (Exception ex)
                {
                    // Any I/O failure, such as a bad character in a name or a denied folder, ends
                    // up here as a message box instead of reaching the caller.
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
        }

        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            string line;
            UInt16 nCnt = 0;

            // Uses the Windows Forms file dialog from inside WPF.
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

            dlg.InitialDirectory = System.IO.Directory.GetCurrentDirectory() + "\\Motor";

            // The dialog result is not checked. A cancel leaves FileName empty, and the test below
            // then skips loading.
            dlg.ShowDialog();

            if (dlg.FileName != "")
            {
                // The file is read as UTF-8, matching StreamWriter's default encoding used by
                // btnSave_Click.
                TextReader tr = new StreamReader(dlg.FileName, System.Text.Encoding.UTF8);

                while ((line = tr.ReadLine()) != null)
                {
                    // Splitting on ':' gives the label and the value. For "  Rated speed : 3000"
                    // the parts are "  Rated speed " and " 3000". Only the second part is used as
                    // the value.
                    string[] sMsg = line.Split(new char[] { ':' });
                    string sVal = "";
                    // A wrong first line only shows a warning. Reading goes on, so a file without
                    // the header still loads any labels it contains.
                    if (nCnt == 0)
                    {
                        if (sMsg[0] != "Motor Information")
                        {
                            System.Windows.MessageBox.Show("저장 파일 에러");
                        }
                    }

                    // Unknown labels are skipped. Integer-like fields are copied unchecked. A
                    // known label with no colon leaves sMsg with one element, so sMsg[1] throws.
                    // That exception is caught only in the float cases.
                    switch (sMsg[0].Trim())
                    {
                        case "Manufacture":
                            ObjectData.LEVEL_2[4] = sMsg[1].Trim(); break;
                        case "Model":
                            ObjectData.LEVEL_2[5] = sMsg[1].Trim(); break;
                        case "Type":
                            ObjectData.LEVEL_2[6] = sMsg[1].Trim(); break;
                        case "Number of Poles":
                            ObjectData.LEVEL_2[7] = sMsg[1].Trim(); break;
                        case "Rated current":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                // AllowDecimalPoint allows digits and one decimal separator from
                                // the current culture, nothing else. "2.89" parses, but "-1" or
                                // "1e3" fails, shows the error and leaves the slot unchanged.
                                txtMotorCurrent.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                // The slot takes the trimmed text only after the parse succeeds,
                                // so the box value and the slot stay in step.
                                ObjectData.LEVEL_2[8] = sVal;
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "Maximum current":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                txtMotorMaxCurrent.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                ObjectData.LEVEL_2[9] = sVal;
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "Rated speed":
                            ObjectData.LEVEL_2[10] = sMsg[1].Trim(); break;
                        case "Maximum speed":
                            ObjectData.LEVEL_2[11] = sMsg[1].Trim(); break;
                        case "Inertia or Mass":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                txtMotorInertia.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                ObjectData.LEVEL_2[12] = sVal;
                            }
                            catch 
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "Torque or Force constant":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                txtMotorTq.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                ObjectData.LEVEL_2[13] = sVal;
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "Phase Resistance":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                txtMotorRS.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                ObjectData.LEVEL_2[14] = sVal;
                            }
                            catch 
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "Phase Inductance":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                txtMotorLS.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                ObjectData.LEVEL_2[15] = sMsg[1].Trim();
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "TN curve data 1":
                            ObjectData.LEVEL_2[16] = sMsg[1].Trim(); break;
                        case "TN curve data 2":
                            try
                            {
                                sVal = sMsg[1].Trim();

                                txtMotorTN2.oprVal.DATAFLT = float.Parse(sVal, System.Globalization.NumberStyles.AllowDecimalPoint);

                                ObjectData.LEVEL_2[17] = sVal;
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(sMsg[0] + " : " + ParserFile.MsgError(0));
                            }
                            break;
                        case "Hall Offset":
                            ObjectData.LEVEL_2[18] = sMsg[1].Trim(); break;
                        case "Magnetic Pole Pitch":
                            ObjectData.LEVEL_2[19] = sMsg[1].Trim(); break;
                    }
 
                    nCnt++;
                }

                tr.Close();

                // Pushes the loaded slots into the boxes. A loaded Type of "1" selects Linear
                // through the combo handler.
                ReadParameters();
            }
        }

        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            // Only slots 4–18 are reset. Slots 1, 19 and 20 keep their values, so the third-party
            // state and the collapse summary's ID are unchanged.
            ObjectData.LEVEL_2[4] = ""; ; //Manufacture;
            ObjectData.LEVEL_2[5] = ""; ; //Model;
            // "0" selects Rotary when ReadParameters applies it.
            ObjectData.LEVEL_2[6] = "0";
            ObjectData.LEVEL_2[7] = "8";
            ObjectData.LEVEL_2[8] = "2.89";
            ObjectData.LEVEL_2[9] = "8.67";
            ObjectData.LEVEL_2[10] = "3000";
            ObjectData.LEVEL_2[11] = "5000";
            ObjectData.LEVEL_2[12] = "0.321";
            ObjectData.LEVEL_2[13] = "0.46";
            ObjectData.LEVEL_2[14] = "0.82";
            ObjectData.LEVEL_2[15] = "3.66";
            ObjectData.LEVEL_2[16] = "3000";
            ObjectData.LEVEL_2[17] = "100";
            ObjectData.LEVEL_2[18] = "0";

            ReadParameters();
        }


        #region KeyDown event
        /// <summary>
        /// A slot is written on KeyDown only when IsChanged reports an edit, so keys that change
        /// nothing leave the shared array as it is.
        /// </summary>
        private void txtMotorID_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorID.IsChanged())
            {
                ObjectData.LEVEL_2[1] = txtMotorID.tb.Text;
                // Checking the box fires chk3rdParty_Checked, which writes "9999" again.
                // Unchecking fires chk3rdParty_Unchecked, which resets the type to rotary. The
                // event can then be raised more than once for a single edit.
                if (ObjectData.LEVEL_2[1] == "9999") chk3rdParty.IsChecked = true;
                else chk3rdParty.IsChecked = false;
                UpdateCollape();
            }
        }

        private void txtManufacture_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtManufacture.IsChanged())
            {
                ObjectData.LEVEL_2[4] = txtManufacture.tb.Text;
            }
        }

        private void txtModel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtModel.IsChanged())
            {
                ObjectData.LEVEL_2[5] = txtModel.tb.Text;
            }
        }

        private void txtMotorPole_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorPole.IsChanged())
            {
                ObjectData.LEVEL_2[7] = txtMotorPole.tb.Text;
            }
        }

        private void txtMotorCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorCurrent.IsChanged())
            {
                try
                {
                    // A failed parse skips the slot write and jumps to the catch. The rules are
                    // the same as in btnLoad_Click.
                    txtMotorCurrent.oprVal.DATAFLT = float.Parse(txtMotorCurrent.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    // Unlike the other float boxes, this slot stores the parsed float's ToString,
                    // not the typed text. For example, "2.890" is stored as "2.89".
                    ObjectData.LEVEL_2[8] = txtMotorCurrent.oprVal.DATAFLT.ToString();
                }
                catch
                {
                    System.Windows.MessageBox.Show("Rated current" + " : " + ParserFile.MsgError(0));
                    // Restores the last accepted value, so the box never keeps text the slot
                    // rejected.
                    txtMotorCurrent.tb.Text = ObjectData.LEVEL_2[8];
                }
            }
        }
        
        private void txtMotorMaxCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorMaxCurrent.IsChanged())
            {
                try
                {
                    txtMotorMaxCurrent.oprVal.DATAFLT = float.Parse(txtMotorMaxCurrent.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    // The raw box text is stored once it parses. "8.670" is kept as typed.
                    ObjectData.LEVEL_2[9] = txtMotorMaxCurrent.tb.Text;
                }
                catch
                {
                    System.Windows.MessageBox.Show("Maximum current" + " : " + ParserFile.MsgError(0));
                    txtMotorMaxCurrent.tb.Text = ObjectData.LEVEL_2[9];
                }
            }
        }

        private void txtMotorSpd_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorSpd.IsChanged())
            {
                ObjectData.LEVEL_2[10] = txtMotorSpd.tb.Text;
            }
        }

        private void txtMotorMaxSpd_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorMaxSpd.IsChanged())
            {
                ObjectData.LEVEL_2[11] = txtMotorMaxSpd.tb.Text;
            }
        }

        private void txtMotorInertia_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorInertia.IsChanged())
            {
                try
                {
                    txtMotorInertia.oprVal.DATAFLT = float.Parse(txtMotorInertia.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    ObjectData.LEVEL_2[12] = txtMotorInertia.tb.Text;
                }
                catch
                {
                    System.Windows.MessageBox.Show("Inertia or Mass" + " : " + ParserFile.MsgError(0));
                    txtMotorInertia.tb.Text = ObjectData.LEVEL_2[12];
                }
            }
        }

        private void txtMotorTq_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorTq.IsChanged())
            {
                try
                {
                    txtMotorTq.oprVal.DATAFLT = float.Parse(txtMotorTq.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    ObjectData.LEVEL_2[13] = txtMotorTq.tb.Text;
                }
                catch
                {
                    System.Windows.MessageBox.Show("Torque or Force constant" + " : " + ParserFile.MsgError(0));
                    txtMotorTq.tb.Text = ObjectData.LEVEL_2[13];
                }
            }
        }

        private void txtMotorRS_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorRS.IsChanged())
            {
                try
                {
                    txtMotorRS.oprVal.DATAFLT = float.Parse(txtMotorRS.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    ObjectData.LEVEL_2[14] = txtMotorRS.tb.Text;
                }
                catch
                {
                    System.Windows.MessageBox.Show("Phase Resistance" + " : " + ParserFile.MsgError(0));
                    txtMotorRS.tb.Text = ObjectData.LEVEL_2[14];
                }
            }
        }

        private void txtMotorLS_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorLS.IsChanged())
            {
                try
                {
                    txtMotorLS.oprVal.DATAFLT = float.Parse(txtMotorLS.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    ObjectData.LEVEL_2[15] = txtMotorLS.tb.Text;
                }
                catch
                {
                    System.Windows.MessageBox.Show("Phase Inductance" + " : " + ParserFile.MsgError(0));
                    txtMotorLS.tb.Text = ObjectData.LEVEL_2[15];
                }
            }
        }

        private void txtMotorTN1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorTN1.IsChanged())
            {
                ObjectData.LEVEL_2[16] = txtMotorTN1.tb.Text;
            }
        }

        private void txtMotorTN2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorTN2.IsChanged())
            {
                try
                {
                    txtMotorTN2.oprVal.DATAFLT = float.Parse(txtMotorTN2.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                    ObjectData.LEVEL_2[17] = txtMotorTN2.tb.Text;
                }
                catch
                {
                    System.Windows.MessageBox.Show("TN curve data 2" + " : " + ParserFile.MsgError(0));
                    txtMotorTN2.tb.Text = ObjectData.LEVEL_2[17];
                }
            }
        }

        private void txtMotorHall_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorHall.IsChanged())
            {
                ObjectData.LEVEL_2[18] = txtMotorHall.tb.Text;
            }
        }
        #endregion

        /// <summary>
        /// Builds the summary from the shared slots and raises evtUpdateCollapeData. When no
        /// handler is attached, nothing is raised.
        /// </summary>
        private void UpdateCollape()
        {
            if (this.evtUpdateCollapeData != null)
            {
                // Type "1" (linear) reports slot 20 in nm. Any other type reports slot 3 in ppr.
                // For example, slot 3 = "2500" with type "0" gives "2500 ppr".
                if (ObjectData.LEVEL_2[6] == "1")
                {
                    evtUpdateCollapeData(new ReceiveMotorDataEventArgs()
                    {
                        Select_Manual = ObjectData.LEVEL_2[0],
                        MotorID = ObjectData.LEVEL_2[1],
                        EncType = ObjectData.LEVEL_2[2],
                        EncRes = ObjectData.LEVEL_2[20] + " nm"
                    });
                }
                else
                {
                    evtUpdateCollapeData(new ReceiveMotorDataEventArgs()
                    {
                        Select_Manual = ObjectData.LEVEL_2[0],
                        MotorID = ObjectData.LEVEL_2[1],
                        EncType = ObjectData.LEVEL_2[2],
                        EncRes = ObjectData.LEVEL_2[3] + " ppr"
                    });
                }
                
            }
        }
    }
}
