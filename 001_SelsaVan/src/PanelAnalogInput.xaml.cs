/*
 * Edits a drive's analog-input settings as 16-bit SDO objects through one BaseProtocol instance.
 * The constructor fills an eleven-entry object table. EnterPanel remaps ten of those entries for
 * the drive family, reads every entry and starts a one-second timer that polls the two live
 * values. Each reply goes through AddtoQueue, which drains the receive queue into CheckFrameUsb;
 * that method strips the axis bits from the index and puts the value in the matching text box or
 * checkbox. SetDriveFamily and SetDriveAxis only store state, so they must run before EnterPanel
 * and before replies arrive for their values to be used.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelAnalogInput.xaml
    /// </summary>
    public partial class PanelAnalogInput : UserControl, IPanel
    {
        #region
        /// <summary>
        /// One table entry: the object index, the subindex and the size in bytes. ReadParameters
        /// uses the size to choose a byte, word or dword read, and issues no read for any other
        /// size.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        };
        /// <summary>
        /// Slot meanings as the handlers use them: 0 torque limit, 1 torque limit offset, 2 analog
        /// use, 3 velocity-over offset, 4 and 5 live values, 6 velocity-over rated, 7 velocity
        /// filter, 8 torque filter, 9 velocity clamp, 10 torque clamp (0x2212). EnterPanel never
        /// remaps slot 10.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[11];

        #endregion
        /// <summary>
        /// Set by SetDriveFamily. The value 10 selects the 0x22xx map and the 0x220F use-analog
        /// object; every other value uses the map the constructor builds.
        /// </summary>
        UInt16 nDrvFamily;          
        private BaseProtocol msg = new BaseProtocol();
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);
        /// <summary>
        /// True from EnterPanel until ExitPanel; isPanelActive returns it.
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// Axis bits cleared from every incoming index. It is numAxis * 0x0800, so axis 1 gives
        /// 0x0800 and a reply for 0x2A1C is treated as 0x221C.
        /// </summary>
        UInt16 IdxOffset = 0;
        
        /******************* Analog Input ********************/
        public PanelAnalogInput()
        {
            InitializeComponent();

           // Elapsed is raised on a thread-pool thread, so OnTimedEvent only queues reads. The
           // timer stays off until EnterPanel enables it.
           timerReadPos = new System.Timers.Timer();
           timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
           timerReadPos.Interval = 1000;
           timerReadPos.Enabled = false;
            chkUseAnalog.IsChecked = false;
            //8732 torque.limit.rated
            //8733 torque.limit.offset
            //8734 input.analog.use 
            //8735 velocity.over.offset
            //9749 torque.limit.cur
            //9750 velocity.over.cur
            //8745 velocity.over.rated
            //8743 vel.cmd.filter
            //8744 tq.cmd.filter
            //8746 velocity.over.clamp
            vectData[0] = new _OBJECT_TUNINNG_();
            // Default map, used for every family except 10. Every entry is two bytes at subindex
            // 0, so ReadParameters issues a word read for each one.
            vectData[0].Index = 0x221C;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x221D;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x221E;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0;
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x221F;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0;
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2615;
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = 0;
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2616;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0;
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2229;
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0;
            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x2227;
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0;

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2228;
            vectData[8].Lenght = 2;
            vectData[8].SubIdx = 0;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x222A;
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0;
            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2212;
            vectData[10].Lenght = 2;
            vectData[10].SubIdx = 0;
		}
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Polls the two live values each second. Both indexes are the same in both maps, and
            // their replies land in txtCurrentTorqueLimit and txtCurrentVelocityOverValue.
            msg.ReadSdoWord(0x2615, 0x00);
            msg.ReadSdoWord(0x2616, 0x00);
        }

        /// <summary>
        /// On Enter, parses a signed 16-bit value and writes it to slot 0 only if it lies in
        /// -1000..1000 inclusive. The cast keeps the two's-complement bits, so -5 goes out as
        /// 0xFFFB. Input that does not parse or is out of range clears the box and writes nothing.
        /// Echoing the parsed value normalizes the text, so "+007" becomes "7".
        /// </summary>
        private void txtAnalogtorLimit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Int16 outValue;
                bool ret = Int16.TryParse(txtAnalogtorLimit.Text, out outValue);
                if (ret == true)
                {
                    if ( (outValue >= -1000) && (outValue <= 1000) )
                    {
                        msg.WriteSdoWord(vectData[0].Index, 0x00, (UInt16)outValue);
                        txtAnalogtorLimit.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogtorLimit.Text = "";
                    }
                }
                else
                {
                    txtAnalogtorLimit.Text = "";
                }
            }
        }

        /// <summary>
        /// Same signed ±1000 check as the torque limit box, writing to slot 1.
        /// </summary>
        private void txtAnalogtorLimitOffset_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Int16 outValue;
                bool ret = Int16.TryParse(txtAnalogtorLimitOffset.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= -1000) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[1].Index, 0x00, (UInt16)outValue);
                        txtAnalogtorLimitOffset.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogtorLimitOffset.Text = "";
                    }
                }
                else
                {
                    txtAnalogtorLimitOffset.Text = "";
                }
            }
        }

        /// <summary>
        /// Same signed ±1000 check, writing to slot 6 (0x2229, or 0x2214 for family 10).
        /// </summary>
        private void txtAnalogVelocity_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Int16 outValue;
                bool ret = Int16.TryParse(txtAnalogVelocity.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= -1000) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[6].Index, 0x00, (UInt16)outValue);
                        txtAnalogVelocity.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogVelocity.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelocity.Text = "";
                }
            }
        }

        /// <summary>
        /// Same signed ±1000 check, writing to slot 3 (0x221F, or 0x2215 for family 10).
        /// </summary>
        private void txtAnalogVelOverOffset_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Int16 outValue;
                bool ret = Int16.TryParse(txtAnalogVelOverOffset.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= -1000) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[3].Index, 0x00, (UInt16)outValue);
                        txtAnalogVelOverOffset.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogVelOverOffset.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelOverOffset.Text = "";
                }
            }
        }   
                                            
        /// <summary>
        /// Parses an unsigned value, so text such as "-3" fails to parse and clears the box; only
        /// the upper bound of 1000 restricts it. Writes to slot 8.
        /// </summary>
        private void txtAnalogTqCmdFLT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 outValue;
                bool ret = UInt16.TryParse(txtAnalogTqCmdFLT.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= 0) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[8].Index, 0x00, outValue);
                        txtAnalogTqCmdFLT.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogTqCmdFLT.Text = "";
                    }
                }
                else
                {
                    txtAnalogTqCmdFLT.Text = "";
                }
            }
        }

        /// <summary>
        /// Unsigned 0..1000 check, writing to slot 7 (0x2227, or 0x2217 for family 10).
        /// </summary>
        private void txtAnalogVelCmdFLT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 outValue;
                bool ret = UInt16.TryParse(txtAnalogVelCmdFLT.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= 0) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[7].Index, 0x00, outValue);
                        txtAnalogVelCmdFLT.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogVelCmdFLT.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelCmdFLT.Text = "";
                }
            }
        }

        /// <summary>
        /// Unsigned 0..1000 check, writing to slot 9 (0x222A, or 0x2216 for family 10).
        /// </summary>
        private void txtAnalogVelClampLvl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 outValue;
                bool ret = UInt16.TryParse(txtAnalogVelClampLvl.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= 0) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[9].Index, 0x00, outValue);
                        txtAnalogVelClampLvl.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogVelClampLvl.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelClampLvl.Text = "";
                }
            }
        }

        /// <summary>
        /// Unsigned 0..1000 check, writing to slot 10, which stays 0x2212 for every family. Its
        /// row, spTqClampLvl, is shown only for family 10.
        /// </summary>
        private void txtAnalogTqClampLvl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 outValue;
                bool ret = UInt16.TryParse(txtAnalogTqClampLvl.Text, out outValue);
                if (ret == true)
                {
                    if ((outValue >= 0) && (outValue <= 1000))
                    {
                        msg.WriteSdoWord(vectData[10].Index, 0x00, outValue);
                        txtAnalogTqClampLvl.Text = Convert.ToString(outValue);
                    }
                    else
                    {
                        txtAnalogTqClampLvl.Text = "";
                    }
                }
                else
                {
                    txtAnalogTqClampLvl.Text = "";
                }
            }
        }
        /// <summary>
        /// Copies the live torque limit shown in txtCurrentTorqueLimit into the offset object in
        /// slot 1, then re-reads every entry so the boxes show what the drive now holds.
        /// </summary>
        private void btResetValue1_Click(object sender, RoutedEventArgs e)
        {
            // Empty or non-numeric text writes nothing, and the range here leaves out both ends,
            // ±1000.
            Int16 outValue;
            if (Int16.TryParse(txtCurrentTorqueLimit.Text, out outValue) && (outValue > -1000) && (outValue < 1000))
            {
                msg.WriteSdoWord(vectData[1].Index, 0x00, (UInt16)outValue);
            }
            // Runs even when nothing was written, so the click always refreshes the panel.
            ReadParameters();
        }

        /// <summary>
        /// Copies the live velocity-over value into the offset object in slot 3, using the same
        /// strict bounds as the torque button (-999..999), then re-reads every entry.
        /// </summary>
        private void btResetValue2_Click(object sender, RoutedEventArgs e)
        {
           Int16 outValue;
           if (Int16.TryParse(txtCurrentVelocityOverValue.Text, out outValue) && (outValue > -1000) && (outValue < 1000))
           {
               msg.WriteSdoWord(vectData[3].Index, 0x00, (UInt16)outValue);
           }
           ReadParameters();
        }
        /// <summary>
        /// Enables the range choice and writes 1 or 2 from the current selection. WPF raises
        /// Checked when CheckFrameUsb sets IsChecked from a reply, so a read that turns the box on
        /// also writes the selection back.
        /// </summary>
        private void chkUseAnalog_Checked(object sender, RoutedEventArgs e)
        {
            cbAnalogInputRange.IsEnabled = true;
            WriteUseAnalogInputRange(cbAnalogInputRange.SelectedIndex);
        }
        /// <summary>
        /// Writes 0 to the family's use-analog object and locks the range choice. Like Checked,
        /// this also runs when a read reply clears the box.
        /// </summary>
        private void chkUseAnalog_Unchecked(object sender, RoutedEventArgs e)
        {
            if (nDrvFamily == 10)
            {
                msg.WriteSdoWord(0x220F, 0x00, 0);     
            }
            else
            {
                msg.WriteSdoWord(0x221E, 0x00, 0);     
            }
            cbAnalogInputRange.IsEnabled = false;
        }
        #region public Methods
		public FRAMEUSB DeQueueData()
		{
            return msg.DeQueueData();
		}

        /// <summary>
        /// Stores the frame and then drains every queued reply at once, so a single call can update
        /// several controls.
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
        /// <summary>
        /// Decodes one SDO reply. Index and size arrive byte-swapped and are swapped back with
        /// SWAP16. Only frames whose ProtocolCtrl is 0 update the panel. Signed fields go through
        /// SWAPI16 and unsigned ones through SWAP16. Indexes from both maps are listed, so replies
        /// land whichever family is set, and indexes that are not listed are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 index = msg.SWAP16(frame.sd.Index);
            byte sub = frame.sd.SubIndex;
            UInt16 size = msg.SWAP16(frame.sd.NumberofBytes);
			// Clearing, not subtracting, the axis bits: with axis 2 the offset is 0x1000, and
			// 0x321C becomes 0x221C.
			index = (ushort)(index & ~IdxOffset);
			if ( frame.sd.ProtocolCtrl == 0)
			{
				UInt16 value;
                switch (index)
                { 
                    case 0x2210: //8720
						txtAnalogtorLimit.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x2211: //8721
						txtAnalogtorLimitOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x2212: //8722
						txtAnalogTqClampLvl.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    case 0x220F: //8719
						// Any nonzero value checks the box; the range choice is not set from
						// whether the value is 1 or 2.
						value = msg.SWAP16(frame.sd.DataWord); ;
                        if (value > 0)
                            chkUseAnalog.IsChecked = true;
                        else
                            chkUseAnalog.IsChecked = false;
						break;
                    case 0x2213: //8723
						txtAnalogTqCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    case 0x2214: //8724
						txtAnalogVelocity.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						break;
                    case 0x2215: //8725
						txtAnalogVelOverOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						break;
                    case 0x2216: //8726
						txtAnalogVelClampLvl.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    case 0x2217: //8727
						txtAnalogVelCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    case 0x221C: //8732 torque.limit.rated
						txtAnalogtorLimit.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x221D: //8733 torque.limit.offset
						txtAnalogtorLimitOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    case 0x2615: //9749 torque.limit.cur
						txtCurrentTorqueLimit.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						break;
                    case 0x221E: //8734 input.analog.use 
						// Same rule as 0x220F, applied to the other families' use-analog object.
						value = msg.SWAP16(frame.sd.DataWord); ;
                        if (value > 0)
                            chkUseAnalog.IsChecked = true;
                        else
                            chkUseAnalog.IsChecked = false;
						break;
                    case 0x221F: //8735 velocity.over.offset 
						txtAnalogVelOverOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						break;
                    case 0x2616: //9750
						txtCurrentVelocityOverValue.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						break;
                    case 0x2229: //velocity.over.rated 8745
						txtAnalogVelocity.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						break;
                    case 0x2228: //tq.cmd.filter 8744
						txtAnalogTqCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    case 0x2227: //vel.cmd.filter 8743
						txtAnalogVelCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    case 0x222A: // 8746 velocity.over.clamp
						txtAnalogVelClampLvl.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
                    // These indexes are recognized but ignored.
                    case 0x2218:// 8728
                    case 0x2219:// 8729
                    case 0x221A:// 8730
                    case 0x221B:// 8731
                    case 0x2220:// 8736
                    case 0x2221:// 8737
                    case 0x2222:// 8738
                    case 0x2223:// 8739
                    case 0x2224:// 8740
                    case 0x2225:// 8741
                    case 0x2226:// 8742

                        break;
                }
            }
        }
        /// <summary>
        /// Issues one asynchronous read per table entry, sized by its length; with all eleven
        /// entries at two bytes, that is eleven word reads. Results appear only when the replies
        /// pass through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for(int i =0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }
        public void StopCommandAndHidePanel()
        {

        }
        /// <summary>
        /// Re-reads every entry with the current map, without remapping or starting the timer.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }


        public void UpdateChartData()
        {
            // Holds the protocol's lock for the whole drain, so CheckFrameUsb runs inside it for
            // every frame.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        
        /// <summary>
        /// Sets channel visibility and the torque-filter row for the family, remaps slots 0-9, and
        /// only then reads, so the reads go to that family's objects. The timer starts last. For
        /// example, family 10 turns slot 2 into 0x220F, the same object the checkbox writes.
        /// </summary>
        public void EnterPanel()
        {
            switch (nDrvFamily)
            {
                // Families 1 and 11-18 show channel 1 only; 2 shows both; 10 shows both and
                // enables the torque filter; 3 shows channel 1 and enables the filter. Case 0
                // hides both channels and leaves stTqCmdFLT as it was, while any unlisted value
                // hides both and disables the filter.
                case (byte)0://NO_SET_DRV_TYPE:
                    AnalogCh1.Visibility = Visibility.Hidden;
                    AnalogCh2.Visibility = Visibility.Hidden;
                    break;
                case (byte)1://LP1_DRV:
                case (byte)11://LP1_DRV:
                case (byte)12://LP1_DRV:
                case (byte)13://LP1_DRV:
                case (byte)14://LP1_DRV:
                case (byte)15://LP1_DRV:
                case (byte)16://LP1_DRV:
                case (byte)17:
                case (byte)18:
                    AnalogCh1.Visibility = Visibility.Visible;
                    AnalogCh2.Visibility = Visibility.Hidden;
					stTqCmdFLT.IsEnabled  = false;
                    break;
                case (byte)2://LP2_DRV:
                    AnalogCh1.Visibility = Visibility.Visible;
                    AnalogCh2.Visibility = Visibility.Visible;
					stTqCmdFLT.IsEnabled = false;
                    break;
                case (byte)10://LP3_DRV:
                    AnalogCh1.Visibility = Visibility.Visible;
                    AnalogCh2.Visibility = Visibility.Visible;
					stTqCmdFLT.IsEnabled = true;
                    break;
                case (byte)3://FEM_DRV:
                    AnalogCh1.Visibility = Visibility.Visible;
                    AnalogCh2.Visibility = Visibility.Hidden;
                    stTqCmdFLT.IsEnabled = true;
                    break;
                default:
                    AnalogCh1.Visibility = Visibility.Hidden;
                    AnalogCh2.Visibility = Visibility.Hidden;
					stTqCmdFLT.IsEnabled = false;
                    break;
            }
            if (nDrvFamily == 10)
            {
                spTqClampLvl.Visibility = Visibility.Visible;
                vectData[0].Index = 0x2210;
                vectData[1].Index = 0x2211;
                vectData[2].Index = 0x220F;
                vectData[3].Index = 0x2215;
                vectData[4].Index = 0x2615;
                vectData[5].Index = 0x2616;
                vectData[6].Index = 0x2214;
                vectData[7].Index = 0x2217;
                vectData[8].Index = 0x2213;
                vectData[9].Index = 0x2216;
            }
            else
            {
                spTqClampLvl.Visibility = Visibility.Hidden;

                vectData[0].Index = 0x221C;
                vectData[1].Index = 0x221D;
                vectData[2].Index = 0x221E;
                vectData[3].Index = 0x221F;
                vectData[4].Index = 0x2615;
                vectData[5].Index = 0x2616;
                vectData[6].Index = 0x2229;
                vectData[7].Index = 0x2227;
                vectData[8].Index = 0x2228;
                vectData[9].Index = 0x222A;
            }
            isActive = true;
            ReadParameters();
            timerReadPos.Enabled = true;

        }

        public void ExitPanel()
        {
            // Stops polling only; queued frames stay until ClearQueue runs.
            timerReadPos.Enabled = false;
            isActive = false;
        }

		public bool isPanelActive()
		{
			return isActive;
		}

		/// <summary>
		/// Clears the axis bits and then checks the index against the current map, so the answer
		/// depends on the last EnterPanel. After family 10 is set, 0x221C returns false even though
		/// CheckFrameUsb still decodes it.
		/// </summary>
		public bool isObjectListed (ushort index)
        {
			index = (ushort)(index & ~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
		}

        public void ClearQueue ()
        {
            msg.ClearAllQueue();
        }
        /// <summary>
        /// Only stored. It takes effect in the next EnterPanel and in the use-analog writes.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
			// For example, axis 2 gives 0x1000. Only incoming indexes are masked with this value.
			IdxOffset = (ushort)(numAxis * 0x0800);
        }

		public void SetVisiableForDrive()
		{
		}


        #endregion
		/******************* Analog Input ********************/


        private void cbAnalogInputRange_DropDownClosed(object sender, EventArgs e)
        {
            // Writes only while the box is checked, and rewrites the value even if the selection
            // did not change.
            if (chkUseAnalog.IsChecked == true)
            {
                WriteUseAnalogInputRange(cbAnalogInputRange.SelectedIndex);
            }
        }
        private void WriteUseAnalogInputRange(int selIndex)
        {
            // Selection 0 writes 1 and selection 1 writes 2 to the family's use-analog object; any
            // other index, such as -1 when nothing is selected, writes nothing.
            switch (selIndex)
            {
                case 0:
                    if (nDrvFamily == 10)
                    {
                        msg.WriteSdoWord(0x220F, 0x00, 1);
                    }
                    else
                    {
                        msg.WriteSdoWord(0x221E, 0x00, 1);
                    }
                    break;
                case 1:
                    if (nDrvFamily == 10)
                    {
                        msg.WriteSdoWord(0x220F, 0x00, 2);
                    }
                    else
                    {
                        msg.WriteSdoWord(0x221E, 0x00, 2);
                    }
                    break;
            }
        }
    }

}
