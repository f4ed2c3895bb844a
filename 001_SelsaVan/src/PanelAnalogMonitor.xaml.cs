/*
 * A WPF panel that shows and edits seven drive parameters, objects 0x2220 to 0x2226, through SDO
 * reads and writes sent by one BaseProtocol instance. Entering the panel enables the monitor
 * channels for the current drive family and queues a read for each parameter. Replies arrive
 * through AddtoQueue, which drains the receive queue under the protocol's lock and passes each
 * frame to CheckFrameUsb, which fills the checkbox, combo boxes and text fields. User edits are
 * written back at once. SetDriveFamily and SetDriveAxis should be called before EnterPanel,
 * because they set the channel choice and the index offset it relies on.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    public partial class PanelAnalogMonitor : UserControl, IPanel
    {
        /// <summary>
        /// Shared range for the offset and scale fields: the minimum is -(2^30 - 1) and the maximum
        /// is 2^30.
        /// </summary>
        const int MINSCALEOFFSET = (-1073741823);
        const int MAXSCALEOFFSET = 1073741824;

        /// <summary>
        /// Describes one drive object. ReadParameters uses Lenght to pick a byte, word or dword
        /// read and skips any other length.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
       
        /// <summary>
        /// Seven entries, filled in the constructor in order 0x2220 to 0x2226. Both ReadParameters
        /// and isObjectListed walk this array.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];
        /// <summary>
        /// Owns the send and receive queues and the lock used by UpdateChartData. Every read and
        /// write in this panel goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Stays 0 until SetDriveFamily is called, and family 0 enables only channel 1 in
        /// EnterPanel.
        /// </summary>
        UInt16 nDrvFamily = 0;
        /// <summary>
        /// Axis offset that CheckFrameUsb and isObjectListed mask out of incoming indexes.
        /// </summary>
        UInt16 IdxOffset = 0;
        bool isActive = false;
        public PanelAnalogMonitor()
        {
            InitializeComponent();

            cbxS1.IsChecked = false;
            // The combo handlers return early while the control is not loaded, so these starting
            // selections send nothing to the drive.
            cbxS2.SelectedIndex = 0;
            cbxS3.SelectedIndex = 0;

            // The first three objects are word-sized and map to the checkbox and the two combo
            // boxes.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2220;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2221;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2222;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0;
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2223;
            vectData[3].Lenght = 4;
            vectData[3].SubIdx = 0;
            // Binds the text field to its object and signed 32-bit range. The key handlers later
            // write to the field's Index and SubIdx.
            txtOffsetCh1.SetRangeSDWord(vectData[3].Index, vectData[3].SubIdx, MINSCALEOFFSET, MAXSCALEOFFSET);
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2224;
            vectData[4].Lenght = 4;
            vectData[4].SubIdx = 0;
            txtOffsetCh2.SetRangeSDWord(vectData[4].Index, vectData[4].SubIdx, MINSCALEOFFSET, MAXSCALEOFFSET);
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2225;
            vectData[5].Lenght = 4;
            vectData[5].SubIdx = 0;
            txtScaleCh1.SetRangeSDWord(vectData[5].Index, vectData[5].SubIdx, MINSCALEOFFSET, MAXSCALEOFFSET);
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2226;
            vectData[6].Lenght = 4;
            vectData[6].SubIdx = 0;
            txtScaleCh2.SetRangeSDWord(vectData[6].Index, vectData[6].SubIdx, MINSCALEOFFSET, MAXSCALEOFFSET);

        }
        /// <summary>
        /// Writes only when IsChanged reports a new value. The signed value is cast to UInt32 to
        /// keep its bit pattern, so -1 is sent as 0xFFFFFFFF.
        /// </summary>
        private void txtOffsetCh1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
           if (txtOffsetCh1.IsChanged())
            {
                msg.WriteSdoDWord(txtOffsetCh1.Index, txtOffsetCh1.SubIdx,(UInt32)txtOffsetCh1.oprVal.DATA32S);
            }
         }

        private void txtScaleCh1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtScaleCh1.IsChanged())
            {
                msg.WriteSdoDWord(txtScaleCh1.Index, txtScaleCh1.SubIdx, (UInt32)txtScaleCh1.oprVal.DATA32S);
            }
        }

        private void txtOffsetCh2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtOffsetCh2.IsChanged())
            {
                msg.WriteSdoDWord(txtOffsetCh2.Index, txtOffsetCh2.SubIdx, (UInt32)txtOffsetCh2.oprVal.DATA32S);
            }
        }

        private void txtScaleCh2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtScaleCh2.IsChanged())
            {
                msg.WriteSdoDWord(txtScaleCh2.Index, txtScaleCh2.SubIdx, (UInt32)txtScaleCh2.oprVal.DATA32S);
            }
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            // Writes a fixed dword to object 0x1010, subindex 1.
            msg.WriteSdoDWord(0x1010, 0x1, 0x65766173);
        }

        private void btRestore_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The combo box's position is sent as the word value, so selecting the third item writes 2
        /// to 0x2221.
        /// </summary>
        private void cbxS2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxS2.IsLoaded == false) return;
            ComboBox cb = (ComboBox)sender;
            
            msg.WriteSdoWord((0x2221), 0, (UInt16)cb.SelectedIndex);
        }

        private void cbxS3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxS3.IsLoaded == false) return;
            ComboBox cb = (ComboBox)sender;

            msg.WriteSdoWord((0x2222), 0, (UInt16)cb.SelectedIndex);
        }

        /// <summary>
        /// A checked box writes 1 to 0x2220, and the Unchecked handler below writes 0.
        /// </summary>
        private void cbxS1_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord((0x2220), 0, (UInt16)1);
        }

        private void cbxS1_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord((0x2220), 0, (UInt16)0);
        }

        #region IPanel members
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Each incoming frame is stored in msg, and then every pending reply is processed at once.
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
        /// Index and count arrive in swapped byte order. The mask removes the axis offset: with
        /// axis 1 (offset 0x800), 0x2A20 becomes 0x2220.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 idx = msg.SWAP16(frame.sd.Index); ;
            byte sub = frame.sd.SubIndex;
            UInt16 cnt = msg.SWAP16(frame.sd.NumberofBytes);
            idx &= (UInt16)~(IdxOffset);

            // Only READ replies update the controls. Frames with any other protocol control value
            // are ignored.
            if (frame.sd.ProtocolCtrl == (byte)PROTOCOL.READ)
            {
                switch (idx)
                {
                    case 0x2220:
                        // Only the low byte counts, and any nonzero value checks the box.
                        int data = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        if (data > 0) cbxS1.IsChecked = true;
                        else
                        {
                            cbxS1.IsChecked = false;
                        }
                        break;
                    case 0x2221:
                        // The low byte of the reply becomes the combo box position.
                        cbxS2.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        break;
                    case 0x2222:
                        cbxS3.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xff;
                        break;
                    case 0x2223:
                        // Offsets are decoded as signed (SWAPI32), while the scales below are
                        // decoded as unsigned (SWAP32), so a scale with the top bit set shows as a
                        // large positive number.
                        txtOffsetCh1.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2224:
                        txtOffsetCh2.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2225:
                        txtScaleCh1.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x2226:
                        txtScaleCh2.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                }
            }
        }

        /// <summary>
        /// Queues one read per entry in array order and returns before any reply arrives. The
        /// replies come back later through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {

            for (int i = 0; i < vectData.Length; i++)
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
        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                // The lock is held for the whole loop.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    // Each dequeued frame is decoded and shown before the next one is taken.
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        public void EnterPanel()
        {
            // Family codes choose the enabled channels. For example, 9 enables both channels, 16
            // enables only channel 1, and any code not listed disables both.
            switch (nDrvFamily)
            {

                case 0:
                    AnalogMonCH1.IsEnabled = true;
                    AnalogMonCH2.IsEnabled = false; 
                        break;
                case 1:
                case 2:
                case 3:
                case 9:
                case 11:
                case 12:
                    AnalogMonCH1.IsEnabled = true;
                    AnalogMonCH2.IsEnabled = true; 
                    break;
                case 16:
                case 17:
                case 18:
                    AnalogMonCH1.IsEnabled = true;
                    AnalogMonCH2.IsEnabled = false; 
                    break;
                default:AnalogMonCH1.IsEnabled = false;
                    AnalogMonCH2.IsEnabled = false; 
                    break;

            }
            // Marks the panel active before queuing the reads for fresh values.
            isActive = true;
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
        /// Strips the axis offset the same way CheckFrameUsb does and compares only the index, not
        /// the subindex. With axis 1, 0x2A23 is listed.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)~(IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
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
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
            return;
        }
        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            // Each axis is 0x800 apart, so axis 2 gives 0x1000. The UInt16 cast wraps values of 32
            // or more, so axis 32 gives 0.
            IdxOffset = (UInt16)((numAxis * 0x800));
        }
        public void SetVisiableForDrive()
        {
        }
        #endregion 
    }
}
