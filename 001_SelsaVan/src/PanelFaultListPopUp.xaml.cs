/*
 * Shows a drive model's alarm list as an HTML page in an embedded browser, in Korean or English.
 * The constructor fills the model combo from gConst.ProductTypeArray, so combo index and array
 * position match, and LoadFile maps that index to a page. Choosing a model or checking a language
 * button both end in LoadFile, which reads the combo index together with sCulture. Closing only
 * hides the window, so one instance keeps its selection and language between showings.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// PanelFaultListPopUp.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelFaultListPopUp : Window
    {
        /// <summary>
        /// Language switch read by LoadFile: 0 picks the manual/Ko pages and any other value the
        /// manual/En pages; rbLanguage_Checked sets it to 0 or 1.
        /// </summary>
        private ushort sCulture = 0;
        /// <summary>
        /// Model index set by the caller before the window loads; Window_Loaded copies it into
        /// SelModel.SelectedIndex.
        /// </summary>
        public ushort selDriveFamily = 0;

        public PanelFaultListPopUp()
        {
            InitializeComponent();
            Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);

            // Clearing first makes combo position i exactly gConst.ProductTypeArray[i], the index
            // LoadFile switches on.
            SelModel.Items.Clear();
            foreach (string list in gConst.ProductTypeArray)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = list;
                SelModel.Items.Add(item);
            }
        }

        void LoadFile(int drv) 
        {
            switch (drv)
            {
                case 0:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/PEGA_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/PEGA_AlarmList.html")); }
                    break;
                case 1:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/L7NH_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/L7NH_AlarmList.html")); }
                    break;
                case 2:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/L7P_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/L7P_AlarmList.html")); }
                    break;
                case 3:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/PHOX_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/PHOX_AlarmList.html")); }
                    break;
                case 4:
                case 5:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/GEM_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/GEM_AlarmList.html")); }
                    break;
                case 6:
                case 7:
                case 8:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/SMTDA_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/SMTDA_AlarmList.html")); }
                    break;
                case 9:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/L7NHF_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/L7NHF_AlarmList.html")); }
                    break;
                case 10:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/L7C_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/L7C_AlarmList.html")); }
                    break;
                case 11:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/L7NH_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/L7NH_AlarmList.html")); }
                    break;
                case 12:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/iX7NH_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/iX7NH_AlarmList.html")); }
                    break;
                // Index -1, which SelectedIndex holds when nothing is selected, and any index
                // above 12 land here and show the L7NH page.
                default:
                    if (sCulture == 0) { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/Ko/L7NH_AlarmList.html")); }
                    else { MainBrowser.Navigate(new Uri("pack://siteoforigin:,,,/manual/En/L7NH_AlarmList.html")); }
                    break;
            }
        }

        private void SelModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised before the combo has loaded are ignored, so no page is
            // requested early.
            if (!(SelModel.IsLoaded)) return;

            LoadFile(SelModel.SelectedIndex);
        }

        private void rbLanguage_Checked(object sender, RoutedEventArgs e)
        {
            // Both language buttons share this handler and the button's Name decides the culture;
            // a name other than rbKo or rbEn leaves sCulture unchanged before the reload.
            RadioButton RadioBtn = e.OriginalSource as RadioButton;
            switch (RadioBtn.Name.ToString())
            {
                case "rbKo":
                    sCulture = 0;
                    break;
                case "rbEn":
                    sCulture = 1;
                    break;
            }
            // Reloads the current model's page so the new language shows at once.
            LoadFile(SelModel.SelectedIndex);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling after Hide keeps this window object alive, with its fields and browser
            // page, until it is shown again.
            this.Hide();
            e.Cancel = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The model is set before the language so that a LoadFile call from language handling
            // reads the caller's model.
            SelModel.SelectedIndex = (int)selDriveFamily;
            
            // Only the exact string ko-KR selects Korean; any other value, null included, gives
            // English.
            if (ParserFile.Culture == "ko-KR") rbKo.IsChecked = true;
            else rbEn.IsChecked = true;            
        }
    }
}
