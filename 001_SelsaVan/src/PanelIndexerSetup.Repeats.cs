// Repeats of PanelIndexerSetup's members, kept out of the build (SelsaVan.csproj: <Compile Remove>).
// The class is built once: from PanelIndexerSetup.cs are its constructor, ReadParameters and its own
// IPanel members (DeQueueData, AddtoQueue, GetNumberSendFrame, CheckFrameUsb, the "Implements IPanel
// Interface" region); from PanelIndexerSetup.xaml.cs is the byte-typed _OBJECT_INDEX_. The copies
// built are the constructor of PanelIndexerSetup.xaml.cs, CheckFrameUsb/ReadParameters and the IPanel
// region of PanelIndexerSetup.RepliesAndBackup.cs, the queue members of PanelIndexerSetup.RowEdits.cs and the
// int-typed _OBJECT_INDEX_ of PanelIndexerSetup.cs (the copy/paste code assigns SelectedIndex to it).
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    public partial class PanelIndexerSetup : System.Windows.Controls.UserControl, IPanel
    {
        // From PanelIndexerSetup.xaml.cs

        private struct _OBJECT_INDEX_
        {
            /// <summary>
            /// One indexer step: Type, NextIndex and Action are bytes, while the motion values from
            /// Distance to DwellTime are held as text.
            /// </summary>
            public byte Type;                   // Index Type
            public string Distance;             // Index Pos
            public string Velocity;             // Index Velocity
            public string Acceleration;         // Acceleration
            public string Deceleration;         // Deceleration
            public string RegDistance;          // Distance for Registration
            public string RegVelocity;          // Velocity for Registration
            public string RepeatCnt;            // Repeat Count
            public string DwellTime;            // Dwell Time
            public byte NextIndex;              // Next index
            public byte Action;                 // Action
        }

        // From PanelIndexerSetup.cs
        public PanelIndexerSetup()
        {
            // InitializeComponent must run first, because the switch below writes to
            // lbIndex0..lbIndex7, which exist only once the XAML has been loaded.
            InitializeComponent();
            
            // Picks the text of the eight index labels by ParserFile.Culture: "ko-KR" and "zh-CN"
            // get their own sets, and any other value falls to the English set.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    lbIndex0.Content = MessageCollection.lbPS0Name_kr;
                    lbIndex1.Content = MessageCollection.lbPS1Name_kr;
                    lbIndex2.Content = MessageCollection.lbPS2Name_kr;
                    lbIndex3.Content = MessageCollection.lbPS3Name_kr;
                    lbIndex4.Content = MessageCollection.lbPS4Name_kr;
                    lbIndex5.Content = MessageCollection.lbPS5Name_kr;
                    lbIndex6.Content = MessageCollection.lbPS6Name_kr;
                    lbIndex7.Content = MessageCollection.lbPS7Name_kr;
                    break;
                case "zh-CN":
                    lbIndex0.Content = MessageCollection.lbPS0Name_ch;
                    lbIndex1.Content = MessageCollection.lbPS1Name_ch;
                    lbIndex2.Content = MessageCollection.lbPS2Name_ch;
                    lbIndex3.Content = MessageCollection.lbPS3Name_ch;
                    lbIndex4.Content = MessageCollection.lbPS4Name_ch;
                    lbIndex5.Content = MessageCollection.lbPS5Name_ch;
                    lbIndex6.Content = MessageCollection.lbPS6Name_ch;
                    lbIndex7.Content = MessageCollection.lbPS7Name_ch;
                    break;
                default:
                    lbIndex0.Content = MessageCollection.lbPS0Name_en;
                    lbIndex1.Content = MessageCollection.lbPS1Name_en;
                    lbIndex2.Content = MessageCollection.lbPS2Name_en;
                    lbIndex3.Content = MessageCollection.lbPS3Name_en;
                    lbIndex4.Content = MessageCollection.lbPS4Name_en;
                    lbIndex5.Content = MessageCollection.lbPS5Name_en;
                    lbIndex6.Content = MessageCollection.lbPS6Name_en;
                    lbIndex7.Content = MessageCollection.lbPS7Name_en;
                    break;

            }
            

        }

        /// <summary>
        /// Queues one SDO read per vectData entry, choosing a byte, word or double-word read from
        /// Lenght (1, 2 or 4). An entry of any other length gets no request. Only requests are
        /// queued here; the values appear later, when their replies pass through CheckFrameUsb.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {

                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if(vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);

            }
  
        }

        /// <summary>
        /// Passes straight through to msg, whose queues carry this panel's traffic.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return (msg.DeQueueData());
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
        }

        public int GetNumberSendFrame()
        {
            return (msg.GetNumberSendFrame());
        }

        /// <summary>
        /// Decodes one reply frame. Index is byte-swapped into host order with SWAP16 (raw 0x3412
        /// becomes 0x1234), so it can be matched against the CommandMonitor codes.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort Index;
            byte SubIndex;
            ushort Size;

            Index = msg.SWAP16(frame.sd.Index);
            SubIndex = frame.sd.SubIndex;
            Size = msg.SWAP16(frame.sd.NumberofBytes);

            // error frame
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                // Reached only for frames whose ProtocolCtrl is 0x00. Each known CommandMonitor
                // code fills one row of text boxes, and any other index falls to default and is
                // dropped.
                switch (Index)
                {
                    case (ushort)CommandMonitor.MANUAL_SPEED_HIGH:
                        // The 32-bit and 16-bit data fields are put into host order with SWAPI32
                        // and SWAPI16, then shown as signed decimal text.
                        txtidxVel0.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        txtidxAcc0.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        txtidxDec0.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case (ushort)CommandMonitor.MANUAL_SPEED_MIDD:
                        txtidxVel1.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        txtidxAcc1.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        txtidxDec1.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case (ushort)CommandMonitor.MANUAL_SPEED_LOW:
                        txtidxRegVel0.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        txtidxRegVel1.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    default:
                        break;
                }
                
            }

        }

        #region Implements IPanel Interface

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Re-queues the full set of reads, so showing the panel refreshes every box.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// 주기적으로 TimerThread에서 Command Panel Data를 Update 하기 위한 Interface
        /// </summary>
        public void UpdateChartData()
        {
            //  다음 명령을 실행해서 Packet 처리함
            lock (msg.lockObj)
            {
                // msg.lockObj is held for the whole drain, so anything else locking it waits until
                // every queued reply has been applied.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }

        }

        /// <summary>
        /// The order is: mark the panel active, queue one full read, then enable timerReadParam for
        /// further polling.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            ReadParameters();
            timerReadParam.Enabled = true;
        }

        /// <summary>
        /// Clears the flag and stops the timer, but leaves requests already queued in msg in place.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            timerReadParam.Enabled = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Always false, so this panel never claims an object index.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        

        #endregion
    }
}
