/*
 * Hosts the homing setup panel. It fills a method list whose contents depend on the drive model in
 * ObjectData.LEVEL_0[0], loads nine homing settings from the shared string array
 * ObjectData.LEVEL_7 into the controls, and writes each edit back into that array as soon as it
 * happens. EnterPanel must run InitControl before ReadParameters so that the stored list index has
 * items to select. Picking a method swaps the diagram and description, enables the
 * stopper-specific settings only for stopper methods, stores the list index in LEVEL_7[0], and
 * publishes the chosen item's text through CollapseText.txtHoming and evtUpdateCollapeData.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupHoming.xaml 的互動邏輯
    /// </summary>
    public partial class PanelSetupHoming : UserControl
    {
        /// <summary>
        /// Raised from UpdateCollape after each accepted method selection, carrying the selected
        /// list item's text (for example "35: Current Position") so a listener can show a summary
        /// of the homing choice.
        /// </summary>
        public event ReceiveCollapseHomingDataHandler evtUpdateCollapeData;

        private int Home_Method_No;

        public PanelSetupHoming()
        {
            InitializeComponent();

            // Value bounds per field: txtSwitchVel and txtHomeOffset accept the full signed 32-bit
            // range; txtMarkerVel, txtHomeAcc and txtQuickStop accept unsigned 0 to 1073741824;
            // txtHomeTqLmt accepts 0 to 2000 and txtHomeTqTime 0 to 1000.
            txtSwitchVel.SetRangeSDWord(0, 0, int.MinValue, int.MaxValue);
            txtMarkerVel.SetRangeDWord(0, 0, (uint)0, (uint)1073741824);
            txtHomeAcc.SetRangeDWord(0, 0, (uint)0, (uint)1073741824);
            txtHomeOffset.SetRangeSDWord(0, 0, int.MinValue, int.MaxValue);
            txtQuickStop.SetRangeDWord(0, 0, (uint)0, (uint)1073741824);
            txtHomeTqLmt.SetRangeWord(0, 0, 0, 2000);
            txtHomeTqTime.SetRangeWord(0, 0, 0, 1000);
        }

        private void ReadParameters()
        {
            // LEVEL_7 is read as fixed slots: slot 0 is the list index, slots 1 to 7 are the text
            // fields in control order, and slot 8 is a "0"/"1" flag. Slot 0 holds the combo box
            // position, not the homing method number, so "15" selects method -1 on a non-L7MMT
            // drive. A non-numeric slot makes Convert.ToInt16 throw FormatException.
            cmbHomeMothod.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_7[0]);
            txtSwitchVel.tb.Text = ObjectData.LEVEL_7[1];
            txtMarkerVel.tb.Text = ObjectData.LEVEL_7[2];
            txtHomeAcc.tb.Text = ObjectData.LEVEL_7[3];
            txtHomeOffset.tb.Text = ObjectData.LEVEL_7[4];
            txtQuickStop.tb.Text = ObjectData.LEVEL_7[5];
            txtHomeTqLmt.tb.Text = ObjectData.LEVEL_7[6];
            txtHomeTqTime.tb.Text = ObjectData.LEVEL_7[7];
            // The flag is parsed as a number first, so "1" becomes true and "0" becomes false;
            // Convert.ToBoolean on the raw string would expect "True"/"False" instead. Changing
            // IsChecked here also fires the Checked/Unchecked handlers, which write the same value
            // back to slot 8.
            chkMoveZeroPos.IsChecked = Convert.ToBoolean(Convert.ToInt16(ObjectData.LEVEL_7[8]));
        }

        // 對外接口
        public void EnterPanel()
        {
            // InitControl must come first, because clearing and refilling Items discards any
            // selection. Selecting the stored index before the list exists would not survive.
            InitControl();
            ReadParameters();
        }

        private void InitControl()
        {
            // Clearing drops any current selection. If an item was selected, SelectionChanged then
            // sees index -1 and the handler's guard skips it, so no stale index is written to
            // LEVEL_7[0].
            cmbHomeMothod.Items.Clear();
            // The L7MMT model gets only four built-in methods (7, 8, 11, 12) at indices 0-3; every
            // other model gets 21 entries at indices 0-20. Because the same index maps to
            // different methods per model, the selection handler repeats this model test for
            // indices 0-3.
            if (ObjectData.LEVEL_0[0] == "L7MMT")
            {
                //L7MM內建回歸模式
                cmbHomeMothod.Items.Add("7: Move+, CW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("8: Move+, CCW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("11: Move-, CCW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("12: Move-, CW Index On P-Edge HOME");
            }
            else
            {
                cmbHomeMothod.Items.Add("1: Move-, CCW Index On NOT");
                cmbHomeMothod.Items.Add("2: Move+, CW Index On POT");
                cmbHomeMothod.Items.Add("7: Move+, CW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("8: Move+, CCW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("9: Move+, CW Index On N-Edge HOME");
                cmbHomeMothod.Items.Add("10: Move+, CCW Index On N-Edge HOME");
                cmbHomeMothod.Items.Add("11: Move-, CCW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("12: Move-, CW Index On P-Edge HOME");
                cmbHomeMothod.Items.Add("13: Move-, CCW Index On N-Edge HOME");
                cmbHomeMothod.Items.Add("14: Move-, CW Index On N-Edge HOME");
                cmbHomeMothod.Items.Add("24: Move+, P-Edge HOME, Bounce Off POT");
                cmbHomeMothod.Items.Add("28: Move-, P-Edge HOME, Bounce Off NOT");
                cmbHomeMothod.Items.Add("33: Move-, Index Pulse");
                cmbHomeMothod.Items.Add("34: Move+, Index Pulse");
                cmbHomeMothod.Items.Add("35: Current Position");
                // Negative method numbers follow method 35 at indices 15-20. Indices 15-18 are the
                // stopper methods that enable stpSpecificMode in the selection handler.
                cmbHomeMothod.Items.Add("-1: Move-, CCW Index On N-Stopper");
                cmbHomeMothod.Items.Add("-2: Move+, CW Index On P-Stopper");
                cmbHomeMothod.Items.Add("-3: Move-, N-Stopper");
                cmbHomeMothod.Items.Add("-4: Move+, P-Stopper");
                cmbHomeMothod.Items.Add("-5: Move-, P-Edge HOME(No Reversing)");
                cmbHomeMothod.Items.Add("-6: Move+, P-Edge HOME(No Reversing)");
            }
        }

        public void ExitPanel()
        {

        }

        private void cmbHomeMothod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before the control is loaded, selection changes are ignored, so no image is loaded,
            // LEVEL_7[0] is not written and no event is raised.
            if (!cmbHomeMothod.IsLoaded)
                return;

            // Fallback image, kept only when the index matches no case below.
            Uri LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 1.jpg", UriKind.RelativeOrAbsolute);
            // Reset on every selection so the stopper-specific settings stay disabled unless a
            // stopper case re-enables them.
            stpSpecificMode.IsEnabled = false;
            // SelectedIndex is -1 when nothing is selected; cast to ushort that becomes 65535
            // (UInt16.MaxValue), so this test rejects the empty selection. The null check protects
            // the SelectedItem access later in UpdateCollape.
            if ((ushort)cmbHomeMothod.SelectedIndex != UInt16.MaxValue && cmbHomeMothod.SelectedItem != null)
            {
                // Cases follow list positions, not method numbers: on the full list, index 4 is
                // method 9, index 14 is method 35 and index 15 is method -1.
                switch (cmbHomeMothod.SelectedIndex)
                {
                    case 0:
                        // On L7MMT, index 0 is method 7, so it shares the combined 7/8 diagram
                        // with index 1 and shows no description text.
                        if (ObjectData.LEVEL_0[0]== "L7MMT")
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/Homing Method 7 8.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "";
                        }
                        else
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 01.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "The drive returns to the home position with the negative limit switch(NOT) and the Index(Z) pulse while driving in the reverse direction.";
                        }                        
                        break;
                    case 1:
                        if (ObjectData.LEVEL_0[0] == "L7MMT")
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/Homing Method 7 8.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "";
                        }
                        else
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 02.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "The drive returns to the home position with the positive limit  switch(POT) and the Index(Z) pulse while driving in the forward direction.";
                        }                        
                        break;
                    // On L7MMT, indices 2 and 3 are methods 11 and 12 and share the combined 11/12
                    // diagram; on other models they are methods 7 and 8.
                    case 2:
                        if (ObjectData.LEVEL_0[0]== "L7MMT")
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/Homing Method 11 12.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "";
                        }
                        else
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 07.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the forward direction.\n" +
                                                  "When the positive limit switch (POT) is input during homing the drive will switch its driving direction.";
                        }                        
                        break;
                    case 3:
                        if (ObjectData.LEVEL_0[0]== "L7MMT")
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/Homing Method 11 12.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "";
                        }
                        else
                        {
                            LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 08.jpg", UriKind.RelativeOrAbsolute);
                            txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the forward direction.\n" +
                                                  "When the positive limit switch (POT) is input during homing the drive will switch its driving direction.";
                        }                        
                        break;
                    // Indices 4 and up exist only in the non-L7MMT list, so these cases need no
                    // model test.
                    case 4:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 09.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the forward direction.\n" +
                                              "When the positive limit switch (POT) is input during homing the drive will switch its driving direction.";
                        break;
                    case 5:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 10.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the forward direction.\n" +
                                              "When the positive limit switch (POT) is input during homing the drive will switch its driving direction.";
                        break;
                    case 6:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 11.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the reverse direction.\n" +
                                              "When the negative limit switch(NOT) is input during homing, the drive will switch its driving direction.";
                        break;
                    case 7:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 12.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the reverse direction.\n" + 
                                              "When the negative limit switch(NOT) is input during homing, the drive will switch its driving direction.";
                        break;
                    case 8:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 13.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the reverse direction.\n" +
                                              "When the negative limit switch(NOT) is input during homing, the drive will switch its driving direction.";
                        break;
                    case 9:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 14.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) and the Index(Z) pulse while driving in the reverse direction.\n" +
                                              "When the negative limit switch(NOT) is input during homing, the drive will switch its driving direction.";
                        break;
                    case 10:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 24.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) while driving in the forward direction.\n" +
                                              "When the positive limit switch(POT) is input during homing, during homing, the drive will switch its driving direction.";
                        break;
                    case 11:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 28.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) while driving in the reverse direction.\n" +
                                              "When the negative limit switch(NOT) is input during homing, during homing, the drive will switch its driving direction.";
                        break;
                    case 12:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 33.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the Index(Z) pulse while driving in the reverse direction.";
                        break;
                    case 13:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 34.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the Index(Z) pulse while driving in the forward direction.";
                        break;
                    case 14:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod 35.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "Sets the current position to the origin.";
                        break;
                    // Indices 15-18 are the four stopper methods (-1 to -4), the only cases that
                    // enable stpSpecificMode.
                    case 15:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod -1.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the negative stopper and the Index(Z) pulse while driving in the reverse direction.";
                        stpSpecificMode.IsEnabled = true;
                        break;
                    case 16:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod -2.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the positive stopper and the Index(Z) pulse while driving in the forward direction.";
                        stpSpecificMode.IsEnabled = true;
                        break;
                    case 17:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod -3.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the negative stopper only.";
                        stpSpecificMode.IsEnabled = true;
                        break;
                    case 18:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod -4.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the positive stopper only.";
                        stpSpecificMode.IsEnabled = true;
                        break;
                    // Methods -5 and -6 use the home switch alone, so stpSpecificMode stays
                    // disabled from the reset above.
                    case 19:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod -5.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) only.";
                        break;
                    case 20:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod -6.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "The drive returns to the home position with the home switch(HOME) only.";
                        break;
                    case 21:
                        LocalFileUri = new Uri("pack://application:,,,/Images/HomingMethod/HomingMethod Not.jpg", UriKind.RelativeOrAbsolute);
                        txtHomeDescrip.Text = "Not Supported!";
                        break;
                }

                // The BitmapImage is built from a pack URI, so the image must exist as an
                // application resource at exactly that path.
                HomingImage.Source = new System.Windows.Media.Imaging.BitmapImage(LocalFileUri);
                // Stores the position in the list, which is the form ReadParameters later feeds
                // back into SelectedIndex.
                ObjectData.LEVEL_7[0] = cmbHomeMothod.SelectedIndex.ToString();
                // Runs only after the null check above, which UpdateCollape relies on when it
                // calls SelectedItem.ToString().
                UpdateCollape();
            }
        }

        private void chkMoveZeroPos_Checked(object sender, RoutedEventArgs e)
        {
            // Slot 8 holds the flag as "1"/"0" text, the form ReadParameters parses back with
            // Convert.ToInt16.
            ObjectData.LEVEL_7[8] = "1";
        }

        private void chkMoveZeroPos_Unchecked(object sender, RoutedEventArgs e)
        {
            ObjectData.LEVEL_7[8] = "0";
        }

        private void txtSwitchVel_KeyDown(object sender, KeyEventArgs e)
        {
            // Each text field is copied into its LEVEL_7 slot (1 to 7, the same mapping as
            // ReadParameters) only when the control's IsChanged returns true; otherwise the stored
            // string is left as it was.
            if (txtSwitchVel.IsChanged())
            {
                ObjectData.LEVEL_7[1] = txtSwitchVel.tb.Text;
            }
        }

        private void txtMarkerVel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMarkerVel.IsChanged())
            {
                ObjectData.LEVEL_7[2] = txtMarkerVel.tb.Text;
            }
        }

        private void txtHomeAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHomeAcc.IsChanged())
            {
                ObjectData.LEVEL_7[3] = txtHomeAcc.tb.Text;
            }
        }

        private void txtHomeOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHomeOffset.IsChanged())
            {
                ObjectData.LEVEL_7[4] = txtHomeOffset.tb.Text;
            }
        }

        private void txtQuickStop_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtQuickStop.IsChanged())
            {
                ObjectData.LEVEL_7[5] = txtQuickStop.tb.Text;
            }
        }

        private void txtHomeTqLmt_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHomeTqLmt.IsChanged())
            {
                ObjectData.LEVEL_7[6] = txtHomeTqLmt.tb.Text;
            }
        }

        /// <summary>
        /// Slot 7 is the last text slot; slot 8 belongs to the checkbox handlers.
        /// </summary>
        private void txtHomeTqTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHomeTqTime.IsChanged())
            {
                ObjectData.LEVEL_7[7] = txtHomeTqTime.tb.Text;
            }
        }

        private void UpdateCollape()
        {
            // The item is a plain string added in InitControl, so ToString returns the full label,
            // such as "-3: Move-, N-Stopper". It is stored in CollapseText.txtHoming even when
            // nobody subscribes to the event.
            CollapseText.txtHoming = cmbHomeMothod.SelectedItem.ToString();

            // The null check skips the call when no handler is attached; invoking a null delegate
            // would throw NullReferenceException.
            if (evtUpdateCollapeData != null)
            {
                ReceiveHomingDataEventArgs args = new ReceiveHomingDataEventArgs();
                args.Homing = CollapseText.txtHoming;
                evtUpdateCollapeData(args);
            }
        }
    }
}
