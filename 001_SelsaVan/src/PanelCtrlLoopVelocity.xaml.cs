/*
 * Displays and edits twelve 16-bit velocity-loop and related drive values, each addressed by an
 * object index with subindex 0. The constructor fills vectData and binds most fields to an index
 * and value range; entering the panel or selecting an axis then sends a word read for every listed
 * index. Replies come in through AddtoQueue, which drains the receive queue under the protocol
 * lock and hands each frame to CheckFrameUsb, which copies the data word into the matching text
 * box or combo box. Edits are written back with one word write per changed field, and the mode
 * combo box writes its selected index directly. An axis-based offset is masked off reply indices
 * before any match.
 */
using SelsaVan;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlLoopVelocity.xaml
    /// </summary>
    public partial class PanelCtrlLoopVelocity : UserControl, IPanel
    {
        /// <summary>
        /// Describes one tuned object: index, subindex and byte length, with the length always set
        /// to 2 by the constructor.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// Twelve entries, read in this order by ReadParameters and checked by isObjectListed; the
        /// constructor's SetRangeWord calls pick entries by position, so reordering the array
        /// changes which field is bound to which index.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[12];

        private BaseProtocol msg = new BaseProtocol();
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Per-axis index offset, numAxis * 0x800, zero until SetDriveAxis is called.
        /// </summary>
        private ushort IdxOffset = 0;
       
        #region Panel Methods !!!
        public PanelCtrlLoopVelocity()
        {
            InitializeComponent();

            // Every entry gets subindex 0 and length 2 before its index is assigned.
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }
            
            vectData[0].Index   = 0x210E;
            vectData[1].Index   = 0x210F;

            vectData[2].Index   = 0x2102;
            vectData[3].Index   = 0x2103;

            // Indices 0x2114 to 0x2118 are grouped; 0x2114 is shown in cbxMode, and the other four
            // are bound to the torque, speed, acceleration and following-error fields.
            vectData[4].Index  = 0x2114;
            vectData[5].Index  = 0x2115;
            vectData[6].Index  = 0x2116;
            vectData[7].Index  = 0x2117;
            vectData[8].Index  = 0x2118;

            vectData[9].Index  = 0x2512;
            vectData[10].Index = 0x2513;

            vectData[11].Index = 0x210B;

            // Binds each text field to an object index, subindex and allowed range; these bound
            // values are what the KeyDown handlers write back. Entry 4 (0x2114) gets no range here
            // because it is handled by cbxMode.
            txtTorqueGain.SetRangeWord(vectData[0].Index, vectData[0].SubIdx,  0, 100);
            txtTorqueFilter.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 0, 1000);
            txtVelGain.SetRangeWord(vectData[2].Index, vectData[2].SubIdx,      1, 2000);
            txtVelIGain.SetRangeWord(vectData[3].Index, vectData[3].SubIdx,     1, 1000);
            txtTorque.SetRangeWord(vectData[5].Index, vectData[5].SubIdx,     0, 5000);
            txtSpeed.SetRangeWord(vectData[6].Index, vectData[6].SubIdx,       0, 6000);
            // Upper limits of 60000 still fit in the unsigned 16-bit word used for reads and
            // writes.
            txtAcc.SetRangeWord(vectData[7].Index, vectData[7].SubIdx,         0, 60000);
            txtFollErr.SetRangeWord(vectData[8].Index, vectData[8].SubIdx,     0, 60000);
            txtDistGain.SetRangeWord(vectData[9].Index, vectData[9].SubIdx,     0, 100);
            txtDistFilter.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 0, 1000);
            txtFilterTime.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 0, 1000);

        }

        public event EventHandler evtCtrlCurrent;
        
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Adds the frame, then drains the receive queue immediately, so replies update the
        /// controls on arrival.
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
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte sub = frame.sd.SubIndex;
            ushort lenght = msg.SWAP16(frame.sd.NumberofBytes);

            // Removes the axis offset so replies for any axis match the base indices; for example,
            // offset 0x1000 maps 0x3102 back to 0x2102.
            idx &= (ushort)~IdxOffset;

            // Only frames with a zero ProtocolCtrl byte update a control; other frames and
            // unlisted indices leave the panel unchanged.
            if (frame.sd.ProtocolCtrl == (byte)0x00)
            {
                switch (idx)
                {
                    case 0x210E:
                        txtTorqueGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x210F:
                        txtTorqueFilter.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2102:
                        txtVelGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2103:
                        txtVelIGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2114:
                        // The word becomes the combo box's selected index, so a value of 2 selects
                        // the third entry. Convert.ToInt16 throws for values above 32767.
                        cbxMode.SelectedIndex = Convert.ToInt16(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2115:
                        txtTorque.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2116:
                        txtSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2117:
                        txtAcc.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2118:
                        txtFollErr.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2512:
                        txtDistGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2513:
                        txtDistFilter.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x210B:
                        txtFilterTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                }
                return;
            }
        }
        /// <summary>
        /// Sends one word read per entry in vectData order; the answers are applied later by
        /// CheckFrameUsb.
        /// </summary>
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }
        public void StopCommandAndHidePanel()
        {
        }
        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        /// <summary>
        /// Holds msg.lockObj while dequeuing, so draining and CheckFrameUsb updates run as one step
        /// for each call.
        /// </summary>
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
        #endregion

        #region IPanel interface
        private bool isActive = false;
        
        /// <summary>
        /// Marks the panel active and reloads every value from the drive.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            ShowCmdPanel();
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
        /// Same masking as CheckFrameUsb, then a linear search of the twelve base indices; true
        /// means the frame belongs to this panel.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)~IdxOffset;

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }
        #endregion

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
            // Axis n maps to an offset of n * 0x800, truncated to 16 bits by the cast; the values
            // are read again at once so the controls match the new axis.
            IdxOffset = (ushort)(numAxis * 0x800);
            ReadParameters();
        }
        
        /// <summary>
        /// Passes the click on to evtCtrlCurrent subscribers, if any.
        /// </summary>
        private void btCurrLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlCurrent != null)
                evtCtrlCurrent(sender, e);
        }

        /// <summary>
        /// Runs on every key press, but sends a write only when IsChanged reports a changed value;
        /// every text field's handler below follows this pattern.
        /// </summary>
        private void txtTorqueGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueGain.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueGain.Index, txtTorqueGain.SubIdx, txtTorqueGain.oprVal.DATA16);
            }
        }

        private void txtTorqueFilter_KeyDown(object sender, KeyEventArgs e)
        {

            if (txtTorqueFilter.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueFilter.Index, txtTorqueFilter.SubIdx, txtTorqueFilter.oprVal.DATA16);
            }
        }

        private void txtVelGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelGain.IsChanged())
            {
                msg.WriteSdoWord(txtVelGain.Index, txtVelGain.SubIdx, txtVelGain.oprVal.DATA16);
            }
        }

        private void txtVelIGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelIGain.IsChanged())
            {
                msg.WriteSdoWord(txtVelIGain.Index, txtVelIGain.SubIdx, txtVelIGain.oprVal.DATA16);
            }
        }

        /// <summary>
        /// The IsLoaded check skips selection changes raised before the control has loaded, so
        /// setup does not send a write. After loading, any selection change, including one made by
        /// CheckFrameUsb from a received 0x2114 value, writes the selected index to 0x2114 subindex
        /// 0.
        /// </summary>
        private void cbxMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxMode.IsLoaded) return;

            // The index is written as given, without any axis offset being applied in this method.
            msg.WriteSdoWord(0x2114, (byte)0, (ushort)cbxMode.SelectedIndex);
        }

        private void txtTorque_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorque.IsChanged())
            {
                msg.WriteSdoWord(txtTorque.Index, txtTorque.SubIdx, txtTorque.oprVal.DATA16);
            }
        }

        private void txtSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSpeed.Index, txtSpeed.SubIdx, txtSpeed.oprVal.DATA16);
            }
        }

        private void txtAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcc.IsChanged())
            {
                msg.WriteSdoWord(txtAcc.Index, txtAcc.SubIdx, txtAcc.oprVal.DATA16);
            }
        }

        private void txtFollErr_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFollErr.IsChanged())
            {
                msg.WriteSdoWord(txtFollErr.Index, txtFollErr.SubIdx, txtFollErr.oprVal.DATA16);
            }
        }

        private void txtDistGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistGain.IsChanged())
            {
                msg.WriteSdoWord(txtDistGain.Index, txtDistGain.SubIdx, txtDistGain.oprVal.DATA16);
            }
        }

        private void txtDistFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistFilter.IsChanged())
            {
                msg.WriteSdoWord(txtDistFilter.Index, txtDistFilter.SubIdx, txtDistFilter.oprVal.DATA16);
            }
        }

        private void txtFilterTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFilterTime.IsChanged())
            {
                msg.WriteSdoWord(txtFilterTime.Index, txtFilterTime.SubIdx, txtFilterTime.oprVal.DATA16);
            }
        }
        /// <summary>
        /// Selects all text when a field gains focus, so a new entry replaces the old value.
        /// </summary>
        private void TextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
            (sender as TextBox).Focus();
        }

        public void SetVisiableForDrive()
        {
        }
    }
}
