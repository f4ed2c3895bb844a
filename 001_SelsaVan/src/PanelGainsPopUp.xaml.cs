/*
 * Shows a drive's gain, feed-forward, notch filter and adaptive tuning values in a WPF window and
 * writes user edits back through one BaseProtocol object. The vectData table holds the 30 object
 * indexes with their defaults. ReadParameters queues a read for each entry. Replies come in
 * through AddtoQueue, which drains the receive queue under the protocol lock into CheckFrameUsb.
 * CheckFrameUsb clears the axis offset bits from each reply's index and fills the matching
 * control, while the key, toggle and combo handlers range-check input and queue writes. Callers
 * should set the drive family and axis before EnterPanel, since those decide the offset, the
 * visible rows and whether 0x251A is read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// PanelGainsPopUp.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelGainsPopUp : Window, IPanel
    {
        /// <summary>
        /// Table of the 30 tuning objects this panel reads, recognizes in isObjectListed and
        /// resets. Position matters: both read loops treat position 29 (0x251A) specially, and
        /// btDefault_Click writes only the first 25 entries.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[30];
        /// <summary>
        /// Protocol object that owns the frame queues and the lockObj used by UpdateChartData;
        /// every read and write this window makes is queued through it, and the queue methods below
        /// forward to it.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// The constructor assigns a new Timer over this one, so the instance created here is never
        /// wired to OnTimedEvent.
        /// </summary>
        private Timer timerReadParam = new Timer(2000);
        public event EventHandler evtOpenGainWindow;
        /// <summary>
        /// One object entry: index and subindex, a length the constructor sets to 2 for every
        /// entry, and a boxed default used only by the reset button.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
            public object Default;
        }

        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported through isPanelActive.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// While false, Window_Closing cancels the close so the window is only hidden and can be
        /// shown again with its state intact; SetKillWindow(true) lets the next close go through.
        /// </summary>
        private bool isKillingWindow = false;
        /// <summary>
        /// Drive family code stored by SetDriveFamily; SetVisiableForDrive uses it to pick visible
        /// rows, and the read loops use it to decide whether 0x251A is read.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        /// <summary>
        /// Axis offset, numAxis * 0x0800, whose bits are cleared from incoming indexes so that a
        /// reply for any axis matches the base indexes in vectData.
        /// </summary>
        private  UInt16 IdxOffset = 0;

        /// <summary>
        /// Loads language resources, routes closing through Window_Closing, creates a disabled read
        /// timer and fills vectData; nothing is sent to the drive until a caller triggers
        /// ReadParameters.
        /// </summary>
        public PanelGainsPopUp()
        {
            InitializeComponent();
            SetLanguageDictionary();
            // Hooking Closing here makes the close button hide the window instead of destroying it
            // unless the kill flag is set.
            Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);

            timerReadParam = new Timer();
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            // The timer stays off until EnableTimer, and ExitPanel turns it off again.
            timerReadParam.Enabled = false;

            // Every entry starts with subindex 0 and length 2; the assignments below set only
            // Index and Default.
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].SubIdx = 0;
                vectData[i].Lenght = 2;
            }
            // Positions 0 to 24 get both an index and a default, with 0 to 11 in the 0x21xx range
            // and 12 to 24 in the 0x25xx range.
            vectData[0].Index = 0x2100;
            vectData[0].Default = 100;
            vectData[1].Index = 0x2101;
            vectData[1].Default = 50;
            vectData[2].Index = 0x2102;
            vectData[2].Default = 75;
            vectData[3].Index = 0x2103;
            vectData[3].Default = 50;
            vectData[4].Index = 0x2104;
            vectData[4].Default = 5;
            vectData[5].Index = 0x2109;
            vectData[5].Default = 0;
            vectData[6].Index = 0x210A;
            vectData[6].Default = 0;
            vectData[7].Index = 0x210B;
            vectData[7].Default = 2;
            vectData[8].Index = 0x210C;
            vectData[8].Default = 0;
            vectData[9].Index = 0x210D;
            vectData[9].Default = 10;
            vectData[10].Index = 0x210E;
            vectData[10].Default = 0;
            vectData[11].Index = 0x210F;
            vectData[11].Default = 10;
            vectData[12].Index = 0x2501;
            vectData[12].Default = 5000;
            vectData[13].Index = 0x2502;
            vectData[13].Default = 1;
            vectData[14].Index = 0x2503;
            vectData[14].Default = 1;
            vectData[15].Index = 0x2504;
            vectData[15].Default = 5000;
            vectData[16].Index = 0x2505;
            vectData[16].Default = 1;
            vectData[17].Index = 0x2506;
            vectData[17].Default = 1;
            vectData[18].Index = 0x2507;
            vectData[18].Default = 5000;
            vectData[19].Index = 0x2508;
            vectData[19].Default = 1;
            vectData[20].Index = 0x2509;
            vectData[20].Default = 1;
            vectData[21].Index = 0x250A;
            vectData[21].Default = 5000;
            vectData[22].Index = 0x250B;
            vectData[22].Default = 1;
            vectData[23].Index = 0x250C;
            vectData[23].Default = 1;
            vectData[24].Index = 0x2514;
            vectData[24].Default = 100;
            // Positions 25 to 29 get only an index, so their Default stays null; btDefault_Click
            // stops before them.
            vectData[25].Index = 0x250d;
            vectData[26].Index = 0x250e;
            vectData[27].Index = 0x250f;
            vectData[28].Index = 0x2500;
            // This entry must stay at position 29, because ReadParameters skips that position
            // unless the drive family is 12.
            vectData[29].Index = 0x251A;

        }

        /// <summary>
        /// Timer tick handler that returns at once while any send request is still queued, so ticks
        /// cannot stack reads faster than the protocol sends them.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() > 0)
                return;

            // Queues one read for each table entry from position 0 through 28, using the entry's
            // own subindex.
            for (int i = 0; i < vectData.Length - 1; i++)
            {
                if (i == 29 && nDrvFamily != 12) break;
                msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// With no SynchronizingObject set on this timer, its Elapsed handler runs on a thread-pool
        /// thread rather than the UI thread.
        /// </summary>
        private void EnableTimer()
        {
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }
        /// <summary>
        /// ExitPanel calls this, so a hidden panel leaves no periodic reads running.
        /// </summary>
        private void DisableTimer()
        {
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }

        /// <summary>
        /// Runs ExitPanel and hides the window before deciding on the close, so even a cancelled
        /// close stops the timer and marks the panel inactive.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ExitPanel();
            this.Hide();
            if (!isKillingWindow)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Hands a received frame to the protocol object and then drains the whole receive queue,
        /// so one call updates the controls for every frame queued so far, not just this one.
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
        /// Decodes one reply and shows its value in the matching control. The index passes through
        /// SWAP16, and then the axis offset bits are cleared; with numAxis 1 (offset 0x0800), a
        /// reply for 0x2901 becomes 0x2101 and fills txtPosPGain1. Only frames whose ProtocolCtrl
        /// is 0x00 are shown, and all others are dropped.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort index = msg.SWAP16(frame.sd.Index);
            byte SubIndex = frame.sd.SubIndex;
            ushort nNumByte = msg.SWAP16(frame.sd.NumberofBytes);
            // ~IdxOffset clears only the offset's bits; with numAxis 2 the offset is 0x1000, so
            // 0x3100 & ~0x1000 gives 0x2100.
            index &= (UInt16)(~IdxOffset);

            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch (index)
                {
                    // Text fields receive the SWAP16 result of the data word as unsigned decimal
                    // text.
                    case 0x2100: // inertia ratio
                        txtInertiaRatio.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2101:
                        txtPosPGain1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2102:
                        txtVelPGain1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2103:
                        txtVelITC1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2104:
                        txtTqCmdFLT1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2109:
                        txtPosLPFTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210A:
                        txtPosAFLTTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210B:
                        txtVelFbkFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210C:
                        txtVelFFGain.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210D:
                        txtVelFFTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210E:
                        txtTqFFGain.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210F:
                        txtTqFFTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2501:
                        txtNotch1Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2502:
                        txtNotch1Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2503:
                        txtNotch1Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2504:
                        txtNotch2Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2505:
                        txtNotch2Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2506:
                        txtNotch2Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2507:
                        txtNotch3Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2508:
                        txtNotch3Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2509:
                        txtNotch3Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x250A:
                        txtNotch4Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x250B:
                        txtNotch4Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x250C:
                        txtNotch4Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2514:
                        txtCurGain.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    // Toggle objects map any nonzero word to checked and zero to unchecked.
                    case 0x251A:
                        tbOneParameter.IsChecked = ((msg.SWAP16(frame.sd.DataWord) == 0) ? false : true);
                        break;
                    case 0x250D:
                        tbOnlineTuning.IsChecked = ((msg.SWAP16(frame.sd.DataWord) == 0) ? false : true);
                        break;
                    case 0x250E:
                        txtSysRigidity.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x250F:
                        txtAdptSpeed.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    // The data word is used directly as the list position, so a value of 2 selects
                    // the third item.
                    case 0x2500:
                        cbxAdaptiveFLT.SelectedIndex = (int)msg.SWAP16(frame.sd.DataWord);
                        break;
                    // The indexes from here down are recognized but change nothing on screen, and
                    // any other index reaches default and is ignored.
                    case 0x2105:
                        break;
                    case 0x2106:
                        break;
                    case 0x2107:
                        break;
                    case 0x2108:
                        break;
                    case 0x2510:
                        break;
                    case 0x2511:
                        break;
                    case 0x2512:
                        break;
                    case 0x2513:
                        break;
                    case 0x2515:
                        break;
                    case 0x2516:
                        break;
                    case 0x2517:
                        break;
                    case 0x2518:
                        break;
                    case 0x2519:
                        break;
                    default:
                        break;
                }
            }
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        //연결된 드라이브 석택 
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Computes the axis offset, shows the axis name in brackets and rereads everything. With
        /// numAxis 3 the offset is 3 * 0x0800 = 0x1800, and the UInt16 cast wraps from numAxis 32
        /// upward, since 32 * 0x0800 = 0x10000 becomes 0.
        /// </summary>
        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            IdxOffset = (UInt16)(numAxis * 0x0800);
            lblAxis.Content = "(" + Axis + ")";
            ReadParameters();
        }

        /// <summary>
        /// Collapses both optional rows first, so switching families never leaves a row from the
        /// previous family visible. It then opens the axis row for families 4, 13, 14 and 15, the
        /// one-parameter toggle for 12, and neither row for any other value.
        /// </summary>
        public void SetVisiableForDrive()
        {
            stpAxis.Height = 0;
            tbOneParameter.Height = lblOneParameter.Height = 0;
            switch (nDrvFamily)
            {
                case 4:
                    stpAxis.Height = 24;
                    break;
                case 12:
                    tbOneParameter.Height = lblOneParameter.Height = 20;
                    break;
                case 13:
                case 14:
                case 15:
                    stpAxis.Height = 24;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Queues one word read per table entry in table order, with the base index and no axis
        /// offset. Position 29 (0x251A) is skipped unless the family is 12, which matches the
        /// one-parameter toggle that SetVisiableForDrive shows only for that family. Results arrive
        /// later through AddtoQueue, not from this method.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (i == 29 && nDrvFamily != 12) break;
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Showing the command view only refreshes the values from the drive.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        public void UpdateChartData()
        {
            // Holds the protocol lock while draining, so frames are not added or removed by
            // another thread during the loop. The loop runs until the receive queue is empty, so
            // every queued frame is handled in one call.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    // Each frame goes through CheckFrameUsb while lockObj is still held, so
                    // control updates here delay any other thread waiting on that lock.
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Order matters: the visible rows are set from nDrvFamily before the reads are queued, and
        /// both rely on SetDriveFamily having been called first.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            SetVisiableForDrive();
            ReadParameters();
        }

        /// <summary>
        /// Window_Closing also calls this, so closing the window has the same effect as leaving the
        /// panel.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            DisableTimer();
        }

        /// <summary>
        /// Reports whether a frame index belongs to this panel. The axis offset bits are cleared,
        /// and then the result is compared with every table entry, including 0x251A whatever the
        /// drive family. With offset 0x0800, 0x2D01 becomes 0x2501 and returns true, while 0x2105
        /// returns false even though CheckFrameUsb has a case for it.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)(~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }
        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }

        /// <summary>
        /// All the edit-box handlers below follow this pattern: only Return acts, and the text is
        /// parsed as UInt16. Text that fails to parse (empty, negative, non-numeric or above 65535)
        /// clears the box, and so does a value outside the box's range. Otherwise the value is
        /// queued as a word write at subindex 0 to the base index, without the axis offset. Here
        /// the range is 0 to 500, so "600" clears the box and "250" writes 250 to 0x2101.
        /// </summary>
        private void txtPosPGain1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtPosPGain1.Text, out nValue);

                if (res)
                {
                    if ((nValue < 0) || (nValue > 500))
                    {
                        txtPosPGain1.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2101, 0x00, nValue);
                    }
                }
                else
                {
                    txtPosPGain1.Text = "";
                }
            }
        }

        /// <summary>
        /// Accepts 0 to 100 and writes to 0x210C, the object whose reply fills this box.
        /// </summary>
        private void txtVelFFGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtVelFFGain.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 100))
                    {
                        txtVelFFGain.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x210C, 0x00, nValue);
                    }
                }
                else
                {
                    txtVelFFGain.Text = "";
                }
            }
        }

        /// <summary>
        /// Accepts 0 to 1000 and writes to 0x210D.
        /// </summary>
        private void txtVelFFTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtVelFFTC.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 1000))
                    {
                        txtVelFFTC.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x210D, 0x00, nValue);
                    }
                }
                else
                {
                    txtVelFFTC.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 10000 and writes to 0x2109.
        /// </summary>
        private void txtPosLPFTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtPosLPFTC.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 10000))
                    {
                        txtPosLPFTC.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2109, 0x00, nValue);
                    }
                }
                else
                {
                    txtPosLPFTC.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 10000 and writes to 0x210A.
        /// </summary>
        private void txtPosAFLTTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtPosAFLTTC.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 10000))
                    {
                        txtPosAFLTTC.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x210A, 0x00, nValue);
                    }
                }
                else
                {
                    txtPosAFLTTC.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 3000 and writes to 0x2100, so "3001" clears the box.
        /// </summary>
        private void txtInertiaRatio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtInertiaRatio.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 3000))
                    {
                        txtInertiaRatio.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2100, 0x00, nValue);
                    }
                }
                else
                {
                    txtInertiaRatio.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 2000 and writes to 0x2102.
        /// </summary>
        private void txtVelPGain1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtVelPGain1.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 2000))
                    {
                        txtVelPGain1.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2102, 0x00, nValue);
                    }
                }
                else
                {
                    txtVelPGain1.Text = "";
                }
            }
        }
        /// <summary>
        /// The range here starts at 1, so "0" parses but is rejected and clears the box; values up
        /// to 1000 go to 0x2103.
        /// </summary>
        private void txtVelITC1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtVelITC1.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 1000))
                    {
                        txtVelITC1.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2103, 0x00, nValue);
                    }
                }
                else
                {
                    txtVelITC1.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 1000 and writes to 0x210B.
        /// </summary>
        private void txtVelFbkFLT_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtVelFbkFLT.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 1000))
                    {
                        txtVelFbkFLT.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x210B, 0x00, nValue);
                    }
                }
                else
                {
                    txtVelFbkFLT.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 1000 and writes to 0x210E.
        /// </summary>
        private void txtTqFFGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtTqFFGain.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 1000))
                    {
                        txtTqFFGain.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x210E, 0x00, nValue);
                    }
                }
                else
                {
                    txtTqFFGain.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 1000 and writes to 0x210F.
        /// </summary>
        private void txtTqFFTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtTqFFTC.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 1000))
                    {
                        txtTqFFTC.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x210F, 0x00, nValue);
                    }
                }
                else
                {
                    txtTqFFTC.Text = "";
                }
            }
        }
        /// <summary>
        /// Accepts 0 to 1000 and writes to 0x2104.
        /// </summary>
        private void txtTqCmdFLT1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtTqCmdFLT1.Text, out nValue);
                if (res)
                {
                    if ((nValue < 0) || (nValue > 1000))
                    {
                        txtTqCmdFLT1.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2104, 0x00, nValue);
                    }
                }
                else
                {
                    txtTqCmdFLT1.Text = "";
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 150 and writes to 0x2514, so "0" and "151" both clear the box.
        /// </summary>
        private void txtCurGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtCurGain.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 150))
                    {
                        txtCurGain.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2514, 0x00, nValue);
                    }
                }
                else
                {
                    txtCurGain.Text = "";
                }
            }
        }

        /// <summary>
        /// The four notch groups share ranges: frequency 50 to 5000, width 1 to 100 and depth 1 to
        /// 5. Here "40" clears the box, and "1200" is written to 0x2501.
        /// </summary>
        private void txtNotch1Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch1Freq.Text, out nValue);
                if (res)
                {
                    if ((nValue < 50) || (nValue > 5000))
                    {
                        txtNotch1Freq.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2501, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch1Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Width for the first notch, 1 to 100, written to 0x2502.
        /// </summary>
        private void txtNotch1Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch1Width.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 100))
                    {
                        txtNotch1Width.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2502, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch1Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Depth for the first notch, 1 to 5, written to 0x2503, so "6" clears the box.
        /// </summary>
        private void txtNotch1Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch1Depth.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 5))
                    {
                        txtNotch1Depth.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2503, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch1Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Second notch frequency, 50 to 5000, written to 0x2504.
        /// </summary>
        private void txtNotch2Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch2Freq.Text, out nValue);
                if (res)
                {
                    if ((nValue < 50) || (nValue > 5000))
                    {
                        txtNotch2Freq.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2504, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch2Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Second notch width, 1 to 100, written to 0x2505.
        /// </summary>
        private void txtNotch2Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch2Width.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 100))
                    {
                        txtNotch2Width.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2505, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch2Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Second notch depth, 1 to 5, written to 0x2506.
        /// </summary>
        private void txtNotch2Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch2Depth.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 5))
                    {
                        txtNotch2Depth.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2506, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch2Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Third notch frequency, 50 to 5000, written to 0x2507.
        /// </summary>
        private void txtNotch3Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch3Freq.Text, out nValue);
                if (res)
                {
                    if ((nValue < 50) || (nValue > 5000))
                    {
                        txtNotch3Freq.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2507, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch3Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Third notch width, 1 to 100, written to 0x2508.
        /// </summary>
        private void txtNotch3Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch3Width.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 100))
                    {
                        txtNotch3Width.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2508, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch3Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Third notch depth, 1 to 5, written to 0x2509.
        /// </summary>
        private void txtNotch3Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch3Depth.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 5))
                    {
                        txtNotch3Depth.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x2509, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch3Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Fourth notch frequency, 50 to 5000, written to 0x250A.
        /// </summary>
        private void txtNotch4Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch4Freq.Text, out nValue);
                if (res)
                {
                    if ((nValue < 50) || (nValue > 5000))
                    {
                        txtNotch4Freq.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x250A, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch4Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Fourth notch width, 1 to 100, written to 0x250B.
        /// </summary>
        private void txtNotch4Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch4Width.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 100))
                    {
                        txtNotch4Width.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x250B, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch4Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Fourth notch depth, 1 to 5, written to 0x250C.
        /// </summary>
        private void txtNotch4Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtNotch4Depth.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 5))
                    {
                        txtNotch4Depth.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x250C, 0x00, nValue);
                    }
                }
                else
                {
                    txtNotch4Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 20 and writes to 0x250E, so "21" clears the box.
        /// </summary>
        private void txtSysRigidity_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtSysRigidity.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 20))
                    {
                        txtSysRigidity.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x250E, 0x00, nValue);
                    }
                }
                else
                {
                    txtSysRigidity.Text = "";
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 5 and writes to 0x250F.
        /// </summary>
        private void txtAdptSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UInt16 nValue = 0;
                bool res = UInt16.TryParse(txtAdptSpeed.Text, out nValue);
                if (res)
                {
                    if ((nValue < 1) || (nValue > 5))
                    {
                        txtAdptSpeed.Text = "";
                    }
                    else
                    {
                        msg.WriteSdoWord(0x250F, 0x00, nValue);
                    }
                }
                else
                {
                    txtAdptSpeed.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 1 to 0x250D when checked and 0 otherwise. IsChecked is nullable, so an
        /// indeterminate state also writes 0.
        /// </summary>
        private void tbOnlineTuning_Changed(object sender, RoutedEventArgs e)
        {
            UInt16 nValue = 0;
            if (tbOnlineTuning.IsChecked == true)
                msg.WriteSdoWord(0x250d, 0x00, 0x1);
            else
                msg.WriteSdoWord(0x250d, 0x00, 0x0);
        }

        /// <summary>
        /// Writes the selected position as the value of 0x2500, the reverse of the 0x2500 case in
        /// CheckFrameUsb. With nothing selected, SelectedIndex is -1, which the UInt16 cast turns
        /// into 65535.
        /// </summary>
        private void cbxAdaptiveFLT_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x2500, 0x00, (UInt16)(cbxAdaptiveFLT.SelectedIndex));
        }

        /// <summary>
        /// Requeues reads for every table entry, and the boxes update only as replies arrive
        /// through AddtoQueue.
        /// </summary>
        private void btRefreshAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        /// <summary>
        /// Asks for confirmation in the language chosen by ParserFile.Culture. Only on Yes does it
        /// write the defaults, requeue the reads and report completion.
        /// </summary>
        private void btDefault_Click(object sender, RoutedEventArgs e)
        {
            var result = new MessageBoxResult();
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    result = MessageBox.Show("오토 튜닝외 파라메터가 초기화됩니다. \n초기화 하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;
                case "zh-CN":
                    result = MessageBox.Show("初始化自整定以外的参数。\n您确定要重置吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;
                default:
                    result = MessageBox.Show("Parameters other than auto-tuning are initialized.\nDo you want to reset?", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;
            }

            if (result == MessageBoxResult.Yes)
            {
                // Length - 5 limits the loop to positions 0 to 24, exactly the entries given a
                // Default in the constructor. The objects shown by tbOnlineTuning, txtSysRigidity,
                // txtAdptSpeed, cbxAdaptiveFLT and tbOneParameter keep their current drive values.
                for (int i = 0; i < vectData.Length - 5; i++)
                {
                    // Convert.ToUInt16 turns the boxed int into a word, and every default in the
                    // table, the largest being 5000, fits in 16 bits.
                    msg.WriteSdoWord(vectData[i].Index, 0x00, Convert.ToUInt16(vectData[i].Default));
                }
                // The reads are queued after all the writes, so they sit behind them in the
                // protocol's send queue.
                ReadParameters();
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("파라메터 초기화 완료!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("参数初始化完成!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        break;
                    default:
                        result = MessageBox.Show("Parameter initialization complete!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        break;
                }
            }
        }

        /// <summary>
        /// Same pattern as tbOnlineTuning_Changed, for object 0x251A; this toggle gets height only
        /// for drive family 12.
        /// </summary>
        private void tbOneParameter_changed(object sender, RoutedEventArgs e)
        {
            if (tbOneParameter.IsChecked == true)
                msg.WriteSdoWord(0x251A, 0x00, 0x1);
            else
                msg.WriteSdoWord(0x251A, 0x00, 0x0);
        }
        /// <summary>
        /// Picks the string resource file for ParserFile.Culture and falls back to the default file
        /// for any culture other than ko-KR and zh-CN. It then merges that file into this window's
        /// resources, and the constructor calls it right after InitializeComponent.
        /// </summary>
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            // Adding to MergedDictionaries keeps any dictionaries already merged instead of
            // replacing them.
            this.Resources.MergedDictionaries.Add(dict);
        }
    }
}
