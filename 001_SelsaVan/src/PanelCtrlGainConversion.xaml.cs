/*
 * Shows and edits the drive's two gain groups of four word objects, 0x2101..0x2108, for the axis
 * chosen by SetDriveAxis. EnterPanel and SetDriveAxis call ReadSdoWord for each object. Frames
 * handed to AddtoQueue are drained at once. Each READ reply whose index matches an object, once
 * the axis offset is cleared, fills that object's box. Enter in a box holding an in-range value
 * writes that word back with WriteSdoWord.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlGainConversion.xaml: the two gain groups the drive switches
    /// between (GAIN2), side by side, after PanelCtrlLoopVelocity. Group 1 is 0x2101..0x2104 (the
    /// "... 1" gains of PanelGainsPopUp, same ranges), group 2 the next four objects,
    /// 0x2105..0x2108.
    /// </summary>
    public partial class PanelCtrlGainConversion : UserControl, IPanel
    {
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// Entry i and txtGain[i] belong together: the constructor and CheckFrameUsb pair them by
        /// position, so both arrays must keep the same order and length.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[8];
        /// <summary>
        /// The box of each vectData entry, in the same order.
        /// </summary>
        DriveCM.CoolTextBox[] txtGain;

        private BaseProtocol msg = new BaseProtocol();
        private ushort nDrvFamily = 0;
        /// <summary>
        /// numAxis * 0x800, set by SetDriveAxis; 0 for axis 0.
        /// </summary>
        private ushort IdxOffset = 0;

        #region Panel Methods !!!
        public PanelCtrlGainConversion()
        {
            InitializeComponent();

            txtGain = new DriveCM.CoolTextBox[] { txtPosPGain1, txtVelPGain1, txtVelITC1, txtTqCmdFLT1,
                                                  txtPosPGain2, txtVelPGain2, txtVelITC2, txtTqCmdFLT2 };
            // 위치 P 게인, 속도 P 게인, 속도 I 시정수, 토크 지령 필터
            ushort[] nMin = { 1, 1, 1, 0 };
            // Each range is chosen by i % 4, so group 2 repeats group 1's ranges. For example, i =
            // 5 (0x2106, txtVelPGain2) gets 1..2000. Every maximum fits a ushort, so DATA16
            // carries the full value.
            ushort[] nMax = { 500, 2000, 1000, 1000 };

            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Index = (ushort)(0x2101 + i);
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
                txtGain[i].SetRangeWord(vectData[i].Index, vectData[i].SubIdx, nMin[i % 4], nMax[i % 4]);
            }
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // After the frame goes to msg, everything waiting in msg.queueRcvReq is processed in
            // this same call.
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // On axis 1 (offset 0x800) a reply index 0x2903 masks to 0x2103. Clearing bits works
            // like subtracting for offsets 0x800, 0x1000 and 0x1800, because 0x2101..0x2108 have
            // none of those bits set.
            ushort idx = msg.SWAP16(frame.sd.Index);

            // 축 오프셋을 지운다
            idx &= (ushort)~IdxOffset;

            // Only READ replies change the boxes. Text set by code while the box has no keyboard
            // focus goes into oprVal without setting IsChanged, so a value shown here is not
            // written back.
            if (frame.sd.ProtocolCtrl == ProtocolCtrlSdo.READ)
            {
                for (int i = 0; i < vectData.Length; i++)
                {
                    if (idx == vectData[i].Index)
                        txtGain[i].tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
            }
        }
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                // Boxes change only when the matching replies reach CheckFrameUsb.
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
        /// PanelCtrlContainer calls this for the selected tab, so each entry reads all eight
        /// objects again.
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
            // Uses the same mask as CheckFrameUsb, so an index of any axis that maps onto
            // 0x2101..0x2108 answers true.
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
            // For example, axis 2 gives 0x1000. The objects are read again at once, whether or not
            // the panel is active.
            IdxOffset = (ushort)(numAxis * 0x800);
            ReadParameters();
        }

        /// <summary>
        /// Every box writes its own object once IsChanged reports a confirmed new value.
        /// </summary>
        private void txtGain_KeyDown(object sender, KeyEventArgs e)
        {
            // This cast needs the handler to be attached to CoolTextBox controls.
            DriveCM.CoolTextBox txt = (DriveCM.CoolTextBox)sender;
            // Keys other than Enter, and text that is not a number or is out of range, answer
            // false, so nothing is written.
            if (txt.IsChanged())
            {
                // Index and SubIdx come from SetRangeWord in the constructor, so each box writes
                // only its own object.
                msg.WriteSdoWord(txt.Index, txt.SubIdx, txt.oprVal.DATA16);
            }
        }

        public void SetVisiableForDrive()
        {
        }
    }
}
