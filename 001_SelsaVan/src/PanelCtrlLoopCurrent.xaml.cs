/*
 * Shows and edits two word objects of the current loop, the torque command filter 0x2104 and the
 * current gain 0x2514, for the axis chosen by SetDriveAxis. Entering the panel or changing the
 * axis reads both. READ replies handed to AddtoQueue are drained at once and, once the axis offset
 * is cleared, fill the matching box. Enter with a value in range writes it back.
 * PanelCtrlGainConversion also lists 0x2104, so a write from either panel shows in the other on
 * its next read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlLoopCurrent.xaml: the current loop of Advanced > Control
    /// Loops, after PanelCtrlLoopVelocity. Its objects are the torque command filter (0x2104) and
    /// the current controller gain (0x2514), with the ranges PanelGainsPopUp checks.
    /// </summary>
    public partial class PanelCtrlLoopCurrent : UserControl, IPanel
    {
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// CheckFrameUsb matches these entries with a switch, so a new object needs both a new
        /// entry and a new case.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[2];

        private BaseProtocol msg = new BaseProtocol();
        private ushort nDrvFamily = 0;
        /// <summary>
        /// numAxis * 0x800, set by SetDriveAxis.
        /// </summary>
        private ushort IdxOffset = 0;

        #region Panel Methods !!!
        public PanelCtrlLoopCurrent()
        {
            InitializeComponent();

            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }

            // The loop above only sets length 2 and sub-index 0; the indexes are set here.
            vectData[0].Index = 0x2104;
            vectData[1].Index = 0x2514;

            // The filter takes 0..1000 and the gain 1..150; text outside these ranges never
            // reaches WriteSdoWord.
            txtTorqueCmdFilter.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 0, 1000);
            txtCurrentGain.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 1, 150);
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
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
            // On axis 1 (offset 0x800) a reply index 0x2D14 masks to 0x2514.
            ushort idx = msg.SWAP16(frame.sd.Index);

            // 축 오프셋을 지운다
            idx &= (ushort)~IdxOffset;

            // Text set by code while the box has no keyboard focus goes into oprVal without
            // setting IsChanged, so a value shown here is not written back.
            if (frame.sd.ProtocolCtrl == ProtocolCtrlSdo.READ)
            {
                switch (idx)
                {
                    // These cases are constants, not read from vectData, so both must change
                    // together.
                    case 0x2104:
                        txtTorqueCmdFilter.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2514:
                        txtCurrentGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                }
            }
        }
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                // Both objects are requested in vectData order.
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
        /// PanelCtrlContainer calls this when this tab is selected and the container is shown; each
        /// entry reads both objects again.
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
        public bool isObjectListed(ushort index)
        {
            // Uses the same mask as CheckFrameUsb: on axis 2 (0x1000), index 0x3104 answers true.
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
            // The new offset applies to the next replies; both objects are read again at once,
            // whether or not the panel is active.
            IdxOffset = (ushort)(numAxis * 0x800);
            ReadParameters();
        }

        private void txtTorqueCmdFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // True once per Enter that confirmed a value in 0..1000; DATA16 holds that value
            // exactly.
            if (txtTorqueCmdFilter.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueCmdFilter.Index, txtTorqueCmdFilter.SubIdx, txtTorqueCmdFilter.oprVal.DATA16);
            }
        }

        private void txtCurrentGain_KeyDown(object sender, KeyEventArgs e)
        {
            // Works the same way for the gain, with the range 1..150.
            if (txtCurrentGain.IsChanged())
            {
                msg.WriteSdoWord(txtCurrentGain.Index, txtCurrentGain.SubIdx, txtCurrentGain.oprVal.DATA16);
            }
        }

        public void SetVisiableForDrive()
        {
        }
    }
}
