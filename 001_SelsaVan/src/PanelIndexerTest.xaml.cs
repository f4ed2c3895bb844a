/*
 * Runs an indexer test screen for a servo drive, sending reads and writes through a BaseProtocol
 * instance. Entering the panel reads all seven listed objects once. A 250 ms timer then polls the
 * two I/O words, speed, current index and actual position, but only while the send queue is empty.
 * Replies reach AddtoQueue, which drains the receive queue under the protocol lock and hands each
 * frame to CheckFrameUsb, where the I/O words are unpacked into toggle buttons. Changes go the
 * other way in tbIO_Changed, which repacks every toggle into the two words and writes both back.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelIndexerTest.xaml
    /// </summary>

    public partial class PanelIndexerTest : UserControl, IPanel
    {
        /// <summary>
        /// Describes one drive object: Index and SubIdx address it, and Lenght is its size in
        /// bytes, which picks the read width in ReadParameters.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        /// <summary>
        /// Filled in the constructor. Order matters because OnTimedEvent and
        /// cbxStartIndex_SelectionChanged pick entries by position; for example, entry 6 is the
        /// start-index object 0x3008.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];
	    private System.Timers.Timer timerReadParam = new System.Timers.Timer(250);

		/// <summary>
		/// Owns the send and receive queues for this panel; every read, write and reply passes
		/// through it.
		/// </summary>
		private BaseProtocol msg = new BaseProtocol();
        private UInt16 nDrvFamily = 0;

        private UInt16 ValDirection;
        private bool isActive;
        private UInt16 nStartIndex;
        private UInt16 val_0x211F;
        private UInt16 val_0x2120;
        // Set while CheckFrameUsb copies a drive reply into the toggles, so tbIO_Changed does not
        // write the drive's own value back.
        private bool bUpdatingFromDrive;

        public PanelIndexerTest()
        {
            InitializeComponent();
            Setup_BrandUI();

            // Items 0 to 63 are selectable index numbers, so SelectedIndex equals the index value;
            // the item added after them sits at position 64.
            for (int i = 0; i < 64; i++)
            {
                cbxStartIndex.Items.Add(i);
            }
            cbxStartIndex.Items.Add("OFF, not used");

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2120;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 2;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x211F;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 2;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x6064;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 4;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2600;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 2;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2122;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 2;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x6085;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 4;

            // Binds the stop deceleration box to object 0x6085 and limits input to 0..0x7FFFFFFF,
            // the non-negative range of a signed 32-bit value.
            txtStopDec.SetRangeDWord(vectData[5].Index, vectData[5].SubIdx, 0, 0x7FFFFFFF);

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x3008;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 2;

            // Starts on the "OFF, not used" entry, and btStartIndex_Click does nothing while
            // position 64 is selected.
            cbxStartIndex.SelectedIndex = 64;

            btStartIndex.IsEnabled = false;
            btStopIndex.IsEnabled = false;
            btPauseIndex.IsEnabled = false;

	        timerReadParam = new System.Timers.Timer();
			// Elapsed is raised on a thread-pool thread, so UI access from OnTimedEvent has to go
			// through the Dispatcher.
			timerReadParam.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
			timerReadParam.Interval = 250;
			timerReadParam.Enabled = false;

            // Any culture other than Korean or Chinese falls through to the English note.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    tbNote1.Text = MessageCollection.PTPNote1_kr;
                    break;

                case "zh-CN":
                    tbNote1.Text = MessageCollection.PTPNote1_ch;
                    break;

                default:
                case "en-US":
                    tbNote1.Text = MessageCollection.PTPNote1_en;
                    break;
            }
        }
        private void Setup_BrandUI()
        {
            this.lbUnit1.Content = "UU/s";
        }

		private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            // Queuing reads only when nothing is waiting to be sent keeps slow replies from piling
            // up repeated requests. Entries 5 and 6 are not polled; only ReadParameters reads
            // them.
            if (msg.queueSendReq.nCount() < 1)
            {
                msg.ReadSdoWord(vectData[0].Index, vectData[0].SubIdx);     // tbSTART IsChecked, tbPAUSE, tbREGT,
                msg.ReadSdoWord(vectData[1].Index, vectData[1].SubIdx);     // tbPOT, tbNOT, tbHOME, tbSTOP,ub PCON, GAIN2, PCL, NCL, EMG, ARST, tbSVON
                msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx);     // txtFeedbackSpeed
                msg.ReadSdoWord(vectData[4].Index, vectData[4].SubIdx);     // txtCurrentIndex
                msg.ReadSdoDWord(vectData[2].Index, vectData[2].SubIdx);
            }

			// When the connection drops, every toggle and motion button is cleared.
			if(!CommManager.IsConnection)
			{
                InvalidPoint();
			}

        }

        private void InvalidPoint()
        {
            // Invoke runs the delegate synchronously on the UI thread, so this works both from the
            // timer thread and from UI-thread callers such as btServoOFF_Click.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(
                    delegate()
                    {
                        btStartIndex.IsEnabled = btStopIndex.IsEnabled = btPauseIndex.IsEnabled = false;

                        tbPOT.IsChecked = tbNOT.IsChecked = tbHOME.IsChecked = tbSTOP.IsChecked = tbPCON.IsChecked = tbGAIN2.IsChecked = tbPCL.IsChecked = tbNCL.IsChecked = tbEMG.IsChecked = tbARST.IsChecked = tbSVON.IsChecked =
                        tbSTART.IsChecked = tbPAUSE.IsChecked = tbREGT.IsChecked = tbHSTART.IsChecked = tbISEL0.IsChecked = tbISEL1.IsChecked = tbISEL2.IsChecked = tbISEL3.IsChecked = tbISEL4.IsChecked = tbISEL5.IsChecked = tbABSRQ.IsChecked =
                        tbJSTART.IsChecked = tbJDIR.IsChecked = tbPCLR.IsChecked = tbAOVR.IsChecked = false;
                    }
                )
            );

        }

        private void cbxStartIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UInt16 Value;

            // SelectedIndex doubles as the value written: 0..63 choose an index, and 64 is the OFF
            // entry.
            Value = (UInt16)cbxStartIndex.SelectedIndex;
            msg.WriteSdoWord(vectData[6].Index, vectData[6].SubIdx, Value);
        }

        private void btServoOFF_Click(object sender, RoutedEventArgs e)
        {
            // Clears every toggle and button first, then unchecks SVON explicitly.
            InvalidPoint();
            btStartIndex.IsEnabled = btStopIndex.IsEnabled = btPauseIndex.IsEnabled = false;
            tbSVON.IsChecked = false;
        }

        private void btServoON_Click(object sender, RoutedEventArgs e)
        {
            btStartIndex.IsEnabled = btStopIndex.IsEnabled = btPauseIndex.IsEnabled = true;

            tbSVON.IsChecked = true;
        }
        private void btStartIndex_Click(object sender, RoutedEventArgs e)
        {
            // Position 64 is the OFF entry, so no start is requested until an index is chosen.
            if (cbxStartIndex.SelectedIndex == 64) return;
            if (tbSTART.IsChecked == true) tbSTART.IsChecked = false;
            else tbSTART.IsChecked = true;
        }

        private void btStopIndex_Click(object sender, RoutedEventArgs e)
        {
            if (tbSTOP.IsChecked == true) tbSTOP.IsChecked = false;
            else tbSTOP.IsChecked = true;
        }

        private void btPauseIndex_Click(object sender, RoutedEventArgs e)
        {
            if (tbPAUSE.IsChecked == true) tbPAUSE.IsChecked = false;
            else tbPAUSE.IsChecked = true;
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var txt = (TextBox)sender;
            txt.SelectAll();
            txt.Focus();
        }

        /// <summary>
        /// Math.Pow(2, bitpos) gives the mask; for example, bitpos 3 gives 8, so ResetBit(0x0F, 3)
        /// returns 0x07.
        /// </summary>
        uint ResetBit(uint value, int bitpos)
        {
            uint comp = (uint)Math.Pow(2, bitpos);
            return value & ~comp;
        }

        uint SetBit(uint value, int bitpos)
        {
            uint comp = (uint)Math.Pow(2, bitpos);
            return value | comp;
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Adding a frame also processes every pending reply at once through UpdateChartData.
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
            // Index and length arrive byte-swapped and are turned around with SWAP16 before the
            // switch.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            Byte SubIdx = frame.sd.SubIndex;
            UInt16 Lenght = msg.SWAP16(frame.sd.NumberofBytes);

            // Frames whose ProtocolCtrl is not zero are ignored; only the others update the
            // screen.
            if (frame.sd.ProtocolCtrl != 0)
                return;

            switch (Index)
            {
                case 0x2120:
                    val_0x2120 = msg.SWAP16(frame.sd.DataWord);
                    // Each toggle follows its bit, without writing it back to the drive.
                    bUpdatingFromDrive = true;
                    // Each bit of the word drives one toggle. For 0x0013, START, PAUSE and ISEL0
                    // are checked and the rest are cleared.
                    tbSTART.IsChecked = (val_0x2120 & 0x0001) == 0x0001;
                    tbPAUSE.IsChecked = (val_0x2120 & 0x0002) == 0x0002;
                    tbREGT.IsChecked = (val_0x2120 & 0x0004) == 0x0004;
                    tbHSTART.IsChecked = (val_0x2120 & 0x0008) == 0x0008;
                    tbISEL0.IsChecked = (val_0x2120 & 0x0010) == 0x0010;
                    tbISEL1.IsChecked = (val_0x2120 & 0x0020) == 0x0020;
                    tbISEL2.IsChecked = (val_0x2120 & 0x0040) == 0x0040;
                    tbISEL3.IsChecked = (val_0x2120 & 0x0080) == 0x0080;
                    tbISEL4.IsChecked = (val_0x2120 & 0x0100) == 0x0100;
                    tbISEL5.IsChecked = (val_0x2120 & 0x0200) == 0x0200;
                    tbABSRQ.IsChecked = (val_0x2120 & 0x0400) == 0x0400;
                    tbJSTART.IsChecked = (val_0x2120 & 0x0800) == 0x0800;
                    tbJDIR.IsChecked = (val_0x2120 & 0x1000) == 0x1000;
                    tbPCLR.IsChecked = (val_0x2120 & 0x2000) == 0x2000;
                    tbAOVR.IsChecked = (val_0x2120 & 0x4000) == 0x4000;
                    bUpdatingFromDrive = false;
                    break;

                case 0x211F:
                    val_0x211F = msg.SWAP16(frame.sd.DataWord);
                    bUpdatingFromDrive = true;
                    tbPOT.IsChecked = (val_0x211F & 0x0001) == 0x0001;
                    tbNOT.IsChecked = (val_0x211F & 0x0002) == 0x0002;
                    tbHOME.IsChecked = (val_0x211F & 0x0004) == 0x0004;
                    tbSTOP.IsChecked = (val_0x211F & 0x0008) == 0x0008;
                    tbPCON.IsChecked = (val_0x211F & 0x0010) == 0x0010;
                    tbGAIN2.IsChecked = (val_0x211F & 0x0020) == 0x0020;
                    tbPCL.IsChecked = (val_0x211F & 0x0040) == 0x0040;
                    tbNCL.IsChecked = (val_0x211F & 0x0080) == 0x0080;
                    // Bits 0x0100 and 0x0200 have no toggle here, so EMG starts at 0x0400. For
                    // 0x1009, POT, STOP and SVON are checked.
                    tbEMG.IsChecked = (val_0x211F & 0x0400) == 0x0400;
                    tbARST.IsChecked = (val_0x211F & 0x0800) == 0x0800;
                    tbSVON.IsChecked = (val_0x211F & 0x1000) == 0x1000;
                    bUpdatingFromDrive = false;
                    // Servo-on from the drive enables the motion buttons. Disabling them is left
                    // to InvalidPoint, btServoOFF_Click and tbIO_Changed.
                    if ((val_0x211F & 0x1000) == 0x1000)
                    {
                        btStartIndex.IsEnabled = btStopIndex.IsEnabled = btPauseIndex.IsEnabled = true;
                    }
                    break;

                case 0x2122:
                    {
                        UInt16 Val =  msg.SWAP16(frame.sd.DataWord);
                        // The index sits in bits 2..7: 0x0114 shifts to 0x45 and masks to 5,
                        // giving a value from 0 to 63, like the combo items.
                        txtCurrentIndex.tb.Text = Convert.ToString((Val >> 2) & 0x3F);
                    }
                    break;
                case 0x2600:
                    // SWAPI16 and SWAPI32 keep the sign, so negative speeds and positions display
                    // as negative numbers.
                    txtFeedbackSpeed.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;
                case 0x6064:
                    txtPositionActualValue.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x6085:
                    txtStopDec.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x3008:
                    // Shows the drive's start index in the combo, so a value of 64 selects the OFF
                    // entry.
                    cbxStartIndex.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                    break;
            }
        }
		private void ReadParameters()
		{
			for(int i = 0; i < vectData.Length; i++)
			{
				// The read width comes from Lenght; an entry with any other size would get no read
				// at all.
				if(vectData[i].Lenght == 1)
					msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
			    else if(vectData[i].Lenght == 2)
			        msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
			    else if(vectData[i].Lenght == 4)
			        msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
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
			// Holding msg.lockObj while draining keeps other users of the protocol queues out, and
			// frames are handled in arrival order.
			lock (msg.lockObj)
			{
				while (msg.queueRcvReq.nCount() > 0)
				{
				    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
			    }
            }
		}
        public void EnterPanel()
        {
            isActive = true;

            // Uses the family set by SetDriveFamily, which must be called before EnterPanel for
            // the grid state to match the drive.
            SetVisiableForDrive();
 			ReadParameters();
			// The full read is queued before polling starts, so the first ticks add no reads until
			// the send queue empties.
			timerReadParam.Enabled = true;           
        }
        public void ExitPanel()
        {
            isActive = false;

			timerReadParam.Enabled = false;
            // Passing null is fine because the handler ignores its arguments; it clears the
            // toggles and motion buttons when the panel is left.
            btServoOFF_Click(null, null);
        }
        public bool isPanelActive()
        {
            return isActive;
        }
        public bool isObjectListed(UInt16 index)
        {
            // Linear search over the seven entries that compares only Index, not SubIdx.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                {
                    return true;
                }
            }
            return false;
        }
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
        public void SetDriveAxis(ushort numAxis, string Axis)
        {

        }
        public void SetVisiableForDrive()
        {
            // Only these three families enable the test grid; any other value disables it.
            switch (nDrvFamily)
            {
                case (ushort)DriveSeriesList.eDrvList.SDM2_Drv:
                case (ushort)DriveSeriesList.eDrvList.SGDxS_Drv:
                case (ushort)DriveSeriesList.eDrvList.SGDV_Drv:
                    gdIndexTest.IsEnabled = true;
                    break;

                default:
                    gdIndexTest.IsEnabled = false;
                    break;
            }
        }

        private void tbIO_Changed(object sender, RoutedEventArgs e)
        {
            if (bUpdatingFromDrive) return;
            // Any change rebuilds both words from all toggles, so one click writes 0x211F and
            // 0x2120 in full. Bits 0x0100 and 0x0200 of 0x211F are always sent as zero; for
            // example, only STOP and SVON checked gives 0x1008.
            UInt16 val = 0;

            if (tbPOT.IsChecked == true) val |= 0x0001;
            if (tbNOT.IsChecked == true) val |= 0x0002;
            if (tbHOME.IsChecked == true) val |= 0x0004;
            if (tbSTOP.IsChecked == true) val |= 0x0008;
            if (tbPCON.IsChecked == true) val |= 0x0010;
            if (tbGAIN2.IsChecked == true) val |= 0x0020;
            if (tbPCL.IsChecked == true) val |= 0x0040;
            if (tbNCL.IsChecked == true) val |= 0x0080;
            if (tbEMG.IsChecked == true) val |= 0x0400;
            if (tbARST.IsChecked == true) val |= 0x0800;
            // Unchecking SVON disables the motion buttons at once, before any reply from the drive
            // arrives.
            if (tbSVON.IsChecked == true) val |= 0x1000;
            else
                btStartIndex.IsEnabled = btStopIndex.IsEnabled = btPauseIndex.IsEnabled = false;
            msg.WriteSdoWord(0x211F, 0, val);

            val = 0;
            if (tbSTART.IsChecked == true) val |= 0x0001;
            if (tbPAUSE.IsChecked == true) val |= 0x0002;
            if (tbREGT.IsChecked == true) val |= 0x0004;
            if (tbHSTART.IsChecked == true) val |= 0x0008;
            if (tbISEL0.IsChecked == true) val |= 0x0010;
            if (tbISEL1.IsChecked == true) val |= 0x0020;
            if (tbISEL2.IsChecked == true) val |= 0x0040;
            if (tbISEL3.IsChecked == true) val |= 0x0080;
            if (tbISEL4.IsChecked == true) val |= 0x0100;
            if (tbISEL5.IsChecked == true) val |= 0x0200;
            if (tbABSRQ.IsChecked == true) val |= 0x0400;
            if (tbJSTART.IsChecked == true) val |= 0x0800;
            if (tbJDIR.IsChecked == true) val |= 0x1000;
            if (tbPCLR.IsChecked == true) val |= 0x2000;
            if (tbAOVR.IsChecked == true) val |= 0x4000;

            msg.WriteSdoWord(0x2120, 0, val);
        }

		private void txtStopDec_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
			// The 32-bit value is written to the object the box is bound to only when IsChanged
			// returns true.
			if(txtStopDec.IsChanged())
			{
				msg.WriteSdoDWord(txtStopDec.Index, txtStopDec.SubIdx, txtStopDec.oprVal.DATA32);
			}
		}
    }
}
