/*
 * Replays a stored alarm trace into four channel charts, or re-arms the live trace, and also
 * handles several other panel controls. In online mode, AlarmTraceData resets the frame counters
 * and logs and loads OnlineTraceData into the controls through AlarmTraceConfigUpdate. It then
 * stops the trigger and applies the configuration under lockObj. In offline mode it clears and
 * hides every plot, then appends 250 samples per selected channel from the chosen record of
 * panelErrWnd.listTraceData, spaced by the sampling period. The remaining handlers set
 * accumulation-list visibility, FFT windowing, chart types, themes and PEM channel presets, and
 * queue FRAMEUSB command frames on msg.queueSendReq, each start preceded by a stop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;

using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals.Annotations;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.PointMarkers;

using Abt.Controls.SciChart.Visuals;
using System.Windows.Controls.Primitives;
using Abt.Controls.SciChart.Visuals.RenderableSeries;



namespace SelsaVan
{
    /// <summary>
    /// PanelTraceSciChart.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelTraceSciChart : UserControl,IPanel
    {
        /// <summary>
        /// selOnline chooses between re-arming the live trace (true) and drawing the stored record
        /// at index selNum (false); in online mode selNum is only stored in AlarmTraceIndex.
        /// </summary>
        public void AlarmTraceData(int selNum, bool selOnline)
        {
            double samplingT = 0, temp;
            int cnt = 0;
            if (selOnline) 
            {
                bALARM_HISTORY = true; 
                AlarmTraceIndex = selNum;
                cbxSelectTrigCont.SelectedIndex = 1;
                rbSingleTrigger.IsChecked = true;

                // Forces a full blocking garbage collection and waits for pending finalizers
                // before the logs are cleared; the calling thread is stalled until these return.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.WaitForFullGCComplete();


                // Frame counters and every per-channel log are emptied so the next capture starts
                // from zero; the Count checks only skip Clear on lists that are already empty.
                nSendFrames = 0;
                nRcvFrames = 0;

                if (dataLog.Count > 0) dataLog.Clear();
                for (int i = 0; i < dataLogCh.Length; i++)
                {
                    if (dataLogCh[i].Count > 0) dataLogCh[i].Clear();
                }

                // Every channel is flagged as configured using _dataSeries.Length as the count, so
                // bIsCfgChConfigured must be at least that long.
                for (int i = 0; i < _dataSeries.Length; i++)
                {
                    bIsCfgChConfigured[i] = true;
                }

                AlarmTraceConfigUpdate();

                // Setting the trigger flags, stopping the trigger and applying the configuration
                // happen inside one lock, so other code taking lockObj sees either the old state
                // or the fully applied one; the 100 ms sleep runs while the lock is held.
                lock (lockObj)
                {
                    bLogTrigStart = true;
                    bLogStart = false;

                    // ParserFile.isSystemServo selects which variant of the stop command is sent.
                    if (ParserFile.isSystemServo) SysSendCmdTriggerStop();
                    else SendCmdTriggerStop();
                    System.Threading.Thread.Sleep(100);
                    ApplyCFG();
                }
            }
            else
            {
                temp = 0;
                cnt = 0;

                // Every channel is reset (flag cleared, time and FFT series emptied, title
                // blanked, plot hidden) so channels absent from the record show no data from an
                // earlier trace; the loop bound is bIsCfgChConfigured.Length, so _dataSeries,
                // _dataSeriesFFT and Plot must be at least as long.
                for (int i = 0; i < bIsCfgChConfigured.Length;i++ )
                {
                    bIsCfgChConfigured[i] = false;
                    _dataSeries[i].Clear();
                    _dataSeriesFFT[i].Clear();
                    Plot[i].ChartTitle = "";
                    HidePlot(i);
                }

                // The controls, including cbxChan1 to cbxChan4 whose items become the chart titles
                // below, are loaded here from OnlineTraceData, not from the replayed record.
                AlarmTraceConfigUpdate();

                txtSetPositionTrigger1.tb.Text = panelErrWnd.listTraceData[selNum].Position.ToString();
                // alarmTrace.SamplingTime turns the record's sampling setting into the spacing
                // used as the x step between samples.
                samplingT = alarmTrace.SamplingTime(panelErrWnd.listTraceData[selNum].SamplingTime);

                // The cursor sits at the time Position percent into the 250-sample window; e.g.
                // samplingT 0.5 and Position 20 give 0.5 × 250 × 0.2 = 25. Dividing by 100.0 keeps
                // the fraction, where integer division would make any Position below 100 yield 0.
                cursorAlarmPostion = (samplingT * 250 * (panelErrWnd.listTraceData[selNum].Position / 100.0));

                // A channel whose selection equals 256 is skipped and stays hidden; otherwise its
                // samples are appended at x = 0, samplingT, 2·samplingT and so on, so Channel_1
                // must hold at least 250 values.
                if (panelErrWnd.listTraceData[selNum].Sel_CH1 != 256)
                {
                    bIsCfgChConfigured[0] = true;
                    Plot[0].ChartTitle = cbxChan1.Items[cbxChan1.SelectedIndex].ToString();
                    ShowPlot(0);
                    ckShow1.IsChecked = true;
                    temp = 0;
                    for (int i = 0; i < 250; i++)
                    {
                        _dataSeries[0].Append(temp, panelErrWnd.listTraceData[selNum].Channel_1[i]);
                        temp += samplingT;
                        cnt = i;
                        // progressBar2 runs across all four channels in bands of 250: channel 1
                        // fills 0–249, channel 2 250–499, channel 3 500–749 and channel 4 750–999;
                        // a skipped channel leaves its band unvisited.
                        panelErrWnd.progressBar2.Value = cnt;
                    }
                }
                if (panelErrWnd.listTraceData[selNum].Sel_CH2 != 256)
                {
                    bIsCfgChConfigured[1] = true;
                    Plot[1].ChartTitle = cbxChan2.Items[cbxChan2.SelectedIndex].ToString();
                    ShowPlot(1);
                    ckShow2.IsChecked = true;
                    // temp restarts at 0 so every channel's series begins at the same time origin.
                    temp = 0;
                    for (int i = 0; i < 250; i++)
                    {
                        _dataSeries[1].Append(temp, panelErrWnd.listTraceData[selNum].Channel_2[i]);
                        temp += samplingT;
                        cnt = i + 250;
                        panelErrWnd.progressBar2.Value = cnt;
                    }
                }
                if (panelErrWnd.listTraceData[selNum].Sel_CH3 != 256)
                {
                    bIsCfgChConfigured[2] = true;
                    Plot[2].ChartTitle = cbxChan3.Items[cbxChan3.SelectedIndex].ToString();
                    ShowPlot(2);
                    ckShow3.IsChecked = true;
                    temp = 0;
                    for (int i = 0; i < 250; i++)
                    {
                        _dataSeries[2].Append(temp, panelErrWnd.listTraceData[selNum].Channel_3[i]);
                        temp += samplingT;
                        cnt = i + 500;
                        panelErrWnd.progressBar2.Value = cnt;
                    }
                }
                
                if (panelErrWnd.listTraceData[selNum].Sel_CH4 != 256)
                {
                    bIsCfgChConfigured[3] = true;
                    Plot[3].ChartTitle = cbxChan4.Items[cbxChan4.SelectedIndex].ToString();
                    ShowPlot(3);
                    ckShow4.IsChecked = true;
                    temp = 0;
                    for (int i = 0; i < 250; i++)
                    {
                        _dataSeries[3].Append(temp, panelErrWnd.listTraceData[selNum].Channel_4[i]);
                        temp += samplingT;
                        cnt = i + 750;
                        panelErrWnd.progressBar2.Value = cnt;
                    }
                }
                // Once all channels are loaded, the stopped plots are redrawn a single time.
                RefreshStopPlot(true);
            }
        }

        /// <summary>
        /// Pushes OnlineTraceData into the trace controls: the show boxes, the trigger position,
        /// the sampling-time selection and the object and channel selectors.
        /// </summary>
        private void AlarmTraceConfigUpdate()
        {
            ckShow1.IsChecked = ckShow2.IsChecked = ckShow3.IsChecked = ckShow4.IsChecked = true;
           
            txtSetPositionTrigger.tb.Text = OnlineTraceData.Position.ToString();

            // Each item of cbxSamplingTime1 whose text is contained in
            // OnlineTraceData.SamplingTime sets cbxSamplingTime's index; with several matches the
            // last one wins, and with none the selection is left as it was.
            for (int i = 0; i < cbxSamplingTime1.Items.Count; i++)
            {
                if (OnlineTraceData.SamplingTime.Contains(cbxSamplingTime1.Items[i].ToString()))
                {
                    cbxSamplingTime.SelectedIndex = i;
                }
            }


            cbxCiA402Mon1.SelectedIndex = OnlineTraceData.Sel_Object_CH1;
            cbxCiA402Mon2.SelectedIndex = OnlineTraceData.Sel_Object_CH2;
            cbxCiA402Mon3.SelectedIndex = OnlineTraceData.Sel_Object_CH3;
            cbxCiA402Mon4.SelectedIndex = OnlineTraceData.Sel_Object_CH4;

            cbxChan1.SelectedIndex = OnlineTraceData.Sel_CH1;
            cbxChan2.SelectedIndex = OnlineTraceData.Sel_CH2;
            cbxChan3.SelectedIndex = OnlineTraceData.Sel_CH3;
            cbxChan4.SelectedIndex = OnlineTraceData.Sel_CH4;

            // When a channel selector lands on its last item, the matching OK handler is invoked
            // directly with a null sender and null args, so those handlers must not dereference
            // either.
            if (cbxChan1.SelectedIndex == (cbxChan1.Items.Count - 1)) btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == (cbxChan2.Items.Count - 1)) btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == (cbxChan3.Items.Count - 1)) btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == (cbxChan4.Items.Count - 1)) btOK4_Click(null, null);
        }

        /// <summary>
        /// Both auto-trigger handlers act only when trigger-control index 1 is selected;
        /// changeVisibleAccumlist repeats that check itself.
        /// </summary>
        private void rbAutoTrigger_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                changeVisibleAccumlist();
            }
        }

        private void rbAutoTrigger_Unchecked(object sender, RoutedEventArgs e)
        {
            if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                changeVisibleAccumlist();
            }
        }

        private void rbSingleTrigger_Checked(object sender, RoutedEventArgs e)
        {
            changeVisibleAccumlist();
        }

        private void chCompare_Checked(object sender, RoutedEventArgs e)
        {
            txtBaseChartNo.Text = selectedCompIdx.ToString();
        }

        private void chCompare_Unchecked(object sender, RoutedEventArgs e)
        {
            txtBaseChartNo.Text = txtCompareChartNo.Text = "";
        }

        private void cbChartTheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Applies the named theme to the four channel charts and the combined chart; the name is
        /// passed to ThemeManager unchecked.
        /// </summary>
        public void changeChartTheme(string selectedTheme)
        {
            ThemeManager.SetTheme(PlotCh1, selectedTheme);
            ThemeManager.SetTheme(PlotCh2, selectedTheme);
            ThemeManager.SetTheme(PlotCh3, selectedTheme);
            ThemeManager.SetTheme(PlotCh4, selectedTheme);
            ThemeManager.SetTheme(PlotMulti, selectedTheme);
        }

        /// <summary>
        /// The accumulation panel shows only for auto trigger; single trigger uses Hidden, which
        /// keeps the panel's layout space, unlike Collapsed. For any other trigger-control index
        /// the visibility is left unchanged.
        /// </summary>
        private void changeVisibleAccumlist()
        {
            if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                if (rbAutoTrigger.IsChecked == true) stpAccumTrig.Visibility = Visibility.Visible;
                else if (rbSingleTrigger.IsChecked == true) stpAccumTrig.Visibility = Visibility.Hidden;
            }
        }
        private void chKWindowing_Checked(object sender, RoutedEventArgs e)
        {
            // _transform.init receives log2 of the FFT buffer length (256 → 8, 512 → 9, 1024 →
            // 10); any other NUMBUFFERFFT returns without initialising or calling ShowFRF.
            if (NUMBUFFERFFT == 256)
            {
                _transform.init(8);

            }
            else if (NUMBUFFERFFT == 512)
            {
                _transform.init(9);
            }
            else if (NUMBUFFERFFT == 1024)
            {
                _transform.init(10);                
            }
            else
            {
                return;
            }
            ShowFRF(1);
        }

        private void chKWindowing_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears frequency-domain mode, then reruns the FRF checkbox handler directly with
            // null arguments to redraw.
            IsFrequencyDomain = false;
            chKFRF_Checked(null, null);
        }

        /// <summary>
        /// Each chart-type selector maps to plot index 0–3 and passes its own selected index as the
        /// plot type.
        /// </summary>
        private void cbxChartType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowPlotType(0, cbxChartType1.SelectedIndex);
        }

        private void cbxChartType2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowPlotType(1, cbxChartType2.SelectedIndex);
        }

        private void cbxChartType3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowPlotType(2, cbxChartType3.SelectedIndex);
        }

        private void cbxChartType4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowPlotType(3, cbxChartType4.SelectedIndex);
        }
        private void PEMRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb;
            rb = sender as RadioButton;

            // The options selection function, is covered by the rb.Content is the name of the work is not properly marked.
            object ct = rb.Content;
            // The preset is chosen by the button's Content text; non-string content, or a label
            // that matches no case, leaves all settings unchanged.
            string s = ct as string;
            if (s == null)
                return;

            // Each preset sets selPEMSetting to a value from 0 to 5 and sets the channel
            // selectors; the three-channel presets untick ckPEMShow4 but leave cbxPEMChan4's
            // previous selection in place.
            switch (s) {
                case "Setting 1-1":
                    selPEMSetting = 0;
                    cbxPEMChan1.SelectedIndex = 0;
                    cbxPEMChan2.SelectedIndex = 1;
                    cbxPEMChan3.SelectedIndex = 2;
                    cbxPEMChan4.SelectedIndex = 3;
                    ckPEMShow1.IsChecked = ckPEMShow2.IsChecked = ckPEMShow3.IsChecked = ckPEMShow4.IsChecked = true;
                    break;
                case "Setting 1-2":
                    selPEMSetting = 1;
                    cbxPEMChan1.SelectedIndex = 4;
                    cbxPEMChan2.SelectedIndex = 5;
                    cbxPEMChan3.SelectedIndex = 6;
                    ckPEMShow1.IsChecked = ckPEMShow2.IsChecked = ckPEMShow3.IsChecked = true;
                    ckPEMShow4.IsChecked = false;
                    break;
                case "Setting 2-1":
                    selPEMSetting = 2;
                    cbxPEMChan1.SelectedIndex = 7;
                    cbxPEMChan2.SelectedIndex = 8;
                    cbxPEMChan3.SelectedIndex = 9;
                    cbxPEMChan4.SelectedIndex = 15;
                    ckPEMShow1.IsChecked = ckPEMShow2.IsChecked = ckPEMShow3.IsChecked = ckPEMShow4.IsChecked = true;
                    break;
                case "Setting 2-2":
                    selPEMSetting = 3;
                    cbxPEMChan1.SelectedIndex = 11;
                    cbxPEMChan2.SelectedIndex = 12;
                    cbxPEMChan3.SelectedIndex = 13;
                    cbxPEMChan4.SelectedIndex = 15;
                    ckPEMShow1.IsChecked = ckPEMShow2.IsChecked = ckPEMShow3.IsChecked = ckPEMShow4.IsChecked = true;
                    break;
                case "Setting 2-3":
                    selPEMSetting = 4;
                    cbxPEMChan1.SelectedIndex = 10;
                    cbxPEMChan2.SelectedIndex = 14;
                    cbxPEMChan3.SelectedIndex = 15;
                    ckPEMShow1.IsChecked = ckPEMShow2.IsChecked = ckPEMShow3.IsChecked = true;
                    ckPEMShow4.IsChecked = false;
                    break;
                case "Setting 2-4":
                    selPEMSetting = 5;
                    cbxPEMChan1.SelectedIndex = 16;
                    cbxPEMChan2.SelectedIndex = 17;
                    cbxPEMChan3.SelectedIndex = 18;
                    ckPEMShow1.IsChecked = ckPEMShow2.IsChecked = ckPEMShow3.IsChecked = true;
                    ckPEMShow4.IsChecked = false;
                    break;
                default:
                    break;
            }
        }

        private void btnPEMStart_Click(object sender, RoutedEventArgs e)
        {
            // Stop is queued before start so that streaming restarts; both frames are only added
            // to msg.queueSendReq, so the 100 ms pause spaces the enqueue calls, not necessarily
            // the transmissions.
            Stop_PEM();
            Thread.Sleep(100);
            Start_PEM();
        }

        private void btnInitPEM_Click(object sender, RoutedEventArgs e)
        {
                // The init-value commands use the same stop, pause and start order.
                Stop_InitValue();
                Thread.Sleep(100);
                Start_InitValue();
        }

        private void Start_PEM()    //  PEM Streaming Log On
        {
            // Each command method builds a fresh FRAMEUSB with CmdUsb set to 2 and differs only in
            // tc.FunCode (120 to 123); the frame is handed to the send queue and not touched
            // afterwards.
            FRAMEUSB frame = new FRAMEUSB();

            frame.CmdUsb = 2;
            frame.tc.FunCode = 120;
            msg.queueSendReq.AddToQueue(frame);
        }

        private void Stop_PEM()    //  PEM Streaming Log Off
        {
            FRAMEUSB frame = new FRAMEUSB();

            frame.CmdUsb = 2;
            frame.tc.FunCode = 121;
            msg.queueSendReq.AddToQueue(frame);

        }
        private void Start_InitValue()    
        {
            FRAMEUSB frame = new FRAMEUSB();

            frame.CmdUsb = 2;
            frame.tc.FunCode = 122;
            msg.queueSendReq.AddToQueue(frame);
        }

        private void Stop_InitValue()    
        {
            FRAMEUSB frame = new FRAMEUSB();

            frame.CmdUsb = 2;
            frame.tc.FunCode = 123;
            msg.queueSendReq.AddToQueue(frame);
        }
        public void SetVisiableForDrive()
        {
        }
    }
}
