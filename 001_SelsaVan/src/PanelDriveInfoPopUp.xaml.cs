/*
 * Drives a popup window that reads identity and version objects from one drive and shows them in
 * text boxes. Reads are queued on a BaseProtocol instance as SDO requests for the index/subindex
 * pairs in vectData. The host hands replies back through AddtoQueue, which passes each frame to
 * msg and at once drains msg's receive queue through CheckFrameUsb. CheckFrameUsb removes the
 * per-axis index offset set by SetDriveAxis and fills the matching text box. For the drive
 * information object it also sets the trace window's sampling cycle and warns when the model does
 * not fit the family set by SetDriveFamily. SetPanel must run before that reply arrives, because
 * the reply uses the trace window SetPanel stores.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

using Microsoft.Win32;
using System.Timers;
using System.Windows.Media.Animation;
using static SelsaVan.BaseProtocol;

namespace SelsaVan
{
    /// <summary>
    /// PanelDriveInfoPopUp.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelDriveInfoPopUp : Window, IPanel
    {
        bool isActive = false;
        BaseProtocol msg = new BaseProtocol();
        System.Timers.Timer timerReadParam = new System.Timers.Timer(2000);
        /// <summary>
        /// Eight objects read by ReadParameters and the timer; CheckFrameUsb has a case for every
        /// index except 4105.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[8];

        /// <summary>
        /// While false, closing the window only hides it; SetKillWindow(true) lets it really close.
        /// </summary>
        private bool isKillingWindow = false;
        /// <summary>
        /// Family number set by SetDriveFamily. CheckFrameUsb compares it with the model prefix,
        /// and EnterPanel compares it with 10 to choose the label text.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Per-axis offset equal to numAxis times 0x800, subtracted from indexes at or above
        /// 0x2000.
        /// </summary>
        private ushort IdxOffset = 0;

        private PanelTraceSciChart traceWnd;

        private IPanel[] pPanel = new IPanel[42];
        /// <summary>
        /// Copies the given panels in order and takes slot 0 as the trace window. Element 0 must be
        /// a PanelTraceSciChart or the cast throws, and more than 42 elements overrun pPanel.
        /// </summary>
        public void SetPanel(IPanel[] PanelAutomation)
        {
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
            }
            traceWnd = (PanelTraceSciChart)pPanel[0];
        }

        public PanelDriveInfoPopUp()
        {
            InitializeComponent();
            SetLanguageDictionary();
            Closing += new CancelEventHandler(Window_Closing);
            // Replaces the 2000 ms timer from the field initializer with one using the default 100
            // ms interval, and leaves it stopped until EnableTimer starts it.
            timerReadParam = new System.Timers.Timer();
            //Hook up the Elapsed event for the timer. 
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Enabled = false;

            // In hex the indices are 0x1008, 0x1009, 0x100A, 0x2613, 0x2611, 0x2003, 0x2610 and
            // 0x240D. The last five are at or above 0x2000 and are therefore shifted per axis.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 4104;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 11;

            vectData[1] = new _OBJECT_TUNINNG_ ();
            vectData[1].Index = 4105;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 6;

            vectData[2] = new _OBJECT_TUNINNG_ ();
            vectData[2].Index = 4106;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 6;

            vectData[3] = new _OBJECT_TUNINNG_ ();
            vectData[3].Index = 9747;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 6;

            vectData[4] = new _OBJECT_TUNINNG_ ();
            vectData[4].Index = 9745;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 6;

            vectData[5] = new _OBJECT_TUNINNG_ ();
            vectData[5].Index = 8195;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;

            vectData[6] = new _OBJECT_TUNINNG_ ();
            vectData[6].Index = 9744;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 2;

            vectData[7] = new _OBJECT_TUNINNG_ ();
            vectData[7].Index = 9229;
            vectData[7].SubIdx = 0;
            vectData[7].Lenght = 2;

        }


        /// <summary>
        /// Queues new reads only while msg's send queue is empty, so requests don't stack up behind
        /// unanswered ones. The loop stops before the last entry, so 9229 is not polled, and it
        /// uses ReadSdoDWord where ReadParameters uses ReadSdoWord.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() < 1)
            {
                for (int i = 0; i < vectData.Length - 1; i++ )
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        private void EnableTimer()
        {
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }
        /// <summary>
        /// ExitPanel calls this, so hiding or closing the panel stops polling.
        /// </summary>
        private void DisableTimer()
        {
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }

       /// <summary>
       /// Runs ExitPanel and hides the window, then cancels the close unless SetKillWindow(true)
       /// was called, so the same window can be shown again.
       /// </summary>
       private void Window_Closing(object sender, CancelEventArgs e)
        {
            ExitPanel();
            Hide();
            if (!isKillingWindow)
                e.Cancel = true;
            else
                e.Cancel = false;
        }
        /// <summary>
        /// On Enter, writes the name to object 9229 if it has at most 16 characters; longer text is
        /// dropped without a message, unlike in SaveEEPROM_Click.
        /// </summary>
        private void txtUserDrvName_KeyDown(object sender, KeyEventArgs e)
        {
            
            if (e.Key == Key.Return)
            {
                char [] result = txtUserDrvName.Text.ToCharArray();
                if (result.Length <= 16)
                {
                    msg.WriteSdoArrByte(9229, 0, result);
                }
            }
            
        }

        /// <summary>
        /// Brackets the name write to 9229 between writing 1 and then 0 to object 9230, with a 500
        /// ms wait after the first write that blocks the window.
        /// </summary>
        private void SaveEEPROM_Click(object sender, RoutedEventArgs e)
        {
            
            char[] result = txtUserDrvName.Text.ToCharArray();
            if (result.Length <= 16)
            {
                msg.WriteSdoWord(9230, 0, 1);
                Thread. Sleep(500);
                msg.WriteSdoArrByte(9229, 0, result);
                msg.WriteSdoWord(9230, 0, 0);
            }
            else
            {
                switch (ParserFile.Culture)
                {
                    case "ko-KR":  System.Windows.MessageBox.Show("드라이브 명 길이 제한 : 16자 제한!"); break;
                    case "zh-CN":  System.Windows.MessageBox.Show("驱动器名称限制：16字!"); break;
                    default:    System.Windows.MessageBox.Show("Name Too Long : limit 16 chars!"); break;
                }
            }

        }

        #region callback functions
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// After handing the frame to msg, processes every reply msg has queued, so the text boxes
        /// change within this call.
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
            // Index and byte count pass through msg.SWAP16, while the one-byte subindex is used as
            // received.
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            ushort datasize = msg.SWAP16(frame.sd.NumberofBytes);
            // Removes the axis offset so that all axes match the same case labels. For example,
            // axis 1 sends 0x2803, which maps back to 0x2003. Indexes below 0x2000, such as
            // 0x1008 (4104), are never shifted.
            if (idx >= 0x2000)
                idx = (ushort)(idx - IdxOffset);

            // Only frames with ProtocolCtrl equal to 0 update the window.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (idx)
                {
                    case 4104:
                        // The first three characters of the returned name pick the model family;
                        // for example, "L7NxA004" gives "L7N".
                        txtDrvInfo.Text = GetNameFromSdo(frame, datasize);
                    	
                        {
                            string desc = txtDrvInfo.Text.Substring(0, 3);
                            if (desc == "L7N" || desc == "L7P" || desc == "iX7")
                            {
                                // The four-character rating code starts at a different offset for
                                // each family: 4 for L7N, 5 for iX7 and 3 for L7P. For "L7NxA004",
                                // Substring(4, 4) is "A004", which sets nCycle to 8.
                                string num;
                                if (desc == "L7N")
                                {
                                    num = txtDrvInfo.Text.Substring(4, 4);
                                }else if (desc == "iX7")
                                {
                                    num = txtDrvInfo.Text.Substring(5, 4);
                                }
                                else
                                {
                                    num = txtDrvInfo.Text.Substring(3, 4);
                                }
                                // A ratings up to A035 use cycle 8, and B010 to B035 use 6. The
                                // larger A and B ratings use 5, and any other code falls back to
                                // 8.
                                switch (num)
                                {
                                    case "A001":
                                    case "A002":
                                    case "A004":
                                    case "A008":
                                    case "A010":
                                    case "A020":
                                    case "A035":
                                        traceWnd.nCycle = 8;
                                        break;
                                    case "B010":
                                    case "B020":
                                    case "B035":
                                        traceWnd.nCycle = 6;
                                        break;
                                    case "A050":
                                    case "A075":
                                    case "A150":
                                    case "B050":
                                    case "B075":
                                    case "B150":
                                    case "B220":
                                    case "B370":
                                        traceWnd.nCycle = 5;
                                        break;
                                    default:
                                        traceWnd.nCycle = 8;
                                        break;
                                }
                            }else if (desc == "L7C")
                            {
                                traceWnd.nCycle = 5;
                            }
                            else
                            {
                                traceWnd.nCycle = 8;
                            }
                            // Every drive information reply reaches this call whatever its prefix,
                            // so the trace window always gets the chosen cycle.
                            traceWnd.InitSamplingTime();

                            // SMT_DA, SMT_DB, SMT_DD comparing... replace desc string
                            if (desc == "SMT")
                                desc = txtDrvInfo.Text.Substring(0, 6); 
                            // L7M names are compared on their first five characters, such as
                            // "L7MMT" for family 11. Names shorter than five keep the
                            // three-character prefix.
                            if (desc == "L7M" && txtDrvInfo.Text.Length >= 5)
                                desc = txtDrvInfo.Text.Substring(0, 5);

                            // Each family number expects one prefix: 0 takes PEG or XIP, 1 and 9
                            // take L7N, and 4 and 5 take Gem. A mismatch only warns and the name
                            // stays shown, and family numbers above 12 never warn.
                            if ((nDrvFamily == 0 && desc != "PEG" && desc != "XIP") ||
                                (nDrvFamily == 1 && desc != "L7N") ||
                                (nDrvFamily == 2 && desc != "L7P") ||
                                (nDrvFamily == 3 && desc != "PHO") ||
                                (nDrvFamily == 4 && desc != "Gem") ||
                                (nDrvFamily == 5 && desc != "Gem") ||
                                (nDrvFamily == 6 && desc != "SMT_DA") ||
                                (nDrvFamily == 7 && desc != "SMT_DB") ||
                                (nDrvFamily == 8 && desc != "SMT_DD") ||
                                (nDrvFamily == 9 && desc != "L7N") ||
                                (nDrvFamily == 10 && desc != "L7C") ||
                                (nDrvFamily == 11 && desc != "L7MMT") ||
                                (nDrvFamily == 12 && desc != "iX7")
                                )
                            {
                                switch (ParserFile.Culture)
                                {
                                    case "ko-KR":  System.Windows.MessageBox.Show("드라이브 타입이 일치하지 않습니다.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning); break;
                                    case "zh-CN":  System.Windows.MessageBox.Show("驱动器类型不一致.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning); break;
                                    default:    System.Windows.MessageBox.Show("Drive type does not matched.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning); break;
                                }
                            }
                        }
                        break;
                    case 4106:
                        txtSwVersion.Text = GetNameFromSdo(frame, datasize);
                        break;
                    case 9747:
                        txtBootVersion.Text = GetNameFromSdo(frame, datasize);
                        break;

                    case 9745:
                        txtFpgaVersion.Text = GetNameFromSdo(frame, datasize);
                        break;
                    case 9744:
                        // The swapped word is scaled by 0.1, so a value of 50 shows as 5.
                        txtDriveRatedCurrent.Text = Convert.ToString((double)(msg.SWAP16( frame.sd.DataWord)) * 0.1);
                        break;
                    case 8195:
                        txtNodeAddress.Text = Convert.ToString(msg.SWAP16( frame.sd.DataWord));
                        break;
                    case 9229:
                        txtUserDrvName.Text = GetNameFromSdo(frame, datasize);
                        break;
                }
            }

        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        #endregion

        #region private function
        private void ClearParameters()
        {
            txtDrvInfo.Text = "";
            txtSwVersion.Text = "";
            txtBootVersion.Text = "";
            txtFpgaVersion.Text = "";
            txtDriveRatedCurrent.Text = "";
            txtNodeAddress.Text = "";
            txtUserDrvName.Text = "";
        }
        /// <summary>
        /// Queues one ReadSdoWord request for each of the eight entries; the replies arrive later
        /// through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }
        #endregion

        public void StopCommandAndHidePanel()
        {

        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Counts msg's receive queue once under msg.lockObj, then takes exactly that many frames
        /// and passes each to CheckFrameUsb.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                int sizeRcv = msg.queueRcvReq.nCount();

                for (int i = 0; i < sizeRcv; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        /// <summary>
        /// Family 10 relabels the FPGA field as Hardware Version. The fields are cleared before the
        /// reads are queued, so values from an earlier drive don't stay shown.
        /// </summary>
        public void EnterPanel()
        {
            if (nDrvFamily == 10)
                lbFPGAVersion.Content = "Hardware Version";
            else
                lbFPGAVersion.Content = "FPGA Version";
            isActive = true;
            ClearParameters();
            ReadParameters();
        }

        public void ExitPanel()
        {
            isActive = false;
            DisableTimer();
        }

       

        /// <summary>
        /// Removes the axis offset as CheckFrameUsb does, so listed objects are recognised on any
        /// axis.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            if (index >= 0x2000)
                index = (ushort)(index - IdxOffset);

            // Every vectData index counts, including 4105, which CheckFrameUsb ignores.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Only numAxis sets the offset. For example, axis 2 gives 0x1000, so a reply with index
        /// 0x3003 maps back to 0x2003.
        /// </summary>
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            IdxOffset = (ushort)(numAxis * 0x800);
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }

        /// <summary>
        /// Picks the string resources for ParserFile.Culture and falls back to the default file for
        /// any culture other than ko-KR and zh-CN.
        /// </summary>
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (ParserFile.Culture)
            {
                case "ko-KR": dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative); break;
                case "zh-CN": dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative); break;
                default: dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative); break;
            }

            this.Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// Does the same as closing but hides the window directly, without raising Closing.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ExitPanel();
            Hide();
        }

        public void SetVisiableForDrive()
        {
        }

        /// <summary>
        /// One object to read; Index and SubIdx are what the read requests and isObjectListed use.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
    }
}
