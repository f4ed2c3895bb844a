/*
 * Edits six drive parameters over SDO: a flag at 0x2009 that a checkbox toggles, and five word
 * values at 0x200A to 0x200E held in range-checked text boxes. Reads are queued by ReadParameters
 * when the panel is entered or shown. Replies come in through AddtoQueue, which drains the receive
 * queue under msg.lockObj into CheckFrameUsb, and that method fills the controls. Writes go out
 * from the checkbox handlers and from key presses on the text boxes. SetDriveFamily decides
 * whether the grid rows are shown for the current drive.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Resources;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelBasicResistor.xaml
    /// </summary>
    public partial class PanelBasicResistor : UserControl, IPanel
    {
        /// <summary>
        /// Describes one object to read; Lenght picks a byte, word or dword read in ReadParameters.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;//1-> 8bit, 2-> 16bit, 4-> 32bit
        }
        /// <summary>
        /// Table of the objects at 0x2009 to 0x200E, filled in the constructor and used by
        /// ReadParameters and isObjectListed.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[6];
        /// <summary>
        /// Owns the send and receive queues; every read and write from this panel goes through it.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
        private bool isActive = false;
        private UInt16 nDrvFamily = 0;
        public PanelBasicResistor()
        {
            InitializeComponent();

            this.chkUseExternalResistor.IsChecked = false;

            vectData[0] = new _OBJECT_TUNINNG_();
            // Entry 0 has no text box; it backs the checkbox, which writes 1 or 0 to 0x2009.
            vectData[0].Index = 0x2009; vectData[0].SubIdx = 0x00; vectData[0].Lenght = 2;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x200A; vectData[1].SubIdx = 0x00; vectData[1].Lenght = 2;
            // SetRangeWord binds the box to its index, subindex and min/max; the KeyDown handlers
            // later read Index and SubIdx back from the control, so the table and the controls
            // must agree.
            txtDeratingFactor.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 0, 200);

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x200B; vectData[2].SubIdx = 0x00; vectData[2].Lenght = 2;
            txtResistorValue.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 0, 1000);

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x200C; vectData[3].SubIdx = 0x00; vectData[3].Lenght = 2;
            txtResistorPower.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 0, 30000);

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x200D; vectData[4].SubIdx = 0x00; vectData[4].Lenght = 2;
            txtResistorPeakPower.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 50000);

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x200E; vectData[5].SubIdx = 0x00; vectData[5].Lenght = 2;
            txtDurationTimePeakPower.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 50000);
        }
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Writes a fixed 32-bit constant to object 0x1010, subindex 4, exactly as given.
            msg.FixedWriteSdoDWord(0x1010, 0x04, 0x65766173);
        }

        private void chkUseExternalResistor_Checked(object sender, RoutedEventArgs e)
        {
            // This handler also runs when CheckFrameUsb changes IsChecked from a drive reply, and
            // then sends the received value back as a write.
            msg.FixedWriteSdoWord(0x2009, 0x00, 1);
            this.txtResistorValue.IsEnabled = true;
            this.txtResistorPower.IsEnabled = true;
            this.txtResistorPeakPower.IsEnabled = true;
            this.txtDurationTimePeakPower.IsEnabled = true;
        }

        private void chkUseExternalResistor_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.FixedWriteSdoWord(0x2009, 0x00, 0);
            this.txtResistorValue.IsEnabled = false;
            this.txtResistorPower.IsEnabled = false;
            this.txtResistorPeakPower.IsEnabled = false;
            this.txtDurationTimePeakPower.IsEnabled = false;
        }

        private void txtResistorValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Raised on every key press, but the word is written only when IsChanged reports true;
            // oprVal.DATA16 is the 16-bit value that is sent.
            if (this.txtResistorValue.IsChanged())
                msg.FixedWriteSdoWord(this.txtResistorValue.Index, this.txtResistorValue.SubIdx, this.txtResistorValue.oprVal.DATA16);
        }

        private void txtResistorPower_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this.txtResistorPower.IsChanged())
                msg.FixedWriteSdoWord(this.txtResistorPower.Index, this.txtResistorPower.SubIdx, this.txtResistorPower.oprVal.DATA16);
        }

        private void txtResistorPeakPower_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this.txtResistorPeakPower.IsChanged())
                msg.FixedWriteSdoWord(this.txtResistorPeakPower.Index, this.txtResistorPeakPower.SubIdx, this.txtResistorPeakPower.oprVal.DATA16);
        }

        private void txtDurationTimePeakPower_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this.txtDurationTimePeakPower.IsChanged())
                msg.FixedWriteSdoWord(this.txtDurationTimePeakPower.Index, this.txtDurationTimePeakPower.SubIdx, this.txtDurationTimePeakPower.oprVal.DATA16);
        }

        private void txtDeratingFactor_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this.txtDeratingFactor.IsChanged())
                msg.FixedWriteSdoWord(this.txtDeratingFactor.Index, this.txtDeratingFactor.SubIdx, this.txtDeratingFactor.oprVal.DATA16);
        }

        /// <summary>
        /// Selecting all on focus makes typing replace the whole value.
        /// </summary>
        private void TextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
            (sender as TextBox).Focus();
        }
        
        #region Interface Panel Implement

        /// <summary>
        /// Hosting code pulls outgoing frames here and counts them with GetNumberSendFrame.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // Each added frame is followed by a full drain of the receive queue, so the controls
            // update right away.
            UpdateChartData();


        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and data fields go through msg.SWAP16 before they are compared with the object
            // indices or shown.
            ushort index = msg.SWAP16(frame.sd.Index);
            byte subindex = frame.sd.SubIndex;
            ushort numbytes = msg.SWAP16(frame.sd.NumberofBytes);

            // Only SDO frames are decoded; every other protocol control value is ignored.
            if (frame.sd.ProtocolCtrl == (byte)PROTOCOL_Control.bySDO)
            {
                switch (index)
                {
                    case 0x2009:
                        // Only bit 0 of the returned word sets the checkbox: a word of 3 checks
                        // it, a word of 2 clears it.
                        this.chkUseExternalResistor.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x01) == 1);
                        if (this.chkUseExternalResistor.IsChecked == true)
                        {
                            this.txtResistorValue.IsEnabled = true;
                            this.txtResistorPower.IsEnabled = true;
                            this.txtResistorPeakPower.IsEnabled = true;
                            this.txtDurationTimePeakPower.IsEnabled = true;
                        }
                        else
                        {
                            this.txtResistorValue.IsEnabled = false;
                            this.txtResistorPower.IsEnabled = false;
                            this.txtResistorPeakPower.IsEnabled = false;
                            this.txtDurationTimePeakPower.IsEnabled = false;
                        }
                        break;

                    case 0x200B:
                        // Values are shown as unsigned decimal text in the inner TextBox.
                        this.txtResistorValue.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord)));
                        break;
                    case 0x200C:
                        this.txtResistorPower.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord)));
                        break;
                    case 0x200D:
                        this.txtResistorPeakPower.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord)));
                        break;
                    case 0x200E:
                        this.txtDurationTimePeakPower.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord)));
                        break;
                    case 0x200A:
                        this.txtDeratingFactor.tb.Text = (Convert.ToString(msg.SWAP16(frame.sd.DataWord)));
                        break;

                    // Indices not handled here leave the panel unchanged.
                    default:
                        break;
                }

            }
        }
        
        private void ReadParameters()
        {
            // Queues one read per table entry, in table order; entries whose Lenght is not 1, 2 or
            // 4 are skipped. All six entries are currently 2, so each is a word read.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1) msg.FixedReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2) msg.FixedReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4) msg.fixedReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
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
            // Draining under msg.lockObj keeps other users of that lock from touching the receive
            // queue while frames are processed.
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
            // Visibility is refreshed before the reads are queued, so the rows match the drive
            // family when replies arrive.
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();
        }
        public void ExitPanel()
        {
            isActive = false;
        }
        public bool isPanelActive()
        {
            return isActive;
        }
        /// <summary>
        /// Linear search over the table; 0x1010, written by the save button, is not listed.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            for(int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(ushort drvType)
        {
            this.nDrvFamily = drvType;
            // SetVisiableForDrive reads nDrvFamily, so the field has to be stored before the call.
            this.SetVisiableForDrive();
        }

        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
        }

        public void SetVisiableForDrive()
        {
            Utility u = new Utility();
            // The listed families show the resistor grid; any other family value hides it.
            switch (this.nDrvFamily)
            {
                case (UInt16)DriveModel.iS7:
                case (UInt16)DriveModel.iP5A:
                case (UInt16)DriveModel.iEC:
                case (UInt16)DriveModel.iS5:
                case (UInt16)DriveModel._iS5P_:
				case (UInt16)DriveModel.iS7P_STO:
				case (UInt16)DriveModel.ARES:
                case (UInt16)DriveModel.Eco:
				case (UInt16)DriveModel.Eco_Realtime:
				case (UInt16)DriveModel.Integrated:
                case (UInt16)DriveModel.Integrated_Realtime:
                    u.GridItemShow(true, this.gridResistor, 1, 7, true);
                    break;
                default:
                    u.GridItemShow(false, this.gridResistor, 1, 7, true);
                    break;
            }
        }
        #endregion
    }
}
