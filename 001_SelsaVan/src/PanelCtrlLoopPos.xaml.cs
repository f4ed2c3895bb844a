/*
 * Displays and edits five 16-bit position-loop tuning values on a drive, each addressed by an
 * object index with subindex 0. Entering the panel or choosing an axis sends a word read for every
 * index in vectData through the panel's own BaseProtocol instance. Incoming frames go to
 * AddtoQueue, which drains the receive queue under its lock and lets CheckFrameUsb copy each
 * reply's data word into the matching text box. Edits go the other way: a key press in a field
 * whose value has changed sends a word write for that field's index. The axis number sets an
 * offset that is masked off reply indices before matching.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Threading;

using SelsaVan;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlLoopPos.xaml
    /// </summary>
    public partial class PanelCtrlLoopPos : UserControl, IPanel
    {
        /// <summary>
        /// Describes one tuned object: its index, subindex and byte length, with the length always
        /// set to 2 by the constructor.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// Holds the five parameters; ReadParameters, isObjectListed and the range setup all
        /// iterate or index this array, so its order must match the SetRangeWord calls below.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[5];

        private BaseProtocol msg = new BaseProtocol();
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Per-axis index offset, numAxis * 0x800; zero until SetDriveAxis runs, so masking with
        /// its complement leaves indices unchanged.
        /// </summary>
        private ushort IdxOffset = 0;

        #region Panel Methods !!!
        public PanelCtrlLoopPos()
        {
            InitializeComponent();

            // Each slot is given subindex 0 and length 2 before its index is assigned below.
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }

            vectData[0].Index = 0x2109;
            vectData[1].Index = 0x210A;
            vectData[2].Index = 0x210C;
            vectData[3].Index = 0x210D;
            vectData[4].Index = 0x2101;

            // Binds each field to its object index and subindex with an allowed range; the bound
            // Index and SubIdx are what the KeyDown handlers later write to.
            txtCmdFilterTime.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 0, 1000);
            txtCmdAvgTime.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 0, 1000);
            txtVelGain.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 0, 100);
            txtVelFilter.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 0, 1000);
            txtPGain.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 500);
        }

        public event EventHandler evtCtrlLoopSpeed;

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Queues a frame and immediately drains the receive queue, so replies update the fields as
        /// soon as they arrive.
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

            // Strips the axis offset so replies from any axis match the base indices, e.g. offset
            // 0x800 turns 0x2909 into 0x2109.
            idx &= (ushort)~IdxOffset;

            // Only frames whose ProtocolCtrl byte is zero update a field; any other frame, or an
            // index not listed in the switch, is ignored.
            if (frame.sd.ProtocolCtrl == (byte)0x00)
            {
                switch (idx)
                {
                    case 0x2109:
                        txtCmdFilterTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x210A:
                        txtCmdAvgTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x210C:
                        txtVelGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x210D:
                        txtVelFilter.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2101:
                        txtPGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                }
                return;
            }
        }
        /// <summary>
        /// Requests all five values, one word read per entry in vectData order; the replies arrive
        /// later through AddtoQueue.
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
        /// Holds msg.lockObj while looping until the receive queue is empty, passing each dequeued
        /// frame to CheckFrameUsb.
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
        /// Reports whether a frame index belongs to this panel, after removing the axis offset the
        /// same way CheckFrameUsb does.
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
            // Axis 1 gives 0x800 and axis 2 gives 0x1000; the product is truncated to 16 bits by
            // the cast. The values are read again so the fields show the newly selected axis.
            IdxOffset = (ushort)(numAxis * 0x800);
            ReadParameters();
        }
        /// <summary>
        /// Forwards the button click to evtCtrlLoopSpeed subscribers, if any, with the original
        /// sender and arguments.
        /// </summary>
        private void btVelLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlLoopSpeed != null)
                evtCtrlLoopSpeed(sender, e);
        }

        /// <summary>
        /// Runs on every key press, but a write is sent only when IsChanged reports a changed
        /// value; the other four handlers follow the same pattern.
        /// </summary>
        private void txtCmdFilterTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCmdFilterTime.IsChanged())
            {
                msg.WriteSdoWord(txtCmdFilterTime.Index, txtCmdFilterTime.SubIdx, txtCmdFilterTime.oprVal.DATA16);
            }
        }

        private void txtCmdAvgTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCmdAvgTime.IsChanged())
            {
                msg.WriteSdoWord(txtCmdAvgTime.Index, txtCmdAvgTime.SubIdx, txtCmdAvgTime.oprVal.DATA16);
            }
        }

        private void txtVelGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelGain.IsChanged())
            {
                msg.WriteSdoWord(txtVelGain.Index, txtVelGain.SubIdx, txtVelGain.oprVal.DATA16);
            }
        }

        private void txtVelFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelFilter.IsChanged())
            {
                msg.WriteSdoWord(txtVelFilter.Index, txtVelFilter.SubIdx, txtVelFilter.oprVal.DATA16);
            }
        }

        private void txtPGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPGain.IsChanged())
            {
                msg.WriteSdoWord(txtPGain.Index, txtPGain.SubIdx, txtPGain.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Selects the whole text on focus, so typing replaces the old value instead of appending
        /// to it.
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
