/*
 * Lets the user map up to sixteen digital input rows to a function, a filter time and a logic
 * flag, and keeps each row as a four-digit hex word in ObjectData.LEVEL_6. EnterPanel rebuilds the
 * combo box lists and row visibility from the model code in ObjectData.LEVEL_0[0], then
 * ReadParameter decodes the stored words into the controls. Each Update_Input handler packs its
 * row back into a word and calls UpdateCollape. UpdateCollape reruns ConfirmDefault against the
 * model's default words and raises evtUpdateCollapeData with the CollapseText summaries.
 * SetDefaultParameter rewrites the defaults and re-reads them, and the analog function radio
 * buttons store their choice in LEVEL_6[17].
 */
using System;
using System.Windows;
using System.Windows.Controls;




namespace SelsaVan
{
    /// <summary>
    /// PanelSetupInput.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupInput : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the current model's digital input function names. Because it is static, every
        /// instance shares it. FillComboBox replaces it on each call, and the position of a name is
        /// the code stored in a word's low byte.
        /// </summary>
        static string[] Digital_Input;

        public PanelSetupInput()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Called when the panel is shown. The lists must be rebuilt and shown before ReadParameter
        /// sets SelectedIndex, so each stored index points at an item that already exists for the
        /// current model.
        /// </summary>
        public void EnterPanel()
        {
            InitControl();
            ReadParameter();
        }
        
        private void InitControl()
        {
            // Clearing first stops a repeated EnterPanel from appending a second copy of every
            // list, which would make each list twice as long.
            ClearComboBox();
            FillComboBox();
            VisibleComboBox();
        }
        /// <summary>
        /// Puts every row, filter box and extra panel into its hidden state, then reveals only the
        /// rows that the model in LEVEL_0[0] uses. An unknown model code matches no case and leaves
        /// all sixteen rows collapsed.
        /// </summary>
        private void VisibleComboBox()
        {
            // Filter boxes and their labels are set to Hidden, so they still take their layout
            // space. The row panels below are set to Collapsed and take none.
            cbFilter1.Visibility =
            cbFilter2.Visibility =
            cbFilter3.Visibility =
            cbFilter4.Visibility =
            cbFilter5.Visibility =
            cbFilter6.Visibility =
            cbFilter7.Visibility =
            cbFilter8.Visibility =
            cbFilter9.Visibility =
            cbFilter10.Visibility =
            cbFilter11.Visibility =
            cbFilter12.Visibility =
            cbFilter13.Visibility =
            cbFilter14.Visibility =
            cbFilter15.Visibility =
            cbFilter16.Visibility =
            lbFilter1.Visibility =
            lbFilter2.Visibility = Visibility.Hidden;

            // All sixteen row panels and the second header collapse first, so switching models
            // never leaves rows from the previous model on screen.
            stpInput1.Visibility =
            stpInput2.Visibility =
            stpInput3.Visibility =
            stpInput4.Visibility =
            stpInput5.Visibility =
            stpInput6.Visibility =
            stpInput7.Visibility =
            stpInput8.Visibility =
            stpInput9.Visibility =
            stpInput10.Visibility =
            stpInput11.Visibility =
            stpInput12.Visibility =
            stpInput13.Visibility =
            stpInput14.Visibility =
            stpInput15.Visibility =
            stpInput16.Visibility =
            stpHeader2.Visibility = Visibility.Collapsed;

            // The analog input function panel starts collapsed and only the PHOX case shows it.
            // This matches ReadParameter, which reads LEVEL_6[17] only for PHOX.
            stpAnalogInputFunc.Visibility = Visibility.Collapsed;

            // Only the first element of LEVEL_0 is read as the model code, and each case lists
            // every control it reveals.
            switch (ObjectData.LEVEL_0[0])
            {
                // L7P shows all sixteen rows, the second header and every filter box. Apart from
                // PHOX, it is the only model whose filter choice is visible.
                case "L7P":
                    stpInput1.Visibility =
                    stpInput2.Visibility =
                    stpInput3.Visibility =
                    stpInput4.Visibility =
                    stpInput5.Visibility =
                    stpInput6.Visibility =
                    stpInput7.Visibility =
                    stpInput8.Visibility =
                    stpInput9.Visibility =
                    stpInput10.Visibility =
                    stpInput11.Visibility =
                    stpInput12.Visibility =
                    stpInput13.Visibility =
                    stpInput14.Visibility =
                    stpInput15.Visibility =
                    stpInput16.Visibility =
                    stpHeader2.Visibility = Visibility.Visible;
                    
                    cbFilter1.Visibility =
                    cbFilter2.Visibility =
                    cbFilter3.Visibility =
                    cbFilter4.Visibility =
                    cbFilter5.Visibility =
                    cbFilter6.Visibility =
                    cbFilter7.Visibility =
                    cbFilter8.Visibility =
                    cbFilter9.Visibility =
                    cbFilter10.Visibility =
                    cbFilter11.Visibility =
                    cbFilter12.Visibility =
                    cbFilter13.Visibility =
                    cbFilter14.Visibility =
                    cbFilter15.Visibility =
                    cbFilter16.Visibility =
                    lbFilter1.Visibility =
                    lbFilter2.Visibility = Visibility.Visible;
                    break;
                // L7NH and L7MMT share one layout of eight rows with no filter boxes. Their filter
                // bits are still decoded and encoded even though the boxes stay hidden.
                case "L7NH":
                case "L7MMT":
                    stpInput1.Visibility =
                    stpInput2.Visibility =
                    stpInput3.Visibility =
                    stpInput4.Visibility =
                    stpInput5.Visibility =
                    stpInput6.Visibility =
                    stpInput7.Visibility =
                    stpInput8.Visibility = Visibility.Visible;
                    break;
                // iX7NH shows six rows, the same count that ReadParameter reads and
                // SetDefaultParameter writes for it.
                case "iX7NH":
                    stpInput1.Visibility =
                    stpInput2.Visibility =
                    stpInput3.Visibility =
                    stpInput4.Visibility =
                    stpInput5.Visibility =
                    stpInput6.Visibility = Visibility.Visible;
                    break;
                // PEGA shows four rows, matching the four defaults that SetDefaultParameter writes
                // for it.
                case "PEGA":
                    stpInput1.Visibility =
                    stpInput2.Visibility =
                    stpInput3.Visibility =
                    stpInput4.Visibility = Visibility.Visible;
                    break;
                // L7C shows ten rows plus the second header, which only L7P and L7C reveal. Its
                // filter boxes stay hidden.
                case "L7C":
                    stpInput1.Visibility =
                    stpInput2.Visibility =
                    stpInput3.Visibility =
                    stpInput4.Visibility =
                    stpInput5.Visibility =
                    stpInput6.Visibility =
                    stpInput7.Visibility =
                    stpInput8.Visibility =
                    stpInput9.Visibility =
                    stpInput10.Visibility =
                    stpHeader2.Visibility = Visibility.Visible;

                    break;
                // PHOX shows four rows with their four filter boxes, only the first filter label,
                // and the analog input function panel.
                case "PHOX":
                    stpInput1.Visibility =
                    stpInput2.Visibility =
                    stpInput3.Visibility =
                    stpInput4.Visibility = Visibility.Visible;

                    cbFilter1.Visibility =
                    cbFilter2.Visibility =
                    cbFilter3.Visibility =
                    cbFilter4.Visibility = Visibility.Visible;
                    lbFilter1.Visibility = Visibility.Visible;
                    stpAnalogInputFunc.Visibility = Visibility.Visible;
                    break;

            }
        }

        /// <summary>
        /// Fills the sixteen filter boxes with the same sixteen choices and the sixteen input boxes
        /// with the model's function names. In every row, a selected index therefore equals the
        /// value packed into the stored word.
        /// </summary>
        private void FillComboBox()
        {
            string drInput;
            int PHOXcnt;

            // Sixteen filter choices give indices 0 to 15, exactly what the 4-bit field at bits
            // 8-11 can hold. Index 0 reads 1ms (Default), and index 3 reads + 3 Cycle and is
            // stored as 0x0300.
            for (int i = 0; i < 16; i++)
            {
                if (i == 0) drInput = "1ms (Default)";
                else drInput = "+ " + i.ToString() + " Cycle";

                cbFilter1.Items.Add(drInput);
                cbFilter2.Items.Add(drInput);
                cbFilter3.Items.Add(drInput);
                cbFilter4.Items.Add(drInput);
                cbFilter5.Items.Add(drInput);
                cbFilter6.Items.Add(drInput);
                cbFilter7.Items.Add(drInput);
                cbFilter8.Items.Add(drInput);
                cbFilter9.Items.Add(drInput);
                cbFilter10.Items.Add(drInput);
                cbFilter11.Items.Add(drInput);
                cbFilter12.Items.Add(drInput);
                cbFilter13.Items.Add(drInput);
                cbFilter14.Items.Add(drInput);
                cbFilter15.Items.Add(drInput);
                cbFilter16.Items.Add(drInput);
            }

            // Only the PHOX case uses PHOXcnt. The other models copy a fixed count, so their
            // Drive_Input table must hold at least that many entries or Array.Copy throws.
            PHOXcnt = 0;
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7P":
                    Digital_Input = new string[37];
                    Array.Copy(Drive_Input.L7P, Digital_Input, 37);
                    break;
                case "L7NH":
                case "L7MMT":
                case "iX7NH":
                    Digital_Input = new string[37];
                    Array.Copy(Drive_Input.L7NH, Digital_Input, 37);
                    break;
                // PEGA copies the first 16 entries of the L7NHF table, since it has no table of
                // its own.
                case "PEGA":
                    Digital_Input = new string[16];
                    Array.Copy(Drive_Input.L7NHF, Digital_Input, 16);
                    break;
                case "L7C":
                    Digital_Input = new string[39];
                    Array.Copy(Drive_Input.L7C, Digital_Input, 39);
                    break;
                // PHOX copies its whole table, so its list length follows Drive_Input.PHOX and
                // there is no fixed count to keep in step.
                case "PHOX":
                    PHOXcnt = Drive_Input.PHOX.Length;
                    Digital_Input = new string[PHOXcnt];
                    Array.Copy(Drive_Input.PHOX, Digital_Input, PHOXcnt);
                    break;

                // An unknown model gets an empty list, which leaves every input box without items.
                default:
                    Digital_Input = new string[0];
                    break;
            }
            // All sixteen input boxes receive the same names in the same order, so index 5 in any
            // row names the sixth entry of Digital_Input. Reordering a Drive_Input table therefore
            // changes what every stored word means.
            foreach (var item in Digital_Input)
            {
                cbInput1.Items.Add(item);
                cbInput2.Items.Add(item);
                cbInput3.Items.Add(item);
                cbInput4.Items.Add(item);
                cbInput5.Items.Add(item);
                cbInput6.Items.Add(item);
                cbInput7.Items.Add(item);
                cbInput8.Items.Add(item);
                cbInput9.Items.Add(item);
                cbInput10.Items.Add(item);
                cbInput11.Items.Add(item);
                cbInput12.Items.Add(item);
                cbInput13.Items.Add(item);
                cbInput14.Items.Add(item);
                cbInput15.Items.Add(item);
                cbInput16.Items.Add(item);
            }
        }

        /// <summary>
        /// Empties all thirty-two lists. Removing the items also drops each box's selection to -1,
        /// which the Update_Input guards treat as nothing to store.
        /// </summary>
        private void ClearComboBox()
        {
            cbInput1.Items.Clear();
            cbInput2.Items.Clear();
            cbInput3.Items.Clear();
            cbInput4.Items.Clear();
            cbInput5.Items.Clear();
            cbInput6.Items.Clear();
            cbInput7.Items.Clear();
            cbInput8.Items.Clear();
            cbInput9.Items.Clear();
            cbInput10.Items.Clear();
            cbInput11.Items.Clear();
            cbInput12.Items.Clear();
            cbInput13.Items.Clear();
            cbInput14.Items.Clear();
            cbInput15.Items.Clear();
            cbInput16.Items.Clear();

            cbFilter1.Items.Clear();
            cbFilter2.Items.Clear();
            cbFilter3.Items.Clear();
            cbFilter4.Items.Clear();
            cbFilter5.Items.Clear();
            cbFilter6.Items.Clear();
            cbFilter7.Items.Clear();
            cbFilter8.Items.Clear();
            cbFilter9.Items.Clear();
            cbFilter10.Items.Clear();
            cbFilter11.Items.Clear();
            cbFilter12.Items.Clear();
            cbFilter13.Items.Clear();
            cbFilter14.Items.Clear();
            cbFilter15.Items.Clear();
            cbFilter16.Items.Clear();
        }
        /// <summary>
        /// Decodes the stored words into the row controls. Each word is a hex string: bit 15 is the
        /// logic toggle, the low byte is the input list index, and bits 8-11 are the filter index.
        /// The branch decides how many leading LEVEL_6 entries are read. Each of those entries must
        /// be valid hex of at most four digits, or Int16.Parse throws.
        /// </summary>
        private void ReadParameter()
        {
            short tmp = 0;
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7C":
                    // Parsing hex into a short treats 8000-FFFF as negative. For example, "800B"
                    // yields -32757, which promotes to the int 0xFFFF800B, so the masks below
                    // still see bit 15 set.
                    tmp = Int16.Parse(ObjectData.LEVEL_6[0], System.Globalization.NumberStyles.HexNumber);
                    // For "800B", 0xFFFF800B & 0x8000 gives 0x8000, so the toggle is checked.
                    btLogic1.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    // For "800B", the low byte is 0x0B, which selects item 11 of the input list.
                    cbInput1.SelectedIndex = (tmp & 0xFF);
                    // The shift keeps the sign, giving 0xFFFFFF80 for "800B". The 0x0F mask then
                    // drops everything except bits 8-11, so the filter index is 0, the 1ms
                    // (Default) entry.
                    cbFilter1.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[1], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput2.SelectedIndex = (tmp & 0xFF);
                    cbFilter2.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[2], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput3.SelectedIndex = (tmp & 0xFF);
                    cbFilter3.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[3], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput4.SelectedIndex = (tmp & 0xFF);
                    cbFilter4.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[4], System.Globalization.NumberStyles.HexNumber);
                    btLogic5.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput5.SelectedIndex = (tmp & 0xFF);
                    cbFilter5.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[5], System.Globalization.NumberStyles.HexNumber);
                    btLogic6.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput6.SelectedIndex = (tmp & 0xFF);
                    cbFilter6.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[6], System.Globalization.NumberStyles.HexNumber);
                    btLogic7.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput7.SelectedIndex = (tmp & 0xFF);
                    cbFilter7.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[7], System.Globalization.NumberStyles.HexNumber);
                    btLogic8.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput8.SelectedIndex = (tmp & 0xFF);
                    cbFilter8.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[8], System.Globalization.NumberStyles.HexNumber);
                    btLogic9.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput9.SelectedIndex = (tmp & 0xFF);
                    cbFilter9.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[9], System.Globalization.NumberStyles.HexNumber);
                    btLogic10.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput10.SelectedIndex = (tmp & 0xFF);
                    cbFilter10.SelectedIndex = ((tmp >> 8) & 0x0F);
                    break;
                // iX7NH reads only words 0-5, its six visible rows.
                case "iX7NH":
                    tmp = Int16.Parse(ObjectData.LEVEL_6[0], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput1.SelectedIndex = (tmp & 0xFF);
                    cbFilter1.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[1], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput2.SelectedIndex = (tmp & 0xFF);
                    cbFilter2.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[2], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput3.SelectedIndex = (tmp & 0xFF);
                    cbFilter3.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[3], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput4.SelectedIndex = (tmp & 0xFF);
                    cbFilter4.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[4], System.Globalization.NumberStyles.HexNumber);
                    btLogic5.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput5.SelectedIndex = (tmp & 0xFF);
                    cbFilter5.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[5], System.Globalization.NumberStyles.HexNumber);
                    btLogic6.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput6.SelectedIndex = (tmp & 0xFF);
                    cbFilter6.SelectedIndex = ((tmp >> 8) & 0x0F);
                    break;
                // PHOX decodes words 0-3 and then the analog function code.
                case "PHOX":
                    tmp = Int16.Parse(ObjectData.LEVEL_6[0], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput1.SelectedIndex = (tmp & 0xFF);
                    cbFilter1.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[1], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput2.SelectedIndex = (tmp & 0xFF);
                    cbFilter2.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[2], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput3.SelectedIndex = (tmp & 0xFF);
                    cbFilter3.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[3], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput4.SelectedIndex = (tmp & 0xFF);
                    cbFilter4.SelectedIndex = ((tmp >> 8) & 0x0F);
                    // LEVEL_6[17] holds "0" to "3", the reverse of the mapping in
                    // rbAIFunc_Checked. Any other string leaves every radio button as it was.
                    switch (ObjectData.LEVEL_6[17])
                    {
                        case "0": rbAIFunc1.IsChecked = true; break;
                        case "1": rbAIFunc2.IsChecked = true; break;
                        case "2": rbAIFunc3.IsChecked = true; break;
                        case "3": rbAIFunc4.IsChecked = true; break;
                    }
                    break;
                // L7P, L7NH, L7MMT, PEGA and any unknown model take this branch and decode all
                // sixteen words, including rows the model keeps collapsed. LEVEL_6[0] to [15] must
                // therefore all hold parsable hex.
                default:
                    tmp = Int16.Parse(ObjectData.LEVEL_6[0], System.Globalization.NumberStyles.HexNumber);
                    btLogic1.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput1.SelectedIndex = (tmp & 0xFF);
                    cbFilter1.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[1], System.Globalization.NumberStyles.HexNumber);
                    btLogic2.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput2.SelectedIndex = (tmp & 0xFF);
                    cbFilter2.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[2], System.Globalization.NumberStyles.HexNumber);
                    btLogic3.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput3.SelectedIndex = (tmp & 0xFF);
                    cbFilter3.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[3], System.Globalization.NumberStyles.HexNumber);
                    btLogic4.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput4.SelectedIndex = (tmp & 0xFF);
                    cbFilter4.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[4], System.Globalization.NumberStyles.HexNumber);
                    btLogic5.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput5.SelectedIndex = (tmp & 0xFF);
                    cbFilter5.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[5], System.Globalization.NumberStyles.HexNumber);
                    btLogic6.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput6.SelectedIndex = (tmp & 0xFF);
                    cbFilter6.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[6], System.Globalization.NumberStyles.HexNumber);
                    btLogic7.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput7.SelectedIndex = (tmp & 0xFF);
                    cbFilter7.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[7], System.Globalization.NumberStyles.HexNumber);
                    btLogic8.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput8.SelectedIndex = (tmp & 0xFF);
                    cbFilter8.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[8], System.Globalization.NumberStyles.HexNumber);
                    btLogic9.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput9.SelectedIndex = (tmp & 0xFF);
                    cbFilter9.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[9], System.Globalization.NumberStyles.HexNumber);
                    btLogic10.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput10.SelectedIndex = (tmp & 0xFF);
                    cbFilter10.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[10], System.Globalization.NumberStyles.HexNumber);
                    btLogic11.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput11.SelectedIndex = (tmp & 0xFF);
                    cbFilter11.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[11], System.Globalization.NumberStyles.HexNumber);
                    btLogic12.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput12.SelectedIndex = (tmp & 0xFF);
                    cbFilter12.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[12], System.Globalization.NumberStyles.HexNumber);
                    btLogic13.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput13.SelectedIndex = (tmp & 0xFF);
                    cbFilter13.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[13], System.Globalization.NumberStyles.HexNumber);
                    btLogic14.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput14.SelectedIndex = (tmp & 0xFF);
                    cbFilter14.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[14], System.Globalization.NumberStyles.HexNumber);
                    btLogic15.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput15.SelectedIndex = (tmp & 0xFF);
                    cbFilter15.SelectedIndex = ((tmp >> 8) & 0x0F);
                    tmp = Int16.Parse(ObjectData.LEVEL_6[15], System.Globalization.NumberStyles.HexNumber);
                    btLogic16.IsChecked = ((tmp & 0x8000) == 0x8000) ? true : false;
                    cbInput16.SelectedIndex = (tmp & 0xFF);
                    cbFilter16.SelectedIndex = ((tmp >> 8) & 0x0F);
                    break;
            }
        }

        /// <summary>
        /// Nothing is saved here, because each Update_Input handler has already written its row to
        /// LEVEL_6 when it ran.
        /// </summary>
        public void ExitPanel()
        {
        }

        /// <summary>
        /// Packs row 1 into a 16-bit word, stores it in LEVEL_6[0] and refreshes the summary. It
        /// reads all three controls of the row, so the stored word reflects their current
        /// combination whichever one changed.
        /// </summary>
        private void Update_Input1(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            // Skips while either box has no selection, as happens right after ClearComboBox.
            // Without this check, -1 cast to UInt16 becomes 0xFFFF and would set every bit of the
            // word.
            if (cbInput1.SelectedIndex == -1 || cbFilter1.SelectedIndex == -1) return;

            // Example: toggle checked, input index 3 and filter index 2 give 0x8000 | 0x0003 |
            // 0x0200 = 0x8203.
            tmp = ((btLogic1.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput1.SelectedIndex);
            // Filter indices stay within 0-15, so the shift lands only in bits 8-11 and cannot
            // reach the logic bit.
            tmp |= (UInt16)(cbFilter1.SelectedIndex << 8);
            // X4 writes four uppercase digits, so 0x8203 becomes "8203" and 0x000B becomes "000B".
            // This is the exact form ConfirmDefault compares against.
            ObjectData.LEVEL_6[0] = tmp.ToString("X4");
            // Called after the store so that ConfirmDefault sees the new word.
            UpdateCollape();
        }

        /// <summary>
        /// Row 2 version of Update_Input1, writing LEVEL_6[1].
        /// </summary>
        private void Update_Input2(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput2.SelectedIndex == -1 || cbFilter2.SelectedIndex == -1) return;

            tmp = ((btLogic2.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput2.SelectedIndex);
            tmp |= (UInt16)(cbFilter2.SelectedIndex << 8);
            ObjectData.LEVEL_6[1] = tmp.ToString("X4");
            UpdateCollape();
        }

        /// <summary>
        /// Row 3 version, writing LEVEL_6[2].
        /// </summary>
        private void Update_Input3(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput3.SelectedIndex == -1 || cbFilter3.SelectedIndex == -1) return;

            tmp = ((btLogic3.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput3.SelectedIndex);
            tmp |= (UInt16)(cbFilter3.SelectedIndex << 8);
            ObjectData.LEVEL_6[2] = tmp.ToString("X4");
            UpdateCollape();
        }

        /// <summary>
        /// Row 4, writing LEVEL_6[3]. It is the last row that PEGA and PHOX show and the last one
        /// their defaults cover.
        /// </summary>
        private void Update_Input4(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput4.SelectedIndex == -1 || cbFilter4.SelectedIndex == -1) return;

            tmp = ((btLogic4.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput4.SelectedIndex);
            tmp |= (UInt16)(cbFilter4.SelectedIndex << 8);
            ObjectData.LEVEL_6[3] = tmp.ToString("X4");
            UpdateCollape();
        }

        /// <summary>
        /// Row 5, writing LEVEL_6[4].
        /// </summary>
        private void Update_Input5(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput5.SelectedIndex == -1 || cbFilter5.SelectedIndex == -1) return;

            tmp = ((btLogic5.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput5.SelectedIndex);
            tmp |= (UInt16)(cbFilter5.SelectedIndex << 8);
            ObjectData.LEVEL_6[4] = tmp.ToString("X4");
            UpdateCollape();
        }

        /// <summary>
        /// Row 6, writing LEVEL_6[5]. It is the last row iX7NH shows.
        /// </summary>
        private void Update_Input6(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput6.SelectedIndex == -1 || cbFilter6.SelectedIndex == -1) return;

            tmp = ((btLogic6.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput6.SelectedIndex);
            tmp |= (UInt16)(cbFilter6.SelectedIndex << 8);
            ObjectData.LEVEL_6[5] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 7, writing LEVEL_6[6].
        /// </summary>
        private void Update_Input7(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput7.SelectedIndex == -1 || cbFilter7.SelectedIndex == -1) return;

            tmp = ((btLogic7.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput7.SelectedIndex);
            tmp |= (UInt16)(cbFilter7.SelectedIndex << 8);
            ObjectData.LEVEL_6[6] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 8, writing LEVEL_6[7]. It is the last row for L7NH and L7MMT.
        /// </summary>
        private void Update_Input8(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput8.SelectedIndex == -1 || cbFilter8.SelectedIndex == -1) return;

            tmp = ((btLogic8.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput8.SelectedIndex);
            tmp |= (UInt16)(cbFilter8.SelectedIndex << 8);
            ObjectData.LEVEL_6[7] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 9, writing LEVEL_6[8].
        /// </summary>
        private void Update_Input9(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput9.SelectedIndex == -1 || cbFilter9.SelectedIndex == -1) return;

            tmp = ((btLogic9.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput9.SelectedIndex);
            tmp |= (UInt16)(cbFilter9.SelectedIndex << 8);
            ObjectData.LEVEL_6[8] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 10, writing LEVEL_6[9]. It is the last row for L7C.
        /// </summary>
        private void Update_Input10(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput10.SelectedIndex == -1 || cbFilter10.SelectedIndex == -1) return;

            tmp = ((btLogic10.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput10.SelectedIndex);
            tmp |= (UInt16)(cbFilter10.SelectedIndex << 8);
            ObjectData.LEVEL_6[9] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 11, writing LEVEL_6[10]. From here on, only L7P shows the row.
        /// </summary>
        private void Update_Input11(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput11.SelectedIndex == -1 || cbFilter11.SelectedIndex == -1) return;

            tmp = ((btLogic11.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput11.SelectedIndex);
            tmp |= (UInt16)(cbFilter11.SelectedIndex << 8);
            ObjectData.LEVEL_6[10] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 12, writing LEVEL_6[11].
        /// </summary>
        private void Update_Input12(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput12.SelectedIndex == -1 || cbFilter12.SelectedIndex == -1) return;

            tmp = ((btLogic12.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput12.SelectedIndex);
            tmp |= (UInt16)(cbFilter12.SelectedIndex << 8);
            ObjectData.LEVEL_6[11] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 13, writing LEVEL_6[12].
        /// </summary>
        private void Update_Input13(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput13.SelectedIndex == -1 || cbFilter13.SelectedIndex == -1) return;

            tmp = ((btLogic13.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput13.SelectedIndex);
            tmp |= (UInt16)(cbFilter13.SelectedIndex << 8);
            ObjectData.LEVEL_6[12] = tmp.ToString("X4");
            UpdateCollape();
        }

        /// <summary>
        /// Row 14, writing LEVEL_6[13].
        /// </summary>
        private void Update_Input14(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput14.SelectedIndex == -1 || cbFilter14.SelectedIndex == -1) return;

            tmp = ((btLogic14.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput14.SelectedIndex);
            tmp |= (UInt16)(cbFilter14.SelectedIndex << 8);
            ObjectData.LEVEL_6[13] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 15, writing LEVEL_6[14].
        /// </summary>
        private void Update_Input15(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput15.SelectedIndex == -1 || cbFilter15.SelectedIndex == -1) return;

            tmp = ((btLogic15.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput15.SelectedIndex);
            tmp |= (UInt16)(cbFilter15.SelectedIndex << 8);
            ObjectData.LEVEL_6[14] = tmp.ToString("X4");
            UpdateCollape();
        }
        /// <summary>
        /// Row 16, writing LEVEL_6[15], the last word that ConfirmDefault checks for L7P.
        /// </summary>
        private void Update_Input16(object sender, RoutedEventArgs e)
        {
            UInt16 tmp;

            if (cbInput16.SelectedIndex == -1 || cbFilter16.SelectedIndex == -1) return;

            tmp = ((btLogic16.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0);
            tmp |= (UInt16)(cbInput16.SelectedIndex);
            tmp |= (UInt16)(cbFilter16.SelectedIndex << 8);
            ObjectData.LEVEL_6[15] = tmp.ToString("X4");
            UpdateCollape();
        }

        /// <summary>
        /// Writes the model's default words into the leading LEVEL_6 entries and re-reads them into
        /// the controls. Entries outside the model's rows are left untouched, and an unknown model
        /// writes nothing. Each list here must stay equal to the matching case in ConfirmDefault,
        /// or a fresh default would be reported as User Setting.
        /// </summary>
        private void SetDefaultParameter()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7NH":
                case "L7MMT":
                    // L7NH and L7MMT map rows 1-8 to input indices 1-8, with filter 0 and the
                    // toggle off.
                    ObjectData.LEVEL_6[0] = "0001";
                    ObjectData.LEVEL_6[1] = "0002";
                    ObjectData.LEVEL_6[2] = "0003";
                    ObjectData.LEVEL_6[3] = "0004";
                    ObjectData.LEVEL_6[4] = "0005";
                    ObjectData.LEVEL_6[5] = "0006";
                    ObjectData.LEVEL_6[6] = "0007";
                    ObjectData.LEVEL_6[7] = "0008";
                    break;
                case "L7P":

                    // L7P defaults are not in list order: for example, row 1 takes index 15 (0x0F)
                    // and row 5 takes index 16 (0x10).
                    ObjectData.LEVEL_6[0] = "000F";
                    ObjectData.LEVEL_6[1] = "0001";
                    ObjectData.LEVEL_6[2] = "0002";
                    ObjectData.LEVEL_6[3] = "000C";
                    ObjectData.LEVEL_6[4] = "0010";
                    ObjectData.LEVEL_6[5] = "0004";
                    ObjectData.LEVEL_6[6] = "0012";
                    ObjectData.LEVEL_6[7] = "000B";
                    ObjectData.LEVEL_6[8] = "0003";
                    ObjectData.LEVEL_6[9] = "0013";
                    ObjectData.LEVEL_6[10] = "0014";
                    ObjectData.LEVEL_6[11] = "0015";
                    ObjectData.LEVEL_6[12] = "0016";
                    ObjectData.LEVEL_6[13] = "0017";
                    ObjectData.LEVEL_6[14] = "0018";
                    ObjectData.LEVEL_6[15] = "0019";
                    break;

                case "PEGA":
                    ObjectData.LEVEL_6[0] = "0001";
                    ObjectData.LEVEL_6[1] = "0002";
                    ObjectData.LEVEL_6[2] = "0003";
                    ObjectData.LEVEL_6[3] = "0004";
                    break;
                case "L7C":
                    ObjectData.LEVEL_6[0] = "000F";
                    ObjectData.LEVEL_6[1] = "0020";
                    ObjectData.LEVEL_6[2] = "0021";
                    ObjectData.LEVEL_6[3] = "0022";
                    ObjectData.LEVEL_6[4] = "000C";
                    ObjectData.LEVEL_6[5] = "001C";
                    // The three 8xxx words start with the logic toggle on. For example, "8001"
                    // decodes to toggle checked, input index 1 and filter 0.
                    ObjectData.LEVEL_6[6] = "8001";
                    ObjectData.LEVEL_6[7] = "8002";
                    ObjectData.LEVEL_6[8] = "800B";
                    ObjectData.LEVEL_6[9] = "0004";
                    break;
                case "iX7NH":
                    ObjectData.LEVEL_6[0] = "0001";
                    ObjectData.LEVEL_6[1] = "0002";
                    ObjectData.LEVEL_6[2] = "0003";
                    ObjectData.LEVEL_6[3] = "0004";
                    ObjectData.LEVEL_6[4] = "0005";
                    ObjectData.LEVEL_6[5] = "0006";
                    break;
                // PHOX defaults cover only the four input words and leave the analog function code
                // in LEVEL_6[17] as it was.
                case "PHOX":
                    ObjectData.LEVEL_6[0] = "0001";
                    ObjectData.LEVEL_6[1] = "0002";
                    ObjectData.LEVEL_6[2] = "0003";
                    ObjectData.LEVEL_6[3] = "0004";
                    break;
            }
            // Re-reading pushes the new words into the boxes and toggles so the screen matches
            // LEVEL_6.
            ReadParameter();
        }

        /// <summary>
        /// Restores the current model's defaults for this panel's rows.
        /// </summary>
        private void btnDefault_Click(object sender, RoutedEventArgs e)
        {
            SetDefaultParameter();
        }

        /// <summary>
        /// Raised by UpdateCollape with the current summary texts, passed as a
        /// ReceiveIOSignalDataEventArgs.
        /// </summary>
        public event ReceiveCollapseIOSignalDataHandler evtUpdateCollapeData;
        /// <summary>
        /// Refreshes the input summary, then hands it to any subscriber.
        /// </summary>
        private void UpdateCollape()
        {
            // ConfirmDefault runs first so that CollapseText.txtInput already reflects the new
            // word when the event copies it.
            ConfirmDefault();
            // With no subscriber nothing is raised, though CollapseText.txtInput was still updated
            // above.
            if (evtUpdateCollapeData != null)
            {
                // Only Input is recomputed by this panel. Output and AnMonitor are passed on from
                // CollapseText as they stand.
                evtUpdateCollapeData(new ReceiveIOSignalDataEventArgs()
                {
                    Input = CollapseText.txtInput,
                    Output = CollapseText.txtOutput,
                    AnMonitor = CollapseText.txtAnMon
                });
            }
        }
        /// <summary>
        /// Compares each of the model's words with its default string and sets bit i of tmp when
        /// word i differs; any set bit makes the summary User Setting. The comparison is exact
        /// string equality, so "000f" would not match "000F". Words written by Update_Input use
        /// uppercase X4 and do match.
        /// </summary>
        private void ConfirmDefault()
        {
            // tmp starts at 0 and each bit is touched once, so the clearing branches leave it at 0
            // and only the setting branches change it.
            int tmp = 0;
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7P":
                    // Example: L7P with row 4 toggled on stores "800C", which differs from "000C"
                    // and sets 0x0008. tmp ends nonzero, so the summary reads User Setting.
                    if (ObjectData.LEVEL_6[0] == "000F") tmp &= 0xFFFE; else tmp |= 0x0001;
                    if (ObjectData.LEVEL_6[1] == "0001") tmp &= 0xFFFD; else tmp |= 0x0002;
                    if (ObjectData.LEVEL_6[2] == "0002") tmp &= 0xFFFB; else tmp |= 0x0004;
                    if (ObjectData.LEVEL_6[3] == "000C") tmp &= 0xFFF7; else tmp |= 0x0008;
                    if (ObjectData.LEVEL_6[4] == "0010") tmp &= 0xFFEF; else tmp |= 0x0010;
                    if (ObjectData.LEVEL_6[5] == "0004") tmp &= 0xFFDF; else tmp |= 0x0020;
                    if (ObjectData.LEVEL_6[6] == "0012") tmp &= 0xFFBF; else tmp |= 0x0040;
                    if (ObjectData.LEVEL_6[7] == "000B") tmp &= 0xFF7F; else tmp |= 0x0080;
                    if (ObjectData.LEVEL_6[8] == "0003") tmp &= 0xFEFF; else tmp |= 0x0100;
                    if (ObjectData.LEVEL_6[9] == "0013") tmp &= 0xFDFF; else tmp |= 0x0200;
                    if (ObjectData.LEVEL_6[10] == "0014") tmp &= 0xFBFF; else tmp |= 0x0400;
                    if (ObjectData.LEVEL_6[11] == "0015") tmp &= 0xF7FF; else tmp |= 0x0800;
                    if (ObjectData.LEVEL_6[12] == "0016") tmp &= 0xEFFF; else tmp |= 0x1000;
                    if (ObjectData.LEVEL_6[13] == "0017") tmp &= 0xDFFF; else tmp |= 0x2000;
                    if (ObjectData.LEVEL_6[14] == "0018") tmp &= 0xBFFF; else tmp |= 0x4000;
                    if (ObjectData.LEVEL_6[15] == "0019") tmp &= 0x7FFF; else tmp |= 0x8000;
                    break;
                // Checks the same eight default words that SetDefaultParameter writes for L7NH and
                // L7MMT.
                case "L7NH":
                case "L7MMT":
                    if (ObjectData.LEVEL_6[0] == "0001") tmp &= 0xFFFE; else tmp |= 0x0001;
                    if (ObjectData.LEVEL_6[1] == "0002") tmp &= 0xFFFD; else tmp |= 0x0002;
                    if (ObjectData.LEVEL_6[2] == "0003") tmp &= 0xFFFB; else tmp |= 0x0004;
                    if (ObjectData.LEVEL_6[3] == "0004") tmp &= 0xFFF7; else tmp |= 0x0008;
                    if (ObjectData.LEVEL_6[4] == "0005") tmp &= 0xFFEF; else tmp |= 0x0010;
                    if (ObjectData.LEVEL_6[5] == "0006") tmp &= 0xFFDF; else tmp |= 0x0020;
                    if (ObjectData.LEVEL_6[6] == "0007") tmp &= 0xFFBF; else tmp |= 0x0040;
                    if (ObjectData.LEVEL_6[7] == "0008") tmp &= 0xFF7F; else tmp |= 0x0080;
                    break;
                // L7C checks ten words, including the three defaults with bit 15 set, so clearing
                // their toggle counts as a change.
                case "L7C":
                    if (ObjectData.LEVEL_6[0] == "000F") tmp &= 0xFFFE; else tmp |= 0x0001;
                    if (ObjectData.LEVEL_6[1] == "0020") tmp &= 0xFFFD; else tmp |= 0x0002;
                    if (ObjectData.LEVEL_6[2] == "0021") tmp &= 0xFFFB; else tmp |= 0x0004;
                    if (ObjectData.LEVEL_6[3] == "0022") tmp &= 0xFFF7; else tmp |= 0x0008;
                    if (ObjectData.LEVEL_6[4] == "000C") tmp &= 0xFFEF; else tmp |= 0x0010;
                    if (ObjectData.LEVEL_6[5] == "001C") tmp &= 0xFFDF; else tmp |= 0x0020;
                    if (ObjectData.LEVEL_6[6] == "8001") tmp &= 0xFFBF; else tmp |= 0x0040;
                    if (ObjectData.LEVEL_6[7] == "8002") tmp &= 0xFF7F; else tmp |= 0x0080;
                    if (ObjectData.LEVEL_6[8] == "800B") tmp &= 0xFEFF; else tmp |= 0x0100;
                    if (ObjectData.LEVEL_6[9] == "0004") tmp &= 0xFDFF; else tmp |= 0x0200;
                    break;
                // PEGA checks four words against the same 1-4 pattern as PHOX.
                case "PEGA":
                    if (ObjectData.LEVEL_6[0] == "0001") tmp &= 0xFFFE; else tmp |= 0x0001;
                    if (ObjectData.LEVEL_6[1] == "0002") tmp &= 0xFFFD; else tmp |= 0x0002;
                    if (ObjectData.LEVEL_6[2] == "0003") tmp &= 0xFFFB; else tmp |= 0x0004;
                    if (ObjectData.LEVEL_6[3] == "0004") tmp &= 0xFFF7; else tmp |= 0x0008;
                    break;
                // iX7NH checks six words, its visible rows.
                case "iX7NH":
                    if (ObjectData.LEVEL_6[0] == "0001") tmp &= 0xFFFE; else tmp |= 0x0001;
                    if (ObjectData.LEVEL_6[1] == "0002") tmp &= 0xFFFD; else tmp |= 0x0002;
                    if (ObjectData.LEVEL_6[2] == "0003") tmp &= 0xFFFB; else tmp |= 0x0004;
                    if (ObjectData.LEVEL_6[3] == "0004") tmp &= 0xFFF7; else tmp |= 0x0008;
                    if (ObjectData.LEVEL_6[4] == "0005") tmp &= 0xFFEF; else tmp |= 0x0010;
                    if (ObjectData.LEVEL_6[5] == "0006") tmp &= 0xFFDF; else tmp |= 0x0020;
                    break;
                // PHOX checks only its four input words; the analog function code in LEVEL_6[17]
                // does not affect the summary.
                case "PHOX":
                    if (ObjectData.LEVEL_6[0] == "0001") tmp &= 0xFFFE; else tmp |= 0x0001;
                    if (ObjectData.LEVEL_6[1] == "0002") tmp &= 0xFFFD; else tmp |= 0x0002;
                    if (ObjectData.LEVEL_6[2] == "0003") tmp &= 0xFFFB; else tmp |= 0x0004;
                    if (ObjectData.LEVEL_6[3] == "0004") tmp &= 0xFFF7; else tmp |= 0x0008;
                    break;
            }
            // Unknown models have no case above, so tmp stays 0 and their summary always
            // reads Default.
            if (tmp != 0)
            {
                // ParserFile.Culture selects the Korean text for ko-KR and the English text for
                // every other culture.
                if (ParserFile.Culture == "ko-KR") CollapseText.txtInput = "사용자 설정";
                else CollapseText.txtInput = "User Setting";
            }
            else
            {
                // Every checked word matched, so the summary shows the default label in the chosen
                // language.
                if (ParserFile.Culture == "ko-KR") CollapseText.txtInput = "초기값";
                else CollapseText.txtInput = "Default";
            }
        }

        /// <summary>
        /// Stores which analog input function radio button is checked as "0" to "3" in LEVEL_6[17],
        /// the code that ReadParameter's PHOX branch maps back. The choice is made from the
        /// control's Name, so renaming a button in markup makes its case stop matching and nothing
        /// is written.
        /// </summary>
        private void rbAIFunc_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            switch (rb.Name.ToString())
            {
                case "rbAIFunc1":
                    ObjectData.LEVEL_6[17] = "0";
                    break;
                case "rbAIFunc2":
                    ObjectData.LEVEL_6[17] = "1";
                    break;
                case "rbAIFunc3":
                    ObjectData.LEVEL_6[17] = "2";
                    break;
                case "rbAIFunc4":
                    ObjectData.LEVEL_6[17] = "3";
                    break;
            }
        }
    }
}
