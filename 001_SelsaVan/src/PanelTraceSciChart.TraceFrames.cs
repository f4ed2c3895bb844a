/*
 * Runs the trace panel's exchange with a servo drive. It builds trace command frames (configure,
 * start, stop, block request) and queues them on msg.queueSendReq. It handles two kinds of drive
 * reply: a continuous trace, whose rows of samples are split into per-channel queues, and a
 * triggered capture, which is fetched block by block after the drive reports the trigger. The
 * configure methods read the channel, sampling and trigger controls and set shared state that the
 * reply handlers depend on to count samples and assign them to channels: nChannelCfg,
 * bIsCfgChConfigured, bIsChTrigAllData, NUMBUFFERFFT, baseTime and FreqFFTRes. SetDriveAxis
 * switches on the family stored by SetDriveFamily, so the family must be set first, and the
 * function codes built here add the FCOffset it picks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.IO;
using System.Text; // StringBuilder class
using System.Windows.Media;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Model;
using Abt.Controls.SciChart.Visuals.Annotations;
using Abt.Controls.SciChart.Visuals.PointMarkers;
using Path = System.IO.Path;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTraceSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {

#region IPanel Member

        /// <summary>
        /// Prepares the panel each time it is shown: marks it active, clears msg's queues,
        /// re-enables Start and rebuilds the sampling-time lists from nCycle, which the labels
        /// treat as drive cycles per millisecond. Config data loads only once per drive family,
        /// because SetDriveFamily clears bConfigLoaded when the family changes.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            ClearQueue();
            btStart.IsEnabled = true;
            if (!bConfigLoaded)
            {
                bConfigLoaded = true;
                LoadConfigData();
            }

            // The first three entries are 1, 2 and 3 drive cycles (4 when nCycle is 8), followed
            // by whole milliseconds 1 to 32. SendCmdCfgTrig decodes cbxSamplingTime's index with
            // this same layout, where index 3 means 1 ms. With nCycle 8 the list starts 0.125,
            // 0.250, 0.500 ms.
            cbxSamplingTime1.Items.Clear();
            string sTemp = string.Format("{0:0.000} ms", 1.0 / nCycle);
            cbxSamplingTime1.Items.Add(sTemp);
            sTemp = string.Format("{0:0.000} ms", 2.0 / nCycle);
            cbxSamplingTime1.Items.Add(sTemp);
            if (nCycle == 8)
                sTemp = string.Format("{0:0.000} ms", 4.0 / (double)nCycle); // 125us
            else
                sTemp = string.Format("{0:0.000} ms", 3.0 / (double)nCycle);

            cbxSamplingTime1.Items.Add(sTemp);
            for (int ii = 1; ii < 33; ii++)
            {
                // ii is an int, so each label shows a whole number of milliseconds, e.g. 5.000 ms.
                sTemp = string.Format("{0:0.000} ms", ii);
                cbxSamplingTime1.Items.Add(sTemp);
            }

            // Item i (zero-based) stands for i + 1 drive cycles, the count SendCmdCfgTrigFRF
            // sends; with nCycle 8, item 0 is 0.125 ms and item 31 is 4.000 ms.
            cbxSamplingTime2.Items.Clear();
            for (int i = 1; i <= 32; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = string.Format("{0:0.000} ms", (double)i/(double)nCycle);
                cbxSamplingTime2.Items.Add(item);
            }
            // Collapses indices 8-10, 12-14, … 28-30, i.e. 9-11, 13-15, … 29-31 cycles, so above 8
            // cycles only multiples of 4 (12, 16, … 32) can be picked. The items stay in the list,
            // so an index still equals the cycle count minus one.
            for (int i = 8; i < 11; i++)
            {
                ((ComboBoxItem)cbxSamplingTime2.Items[i]).Visibility = Visibility.Collapsed;
                ((ComboBoxItem)cbxSamplingTime2.Items[i+4]).Visibility = Visibility.Collapsed;
                ((ComboBoxItem)cbxSamplingTime2.Items[i+8]).Visibility = Visibility.Collapsed;
                ((ComboBoxItem)cbxSamplingTime2.Items[i+12]).Visibility = Visibility.Collapsed;
                ((ComboBoxItem)cbxSamplingTime2.Items[i+16]).Visibility = Visibility.Collapsed;
                ((ComboBoxItem)cbxSamplingTime2.Items[i+20]).Visibility = Visibility.Collapsed;
            }
            // Index 3 is 4 cycles, which is 0.5 ms when nCycle is 8.
            cbxSamplingTime2.SelectedIndex = 3;
            cbxFunctionSelect.SelectedIndex = 0;

            btGetData.IsEnabled = false;

            btnPEMStart.IsEnabled = false;
            rbPEMSet1.IsChecked = true;

            Layout.RowDefinitions[1].Height = new GridLength(24);
            stpFilePath.Visibility = Visibility.Collapsed;

            // FindName searches lbStatus's applied template and gives null if the part isn't found
            // there, which is why every use of lbBorder is guarded.
            lbBorder = (Border)lbStatus.Template.FindName("lbStatusBorder", lbStatus);
        }


        /// <summary>
        /// Stops any running log when the panel is left and re-enables Start, so the next visit
        /// begins idle.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            StopFunctionLog();
            btStart.IsEnabled = true;
        }

        /// <summary>
        /// Stores the channel, color, range, sampling and trigger settings as strings under the
        /// Setup subkey. Selections are stored as their index and ranges and trigger values as the
        /// raw box text. Check states go through Convert.ToString of a bool?, which gives "True",
        /// "False", or an empty string when the state is null.
        /// </summary>
        public void SaveSetting2Registry()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegKey = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegKey.SubKey += "\\Setup";
            myRegKey.Write("Ch1Select", Convert.ToString(cbxChan1.SelectedIndex));
            myRegKey.Write("Ch2Select", Convert.ToString(cbxChan2.SelectedIndex));
            myRegKey.Write("Ch3Select", Convert.ToString(cbxChan3.SelectedIndex));
            myRegKey.Write("Ch4Select", Convert.ToString(cbxChan4.SelectedIndex));

            myRegKey.Write("Ch1Color", Convert.ToString(cbxCol1.SelectedIndex));
            myRegKey.Write("Ch2Color", Convert.ToString(cbxCol2.SelectedIndex));
            myRegKey.Write("Ch3Color", Convert.ToString(cbxCol3.SelectedIndex));
            myRegKey.Write("Ch4Color", Convert.ToString(cbxCol4.SelectedIndex));

            myRegKey.Write("Ch1RangeMin", txtRangeYmin1.tb.Text);
            myRegKey.Write("Ch2RangeMin", txtRangeYmin2.tb.Text);
            myRegKey.Write("Ch3RangeMin", txtRangeYmin3.tb.Text);
            myRegKey.Write("Ch4RangeMin", txtRangeYmin4.tb.Text);

            myRegKey.Write("Ch1RangeMax", txtRangeYmax1.tb.Text);
            myRegKey.Write("Ch2RangeMax", txtRangeYmax2.tb.Text);
            myRegKey.Write("Ch3RangeMax", txtRangeYmax3.tb.Text);
            myRegKey.Write("Ch4RangeMax", txtRangeYmax4.tb.Text);

            myRegKey.Write("MonitorMode", Convert.ToString(cbxSelectTrigCont.SelectedIndex));
            myRegKey.Write("SampTime", Convert.ToString(cbxSamplingTime.SelectedIndex));
            myRegKey.Write("TimeRange", txtRangeX1.tb.Text);

            myRegKey.Write("TrigSource", Convert.ToString(cbxTriggerSource.SelectedIndex));
            myRegKey.Write("TrigEdge", Convert.ToString(cbxTriggerEdge.SelectedIndex));
            myRegKey.Write("TrigLevel", txTriggerLevel.tb.Text);
            myRegKey.Write("TrigPosition", txtSetPositionTrigger.tb.Text);

            myRegKey.Write("Ch1Show", Convert.ToString(ckShow1.IsChecked));
            myRegKey.Write("Ch2Show", Convert.ToString(ckShow2.IsChecked));
            myRegKey.Write("Ch3Show", Convert.ToString(ckShow3.IsChecked));
            myRegKey.Write("Ch4Show", Convert.ToString(ckShow4.IsChecked));

            myRegKey.Write("Ch1Auto", Convert.ToString(ckAutoPlot1.IsChecked));
            myRegKey.Write("Ch2Auto", Convert.ToString(ckAutoPlot2.IsChecked));
            myRegKey.Write("Ch3Auto", Convert.ToString(ckAutoPlot3.IsChecked));
            myRegKey.Write("Ch4Auto", Convert.ToString(ckAutoPlot4.IsChecked));

            myRegKey.Write("SingleTrig", Convert.ToString(rbSingleTrigger.IsChecked));
            myRegKey.Write("NormalTrig", Convert.ToString(rbAutoTrigger.IsChecked));


     }
        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Always false: this panel claims no object index.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            return false;
        }

#endregion

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// A different family clears bConfigLoaded, so the next EnterPanel reloads config data; the
        /// tab visibility is refreshed on every call, even for the same family.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            if(nDrvFamily != drvType)
                bConfigLoaded = false;

            nDrvFamily = drvType;
            SetVisiableForDrive(nDrvFamily);
        }

        /// <summary>
        /// Stops any log first, then picks the per-axis function-code offset from the family
        /// already set. The command builders add FCOffset and CheckFrameTriggeredTrace subtracts
        /// it. The product is cast to a byte, keeping its low 8 bits: axis 1 of an AXISINET drive
        /// gives 16, axis 2 gives 32, and family 4 axis 2 gives 200.
        /// </summary>
        public void SetDriveAxis(ushort numAxis, string Axis)
        {
            StopFunctionLog();
            switch (nDrvFamily)
            {
                case 4:
                    FCOffset = (byte)(numAxis * 100);
                    break;
                case (ushort)DriveFamily.AXISINET:
                case (ushort)DriveFamily.AXISINETV1:
                case (ushort)DriveFamily.AXISINETV7H:
                case (ushort)DriveFamily.AXISINETV8:
                case (ushort)DriveFamily.AXISINETV8P:
                    FCOffset = (byte)(numAxis * 16);
                    break;
                // Any other family gets no offset, so axis selection leaves its function codes
                // unchanged.
                default:
                    FCOffset = 0;
                    break; 
            }
          
        }

        /// <summary>
        /// Both function tabs start collapsed, then at most one is shown: PEM for SINET, FRF for
        /// SIQNET and the listed AXISINET variants; any other family shows neither.
        /// </summary>
        private void SetVisiableForDrive(ushort nDrvFamily)
        {
            tbItemPEM.Visibility = Visibility.Collapsed;
            tbItemFRF.Visibility = Visibility.Collapsed;
            switch (nDrvFamily)
            {
                case (ushort)DriveFamily.SINET:
                    tbItemPEM.Visibility = Visibility.Visible;
                    break;
                case (ushort)DriveFamily.SIQNET:
                    tbItemFRF.Visibility = Visibility.Visible;
                    break;
                case (ushort)DriveFamily.AXISINET:
                case (ushort)DriveFamily.AXISINETV1:
                case (ushort)DriveFamily.AXISINETV7H:
                case (ushort)DriveFamily.AXISINETV7L:
                case (ushort)DriveFamily.AXISINETV8:
                case (ushort)DriveFamily.AXISINETV8P:
                    tbItemFRF.Visibility = Visibility.Visible;
                    break;
                default : 
                    tbItemFRF.Visibility = Visibility.Collapsed;
                    break; 
            }
        }

        /// <summary>
        /// Handles a triggered-trace reply by its Control byte, updating the status label and lamp
        /// and moving the handshake on. A CFG reply arms the trigger, a STARTANDCHECK reply answers
        /// a poll, and REQUESTDATA means samples are ready to fetch.
        /// </summary>
        private void CheckFrameTriggeredTrace(FRAMEUSB frame)
        {
            TraceTriggered Status = (TraceTriggered)frame.trigger.Control;

            switch (Status)
            {
                case TraceTriggered.STOP:
                    lbStatus.Content = "STOP";
                    if(lbBorder != null)lbBorder.Background = Brushes.Gray;
                    break;
                // Each poll reply flips TrigStatus between green and light gray, so the lamp
                // blinks at the poll rate until the capture is triggered.
                case TraceTriggered.STARTANDCHECK: //response trigger already
                    lbStatus.Content = "Triggering";
                    if (TrigStatus.Fill == Brushes.Green)
                    {
                        TrigStatus.Fill = Brushes.LightGray;
                        if (lbBorder != null) lbBorder.Background = Brushes.Gray;
                    }
                    else
                    {
                        TrigStatus.Fill = Brushes.Green;
                        if (lbBorder != null) lbBorder.Background = Brushes.Green;
                    }

                    if (bLogTrigStart)
                    {
                        // Status 1 means the drive has triggered, so collection begins with the
                        // first block request. Otherwise the trigger start is sent again, which
                        // keeps polling. Alarm-history replies, recognised once FCOffset is
                        // removed from the function code, are not polled again.
                        if (frame.trigDataResp.Status == 1)
                        {
                            CheckFrameAndRequestTriggerData(frame);
                        }
                        else
                        {
                            CtrlFuncCode Code = (CtrlFuncCode)(frame.tc.FunCode - FCOffset);
                            if (Code != CtrlFuncCode.ALARM_HISOTRY)
                            {
                                if (ParserFile.isSystemServo)
                                    SysSendCmdTriggerStart();
                                else
                                    SendCmdTriggerStart();
                            }
                        }
                    }
                    break;
                // The drive answered the configure frame, so the trigger is armed with a start
                // request; system-servo setups use SysSendCmdTriggerStart.
                case TraceTriggered.CFG:
                    if (ParserFile.isSystemServo)
                        SysSendCmdTriggerStart();
                    else
                        SendCmdTriggerStart();
                    break;
                // Turns the lamp green, then CheckFrameAndRequestTriggerData stores this reply's
                // samples and asks for the next block.
                case TraceTriggered.REQUESTDATA:
                    lbStatus.Content = "Triggered";
                    TrigStatus.Fill = Brushes.Green;
                    if (lbBorder != null) lbBorder.Background = Brushes.Green;
                    CheckFrameAndRequestTriggerData(frame);
                    break;
            }
        }

        /// <summary>
        /// A continuous-trace reply (TRACECONFIGURATIONDATA). To the start request (Control 3),
        /// which the plot thread repeats while logging, the drive answers with nLen samples: rows of
        /// one sample per traced channel, in channel order. Each goes to its channel's queue, which
        /// OnNewData_1..4 drain into the chart.
        /// </summary>
        private unsafe void CheckFrameContinousTrace(FRAMEUSB frame)
        {
            // Only start replies carry samples; nChannelCfg 0 would make the division below fail
            // and means SendCmdCfg traced nothing.
            if (frame.tcData.Control != (byte)TraceContinuos.START || nChannelCfg == 0)
                return;

            nRcvFrames++;
            // Integer division drops a partial row: with 3 channels and nLen 10, 3 rows (9
            // samples) are taken and the tenth is ignored.
            int nRows = frame.tcData.nLen / nChannelCfg;
            for (int row = 0; row < nRows; row++)
            {
                // Each row starts at its own offset and n advances once per flagged channel, so
                // samples go to channels in ascending order. With channels 1 and 3 flagged
                // (nChannelCfg 2), row 1 sends sample 2 to dataLogCh[0] and sample 3 to
                // dataLogCh[2]. The number of flagged channels must equal nChannelCfg, or rows
                // overlap or leave gaps.
                int n = row * nChannelCfg;
                for (int ch = 0; ch < dataLogCh.Length; ch++)
                {
                    if (bIsCfgChConfigured[ch])
                        dataLogCh[ch].Enqueue(TraceSample(frame.tcData.data, n++));
                }
            }
        }

        /// <summary>
        /// Collects a triggered capture. Called when the drive reports it triggered (Control 1,
        /// Status 1) and with each data reply (TRACETRIGGERDATARESPONSE, Control 3: Len samples).
        /// The samples the drive took, NUMBUFFERFFT for each channel it sampled, are asked for block
        /// by block (channel 1..4, first sample) and appended to dataLog channel after channel, which is
        /// the order RefreshTrigPointsAddPoints reads. When all are in, the capture is plotted and
        /// then either the trigger is armed again (auto trigger) or the trace stops.
        /// </summary>
        private unsafe void CheckFrameAndRequestTriggerData(FRAMEUSB frame)
        {
            // Nothing is collected unless a triggered log is running and at least one channel was
            // configured.
            if (!bLogTrigStart || nChannelCfg == 0)
                return;

            // The expected total, the same value SendCmdCfgTrig sets as the progress bars'
            // maximum: 256 points on 2 channels means 512 samples.
            int nTotal = NUMBUFFERFFT * nChannelCfg;
            // Only a data reply appends samples; the first call, made from a triggered status
            // reply, only sends the first request.
            if (frame.trigDataResp.Control == (byte)TraceTriggered.REQUESTDATA)
            {
                int nLen = frame.trigDataResp.Len;
                for (int i = 0; i < nLen; i++)
                    dataLog.Enqueue(TraceSample(frame.trigDataResp.data, i));
                // A reply with Len 0 leaves the count unchanged, so the same block is asked for
                // again.
                nPointsTriggerLog += (ushort)nLen;

                progressBar1.Value = progressBar3.Value = panelErrWnd.progressBar2.Value = nPointsTriggerLog;
            }

            // Still short, so the next channel and offset are worked out from the running count
            // alone; each request follows from what has arrived so far.
            if (nPointsTriggerLog < nTotal)
            {
                // The channel of the next block: the n-th channel the drive sampled.
                int nChannel = nPointsTriggerLog / NUMBUFFERFFT;
                // Counts down through the channels that are configured and not marked all-data, in
                // the ascending order the drive sampled them; the decrement runs only when both
                // flag tests pass. With NUMBUFFERFFT 256, channels 1 and 3 sampled and 300 samples
                // in, nChannel is 1: index 0 uses it up, index 1 is skipped, and index 2 matches.
                // Channel 3 is then requested from address 300 % 256 = 44.
                for (int ch = 0; ch < bIsCfgChConfigured.Length; ch++)
                {
                    if (bIsCfgChConfigured[ch] && !bIsChTrigAllData[ch] && nChannel-- == 0)
                    {
                        // Channel numbers go out 1-based, and the address is the sample offset
                        // within that channel's block. The reply's function code is echoed, so it
                        // already carries FCOffset.
                        SendCmdRequestTriggerData(frame.trigDataResp.FunCode, (byte)(ch + 1), (ushort)(nPointsTriggerLog % NUMBUFFERFFT));
                        break;
                    }
                }
                return;
            }

            // All samples are in: the capture is plotted through RefreshTrigPointsAddPoints and
            // RefreshStopPlot, and the count is reset before rearming, so the next capture starts
            // again from address 0.
            RefreshTrigPointsAddPoints();
            RefreshStopPlot(false);
            nPointsTriggerLog = 0;
            // Auto trigger arms the drive for another capture; single trigger ends the log.
            if (rbAutoTrigger.IsChecked == true)
            {
                if (ParserFile.isSystemServo)
                    SysSendCmdTriggerStart();
                else
                    SendCmdTriggerStart();
            }
            else
            {
                StopFunctionLog();
            }
        }

        // Trace samples travel big-endian, as the frames' other multi-byte numbers do.
        private unsafe float TraceSample(float* data, int i)
        {
            // The swapped word's bits are reinterpreted as an IEEE float, not converted
            // numerically. i counts 32-bit words and is not bounds-checked here, so callers keep
            // it below the reply's length.
            uint bits = msg.queueSendReq.SWAP32(((uint*)data)[i]);
            return *(float*)&bits;
        }

        /// <summary>
        /// Asks for one block of a triggered capture. channel is 1-based, and address is the first
        /// wanted sample within that channel, byte-swapped like the frames' other 16-bit fields.
        /// </summary>
        private void SendCmdRequestTriggerData(byte funCode, byte channel, ushort address)
        {
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            frame.trigDataReq.FunCode = funCode;
            frame.trigDataReq.Control = (byte)TraceTriggered.REQUESTDATA;
            frame.trigDataReq.ChannelSelect = channel;
            frame.trigDataReq.Address = msg.queueSendReq.SWAP16(address);
            msg.queueSendReq.AddToQueue(frame);
        }


        /// <summary>
        /// Starts a continuous trace. The function code is REQUEST_CONFIG over a USB interface and
        /// REQUEST_START otherwise, plus FCOffset; system-servo setups fill the Systc layout with
        /// the node id instead of tc. Each start sent is counted in nSendFrames.
        /// </summary>
        private void SendCmdStart()
        {
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            if (ParserFile.isSystemServo)
            {
                frame.Systc.sysNodeId = (byte)ParserFile.SysServoNode;
                if (isHwInterfaceUSB)
                    frame.Systc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_CONFIG + FCOffset);
                else
                    frame.Systc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_START + FCOffset);
                frame.Systc.Control = 3; //request start
            }
            else
            {
                frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
                if (isHwInterfaceUSB)
                    frame.tc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_CONFIG + FCOffset);
                else
                    frame.tc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_START + FCOffset);
                frame.tc.Control = 3; //request start
                
            }
            nSendFrames++;
            msg.queueSendReq.AddToQueue(frame);
        }

        /// <summary>
        /// Stops a continuous trace with the same function-code choice as SendCmdStart but Control
        /// STOP, always in the tc layout; SysSendCmdStop is the system-servo counterpart.
        /// </summary>
        private void SendCmdStop()
        {// for the USB
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            if (isHwInterfaceUSB)
                frame.tc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_CONFIG + FCOffset);
            else
                frame.tc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_START + FCOffset);
            frame.tc.Control = (byte)TraceControl.STOP; //request STOP = 0
            msg.queueSendReq.AddToQueue(frame);
        }

        /// <summary>
        /// Configures a continuous trace from the channel and sampling controls, then queues the
        /// start request after the configuration. The cycle time is nCycle × (index + 5) drive
        /// cycles, i.e. index + 5 ms: index 0 with nCycle 8 sends 40 cycles and sets baseTime to
        /// 0.005 s.
        /// </summary>
        private void SendCmdCfg()
        {
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            if (isHwInterfaceUSB)
                frame.tc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_CONFIG + FCOffset);
            else
                frame.tc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_START + FCOffset);
            frame.tc.Control = (byte)TraceControl.CFG; //request configure

            frame.tc.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex + 5))); // unit in ms. From 5ms to 36 ms
            // nChannelCfg is rebuilt below, and CheckFrameContinousTrace divides each reply's
            // length by it.
            nChannelCfg = 0;
            progressBar1.Value = 0;
            panelErrWnd.progressBar2.Value = 0;
            progressBar3.Value = 0;
            //for trace list
            nChannelOffsetLog[(int)SignalTrace.CHANNEL1] = (ushort)CtrlFuncCode.TRACE_CHAN1_FC;
            nChannelOffsetLog[(int)SignalTrace.CHANNEL2] = (ushort)CtrlFuncCode.TRACE_CHAN2_FC;
            nChannelOffsetLog[(int)SignalTrace.CHANNEL3] = (ushort)CtrlFuncCode.TRACE_CHAN3_FC;
            nChannelOffsetLog[(int)SignalTrace.CHANNEL4] = (ushort)CtrlFuncCode.TRACE_CHAN4_FC;

            baseTime = Convert.ToDouble(cbxSamplingTime.SelectedIndex + 5) / 1000.0;

            // reset all datasource, for faster than ch1.Clear();
            for (int i = 0; i < _dataSeries.Length; i++ )_dataSeries[i].FifoCapacity = FifoSize;
            for (int i = 0; i < Plot.Length; i++) Plot[i].XAxis.AxisTitle = "Time (sec)";
            Plot[4].XAxis.AxisTitle = "Time (sec)";
            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
            Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;
            
            // A channel is traced when its selection isn't "Not Selected" and its show box isn't
            // unchecked; an indeterminate box counts as shown. Its signal code is the item's
            // Value, which must fit in a byte, and unused channels send 0xFF. Channels are tested
            // 1 to 4, the order the reply rows follow.
            if (!((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected") && ckShow1.IsChecked != false)
            {
                frame.tc.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                ShowPlot(0);
                ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.tc.Channel1 = 0xFF;
                HidePlot(0);
                ckShow1.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected") && ckShow2.IsChecked != false)
            {
                frame.tc.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                nChannelCfg++;
                ShowPlot(1);
                ckShow2.IsChecked = true;
            }
            else
            {
                frame.tc.Channel2 = 0xFF;
                HidePlot(1);
                ckShow2.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text.Equals("Not Selected") && ckShow3.IsChecked != false)
            {
                frame.tc.Channel3 = Convert.ToByte(((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Value);
                bIsCfgChConfigured[2] = true;
                nChannelCfg++;
                ShowPlot(2);
                ckShow3.IsChecked = true;
            }
            else
            {
                frame.tc.Channel3 = 0xFF;
                HidePlot(2);
                ckShow3.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text.Equals("Not Selected") && ckShow4.IsChecked != false)
            {
                frame.tc.Channel4 = Convert.ToByte(((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Value);
                bIsCfgChConfigured[3] = true;
                nChannelCfg++;
                ShowPlot(3);
                ckShow4.IsChecked = true;
            }
            else
            {
                frame.tc.Channel4 = 0xFF;
                HidePlot(3);
                ckShow4.IsChecked = false;
            }

            if (!bIsSinglePanel)
            {
                ShowSinglePlot();
            }
            else
            {
                ShowMultiPlot();
            }

            // With no channel selected nothing is sent: logging is marked stopped, Start is
            // re-enabled, and no start request follows.
            if (nChannelCfg != 0)
            {
                msg.queueSendReq.AddToQueue(frame);
            }
            else
            {
                bLogStart = false;
                btStart.IsEnabled = true;
                return;
            }
            SendCmdStart();
        }

        /// <summary>
        /// Stops a triggered trace: REQUEST_TRIG_CONFIG plus FCOffset, 4 higher for alarm history,
        /// with Control STOP.
        /// </summary>
        private void SendCmdTriggerStop()
        {// for the USB
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            //for the USB
            frame.trigger.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_TRIG_CONFIG + FCOffset);
            if (bALARM_HISTORY)
                frame.trigger.FunCode += 4; // for the alarm history, the command is  106 107 108 109 104 for the extra 5 possible triggered data sources 
            frame.trigger.Control = (byte)TraceControl.STOP; //request StOP
            msg.queueSendReq.AddToQueue(frame);
        }

        /// <summary>
        /// Arms the trigger. The function code is REQUEST_TRIG_CONFIG plus FCOffset, plus 4 for
        /// alarm history and plus the tab index from tab 5 upward (tab 6 adds 6). SendCmdCfgTrig
        /// and SendCmdCfgTrigFRF build the code the same way, so the start reaches the function
        /// they configured.
        /// </summary>
        private void SendCmdTriggerStart()
        {// for the USB
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            //for the USB
            frame.trigger.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_TRIG_CONFIG + FCOffset);
            if(bALARM_HISTORY)
                frame.trigger.FunCode += 4; // for the alarm history, the command is  106 107 108 109 104 for the extra 5 possible triggered data sources 
            if (tabControl1.SelectedIndex >= 5)// for FRF and Injection function
                frame.trigger.FunCode += (byte)tabControl1.SelectedIndex;
            frame.trigger.Control = (byte)TraceControl.START; //request start
            msg.queueSendReq.AddToQueue(frame);
        }

        /// <summary>
        /// Configures a triggered capture from the sampling, channel and trigger controls and
        /// queues it; CheckFrameTriggeredTrace arms the trigger when the CFG reply comes back. It
        /// also sets NUMBUFFERFFT, nChannelCfg and the all-data flags that
        /// CheckFrameAndRequestTriggerData uses to fetch the result.
        /// </summary>
        private void SendCmdCfgTrig()
        {
            FRAMEUSB frame = new FRAMEUSB();

            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            frame.trigger.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_TRIG_CONFIG + FCOffset);
            if (bALARM_HISTORY)
                frame.trigger.FunCode += 4; // for the alarm history, the command is  106 107 108 109 104 for the extra 5 possible triggered data sources 
            if (tabControl1.SelectedIndex >= 5)// for FRF and Injection function
                frame.trigger.FunCode += (byte)tabControl1.SelectedIndex;
            frame.trigger.Control = (byte)TraceControl.CFG; //request configure
            // The injection test always uses 250 points, whatever the time-range box holds; other
            // captures take the box value clamped to 256..1024, as the count sent to the drive is;
            // it must parse as Int16 or this throws.
            if ((byte)(frame.trigger.FunCode - FCOffset) == (ushort)CtrlFuncCode.INJECTION_CONFIG)
            {
                NUMBUFFERFFT = 250;
            }
            else
            {
                NUMBUFFERFFT = Math.Min(Math.Max(Convert.ToInt16(txtRangeX1.tb.Text), (short)256), (short)1024);
            }

            // Indexes 0 to 2 send 1, 2 and 3 cycles (4 when nCycle is 8), and baseTime is that
            // many cycles in seconds. From index 3 on, the period is index - 2 whole milliseconds,
            // sent as nCycle × (index - 2) cycles. Index 5 with nCycle 8 sends 24 cycles and sets
            // baseTime to 0.003 s.
            if (cbxSamplingTime.SelectedIndex == 0)
            {
                frame.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(1)); // 0.125 or 0.25
                baseTime = (1.0 / (double)nCycle) * 1e-3; //125us or 250us
            }
            else if (cbxSamplingTime.SelectedIndex == 1)
            {
                frame.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(2)); // 250 us or 500 us
                baseTime = (2.0 / (double)nCycle) * 1e-3; //125us or 250us
            }
            else if (cbxSamplingTime.SelectedIndex == 2)
            {
                if (nCycle == 8)
                {
                    frame.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(4)); // 0.125
                    baseTime = (4.0 / (double)nCycle) * 1e-3; //125us or 250us
                }
                else
                {
                    frame.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(3)); // 0.125
                    baseTime = (3.0 / (double)nCycle) * 1e-3; //125us or 250us
                }
            }
            else
            { // 0.5 ~ 5 ms
                frame.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex - 2))); //0.5~6ms
                baseTime = Convert.ToDouble(cbxSamplingTime.SelectedIndex - 2) / 1000.0;
            }

            nChannelCfg = 0;
            nPointsTriggerLog = 0;
            progressBar1.Value = 0;
            panelErrWnd.progressBar2.Value = 0;
            progressBar3.Value = 0;
            if (IsFrequencyDomain)
                for (int i = 0; i < Plot.Length; i++) Plot[i].XAxis.AxisTitle = "FFT : Frequency (Hz)";
            else
                for (int i = 0; i < Plot.Length; i++) Plot[i].XAxis.AxisTitle = "Time (sec)";

            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
            Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;


            // FreqFFTRes is the sample rate in hertz divided by the points per channel, the FFT
            // bin spacing. Index 0 with nCycle 8 gives 8000 / 256. From index 3 the rate is 1000 /
            // (index - 2) in integer arithmetic, so index 5 gives 333 before the division.
            if (cbxSamplingTime.SelectedIndex == 0)
            {
                FreqFFTRes = 1000 * nCycle / 1; // ms-> sec /2.0 
            }
            else if (cbxSamplingTime.SelectedIndex == 1)
            {
                FreqFFTRes = 1000 * nCycle / 2; // ms-> sec /2.0 
            }
            else if (cbxSamplingTime.SelectedIndex == 2)
            {
                if (nCycle == 8)
                    FreqFFTRes = 1000 * nCycle / 4; // ms-> sec /2.0 
                else
                    FreqFFTRes = 1000 * nCycle / 3; // ms-> sec /2.0 
            }
            else
                FreqFFTRes = 1000 / (cbxSamplingTime.SelectedIndex - 2);

            FreqFFTRes /= NUMBUFFERFFT;

            // Same channel test as SendCmdCfg. An unused channel is also marked all-data, which
            // keeps CheckFrameAndRequestTriggerData from requesting it whatever bIsCfgChConfigured
            // still holds for it.
            if (!((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected") && ckShow1.IsChecked != false)
            {
                frame.trigger.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                bIsPanelVisible[0] = true;
                bIsChTrigAllData[0] = false; //for the SiQNET with PEM request the datat
                ShowPlot(0);
                ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.trigger.Channel1 = 0xFF;
                bIsChTrigAllData[0] = true; //for all the other cases with ever number of data
                HidePlot(0);
                ckShow1.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected") && ckShow2.IsChecked != false)
            {
                frame.trigger.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                bIsPanelVisible[1] = true;
                bIsChTrigAllData[1] = false; //for the SiQNET with PEM request the datat
                ShowPlot(1);
                ckShow2.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.trigger.Channel2 = 0xFF;
                bIsChTrigAllData[1] = true; //for all the other cases with ever number of data
                HidePlot(1);
                ckShow2.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text.Equals("Not Selected") && ckShow3.IsChecked != false)
            {
                frame.trigger.Channel3 = Convert.ToByte(((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Value);
                bIsCfgChConfigured[2] = true;
                bIsPanelVisible[2] = true;
                bIsChTrigAllData[2] = false; //for the SiQNET with PEM request the datat
                ShowPlot(2);
                ckShow3.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.trigger.Channel3 = 0xFF;
                bIsChTrigAllData[2] = true; //for all the other cases with ever number of data
                HidePlot(2);
                ckShow3.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text.Equals("Not Selected") && ckShow4.IsChecked != false)
            {
                frame.trigger.Channel4 = Convert.ToByte(((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Value);
                bIsCfgChConfigured[3] = true;
                bIsPanelVisible[3] = true;
                bIsChTrigAllData[3] = false; //for the SiQNET with PEM request the datat
                ShowPlot(3);
                ckShow4.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.trigger.Channel4 = 0xFF;
                bIsChTrigAllData[3] = true; //for all the other cases with ever number of data
                HidePlot(3);
                ckShow4.IsChecked = false;
            }
            if (!bIsSinglePanel)
            {
                ShowSinglePlot();
            }
            else
            {
                ShowMultiPlot();
            }

            // The bars count samples across all channels, matching the total
            // CheckFrameAndRequestTriggerData waits for.
            progressBar1.Maximum = NUMBUFFERFFT * nChannelCfg;
            panelErrWnd.progressBar2.Maximum = progressBar1.Maximum;
            progressBar3.Maximum = progressBar1.Maximum;

            // The source is the selected item's Value and the edge is the list index. The position
            // must parse as a byte and the level as a float with a dot decimal separator
            // (invariant culture); otherwise Convert throws before anything is queued.
            ComboboxItem item = (ComboboxItem)cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex];
            frame.trigger.TriggerSource = Convert.ToByte(item.Value);

            frame.trigger.TriggerEdge = Convert.ToByte(cbxTriggerEdge.SelectedIndex);
            frame.trigger.TriggerPosition = Convert.ToByte(txtSetPositionTrigger.tb.Text);
            frame.trigger.TriggerLevel = Convert.ToSingle(txTriggerLevel.tb.Text, CultureInfo.InvariantCulture);

            // The point count is clamped to 256..1024 before the byte swap, since the comparisons
            // only hold on the host-order value; the text must parse as an unsigned 16-bit number.
            frame.trigger.nNumOfData = Convert.ToUInt16(txtRangeX1.tb.Text, CultureInfo.InvariantCulture);
            if (frame.trigger.nNumOfData < 256) frame.trigger.nNumOfData = 256;
            if (frame.trigger.nNumOfData > 1024) frame.trigger.nNumOfData = 1024; // newer drives allow up to 2048, but 1024 is enough and not need to use all the time
            frame.trigger.nNumOfData = msg.queueSendReq.SWAP16(frame.trigger.nNumOfData);
            // For alarm history, AlarmTraceIndex replaces the source, whatever the combo box
            // holds.
            if (bALARM_HISTORY)
            {
                frame.trigger.TriggerSource = (byte)AlarmTraceIndex;
            }
            msg.queueSendReq.AddToQueue(frame);
        }

        /// <summary>
        /// Configures a frequency-response capture. The drive samples only channels 1 and 2.
        /// Channels 3 and 4 are sent as 0xFF yet marked configured, visible and all-data, so their
        /// magnitude and phase plots show while CheckFrameAndRequestTriggerData never requests them
        /// and nChannelCfg counts channels 1 and 2 only.
        /// </summary>
        private void SendCmdCfgTrigFRF()
        {
            FRAMEUSB frame = new FRAMEUSB();

            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            frame.trigger.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_TRIG_CONFIG + FCOffset);
            if (bALARM_HISTORY)
                frame.trigger.FunCode += 4; // for the alarm history, the command is  106 107 108 109 104 for the extra 5 possible triggered data sources 
            if (tabControl1.SelectedIndex >= 5)// for FRF and Injection function
                frame.trigger.FunCode += (byte)tabControl1.SelectedIndex;
            frame.trigger.Control = (byte)TraceControl.CFG; //request configure

            // The period is index + 1 drive cycles from cbxSamplingTime2: the default index 3 with
            // nCycle 8 gives 4 cycles and sets baseTime to 0.0005 s.
            frame.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(cbxSamplingTime2.SelectedIndex + 1));
            baseTime = ((double)(cbxSamplingTime2.SelectedIndex + 1) / (double)nCycle) * 1e-3; //125us or 250us

            nChannelCfg = 0;
            nPointsTriggerLog = 0;
            progressBar1.Value = 0;
            progressBar3.Value = 0;
            Plot[0].XAxis.AxisTitle = "Time (sec)";
            Plot[1].XAxis.AxisTitle = "Time (sec)";
            Plot[2].XAxis.AxisTitle = "FFT : Frequency (Hz)";
            Plot[3].XAxis.AxisTitle = "FFT : Frequency (Hz)";
            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle = "CH3 : Magnitude";
            Plot[3].ChartTitle = "CH4 : Phase";

            // Uses the NUMBUFFERFFT already held, as this method doesn't set it; with nCycle 8,
            // index 3 and 256 points, the rate is 2000 Hz and the spacing 2000 / 256.
            FreqFFTRes = 1000 * nCycle / (cbxSamplingTime2.SelectedIndex + 1); // ms-> sec /2.0 
            FreqFFTRes /= NUMBUFFERFFT;

            if (!((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected") && ckShow1.IsChecked != false)
            {
                frame.trigger.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                bIsPanelVisible[0] = true;
                bIsChTrigAllData[0] = false; //for the SiQNET with PEM request the datat
                ShowPlot(0);
                ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.trigger.Channel1 = 0xFF;
                bIsChTrigAllData[0] = true; //for all the other cases with ever number of data
                HidePlot(0);
                ckShow1.IsChecked = false;
            }

            if (!((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected") && ckShow2.IsChecked != false)
            {
                frame.trigger.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                bIsPanelVisible[1] = true;
                bIsChTrigAllData[1] = false; //for the SiQNET with PEM request the datat
                ShowPlot(1);
                ckShow2.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                frame.trigger.Channel2 = 0xFF;
                bIsChTrigAllData[1] = true; //for all the other cases with ever number of data
                HidePlot(1);
                ckShow2.IsChecked = false;
            }

            frame.trigger.Channel3 = 0xFF;
            bIsCfgChConfigured[2] = true;
            bIsPanelVisible[2] = true;
            bIsChTrigAllData[2] = true;
            ShowPlot(2);

            frame.trigger.Channel4 = 0xFF;
            bIsCfgChConfigured[3] = true;
            bIsPanelVisible[3] = true;
            bIsChTrigAllData[3] = true;
            ShowPlot(3);

            if (!bIsSinglePanel)
            {
                ShowSinglePlot();
            }
            else
            {
                ShowMultiPlot();
            }

            progressBar1.Maximum = NUMBUFFERFFT * nChannelCfg;
            panelErrWnd.progressBar2.Maximum = progressBar1.Maximum;
            progressBar3.Maximum = progressBar1.Maximum;
            // The trigger fields carry FRF settings here: source 0xFF, the function selection in
            // the edge byte, and the sweep value, which must parse as a byte, in the position
            // byte.
            frame.trigger.TriggerSource = Convert.ToByte(0xFF);

            frame.trigger.TriggerEdge = Convert.ToByte(cbxFunctionSelect.SelectedIndex);
            frame.trigger.TriggerPosition = Convert.ToByte(txtSweepCurr.tb.Text);
            frame.trigger.TriggerLevel = Convert.ToSingle(txTriggerLevel.tb.Text, CultureInfo.InvariantCulture);

            // Same 256..1024 clamp as SendCmdCfgTrig, applied before the byte swap.
            frame.trigger.nNumOfData = Convert.ToUInt16(txtRangeX1.tb.Text, CultureInfo.InvariantCulture);
            if (frame.trigger.nNumOfData < 256) frame.trigger.nNumOfData = 256;
            if (frame.trigger.nNumOfData > 1024) frame.trigger.nNumOfData = 1024; // newer drives allow up to 2048, but 1024 is enough and not need to use all the time

            frame.trigger.nNumOfData = msg.queueSendReq.SWAP16(frame.trigger.nNumOfData);

            msg.queueSendReq.AddToQueue(frame);
        }

        /// <summary>
        /// System-servo counterpart of SendCmdStop: same function code and STOP control, in the
        /// Systc layout addressed to ParserFile.SysServoNode.
        /// </summary>
        private void SysSendCmdStop()
        {
            FRAMEUSB frame = new FRAMEUSB();
            frame.CmdUsb = (byte)USBServiceCode.TRACE_GRAPH_CMD;
            frame.Systc.sysNodeId = (byte)ParserFile.SysServoNode;
            if (isHwInterfaceUSB)
                frame.Systc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_CONFIG + FCOffset);
            else
                frame.Systc.FunCode = (byte)((ushort)CtrlFuncCode.REQUEST_START + FCOffset);
            frame.Systc.Control = (byte)TraceControl.STOP; //request stop
            msg.queueSendReq.AddToQueue(frame);
        }
    }
}
