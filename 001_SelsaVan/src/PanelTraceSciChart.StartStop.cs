/*
 * Drives the start/stop cycle of a trace panel and moves sampled data into SciChart series. The
 * start handler clears counters and queues, picks a mode from the selected tab and trigger
 * selection, and sends stop, configuration and start commands. Received frames pass through
 * AddtoQueue, are drained by UpdateChartData and routed by function code to the continuous or
 * triggered handlers. The OnNewData methods append queued samples to the plots on the UI thread,
 * and the export methods turn the series into text rows in dataFile. Shared state such as
 * bIsCfgChConfigured, dataLog, dataLogCh and nX is touched under lockObj.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Threading;
using System.IO.Ports;
using Microsoft.Win32;
using System.Timers;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using WpfGauge;
using PointF = System.Drawing.PointF;

namespace SelsaVan
{
    /// <summary>
    /// PanelTrace.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelTraceSciChart : System.Windows.Controls.UserControl, IPanel
    {
        // Update waveform display
        private void OnNewData_3(int nChn)
        {
            int nFramesCnt = 0;
            uint nXStart = 0;

            // The starting value of 2 is overwritten with the queue count before any use, so it
            // has no effect on what is plotted.
            int nFramesToAdd = 2;

            // BeginInvoke posts the work to the UI dispatcher and returns at once. Because the
            // queue count is read inside the lambda, any samples queued between the call and its
            // execution are plotted in the same pass.
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                // The same lockObj guards the frame handlers that fill dataLogCh, so the count and
                // the dequeues below see a consistent queue.
                lock (lockObj)
                {
                    // Data invalid 시 이전 data를 plot하지 않도록 참조 data 수량 "0"으로 지정

                    nFramesCnt = 0;

                    // A channel that is not configured keeps a count of zero, so its queue is left
                    // as it is and nothing is appended for it.
                    if (bIsCfgChConfigured[nChn])
                        nFramesCnt = dataLogCh[nChn].Count;

                    // nX[nChn] is the running sample index of the channel, and the X coordinate is
                    // baseTime times that index. For example, with baseTime 0.005, index 200 plots
                    // at 1.0 s.
                    nXStart = nX[nChn];

                    if (nFramesCnt > 0)
                    {
                        nFramesToAdd = nFramesCnt;

                        // SuspendUpdates batches all the appends and the range change into a
                        // single redraw when the using block ends.
                        using (Plot[nChn].SuspendUpdates())
                        {
                            nX[nChn] = nXStart;
                            for (int i = 0; i < nFramesToAdd; i++)
                            {
                                float y = dataLogCh[nChn].Dequeue();
                                _dataSeries[nChn].Append(baseTime * nX[nChn], new double[] { y });
                                nX[nChn]++;
                            }

                            // The visible X window is the last _xRangePlot samples, ending at the
                            // newest one. For example, nXStart 1000, 24 new frames, _xRangePlot
                            // 500 and baseTime 0.005 give a range of 2.62 to 5.12 s.
                            Plot[nChn].XAxis.VisibleRange = new DoubleRange(baseTime * (nXStart + nFramesToAdd - _xRangePlot), baseTime * (nXStart + nFramesToAdd));
                        }

                        // This leaves nX at one past the last appended sample, which is the value
                        // the loop already reached.
                        nX[nChn] = nXStart + (uint)nFramesToAdd;
                        using (Plot[(int)SplitChartNo.ChSPlitChart2].SuspendUpdates())
                        {
                            // Nothing
                        }
                    }
                }
            }));
        }

        // Update waveform display
        private void OnNewData_4(int nChn)
        {
            int nFramesCnt = 0;
            uint nXStart = 0;

            int nFramesToAdd = 2;

            // Same flow as OnNewData_3: it drains the channel queue on the UI thread, appends the
            // samples at consecutive indexes and scrolls the X window to the newest _xRangePlot
            // samples.
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                lock (lockObj)
                {
                    // Data invalid 시 이전 data를 plot하지 않도록 참조 data 수량 "0"으로 지정

                    nFramesCnt = 0;

                    if (bIsCfgChConfigured[nChn])
                        nFramesCnt = dataLogCh[nChn].Count;

                    nXStart = nX[nChn];

                    if (nFramesCnt > 0)
                    {
                        nFramesToAdd = nFramesCnt;

                        using (Plot[nChn].SuspendUpdates())
                        {
                            nX[nChn] = nXStart;
                            for (int i = 0; i < nFramesToAdd; i++)
                            {
                                float y = dataLogCh[nChn].Dequeue();
                                _dataSeries[nChn].Append(baseTime * nX[nChn], new double[] { y });
                                nX[nChn]++;
                            }

                            Plot[nChn].XAxis.VisibleRange = new DoubleRange(baseTime * (nXStart + nFramesToAdd - _xRangePlot), baseTime * (nXStart + nFramesToAdd));
                        }

                        nX[nChn] = nXStart + (uint)nFramesToAdd;
                        using (Plot[(int)SplitChartNo.ChSPlitChart2].SuspendUpdates())
                        {
                            // Nothing
                        }
                    }
                }
            }));
        }


        // Update waveform display
        private void OnNewData_5()
        {
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                lock (lockObj)
                {
                    using (Plot[(int)SplitChartNo.ChSPlitChart2].SuspendUpdates())
                    {
                        // Nothing
                    }
                }
            }));
        }


        /// <summary>
        /// Reads one completed trigger capture out of dataLog into the plots and into a new history
        /// record. An empty dataLog sends a trigger-stop command instead. Throughout the file,
        /// ParserFile.isSystemServo selects the Sys-prefixed command variant.
        /// </summary>
        void RefreshTrigPointsAddPoints()
        {
            int dt_ch = 0;

            if (lbBorder != null)
                lbBorder.Background = Brushes.Gray;
            if (dataLog.Count == 0)
            {
                if (ParserFile.isSystemServo) 
                    SysSendCmdTriggerStop();
                else 
                    SendCmdTriggerStop();
            }
            else
            {
                // The series are cleared first, so each capture replaces the previous trace rather
                // than extending it.
                ResetDataTrace();
                // Each capture becomes a record numbered by AccumTrigCnt, with room for 4 channels
                // of 1024 samples.
                TriggerDataCollection.Add(new AccummelateTriggerData() { Number = AccumTrigCnt, TriggeredDate = DateTime.Now, TriggerData = new double[4, 1024] });

                for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        dt_ch = 0;

                        // Samples are taken from the single dataLog queue in channel order, so
                        // dataLog must hold the first configured channel's NUMBUFFERFFT samples,
                        // then the next channel's, and so on.
                        for (int k = 0; k < NUMBUFFERFFT; k++)
                        {
                            using (Plot[i].SuspendUpdates())
                            {
                                if (dataLog.Count > 0)
                                {
                                    // The chained assignment stores the same sample in Channels
                                    // and in the newest history record.
                                    TriggerDataCollection[TriggerDataCollection.Count - 1].TriggerData[i, k] = Channels[i, k] = dataLog.Dequeue();

                                    _dataSeriesFFT[i].Append(baseTime * dt_ch, new double[] { Channels[i, k] });
                                    _dataSeries[i].Append(baseTime * dt_ch, new double[] { Channels[i, k] });
                                }
                            }
                            // dt_ch advances even once dataLog runs out, but nothing more is
                            // appended after that point.
                            dt_ch++;
                        }
                    }
                }

                // Inserting at position 0 puts the newest capture at the top of the list.
                lstAccumTrig.Items.Insert(0, TriggerDataCollection[TriggerDataCollection.Count - 1]);
                AccumTrigCnt++;
            }
        }

        /// <summary>
        /// Shows the span of _xRangePlot samples in seconds for the selected sampling entry, then
        /// reloads NUMBUFFERFFT from txtRangeX1.
        /// </summary>
        private void CalcuateTimeSpan()
        {
            if (cbxSelectTrigCont.SelectedIndex == 0)
            {
                // In continuous mode the sample period is (SelectedIndex + 5) ms. For example,
                // _xRangePlot 1000 at index 0 gives 1000 * 5 * 0.001 = 5.
                txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * (cbxSamplingTime.SelectedIndex + 5) * 0.001));
            }
            else
            {
                if (cbxSamplingTime.SelectedIndex == 0)
                {
                    // In triggered mode the first three entries divide by nCycle. For example,
                    // _xRangePlot 1024 with nCycle 8 at index 0 gives 1024 * 0.001 * 1 / 8 =
                    // 0.128.
                    txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.001 * 1 / nCycle));
                }
                else if (cbxSamplingTime.SelectedIndex == 1)
                {
                    txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.001 * 2 / nCycle));
                }
                else if (cbxSamplingTime.SelectedIndex == 2)
                {
                    // Entry 2 uses a multiplier of 4 when nCycle is 8, and 3 otherwise.
                    if (nCycle == 8)
                        txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.001 * 4 / nCycle));
                    else
                        txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.001 * 3 / nCycle));
                }
                else
                {
                    // From entry 3 on, the period is (SelectedIndex - 2) ms, so entry 3 gives 1 ms
                    // per sample.
                    txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * (cbxSamplingTime.SelectedIndex - 2) * 0.001));
                }
            }

            try
            {
                // Convert.ToInt16 throws on text that is not a number or lies outside the short
                // range. The empty catch then keeps the previous NUMBUFFERFFT.
                NUMBUFFERFFT = Convert.ToInt16(txtRangeX1.tb.Text);
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// Fills dataFile with a semicolon-separated header of configured chart titles, followed by
        /// one row per sample index holding an "x y;" pair for each configured channel.
        /// </summary>
        private void UpgradeListPointsFromCharts()
        {
            string data = "";

            if (dataFile.Count > 0)
                dataFile.Clear();

            // The header loop stops before the last Plot entry, while the row loop walks all of
            // bIsCfgChConfigured.
            for (int j = 0; j < Plot.Length - 1; j++)
            {
                if (bIsCfgChConfigured[j])
                    data = data + Plot[j].ChartTitle + ";";
            }
            dataFile.Enqueue(data);

            // Rows stop at the first index that any configured channel lacks, so the row count
            // equals the shortest configured series.
            for (int i = 0; ; i++)
            {
                bool bEnd = false;
                data = "";
                for (int j = 0; j < bIsCfgChConfigured.Length; j++)
                {
                    if (bIsCfgChConfigured[j])
                    {
                        if (_dataSeries[j].Count > i)
                            data = data + Convert.ToString(_dataSeries[j].XValues[i]) + " " + Convert.ToString(_dataSeries[j].YValues[i]) + ";";
                        else
                        {
                            bEnd = true;
                            break;
                        }
                    }
                }
                if (bEnd)
                    break;
                dataFile.Enqueue(data);
            }
        }
        /// <summary>
        /// Fills dataFile with comma-separated rows: one time column, then one Y value per
        /// configured channel, with each cell followed by a comma.
        /// </summary>
        private void UpgradeCSVForListPointsFromCharts()
        {
            string data = "";

            if (dataFile.Count > 0)
                dataFile.Clear();
            // The header begins with the time column, then one title per configured chart,
            // excluding the last Plot entry.
            data += "Time (ms) , ";
            for (int j = 0; j < Plot.Length - 1; j++)
            {
                if (bIsCfgChConfigured[j])
                    data = data + Plot[j].ChartTitle + ",";
            }
            dataFile.Enqueue(data);

            // The export ends once the first configured channel has no sample at index i.
            for (int i = 0; ; i++)
            {
                bool bEnd = false;
                data = "";
                for (int j = 0; j < bIsCfgChConfigured.Length; j++)
                {
                    if (bIsCfgChConfigured[j])
                    {
                        // The break leaves the loop after the first configured channel, so its X
                        // values serve as the shared time column; a shorter later channel leaves
                        // its cell empty.
                        if (_dataSeries[j].Count > i)
                            data = data + Convert.ToString(_dataSeries[j].XValues[i]) + ",";
                        else
                            bEnd = true;
                        break;
                    }
                }
                if (bEnd)
                    break;
                // The second pass writes the Y values for every configured channel of this row, in
                // channel order.
                for (int j = 0; j < bIsCfgChConfigured.Length; j++)
                {
                    if (bIsCfgChConfigured[j])
                    {
                        data = data + (_dataSeries[j].Count > i ? Convert.ToString(_dataSeries[j].YValues[i]) : "") + ",";
                    }
                }
                dataFile.Enqueue(data);
            }
        }

        /// <summary>
        /// Builds and queues the trace configuration frame for the PEM tab, marking each enabled
        /// channel as configured and showing or hiding its plot, then sends the start command.
        /// </summary>
        private void ApplyPEMCFG()
        {
            FRAMEUSB fr;
            fr = new FRAMEUSB();

            lock (lockObj)
            {

                // All flags are cleared first, so only the boxes checked below count as
                // configured.
                for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                {
                    bIsCfgChConfigured[i] = false;
                }

                fr.CmdUsb = (byte)0x02;
                // FCOffset is added to the function code here and subtracted again when frames are
                // parsed in CheckFrameUsb. Non-USB interfaces also shift the code by 3.
                if (isHwInterfaceUSB) 
                    fr.tc.FunCode = (byte)((byte)MainWindow.CtrlFuncCode.TRACECFG + FCOffset);
                else
                    fr.tc.FunCode = (byte)((byte)((byte)MainWindow.CtrlFuncCode.TRACECFG + 3) + FCOffset);
                fr.tc.Control = 0x02;

                // The cycle-time field is nCycle * (SelectedIndex + 5), passed through SWAP16
                // before it is stored. For example, nCycle 8 at index 0 gives 40.
                fr.tc.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex + 5)));
                nChannelCfg = 0;

                // baseTime is the sample period in seconds: index 0 gives 5 / 1000 = 0.005.
                baseTime = Convert.ToDouble(cbxSamplingTime.SelectedIndex + 5) / 1000.0;
                // With FifoCapacity set, each series keeps at most FifoSize points and drops the
                // oldest ones as new points are appended.
                for (int i = 0; i < _dataSeries.Length; i++) _dataSeries[i].FifoCapacity = FifoSize;

                for (int i = 0; i < Plot.Length; i++) Plot[i].XAxis.AxisTitle = "Time (sec)";
                Plot[(int)SplitChartNo.ChSPlitChart2].XAxis.AxisTitle = "Time (sec)";
                Plot[(int)PlotChartNo.ChPlot0].ChartTitle = "CH1 : " + cbxPEMChan1.Text;
                Plot[(int)PlotChartNo.ChPlot1].ChartTitle = "CH2 : " + cbxPEMChan2.Text;
                Plot[(int)PlotChartNo.ChPlot2].ChartTitle = "CH3 : " + cbxPEMChan3.Text;
                Plot[(int)PlotChartNo.ChPlot3].ChartTitle = "CH4 : " + cbxPEMChan4.Text;

                // IsChecked is a bool?, and only an explicit false disables the channel, so an
                // indeterminate box counts as enabled. 0xFF fills the slot of a disabled channel.
                if (ckPEMShow1.IsChecked == false)
                {
                    fr.tc.Channel1 = 0xFF;
                    HidePlot(0);
                }
                else
                {
                    fr.tc.Channel1 = Convert.ToByte(((ComboboxItem)cbxPEMChan1.Items[cbxPEMChan1.SelectedIndex]).Value);
                    bIsCfgChConfigured[(int)PlotChartNo.ChPlot0] = true;
                    ShowPlot(0);
                    nChannelCfg++;
                }

                if (ckPEMShow2.IsChecked == false)
                {
                    fr.tc.Channel2 = 0xFF;
                    HidePlot(1);
                }
                else
                {
                    fr.tc.Channel2 = Convert.ToByte(((ComboboxItem)cbxPEMChan2.Items[cbxPEMChan2.SelectedIndex]).Value);
                    bIsCfgChConfigured[(int)PlotChartNo.ChPlot1] = true;
                    ShowPlot(1);
                    nChannelCfg++;
                }

                if (ckPEMShow3.IsChecked == false)
                {
                    fr.tc.Channel3 = 0xFF;
                    HidePlot(2);
                }
                else
                {
                    fr.tc.Channel3 = Convert.ToByte(((ComboboxItem)cbxPEMChan3.Items[cbxPEMChan3.SelectedIndex]).Value);
                    bIsCfgChConfigured[(int)PlotChartNo.ChPlot2] = true;
                    ShowPlot(2);
                    nChannelCfg++;
                }

                if (ckPEMShow4.IsChecked == false)
                {
                    fr.tc.Channel4 = 0xFF;
                    HidePlot(3);
                }
                else
                {
                    fr.tc.Channel4 = Convert.ToByte(((ComboboxItem)cbxPEMChan4.Items[cbxPEMChan4.SelectedIndex]).Value);
                    bIsCfgChConfigured[(int)PlotChartNo.ChPlot3] = true;
                    ShowPlot(3);
                    nChannelCfg++;
                }

                if (bIsSinglePanel == false) ShowSinglePlot();
                else ShowMultiPlot();

                // If no channel is enabled, no frame is queued, logging is marked stopped and
                // Start is re-enabled. The early return skips SendCmdStart.
                if (nChannelCfg != 0)
                {
                    msg.queueSendReq.AddToQueue(fr);
                }
                else
                {
                    bLogStart = false;
                    btStart.IsEnabled = true;
                    return;
                }
                // btStart_Click calls SendCmdStart again after this method returns.
                SendCmdStart();
            }
        }

        /// <summary>
        /// Sends the monitor object configuration, then the continuous or triggered configuration
        /// that matches cbxSelectTrigCont. Any other selection sends only the first.
        /// </summary>
        private void ApplyCFG()
        {
                SendMonObjectCFG();

            if (cbxSelectTrigCont.SelectedIndex == (int)SelectFunctionLog.Continous)
            {
                lock (lockObj)
                {
                    for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                    {
                        bIsCfgChConfigured[i] = false;
                    }

                    // Convert.ToInt32 on a bool? turns true into 1 and false or null into 0, so
                    // this counts the checked boxes.
                    int cntCfgCh = Convert.ToInt32(ckShow1.IsChecked) + Convert.ToInt32(ckShow2.IsChecked) + Convert.ToInt32(ckShow3.IsChecked) + Convert.ToInt32(ckShow4.IsChecked);
                    int saveSamplingTime = cbxSamplingTime.SelectedIndex;
                    // More channels force a slower minimum sampling entry: 2 channels need index
                    // 5, 3 need 10 and 4 need 15. With 0 or 1 channel the selection is left as it
                    // is.
                    switch (cntCfgCh)
                    {
                        case 2:
                            {
                                if (cbxSamplingTime.SelectedIndex < 5)
                                    cbxSamplingTime.SelectedIndex = 5;
                            }
                            break;
                        case 3:
                            {
                                if (cbxSamplingTime.SelectedIndex < 10)
                                    cbxSamplingTime.SelectedIndex = 10;
                            }
                            break;
                        case 4:
                            {
                                if (cbxSamplingTime.SelectedIndex < 15)
                                    cbxSamplingTime.SelectedIndex = 15;
                            }
                            break;

                        default:
                            break;
                    }
                    if (ParserFile.isSystemServo) 
                        SysSendCmdCfg();
                    else 
                        SendCmdCfg();
                }
            }
            else if (cbxSelectTrigCont.SelectedIndex == (int)SelectFunctionLog.Triggered)
            {
                lock (lockObj)
                {
                    for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                    {
                        bIsCfgChConfigured[i] = false;
                    }
                    if (ParserFile.isSystemServo) 
                        SysSendCmdCfgTrig();
                    else   
                        SendCmdCfgTrig();
                }
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Switches Y auto-ranging on and enables every plot except the last, then sets auto-range
        /// on four Y axes of the second split chart, which therefore must have at least four.
        /// </summary>
        private void PlotAutoRange()
        {
            for (int i = 0; i < Plot.Length - 1; i++)
            {
                Plot[i].YAxes[0].AutoRange = AutoRange.Always;
                Plot[i].IsEnabled = true;
            }

            Plot[(int)SplitChartNo.ChSPlitChart2].IsEnabled = true;
            for (int i = 0; i < 4; i++)
            {
                Plot[(int)SplitChartNo.ChSPlitChart2].YAxes[i].AutoRange = AutoRange.Always;
            }
        }

        /// <summary>
        /// Resets the logging state, then chooses the mode: tab 6 for PEM, tab 5 for FRF, otherwise
        /// the continuous or triggered selection.
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            stpFilePath.Visibility = Visibility.Collapsed;
            bALARM_HISTORY = false;

            chCompare.IsChecked = false;

            // The current settings and the selected configuration index are saved to the registry
            // before logging starts.
            SaveSetting2Registry();
            global::Utility.ModifyRegistry.ModifyRegistry setting = new global::Utility.ModifyRegistry.ModifyRegistry();
            setting.SubKey += "\\" + "Setup";
            setting.Write("cbxConfigSelection", cbConfigSelect.SelectedIndex);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.WaitForFullGCComplete();

            // Every channel's sample index restarts at 0, so new data plots from time zero.
            for (int i = 0; i < nX.Length; i++)
                nX[i] = 0;

            btStart.IsEnabled = false;
            nSendFrames = 0;
            nRcvFrames = 0;

            if (dataLog.Count > 0)
                dataLog.Clear();

            for (int i = 0; i < dataLogCh.Length; i++)
            {
                if (dataLogCh[i].Count > 0)
                    dataLogCh[i].Clear();
            }

            // All channels start out marked configured, and the configuration methods below clear
            // the flags again. The loop bound is _dataSeries.Length, so the two arrays must be the
            // same length.
            for (int i = 0; i < _dataSeries.Length; i++)
            {
                bIsCfgChConfigured[i] = true;
            }


            // The Thread.Sleep pauses below run on the UI thread while lockObj is held, so frame
            // handling that needs the lock waits for them to finish.
            lock (lockObj)
            {
                if (tabControl1.SelectedIndex == 6)     // tabPEM
                {
                    rbPEMSet1.IsEnabled = rbPEMSet2.IsEnabled = rbPEMSet3.IsEnabled = rbPEMSet4.IsEnabled = rbPEMSet5.IsEnabled = false;

                    // The PEM start button is enabled only when selPEMSetting is above 1.
                    if (selPEMSetting > 1) btnPEMStart.IsEnabled = true;
                    else btnPEMStart.IsEnabled = false;

                    ResetDataTrace();
                    bLogStart = true;
                    bLogTrigStart = false;

                    // The stop command, a 100 ms pause, then configuration and start, in that
                    // order.
                    SendCmdStop();
                    System.Threading.Thread.Sleep(100);
                    ApplyPEMCFG();
                    SendCmdStart();
                }
                else if (tabControl1.SelectedIndex == 5)
                {               // tabFRF

                    ResetDataTrace();
                    cbxSelectTrigCont.SelectedIndex = (int)SelectFunctionLog.Triggered;
                    rbSingleTrigger.IsChecked = true;
                    // Writing "1024" here makes CalcuateTimeSpan parse it, which sets NUMBUFFERFFT
                    // to 1024 for the FRF capture.
                    txtRangeX1.tb.Text = "1024";

                    cbxChan1.SelectedIndex = (int)SeriesList.CMD_ref_freq;
                    cbxChan2.SelectedIndex = (int)SeriesList.MotorLoad_freq;

                    CalcuateTimeSpan();

                    bLogTrigStart = true;
                    bLogStart = false;


                    System.Threading.Thread.Sleep(100);
                    if (ParserFile.isSystemServo) 
                        SysSendCmdCfgTrigFRF();
                    else 
                        SendCmdCfgTrigFRF();
                }
                else if (cbxSelectTrigCont.SelectedIndex == (int)SelectFunctionLog.Continous)
                {
                    bLogStart = true;
                    bLogTrigStart = false;
                    ResetDataTrace();

                    // Only the non-servo path updates the status label and the border colour.
                    if (ParserFile.isSystemServo)
                    {
                        SysSendCmdStop();
                        System.Threading.Thread.Sleep(100);
                        ApplyCFG();
                        SendCmdStart();
                    }
                    else
                    {
                        SendCmdStop();
                        System.Threading.Thread.Sleep(100);
                        ApplyCFG();
                        SendCmdStart();
                        lbStatus.Content = "Continous";
                        if (lbBorder != null)
                            lbBorder.Background = Brushes.Green;

                    }
                }
                else if (cbxSelectTrigCont.SelectedIndex == (int)SelectFunctionLog.Triggered)
                {
                    // With auto trigger, the accumulated trigger data is initialised only on the
                    // first start after a stop, since btStop_Click resets AcummlatedCnt to 0.
                    if (rbAutoTrigger.IsChecked == true)
                    {
                        if (AcummlatedCnt == 0)
                            InitAccumlatedTriggerData();
                        AcummlatedCnt++;
                    }

                    bLogTrigStart = true;
                    bLogStart = false;
                    if (ParserFile.isSystemServo) 
                        SysSendCmdTriggerStop();
                    else 
                        SendCmdTriggerStop();
                    System.Threading.Thread.Sleep(100);
                    // In triggered mode, no start command is sent here: after the trigger stop and
                    // the pause, only the configuration is sent.
                    ApplyCFG();
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Clears the live, FFT and comparison series at each index of _dataSeries, so all three
        /// arrays must be at least that long.
        /// </summary>
        void ResetDataTrace()
        {
            for (int i = 0; i < _dataSeries.Length; i++)
            {
                _dataSeries[i].Clear();
                _dataSeriesFFT[i].Clear();

                _ComparedDataSeries[i].Clear();
            }

        }
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            StopFunctionLog();
            // Resetting the count makes the next auto-trigger start reinitialise the accumulated
            // trigger data.
            AcummlatedCnt = 0;

            btnPEMStart.IsEnabled = false;
        }
        /// <summary>
        /// Stops logging: it clears both logging flags, restores the buttons and status, then,
        /// under lockObj, calls StopTread and sends a trigger stop, clears the outgoing queue and
        /// sends a stop.
        /// </summary>
        public void StopFunctionLog()
        {
            GC.Collect();
            GC.WaitForFullGCComplete();

            bLogStart = false;
            bLogTrigStart = false;
            lbStatus.Content = "Stop";

            if (lbBorder != null)
                lbBorder.Background = Brushes.Gray;

            // On tab 5 (FRF), Start stays disabled after a stop.
            if (tabControl1.SelectedIndex != 5)
                btStart.IsEnabled = true;

            rbPEMSet1.IsEnabled = rbPEMSet2.IsEnabled = rbPEMSet3.IsEnabled = rbPEMSet4.IsEnabled = rbPEMSet5.IsEnabled = true;

            lock (lockObj)
            {
                StopTread();

                if (ParserFile.isSystemServo)
                {
                    SysSendCmdTriggerStop();
                    msg.queueSendReq.ClearQueue();
                    SysSendCmdStop();
                }
                else
                {
                    SendCmdTriggerStop();
                    msg.queueSendReq.ClearQueue();
                    SendCmdStop();
                }
            }
        }

        /// <summary>
        /// Fits the axes to the captured data after a stop. When bOpenFile is true, the existing
        /// axis and chart titles are kept.
        /// </summary>
        private void RefreshStopPlot(bool bOpenFile)
        {

            if (bOpenFile == false)
            {
                // In triggered mode with the frequency domain selected, the X axes are titled in
                // Hz; otherwise they are titled in seconds.
                if (IsFrequencyDomain == true && (cbxSelectTrigCont.SelectedIndex == (int)SelectFunctionLog.Triggered))
                {
                    for (int i = 0; i < Plot.Length; i++) Plot[i].XAxis.AxisTitle = "FFT : Frequency (Hz)";
                    Plot[(int)SplitChartNo.ChSPlitChart2].XAxis.AxisTitle = "FFT : Frequency (Hz)";

                    Plot[(int)PlotChartNo.ChPlot0].ChartTitle = "CH1 : " + cbxChan1.Text;
                    Plot[(int)PlotChartNo.ChPlot1].ChartTitle = "CH2 : " + cbxChan2.Text;
                    Plot[(int)PlotChartNo.ChPlot2].ChartTitle = "CH3 : " + cbxChan3.Text;
                    Plot[(int)PlotChartNo.ChPlot3].ChartTitle = "CH4 : " + cbxChan4.Text;
                }
                else
                {
                    for (int i = 0; i < Plot.Length; i++) Plot[i].XAxis.AxisTitle = "Time (sec)";
                    Plot[(int)SplitChartNo.ChSPlitChart2].XAxis.AxisTitle = "Time (sec)";

                    Plot[(int)PlotChartNo.ChPlot0].ChartTitle = "CH1 : " + cbxChan1.Text;
                    Plot[(int)PlotChartNo.ChPlot1].ChartTitle = "CH2 : " + cbxChan2.Text;
                    Plot[(int)PlotChartNo.ChPlot2].ChartTitle = "CH3 : " + cbxChan3.Text;
                    Plot[(int)PlotChartNo.ChPlot3].ChartTitle = "CH4 : " + cbxChan4.Text;
                }
            }

            double diff_syX = 0, diff_uyX = 0, diff_uyX2 = 0;
            for (int i = 0; i < Plot.Length - 1; i++)
            {
                if (bIsCfgChConfigured[i])
                {
                    using (Plot[i].SuspendUpdates())
                    {
                        diff_syX = 0;
                        diff_uyX = 0;
                        // The X range is set to span the whole series, from XMin to XMax.
                        Plot[i].XAxis.VisibleRange = new DoubleRange((double)_dataSeries[i].XMin, (double)_dataSeries[i].XMax);

                        // Padding below the data is half of |YMin|, or 1 when |YMin| is under 0.9,
                        // and the same rule applies to YMax above. For example, YMin -10 and YMax
                        // 4 give a range of -15 to 6, while YMin 0.3 gives a lower bound of -0.7.
                        if (Math.Abs((double)_dataSeries[i].YMin) < 0.9) diff_syX = 2;
                        else diff_syX = Math.Abs((double)_dataSeries[i].YMin);

                        if (Math.Abs((double)_dataSeries[i].YMax) < 0.9) diff_uyX = 2;
                        else diff_uyX = Math.Abs((double)_dataSeries[i].YMax);

                        if (i == (int)PlotChartNo.ChPlot2 || i == (int)PlotChartNo.ChPlot3)
                        {
                            if (pViewModel.EnabledFRF)
                                Plot[i].XAxis.VisibleRange = new DoubleRange((double)_dataSeries[i].XMin, (double)_dataSeries[i].XMax);
                        }

                        {
                            // The fitted Y range applies only to plots whose auto-plot box is
                            // checked. Other plots keep their current Y range.
                            if (i == (int)PlotChartNo.ChPlot0 && ckAutoPlot1.IsChecked == true)
                            {
                                Plot[i].YAxes[0].VisibleRange = new DoubleRange((double)_dataSeries[i].YMin - 0.5 * diff_syX, (double)_dataSeries[i].YMax + 0.5 * diff_uyX);
                            }
                            else if (i == (int)PlotChartNo.ChPlot1 && ckAutoPlot2.IsChecked == true)
                            {
                                Plot[i].YAxes[0].VisibleRange = new DoubleRange((double)_dataSeries[i].YMin - 0.5 * diff_syX, (double)_dataSeries[i].YMax + 0.5 * diff_uyX);
                            }
                            else if (i == (int)PlotChartNo.ChPlot2 && ckAutoPlot3.IsChecked == true)
                            {
                                Plot[i].YAxes[0].VisibleRange = new DoubleRange((double)_dataSeries[i].YMin - 0.5 * diff_syX, (double)_dataSeries[i].YMax + 0.5 * diff_uyX);
                            }
                            else if (i == (int)PlotChartNo.ChPlot3 && ckAutoPlot4.IsChecked == true)
                            {
                                Plot[i].YAxes[0].VisibleRange = new DoubleRange((double)_dataSeries[i].YMin - 0.5 * diff_syX, (double)_dataSeries[i].YMax + 0.5 * diff_uyX);
                            }
                        }
                    }
                }
            }

            // Both branches end in break, so only the series at index 0 is examined. Its range is
            // applied only when XMin is strictly below XMax, which skips a series with a single X
            // value.
            for (int i = 0; i < _dataSeries.Length; i++)
            {
                if (i <= (int)PlotChartNo.ChPlot1)   // ChPlot0, ChPlot1
                {
                    if ((double)_dataSeries[i].XMin < (double)_dataSeries[i].XMax)
                        pViewModel.SharedXVisibleRange.SetMinMax((double)_dataSeries[i].XMin, (double)_dataSeries[i].XMax);
                    break;
                }
                else // ChPlot2, ChPlot3
                {
                    if (pViewModel.EnabledFRF)
                    {
                        if ((double)_dataSeries[i].XMin < (double)_dataSeries[i].XMax)
                            pViewModel.SharedFRFXVisibleRange.SetMinMax((double)_dataSeries[i].XMin, (double)_dataSeries[i].XMax);
                    }
                    else
                    {
                        if ((double)_dataSeries[i].XMin < (double)_dataSeries[i].XMax)
                            pViewModel.SharedXVisibleRange.SetMinMax((double)_dataSeries[i].XMin, (double)_dataSeries[i].XMax);
                    }
                    break;
                }
            }
        }
    }


    public partial class PanelTraceSciChart : System.Windows.Controls.UserControl, IPanel
    {
        #region Private Function
        public FRAMEUSB DeQueueData()
        {
            // The count check and the dequeue happen under the same lock, so no other locked path
            // can empty the queue between them.
            FRAMEUSB? DE_FRAME = new FRAMEUSB?();

            lock (lockObj)
            {
                if (msg.queueSendReq.nCount() > 0)
                    return msg.queueSendReq.DeToQueue();
            }
            return DE_FRAME.Value;
        }
        /// <summary>
        /// Queues a received frame and processes the whole receive queue at once. The lock is
        /// reentrant, so the nested locks in UpdateChartData and CheckFrameUsb on the same thread
        /// do not block.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                msg.queueRcvReq.AddToQueue(fr);
                UpdateChartData();
            }
        }
        public void UpdateChartData()
        {
            lock (lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        /// <summary>
        /// Routes a received frame by its function code: continuous and continuous-EOE frames go to
        /// the continuous handler, while triggered, alarm-history and FRF frames go to the
        /// triggered handler. Any other code is ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Subtracting FCOffset undoes the offset added when the configuration frames were
            // built.
            CtrlFuncCode FunCode = (CtrlFuncCode)((byte)(frame.tc.FunCode - FCOffset));
            ushort Indexes = msg.SWAP16(frame.sd.Index);
            byte SubIndexes = frame.sd.SubIndex;
            ushort bytes = msg.SWAP16(frame.sd.NumberofBytes);

            lock (lockObj)
            {
                if (FunCode == CtrlFuncCode.CONTINUOS || FunCode == CtrlFuncCode.CONTINUOSEOE)
                {
                    CheckFrameContinousTrace(frame);
                }
                else if (FunCode == CtrlFuncCode.TRIGGERED || FunCode == CtrlFuncCode.ALARM_HISOTRY || FunCode == CtrlFuncCode.FRF)
                {
                    CheckFrameTriggeredTrace(frame);
                }
                else
                {
                }
            }
        }

        public int GetNumberSendFrame()
        {
            return (int)msg.queueSendReq.nCount();
        }

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
        }
    }
    #endregion
}
