/*
 * Runs the main window of a drive setup tool. The constructor loads connection settings from the
 * registry, fills the network and product lists, and registers 42 panels in pPanel so that family
 * and axis changes reach every one of them. Menu and ribbon handlers show a panel by hiding its
 * group through HideCenterPanel or HideRightPanel, making the panel and its border visible, and
 * calling EnterPanel. VoidNetworkObject rereads settings, closes the channel and limits product
 * choices to the chosen network. Online_Click connects or disconnects, and DisplayOnlineState
 * rebuilds the menus from nDriveFamily and bIsOnline, while ParserFile statics carry the family
 * and culture to other code.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Utility;
using Utility.ModifyRegistry;

namespace SelsaVan
{
	public partial class MainWindow : Window
	{
		uint nTx;  //update_22_01_28
        uint nRx;
        uint nErrRx;
        /// <summary>
        /// Axis index chosen in cbAxis. It is static so other code can reach it without a window
        /// reference. cbAxis_SelectionChanged updates it, and every database category handler
        /// passes it to ShowRowsParameters.
        /// </summary>
        public static UInt16 Selected_Axis = new UInt16(); //Multi-axis+

        /// <summary>
        /// Set to this instance in the constructor, so a static reference to the window is
        /// available once construction has passed that point.
        /// </summary>
        public static MainWindow AppWindow; //Multi-axis

        // Please note that FindWindow requires the user32.dll
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);
        //We need the posmessage so that we can send the WM_CLOSE message to the running window
        [DllImport("user32.dll")]
        static extern int PostMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);

		/// <summary>
		/// Result of the last connect attempt. While it is true, DisplayOnlineState disables the
		/// network, product, slave IP and node ID selectors, so the connection settings cannot
		/// change under an open channel.
		/// </summary>
		public bool bIsOnline = false;
		/// <summary>
		/// Channel code passed to CommManager. The inline comments give 0 as USB, 1 as EtherCAT, 2
		/// as RS422 Modbus and 3 as the TCP module. VoidNetworkObject maps combo index 4 (system
		/// servo) and no selection (-1) to 0.
		/// </summary>
		private int nHwNetSelected = 0;
		/// <summary>
		/// Index of the selected product item, used as the drive family number. DisplayOnlineState
		/// and the digital IO views switch on it, and every panel receives it through
		/// SetDriveFamily.
		/// </summary>
		private int nDriveFamily = 0;
		/// <summary>
		/// Address strings loaded from the registry. The constructor replaces empty or malformed
		/// values with defaults. VoidNetworkObject reloads them without that check.
		/// </summary>
		private string sLocalIP = "";
		private string sTargetIP = "";
		private string sGateway = "";
        private string sSubnetMask = "";
		/// <summary>
		/// Number of EtherCAT slaves, kept as text. VoidNetworkObject turns it into that many
		/// consecutive addresses starting at sTargetIP.
		/// </summary>
		private string sECATSlaveCount = "";
		/// <summary>
		/// Slave address the user picked last. VoidNetworkObject selects it again after rebuilding
		/// the slave list; while it is empty, the first entry is selected.
		/// </summary>
		private string sTargetIpLastSelected = "";
		private string sModuleIP = "";
		private string sModulePort = "";
		/// <summary>
		/// Culture copied once in the constructor. The message box handlers switch on it, so a
		/// language change only takes effect after restart.
		/// </summary>
		private string sCulture = "";
		private string sNodeSystemServo = "";
		private string sRS422Node = "";

		/// <summary>
		/// The pop-up windows are created once with the main window and reused: each handler calls
		/// EnterPanel and Show or ShowDialog on the same instance instead of creating a new one.
		/// </summary>
		private PanelAboutDriveCM popUpAbout = new PanelAboutDriveCM();
		private PanelEngineeringSetup popUpEngSetup = new PanelEngineeringSetup();
		private PanelComDiag pComDiag = new PanelComDiag();
		private PanelGainsPopUp popUpGains = new PanelGainsPopUp();
		private PanelFirmwarePopDialog pPopFw = new PanelFirmwarePopDialog();
		private PanelErrHistory pPopErrHistory = new PanelErrHistory();
		private PanelFaultListPopUp pPopFaultList = new PanelFaultListPopUp();
		private PanelDiagnosis pPopDrvLifeDiagnosis = new PanelDiagnosis();
		private PanelSetupConfigDialog pPopSetupConfig = new PanelSetupConfigDialog();
		private PanelEncConfigPopUp pPopEncConfig = new PanelEncConfigPopUp();
		//
		private IPanel[] pPanel = new IPanel[42];
		/// <summary>
		/// Protocol object whose index offset follows the selected axis. cbAxis_SelectionChanged
		/// sets the offset and clears the queues. A family change resets the offset to 0.
		/// </summary>
		BaseProtocol msg = new BaseProtocol();
		//
		CommManager pCommMgr = new CommManager();
		/// <summary>
		/// Sends the drive commands (EEPROM save, alarm reset, software reset, factory restore,
		/// emergency stop). It is also registered as pPanel[31], so it receives family and axis
		/// updates like the visible panels.
		/// </summary>
		Utility util = new Utility();
		ParserFile xmlParser = new ParserFile();
		/// <summary>
		/// Shared registry accessor. The constructor appends the Setup subkey once, so the later
		/// reads and writes through this field address that subkey. Methods that create their own
		/// ModifyRegistry append it themselves.
		/// </summary>
		ModifyRegistry reg = new ModifyRegistry();

		/// <summary>
		/// Builds the window in a fixed order: registry defaults first, then the language and list
		/// contents, then the panel table, and only after that the family, axis and network
		/// selections, because those selections are pushed into every panel.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
 
			// Applies icon, title, logo and menu visibility before any settings are read.
			Setup_BrandUI();
			AppWindow = this;
			// Must come before the first Read. Appending the subkey a second time on this same
			// instance would point every later access at a nested key.
			reg.SubKey += "\\Setup";

			sLocalIP = reg.Read("LocalIp");
			if (string.IsNullOrEmpty(sLocalIP) || !ValidateIP(sLocalIP))
			{
				sLocalIP = "0.0.0.0";
				reg.Write("LocalIp", sLocalIP);
			}

			sTargetIP = reg.Read("DriveIp");
			if (string.IsNullOrEmpty(sTargetIP) || !ValidateIP(sTargetIP))
            {
				sTargetIP = "0.0.0.0";
                reg.Write("DriveIp", sTargetIP);
            }

			sGateway = reg.Read("Gateway");
			if (string.IsNullOrEmpty(sGateway) || !ValidateIP(sGateway))
            {
				sGateway = "0.0.0.0";
                reg.Write("Gateway", sGateway);
            }

			sSubnetMask = reg.Read("SubnetMask");
			if (string.IsNullOrEmpty(sSubnetMask) || !ValidateIP(sSubnetMask))
			{
				// A mask has no all-zero default like the addresses. A bad or missing value
				// becomes a /24 mask.
				sSubnetMask = "255.255.255.0";
				reg.Write("SubnetMask", sSubnetMask);
			}

			sModuleIP = reg.Read("ModuleIP");
			if (string.IsNullOrEmpty(sModuleIP) || !ValidateIP(sModuleIP))
			{
				sModuleIP = "0.0.0.0";
				reg.Write("ModuleIP", sModuleIP);
			}

			// Port and slave count are only checked for being empty, not for format. An empty port
			// becomes 502, the usual Modbus TCP port, and an empty slave count becomes 1.
			sModulePort = reg.Read("ModulePort");
			if (string.IsNullOrEmpty(sModulePort))
			{
				sModulePort = "502";
				reg.Write("ModulePort", sModulePort);
			}

			sECATSlaveCount = reg.Read("SlaveCount");
			if (string.IsNullOrEmpty(sECATSlaveCount))
			{
				sECATSlaveCount = "1";
				reg.Write("SlaveCount", sECATSlaveCount);
			}

            // SYSTEM SERVO MODE
            sNodeSystemServo = reg.Read("SystemServoNode");
			if (string.IsNullOrEmpty(sNodeSystemServo))
			{
				sNodeSystemServo = "0";
				// The node ID box is filled only in this default case. When a value already exists
				// in the registry, it is read into sNodeSystemServo but the box is left as is.
				txtNodeID.tb.Text = sNodeSystemServo;
				reg.Write("SystemServoNode", sNodeSystemServo);
			}

			//RS422 MODE
			sRS422Node = reg.Read("RS422NodeID");
			if (string.IsNullOrEmpty(sRS422Node))
			{
				sRS422Node = "1";
				// The RS422 node box is likewise only filled when the default is created.
				// VoidNetworkObject later loads the stored value into this box each time it runs.
				txtRS422NodeID.tb.Text = sRS422Node;
				reg.Write("RS422NodeID", sRS422Node);
			}

			// Colors the two hardware acceleration menu items according to the stored
			// DisableHWAcceleration value.
			CheckHWAccelregister(); //Hardware acceleration config for dxf upload

			// The culture is read from ParserFile rather than from reg. SetLanguageDictionary then
			// merges the matching string resources.
			sCulture = ParserFile.Culture;
			SetLanguageDictionary();

			//Setup Theme for XplorerBar
			ZT_XPlorerBar.SetValue(ZonaTools.XPlorerBar.ThemeManager.ThemeProperty, ZonaTools.XPlorerBar.XPlorerBar.LunaMetallicTheme.Name);

			// Network items are added in the order of gConst.NetworkTypeArray. The code relies on
			// that order, because indices 0 to 4 are used as network codes in VoidNetworkObject,
			// SoftwareReset_Click and Online_Click.
			cbNetworkType.Items.Clear();
			foreach (String value in gConst.NetworkTypeArray)
			{
				System.Windows.Controls.ComboBoxItem cbItem = new ComboBoxItem();
				cbItem.Content = value;
				cbNetworkType.Items.Add(cbItem);
			}

            //Setup Drive Family Type
            cbProductType.Items.Clear();
            // One item per key of Dict_ProductType. The item index becomes the drive family
            // number. The item text is later used as the key to look up ParserFile.ProductCode, so
            // the text must match a dictionary key exactly.
            foreach (String en in gConst.Dict_ProductType.Keys)
            {
                System.Windows.Controls.ComboBoxItem cbItem = new ComboBoxItem();
				cbItem.Content = en;
				cbProductType.Items.Add(cbItem);
			}

            //Load Panels
            pPanel[0] = tracedata1;
			pPanel[1] = dbObjects1;
			pPanel[2] = pPanelWizardMain;
			pPanel[3] = pCtrlContainer.panelCtrlLoopPos;
			pPanel[4] = pCtrlContainer.panelCtrlLoopVelocity;
			pPanel[5] = pCtrlContainer.panelCtrlLoopCurrent;
			pPanel[6] = pCtrlContainer.panelCtrlGainConversion;
            //
            pPanel[7] = pDriveInfo;
			pPanel[8] = pCfgIODigital;
			pPanel[9] = pCfgIODigitalOutput;
			pPanel[10] = this.pCfgAnalogMonitor;
			pPanel[11] = pHoming;
			pPanel[12] = pProcJog;
			pPanel[13] = pCtrlPTP;
            //
            pPanel[14] = pPanelFaultMsg;
			pPanel[15] = pPanelProcGeneral;
			pPanel[16] = pProcTouchProbe;
			pPanel[17] = pProcManual;
			pPanel[18] = pComDiag;
			pPanel[19] = pStatusBar;
			pPanel[20] = pProcTuning;
			//
			pPanel[21] = pPanelMonitorData;
			pPanel[22] = pCfgAnalogInput;
			pPanel[23] = pBasicGeneral;
			pPanel[24] = pBasicEncoderMotor;
			pPanel[25] = pPanelAutoPhasing;
			pPanel[26] = pPanelIndexerSetup;
			pPanel[27] = pPanelIndexerTest;
			pPanel[28] = pPanelBasicResistor;

            pPanel[29] = pPopFw;
			pPanel[30] = popUpGains;
			pPanel[31] = util;
            pPanel[32] = pPopErrHistory;
            pPanel[33] = pProcPhaseCorrection;
            pPanel[34] = pPanelFactroySet;
            pPanel[35] = pPopDrvLifeDiagnosis;

            pPanel[36] = pCtrlTorque;
            pPanel[37] = pPopSetupConfig;
			pPanel[38] = pPanelLMSModuleSet;
			pPanel[39] = pCfgMultiIODigital;
			pPanel[40] = pCfgMultiIODigitalOutput;
			pPanel[41] = pPanelSMTCalib;
			//
			pDriveInfo.SetPanel(pPanel);
			pPopErrHistory.SetPanel(pPanel);
			tracedata1.SetPanel(pPanel);
			dbObjects1.SetPanel(pPanel);
			pStatusBar.SetPanel(pPanel);

			// The stored family is checked against the product table size. A negative or too large
			// value resets to 0 and is written back; for example, -1 becomes 0.
			nDriveFamily = reg.ReadInt32("DriveFamily");  //PDS is selected to drive family

			if (nDriveFamily < 0 || nDriveFamily > gConst.ProductTypeArray.Length)
			{
				cbProductType.SelectedIndex = nDriveFamily = 0;
				reg.Write("DriveFamily", nDriveFamily);
			}
			else
				cbProductType.SelectedIndex = nDriveFamily;

			// Static copy of the family that code outside this window reads.
			ParserFile.DriveFamily = (ushort)nDriveFamily;

            //Multi axis +
            cbAxis.SelectedIndex = 0;
			string sSelAxis = ((ComboBoxItem)cbAxis.SelectedItem).Content.ToString();

            // Gives every registered panel the starting family and axis 0 together with the axis
            // label text.
            for (int i = 0; i < pPanel.Length; i++)
			{
				pPanel[i].SetDriveFamily((ushort)nDriveFamily);
				pPanel[i].SetDriveAxis((ushort)cbAxis.SelectedIndex, sSelAxis);
			}
            //
            this.tracedata1.evtOpenGainWindow += new System.EventHandler(this.OnOpenGainWindow);
			this.pPopErrHistory.evtOpenChart += new System.EventHandler(this.OnOpenChart);
            this.pCommMgr.evtGetDriveType += new SelsaVan.SelectedProductTypeHandler(SetCbproductType);

            // The communication manager gets the same panel table as the panels themselves.
            pCommMgr.SetPanel(pPanel);

            // update_22_01_28
			nHwNetSelected = reg.ReadInt32("NetSelect");

			// Restores the network type that Online_Click stores after a successful connection.
			cbNetworkType.SelectedIndex = nHwNetSelected;

            // Stays hidden until the Alt plus right-click sequence in Image_MouseRightButtonUp_1
            // shows it.
            stpAutoConn.Visibility = Visibility.Collapsed;
			// util is entered once at startup, unlike the other panels, which are entered when
			// they are shown.
			util.EnterPanel();

            // update_22_01_28
            txtNodeID.SetRangeWord(0, 0, 0, 255);
			txtRS422NodeID.SetRangeWord(0, 0, 0, 255);
            //update_23_02_27
            ParserFile.CheckSerachModel = true;
        }

		/// <summary>
		/// Copies API_EtherCAT.dll from a Windows 10 or Windows 11 driver folder next to the
		/// executable, overwriting the current copy. Builds below 22000 count as Windows 10; for
		/// example, build 19045 takes the Windows10 folder. Any exception, such as a missing source
		/// file or a locked target, is swallowed, so a failed copy leaves the existing DLL in place
		/// without a message.
		/// </summary>
		private void CheckWindowsVersion()
        {
            WINDOWVERSION wv = new WINDOWVERSION();

            string application_path = System.IO.Path.GetDirectoryName(ParserFile.application_path);
            string fileName = "API_EtherCAT.dll";
            string sourcePath = "";
            string targetPath = "";
            int winVer = 0;

            try
            {

                wv = reg.getWindowVersion();

                winVer = Convert.ToInt32(wv.Build);

                if (winVer < 22000)
                {
                    sourcePath = System.IO.Path.Combine(application_path + "\\\\Driver\\Windows10", fileName);
                }
                else
                {
                    sourcePath = System.IO.Path.Combine(application_path + "\\\\Driver\\Windows11", fileName);
                }

                targetPath = System.IO.Path.Combine(application_path, fileName);

                System.IO.File.Copy(sourcePath, targetPath, true);
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Sets the window icon from ParserFile.ico_path, the title and the logo from a pack
		/// resource, hides the theme menu and shows the language, fault list, manual and about
		/// entries.
		/// </summary>
		private void Setup_BrandUI()
        {
        	Icon = new BitmapImage(new Uri(ParserFile.ico_path, UriKind.RelativeOrAbsolute));
        	Title = "Drive CM - Fabrikam";
        	imgLogo.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Fabrikam.png", UriKind.RelativeOrAbsolute));
        	imgLogo.Height = 35;
			nmThemeMain.Visibility = Visibility.Collapsed; 	
			SelLanguage.Visibility = Visibility.Visible;
			mnFaultList.Visibility = Visibility.Visible;
			mnManual.Visibility = Visibility.Visible;
			mnAboutDriveCM.Header = "Drive CM";
        }

        /// <summary>
        /// Handler for the trace panel's evtOpenGainWindow. It refreshes the gains pop-up through
        /// EnterPanel and keeps it above other windows.
        /// </summary>
        private void OnOpenGainWindow(object sender, System.EventArgs e)
		{
			popUpGains.EnterPanel();
			popUpGains.Show();
			popUpGains.Topmost = true;
		}

		/// <summary>
		/// Unlike the other hide methods, this one runs without an IsVisible check and delegates
		/// hiding of the inner tabs to the container.
		/// </summary>
		private void HideTabControlsLoop()
		{
			BorderpCtrlContainer.Visibility = Visibility.Collapsed;
			this.pCtrlContainer.HideTabControlsLoop();
			pCtrlContainer.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Each hide method follows one rule: only a panel that is currently visible is collapsed
		/// with its border and gets ExitPanel. Panels that were never shown are not exited.
		/// </summary>
		private void HideTabIndexer()
        {
			if (pPanelIndexerTest.IsVisible)
			{
				BorderpPanelIndexerTest.Visibility = Visibility.Collapsed;
				pPanelIndexerTest.Visibility = Visibility.Collapsed;
				pPanelIndexerTest.ExitPanel();
			}
		}

		/// <summary>
		/// Closes every procedure panel in the right area. Only one is expected to be visible, but
		/// each is checked in turn.
		/// </summary>
		private void HideTabProcedures()
        {
			if (pProcManual.IsVisible)
			{
				BorderpProcManual.Visibility = Visibility.Collapsed;
				pProcManual.Visibility = Visibility.Collapsed;
				pProcManual.ExitPanel();
			}

			if (pProcPhaseCorrection.IsVisible)
            {
				BorderpPhaseCorrection.Visibility = Visibility.Collapsed;
				pProcPhaseCorrection.Visibility = Visibility.Collapsed;
				pProcPhaseCorrection.ExitPanel();
			}

			if (pProcTuning.IsVisible)
			{
				BorderpProcTuning.Visibility = Visibility.Collapsed;
				pProcTuning.Visibility = Visibility.Collapsed;
				pProcTuning.ExitPanel();
			}

			if (pProcJog.IsVisible)
			{
				BorderpProcJog.Visibility = Visibility.Collapsed;
				pProcJog.Visibility = Visibility.Collapsed;
				pProcJog.ExitPanel();
			}

			if (pCtrlPTP.IsVisible)
			{
				BorderpCtrlPTP.Visibility = Visibility.Collapsed;
				pCtrlPTP.Visibility = Visibility.Collapsed;
				pCtrlPTP.ExitPanel();
			}

			if (pProcTouchProbe.IsVisible)
			{
				BorderpProcTouchProbe.Visibility = Visibility.Collapsed;
				pProcTouchProbe.Visibility = Visibility.Collapsed;
				pProcTouchProbe.ExitPanel();
			}

			if (pPanelProcGeneral.IsVisible)
			{
				BorderpPanelProcGeneral.Visibility = Visibility.Collapsed;
				pPanelProcGeneral.Visibility = Visibility.Collapsed;
				pPanelProcGeneral.ExitPanel();
			}

			if (pHoming.IsVisible)
			{
				BorderpHoming.Visibility = Visibility.Collapsed;
				pHoming.Visibility = Visibility.Collapsed;
				pHoming.ExitPanel();
			}

			if (pCtrlTorque.IsVisible)
            {
				BorderpCtrlTorque.Visibility = Visibility.Collapsed;
				pCtrlTorque.Visibility = Visibility.Collapsed;
				pCtrlTorque.ExitPanel();
			}

			if (pPanelFactroySet.IsVisible)
            {
				BorderpPanelFactorySet.Visibility = Visibility.Collapsed;
				pPanelFactroySet.Visibility = Visibility.Collapsed;
				pPanelFactroySet.ExitPanel();
			}

			if (pPanelLMSModuleSet.IsVisible)
            {
				BorderpPanelLMSModuleSett.Visibility = Visibility.Collapsed;
				pPanelLMSModuleSet.Visibility = Visibility.Collapsed;
				pPanelLMSModuleSet.ExitPanel();
			}

			if (pPanelSMTCalib.IsVisible)
            {
				BorderpPanelCalibSMT.Visibility = Visibility.Collapsed;
				pPanelSMTCalib.Visibility = Visibility.Collapsed;
				pPanelSMTCalib.ExitPanel();
			}
		}

		/// <summary>
		/// Closes the digital, analog and multi-axis IO panels in the right area.
		/// </summary>
		private void HideTabCfgIO()
		{
			if (pCfgIODigital.IsVisible)
			{
				BorderpCfgIODigital.Visibility = Visibility.Collapsed;
				pCfgIODigital.Visibility = Visibility.Collapsed;
				pCfgIODigital.ExitPanel();
			}

			if (pCfgAnalogMonitor.IsVisible)
			{
				BorderpCfgAnalogMonitor.Visibility = Visibility.Collapsed;
				pCfgAnalogMonitor.Visibility = Visibility.Collapsed;
				pCfgAnalogMonitor.ExitPanel();
			}

			if (pCfgIODigitalOutput.IsVisible)
			{
				BorderpCfgIODigitalOutput.Visibility = Visibility.Collapsed;
				pCfgIODigitalOutput.Visibility = Visibility.Collapsed;
				pCfgIODigitalOutput.ExitPanel();
			}

			if (pCfgAnalogInput.IsVisible)
			{
				BorderpCfgAnalogInput.Visibility = Visibility.Collapsed;
				pCfgAnalogInput.Visibility = Visibility.Collapsed;
				pCfgAnalogInput.ExitPanel();
			}

			if (pCfgMultiIODigital.IsVisible)
            {
				BorderpCfgMultiIODigital.Visibility = Visibility.Collapsed;
				pCfgMultiIODigital.Visibility = Visibility.Collapsed;
				pCfgMultiIODigital.ExitPanel();
			}

			if (pCfgMultiIODigitalOutput.IsVisible)
            {
				BorderpCfgMultiIODigitalOutput.Visibility = Visibility.Collapsed;
				pCfgMultiIODigitalOutput.Visibility = Visibility.Collapsed;
				pCfgMultiIODigitalOutput.ExitPanel();
			}
		}

		/// <summary>
		/// Closes the trace chart and the cyclic monitor in the center area.
		/// </summary>
		private void HideTabCfgTrace()
		{
			if (this.tracedata1.IsVisible)
			{
				Borderptracedata1.Visibility = Visibility.Collapsed;
				this.tracedata1.Visibility = Visibility.Collapsed;
				this.tracedata1.ExitPanel();
			}

			if (this.pPanelMonitorData.IsVisible)
			{
				BorderpPanelMonitorData.Visibility = Visibility.Collapsed;
				this.pPanelMonitorData.Visibility = Visibility.Collapsed;
				this.pPanelMonitorData.ExitPanel();
			}
		}

		private void HideTabDBase()
		{
			if (dbObjects1.IsVisible)
			{
				BorderpdbObjects1.Visibility = Visibility.Collapsed;
				dbObjects1.Visibility = Visibility.Collapsed;
				dbObjects1.ExitPanel();
			}
		}

		private void HideTabFault()
		{
			if (pPanelFaultMsg.IsVisible)
			{
				BorderpPanelFaultMsg.Visibility = Visibility.Collapsed;
				pPanelFaultMsg.Visibility = Visibility.Collapsed;
				pPanelFaultMsg.ExitPanel();
			}
		}

		private void HideIndexEditPanel()
        {
			if (pPanelIndexerSetup.IsVisible)
            {
				BorderpPanelIndexerSetup.Visibility = Visibility.Collapsed;
				pPanelIndexerSetup.Visibility = Visibility.Collapsed;
				pPanelIndexerSetup.ExitPanel();
            }
        }

		/// <summary>
		/// Clears the whole center area (fault, control loop, trace, database, basic setup and
		/// indexer edit) before a new center panel is shown. Right-side panels stay open.
		/// </summary>
		private void HideCenterPanel()
		{
			HideTabFault();
			HideTabControlsLoop();
			HideTabCfgTrace();
			HideTabDBase();
			HideBasicPanel();
			HideIndexEditPanel();
		}

		private void HideBasicPanel()
		{
			if (pBasicGeneral.IsVisible)
			{
				BorderpBasicGeneral.Visibility = Visibility.Collapsed;
				pBasicGeneral.Visibility = Visibility.Collapsed;
				pBasicGeneral.ExitPanel();
			}

			if (pBasicEncoderMotor.IsVisible)
			{
				BorderpBasicEncoderMotor.Visibility = Visibility.Collapsed;
				pBasicEncoderMotor.Visibility = Visibility.Collapsed;
				pBasicEncoderMotor.ExitPanel();
			}

			if (pPanelAutoPhasing.IsVisible)
			{
				BorderpPanelAutoPhasing.Visibility = Visibility.Collapsed;
				pPanelAutoPhasing.Visibility = Visibility.Collapsed;
				pPanelAutoPhasing.ExitPanel();
			}

			if (pPanelBasicResistor.IsVisible)
			{
				BorderpPanelBasicResistor.Visibility = Visibility.Collapsed;
				pPanelBasicResistor.Visibility = Visibility.Collapsed;
				pPanelBasicResistor.ExitPanel();
			}

			if (pPanelWizardMain.IsVisible)
			{
				BorderpPanelWizardMain.Visibility = Visibility.Collapsed;
				pPanelWizardMain.Visibility = Visibility.Collapsed;
				pPanelWizardMain.ExitPanel();
			}
		}

		/// <summary>
		/// Clears the right area (IO configuration, procedures and indexer test), leaving the
		/// center panel as it is.
		/// </summary>
		private void HideRightPanel()
		{
			HideTabCfgIO();
			HideTabProcedures();
			HideTabIndexer();
		}

		/// <summary>
		/// Each reusable pop-up gets SetKillWindow(true) right before Close, in that order for
		/// every pair.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			pComDiag.SetKillWindow(true); 
			pComDiag.Close();
			pPopFw.SetKillWindow(true);
			pPopFw.Close();
			popUpGains.SetKillWindow(true);
			popUpGains.Close();
			pPopErrHistory.SetKillWindow(true);
			pPopErrHistory.Close();
            pPopSetupConfig.SetKillWindow(true);
            pPopSetupConfig.Close();
			pPopEncConfig.SetKillWindow(true);
			pPopEncConfig.Close();
        }

        /// <summary>
        /// Alt-click does nothing. Otherwise the firmware dialog opens only while
        /// ParserFile.DriveEnable is false. After it opens, a 500 ms Delay lets the UI run before
        /// the channel is closed and the window is marked offline, so the dialog can use the
        /// connection itself.
        /// </summary>
        private void btRibTabFWDownload_Click(object sender, RoutedEventArgs e)
		{

			if (Keyboard.Modifiers == ModifierKeys.Alt)
			{
			}
			else
			{
                if (ParserFile.DriveEnable)
				{
					switch (sCulture)
					{
						case "ko-KR":
							MessageBox.Show("FW 다운로드를 하기 위해서는 드라이브가 SV_OFF 상태이어야 합니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
							break;
						case "zh-CN":
							MessageBox.Show("要下載新固件，一定不能處於SV_ON狀態.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
							break;
						case "en-US":
						default:
							MessageBox.Show("To download new firmware, drive must NOT be enabled.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
							break;
					}
				}
				else
				{
					pPopFw.EnterPanel();
					pPopFw.Show();

					Delay(500); // Required for communication close

					pCommMgr.CloseConnection();
					bIsOnline = false;
					DisplayOnlineState();
				}
			}
		}
		/// <summary>
		/// Environment.Exit ends the whole process, including any pop-ups and background threads
		/// still running.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
            base.OnClosed(e);
			System.Environment.Exit(0);
        }

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (Keyboard.Modifiers == (ModifierKeys.Control))
			{
			}
		}

		private void SetupWizard_Click(object sender, RoutedEventArgs e)
		{
			SetupWizard();
		}

		private void XPlorerItem_Click(object sender, RoutedEventArgs e)
		{
			MotorPhasing();
		}

		/// <summary>
		/// Shared handler for all theme menu items. The sender is compared by reference to find the
		/// theme name, and if no item matches, an empty name is applied.
		/// </summary>
		private void mnTheme1_Click(object sender, RoutedEventArgs e)
		{
			string theme = "";

			if (mnTheme1 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.Themes.Default.ToString();
			else if (mnTheme2 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.AeroNormalColorTheme.Name;
			else if (mnTheme3 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.ClassicTheme.Name;
			else if (mnTheme4 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.LunaNormalColorTheme.Name;
			else if (mnTheme5 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.LunaHomesteadTheme.Name;
			else if (mnTheme6 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.LunaMetallicTheme.Name;
			else if (mnTheme7 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.RoyaleNormalColorTheme.Name;
			else if (mnTheme8 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.ZuneNormalColorTheme.Name;
			else if (mnTheme9 == (System.Windows.Controls.MenuItem)sender) theme = ZonaTools.XPlorerBar.XPlorerBar.BlendTheme.Name;

			ZT_XPlorerBar.SetValue(ZonaTools.XPlorerBar.ThemeManager.ThemeProperty, theme);
		}

		/// <summary>
		/// ShowDialog blocks until the setup dialog closes. Only for EtherCAT (network index 1) are
		/// the settings then reloaded through VoidNetworkObject, which also closes the channel.
		/// </summary>
		private void BasicSetupDriveInfor()
		{
			pPopSetupConfig.EnterPanel();
			pPopSetupConfig.ShowDialog();
			if (cbNetworkType.SelectedIndex == 1)
			{
				VoidNetworkObject();
			}
		}

		private void btBasicSetupDriveInfor_Click(object sender, RoutedEventArgs e)
		{
			BasicSetupDriveInfor();
		}

		private void mnBasicSetupDriveInfor_Click(object sender, RoutedEventArgs e)
		{
			BasicSetupDriveInfor();
		}

		private void mnAboutDriveCM_Click(object sender, RoutedEventArgs e)
		{
			popUpAbout.Show();
		}

		/// <summary>
		/// The manual path is built from the folder of the running executable and opened with the
		/// default handler for HTML files.
		/// </summary>
		private void mnKorManual_Click(object sender, RoutedEventArgs e)
		{
			string pPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
			System.Diagnostics.Process.Start(pPath + "\\manual\\Manual_kr.html");
		}

		private void mnEngManual_Click(object sender, RoutedEventArgs e)
		{
			string pPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
			System.Diagnostics.Process.Start(pPath + "\\manual\\Manual_en.html");
		}
        
        /// <summary>
        /// Opens the packet diagnosis window without a modal wait and keeps it on top.
        /// </summary>
        private void PacketView()
		{
			pComDiag.EnterPanel();
			pComDiag.Show();
			pComDiag.Topmost = true;
		}

		private void btCommDiag_Click_1(object sender, RoutedEventArgs e)
		{
			PacketView();
		}

		/// <summary>
		/// Pattern shared by the center area views: HideCenterPanel, then show the border and the
		/// panel, then EnterPanel.
		/// </summary>
		private void MotorEncoderSetup()
		{
			HideCenterPanel();
			BorderpBasicEncoderMotor.Visibility = Visibility.Visible;
			pBasicEncoderMotor.Visibility = Visibility.Visible;
			pBasicEncoderMotor.EnterPanel();
		}
		private void btBasicSetupMotorEnc_Click(object sender, RoutedEventArgs e)
        {
			MotorEncoderSetup();
		}

		private void mnBasicSetupMotorEnc_Click(object sender, RoutedEventArgs e)
        {
			MotorEncoderSetup();
		}

		/// <summary>
		/// Shows the trace chart without calling EnterPanel. The button handler and the error
		/// history path enter it first, while the menu handler and OnOpenChart only make it
		/// visible.
		/// </summary>
		private void TwoDimensionGraph()
		{
			HideCenterPanel();
			Borderptracedata1.Visibility = Visibility.Visible;
			tracedata1.Visibility = Visibility.Visible;
		}

		private void mnRibTabMonTraceTrig_Click(object sender, RoutedEventArgs e)
        {
			TwoDimensionGraph();
        }

        private void btTabMontraceTrig_Click(object sender, RoutedEventArgs e)
		{
			tracedata1.EnterPanel();
			TwoDimensionGraph();
		}

		/// <summary>
		/// Raised by the error history pop-up to bring the chart into view.
		/// </summary>
		private void OnOpenChart(object sender, EventArgs e)
		{
			TwoDimensionGraph();
		}

		private void MotorDriveGeneralConfig()
        {
			HideCenterPanel();
			BorderpBasicGeneral.Visibility = Visibility.Visible;
			pBasicGeneral.Visibility = Visibility.Visible;
			pBasicGeneral.EnterPanel();
		}

        private void btBasicSetupGenConfig_Click(object sender, RoutedEventArgs e)
		{
			MotorDriveGeneralConfig();
		}

        private void mnBasicSetupGenConfig_Click(object sender, RoutedEventArgs e)
		{
			MotorDriveGeneralConfig();
		}

		//IORef_Click for select resistor
		private void BasicResistor()
        {
			HideCenterPanel();
			BorderpPanelBasicResistor.Visibility = Visibility.Visible;
			pPanelBasicResistor.Visibility = Visibility.Visible;
			pPanelBasicResistor.EnterPanel();
		}
		private void mnBasicSetupRegenRes_Click(object sender, RoutedEventArgs e)
		{
			BasicResistor();
		}

		private void btBasicSetupRegenRes_Click(object sender, RoutedEventArgs e)
		{
			BasicResistor();
		}

		private void MotorPhasing()
        {
			HideCenterPanel();
			BorderpPanelAutoPhasing.Visibility = Visibility.Visible;
			pPanelAutoPhasing.Visibility = Visibility.Visible;
			pPanelAutoPhasing.EnterPanel();
		}

		/// <summary>
		/// Families 13 to 18 use the multi-axis digital input panel; all other families use the
		/// single-axis one. The right area is cleared first.
		/// </summary>
		public void DigitalInputView()
		{
			HideRightPanel();

			switch (nDriveFamily)
			{
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18: //Multi-Gain+
					BorderpCfgMultiIODigital.Visibility = Visibility.Visible;
					pCfgMultiIODigital.Visibility = Visibility.Visible;
					pCfgMultiIODigital.EnterPanel();
					break;
				default:
					BorderpCfgIODigital.Visibility = Visibility.Visible;
					pCfgIODigital.Visibility = Visibility.Visible;
					pCfgIODigital.EnterPanel();
					break;
			}
		}

		private void mnCtrlDigitalInput_Click(object sender, RoutedEventArgs e)
		{
			DigitalInputView();
		}

		private void btCtrlDigitalInput_Click(object sender, RoutedEventArgs e)
		{
			DigitalInputView();
		}

		/// <summary>
		/// Uses the same family split as DigitalInputView, with the output panels.
		/// </summary>
		public void DigitalOutView()
		{
			HideRightPanel();

			switch (nDriveFamily)
			{
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
					BorderpCfgMultiIODigitalOutput.Visibility = Visibility.Visible;
					pCfgMultiIODigitalOutput.Visibility = Visibility.Visible;
					pCfgMultiIODigitalOutput.EnterPanel();
					break;
				default:
					BorderpCfgIODigitalOutput.Visibility = Visibility.Visible;
					pCfgIODigitalOutput.Visibility = Visibility.Visible;
					pCfgIODigitalOutput.EnterPanel();
					break;
			}
		}

		private void mnCtrlDigitalOutput_Click(object sender, RoutedEventArgs e)
		{
			DigitalOutView();
		}

		private void btCtrlDigitalOutput_Click(object sender, RoutedEventArgs e)
		{
			DigitalOutView();
		}

		/// <summary>
		/// Shows the analog input panel for every family. DisplayOnlineState hides its menu entry
		/// for family 15.
		/// </summary>
		public void AnalogInputView()
		{
			HideRightPanel();
			BorderpCfgAnalogInput.Visibility = Visibility.Visible;
			pCfgAnalogInput.Visibility = Visibility.Visible;
			pCfgAnalogInput.EnterPanel();
		}

		private void mnCtrlAnalogInput_Click(object sender, RoutedEventArgs e)
		{
			AnalogInputView();
		}

		private void btCtrlAnalogInput_Click(object sender, RoutedEventArgs e)
		{
			AnalogInputView();
		}

		public void AnalogOutputView()
		{
			HideRightPanel();
			BorderpCfgAnalogMonitor.Visibility = Visibility.Visible;
			pCfgAnalogMonitor.Visibility = Visibility.Visible;
			pCfgAnalogMonitor.EnterPanel();
		}

		private void mnCtrlAnalogOutput_Click(object sender, RoutedEventArgs e)
		{
			AnalogOutputView();
		}

		private void btCtrlAnalogOutput_Click(object sender, RoutedEventArgs e)
		{
			AnalogOutputView();
		}

		/// <summary>
		/// Shows the cyclic monitor in the center area.
		/// </summary>
		private void CyclicMonitorView()
        {
			HideCenterPanel();
			BorderpPanelMonitorData.Visibility = Visibility.Visible;
			pPanelMonitorData.Visibility = Visibility.Visible;
			pPanelMonitorData.EnterPanel();
		}

		private void btRibTabMonCycleMoni_Click(object sender, RoutedEventArgs e)
		{
			CyclicMonitorView();
		}

        private void mnRibTabMonCycleMoni_Click(object sender, RoutedEventArgs e)
		{
			CyclicMonitorView();
		}

		private void FaultCfgAndErrHistoryView()
		{
			HideCenterPanel();
			BorderpPanelFaultMsg.Visibility = Visibility.Visible;
			pPanelFaultMsg.Visibility = Visibility.Visible;
			pPanelFaultMsg.EnterPanel();
		}
        private void btFaultError_Click(object sender, RoutedEventArgs e)
		{
			FaultCfgAndErrHistoryView();
		}

        private void mnFaultError_Click(object sender, RoutedEventArgs e)
		{
			FaultCfgAndErrHistoryView();
		}

		/// <summary>
		/// Clears the center area and shows the parameter database panel. Categories 0, 7 and 8
		/// call this first, while categories 1 to 6 only change the filter of a database panel that
		/// is assumed to be visible already.
		/// </summary>
		private void DbObjectPreJob()
		{
			HideCenterPanel();
			BorderpdbObjects1.Visibility = Visibility.Visible;
			dbObjects1.Visibility = Visibility.Visible;
			dbObjects1.EnterPanel();
		}

		private void Grp_Obj_Basic_Click(object sender, RoutedEventArgs e)
		{
			DbObjectPreJob();
			// The first argument picks the parameter category (0 to 8 across these handlers) and
			// the second the axis whose rows are listed.
			dbObjects1.ShowRowsParameters(0, Selected_Axis);
		}

        private void mnDbBasicSetting_Click(object sender, RoutedEventArgs e)
        {
			DbObjectPreJob();
			dbObjects1.ShowRowsParameters(0, Selected_Axis);
		}

        private void Grp_Obj_Gain_Click(object sender, RoutedEventArgs e)
		{
			dbObjects1.ShowRowsParameters(1, Selected_Axis);
		}

        private void mnDbGainAdjustment_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(1, Selected_Axis);
		}

		private void Grp_Obj_IO_Click(object sender, RoutedEventArgs e)
		{
			dbObjects1.ShowRowsParameters(2, Selected_Axis);
		}

        private void mnDbIOCfg_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(2, Selected_Axis);
		}

        private void Grp_Obj_Vel_Click(object sender, RoutedEventArgs e)
		{
			dbObjects1.ShowRowsParameters(3, Selected_Axis);
		}

        private void mnDbVelControl_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(3, Selected_Axis);
		}

		private void Grp_Obj_Misc_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(4, Selected_Axis);
		}

        private void mnDbMiscellaneous_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(4, Selected_Axis);
		}

        private void Grp_Obj_Enhanced_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(5, Selected_Axis);
		}

        private void mnDbEnhanced_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(5, Selected_Axis);
		}

        private void Grp_Obj_Monitoring_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(6, Selected_Axis);
		}

        private void mnDbMonitoring_Click(object sender, RoutedEventArgs e)
        {
			dbObjects1.ShowRowsParameters(6, Selected_Axis);
		}

        private void Grp_Obj_General_Click(object sender, RoutedEventArgs e)
		{
			DbObjectPreJob();
			dbObjects1.ShowRowsParameters(7, Selected_Axis);
		}

        private void mnDbGenParam_Click(object sender, RoutedEventArgs e)
        {
			DbObjectPreJob();
			dbObjects1.ShowRowsParameters(7, Selected_Axis);
		}

        private void Grp_Obj_btCiaDs402_Click(object sender, RoutedEventArgs e)
		{
			DbObjectPreJob();
			dbObjects1.ShowRowsParameters(8, Selected_Axis);
		}

        private void mnDbCiaDs402_Click(object sender, RoutedEventArgs e)
        {
			DbObjectPreJob();
			dbObjects1.ShowRowsParameters(8, Selected_Axis);
		}

		/// <summary>
		/// Shows the indexer editor in the center area.
		/// </summary>
		private void IndexEdit()
		{
			HideCenterPanel();
			BorderpPanelIndexerSetup.Visibility = Visibility.Visible;
			pPanelIndexerSetup.Visibility = Visibility.Visible;
			pPanelIndexerSetup.EnterPanel();
		}
		private void mnIndexEdit_Click(object sender, RoutedEventArgs e)
        {
			IndexEdit();
		}

        private void mnRibTabIndexerEdit_Click(object sender, RoutedEventArgs e)
		{
			IndexEdit();
		}

		/// <summary>
		/// Returns at once if the indexer test is already active, so clicking again does not exit
		/// and re-enter it. The same guard is used by the jog, phase correction, PTP, torque,
		/// homing, tuning, factory, calibration and module views.
		/// </summary>
		private void IndexerTest()
		{
			if (this.pPanelIndexerTest.isPanelActive()) return;

			HideRightPanel();
			BorderpPanelIndexerTest.Visibility = Visibility.Visible;
			pPanelIndexerTest.Visibility = Visibility.Visible;
			pPanelIndexerTest.EnterPanel();
		}

		private void mnIndexerTest_Click(object sender, RoutedEventArgs e)
        {
			IndexerTest();
		}
		
        private void mnRibTabIndexerTest_Click(object sender, RoutedEventArgs e)
		{
			IndexerTest();
		}

		private void ProgramJogView()
		{
			if (this.pProcJog.isPanelActive()) return;

			HideRightPanel();
			BorderpProcJog.Visibility = Visibility.Visible;
			pProcJog.Visibility = Visibility.Visible;
			pProcJog.EnterPanel();
		}

		private void btRibTabProcProgramJog_Click(object sender, RoutedEventArgs e)
		{
			ProgramJogView();
		}

        private void mnRibTabProcProgramJog_Click(object sender, RoutedEventArgs e)
		{
			ProgramJogView();
		}

		private void MunualJogView()
		{
			if (this.pProcManual.isPanelActive()) return;

			HideRightPanel();
			BorderpProcManual.Visibility = Visibility.Visible;
			pProcManual.Visibility = Visibility.Visible;
			pProcManual.EnterPanel();
		}

        private void mnRibTabProcManualJog_Click(object sender, RoutedEventArgs e)
		{
			MunualJogView();
		}

        private void btRibTabProcManualJog_Click(object sender, RoutedEventArgs e)
		{
			MunualJogView();
		}

		private void PhaseCorrectionView()
		{
			if (this.pProcPhaseCorrection.isPanelActive()) return;

			HideRightPanel();
			this.BorderpPhaseCorrection.Visibility = Visibility.Visible;
			pProcPhaseCorrection.Visibility = Visibility.Visible;
			pProcPhaseCorrection.EnterPanel();
		}

		private void mnRibTabProcPhaseCorrection_Click(object sender, RoutedEventArgs e)
		{
			PhaseCorrectionView();
		}

		private void PTPMoveView()
		{
			if (this.pCtrlPTP.isPanelActive()) return;

			HideRightPanel();
			BorderpCtrlPTP.Visibility = Visibility.Visible;
			pCtrlPTP.Visibility = Visibility.Visible;
			pCtrlPTP.EnterPanel();
		}

		private void mnCtrlPTPMove_Click(object sender, RoutedEventArgs e)
		{
			PTPMoveView();
		}

		private void btCtrlPTPMove_Click(object sender, RoutedEventArgs e)
		{
			PTPMoveView();
		}

		private void TorqueControlView()
        {
			if (this.pCtrlTorque.isPanelActive()) return;

			HideRightPanel();
			BorderpCtrlTorque.Visibility = Visibility.Visible;
			pCtrlTorque.Visibility = Visibility.Visible;
			pCtrlTorque.EnterPanel();
		}

		private void mnCtrlTorque_Click(object sender, RoutedEventArgs e)
		{
			TorqueControlView();
		}

		private void btRibTabTorque_Click(object sender, RoutedEventArgs e)
		{
			TorqueControlView();
		}

		private void HomingView()
		{
			if (this.pHoming.isPanelActive()) return;

			HideRightPanel();
			BorderpHoming.Visibility = Visibility.Visible;
			pHoming.Visibility = Visibility.Visible;
			pHoming.EnterPanel();
		}
		private void mnRibTabProcHoming_Click(object sender, RoutedEventArgs e)
		{
			HomingView();
		}

		private void btRibTabProcHoming_Click(object sender, RoutedEventArgs e)
		{
			HomingView();
		}

		/// <summary>
		/// Touch probe and the general procedure view have no active check, so a repeat click hides
		/// the right area and enters the panel again.
		/// </summary>
		private void TouchProbeView()
        {
			HideRightPanel();
			BorderpProcTouchProbe.Visibility = Visibility.Visible;
			pProcTouchProbe.Visibility = Visibility.Visible;
			pProcTouchProbe.EnterPanel();
		}

        private void mnRibTabProcTouchProbe_Click(object sender, RoutedEventArgs e)
		{
			TouchProbeView();
		}

        private void btRibTabProcTouchProbe_Click(object sender, RoutedEventArgs e)
		{
			TouchProbeView();
		}

		private void OfflineAutoTuningView()
        {
			if (this.pProcTuning.isPanelActive()) return;

			HideRightPanel();
			BorderpProcTuning.Visibility = Visibility.Visible;
			pProcTuning.Visibility = Visibility.Visible;
			pProcTuning.EnterPanel();
		}

		private void mnRibTabProcOffAutotuning_Click(object sender, RoutedEventArgs e)
		{
			OfflineAutoTuningView();
		}

		private void btRibTabProcOffAutotuning_Click(object sender, RoutedEventArgs e)
		{
			OfflineAutoTuningView();
		}

		private void ProcMiscView()
		{
			HideRightPanel();
			BorderpPanelProcGeneral.Visibility = Visibility.Visible;
			pPanelProcGeneral.Visibility = Visibility.Visible;
			pPanelProcGeneral.EnterPanel();
		}

        private void mnRibTabProcGeneral_Click(object sender, RoutedEventArgs e)
		{
			ProcMiscView();
		}
        private void btRibTabProcGeneral_Click(object sender, RoutedEventArgs e)
		{
			ProcMiscView();
		}

		private void SetupWizard()
		{
			HideCenterPanel();
			BorderpPanelWizardMain.Visibility = Visibility.Visible;
			pPanelWizardMain.Visibility = Visibility.Visible;
			pPanelWizardMain.EnterPanel();
		}

        /// <summary>
        /// Opens the drive life diagnosis pop-up without a modal wait and keeps it on top.
        /// </summary>
        private void BasicSetupDriveLifeDiagnosis()
        {
			pPopDrvLifeDiagnosis.EnterPanel();
			pPopDrvLifeDiagnosis.Show();
			pPopDrvLifeDiagnosis.Topmost = true;
		}

        private void mnBasicSetupDriveLife_Click(object sender, RoutedEventArgs e)
        {
			BasicSetupDriveLifeDiagnosis();
		}

        /// <summary>
        /// Only reachable after the Alt plus right-click unlock makes this menu entry visible.
        /// </summary>
        private void mnRibTabFactorySet_Click(object sender, RoutedEventArgs e)
		{
			if (this.pPanelFactroySet.isPanelActive()) return;

			HideRightPanel();
			BorderpPanelFactorySet.Visibility = Visibility.Visible;
			pPanelFactroySet.Visibility = Visibility.Visible;
			pPanelFactroySet.EnterPanel();
		}

		private void mnRibTabCalibSMT_Click(object sender, RoutedEventArgs e)
		{
			if (this.pPanelSMTCalib.isPanelActive()) return;

			HideRightPanel();
			BorderpPanelCalibSMT.Visibility = Visibility.Visible;
			pPanelSMTCalib.Visibility = Visibility.Visible;
			pPanelSMTCalib.EnterPanel();
		}

		private void mnRibTabModuleSet_Click(object sender, RoutedEventArgs e)
        {
			if (this.pPanelLMSModuleSet.isPanelActive()) return;
			HideRightPanel();
			BorderpPanelLMSModuleSett.Visibility = Visibility.Visible;
			pPanelLMSModuleSet.Visibility = Visibility.Visible;
			pPanelLMSModuleSet.EnterPanel();
		}

        /// <summary>
        /// The save command is sent first. The localized notice then blocks for up to 3000 ms
        /// before it closes itself.
        /// </summary>
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
		{
			this.util.SAVE_TO_EEPROM();
			switch (sCulture)
			{
				case "ko-KR":
					ShowAutoClosingMessageBox("파라메터 저장하는 시간이 걸리며, 완료 후 메시지 박스는 자동으로 사라집니다.", " ", 3000);
					break;
				case "zh-CN":
					ShowAutoClosingMessageBox("请等待一段时间，参数保存后信息窗口会自动关闭.", " ", 3000);
					break;
				case "en-US":
				default:
					ShowAutoClosingMessageBox("Please wait a few second while saving parameters! This message box will disappear automatically.", " ", 3000);
					break;
			}
		}

		//usage : ShowAutoClosingMessageBox("test", "testCaption", 2000); 
		public void ShowAutoClosingMessageBox(String message, String caption, short nWait)
		{
			// The timer fires once (AutoReset is false) on a worker thread after nWait
			// milliseconds. It finds a top-level window whose title equals caption and posts
			// WM_CLOSE (0x0010). MessageBox.Show blocks the UI thread until then or until the user
			// clicks OK. For example, with 3000 the box closes about three seconds after it opens.
			System.Timers.Timer aTimer = new System.Timers.Timer(nWait);
			aTimer.Elapsed += (a, b) =>
			{
				// A zero handle means no window with that title was found, for example because the
				// user has already closed the box, so nothing is posted.
				IntPtr h = FindWindowByCaption(IntPtr.Zero, caption);
				if (h.ToInt32() != 0) PostMessage(h, (uint)0x0010, 0, 0); //WM_CLOSE
			};
			aTimer.AutoReset = false;
			aTimer.Enabled = true;
			MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		private void ResetAlm_Click(object sender, RoutedEventArgs e)
		{
			this.util.RESET_ALARM();
		}

		/// <summary>
		/// Asks for confirmation in the current culture. Only a Yes answer sends
		/// RESTORE_PARAMETERS, followed by a 4000 ms notice asking for a power cycle.
		/// </summary>
		private void btRibTabFactorySet_Click(object sender, RoutedEventArgs e)
        {
            switch (sCulture)
            {
                case "ko-KR":
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show("파라메터를 설정 값들을 초기화 하시겠습니까?", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            this.util.RESTORE_PARAMETERS();
                            ShowAutoClosingMessageBox("메시지 창이 사라지면 전원을 재투입해주십시오.", " ", 4000);
                        }
                    };
                    break;
                case "zh-CN":
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show("需要把所有参数设置为出厂设置吗??", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            this.util.RESTORE_PARAMETERS();
                            ShowAutoClosingMessageBox("提示窗口消失之后，请重新接入电源.", " ", 4000);
                        }
                    };
                    break;
                case "en-US":
                default:
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show("Do you want to reset all parameters to factory setting?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result == MessageBoxResult.Yes)
                        {
                            this.util.RESTORE_PARAMETERS();
                            ShowAutoClosingMessageBox("Please wait a few second while initializing parameters. You need to have power recycle.", " ", 4000);
                        }
                    };
                    break;
            }
        }

		/// <summary>
		/// Same flow as the factory reset, but it sends RESTORE_INDEX_PARAMETERS.
		/// </summary>
		private void btRibTabIndexFactorySet_Click(object sender, RoutedEventArgs e)
		{
			switch (sCulture)
			{
				case "ko-KR":
					{
						MessageBoxResult result = System.Windows.MessageBox.Show("인덱스 파라메터를 설정 값들을 초기화 하시겠습니까?", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						if (result == MessageBoxResult.Yes)
						{
							this.util.RESTORE_INDEX_PARAMETERS();
							ShowAutoClosingMessageBox("메시지 창이 사라지면 전원을 재투입해주십시오.", " ", 4000);
						}
					};
					break;
				case "zh-CN":
					{
						MessageBoxResult result = System.Windows.MessageBox.Show("您想将索引参数重置为出厂设置吗？", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						if (result == MessageBoxResult.Yes)
						{
							this.util.RESTORE_INDEX_PARAMETERS();
							ShowAutoClosingMessageBox("提示窗口消失之后，请重新接入电源.", " ", 4000);
						}
					};
					break;
				case "en-US":
				default:
					{
						MessageBoxResult result = System.Windows.MessageBox.Show("Do you want to reset index parameters to factory setting?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						if (result == MessageBoxResult.Yes)
						{
							this.util.RESTORE_INDEX_PARAMETERS();
							ShowAutoClosingMessageBox("Please wait a few second while initializing parameters. You need to have power recycle.", " ", 4000);
						}
					};
					break;
			}
		}

		/// <summary>
		/// Refused while the drive is enabled. After confirmation, the reset is sent, the UI waits
		/// one second, the channel is closed and the window marked offline, and after another
		/// second the same channel type is opened again.
		/// </summary>
		private void SoftwareReset_Click(object sender, RoutedEventArgs e)
		{
			if (ParserFile.DriveEnable)
			{
				switch (sCulture)
				{
					case "ko-KR":
						MessageBox.Show("드라이브가 서보온 상태입니다. \n서보 오프 상태로 전환 후 사용하십시오.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
						break;
					case "zh-CN":
						MessageBox.Show("驱动器处于伺服开启状态. \n切换到伺服关闭状态后使.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
						break;
					case "en-US":
					default:
						MessageBox.Show("The drive is in servo-on state. \nUse it after switching to servo-off state.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
						break;
				}
			}
			else
			{
				MessageBoxResult result = MessageBoxResult.None;
				switch (sCulture)
				{
					case "ko-KR":
						result = MessageBox.Show("소프트웨어 리셋하시겠습니까? 소트트웨어 리셋 후 자동으로 통신 연결됩니다.", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						break;
					case "zh-CN":
						result = MessageBox.Show("需要重置软件吗？软件重置后会自动连接通信.", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						break;
					case "en-US":
					default:
						result = MessageBox.Show("Do you want to softreset a drive? After executing software reset, please wait a few seconds for reconnection.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						break;
				}

				if (result == MessageBoxResult.Yes)
				{
					this.util.SOFTWARE_RESET();

					Delay(1000);
					// VoidNetworkObject also rereads the registry and closes the channel. The
					// explicit CloseChannel below repeats the close with the updated network code.
					VoidNetworkObject();

					bIsOnline = false;
					pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
					DisplayOnlineState();

					Delay(1000);

					if ((nHwNetSelected == 1 || nHwNetSelected == 3) && sTargetIP.Length < 7) //1:"ETHERCAT" 3:"MODULE"
					{
						switch (sCulture)
						{
							case "ko-KR":
								MessageBox.Show("대상 IP 주소가 잘못되었습니다. (IP=" + sTargetIP + ")");
								break;
							case "zh-CN":
								MessageBox.Show("对象IP地址有误. (IP=" + sTargetIP + ")");
								break;
							case "en-US":
							default:
								MessageBox.Show("Target IP Address is invalid (IP=" + sTargetIP + ")");
								break;
						}
					}
					else
					{
						((PanelDataBaseModel)this.pPanel[1]).SetOnlineStatus(true);

						// Reconnects only if CommManager does not already report the channel as
						// online. The database panel is told the outcome in either branch of the
						// switch below.
						if (!pCommMgr.IsOnline(nHwNetSelected))
						{
							switch (nHwNetSelected)
							{
								case 0:     //USB
									bIsOnline = pCommMgr.ONLINE_USB(nHwNetSelected, nDriveFamily);
									break;
								case 1:                 																//ETHERCAT
									bIsOnline = pCommMgr.ONLINE_ENET(nHwNetSelected, nDriveFamily, sLocalIP, sTargetIP);
									break;
								case 2:                                                                     //MODBUS
									ModifyRegistry registry = new ModifyRegistry();
									// The Modbus node ID is read fresh from the registry, where
									// txtRS422NodeID_KeyDown stores it. An empty value marks the
									// attempt as failed without calling CommManager.
									registry.SubKey += "\\Setup"; string sRS422 = registry.Read("RS422NodeID");
									if (string.IsNullOrEmpty(sRS422))
									{
										 bIsOnline = false;
									}
									else
									{
									bIsOnline = pCommMgr.ONLINE_MODBUS(nHwNetSelected, nDriveFamily, sRS422);
									}
									break;
								case 3:     //MODULE
									bIsOnline = pCommMgr.ONLINE_ENET_TCP(nHwNetSelected, nDriveFamily, sModuleIP, sModulePort);
									break;
							}
							((PanelDataBaseModel)this.pPanel[1]).SetOnlineStatus(bIsOnline);
						}
						DisplayOnlineState();
					}
				}
			}
        }

		/// <summary>
		/// Waits MS milliseconds by looping on the clock and calling DoEvents, so the UI keeps
		/// painting and other handlers can run during the wait. It returns the time at which the
		/// wait ended.
		/// </summary>
		private static DateTime Delay(int MS)
        {
			DateTime ThisMoment = DateTime.Now;
			TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
			DateTime AfterWards = ThisMoment.Add(duration);

			while (AfterWards >= ThisMoment)
			{
				System.Windows.Forms.Application.DoEvents();
				ThisMoment = DateTime.Now;
			}

			return DateTime.Now;
		}

        private void btEstop_Click(object sender, RoutedEventArgs e)
		{
			this.util.ESTOP_DRIVE();
		}

		private void btEngSetup_Click(object sender, RoutedEventArgs e){}

		/// <summary>
		/// Opens the error history pop-up and also brings up the trace chart if it is not already
		/// visible, since the history can send data to the chart through OnOpenChart.
		/// </summary>
		private void mnErrorHistory_Click(object sender, RoutedEventArgs e)
		{
			pPopErrHistory.EnterPanel();
			pPopErrHistory.Show();
			pPopErrHistory.Topmost = true;
			if (this.tracedata1.IsVisible == false)
            {
				tracedata1.EnterPanel();
				TwoDimensionGraph();
			}
		}

		private void mnFaultList_Click(object sender, RoutedEventArgs e)
		{
			pPopFaultList.Show();
		}

        private void mnGeminiAxisSelect_Click(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// Shows the control loop container without calling EnterPanel on it.
        /// </summary>
        private void mnControls_Click(object sender, RoutedEventArgs e)
		{
			HideCenterPanel();
			BorderpCtrlContainer.Visibility = Visibility.Visible;
			pCtrlContainer.Visibility = Visibility.Visible;
        }

		private void mnSetupConfiguration_Click(object sender, RoutedEventArgs e)
		{
			pPopSetupConfig.EnterPanel();
			pPopSetupConfig.ShowDialog();
			if (cbNetworkType.SelectedIndex == 1)
			{
				VoidNetworkObject();
			}
		}

		/// <summary>
		/// Resets the connection state for the current network selection. It reloads settings from
		/// the registry, closes the channel, derives nHwNetSelected, restricts the product list to
		/// the products allowed for that network, and moves the family if the selection was forced.
		/// It then rebuilds the slave address list and adds node 0 to CommManager. It runs on every
		/// network change, family change, disconnect and software reset.
		/// </summary>
		public void VoidNetworkObject() //update
		{
			pDriveInfo.ExitPanel();

			// A local accessor shadows the field and receives its own Setup subkey. The values are
			// reloaded without ValidateIP, unlike in the constructor.
			ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey += "\\Setup"; sLocalIP = reg.Read("LocalIp");
            sSubnetMask = reg.Read("SubnetMask");
            sGateway = reg.Read("Gateway");
            sTargetIP = reg.Read("DriveIp");
            sECATSlaveCount = reg.Read("SlaveCount");
            sModuleIP = reg.Read("ModuleIP");
            sModulePort = reg.Read("ModulePort");
            txtRS422NodeID.tb.Text = reg.Read("RS422NodeID");

            // Width 0 hides the node ID box; the RS422 branch below widens it to 120.
            stpNodeID.Width = 0;
            pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
			bIsOnline = false;
			DisplayOnlineState();

			// Cleared on every call and set again only for network index 4.
			ParserFile.isSystemServo = false;


			// Examples: no selection (-1) gives 0, system servo (4) gives 0 with isSystemServo
			// true, and EtherCAT (1) stays 1.
			if (cbNetworkType.SelectedIndex < 0)
			{
				nHwNetSelected = 0;
			}
			else if (cbNetworkType.SelectedIndex == 4)	//System Servo
            {
				nHwNetSelected = 0;
				ParserFile.isSystemServo = true;
			}
			else
			{
				nHwNetSelected = cbNetworkType.SelectedIndex;
			}

			pPanelIndexerSetup.SetDriveFamily(Convert.ToUInt16(nDriveFamily));

			// Each network type shows only the products it supports. The casts require
			// cbProductType to hold at least 20 items. If the current product is hidden, a default
			// allowed one is forced.
			switch (cbNetworkType.SelectedIndex )
			{
				case 0: //Not update_22_01_28
					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Visible; //PDS Drive Family Check
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Visible; //PDS_EtherCAT
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Visible; //PDS(N&B)
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Visible; //LMS
					((ComboBoxItem)cbProductType.Items[4]).Visibility = Visibility.Visible; //PDS-CL210
					((ComboBoxItem)cbProductType.Items[5]).Visibility = Visibility.Visible; //Inovance(MD 210)
					((ComboBoxItem)cbProductType.Items[6]).Visibility = Visibility.Visible; //sGDHV6
					((ComboBoxItem)cbProductType.Items[7]).Visibility = Visibility.Collapsed; //KEB
					((ComboBoxItem)cbProductType.Items[8]).Visibility = Visibility.Collapsed; //Panasonic MINAS
					((ComboBoxItem)cbProductType.Items[9]).Visibility = Visibility.Visible; //Yaskawa Sigma 7
					((ComboBoxItem)cbProductType.Items[10]).Visibility = Visibility.Visible; //LTMDPH.S EtherCAT
					((ComboBoxItem)cbProductType.Items[11]).Visibility = Visibility.Visible; //MR.J5_402 EtherCAT
					((ComboBoxItem)cbProductType.Items[12]).Visibility = Visibility.Visible; //L7NH EtherCAT
					((ComboBoxItem)cbProductType.Items[13]).Visibility = Visibility.Visible; //L7NHA EtherCAT
					((ComboBoxItem)cbProductType.Items[14]).Visibility = Visibility.Visible; //L7P EtherCAT
					((ComboBoxItem)cbProductType.Items[15]).Visibility = Visibility.Visible; //L7S EtherCAT
					((ComboBoxItem)cbProductType.Items[16]).Visibility = Visibility.Collapsed; //L7F EtherCAT
					((ComboBoxItem)cbProductType.Items[17]).Visibility = Visibility.Collapsed; //XB3H EtherCAT
					((ComboBoxItem)cbProductType.Items[18]).Visibility = Visibility.Collapsed; //SM-BL2N
					((ComboBoxItem)cbProductType.Items[19]).Visibility = Visibility.Collapsed; //SM-BLNB
					// Firmware download is offered only on USB (network index 0); every other type
					// hides both entries.
					btRibTabFWDownload.Visibility = Visibility.Visible;
					mnFirmwareUpdate.Visibility = Visibility.Visible;
					tbNode.Visibility = Visibility.Collapsed;
					break;

				case 1: //Not update_22_01_28

					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Visible; //PDS Drive Family Check
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Visible; //PDS_EtherCAT
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Collapsed; //PDS(N&B)
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Visible; //LMS
					((ComboBoxItem)cbProductType.Items[4]).Visibility = Visibility.Visible; //PDS-CL210
					((ComboBoxItem)cbProductType.Items[5]).Visibility = Visibility.Visible; //Inovance(MD 210)
					((ComboBoxItem)cbProductType.Items[6]).Visibility = Visibility.Visible; //sGDHV6
					((ComboBoxItem)cbProductType.Items[7]).Visibility = Visibility.Collapsed; //KEB
					((ComboBoxItem)cbProductType.Items[8]).Visibility = Visibility.Collapsed; //Panasonic MINAS
					((ComboBoxItem)cbProductType.Items[9]).Visibility = Visibility.Visible; //Yaskawa Sigma 7
					((ComboBoxItem)cbProductType.Items[10]).Visibility = Visibility.Collapsed; //LTMDPH.S EtherCAT
					((ComboBoxItem)cbProductType.Items[11]).Visibility = Visibility.Visible; //MR.J5_402 EtherCAT
					((ComboBoxItem)cbProductType.Items[12]).Visibility = Visibility.Visible; //L7NH EtherCAT
					((ComboBoxItem)cbProductType.Items[13]).Visibility = Visibility.Collapsed; //L7NHA EtherCAT
					((ComboBoxItem)cbProductType.Items[14]).Visibility = Visibility.Collapsed; //L7P EtherCAT
					((ComboBoxItem)cbProductType.Items[15]).Visibility = Visibility.Collapsed; //L7S EtherCAT
					((ComboBoxItem)cbProductType.Items[16]).Visibility = Visibility.Collapsed; //L7F EtherCAT
					((ComboBoxItem)cbProductType.Items[17]).Visibility = Visibility.Collapsed; //XB3H EtherCAT
					((ComboBoxItem)cbProductType.Items[18]).Visibility = Visibility.Collapsed; //SM-BL2N
					((ComboBoxItem)cbProductType.Items[19]).Visibility = Visibility.Collapsed; //SM-BLNB
					// Products 2 and 10 are hidden on EtherCAT, so a current selection of either
					// falls back to 0.
					if (cbProductType.SelectedIndex == 2 || cbProductType.SelectedIndex == 10) cbProductType.SelectedIndex = 0;
					btRibTabFWDownload.Visibility = Visibility.Collapsed;
					mnFirmwareUpdate.Visibility = Visibility.Collapsed;
					tbNode.Visibility = Visibility.Collapsed;

					break;

				case 2:	//Not update_22_01_28

					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Collapsed; //PDS Drive Family Check
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Collapsed; //PDS_EtherCAT
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Visible; //PDS(N&B)
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Collapsed; //LMS
					((ComboBoxItem)cbProductType.Items[4]).Visibility = Visibility.Collapsed; //PDS-CL210
					((ComboBoxItem)cbProductType.Items[5]).Visibility = Visibility.Collapsed; //Inovance(MD 210)
					((ComboBoxItem)cbProductType.Items[6]).Visibility = Visibility.Collapsed; //sGDHV6
					((ComboBoxItem)cbProductType.Items[7]).Visibility = Visibility.Collapsed; //KEB
					((ComboBoxItem)cbProductType.Items[8]).Visibility = Visibility.Collapsed; //Panasonic MINAS
					((ComboBoxItem)cbProductType.Items[9]).Visibility = Visibility.Collapsed; //Yaskawa Sigma 7
					((ComboBoxItem)cbProductType.Items[10]).Visibility = Visibility.Visible; //LTMDPH.S EtherCAT
					((ComboBoxItem)cbProductType.Items[11]).Visibility = Visibility.Collapsed; //MR.J5_402 EtherCAT
					((ComboBoxItem)cbProductType.Items[12]).Visibility = Visibility.Collapsed; //L7NH EtherCAT
					((ComboBoxItem)cbProductType.Items[13]).Visibility = Visibility.Collapsed; //L7NHA EtherCAT
					((ComboBoxItem)cbProductType.Items[14]).Visibility = Visibility.Collapsed; //L7P EtherCAT
					((ComboBoxItem)cbProductType.Items[15]).Visibility = Visibility.Collapsed; //L7S EtherCAT
					((ComboBoxItem)cbProductType.Items[16]).Visibility = Visibility.Collapsed; //L7F EtherCAT
					((ComboBoxItem)cbProductType.Items[17]).Visibility = Visibility.Collapsed; //XB3H EtherCAT
					((ComboBoxItem)cbProductType.Items[18]).Visibility = Visibility.Collapsed; //SM-BL2N
					((ComboBoxItem)cbProductType.Items[19]).Visibility = Visibility.Collapsed; //SM-BLNB
					// RS422 allows only products 2 and 10. Any other current selection is replaced
					// by 2; for example, 5 becomes 2.
					if (cbProductType.SelectedIndex != 2 && cbProductType.SelectedIndex != 10) cbProductType.SelectedIndex = 2;
					btRibTabFWDownload.Visibility = Visibility.Collapsed;
					mnFirmwareUpdate.Visibility = Visibility.Collapsed;
					tbNode.Visibility = Visibility.Collapsed;
					break;

				case 3: //MODULE

					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Collapsed; //PDS Drive Family Check
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Collapsed; //PDS_EtherCAT
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Collapsed; //PDS(N&B)
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Collapsed; //LMS
					((ComboBoxItem)cbProductType.Items[4]).Visibility = Visibility.Collapsed; //PDS-CL210
					((ComboBoxItem)cbProductType.Items[5]).Visibility = Visibility.Collapsed; //Inovance(MD 210)
					((ComboBoxItem)cbProductType.Items[6]).Visibility = Visibility.Collapsed; //sGDHV6
					((ComboBoxItem)cbProductType.Items[7]).Visibility = Visibility.Collapsed; //KEB
					((ComboBoxItem)cbProductType.Items[8]).Visibility = Visibility.Collapsed; //Panasonic MINAS
					((ComboBoxItem)cbProductType.Items[9]).Visibility = Visibility.Collapsed; //Yaskawa Sigma 7
					((ComboBoxItem)cbProductType.Items[10]).Visibility = Visibility.Collapsed; //LTMDPH.S EtherCAT
					((ComboBoxItem)cbProductType.Items[11]).Visibility = Visibility.Collapsed; //MR.J5_402 EtherCAT
					((ComboBoxItem)cbProductType.Items[12]).Visibility = Visibility.Visible; //L7NH EtherCAT
					((ComboBoxItem)cbProductType.Items[13]).Visibility = Visibility.Visible; //L7NHA EtherCAT
					((ComboBoxItem)cbProductType.Items[14]).Visibility = Visibility.Visible; //L7P EtherCAT
					((ComboBoxItem)cbProductType.Items[15]).Visibility = Visibility.Visible; //L7S EtherCAT
					((ComboBoxItem)cbProductType.Items[16]).Visibility = Visibility.Visible; //L7F EtherCAT
					((ComboBoxItem)cbProductType.Items[17]).Visibility = Visibility.Visible; //XB3H EtherCAT
					((ComboBoxItem)cbProductType.Items[18]).Visibility = Visibility.Visible; //SM-BL2N
					((ComboBoxItem)cbProductType.Items[19]).Visibility = Visibility.Visible; //SM-BLNB
					// The module allows products 12 to 19. A current selection outside that range
					// becomes 12; for example, 3 becomes 12.
					if (cbProductType.SelectedIndex < 12 || cbProductType.SelectedIndex > 19)
					{
						cbProductType.SelectedIndex = 12;
					}
					btRibTabFWDownload.Visibility = Visibility.Collapsed;
					mnFirmwareUpdate.Visibility = Visibility.Collapsed;
					tbNode.Visibility = Visibility.Collapsed;
					break;
				case 4: //SYSTEMSERVO

					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Collapsed; //PDS Drive Family Check
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Collapsed; //PDS_EtherCAT
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Collapsed; //PDS(N&B)
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Collapsed; //LMS
					((ComboBoxItem)cbProductType.Items[4]).Visibility = Visibility.Collapsed; //PDS-CL210
					((ComboBoxItem)cbProductType.Items[5]).Visibility = Visibility.Collapsed; //Inovance(MD 210)
					((ComboBoxItem)cbProductType.Items[6]).Visibility = Visibility.Collapsed; //sGDHV6
					((ComboBoxItem)cbProductType.Items[7]).Visibility = Visibility.Collapsed; //KEB
					((ComboBoxItem)cbProductType.Items[8]).Visibility = Visibility.Collapsed; //Panasonic MINAS
					((ComboBoxItem)cbProductType.Items[9]).Visibility = Visibility.Collapsed; //Yaskawa Sigma 7
					((ComboBoxItem)cbProductType.Items[10]).Visibility = Visibility.Collapsed; //LTMDPH.S EtherCAT
					((ComboBoxItem)cbProductType.Items[11]).Visibility = Visibility.Collapsed; //MR.J5_402 EtherCAT
					((ComboBoxItem)cbProductType.Items[12]).Visibility = Visibility.Collapsed; //L7NH EtherCAT
					((ComboBoxItem)cbProductType.Items[13]).Visibility = Visibility.Collapsed; //L7NHA EtherCAT
					((ComboBoxItem)cbProductType.Items[14]).Visibility = Visibility.Collapsed; //L7P EtherCAT
					((ComboBoxItem)cbProductType.Items[15]).Visibility = Visibility.Collapsed; //L7S EtherCAT
					((ComboBoxItem)cbProductType.Items[16]).Visibility = Visibility.Visible; //L7F EtherCAT
					((ComboBoxItem)cbProductType.Items[17]).Visibility = Visibility.Visible; //XB3H EtherCAT
					((ComboBoxItem)cbProductType.Items[18]).Visibility = Visibility.Visible; //SM-BL2N
					((ComboBoxItem)cbProductType.Items[19]).Visibility = Visibility.Visible; //SM-BLNB
					// System servo allows products 16 to 19, so any lower index, including -1,
					// becomes 16.
					if (cbProductType.SelectedIndex < 16)
					{
						cbProductType.SelectedIndex = 16;
					}
					btRibTabFWDownload.Visibility = Visibility.Collapsed;
					mnFirmwareUpdate.Visibility = Visibility.Collapsed;
					// Only system servo shows the node field.
					tbNode.Visibility = Visibility.Visible;
					break;
				default:
					break;
			}

			// A forced product selection above also becomes the active family.
			if (cbProductType.SelectedIndex >= 0 && cbProductType.SelectedIndex != nDriveFamily)
			{
				// Applies a forced selection as the new family. The fault list, the ParserFile
				// statics and every panel are updated, and ProductCode is looked up again from the
				// item text.
				nDriveFamily = cbProductType.SelectedIndex;
				this.pPopFaultList.selDriveFamily = Convert.ToUInt16(nDriveFamily);
				ParserFile.DriveFamily = Convert.ToUInt16(nDriveFamily);
				ParserFile.ProductCode = gConst.Dict_ProductType[((ComboBoxItem)cbProductType.SelectedItem).Content.ToString()];
				for (int i = 0; i < pPanel.Length; i++)
				{
					pPanel[i].SetDriveFamily(ParserFile.DriveFamily);
				}
				DisplayOnlineState();
			}

			if (cbNetworkType.SelectedIndex == 1)   //ETHERCAT
			{
				cbSlaveIp.Width = 110;
				cbSlaveIp.Items.Clear();
				byte[] bytes = IPAddress.Parse(sTargetIP).GetAddressBytes();

				if (sECATSlaveCount != "")
				{
					for (int i = 0; i < Convert.ToInt32(sECATSlaveCount.ToString()); i++)
					{
						string sIpAddress = new IPAddress(bytes).ToString();
						cbSlaveIp.Items.Add(sIpAddress);
						bytes[3]++;
					}

					// If no address has been chosen yet, the first one is selected; otherwise the
					// last chosen address is restored by text.
					if (string.IsNullOrEmpty(sTargetIpLastSelected))
					{
						cbSlaveIp.SelectedIndex = 0;
					}
					else
					{
						cbSlaveIp.Text = sTargetIpLastSelected;
					}
				}
			}

			//RS422
			else if (cbNetworkType.SelectedIndex == 2)  //2: "RS422(MODBUS)" 
			{
				// RS422 uses the node ID box instead of an address list.
				stpNodeID.Width = 120;
				cbSlaveIp.Width = 0;
				cbSlaveIp.Items.Clear();
			}

			//MODULE
			else if (cbNetworkType.SelectedIndex == 3)      //3: "MODULE"
			{
				// The module has a single fixed address, taken from sModuleIP.
				cbSlaveIp.Width = 110;
				cbSlaveIp.Items.Clear();

				byte[] bytes = IPAddress.Parse(sModuleIP).GetAddressBytes();
				string sIpAddress = new IPAddress(bytes).ToString();
				cbSlaveIp.Items.Add(sIpAddress);
			}
			else
			{
				// USB and system servo use neither an address list nor the RS422 node box.
				cbSlaveIp.Width = 0;
				cbSlaveIp.Items.Clear();
			}

			// Registers node 0 with CommManager for the current family and an empty third
			// argument.
			pCommMgr.AddNodeObject(0, nDriveFamily, "");
		}

		private void OncbSlaveIp_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Items.Clear in VoidNetworkObject raises this event with an empty list, and the guard
			// ignores that case. A real pick updates both the target address and the remembered
			// selection.
			if ((sender as System.Windows.Controls.ComboBox).Items.Count == 0) return;
			sTargetIP = (sender as System.Windows.Controls.ComboBox).SelectedItem.ToString();
			sTargetIpLastSelected = sTargetIP;
		}

		private void OnNetworkType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Any change of network type resets the connection and the product list through
            // VoidNetworkObject.
            VoidNetworkObject();
		}

        private void OnProductType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Acts only when the closed dropdown holds a family different from ParserFile.DriveFamily.
        /// It stores the new family and product code, updates every panel, then resets the
        /// connection, database visibility and axis. The order matters because VoidNetworkObject
        /// filters products by the family already set here.
        /// </summary>
        private void cbProductType_DropDownClosed(object sender, EventArgs e)
        {
			if (ParserFile.DriveFamily == cbProductType.SelectedIndex) return;

			// No selection falls back to family 0.
			if (cbProductType.SelectedIndex < 0) nDriveFamily = 0;
			else nDriveFamily = cbProductType.SelectedIndex;

			this.pPopFaultList.selDriveFamily = Convert.ToUInt16(nDriveFamily);
			ParserFile.DriveFamily = Convert.ToUInt16(nDriveFamily);

			ComboBoxItem selectedItem = (ComboBoxItem)((cbProductType.SelectedItem as ComboBoxItem)); //update_23_02_27

			string sSelectedText = selectedItem.Content.ToString(); //update_23_02_27

			ParserFile.ProductCode = gConst.Dict_ProductType[sSelectedText]; //update_23_02_27

			for (int i = 0; i < pPanel.Length; i++)
			{
				pPanel[i].SetDriveFamily(ParserFile.DriveFamily);
			}

			// Reapplies the network restrictions. This may force a different product, in which
			// case VoidNetworkObject changes the family again.
			VoidNetworkObject();
					((PanelDataBaseModel)this.pPanel[1]).SetVisiableForDrive();

			// A family change always returns to axis 0 and index offset 0, since the new family
			// may have fewer axes.
			cbAxis.SelectedIndex = 0;

			msg.SetIndexOffset(0);

            //Update ProductTypeSelected
            pPopFaultList.selDriveFamily = Convert.ToUInt16(cbProductType.SelectedIndex);
        }

        //Set updated driver code from "Action 100" Action ! Change CombpBox ProductType
		private void SetCbproductType(DriveTypeEventArgs e) 
		{
			// Called through CommManager's evtGetDriveType with the drive type index and ESI index
			// it reports. It overrides the product selection, updates every panel, reloads the
			// trace and database object lists for that ESI index, and writes the family to the
			// registry.
			cbProductType.SelectedIndex = (int)e.DriveTypeIndex;
			nDriveFamily = cbProductType.SelectedIndex;
			this.pPopFaultList.selDriveFamily = (ushort)nDriveFamily;
			ParserFile.DriveFamily = (ushort)nDriveFamily;

            for (int i = 0; i < pPanel.Length; i++)
            {
                pPanel[i].SetDriveFamily(ParserFile.DriveFamily);
            }
			
			//Refresh Tab Panel
			((PanelTraceSciChart)this.pPanel[0]).RefreshDbase(pCommMgr.xmlParser.GetObjectList(e.ESIIndex));
			((PanelDataBaseModel)this.pPanel[1]).RefreshDbase(pCommMgr.xmlParser.GetObjectList(e.ESIIndex));

			((PanelDataBaseModel)this.pPanel[1]).SetVisiableForDrive();
            msg.SetIndexOffset(0);
            
            // Only this path and a successful Online_Click write DriveFamily. A family chosen by
            // hand in the dropdown is not written here.
            reg.Write("DriveFamily", Convert.ToInt32(nDriveFamily));

            DisplayOnlineState();
            cbAxis.SelectedIndex = 0;
        }

		/// <summary>
		/// Sets the baseline visibility that DisplayOnlineState trims per family. Most entries
		/// become visible; SMT calibration, index factory reset, drive life diagnosis and the axis
		/// selector start collapsed and are shown only by specific families.
		/// </summary>
		private void AllActiveMenu()
		{
			mnHeaderDrive.Visibility = Visibility.Visible;
			mnHeaderIO.Visibility = Visibility.Visible;
			mnHeaderProcedure.Visibility = Visibility.Visible;
			mnHeaderAdvanced.Visibility = Visibility.Visible;
			menuHeaderIndexer.Visibility = Visibility.Visible;
			mnFaultError.Visibility = Visibility.Visible;
			mnFaultList.Visibility = Visibility.Visible;
			mnAlarmReset.Visibility = Visibility.Visible;
			mnRibTabMonCycleMoni.Visibility = Visibility.Visible;
			mnDbGenParam.Visibility = Visibility.Visible;
			mnDbCiaDs402.Visibility = Visibility.Visible;
			mnParameterSave.Visibility = Visibility.Visible;
			mnSetupConfiguration.Visibility = Visibility.Visible;
			mnFactorySet.Visibility = Visibility.Visible;
			btRibTabMonCycleMoni.Visibility = Visibility.Visible;
			btBasicSetupMotorEnc.Visibility = Visibility.Visible;
			btBasicSetupGenConfig.Visibility = Visibility.Visible;
			btFaultError.Visibility = Visibility.Visible;
			btCtrlLoop.Visibility = Visibility.Visible;
			btDbObject.Visibility = Visibility.Visible;
			btIndexEdit.Visibility = Visibility.Visible;
			btIndexTest.Visibility = Visibility.Visible;
			btSave2EEPROM.Visibility = Visibility.Visible;
			stpQuickSetup.Visibility = Visibility.Visible;
			tbProcedure.Visibility = Visibility.Visible;
			btRibTabTorque.Visibility = Visibility.Visible;
			mnCtrlTorque.Visibility = Visibility.Visible;
			SeperateSMT.Visibility = Visibility.Collapsed;
			mnRibTabCalibSMT.Visibility = Visibility.Collapsed;
			mnIndexFactorySet.Visibility = Visibility.Collapsed;
			mnBasicSetupDriveLife.Visibility = Visibility.Collapsed;
			tbAxis.Visibility = Visibility.Collapsed;
		}

		private void DisplayOnlineState()
		{
			// The connection selectors are enabled exactly when the window is offline.
			cbNetworkType.IsEnabled = bIsOnline == true ? false : true;
			cbProductType.IsEnabled = bIsOnline == true ? false : true;
			cbSlaveIp.IsEnabled = bIsOnline == true ? false : true;
			stpNodeID.IsEnabled = bIsOnline == true ? false : true;

			AllActiveMenu();
			// Family-specific menus: indexer entries are hidden for families without an indexer,
			// and the axis selector lists one to four axes depending on the family. Family 19
			// keeps only a reduced menu set.
			switch (nDriveFamily)
			{
				case 0: //PDS
				case 1: //PDS-E
				case 5: //Inovance(MD 210)
				case 7: //KEB
				case 8: //Panasonic MINAS
				case 9: //Yaskawa Sigma 7
				case 11: //mltm2h
					// Families 0, 1, 5, 7, 8, 9 and 11 have no indexer, so its header and both
					// indexer buttons are hidden.
					menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					break;
				case 6:	//sGDHV6_eCAT
                        //Indexer
                        menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					//Calibration
					SeperateSMT.Visibility = Visibility.Visible; mnRibTabCalibSMT.Visibility = Visibility.Visible;
					break;
				// Families 2 and 10 lose torque control but gain index factory reset; family 10
				// also hides touch probe.
				case 2: //PDS_n&b
					btRibTabTorque.Visibility = Visibility.Collapsed;
					mnCtrlTorque.Visibility = Visibility.Collapsed;
					mnIndexFactorySet.Visibility = Visibility.Visible;
					break;
				case 10: //LTMDPHS
					btRibTabTorque.Visibility = Visibility.Collapsed;
					mnCtrlTorque.Visibility = Visibility.Collapsed;
					mnRibTabProcTouchProbe.Visibility = Visibility.Collapsed;
					mnIndexFactorySet.Visibility = Visibility.Visible;
					break;
				case 12:    //L7N-H_eCAT
					menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
                    mnBasicSetupDriveLife.Visibility = Visibility.Visible;
                    break;
				// Family 19 hides nearly all drive, IO, procedure, fault and save entries and
				// keeps monitoring and drive life diagnosis.
				case 19://SM-BLNB
					btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					mnHeaderDrive.Visibility = Visibility.Collapsed;
					mnHeaderIO.Visibility = Visibility.Collapsed;
					mnHeaderProcedure.Visibility = Visibility.Collapsed;
					mnHeaderAdvanced.Visibility = Visibility.Collapsed;
					menuHeaderIndexer.Visibility = Visibility.Collapsed;
					mnFaultError.Visibility = Visibility.Collapsed;
					mnFaultList.Visibility = Visibility.Collapsed;
					mnAlarmReset.Visibility = Visibility.Collapsed;
					mnDbGenParam.Visibility = Visibility.Collapsed;
					mnDbCiaDs402.Visibility = Visibility.Collapsed;
					mnParameterSave.Visibility = Visibility.Collapsed;
					mnSetupConfiguration.Visibility = Visibility.Collapsed;
					mnFactorySet.Visibility = Visibility.Collapsed;
					btBasicSetupMotorEnc.Visibility = Visibility.Collapsed;
					btBasicSetupGenConfig.Visibility = Visibility.Collapsed;
					btFaultError.Visibility = Visibility.Collapsed;
					btCtrlLoop.Visibility = Visibility.Collapsed;
					btIndexEdit.Visibility = Visibility.Collapsed;
					btSave2EEPROM.Visibility = Visibility.Collapsed;
					stpQuickSetup.Visibility = Visibility.Collapsed;
					tbProcedure.Visibility = Visibility.Collapsed;
					mnBasicSetupDriveLife.Visibility = Visibility.Visible;
					break;
				// Family 16 shows the axis selector with only axis 0 available.
				case 16:    //L7F_eCAT
                    //Indexer
                    menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					//Axis selector
					tbAxis.Visibility = Visibility.Visible;
					mnBasicSetupDriveLife.Visibility = Visibility.Visible;
					//Disable Not Avaliable Axis
					((ComboBoxItem)cbAxis.Items[0]).Visibility = Visibility.Visible;
					ComboBoxItem cb0Axis1 = (ComboBoxItem)cbAxis.Items[1];
					ComboBoxItem cb0Axis2 = (ComboBoxItem)cbAxis.Items[2];
					ComboBoxItem cb0Axis3 = (ComboBoxItem)cbAxis.Items[3];
					cb0Axis3.Visibility = Visibility.Collapsed;
					cb0Axis2.Visibility = Visibility.Collapsed;
					cb0Axis1.Visibility = Visibility.Collapsed;
					break;
				// Families 4, 13 and 17 show two axes (items 0 and 1). They need cbAxis to contain
				// at least four items for the casts.
				case 4:     //L7N-H_SMARTStep
                case 13: //L7NA_SMARTStep Manipulate state visibility
                case 17://XB3H_SMARTStep
                    menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					tbAxis.Visibility = mnBasicSetupDriveLife.Visibility = Visibility.Visible;
					ComboBoxItem cbeAxis0SMT = (ComboBoxItem)cbAxis.Items[0];
					ComboBoxItem cbeAxis1SMT = (ComboBoxItem)cbAxis.Items[1];
					cbeAxis0SMT.Visibility = cbeAxis1SMT.Visibility = Visibility.Visible;
					//Disable Not Avaliable Axis
					ComboBoxItem cbAxis2 = (ComboBoxItem)cbAxis.Items[2];
					ComboBoxItem cbAxis3 = (ComboBoxItem)cbAxis.Items[3];
					cbAxis3.Visibility = cbAxis2.Visibility = Visibility.Collapsed;
					break;
				// Families 14 and 18 show three axes; family 15 below shows all four and also
				// hides the analog IO menus.
				case 14:// L7P
                case 18:// SMBL2(N)
                    menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					tbAxis.Visibility = mnBasicSetupDriveLife.Visibility = Visibility.Visible;
					ComboBoxItem cb1Axis0SMT = (ComboBoxItem)cbAxis.Items[0];
					ComboBoxItem cb1Axis1SMT = (ComboBoxItem)cbAxis.Items[1];
					ComboBoxItem cb1Axis2SMT = (ComboBoxItem)cbAxis.Items[2];
					cb1Axis2SMT.Visibility = cb1Axis1SMT.Visibility = cb1Axis0SMT.Visibility = Visibility.Visible;
					ComboBoxItem cb1Axis3 = (ComboBoxItem)cbAxis.Items[3];
					cb1Axis3.Visibility = Visibility.Collapsed;
					break;
				case 15:// L7S
					menuHeaderIndexer.Visibility = btIndexEdit.Visibility = btIndexTest.Visibility = Visibility.Collapsed;
					mnCtrlAnalogInput.Visibility = mnCtrlAnalogOutput.Visibility = Visibility.Collapsed;
					tbAxis.Visibility = mnBasicSetupDriveLife.Visibility = Visibility.Visible;
					ComboBoxItem cb2Axis0SMT = (ComboBoxItem)cbAxis.Items[0];
					ComboBoxItem cb2Axis1SMT = (ComboBoxItem)cbAxis.Items[1];
					ComboBoxItem cb2Axis2SMT = (ComboBoxItem)cbAxis.Items[2];
					ComboBoxItem cb2Axis3SMT = (ComboBoxItem)cbAxis.Items[3];
					cb2Axis3SMT.Visibility = cb2Axis2SMT.Visibility = cb2Axis1SMT.Visibility = cb2Axis0SMT.Visibility = Visibility.Visible;
					break;
                case 3: //LMS
                    mnIndexFactorySet.Visibility = Visibility.Visible;
                    break;
                default:
					break;
			}

			// Online: the button switches to the disconnect icon, the static connection flag is
			// set, and the drive info and trace panels are entered. Offline: the connect icon is
			// shown and only drive info is exited.
			if (bIsOnline)
			{
				Uri iconUri = new Uri("pack://application:,,,/Images/DisConnect.png", UriKind.RelativeOrAbsolute);
				imgBtnOnline.Source = new BitmapImage(iconUri);
				imgBtnOnline.ToolTip = "Online to Offline";
				CommManager.IsConnection = true;
				pDriveInfo.EnterPanel();
				tracedata1.EnterPanel();
			}
			else
			{
				Uri iconUri = new Uri("pack://application:,,,/Images/Connect.png", UriKind.RelativeOrAbsolute);
				imgBtnOnline.Source = new BitmapImage(iconUri);
				imgBtnOnline.ToolTip = "Offline to Online";
				CommManager.IsConnection = false;
				pDriveInfo.ExitPanel();
			}
		}

		private void btOnline_Click(object sender, RoutedEventArgs e)
		{
			Online_Click();
		}

		/// <summary>
		/// Toggles the connection. Disconnecting resets the network state, clears the wizard and
		/// database online flags and shows the chart. Connecting checks the target address, opens
		/// the channel type given by nHwNetSelected, and stores the network and family only on
		/// success. DisplayOnlineState runs at the end except after the address error return.
		/// </summary>
		public void Online_Click()
		{
			if (bIsOnline)
			{
				// VoidNetworkObject already closes the channel and clears bIsOnline; the following
				// lines also reset the wizard and database panels.
				VoidNetworkObject();
				bIsOnline = false;
				WizardGlobalVar.Connection = false;
				((PanelDataBaseModel)this.pPanel[1]).SetOnlineStatus(false);
				((PanelWizardMain)this.pPanel[2]).SetOnlineStatus(false);
				pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
				TwoDimensionGraph();
			}
			else
			{
				if ((nHwNetSelected == 1 || nHwNetSelected == 3) && sTargetIP.Length < 7)   //nHwNetSelected : 1:"EtherCAT" 3:"MODULE"
				{
					switch (sCulture)
					{
						case "ko-KR":
							MessageBox.Show("대상 IP 주소가 잘못되었습니다. (IP=" + sTargetIP + ")");
							break;
						case "zh-CN":
							MessageBox.Show("对象IP地址有误. (IP=" + sTargetIP + ")");
							break;
						case "en-US":
						default:
							MessageBox.Show("Target IP Address is invalid (IP=" + sTargetIP + ")");
							break;
					}
					return;
				}

				((PanelDataBaseModel)this.pPanel[1]).SetOnlineStatus(true);
				// The database panel is marked online before the attempt, and its flag is replaced
				// by the result afterwards. If CommManager already reports the channel online,
				// only a message is shown.
				if (!pCommMgr.IsOnline(nHwNetSelected))
				{
					ModifyRegistry registry = new ModifyRegistry();
					registry.SubKey += "\\Setup";

					switch (nHwNetSelected)
					{
						case 0: //USB
							bIsOnline = pCommMgr.ONLINE_USB(nHwNetSelected, nDriveFamily);
							break;
						case 1: //EtherCAT
							bIsOnline = pCommMgr.ONLINE_ENET(nHwNetSelected, nDriveFamily, sLocalIP, sTargetIP);
							break;
						case 2:     //MODBUS
							// An empty stored node ID counts as a failed connection without
							// calling CommManager.
							string sRS422 = registry.Read("RS422NodeID");
							if (string.IsNullOrEmpty(sRS422))
							{
								bIsOnline = false;
							}
							else
							{
								bIsOnline = pCommMgr.ONLINE_MODBUS(nHwNetSelected, nDriveFamily, sRS422);
							}
							break;
						case 3:     //MODULE(Ethernet:TCP)
							bIsOnline = pCommMgr.ONLINE_ENET_TCP(nHwNetSelected, nDriveFamily, sModuleIP, sModulePort);
							break;
					}

					// The wizard and database panels follow the result of the connect attempt.
					WizardGlobalVar.Connection = bIsOnline;
					((PanelWizardMain)this.pPanel[2]).SetOnlineStatus(bIsOnline);
					((PanelDataBaseModel)this.pPanel[1]).SetOnlineStatus(bIsOnline);

					// Writes the choice only after success, so the constructor restores the last
					// network and family that actually connected.
					if (bIsOnline) //update_22_01_28
					{
						registry.Write("NetSelect", nHwNetSelected);
						registry.Write("DriveFamily", nDriveFamily);
					}
				}
				else
				{
					switch (sCulture)
					{
						case "ko-KR":
							MessageBox.Show("통신 연결 상태입니다!");
							break;
						case "zh-CN":
							MessageBox.Show("通信已连接.");
							break;
						case "en-US":
						default:
							MessageBox.Show("Previous connection status is online!");
							break;
					}
				}
			}
			DisplayOnlineState();
		}

		/// <summary>
		/// Merges the string resources for ParserFile.Culture, with any unknown culture falling
		/// back to the English file. Each call adds another dictionary, and WPF resolves keys from
		/// the last merged one first.
		/// </summary>
		private void SetLanguageDictionary()
		{
			ResourceDictionary dict = new ResourceDictionary();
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
			this.Resources.MergedDictionaries.Add(dict);
		}

		/// <summary>
		/// Asks for confirmation, maps the sender's Name to a culture (anything other than Korean
		/// or Chinese becomes en-US), closes the channel, writes the Culture registry value and
		/// ends the process.
		/// </summary>
		private void SelLanguage_Click(object sender, RoutedEventArgs e)
		{
			string sLocale = null;
			SlaveElement se = new SlaveElement();

			ModifyRegistry registry = new ModifyRegistry();
			registry.SubKey += "\\Setup";

			MessageBoxResult result = MessageBoxResult.None;
			switch (ParserFile.Culture)
			{
				case "ko-KR":
					result = MessageBox.Show("언어 변경을 위해 프로그램을 재시작 해주십시오. \n\r 확인 시 자동으로 종료됩니다.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
					break;
				case "zh-CN":
					result = MessageBox.Show("为变更语言请重新启动软件，确认会自动关闭.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
					break;
				case "en-US":
				default:
					result = MessageBox.Show("Please restart the program to change the language.\n\r It will be closed automatically when checking.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
					break;
			}

			if (result == MessageBoxResult.Yes)
			{
				switch (((MenuItem)sender).Name)
				{
					case "Korean":
						sLocale = ParserFile.Culture = "ko-KR";
						break;
					case "Chinese":
						sLocale = ParserFile.Culture = "zh-CN";
						break;
					case "English":
					default:
						sLocale = ParserFile.Culture = "en-US";
						break;
				}

				SetLanguageDictionary();
				// The channel is closed before the process ends so the drive connection is not
				// left open.
				pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
				registry.Write("Culture", sLocale);

				Environment.Exit(0);
				System.Diagnostics.Process.GetCurrentProcess().Kill();
                this.Close();
            }
		}
		/// <summary>
		/// Hidden unlock: a right-click with Alt held and a Yes answer shows the factory setting
		/// menu, the windowing checkbox and the auto connect panel. The module setting entry
		/// appears only for family 11. The second dialog's answer does not change the outcome.
		/// </summary>
		private void Image_MouseRightButtonUp_1(object sender, MouseButtonEventArgs e)
		{
			if (Keyboard.Modifiers == ModifierKeys.Alt)
			{
				MessageBoxResult result = MessageBoxResult.None;
				switch (ParserFile.Culture)
				{
					case "ko-KR":
						result = MessageBox.Show("Factory Setting 기능을 활성화 하시겠습니까?", "확인", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						break;
					case "zh-CN":
						result = MessageBox.Show("是否要启用出厂设置功能？", "确认", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						break;
					case "en-US":
					default:
						result = MessageBox.Show("Do you want to enable the Factory Setting function?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
						break;
				}

				if (result == MessageBoxResult.Yes)
				{
					switch (ParserFile.Culture)
					{
						case "ko-KR":
							MessageBox.Show("Factory Setting 기능을 활성화합니다.", "확인", MessageBoxButton.OK, MessageBoxImage.Warning);
							break;
						case "zh-CN":
							result = MessageBox.Show("激活出厂设置功能", "确认", MessageBoxButton.YesNo, MessageBoxImage.Warning);
							break;
						case "en-US":
						default:
							result = MessageBox.Show("Activates the Factory Setting function.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);
							break;
					}
					if (nDriveFamily == 11)
					{
						mnRibTabModuleSet.Visibility = Visibility.Visible;
						SeperateLMS.Visibility = Visibility.Visible;
					}

					SeperateFactory.Visibility = Visibility.Visible;
                    mnRibTabFactorySet.Visibility = Visibility.Visible;
					tracedata1.chKWindowing.Visibility = Visibility.Visible;
					stpAutoConn.Visibility = Visibility.Visible;
				}
			}
		}
		/// <summary>
		/// The menu header text is both the theme name given to the chart and the value stored
		/// under chartTheme.
		/// </summary>
		private void mnChartTheme1_Click(object sender, RoutedEventArgs e)
		{
			ModifyRegistry reg = new ModifyRegistry();

			reg.SubKey += "\\Setup";

			MenuItem item = (MenuItem)sender;

			string sChartTheme = item.Header.ToString();

			this.tracedata1.changeChartTheme(sChartTheme);
			reg.Write("chartTheme", sChartTheme);
		}

        /// <summary>
        /// Updates the static axis and the protocol index offset, then tells every panel the new
        /// axis index and label. The queue is cleared last so that no queued request made for the
        /// old axis is sent with the new offset.
        /// </summary>
        private void cbAxis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			string sSelAxis = ((ComboBoxItem)cbAxis.SelectedItem).Content.ToString();
			Selected_Axis = Convert.ToUInt16(cbAxis.SelectedIndex);
            msg.SetIndexOffset(Convert.ToUInt16(cbAxis.SelectedIndex));

            for (int i = 0; i < pPanel.Length; i++)
            {
                pPanel[i].SetDriveAxis(Convert.ToUInt16(cbAxis.SelectedIndex), sSelAxis);
            }
            msg.ClearAllQueue(); //reset ClearQueue
        }

        /// <summary>
        /// Writes 0 to DisableHWAcceleration to enable acceleration; the disable item writes 1.
        /// </summary>
        private void mnEnabledHWAcc_Click(object sender, RoutedEventArgs e)
		{
			ChangeHWAccelreg(0);
		}

		private void mnDisabledHWAcc_Click(object sender, RoutedEventArgs e)
		{
			ChangeHWAccelreg(1);
		}

		/// <summary>
		/// A stored 1 highlights the disabled item. Any other value, including 0 or a missing
		/// entry, highlights the enabled item. The raw value is returned.
		/// </summary>
		private int CheckHWAccelregister()
		{
			int nReadreg = reg.ReadHWAccel("DisableHWAcceleration");

			switch (nReadreg)
			{
				case 1:
					mnEnabledHWAcc.Background = Brushes.LightGray;
					mnDisabledHWAcc.Background = Brushes.LightGreen;
					break;

				case 0:

				default:
					mnEnabledHWAcc.Background = Brushes.LightGreen;
					mnDisabledHWAcc.Background = Brushes.LightGray;
					break;
			}

			return nReadreg;
		}

		/// <summary>
		/// After writing, the menu colors are refreshed from the registry, so they show what was
		/// actually stored. The restart prompt appears only if the write reported success.
		/// </summary>
		private void ChangeHWAccelreg(int val)
		{
			bool nWritereg = reg.WriteHWAccel("DisableHWAcceleration", val);

			CheckHWAccelregister();

			MessageBoxResult result = MessageBoxResult.None;
			if (nWritereg)
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("설정 변경을 위해 프로그램을 재시작 해주십시오.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Information);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("请重新启动软件以更改设置.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Information);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("Please restart the program to change the setting.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Information);
                        break;
                }
            }
		}

		/// <summary>
		/// A changed node ID goes straight to ParserFile.SysServoNode as a 16-bit value. Unlike the
		/// RS422 node, it is not written to the registry here.
		/// </summary>
		private void txtNodeID_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtNodeID.IsChanged())
			{
				ParserFile.SysServoNode = txtNodeID.oprVal.DATA16;
			}
		}

		private bool ValidateIP(string ip) 
		{
			// Check for IPv4 format (contains dots)
			return ip.Count(c => c == '.') == 3;
		}

        /// <summary>
        /// Checking the box turns automatic model search off by setting CheckSerachModel to false.
        /// </summary>
        private void ChkAutoSearchModel_Checked(object sender, RoutedEventArgs e)
        {
			ParserFile.CheckSerachModel = false;
        }

        private void ChkAutoSearchModel_Unchecked(object sender, RoutedEventArgs e)
        {
			ParserFile.CheckSerachModel = true;
        }

		/// <summary>
		/// The changed RS422 node ID is written to the registry right away, where Online_Click and
		/// SoftwareReset_Click read it when they open a Modbus connection.
		/// </summary>
		private void txtRS422NodeID_KeyDown(object sender, KeyEventArgs e)
        {
			if(txtRS422NodeID.IsChanged())
            {
				reg.Write("RS422NodeID",txtRS422NodeID.tb.Text);            
            }
        }
    }
}
