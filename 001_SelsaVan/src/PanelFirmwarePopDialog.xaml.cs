/*
 * Runs a firmware dialog that reads three object entries from the drive, shows version text from
 * replies to the third, and can hand off to an external upgrade program. Reads are sent through
 * the BaseProtocol instance when the panel is entered or shown. Replies come in through
 * AddtoQueue, which drains the receive queue under its lock and passes each frame to
 * CheckFrameUsb. Closing only hides the window unless SetKillWindow(true) was called first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Media.Effects;
using static SelsaVan.BaseProtocol;

namespace SelsaVan
{
    public partial class PanelFirmwarePopDialog : Window, IPanel
    {
        public event EventHandler evtCloseUSBConnection;
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public Byte SubIdx;
            public UInt16 Lenght; 
        }
        /// <summary>
        /// This table drives ReadParameters, CheckFrameUsb and isObjectListed. Its order matters,
        /// because CheckFrameUsb reads the version text only from replies to the third entry.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData  = new _OBJECT_TUNINNG_[3];
        BaseProtocol msg = new BaseProtocol();
        private bool isKillingWindow = false;
        private bool isActive;
        
        String sFileNameFw = "";
        UInt16  nDrvFamily = 0;


        public PanelFirmwarePopDialog()
        {
            InitializeComponent();
            SetLanguageDictionary();


            vectData[0] = new _OBJECT_TUNINNG_() { Index = (ushort)0x1008, SubIdx = 0, Lenght = 11 };
            vectData[1] = new _OBJECT_TUNINNG_() { Index = (ushort)0x1009, SubIdx = 0, Lenght = 6 };
            vectData[2] = new _OBJECT_TUNINNG_() { Index = (ushort)0x100a, SubIdx = 0, Lenght = 6 };
        }

        /// <summary>
        /// ExitPanel runs on every close attempt. The close is cancelled and the window only hidden
        /// unless SetKillWindow(true) was called, so the same instance can be shown again.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ExitPanel();
            this.Hide();
            if (isKillingWindow == false)
                e.Cancel = true;
            else
                e.Cancel = false;
        }


        #region UI

        private void btOpenFile_Click(object sender, RoutedEventArgs e)
        {
        }


        private void btStartDownload_Click(object sender, RoutedEventArgs e)
        {
            // Listeners release the USB connection before the external program starts. The Close
            // call below goes through Window_Closing, so by default the dialog is hidden, not
            // destroyed.
            if (this.evtCloseUSBConnection != null)
            {
                this.evtCloseUSBConnection(sender, e);
            }
            Process.Start("firmwareUpgrade.exe");
            this.Close();
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }


        #endregion UI


        #region Common Functions


        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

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
            // Index and length go through SWAP16 before they are compared with the table values.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            Byte SubIdx = frame.sd.SubIndex;
            UInt16 Len = msg.SWAP16(frame.sd.NumberofBytes);

            // Only frames whose ProtocolCtrl is zero are handled. A reply for the third entry
            // fills the version text through GetNameFromSdo with the swapped length. Other matches
            // leave the display unchanged.
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                if (Index == vectData[0].Index)
                {
                }
                else if (Index == vectData[1].Index)
                {
                }
                else if (Index == vectData[2].Index)
                {
                    txtCurrentSwVersion.Text = GetNameFromSdo(frame, Len);
                }
                else if (Index == 0x2613)
                {
                }
            }
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        private void ClearParameters()
        {
            txtCurrentSwVersion.Text = "";
        }

        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        public void StopCommandAndHidePanel() { }
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        // Faz refresh dos controles desse painel
        public void UpdateChartData()
        {

            // The lock is held while the receive queue is emptied, so frames are handled one at a
            // time in arrival order.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        #endregion

        #region Communication Functions
        public void EnterPanel()
        {
            isActive = true;

            // The old version text is cleared before the new reads go out, so a stale value is not
            // left on screen until the reply arrives.
            ClearParameters();
            ReadParameters();

        }

        public void ExitPanel()
        {
            isActive = false;
        }

        public bool isObjectListed(UInt16 index)
        {
            // For example, 0x1009 matches the second entry and returns true. 0x2613 returns false
            // because it is not in the table, even though CheckFrameUsb has a branch for it.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }
        #endregion

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
        }

        // Nothing on this dialog depends on the drive family.
        public void SetVisiableForDrive()
        {
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public void SetKillWindow(Boolean value)
        {
            isKillingWindow = value;
        }

        private void SetLanguageDictionary()
        {
            ResourceDictionary langRd = new ResourceDictionary();
            // Korean and Simplified Chinese get their own string files. Any other culture falls
            // back to StringResources.xaml.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    langRd.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    langRd.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                default:
                    langRd.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(langRd);
        }
    }
}
