/*
 * Shows drive diagnostic counters, lifetimes, RMS torque figures and temperatures that are read
 * over USB as SDO objects. The constructor fills vectData with fifteen index/length pairs.
 * ReadParameters walks that table and queues one word or double-word read per entry through msg,
 * using the fixed-read calls for indices in FIXED_INDEX. Replies arrive through AddtoQueue, which
 * drains the receive queue into CheckFrameUsb. CheckFrameUsb sends each index to its own text box,
 * progress bar or label, scaling the value where needed. IdxOffset is set by SetDriveAxis and
 * cleared by EnterPanel; it is masked off non-fixed reply indices so that per-axis replies map
 * back to the table entries.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Timers;

using System.Xml.Serialization;

namespace SelsaVan
{
    /// <summary>
    /// PanelDiagnosis.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelDiagnosis : Window, IPanel
    {
        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel, and reported through isPanelActive.
        /// </summary>
        bool isActive = false;
        /// <summary>
        /// Table of objects polled by ReadParameters; Lenght picks the request width, 2 for a word
        /// read and 4 for a double-word read, and an entry with any other value sends nothing.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[15];
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Periodic poll source; the constructor leaves it disabled, so timed polling runs only
        /// after EnableTimer.
        /// </summary>
        System.Timers.Timer timerReadParam = new System.Timers.Timer(2000);

        bool isKillingWindow = false;
        ushort nDrvFamily = 0;
        /// <summary>
        /// Bit mask cleared from non-fixed reply indices; SetDriveAxis sets it to numAxis * 2048,
        /// so axis 1 gives 2048.
        /// </summary>
        ushort IdxOffset = 0;
        private IPanel[] pPanel = new IPanel[42];
        /// <summary>
        /// Decimal text of the last value received for index 16393; it decides whether btnReset is
        /// shown and whether btnReset_Click writes the reset objects.
        /// </summary>
        String password = "";
        uint daytoSec = 24 * 3600;
        uint hourtoSec = 3600;
        uint mintoSec = 60;
        /// <summary>
        /// Text of the last index 9231 reply after scaling by 0.001, shown in lbCycle.
        /// </summary>
        String RmsCycle;
        /// <summary>
        /// Indices exempt from the IdxOffset mask in CheckFrameUsb and read with the fixed SDO
        /// calls in ReadParameters.
        /// </summary>
        List<UInt16> FIXED_INDEX = new List<ushort>(new ushort[] { 9766, 9767, 9769, 9770, 9739, 9740 });

        public PanelDiagnosis()
        {
            InitializeComponent();
            SetLanguageDictionary();
            Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);
            // Each entry pairs an object index with sub-index 0 and a byte length; entries 0 to 4
            // are 4-byte values, the rest 2-byte, and btnReset_Click reads vectData[5] by
            // position, so index 16393 must stay in slot 5.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 9766;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 4;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 9767;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 4;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 9768;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 4;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 9769;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 4;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 9770;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 4;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 16393;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 9732;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 2;

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 9753;
            vectData[7].SubIdx = 0;
            vectData[7].Lenght = 2;

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 9739;
            vectData[8].SubIdx = 0;
            vectData[8].Lenght = 2;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 9740;
            vectData[9].SubIdx = 0;
            vectData[9].Lenght = 2;

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 9741;
            vectData[10].SubIdx = 0;
            vectData[10].Lenght = 2;

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 9774;
            vectData[11].SubIdx = 0;
            vectData[11].Lenght = 2;

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 9775;
            vectData[12].SubIdx = 0;
            vectData[12].Lenght = 2;

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 9776;
            vectData[13].SubIdx = 0;
            vectData[13].Lenght = 2;

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 9231;
            vectData[14].SubIdx = 0;
            vectData[14].Lenght = 2;

            // Without a SynchronizingObject, Elapsed is raised on a thread-pool thread, so
            // OnTimedEvent queues its reads off the UI thread.
            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Enabled = false;
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Skips a poll while five or more frames are still waiting to be sent, so timer ticks
            // don't stack up requests faster than the queue empties.
            if (msg.queueSendReq.nCount() < 5)
            {
                ReadParameters();
            }
        }

        private void EnableTimer()
        {
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }

        private void DisableTimer()
        {
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }

        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ExitPanel();
            Hide();
            // Cancelling keeps the hidden window alive for reuse; the close goes through only
            // after SetKillWindow(true).
            if (isKillingWindow == false)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // The reply to this read updates password only later, through AddtoQueue; the check
            // below uses the value cached from an earlier reply.
            msg.ReadSdoWord(vectData[5].Index, vectData[5].SubIdx);

            if (password == "2012")
            {
                // Writes 1 to object 9985 and then 4098 to object 9984, in that order, before
                // telling the user a power cycle is needed.
                msg.WriteSdoWord(9985, 0, 1);
                msg.WriteSdoWord(9984, 0, 4098);
                MessageBox.Show("데이터가 초기화 되었습니다. 전원 재투입이 필요합니다.");
            }
            else
            {
                MessageBox.Show("초기화 조건이 만족하지 않습니다.");
            }
        }

        private void setUsageTime(uint data)
        {
            // Splits a second count into whole days plus an h:m:s remainder; for example 90061
            // gives 1 day and 01h:01m:01s.
            txtUsageTimedays.Text = Convert.ToString(data/daytoSec);
            uint hourData = data % daytoSec;

            txtUsageTimeHour.Text = String.Format("{0:D2}h:{1:D2}m:{2:D2}s", hourData / hourtoSec, (hourData % hourtoSec) / mintoSec, (hourData % hourtoSec) % mintoSec);            
        }

        private void setChargeRelayCount(float data)
        {
            // The cast truncates toward zero when turning the float back into a whole count.
            txtRelayCnt.Text = Convert.ToString((UInt32)data);
        }

        private void setDBRelayCount(float data)
        {
            txtDBcnt.Text = Convert.ToString((UInt32)data);
        }

        private void setCapLifeTime(float data)
        {
           
            // Divides the raw value by 100 before setting the progress bar, so a raw 5000 shows as
            // 50.
            data = data / 100;
            pgbarCapTime.Value = (Double)data;
        }

        private void setFanLifeTime(float data)
        {
            // Same divide-by-100 scaling as setCapLifeTime.
            data = data/100;
            pgbarFanTime.Value = (Double)data;
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            // Each incoming frame triggers a full drain of the receive queue, so frames are
            // handled in the order they were queued.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }


        //Received data from USB
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and byte count arrive in swapped byte order and are put back with SWAP16
            // before any comparison.
            UInt16 Idx = msg.SWAP16(frame.sd.Index);

            byte Subindx = frame.sd.SubIndex;
            UInt16 Nofbys = msg.SWAP16(frame.sd.NumberofBytes);
            UInt32 WRData = 0;

            // Non-fixed indices have the axis bits cleared; with IdxOffset 2048, a reply for 11789
            // maps back to 9741.
            if (FIXED_INDEX.Contains(Idx) == false)
            {
                Idx = (ushort)(Idx & (~IdxOffset));
            }
            if (frame.sd.ProtocolCtrl == 0x00)//Frame from Drive
            {
                // Frames whose ProtocolCtrl is not 0 skip this switch and are ignored.
                switch (Idx)
                {
                    case 9766:
                        // Double-word replies are swapped with SWAP32 and passed on as float to
                        // the count and lifetime setters.
                        WRData = msg.SWAP32(frame.sd.DataDWord);
                        setUsageTime(WRData);
                        break;
                    case 9767:
                        WRData = msg.SWAP32(frame.sd.DataDWord);
                        setChargeRelayCount((float)WRData);
                        break;
                    case 9768:
                        WRData = msg.SWAP32(frame.sd.DataDWord);
                        setDBRelayCount((float)WRData);
                        break;
                    case 9769:
                        WRData = msg.SWAP32(frame.sd.DataDWord);
                        setCapLifeTime((float)WRData);
                        break;
                    case 9770:
                        WRData = msg.SWAP32(frame.sd.DataDWord);
                        setFanLifeTime((float)WRData);
                        break;
                    case 16393:
                        // The reply is compared as decimal text; a match shows btnReset and any
                        // other value collapses it.
                        password = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        if(password == "2012")
                        {
                            btnReset.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            btnReset.Visibility = Visibility.Collapsed;
                        }
                        break;
                    case 9732:
                        // Signed value read through SWAPI16 and scaled by 0.1, so a raw 250 shows
                        // as 25 and a raw -250 as -25.
                        txtInstMaxOpOverload.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
                        break;
                    case 9753:
                        // The four RMS torque readings are unsigned words scaled by 0.1.
                        txtRMSTorque.Text = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        break;
                    case 9774:
                        txtRMSMinTorque.Text = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        break;
                    case 9775:
                        txtRMSHourTorque.Text = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        break;
                    case 9776:
                        txtRMSDayTorque.Text = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        break;
                    case 9231:
                        RmsCycle = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.001);
                        // A raw 1000 becomes 1 after the 0.001 scale and shows as "(1s)".
                        lbCycle.Content = string.Format("(" + RmsCycle  + "s)");
                        break;
                    case 9739:
                        // Temperatures are shown as the raw signed word without scaling.
                        txtDriveTemp1.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 9740:
                        txtDriveTemp2.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 9741:
                        txtEncTemp.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    // Replies for any other index are dropped.
                    default:
                        break;
                }

            }

        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        private void ReadParameters()
        {
            // Requests go out in table order, one per entry; replies are matched by index in
            // CheckFrameUsb, not by order.
            for (int i = 0; i < vectData.Length; i++)
            {

                // Fixed indices use the fixed read calls, which matches the unmasked handling of
                // these indices in CheckFrameUsb.
                if (FIXED_INDEX.Contains(vectData[i].Index) == true)
                {
                    if (vectData[i].Lenght == 2)
                        msg.FixedReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                    else if (vectData[i].Lenght == 4)
                        msg.fixedReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
                else
                {
                    if (vectData[i].Lenght == 2)
                        msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                    else if (vectData[i].Lenght == 4)
                        msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {
            FRAMEUSB rcf;
            // Holds msg.lockObj for the whole drain, so code that takes the same lock can't change
            // the receive queue while frames are dispatched.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    rcf = msg.queueRcvReq.DeToQueue();
                    CheckFrameUsb(rcf);

                }
            }
        }

        public void EnterPanel()
        {
            // Clears the axis mask on every entry; a later SetDriveAxis call sets it again.
            IdxOffset = 0;
            isActive = true;
            ReadParameters();
        }
        public void ExitPanel()
        {
            isActive = false;
        }



        public bool isObjectListed(ushort index)
        {
            // Applies the same mask as CheckFrameUsb, but to every index, fixed ones included,
            // before searching the table.
            index = (ushort)(index & (~IdxOffset));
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

        public void SetDriveAxis(ushort numAxis, String Axis)
        {
            // For example, numAxis 2 gives 4096.
            IdxOffset = (ushort)(numAxis * 2048);// 0x800);
        }

        public bool isPanelActive()
        {
            return isActive;
        }
        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Picks the string resource for ParserFile.Culture; any culture other than ko-KR or
            // zh-CN falls back to the default file.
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
            // Merged into this window's own resources, so resource lookups from this window
            // resolve against it.
            this.Resources.MergedDictionaries.Add(dict);
        }

        public void SetVisiableForDrive()
        {
        }
    }
}
