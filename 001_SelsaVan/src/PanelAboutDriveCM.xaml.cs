/*
 * Shows an about window with a logo, a splash image, version and date labels, and loads the string
 * resources for the culture stored in the registry. The constructor applies the branding first and
 * the language second. SetLanguage reads "Culture" under the Setup subkey, writes "en-US" back
 * when the value is missing, publishes it through ParserFile.Culture and merges the matching
 * resource dictionary. Closing is cancelled and the window is hidden instead, so the same instance
 * can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Utility.ModifyRegistry;

namespace SelsaVan
{
    public partial class PanelAboutDriveCM : Window
    {
        /// <summary>
        /// Culture string read from the registry; it stays empty until SetLanguage runs.
        /// </summary>
        private string sCulture = "";


        public PanelAboutDriveCM()
        {
            InitializeComponent();

            Setup_BrandUI();
            SetLanguage();

            this.Closing += Window_Closing;

        }

        private void Setup_BrandUI()
        {
            imagLogo.Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/SelsaVan.ico", UriKind.RelativeOrAbsolute));
            // The window icon reuses the logo's image source, so both come from the same pack
            // resource.
            this.Icon = imagLogo.Source;

            imgSplash.Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/SplashScreen(TELLEDEX).png"));
            imgSplash.Height = 150;

            lbVer.Content = "1.02.1";
            lbDate.Content = "2025.04.08";
            this.Title = " About Drive CM";

            lbCopyright.Content = "Copyright @ 2015 Example Drives Co.";

            stpBottom.Background = new SolidColorBrush(Colors.RosyBrown);
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            this.Hide();
            // Cancelling keeps the instance alive, because a closed WPF window cannot be shown
            // again; Hide gives the visible effect of closing.
            e.Cancel = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Any value other than ko-KR or zh-CN, null included, falls through to the default
            // English dictionary.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                case "en-US":
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            // The dictionary is appended, not replaced, so calling this twice would merge a second
            // copy.
            this.Resources.MergedDictionaries.Add(dict);
        }
        private void SetLanguage()
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey += "\\Setup";
            sCulture = reg.Read("Culture");
            if(sCulture == null)
            {
                sCulture = "en-US";
                reg.Write("Culture", sCulture);
            }

            // ParserFile.Culture must be set first, because SetLanguageDictionary switches on it
            // rather than on sCulture.
            ParserFile.Culture = sCulture;
            SetLanguageDictionary();
        }

    }
}
