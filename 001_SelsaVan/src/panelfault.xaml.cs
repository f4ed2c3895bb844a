/*
 * Runs a WPF panel that reads and edits a drive's fault and protection parameters as SDO objects
 * through one BaseProtocol instance. A fixed table of fifteen object entries drives every bulk
 * read. Text boxes, two combo boxes and check boxes each write their own object when the user
 * changes them. Replies arrive through AddtoQueue, which drains the shared receive queue under its
 * lock. CheckFrameUsb then strips the per-axis index offset from each reply and copies its value
 * into the matching control. SetDriveAxis and EnterPanel both start a full read after updating the
 * offset or the visible rows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace SelsaVan
{
    public partial class PanelFault : UserControl, IPanel
    {
        /// <summary>
        /// Table of the fifteen objects this panel owns. ReadParameters uses it to choose the read
        /// size for each object, and isObjectListed uses it to decide which reply indexes belong
        /// here.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[15];
        /// <summary>
        /// Local copy of the bit mask in object 8212. Each check-box handler changes one bit and
        /// writes the whole word, so this copy must match the drive. A reply for 8212 in
        /// CheckFrameUsb overwrites it.
        /// </summary>
        private ushort WarnMask = 0;

        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel, and reported by isPanelActive.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// Single protocol object for this panel. Every read and write is queued here, and
        /// AddtoQueue and UpdateChartData take replies from its receive queue.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Drive family code from SetDriveFamily. SetVisiableForDrive reads it to pick which grid
        /// rows and options to show.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Per-axis index offset, set to numAxis * 0x800 by SetDriveAxis. Reply indexes are masked
        /// with its complement before matching, so for axis 1 a reply index of 24677 + 2048 = 26725
        /// matches 24677 again.
        /// </summary>
        private ushort IdxOffset = 0;

        /// <summary>
        /// Fills the object table and gives each text box its object address and allowed range, so
        /// the box can produce a value for its KeyDown handler to write. Entries 4, 8 and 12 to 14
        /// get no text box because combo boxes or check boxes write them.
        /// </summary>
        public PanelFault()
        {
            InitializeComponent();
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 24677;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 4;
            // The only 4-byte entry, so it gets a DWord range, from 0 up to 2^30 - 1 = 1073741823.
            // Its KeyDown handler writes DATA32 to match.
            txtFollErrorWindow.SetRangeDWord(vectData[0].Index, vectData[0].SubIdx, 0, 1073741823);

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 24678;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 2;
            txtFollErrorTimeOut.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 0, 65535);            

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 8975;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 2;
            txtOverSpeedDetection.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 0, 10000);

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 8976;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 2;
            txtOverSpeedError.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 0, 10000);

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 8198;
            vectData[4].SubIdx = 0;
            // Object 8198 packs the HiByte and LowByte combo selections into one word, so it has
            // no text box.
            vectData[4].Lenght = 2;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 8199;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;
            txtMainPowerTime.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 0, 5000);

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 8207;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 2;
            // The lower bound here is 10, not 0, so values 0 to 9 fall outside this box's range.
            txtOverloadcheck.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 10, 120);

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 8208;
            vectData[7].SubIdx = 0;
            vectData[7].Lenght = 2;
            txtOverloadWarn.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 0, 100);

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 8212;
            vectData[8].SubIdx = 0;
            // Object 8212 is the warning mask that the rs0 to rs7, rs14 and rs15 check boxes edit
            // bit by bit.
            vectData[8].Lenght = 2;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 8242;
            vectData[9].SubIdx = 0;
            vectData[9].Lenght = 2;
            txtTimeAtPeakCurrent.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 1, 65535);

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 8243;
            vectData[10].SubIdx = 0;
            vectData[10].Lenght = 2;
            txtUnderVtgFaultLevel.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 20, 85);

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 8244;
            vectData[11].SubIdx = 0;
            vectData[11].Lenght = 2;
            txtOverVtgFaultLevel.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 20, 85);

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 8245;
            vectData[12].SubIdx = 0;
            // Objects 8245 to 8247 (entries 12 to 14) are on/off flags written as 1 or 0 by the
            // rs16 to rs18 check boxes.
            vectData[12].Lenght = 2;

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 8246;
            vectData[13].SubIdx = 0;
            vectData[13].Lenght = 2;

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 8247;
            vectData[14].SubIdx = 0;
            vectData[14].Lenght = 2;
            // These start at 0 before the control is loaded, so the IsLoaded guards in the
            // SelectionChanged handlers send no write for them.
            LowByte.SelectedIndex = 0;
            HiByte.SelectedIndex = 0;
        }
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Writes a fixed DWord to object 0x1010, subindex 1, asking the drive to keep its
            // current values across power cycles.
            msg.WriteSdoDWord(0x1010, 1, 0x65766173); //write save value in eeprom
        }

        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        /// <summary>
        /// Queues one read for each table entry, sized by Lenght: 1 byte, 2 bytes or 4 bytes. An
        /// entry with any other length is skipped without a read. The values arrive later through
        /// AddtoQueue and CheckFrameUsb, not as return values.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1) msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2) msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4) msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        #region Writing Value in Parameter
        /// <summary>
        /// The value is written only when the box reports a change, so plain navigation keys send
        /// nothing. This is the only text box that writes a DWord (DATA32). The other boxes write
        /// DATA16.
        /// </summary>
        private void txtFollErrorWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFollErrorWindow.IsChanged())
            {
                msg.WriteSdoDWord(txtFollErrorWindow.Index, txtFollErrorWindow.SubIdx, txtFollErrorWindow.oprVal.DATA32);
            }
        }

        private void txtFollErrorTimeOut_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFollErrorTimeOut.IsChanged())
            {
                msg.WriteSdoWord(txtFollErrorTimeOut.Index, txtFollErrorTimeOut.SubIdx, txtFollErrorTimeOut.oprVal.DATA16);
            }
        }

        private void txtOverSpeedDetection_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverSpeedDetection.IsChanged())
            {
                msg.WriteSdoWord(txtOverSpeedDetection.Index, txtOverSpeedDetection.SubIdx, txtOverSpeedDetection.oprVal.DATA16);
            }
        }

        private void txtOverSpeedError_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverSpeedError.IsChanged())
            {
                msg.WriteSdoWord(txtOverSpeedError.Index, txtOverSpeedError.SubIdx, txtOverSpeedError.oprVal.DATA16);
            }
        }

        private void txtMainPowerTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMainPowerTime.IsChanged())
            {
                msg.WriteSdoWord(txtMainPowerTime.Index, txtMainPowerTime.SubIdx, txtMainPowerTime.oprVal.DATA16);
            }
        }

        private void txtOverloadcheck_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverloadcheck.IsChanged())
            {
                msg.WriteSdoWord(txtOverloadcheck.Index, txtOverloadcheck.SubIdx, txtOverloadcheck.oprVal.DATA16);
            }
        }

        private void txtOverloadWarn_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverloadWarn.IsChanged())
            {
                msg.WriteSdoWord(txtOverloadWarn.Index, txtOverloadWarn.SubIdx, txtOverloadWarn.oprVal.DATA16);
            }
        }

        private void txtTimeAtPeakCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTimeAtPeakCurrent.IsChanged())
            {
                msg.WriteSdoWord(txtTimeAtPeakCurrent.Index, txtTimeAtPeakCurrent.SubIdx, txtTimeAtPeakCurrent.oprVal.DATA16);
            }
        }

        private void txtUnderVtgFaultLevel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtUnderVtgFaultLevel.IsChanged())
            {
                msg.WriteSdoWord(txtUnderVtgFaultLevel.Index, txtUnderVtgFaultLevel.SubIdx, txtUnderVtgFaultLevel.oprVal.DATA16);
            }
        }

        private void txtOverVtgFaultLevel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverVtgFaultLevel.IsChanged())
            {
                msg.WriteSdoWord(txtOverVtgFaultLevel.Index, txtOverVtgFaultLevel.SubIdx, txtOverVtgFaultLevel.oprVal.DATA16);
            }
        }
        #endregion

        #region ComboBox Selecttion changed
        /// <summary>
        /// Rebuilds object 8198 from both combo selections, HiByte in the upper four bits and
        /// LowByte in the lower four. Either combo changing sends the same combined word.
        /// </summary>
        private void LowByte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!LowByte.IsLoaded) return;
            // Example: HiByte index 2 and LowByte index 5 give (2 << 4) | 5 = 37 (0x25).
            msg.WriteSdoWord(8198, 0, GetValueFromSelection((ushort)HiByte.SelectedIndex, (ushort)LowByte.SelectedIndex));
        }

        private void HiByte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!HiByte.IsLoaded) return;
            msg.WriteSdoWord(8198, 0, GetValueFromSelection((ushort)HiByte.SelectedIndex, (ushort)LowByte.SelectedIndex));
        }
        #endregion

        #region WarnMask bit0 to bit7, bit14 and bit15 checked
        /// <summary>
        /// Sets bit 0 in the local mask and writes all 16 bits. Writing the whole word keeps the
        /// other bits at their last known state.
        /// </summary>
        private void rs0_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 0);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs1_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 1);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs2_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 2);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs3_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 3);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs4_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 4);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs5_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 5);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs6_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 6);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs7_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 7);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        /// <summary>
        /// Bits 8 to 13 have no check box, so they keep whatever value the last read of 8212 or the
        /// last write left in WarnMask.
        /// </summary>
        private void rs14_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 14);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs15_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 15);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }
        #endregion

        #region Check button changed
        /// <summary>
        /// Each of these three check boxes owns a whole word-sized flag object. Checking writes 1,
        /// and the matching Unchecked handler writes 0.
        /// </summary>
        private void rs16_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8245, 0, 1);
        }

        private void rs17_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8246, 0, 1);
        }

        private void rs18_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8247, 0, 1);
        }
        #endregion

        #region Unchecked button of WarnMask
        private void rs0_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears bit 0 and writes the full mask. Example: a WarnMask of 0x4003 becomes 0x4002.
            WarnMask = (ushort)ResetBit(WarnMask, 0);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs1_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 1);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs2_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 2);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs3_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 3);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs4_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 4);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs5_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 5);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs6_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 6);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs7_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 7);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs14_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 14);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }

        private void rs15_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 15);
            msg.WriteSdoWord(8212, 0, WarnMask);
        }
        #endregion

        #region Unchecked Check Button
        private void rs16_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8245, 0, 0);
        }

        private void rs17_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8246, 0, 0);
        }

        private void rs18_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8247, 0, 0);
        }
        #endregion

        /// <summary>
        /// Selecting all the text on focus lets typed input replace the old value instead of being
        /// added to it.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// Packs two 4-bit selections into one word. CheckFrameUsb splits a reply with &gt;&gt; 4
        /// and &amp; 0xF, so the round trip only restores the low selection when its index is below
        /// 16. A larger low value overlaps the high field when OR-ed in.
        /// </summary>
        public UInt16 GetValueFromSelection(UInt16 valHigh, UInt16 valLow)
        {
            ushort val = (UInt16)(valHigh << 4);
            val |= (ushort)(valLow);
            return val;
        }

        private uint ResetBit(uint value, int bitpos)
        {
            // The mask is 2 to the power of bitpos. Bit 14 gives 16384 (0x4000), and bit 15 gives
            // 32768 (0x8000).
            uint setbit = (uint)Math.Pow((double)2, (double)bitpos);
            return value & ~setbit;
        }

        private uint SetBit(uint value, int bitpos)
        {
            // Same power-of-two mask as ResetBit, OR-ed in instead of cleared. Callers cast the
            // result back to ushort, which is lossless for bit positions up to 15.
            uint mask = (uint)Math.Pow((double)2, (double)bitpos);
            return (value | mask);
        }

        #region Interface Implementation
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Queues an incoming frame and then drains the receive queue at once. This means every
        /// reply is applied to the controls during this call.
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
            // Index and length arrive in the other byte order, so they pass through SWAP16 before
            // comparison.
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            byte ProtocolCtrl = frame.sd.ProtocolCtrl;
            ushort len = msg.SWAP16(frame.sd.NumberofBytes);
            // Removes the axis offset so replies for any axis match the base indexes in the switch
            // below.
            idx &= (ushort)~IdxOffset;

            // Only frames with ProtocolCtrl 0 are applied. Any other frame, and any index not
            // listed in the switch, changes nothing.
            if (ProtocolCtrl == 0)  //SDO response after write 
            {
                switch (idx)
                {
                    case 24677:
                        {
                            // The only 32-bit object, so it reads DataDWord through SWAP32. Every
                            // other case uses the 16-bit DataWord.
                            this.txtFollErrorWindow.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        }

                    case 24678:
                        {
                            this.txtFollErrorTimeOut.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8975:
                        {
                            this.txtOverSpeedDetection.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8976:
                        {
                            this.txtOverSpeedError.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8198:
                        {
                            // Splits the word the same way GetValueFromSelection built it.
                            // Example: 37 gives HiByte 2 and LowByte 5.
                            this.HiByte.SelectedIndex = msg.SWAP16(frame.sd.DataWord) >> 4;
                            this.LowByte.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xF;
                            break;
                        }

                    case 8199:
                        {
                            this.txtMainPowerTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8207:
                        {
                            this.txtOverloadcheck.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8208:
                        {
                            this.txtOverloadWarn.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8242:
                        {
                            this.txtTimeAtPeakCurrent.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8243:
                        {
                            this.txtUnderVtgFaultLevel.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8244:
                        {
                            this.txtOverVtgFaultLevel.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        }

                    case 8245:
                        {
                            // Any non-zero value checks the box, and only 0 clears it.
                            this.rs16.IsChecked = (msg.SWAP16(frame.sd.DataWord) == 0) ? false : true;
                            break;
                        }

                    case 8246:
                        {
                            this.rs17.IsChecked = (msg.SWAP16(frame.sd.DataWord) == 0) ? false : true;
                            break;
                        }

                    case 8247:
                        {
                            this.rs18.IsChecked = (msg.SWAP16(frame.sd.DataWord) == 0) ? false : true;
                            break;
                        }

                    case 8212:
                        {
                            // Refreshes the local mask from the drive so later single-bit edits
                            // start from the drive's real value, and then mirrors the ten edited
                            // bits into the check boxes.
                            WarnMask = msg.SWAP16(frame.sd.DataWord);
                            int bit = WarnMask & 0x1;
                            if (bit > 0) this.rs0.IsChecked = true;
                            else this.rs0.IsChecked = false;

                            bit = (WarnMask & 0x2) >> 1;
                            if (bit > 0) this.rs1.IsChecked = true;
                            else this.rs1.IsChecked = false;

                            bit = (WarnMask & 0x4) >> 2;
                            if (bit > 0) this.rs2.IsChecked = true;
                            else this.rs2.IsChecked = false;

                            bit = (WarnMask & 0x8) >> 3;
                            if (bit > 0) this.rs3.IsChecked = true;
                            else this.rs3.IsChecked = false;

                            bit = (WarnMask & 0x10) >> 4;
                            if (bit > 0) this.rs4.IsChecked = true;
                            else this.rs4.IsChecked = false;

                            bit = (WarnMask & 0x20) >> 5;
                            if (bit > 0) this.rs5.IsChecked = true;
                            else this.rs5.IsChecked = false;

                            bit = (WarnMask & 0x40) >> 6;
                            if (bit > 0) this.rs6.IsChecked = true;
                            else this.rs6.IsChecked = false;

                            bit = (WarnMask & 0x80) >> 7;
                            if (bit > 0) this.rs7.IsChecked = true;
                            else this.rs7.IsChecked = false;

                            // Bits 8 to 13 are stored in WarnMask but have no check box to show
                            // them.
                            bit = (WarnMask & 0x4000) >> 14;
                            if (bit > 0) this.rs14.IsChecked = true;
                            else this.rs14.IsChecked = false;

                            bit = (WarnMask & 0x8000) >> 15;
                            if (bit > 0) this.rs15.IsChecked = true;
                            else this.rs15.IsChecked = false;
                            break;
                        }
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            // Triggers the same full read as the Read All button.
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // Holds the protocol's lock while draining, so frames added to the queue under that
            // lock are not handled halfway. Every queued reply is applied before the lock is
            // released.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue()); //remove responsed data from queue
                }
            }
        }

        /// <summary>
        /// Marks the panel active, updates which rows show for the current drive family, and then
        /// requests fresh values.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();
        }

        public void ExitPanel()
        {
            isActive = false;
            StopCommandAndHidePanel();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Compares the offset-stripped index against all fifteen table entries. This includes the
        /// entries that have no text box, such as the mask and flag objects.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Stores the family and reapplies visibility at once. It does not start a read.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
            SetVisiableForDrive();
        }

        /// <summary>
        /// Only numAxis is used. The offset is 0x800 per axis (axis 2 gives 4096), and all values
        /// are reread for the new axis.
        /// </summary>
        public void SetDriveAxis(UInt16 numAxis, String Axis)
        {
            IdxOffset = (UInt16)(numAxis * 0x800);

            ReadParameters();
        }
        /// <summary>
        /// Reapplies row visibility for the stored family each time it runs, and re-enables rs15
        /// first. Only ServoGeneri disables rs15 again.
        /// </summary>
        public void SetVisiableForDrive()
        {
            Utility ut = new Utility();
            rs15.IsEnabled = true;  //standard mode
            // Rows 8 to 11 are first passed to GridItemShow with true for each of the three
            // Z24/700S families. The shared case below passes the same rows again with false.
            ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoZ24c, gridContents, 8, 11, true);
            ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoZ24, gridContents, 8, 11, true);
            ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.Servo700S, gridContents, 8, 11, true);


            switch (nDrvFamily)
            {
                case (System.UInt16)Protocol.DRVFAMILY.ServoM3:
                    {
                        // For ServoM3, row ranges 12 to 13, 16 to 18 and 32 to 35 are passed to
                        // GridItemShow with true. The condition is always true inside this case.
                        ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoM3, gridContents, 12, 13, true);
                        ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoM3, gridContents, 16, 18, true);
                        ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoM3, gridContents, 32, 35, true);
                        break;
                    }

                case (System.UInt16)Protocol.DRVFAMILY.ServoGeneri:
                    {
                        rs15.IsEnabled = false;    //fast mode
                        break;
                    }

                case (System.UInt16)Protocol.DRVFAMILY.ServoZ24c:
                case (System.UInt16)Protocol.DRVFAMILY.ServoZ24:
                case (System.UInt16)Protocol.DRVFAMILY.Servo700S:
                    {
                        // Repeats the three calls for rows 8 to 11 with the last argument false.
                        // The shown code does not say what GridItemShow does with that flag.
                        ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoZ24c, gridContents, 8, 11, false);
                        ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.ServoZ24, gridContents, 8, 11, false);
                        ut.GridItemShow(nDrvFamily == (System.UInt16)Protocol.DRVFAMILY.Servo700S, gridContents, 8, 11, false);
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Address and size of one object in the table. Lenght holds the byte count (1, 2 or 4)
        /// that ReadParameters uses to pick the read call.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
    }
}
