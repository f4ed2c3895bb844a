/*
 * Shows the link settings stored under the registry key Setup and lets the user edit them.
 * EnterPanel calls ShowCmdPanel, which calls ReadSettings, so the boxes are refilled from the
 * registry each time the panel is entered. OK writes all eleven values and then closes.
 * Window_Closing runs ExitPanel and hides the window, so one instance can be shown again. The
 * IPanel members keep a BaseProtocol queue only so the dialog can be driven like the other panels;
 * no frame is decoded.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Utility.ModifyRegistry;

namespace SelsaVan
{
    /// <summary>
    /// Setup > Configuration: edits the link settings kept under the registry key Setup, which
    /// MainWindow, EthernetUdp and Modbusx read when they (re)connect. OK writes them, Cancel
    /// leaves them; closing only hides the window unless SetKillWindow(true) was called.
    /// </summary>
    public partial class PanelSetupConfigDialog : Window, IPanel
    {
        /// <summary>
        /// Set by CommManager when a link opens or closes.
        /// </summary>
        public bool isOnline = false;

        private BaseProtocol msg = new BaseProtocol();
        private bool isActive = false;
        private bool isKillingWindow = false;
        private ushort nDrvFamily = 0;

        public PanelSetupConfigDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancelling the close keeps the Window object usable, so it can be shown again. Once
        /// SetKillWindow(true) has been called, the close goes through, and WPF does not allow a
        /// closed window to be shown again.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            ExitPanel();
            this.Hide();
            if (isKillingWindow == false)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        /// <summary>
        /// Fills the boxes from the registry. A value never written shows the default the reader
        /// of that value uses.
        /// </summary>
        private void ReadSettings()
        {
            // Appending "\\Setup" to ModifyRegistry's SubKey points reads at the Setup key under
            // its base key. btSave_Click builds the same path, so both sides see the same values.
            ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey += "\\Setup";

            txtLocalIp.Text = reg.Read("LocalIp");
            txtDriveIp.Text = reg.Read("DriveIp");
            txtGateway.Text = reg.Read("Gateway");
            txtSubnetMask.Text = reg.Read("SubnetMask");
            txtSlaveCount.Text = reg.Read("SlaveCount");
            // EthernetUdp takes anything but "False" or "0", a missing value too, as an external master.
            chkUseExtMaster.IsChecked = !(reg.Read("UseExtMaster") == "False" || reg.Read("UseExtMaster") == "0");
            txtModuleIP.Text = reg.Read("ModuleIP");
            txtModulePort.Text = reg.Read("ModulePort");
            txtRS422NodeID.Text = reg.Read("RS422NodeID");

            cbxRS422Port.Items.Clear();
            // The port list is rebuilt from the ports present at this moment.
            foreach (string sPort in SerialPort.GetPortNames())
                cbxRS422Port.Items.Add(sPort);
            // A null or empty stored port or baud rate falls back to Modbusx.DefaultPortName or
            // Modbusx.DefaultBaudRate.
            cbxRS422Port.Text = string.IsNullOrEmpty(reg.Read("RS422Port")) ? Modbusx.DefaultPortName : reg.Read("RS422Port");
            cbxRS422BaudRate.Text = string.IsNullOrEmpty(reg.Read("RS422BaudRate")) ? Modbusx.DefaultBaudRate : reg.Read("RS422BaudRate");

            // The note text follows the same culture rule as the other panels: Korean, Chinese, or
            // English for any other value.
            switch (ParserFile.Culture)
            {
                case "ko-KR": tbNote.Text = MessageCollection.SetupConfigClose_kr; break;
                case "zh-CN": tbNote.Text = MessageCollection.SetupConfigClose_ch; break;
                default: tbNote.Text = MessageCollection.SetupConfigClose_en; break;
            }
            // The note matters only while a drive is connected.
            tbNote.Visibility = isOnline ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Writes every box back, even unchanged or blank ones, then calls Close, which passes
        /// through Window_Closing and so hides the window.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey += "\\Setup";

            reg.Write("LocalIp", txtLocalIp.Text);
            reg.Write("DriveIp", txtDriveIp.Text);
            reg.Write("Gateway", txtGateway.Text);
            reg.Write("SubnetMask", txtSubnetMask.Text);
            reg.Write("SlaveCount", txtSlaveCount.Text);
            // An undetermined IsChecked (null) is saved as "False", the same as unchecked.
            reg.Write("UseExtMaster", chkUseExtMaster.IsChecked == true ? "True" : "False");
            reg.Write("ModuleIP", txtModuleIP.Text);
            reg.Write("ModulePort", txtModulePort.Text);
            reg.Write("RS422NodeID", txtRS422NodeID.Text);
            reg.Write("RS422Port", cbxRS422Port.Text);
            reg.Write("RS422BaudRate", cbxRS422BaudRate.Text);

            this.Close();
        }

        /// <summary>
        /// Closes without writing anything. Edits left in the boxes are replaced the next time
        /// ReadSettings runs.
        /// </summary>
        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }

        #region IPanel (no drive object: the settings live in the registry)

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Frames drained here are dropped, since CheckFrameUsb does nothing. Draining still keeps
        /// msg's receive queue from growing.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
        }

        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadSettings();
        }

        public void EnterPanel()
        {
            isActive = true;
            ShowCmdPanel();
        }

        public void ExitPanel()
        {
            isActive = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(ushort index)
        {
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
        }

        public void SetVisiableForDrive()
        {
        }

        #endregion
    }
}
