/*
 * Shows a drive's live monitoring values as text, warning messages, a date and time field and a
 * five-digit seven-segment readout, all filled from parameter read replies. The constructor fills
 * two request tables. `vectData` is used for most drive families and `sysvectData` for
 * `DRIVE_FAMILY.DRV_EA300_R`. `EnterPanel` lays out the rows for the current family, sends one
 * round of reads and starts a 250 ms timer, and each tick queues more reads only while the send
 * queue is empty. Replies are drained from `msg`'s receive queue under its lock and passed to
 * `CheckFrameUsb`, which masks off the axis offset and sends each object index to the control it
 * updates. `nDrvFamily` and `IdxOffset` are shared by the request, filtering and layout paths, so
 * `SetDriveFamily` and `SetDriveAxis` should be called before `EnterPanel`.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Threading;

namespace SelsaVan
{
public partial class PanelMonitorCyclicData : System.Windows.Controls.UserControl, IPanel
{

    /// <summary>
    /// One entry in a polling table: the object index, the subindex and the data size in bytes,
    /// which is 2, 4 or 8 in the tables the constructor builds.
    /// </summary>
    private struct _OBJECT_TUNINNG_
    {
        public ushort Index; // index
        public byte SubIdx; // sub Index
        public ushort Lenght; // byte length  

    }
    /// <summary>
    /// Maps a character to the value passed to a segment digit's `SetNumber`. Keys are the
    /// uppercase letters, the digits 0 to 9 and "-". Any other key throws `KeyNotFoundException`,
    /// but the hex digits `GetAlamCode` produces are all present.
    /// </summary>
    private Dictionary<string, ushort> SegmentValue = new Dictionary<string, ushort>() { { "A", 119 }, { "B", 124 }, { "C", 57 }, { "D", 94 }, { "E", 121 }, { "F", 113 }, { "G", 61 }, { "H", 116 }, { "I", 6 }, { "J", 30 }, { "K", 117 }, { "L", 56 }, { "M", 55 }, { "N", 84 }, { "O", 92 }, { "P", 115 }, { "Q", 103 }, { "R", 80 }, { "S", 109 }, { "T", 120 }, { "U", 28 }, { "V", 62 }, { "W", 126 }, { "X", 118 }, { "Y", 110 }, { "Z", 91 }, { "0", 63 }, { "1", 6 }, { "2", 91 }, { "3", 79 }, { "4", 102 }, { "5", 109 }, { "6", 125 }, { "7", 7 }, { "8", 127 }, { "9", 111 }, { "-", 64 } };


    /// <summary>
    /// Holds 37 objects polled for every family except `DRV_EA300_R`. The decimal indices are the
    /// hex cases handled in `CheckFrameUsb`, for example 9728 = 0x2600 and 24684 = 0x606C.
    /// </summary>
    private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[37];
    /// <summary>
    /// Holds 5 objects for `DRV_EA300_R`: 0x2013, 0x2014, 0x2012 and 0x2023, then 0x2702 subindex
    /// 1, the alarm code read on demand when 0x2023 reports an alarm.
    /// </summary>
    private _OBJECT_TUNINNG_[] sysvectData = new _OBJECT_TUNINNG_[5];

    /// <summary>
    /// Owns the send and receive frame queues, the lock that guards the receive queue, and the
    /// read/write request builders used throughout this panel.
    /// </summary>
    private BaseProtocol msg = new BaseProtocol();
    private bool isActive;
    /// <summary>
    /// Bit 1 of the last 0x2023 status word, shifted down to 0 or 1. It lights an extra segment on
    /// `Seg1` when there is no alarm.
    /// </summary>
    private ushort RdySignal;

    /// <summary>
    /// Replaced in the constructor by a fresh timer with the same 250 ms interval and the `Elapsed`
    /// handler attached.
    /// </summary>
    private System.Timers.Timer timerReadParam = new System.Timers.Timer(250);
    private bool isKillingWindow = false;

    /// <summary>
    /// Despite the name, true means reading is on. While it is true the timer queues reads and
    /// `CheckFrameUsb` shows replies; while it is false both do nothing.
    /// </summary>
    private bool bStopRead = false;

    private bool isAlarmIssued = false;
    private ushort nDrvFamily = 0;
    /// <summary>
    /// Set by `SetDriveAxis` to the axis number times 0x0800. It is cleared out of incoming and
    /// tested indices so that every axis maps onto the same base object numbers.
    /// </summary>
    private ushort IdxOffset = 0;
    private Utility util = new Utility();

    #region Constructor
    /// <summary>
    /// Builds the request tables and the timer, but does not start the timer; `EnterPanel` does
    /// that.
    /// </summary>
    public PanelMonitorCyclicData()
    {
        InitializeComponent();

        // `System.Timers.Timer` raises `Elapsed` on a thread-pool thread, so `OnTimedEvent` only
        // queues requests and does not touch controls.
        timerReadParam = new System.Timers.Timer();

        this.timerReadParam.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimedEvent);
        this.timerReadParam.Enabled = false;
        this.timerReadParam.Interval = 250;

        // Each entry is reset with `default` and then given an index, subindex 0 and a byte
        // length. The table order does not matter to `CheckFrameUsb`, which matches replies by
        // index.
        vectData[0] = default(_OBJECT_TUNINNG_); ;
        vectData[0].Index = 9728;
        vectData[0].SubIdx = 0;
        vectData[0].Lenght = 2;
        vectData[1] = default(_OBJECT_TUNINNG_); ;
        vectData[1].Index = 9729;
        vectData[1].SubIdx = 0;
        vectData[1].Lenght = 2;
        vectData[2] = default(_OBJECT_TUNINNG_); ;
        vectData[2].Index = 24684;
        vectData[2].SubIdx = 0;
        vectData[2].Lenght = 4;
        vectData[3] = default(_OBJECT_TUNINNG_); ;
        vectData[3].Index = 24683;
        vectData[3].SubIdx = 0;
        vectData[3].Lenght = 4;
        vectData[4] = default(_OBJECT_TUNINNG_); ;
        vectData[4].Index = 9730;
        vectData[4].SubIdx = 0;
        vectData[4].Lenght = 4;
        vectData[5] = default(_OBJECT_TUNINNG_); ;
        vectData[5].Index = 24676;
        vectData[5].SubIdx = 0;
        vectData[5].Lenght = 4;
        vectData[6] = default(_OBJECT_TUNINNG_); ;
        vectData[6].Index = 24674;
        vectData[6].SubIdx = 0;
        vectData[6].Lenght = 4;
        vectData[7] = default(_OBJECT_TUNINNG_); ;
        vectData[7].Index = 24820;
        vectData[7].SubIdx = 0;
        vectData[7].Lenght = 4;
        vectData[8] = default(_OBJECT_TUNINNG_); ;
        vectData[8].Index = 24675;
        vectData[8].SubIdx = 0;
        vectData[8].Lenght = 4;
        vectData[9] = default(_OBJECT_TUNINNG_);
        vectData[9].Index = 24695;
        vectData[9].SubIdx = 0;
        vectData[9].Lenght = 2;
        vectData[10] = default(_OBJECT_TUNINNG_);
        vectData[10].Index = 24692;
        vectData[10].SubIdx = 0;
        vectData[10].Lenght = 2;
        vectData[11] = default(_OBJECT_TUNINNG_);
        vectData[11].Index = 9733;
        vectData[11].SubIdx = 0;
        vectData[11].Lenght = 2;
        vectData[12] = default(_OBJECT_TUNINNG_);
        vectData[12].Index = 9731;
        vectData[12].SubIdx = 0;
        vectData[12].Lenght = 2;
        vectData[13] = default(_OBJECT_TUNINNG_);
        vectData[13].Index = 9732;
        vectData[13].SubIdx = 0;
        vectData[13].Lenght = 2;
        vectData[14] = default(_OBJECT_TUNINNG_);
        vectData[14].Index = 9734;
        vectData[14].SubIdx = 0;
        vectData[14].Lenght = 2;
        vectData[15] = default(_OBJECT_TUNINNG_);
        vectData[15].Index = 9735;
        vectData[15].SubIdx = 0;
        vectData[15].Lenght = 4;
        vectData[16] = default(_OBJECT_TUNINNG_);
        vectData[16].Index = 9736;
        vectData[16].SubIdx = 0;
        vectData[16].Lenght = 2;
        vectData[17] = default(_OBJECT_TUNINNG_);
        vectData[17].Index = 9737;
        vectData[17].SubIdx = 0;
        vectData[17].Lenght = 2;
        vectData[18] = default(_OBJECT_TUNINNG_);
        vectData[18].Index = 9738;
        vectData[18].SubIdx = 0;
        vectData[18].Lenght = 4;
        vectData[19] = default(_OBJECT_TUNINNG_);
        vectData[19].Index = 9739;
        vectData[19].SubIdx = 0;
        vectData[19].Lenght = 2;
        vectData[20] = default(_OBJECT_TUNINNG_);
        vectData[20].Index = 9740;
        vectData[20].SubIdx = 0;
        vectData[20].Lenght = 2;
        vectData[21] = default(_OBJECT_TUNINNG_);
        vectData[21].Index = 9741;
        vectData[21].SubIdx = 0;
        vectData[21].Lenght = 2;
        vectData[22] = default(_OBJECT_TUNINNG_);
        vectData[22].Index = 9746;
        vectData[22].SubIdx = 0;
        vectData[22].Lenght = 2;
        vectData[23] = default(_OBJECT_TUNINNG_);
        vectData[23].Index = 9748;
        vectData[23].SubIdx = 0;
        vectData[23].Lenght = 2;
        vectData[24] = default(_OBJECT_TUNINNG_);
        vectData[24].Index = 9751;
        vectData[24].SubIdx = 0;
        vectData[24].Lenght = 8;
        vectData[25] = default(_OBJECT_TUNINNG_);
        vectData[25].Index = 9753;
        vectData[25].SubIdx = 0;
        vectData[25].Lenght = 2;
        vectData[26] = default(_OBJECT_TUNINNG_);
        vectData[26].Index = 9763;
        vectData[26].SubIdx = 0;
        vectData[26].Lenght = 4;
        vectData[27] = default(_OBJECT_TUNINNG_);
        vectData[27].Index = 9758;
        vectData[27].SubIdx = 0;
        vectData[27].Lenght = 4;
        vectData[28] = default(_OBJECT_TUNINNG_);
        vectData[28].Index = 9759;
        vectData[28].SubIdx = 0;
        vectData[28].Lenght = 4;
        vectData[29] = default(_OBJECT_TUNINNG_);
        vectData[29].Index = 9760;
        vectData[29].SubIdx = 0;
        vectData[29].Lenght = 4;
        vectData[30] = default(_OBJECT_TUNINNG_);
        vectData[30].Index = 9762;
        vectData[30].SubIdx = 0;
        vectData[30].Lenght = 4;
        vectData[31] = default(_OBJECT_TUNINNG_);
        vectData[31].Index = 9765;
        vectData[31].SubIdx = 0;
        vectData[31].Lenght = 4;
        vectData[32] = default(_OBJECT_TUNINNG_);
        vectData[32].Index = 9766;
        vectData[32].SubIdx = 0;
        vectData[32].Lenght = 4;
        vectData[33] = default(_OBJECT_TUNINNG_);
        vectData[33].Index = 9767;
        vectData[33].SubIdx = 0;
        vectData[33].Lenght = 4;
        vectData[34] = default(_OBJECT_TUNINNG_);
        vectData[34].Index = 9768;
        vectData[34].SubIdx = 0;
        vectData[34].Lenght = 4;
        vectData[35] = default(_OBJECT_TUNINNG_);
        vectData[35].Index = 9769;
        vectData[35].SubIdx = 0;
        vectData[35].Lenght = 4;
        vectData[36] = default(_OBJECT_TUNINNG_);
        vectData[36].Index = 8200;
        vectData[36].SubIdx = 0;
        vectData[36].Lenght = 2;

        // Table used in place of `vectData` when the family is `DRV_EA300_R`.
        sysvectData[0] = default(_OBJECT_TUNINNG_);
        sysvectData[0].Index = 8211;
        sysvectData[0].SubIdx = 0;
        sysvectData[0].Lenght = 2;

        sysvectData[1] = default(_OBJECT_TUNINNG_);
        sysvectData[1].Index = 8212;
        sysvectData[1].SubIdx = 0;
        sysvectData[1].Lenght = 2;

        sysvectData[2] = default(_OBJECT_TUNINNG_);
        sysvectData[2].Index = 8210;
        sysvectData[2].SubIdx = 0;
        sysvectData[2].Lenght = 2;

        sysvectData[3] = default(_OBJECT_TUNINNG_);
        sysvectData[3].Index = 8227;
        sysvectData[3].SubIdx = 0;
        sysvectData[3].Lenght = 2;

        sysvectData[4] = default(_OBJECT_TUNINNG_);
        // 9986 = 0x2702. This is the only entry with a nonzero subindex, and the 0x2702 reply is
        // handled only when its subindex is 1.
        sysvectData[4].Index = 9986;
        sysvectData[4].SubIdx = 1;
        sysvectData[4].Lenght = 2;

        // Reading starts enabled, so the first `EnterPanel` begins polling without the button
        // being pressed.
        bStopRead = true;

        // Fixes the 19-character "MM/DD/YYYY hh:mm:ss" layout. The 0x2622 and 0x2623 handlers
        // overwrite characters 11 to 18 and 0 to 10 by position, and `Remove(11, 8)` needs at
        // least 19 characters to be there.
        txtCurrentTimeAndDate.Text = "01/01/2016 00:00:00";
    }
    #endregion

    #region Functions
    /// <summary>
    /// Runs every 250 ms while the timer is enabled. It adds reads only when the send queue is
    /// empty, so a slow link never has more than one round of requests waiting.
    /// </summary>
    private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
    {
        if (bStopRead == true)
        {
            // Family 19 polls the system table with word reads, and every other family polls
            // `vectData` with double-word reads.
            if (nDrvFamily == 19)
            {
                if (msg.queueSendReq.nCount() < 1)
                {
                    for (int i = 0; i < sysvectData.Length - 1; i++)
                    {
                        msg.ReadSdoWord(sysvectData[i].Index, sysvectData[i].SubIdx);
                    }
                }
            }
            else
            {
                if (msg.queueSendReq.nCount() < 1)
                {
                    for (int i = 0; i < vectData.Length - 1; i++)
                        msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
            }
        }
    }

    /// <summary>
    /// Setting `Enabled` and calling `Start` both start the timer; ticks follow every 250 ms from
    /// then on.
    /// </summary>
    private void EnableTimer()
    {
        timerReadParam.Enabled = true;
        timerReadParam.Start();
    }

    /// <summary>
    /// Stops further ticks; a tick already running on a pool thread may still finish.
    /// </summary>
    private void DisableTimer()
    {
        timerReadParam.Enabled = false;
        timerReadParam.Stop();
    }
    #endregion

    #region Events

    /// <summary>
    /// Sets reading off while checked. `btStartStop_Click` also flips the same flag on each click.
    /// </summary>
    private void btStartStop_Checked(object sender, RoutedEventArgs e)
    {
        bStopRead = false;
        btStartStop.Content = "Start Monitoring";
    }

    private void btStartStop_Unchecked(object sender, RoutedEventArgs e)
    {
        bStopRead = true;
        btStartStop.Content = "Stop Monitoring";
    }
    #endregion

    #region IPanel implementation  
    /// <summary>
    /// Passes the next outgoing frame from `msg`'s send queue on to the caller.
    /// </summary>
    public FRAMEUSB DeQueueData()
    {
        return msg.DeQueueData();
    }

    /// <summary>
    /// Stores the received frame in `msg`, then processes whatever is waiting in the receive queue
    /// right away.
    /// </summary>
    public void AddtoQueue(FRAMEUSB fr)
    {
        msg.AddtoQueue(fr);
        // Update
        UpdateChartData();
    }

    /// <summary>
    /// Reports how many frames `msg` has waiting to send.
    /// </summary>
    public int GetNumberSendFrame()
    {
        return msg.GetNumberSendFrame();
    }

    /// <summary>
    /// Decodes one reply and writes its value to the matching control. Values are swapped from the
    /// frame's byte order with the `SWAP`/`SWAPI` helpers, signed or unsigned and 16 or 32 bits to
    /// match the object. Frames with a nonzero `ProtocolCtrl`, or an index not in the switch, are
    /// ignored.
    /// </summary>
    public void CheckFrameUsb(FRAMEUSB frame)
    {
        UInt16 Index;
        byte SubIndex;
        UInt16 nBytes;            // number of bytes
        UInt32 nBits;
        UInt32 temp;


        Index = msg.SWAP16(frame.sd.Index);
        SubIndex = frame.sd.SubIndex;
        nBytes = msg.SWAP16(frame.sd.NumberofBytes);

        // Replies that arrive while reading is off are dropped, not buffered.
        if (bStopRead == false)
        {
            return;
        }
        // Removes the axis offset so one case label serves every axis. For example, with axis 1
        // the offset is 0x0800, so 0x2E00 becomes 0x2600. Bits are cleared rather than subtracted,
        // which gives the same result only when the offset's bits are set in the index.
        Index &= (ushort)~IdxOffset;
        // find the function that computes this frame
        if (frame.sd.ProtocolCtrl == 0)
        {
            // Several families share case labels. The 0x20xx cases below apply only when the
            // family is `DRV_EA300_R`, and they reuse the DC-link and regeneration-overload text
            // boxes.
            switch (Index)
            {
                case 0x2600:
                    txtFeedBackSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;
                case 0x2601:
                    txtCommandSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;
                case 0x606C:
                    txtVelActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x606B:
                    txtVelDemandValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x2602:
                    txtFollowingError.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x6064:
                    txtPositionActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x6062:
                    txtPosDemandValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x60F4:
                    txtFollErrorActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x6063:
                    txtPositionActualInternal.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x6077:
                    // Scaled values arrive as signed tenths: a raw 125 shows as 12.5 and a raw -30
                    // as -3.
                    txtTorqueActualValue.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x6074:
                    txtTorqueDemandValue.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x2605:
                    // The DC-link voltage is read as an unsigned word and shown unscaled.
                    txtDCLinkVoltage.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case 0x2603:
                    txtAccumulatedOp.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x2604:
                    txtInstMaxOpOverload.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x2606:
                    txtAccRegOverload.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x2607:
                    txtSingleTurnData.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                    break;
                case 0x2608:
                    txtMecAngle.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x2609:
                    txtElectricalAngle.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    break;
                case 0x260A:
                    txtRevolutions.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x260B:
                    txtDriveTemp1.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;
                case 0x260C:
                    txtDriveTemp2.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;
                case 0x260D:
                    txtEncTemp.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;
                case 0x2612:
                    txtHllSignalValue.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case 0x2614:
                    // Each set bit of the warning word adds its text, joined with " + ". For
                    // example, 0x0012 gives "Low battery + Overload".
                    temp = msg.SWAP16(frame.sd.DataWord);
                    string sMsg = "";
                    txtWarnCode.Text = "0x" + Convert.ToString(temp.ToString("X"));
                    if ((temp & 0x0001) == 0x0001)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "RST fail";
                    }
                    if ((temp & 0x0002) == 0x0002)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Low battery";
                    }

                    if ((temp & 0x0004) == 0x0004)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Soft position limit";
                    }

                    if ((temp & 0x0008) == 0x0008)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Over-DB current";
                    }
                    if ((temp & 0x0010) == 0x0010)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Overload";
                    }

                    if ((temp & 0x0020) == 0x0020)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Setup configuration";
                    }

                    if ((temp & 0x0040) == 0x0040)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Under-voltage";
                    }
                    if ((temp & 0x0080) == 0x0080)
                    {
                        if (sMsg != "")
                            sMsg += " + ";
                        sMsg += "Emergency switch";
                    }
                    // Only a zero word shows "No warning". A nonzero word with only bits above
                    // 0x0080 set shows the hex code with an empty message.
                    if (temp == 0)
                        lbWanCode.Content = "No warning";
                    else
                        lbWanCode.Content = sMsg;
                    break;
                case 0x2617:
                    // The seven-segment reply is passed on with its byte count so the digits can
                    // be laid out from the frame's data.
                    GetSEG7DataFromSdo(frame, nBytes);
                    break;
                case 0x2008:
                    // Once the combo box is loaded, setting `SelectedIndex` here also raises
                    // `cbx7SegConfig_SelectionChanged`, which writes the same value back to
                    // 0x2008.
                    cbx7SegConfig.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                    break;
                case 0x2619:
                    txtRMSTorque.Text = Convert.ToString((Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1));
                    break;
                case 0x261E:
                    txt2ndEncPositionFeedback.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x261F:
                    txt2ndEncPositionActualInternal.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x2620:
                    txt2ndEncFollowingError.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;

                case 0x2622:
                    // The time is packed as hex digits hhmmss. For example, 0x140709 formats as
                    // "140709" and becomes "14:07:09". `PadLeft` restores leading zeros, and a
                    // value with more than six hex digits uses only its first six.
                    string sMsg2 = string.Format("{0:X}", msg.SWAP32(frame.sd.DataDWord)).PadLeft(6, '0');
                    sMsg2 = sMsg2.Substring(0, 2) + ":" + sMsg2.Substring(2, 2) + ":" + sMsg2.Substring(4, 2);
                    // Replaces only the time part, characters 11 to 18, so a date already written
                    // by 0x2623 is kept.
                    txtCurrentTimeAndDate.Text = txtCurrentTimeAndDate.Text.Remove(11, 8).Insert(11, sMsg2);
                    break;
                case 0x2623:
                    // The date is packed as hex digits YYMMDD and is rearranged to "MM/DD/20YY "
                    // with a trailing space, for example 0x123456 gives "34/56/2012 ", which is
                    // exactly 11 characters.
                    sMsg2 = string.Format("{0:X}", msg.SWAP32(frame.sd.DataDWord)).PadLeft(6, '0');
                    sMsg2 = sMsg2.Substring(2, 2) + "/" + sMsg2.Substring(4, 2) + "/20" + sMsg2.Substring(0, 2) + " ";
                    // Replaces characters 0 to 10 with the 11-character date, so the separator
                    // before the time is kept.
                    txtCurrentTimeAndDate.Text = txtCurrentTimeAndDate.Text.Remove(0, 11).Insert(0, sMsg2);
                    break;
                case 0x2625:
                    txtLRPositionDifference.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x2626:
                    txtLeftSenSingleturn.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case 0x2627:
                    txtRightSenSingleturn.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case 0x2628:
                    txtLeftSensorPosition.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x2629:
                    txtRightSensorPosition.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;
                case 0x2012:
                    {
                        // These objects arrive only because the `DRV_EA300_R` family polls
                        // `sysvectData`, and the family check keeps any stray reply from another
                        // family out of these shared boxes.
                        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
                            txtDCLinkVoltage.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    }
                    break;
                case 0x2013:
                    {
                        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
                            txtAccRegOverload.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                    }
                    break;
                case 0x2014:
                    {
                        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
                            txtConverterTemp1.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    }
                    break;

                // Builds the five-digit display from the 0x2023 status word. Bit 0 set means an
                // alarm: "AL-" is shown and the code is then fetched for `Seg3` and `Seg4`.
                // Otherwise all five digits show "-".
                case 0x2023:
                    {
                        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
                        {
                            temp = msg.SWAP16(frame.sd.DataWord);
                            // Bit 1 is moved down to 0 or 1 so it can later be shifted to bit 7 of
                            // `Seg1`'s value.
                            RdySignal = (ushort)((temp & 0x0002) >> 1);
                            nBits = (temp & (0x0001));
                            if (nBits != 0)
                            {
                                // `Seg3` and `Seg4` are left unchanged here. They are filled when
                                // the 0x2702 subindex 1 reply reaches `GetAlamCode`.
                                Seg0.SetNumber(SegmentValue["A"]);
                                Seg1.SetNumber(SegmentValue["L"]);
                                Seg2.SetNumber(SegmentValue["-"]);
                                // A one-off request outside the timer's round. Its reply comes
                                // back through this same switch under case 0x2702.
                                msg.ReadSdoWord(sysvectData[4].Index, sysvectData[4].SubIdx);
                            }
                            else
                            {
                                Seg0.SetNumber(SegmentValue["-"]);
                                // ORs bit 7 into the dash pattern when the ready bit is 1. For
                                // example, 64 becomes 192.
                                Seg1.SetNumber((ushort)(SegmentValue["-"] | RdySignal << 7));
                                Seg2.SetNumber(SegmentValue["-"]);
                                Seg3.SetNumber(SegmentValue["-"]);
                                Seg4.SetNumber(SegmentValue["-"]);
                            }
                        }
                    }
                    break;
                // Only subindex 1 carries the alarm code, which matches the subindex the 0x2023
                // handler requests.
                case 0x2702:
                    {
                        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
                        {
                            if (SubIndex == 1)
                                GetAlamCode(frame);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Empties every queue `msg` holds, both outgoing requests and unprocessed replies.
    /// </summary>
    public void ClearQueue()
    {
        msg.ClearAllQueue();
    }

    /// <summary>
    /// Sends one round of reads on entry. For `DRV_EA300_R` it makes double-word reads from the
    /// system table; for other families it makes word reads of every `vectData` entry. Replies are
    /// handled by `CheckFrameUsb` like the timer's.
    /// </summary>
    private void ReadParameters()
    {
        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
        {
            for (int i = 0; i < sysvectData.Length - 1; i++)
            {
                msg.ReadSdoDWord(sysvectData[i].Index, sysvectData[i].SubIdx);
            }
        }
        else
        {
            //Read Object
            for (int i = 0; i < (vectData.Length); i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }
    }

    public void StopCommandAndHidePanel()
    {

    }

    public void ShowCmdPanel()
    {
        // Showing the panel only refreshes the values once; it does not start the timer.
        ReadParameters();
    }

    /// <summary>
    /// Drains the receive queue into `CheckFrameUsb` while holding `msg.lockObj`, so the queue
    /// cannot be changed mid-drain by code that takes the same lock. Controls are updated on
    /// whatever thread calls this.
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

    public void EnterPanel()
    {
        // The order matters. The rows are laid out for the family first, then the initial read is
        // sent, and only then does periodic polling begin.
        this.isActive = true;
        SetVisiableForDrive();
        ReadParameters();
        this.EnableTimer();
    }
    /// <summary>
    /// Restores the full default layout and then hides or shows rows for the given family. Any
    /// family not listed below keeps every row that `AllVisiblePanel` shows.
    /// </summary>
    private void RefreshMonitorItem(ushort nDrvFamily)
    {
        AllVisiblePanel();
        switch (nDrvFamily)
        {
            // Family 11 shows the left/right sensor and single-turn rows and hides the
            // second-encoder rows.
            case 11:
                {
                    this.stp2ndFollow.Visibility = this.stp2ndPosFeedback.Visibility = this.stp2ndPosInActual.Visibility = Visibility.Collapsed;
                    this.stpLeftSenPos.Visibility = this.stpRightSenPos.Visibility = this.stpLRPosdiff.Visibility = Visibility.Visible;
                    this.stpLeftSingleTurn.Visibility = this.stpRightSingleTurn.Visibility = Visibility.Visible;
                }
                break;
            // These families hide both the second-encoder rows and the left/right sensor rows.
            case 0:
            case 1:
            case 2:
            case 4:
            case 5:
            case 6:
            case 10:
            case 13:
            case 14:
            case 15:
                {
                    this.stp2ndFollow.Visibility = this.stp2ndPosFeedback.Visibility = this.stp2ndPosInActual.Visibility = Visibility.Collapsed;
                    this.stpLeftSenPos.Visibility = this.stpRightSenPos.Visibility = this.stpLRPosdiff.Visibility = Visibility.Collapsed;
                    this.stpLeftSingleTurn.Visibility = this.stpRightSingleTurn.Visibility = Visibility.Collapsed;
                }
                break;

            // These families show the second-encoder rows and the single-turn row, and hide the
            // left/right sensor rows.
            case 3:
            case 7:
            case 9:
            case 12:
                {
                    this.stp2ndFollow.Visibility = this.stp2ndPosFeedback.Visibility = this.stp2ndPosInActual.Visibility = Visibility.Visible;
                    this.stpLeftSenPos.Visibility = this.stpRightSenPos.Visibility = this.stpLRPosdiff.Visibility = Visibility.Collapsed;
                    this.stpLeftSingleTurn.Visibility = this.stpRightSingleTurn.Visibility = Visibility.Collapsed;
                    this.stpSingleTurn.Visibility = Visibility.Visible;
                }
                break;
            // Hides most groups and shows converter temperature instead. The tooltips are moved to
            // 0x2013 and 0x2012, the objects that feed these two boxes for this family.
            case (ushort)DRIVE_FAMILY.DRV_EA300_R:
                {
                    this.expVel.Visibility = this.expPos.Visibility = this.expTor.Visibility = this.expEnc.Visibility = Visibility.Collapsed;
                    this.stpAccumOverload.Visibility = this.stpMaxOverload.Visibility = this.stpRMSOverload.Visibility = Visibility.Collapsed;
                    this.stpDrvTemp1.Visibility = this.stpDrvTemp2.Visibility = this.stpEncTemp.Visibility = this.stpHallSignal.Visibility = this.stpWarnCode.Visibility = this.stpTimeDate.Visibility = this.stp7seg.Visibility = Visibility.Collapsed;

                    this.stpConvTemp1.Visibility = Visibility.Visible;
                    lbAccRegOverload.ToolTip = "0x2013";
                    lbDCLinkVoltage.ToolTip = "0x2012";
                }
                break;
        }
    }

    /// <summary>
    /// Default layout: every group and row visible except converter and heat-sink temperature, with
    /// the tooltips back on 0x2606 and 0x2605. `RefreshMonitorItem` calls this first so that
    /// changes from a previous family do not carry over.
    /// </summary>
    private void AllVisiblePanel()
    {
        this.expVel.Visibility = this.expPos.Visibility = this.expTor.Visibility = this.expOver.Visibility = this.expEnc.Visibility = this.expGen.Visibility = Visibility.Visible;

        this.stpFBSpeed.Visibility = this.stpComSpeed.Visibility = this.stpVelActual.Visibility = this.stpVelDemand.Visibility = this.stpFollow.Visibility = this.stpPosActual.Visibility = this.stpPosDemand.Visibility = this.stpFolloeActual.Visibility = this.stpPosInActual.Visibility = this.stp2ndPosFeedback.Visibility = this.stp2ndPosInActual.Visibility = this.stp2ndFollow.Visibility = this.stpLeftSenPos.Visibility = this.stpRightSenPos.Visibility = this.stpLRPosdiff.Visibility = this.stpToqActual.Visibility = this.stpToqDemand.Visibility = this.stpAccumOverload.Visibility = this.stpMaxOverload.Visibility = this.stpRMSOverload.Visibility = this.stpAccumRegOverload.Visibility = this.stpLeftSingleTurn.Visibility = this.stpRightSingleTurn.Visibility = this.stpSingleTurn.Visibility = this.stpMechAngle.Visibility = this.stpEleAngle.Visibility = this.stpMultiTurn.Visibility = this.stpDrvTemp1.Visibility = this.stpDrvTemp2.Visibility = this.stpEncTemp.Visibility = this.stpHallSignal.Visibility = this.stpWarnCode.Visibility = this.stpDCLink.Visibility = this.stpTimeDate.Visibility = this.cbx7SegConfig.Visibility = Visibility.Visible;

        this.stpConvTemp1.Visibility = this.stpHSinkTemp.Visibility = Visibility.Collapsed;
        lbAccRegOverload.ToolTip = "0x2606";
        lbDCLinkVoltage.ToolTip = "0x2605";
    }


    /// <summary>
    /// Stops polling. Replies still arriving are shown as long as reading is on, because
    /// `CheckFrameUsb` does not check `isActive`.
    /// </summary>
    public void ExitPanel()
    {
        this.isActive = false;
        this.DisableTimer();
    }

    /// <summary>
    /// Tells whether an index, after the axis offset is removed, is in the current family's polling
    /// table. It uses `sysvectData` for `DRV_EA300_R` and `vectData` otherwise, and it checks every
    /// entry of that table.
    /// </summary>
    public bool isObjectListed(UInt16 index)
    {
        index &= (ushort)~IdxOffset;
        if (nDrvFamily == (ushort)DRIVE_FAMILY.DRV_EA300_R)
        {
            for (int i = 0; i < sysvectData.Length; i++)
            {
                if (index == sysvectData[i].Index)
                    return true;
            }
        }
        else
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
        }
        return false;
    }

    public bool isPanelActive()
    {
        return this.isActive;
    }

    /// <summary>
    /// Changing the family relayouts the panel at once, but tables take effect on the next read
    /// round.
    /// </summary>
    public void SetDriveFamily(ushort drvType)
    {
        nDrvFamily = drvType;
        SetVisiableForDrive();
    }

    /// <summary>
    /// Each axis shifts object indices by 0x0800: axis 0 adds nothing and axis 2 gives 0x1000. The
    /// `ushort` cast wraps, so axis 32 yields 0. The `Axis` name is not used.
    /// </summary>
    public void SetDriveAxis(ushort numAxis, string Axis)
    {
        IdxOffset = (ushort)(numAxis * 0x0800);
    }
    #endregion

    public void SetVisiableForDrive()
    {
        RefreshMonitorItem(nDrvFamily);
    }

    /// <summary>
    /// Flips reading on or off regardless of the button's checked state.
    /// </summary>
    private void btStartStop_Click(object sender, RoutedEventArgs e)
    {
        bStopRead = !bStopRead;
    }
    #region 7-SEG Configuration parameters
    private void cbx7SegConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Skips changes made while the combo box is still loading so that initial selection does
        // not write to the drive.
        if (cbx7SegConfig.IsLoaded == false)
            return;
        // Writes the chosen item's position as the display configuration word, so the item order
        // in the list must match the drive's values.
        msg.WriteSdoWord(0x2008, 0, (ushort)cbx7SegConfig.SelectedIndex);
    }

    private void GetSEG7DataFromSdo(FRAMEUSB frame, ushort Len)
    {
        // The frame's bytes are decoded into the five digit controls by the shared
        // `MinSevenSegment` helper.
        MinSevenSegment.SetDigitsFromSdo(frame, Len, Seg0, Seg1, Seg2, Seg3, Seg4);
    }

    /// <summary>
    /// The alarm code of 0x2702:1 goes after "AL-" as two hex digits, the form the alarm tables
    /// name codes in.
    /// </summary>
    private void GetAlamCode(FRAMEUSB frame)
    {
        // "X2" pads to at least two hex digits, for example 0x1A gives "1A" and 0x5 gives "05".
        // Longer codes such as 0x123 give "123".
        string code = msg.SWAP16(frame.sd.DataWord).ToString("X2");
        // Only the last two hex digits are shown, so "123" displays as "23" on `Seg3` and `Seg4`.
        Seg3.SetNumber(SegmentValue[code.Substring(code.Length - 2, 1)]);
        Seg4.SetNumber(SegmentValue[code.Substring(code.Length - 1, 1)]);
    }
    #endregion
    private void btnSetTime_Click(object sender, RoutedEventArgs e)
    {
        // The literal zeros pad each half to eight hex-style digits: date as 00yyMMdd and time as
        // 00HHmmss. For example, 14:07:09 gives "00140709".
        string temp = DateTime.Now.ToString("00yyMMdd00HHmmss");
        // The decimal digits are read as hex, so 14:07:09 becomes 0x00140709 and each byte holds
        // one two-digit field.
        uint lsb = UInt32.Parse(temp.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);//LSB: ss mm hh 00s
        uint msb = UInt32.Parse(temp.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);//msb: 00 yy MM dd
        // Writes the time word first and the date word second, in the same layout the 0x2622 and
        // 0x2623 handlers read back.
        msg.WriteSdoDWord(0x2410, 0, lsb);
        msg.WriteSdoDWord(0x2411, 0, msb);
        // Blocks the UI thread for 100 ms between the two time writes and the final write.
        Thread.Sleep(100);
        // Sends a fixed constant to 0x1010 subindex 1 once both time words have been queued.
        msg.WriteSdoDWord(0x1010, 1, 0x65766173);
    }

}
}
