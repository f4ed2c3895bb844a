/*
 * Shows the drive selection page. The radio button matching ObjectData.LEVEL_0[0] is checked, and
 * the drive details in ObjectData.LEVEL_1 slots 0 to 6 fill the text boxes. Checking another drive
 * writes its name back to LEVEL_0[0], which the other setup pages read to choose their lists and
 * buttons. Only the user name in slot 6 can be edited here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupSelDrive.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupSelDrive : UserControl
    {
        string DrvFamily;

        public PanelSetupSelDrive()
        {
            InitializeComponent();
        }

        public void EnterPanel()
        {
            ReadParameters();
            UpdateDescription();
        }

        private void ReadParameters()
        {
            switch (ObjectData.LEVEL_0[0])
            {
                // Both "Pegasus" and "PEGA" check the same button; any other value, such as
                // "L7MMT", leaves every button as it was.
                case "Pegasus":
                case "PEGA":
                    rbPEGA.IsChecked = true;
                    break;
                case "L7NH":
                    rbL7NH.IsChecked = true;
                    break;
                case "L7P":
                    rbL7P.IsChecked = true;
                    break;
                case "L7C":
                    rbL7C.IsChecked = true;
                    break;
            }

            txtDrvFamilly.Text = ObjectData.LEVEL_1[0];
            txtSwVersion.Text = ObjectData.LEVEL_1[1];
            txtBTVersion.Text = ObjectData.LEVEL_1[2];
            txtFPGAVersion.Text = ObjectData.LEVEL_1[3];
            txtDriveCurrent.Text = ObjectData.LEVEL_1[4];
            txtNode.Text = ObjectData.LEVEL_1[5];
            txtUserName.Text = ObjectData.LEVEL_1[6];
        }

        public void ExitPanel()
        {
        }

        private void txtUserName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // In WPF, Key.Enter and Key.Return share one value, so either test alone would match.
            // Typed text reaches slot 6 only on this key, and Escape restores the stored name,
            // dropping any unsaved typing.
            if((e.Key == Key.Enter) || (e.Key == Key.Return))
            {
                ObjectData.LEVEL_1[6] = txtUserName.Text;
            }
            if (e.Key == Key.Escape)
            {
                txtUserName.Text = ObjectData.LEVEL_1[6];
            }
        }

        private void UpdateDescription()
        {
            tbDecript.Text = "Communication Connection, Drive Selection and Drive Information Display\n\n"
              + "1. Select Drive you want to use.\n"
              + " (The information and Selection of Drive will be displayed when Drive is connected normally and communication is possible.)\n";
        }

        private void DriveModel_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rbt = e.OriginalSource as RadioButton;

            rbPEGA.Foreground = Brushes.Black;
            rbL7NH.Foreground = Brushes.Black;
            rbL7P.Foreground = Brushes.Black;
            rbL7C.Foreground = Brushes.Black;

            // Switches on the button's Content, not its Name, so the labels must read exactly
            // PEGA, L7NH, L7P or L7C. Content matching none of these leaves LEVEL_0[0] unchanged
            // and all four buttons black.
            switch(rbt.Content.ToString())
            {
                case "PEGA":
                    ObjectData.LEVEL_0[0] = "PEGA";
                    rbPEGA.Foreground = Brushes.Red;
                    break;
                case "L7NH":
                    ObjectData.LEVEL_0[0] = "L7NH";
                    rbL7NH.Foreground = Brushes.Red;
                    break;
                case "L7P":
                    ObjectData.LEVEL_0[0] = "L7P";
                    rbL7P.Foreground = Brushes.Red;
                    break;
                case "L7C":
                    ObjectData.LEVEL_0[0] = "L7C";
                    rbL7C.Foreground = Brushes.Red;
                    break;
            }
        }
    }
}
