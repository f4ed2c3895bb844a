/*
 * Loads saved chart data from a file into the four channel plots, and turns mouse actions on those
 * plots into cursor readouts and two-point measurements. Opening a file clears every channel,
 * reads the header to pick the channels and titles, fills both _dataSeries and _dataSeriesFFT with
 * the rows, then sets sampling time, buffer length and trigger mode from the first channel holding
 * at least two points. Mouse-move handlers copy the value under the cursor into pViewModel. Left
 * clicks alternate through the shared nClickScope flag, storing a first and then a second point
 * before CalDistanceScope writes the deltas. Right clicks restore the placeholders, and every
 * left-click and move handler does nothing while bLogStart is set.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Annotations;
using Abt.Controls.SciChart.Visuals.Axes;
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO.Ports;
using System.Windows.Threading;

using System.Windows.Interop;

namespace SelsaVan
{
    /// <summary>
    /// PanelTrace.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Reads one file chosen by the user. A name ending in CSV (any case) is parsed as
        /// comma-separated rows with the time in column 0 and one column per configured channel.
        /// Any other name, lsm included, is parsed as ';'-separated cells, each holding an "x y"
        /// pair. Both branches end by choosing sampling settings from the loaded X spacing, or by
        /// showing an invalid-format message when no channel got two points.
        /// </summary>
        private void btOpen_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "lsm|*.lsm|CSV|*.csv";
            openFileDialog.Title = "Open Saved Chart Data";

            string line;
            string[] splitSemicolon;
            string[] splitChanName;
            int count = 0;

            // Logging is stopped before the lock is taken, and the whole reset and reload runs
            // inside lockObj, so other code that locks the same object never sees the series half
            // rebuilt.
            StopFunctionLog();
            lock (lockObj)
            {
                try
                {
                    // The dialog result is not checked; a cancelled dialog leaves FileName empty,
                    // which the next test treats as "nothing to open".
                    openFileDialog.ShowDialog();
                    if (openFileDialog.FileName != "")
                    {
                        TextReader reader = new StreamReader(openFileDialog.FileName);
                        // Upper-cased only for the extension test, so "data.csv" and "DATA.CSV"
                        // both take the CSV branch; the original name is still used for display
                        // and for reading.
                        string filePath = openFileDialog.FileName.ToUpper();

                        stpFilePath.Visibility = System.Windows.Visibility.Visible;
                        txtFilePath.Content = openFileDialog.FileName;

                        // Every channel is cleared and hidden before parsing, so only channels
                        // named in the new header end up configured and visible, and no points
                        // from an earlier load remain.
                        for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                        {
                            bIsCfgChConfigured[i] = false;
                            _dataSeries[i].Clear();
                            _dataSeriesFFT[i].Clear();
                            Plot[i].ChartTitle = "";
                            HidePlot(i);
                        }

                        ckShow1.IsChecked = ckShow2.IsChecked = ckShow3.IsChecked = ckShow4.IsChecked = false;

                        // An empty file returns here after the reset, leaving all plots cleared
                        // and hidden with no message.
                        line = reader.ReadLine();
                        if (line == null)
                        {
                            reader.Close();
                            return;
                        }

                        if (filePath.EndsWith("CSV"))
                        {
                            cbxSelectTrigCont.SelectedIndex = 0;
                            // The time column comes first in the header, so the channel loop
                            // starts at index 1. Each later cell is expected as "CHn:title", e.g.
                            // "CH2:Voltage" configures channel 2 with title "Voltage".
                            splitSemicolon = line.Split(new Char[] { ',' });

                            for (int i = 1; i < splitSemicolon.Length; i++)
                            {
                                splitChanName = splitSemicolon[i].Split(new Char[] { ':' });
                                if (splitChanName.Length > 1)
                                {
                                    if (splitChanName[0].Contains("CH1"))
                                    {
                                        bIsCfgChConfigured[0] = true;
                                        // A header cell without a ':' is skipped above, so
                                        // index 1 exists here.
                                        Plot[0].ChartTitle = splitChanName[1];
                                        ShowPlot(0);
                                        ckShow1.IsChecked = true;
                                        // There is no break, so when several combo items appear in
                                        // the title the last match is selected; when none appear
                                        // the combo keeps its earlier selection.
                                        for (int k = 0; k < cbxChan1.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan1.Items[k].ToString()))
                                            {
                                                cbxChan1.SelectedIndex = k;
                                            }
                                        }
                                    }
                                    else if (splitChanName[0].Contains("CH2"))
                                    {
                                        bIsCfgChConfigured[1] = true;
                                        Plot[1].ChartTitle = splitChanName[1];
                                        ShowPlot(1);
                                        ckShow2.IsChecked = true;
                                        for (int k = 0; k < cbxChan2.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan2.Items[k].ToString()))
                                            {
                                                cbxChan2.SelectedIndex = k;
                                            }
                                        }
                                    }
                                    else if (splitChanName[0].Contains("CH3"))
                                    {
                                        bIsCfgChConfigured[2] = true;
                                        Plot[2].ChartTitle = splitChanName[1];
                                        ShowPlot(2);
                                        ckShow3.IsChecked = true;
                                        for (int k = 0; k < cbxChan3.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan3.Items[k].ToString()))
                                            {
                                                cbxChan3.SelectedIndex = k;
                                            }
                                        }
                                    }
                                    else if (splitChanName[0].Contains("CH4"))
                                    {
                                        bIsCfgChConfigured[3] = true;
                                        Plot[3].ChartTitle = splitChanName[1];
                                        ShowPlot(3);
                                        ckShow4.IsChecked = true;
                                        for (int k = 0; k < cbxChan4.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan4.Items[k].ToString()))
                                            {
                                                cbxChan4.SelectedIndex = k;
                                            }
                                        }
                                    }
                                }
                            }

                            // Rows after the header are read until the end of the file. Each
                            // accepted row adds one point to every configured channel.
                            line = reader.ReadLine();
                            int j0 = 0;
                            int j = 0;
                            while (line != null)
                            {
                                string[] strArray = line.Split(new Char[] { ',' });
                                double parsed;
                                // One time column plus one column per configured channel; with CH1
                                // and CH3 configured this is 3.
                                int nCols = bIsCfgChConfigured.Count(c => c) + 1;
                                if (strArray.Length < nCols || !strArray.Take(nCols).All(s => double.TryParse(s, out parsed)))
                                {
                                    line = reader.ReadLine();
                                    continue;
                                }

                                j0 = 0;

                                int j1 = 1;
                                // The time value from column 0 is shared by every channel's point
                                // in this row.
                                string tempJ = strArray[0];
                                for (j = j0; j < bIsCfgChConfigured.Length; j++)
                                {
                                    
                                    if (bIsCfgChConfigured[j])
                                    {
                                        // Columns hold only configured channels, in channel order.
                                        // j1 drops by one for each unconfigured channel seen so
                                        // far, so with CH1 and CH3 present, CH3 (j = 2) reads
                                        // column 2 + 0 = 2. Rows with fewer columns or a
                                        // non-numeric value are skipped above.
                                        _dataSeries[j].Append(Convert.ToDouble(tempJ), new double[] { Convert.ToDouble(strArray[j + j1]) });
                                        // The FFT series receives the same point, so after loading
                                        // both series of a channel hold identical data.
                                        _dataSeriesFFT[j].Append(Convert.ToDouble(tempJ), new double[] { Convert.ToDouble(strArray[j + j1]) });
                                    }

                                    else j1--;
                                }

                                line = reader.ReadLine();
                                count++;
                            }

                            // xValue 배열 간격 체크 사용법에 따른 분류하고 필터링 하면서 샘플링 타임 분류.
                            for (int i = 0; i < bIsCfgChConfigured.Length; i++ )
                            {
                                // The first channel with at least two rows decides sampling time
                                // and mode for the whole file; the remaining channels are not
                                // checked, so all are assumed to share one time base.
                                if (_dataSeries[i].Count > 1)
                                {
                                    // Sample period is taken from the first two X values only;
                                    // uneven spacing
                                    // is not detected. Example: X values 0.000, 0.001, 0.002 give
                                    // baseTime 0.001 s.
                                    baseTime = _dataSeries[i].XValues[1] - _dataSeries[i].XValues[0];
                                    // Frequency resolution is the sample rate divided by the point
                                    // count. Example: baseTime 0.001 and 1024 points give 1000 /
                                    // 1024 ≈ 0.977.
                                    FreqFFTRes = 1.0 / baseTime / (_dataSeries[i].Count);
                                    // Only these exact point counts switch cbxSelectTrigCont to
                                    // index 1 and set NUMBUFFERFFT; any other count keeps index 0.
                                    if (_dataSeries[i].XValues.Count == 250 || _dataSeries[i].XValues.Count == 256 ||
                                        _dataSeries[i].XValues.Count == 512 || _dataSeries[i].XValues.Count == 1024)
                                    {
                                        cbxSelectTrigCont.SelectedIndex = 1;
                                        NUMBUFFERFFT = _dataSeries[i].XValues.Count;
                                        txtRangeX1.tb.Text = Convert.ToString(NUMBUFFERFFT);
                                        // The comparisons with 0.000125 and 0.00025 are exact, so
                                        // the computed difference must equal them exactly. Any
                                        // other step below 0.001 gives index 2. From 0.001 upward
                                        // the index is the step in thousandths plus 2, e.g. 0.002
                                        // gives 2 + 2 = 4.
                                        if (baseTime < 0.001)
                                            cbxSamplingTime.SelectedIndex = (baseTime == 0.000125) ? 0 : (baseTime == 0.00025) ? 1 : 2;
                                        else
                                            cbxSamplingTime.SelectedIndex = (int)(baseTime / 0.001) + 2;
                                    }
                                    else
                                    {
                                        cbxSelectTrigCont.SelectedIndex = 0;
                                        // Example: a step of 0.008 gives (int)8 - 5 = 3. Setting a
                                        // new index raises cbxSamplingTime_SelectionChanged, which
                                        // recalculates the time span.
                                        cbxSamplingTime.SelectedIndex = (int)(baseTime / 0.001) - 5;
                                    }
                                    // Returning here skips the invalid-format message below;
                                    // RefreshStopPlot(true) redraws the newly loaded data.
                                    reader.Close();
                                    RefreshStopPlot(true);
                                    return;
                                }
                            }
                            // Reached when no channel got two or more rows, for example a file with only a
                            // header or with unrecognised channel names.
                            string sMessage;
                            // The message language follows ParserFile.Culture, with English for
                            // any culture other than the two listed.
                            switch (ParserFile.Culture)
                            {
                                case "ko-KR": sMessage = "올바르지 않은 파일 형식입니다."; break;
                                case "zh-CN": sMessage = "文件格式無效."; break;
                                default: sMessage = "Invalid file format."; break;
                            }
                            MessageBox.Show(sMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            cbxSelectTrigCont.SelectedIndex = 0;
                            // Unlike the CSV header, there is no time column in this header, so
                            // every ';'-separated cell, index 0 included, is tested for a channel
                            // name.
                            splitSemicolon = line.Split(new Char[] { ';' });

                            for (int i = 0; i < splitSemicolon.Length; i++)
                            {
                                splitChanName = splitSemicolon[i].Split(new Char[] { ':' });
                                if (splitChanName.Length > 1)
                                {
                                    if (splitChanName[0].Contains("CH1"))
                                    {
                                        bIsCfgChConfigured[0] = true;
                                        Plot[0].ChartTitle = splitChanName[1];
                                        ShowPlot(0);
                                        ckShow1.IsChecked = true;
                                        for (int k = 0; k < cbxChan1.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan1.Items[k].ToString()))
                                            {
                                                cbxChan1.SelectedIndex = k;
                                            }
                                        }
                                    }
                                    else if (splitChanName[0].Contains("CH2"))
                                    {
                                        bIsCfgChConfigured[1] = true;
                                        Plot[1].ChartTitle = splitChanName[1];
                                        ShowPlot(1);
                                        ckShow2.IsChecked = true;
                                        for (int k = 0; k < cbxChan2.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan2.Items[k].ToString()))
                                            {
                                                cbxChan2.SelectedIndex = k;
                                            }
                                        }
                                    }
                                    else if (splitChanName[0].Contains("CH3"))
                                    {
                                        bIsCfgChConfigured[2] = true;
                                        Plot[2].ChartTitle = splitChanName[1];
                                        ShowPlot(2);
                                        ckShow3.IsChecked = true;
                                        for (int k = 0; k < cbxChan3.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan3.Items[k].ToString()))
                                            {
                                                cbxChan3.SelectedIndex = k;
                                            }
                                        }
                                    }
                                    else if (splitChanName[0].Contains("CH4"))
                                    {
                                        bIsCfgChConfigured[3] = true;
                                        Plot[3].ChartTitle = splitChanName[1];
                                        ShowPlot(3);
                                        ckShow4.IsChecked = true;
                                        for (int k = 0; k < cbxChan4.Items.Count; k++)
                                        {
                                            if (splitChanName[1].Contains(cbxChan4.Items[k].ToString()))
                                            {
                                                cbxChan4.SelectedIndex = k;
                                            }
                                        }
                                    }
                                }
                            }

                            // Each data row holds one "x y" cell per configured channel, in
                            // channel order, so every channel carries its own X value.
                            line = reader.ReadLine();
                            int j0 = 0;
                            int j = 0;
                            while (line != null)
                            {
                                string[] strArray = line.Split(new Char[] { ';' });

                                j0 = 0;
                                for (int i = 0; i < strArray.Length; i++)
                                {
                                    string[] splitCur = strArray[i].Split(new Char[] { ' ' });
                                    // The scan starts at j0 and stops at the first configured
                                    // channel, so cell i goes to the i-th configured channel. With
                                    // CH2 and CH4 configured, cell 0 goes to j = 1 and sets j0 to
                                    // 2, then cell 1 goes to j = 3.
                                    for (j = j0; j < bIsCfgChConfigured.Length; j++)
                                    {
                                        if (bIsCfgChConfigured[j])
                                        {
                                            _dataSeries[j].Append(Convert.ToDouble(splitCur[0]), new double[] { Convert.ToDouble(splitCur[1]) });
                                            _dataSeriesFFT[j].Append(Convert.ToDouble(splitCur[0]), new double[] { Convert.ToDouble(splitCur[1]) });
                                            break;
                                        }
                                    }
                                    // When no configured channel is left, j ends at the array
                                    // length and later cells in the row append nothing.
                                    j0 = j + 1;
                                }   
                                line = reader.ReadLine();
                                count++;
                            }
                            // xValue 배열 간격 체크 사용법에 따른 분류하고 필터링 하면서 샘플링 타임 분류.
                            for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                            {
                                // The same selection as the CSV branch: the first channel with two
                                // or more points sets baseTime, FreqFFTRes, the trigger mode and
                                // the sampling-time index, and the rest are not checked.
                                if (_dataSeries[i].Count > 1)
                                {
                                    baseTime = _dataSeries[i].XValues[1] - _dataSeries[i].XValues[0];
                                    FreqFFTRes = 1.0 / baseTime / (_dataSeries[i].Count);
                                    if (_dataSeries[i].XValues.Count == 250 || _dataSeries[i].XValues.Count == 256 ||
                                        _dataSeries[i].XValues.Count == 512 || _dataSeries[i].XValues.Count == 1024)
                                    {
                                        cbxSelectTrigCont.SelectedIndex = 1;
                                        NUMBUFFERFFT = _dataSeries[i].XValues.Count;
                                        txtRangeX1.tb.Text = Convert.ToString(NUMBUFFERFFT);
                                        if (baseTime < 0.001)
                                            cbxSamplingTime.SelectedIndex = (baseTime == 0.000125) ? 0 : (baseTime == 0.00025) ? 1 : 2;
                                        else
                                            cbxSamplingTime.SelectedIndex = (int)(baseTime / 0.001) + 2;
                                    }
                                    else
                                    {
                                        cbxSelectTrigCont.SelectedIndex = 0;
                                        cbxSamplingTime.SelectedIndex = (int)(baseTime / 0.001) - 5;
                                    }
                                    reader.Close();
                                    RefreshStopPlot(true);
                                    return;
                                }
                            }
                            string sMessage;
                            switch (ParserFile.Culture)
                            {
                                case "ko-KR": sMessage = "올바르지 않은 파일 형식입니다."; break;
                                case "zh-CN": sMessage = "文件格式無效."; break;
                                default: sMessage = "Invalid file format."; break;
                            }
                            MessageBox.Show(sMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                }
                catch(IOException ex)
                {
                    // Only IOException is handled here; the full exception text is shown in a
                    // message box.
                    MessageBox.Show(ex. ToString());
                }
            }
        }

        /// <summary>
        /// Writes X2 - X1 and Y2 - Y1 into pViewModel for every configured channel, each with four
        /// decimals. Example: X1 "0.0100" and X2 "0.0350" give dX "0.0250".
        /// </summary>
        private void CalDistanceScope()
        {
            for (int i = 0; i < bIsCfgChConfigured.Length; i++)
            {
                if (bIsCfgChConfigured[i] == true)
                {
                    // Channels whose X fields still hold the "###.###" placeholder are skipped, so
                    // a channel that got no click keeps its placeholder deltas. Only the X fields
                    // are tested; the setters in this class always write X and Y together.
                    if (pViewModel.X1Measure[i].StartsWith("##") || pViewModel.X2Measure[i].StartsWith("##")) continue;
                    // The stored strings are parsed with the invariant culture, so they are read
                    // with '.' as the decimal separator.
                    string sDx = string.Format("{0:0.0000}", (Convert.ToDouble(pViewModel.X2Measure[i], System.Globalization.CultureInfo.InvariantCulture)
                        - Convert.ToDouble(pViewModel.X1Measure[i], System.Globalization.CultureInfo.InvariantCulture)));
                    pViewModel.SetDeltaX(sDx, i);
                    string sDy = string.Format("{0:0.0000}", (Convert.ToDouble(pViewModel.Y2Measure[i], System.Globalization.CultureInfo.InvariantCulture)
                        - Convert.ToDouble(pViewModel.Y1Measure[i], System.Globalization.CultureInfo.InvariantCulture)));
                    pViewModel.SetDeltaY(sDy, i);
                }
            }
        }

        /// <summary>
        /// Puts the "###.###" placeholder into all six measurement fields of each configured
        /// channel and restarts the click cycle, so the next left click records a first point.
        /// </summary>
        private void ResDistanceScopeMulti()
        {
            for (int i = 0; i < bIsCfgChConfigured.Length; i++)
            {
                if (bIsCfgChConfigured[i] == true)
                {
                    pViewModel.SetDeltaX("###.###", i);
                    pViewModel.SetDeltaY("###.###", i);
                    pViewModel.SetX1("###.###", i);
                    pViewModel.SetY1("###.###", i);
                    pViewModel.SetX2("###.###", i);
                    pViewModel.SetY2("###.###", i);
                }
            }
            // nClickScope is shared by all five plots, so this reset also restarts a cycle begun
            // on a single-channel plot.
            nClickScope = 0;
        }

        /// <summary>
        /// Same reset for one channel. nClickScope is cleared even when nCh is not configured.
        /// </summary>
        private void ResDistanceScopeSingle(int nCh)
        {
            if (bIsCfgChConfigured[nCh] == true)
            {
                pViewModel.SetDeltaX("###.###", nCh);
                pViewModel.SetDeltaY("###.###", nCh);
                pViewModel.SetX1("###.###", nCh);
                pViewModel.SetY1("###.###", nCh);
                pViewModel.SetX2("###.###", nCh);
                pViewModel.SetY2("###.###", nCh);
            }
            nClickScope = 0;
        }
        
        /// <summary>
        /// Stores the cursor position of every series in the multi-channel plot as point 1 or point
        /// 2 of its channel. Entry i of SeriesInfo is matched to the i-th configured channel, using
        /// the same j0 scan as the lsm loader, so this relies on the cursor listing series in
        /// channel order.
        /// </summary>
        private void SetDistanceChMulti(CursorModifier CursorPlot)
        {
            int j0 = 0;
            int j = 0;
            for (int i = 0; i < CursorPlot.SeriesData.SeriesInfo.Count; i++)
            {
                for (j = j0; j < bIsCfgChConfigured.Length; j++)
                 {
                    if (bIsCfgChConfigured[j] == true)
                    {
                        double data = CursorPlot.SeriesData.SeriesInfo[i].Value;
                        double TimeX = (double)CursorPlot.SeriesData.SeriesInfo[i].XValue;
                        // nClickScope 0 means this click is the first of a pair and fills X1/Y1;
                        // otherwise it fills X2/Y2.
                        if (nClickScope == 0)
                        {
                            pViewModel.SetY1(string.Format("{0:0.0000}", data), j);
                            pViewModel.SetX1(string.Format("{0:0.0000}", TimeX), j);
                        }
                        else
                        {
                            pViewModel.SetY2(string.Format("{0:0.0000}", data), j);
                            pViewModel.SetX2(string.Format("{0:0.0000}", TimeX), j);
                        }
                        break;
                    }
                }
                // The next entry resumes scanning after the channel just filled, so no two entries
                // are written to the same channel.
                j0 = j + 1;
            }
        }

        /// <summary>
        /// Records point 1 or point 2 for one channel from the first series the cursor reports on a
        /// single-channel plot.
        /// </summary>
        private void SetDistanceChSingle(CursorModifier CursorPlot, int nCh)
        {
            // With no series under the cursor nothing is stored, yet the calling click handler
            // still advances nClickScope.
            if (CursorPlot.SeriesData.SeriesInfo.Count <= 0) return;
            double data = CursorPlot.SeriesData.SeriesInfo[0].Value;
            double TimeX = (double)CursorPlot.SeriesData.SeriesInfo[0].XValue;
            if (nClickScope == 0)
            {
                pViewModel.SetY1(string.Format("{0:0.0000}", data), nCh);
                pViewModel.SetX1(string.Format("{0:0.0000}", TimeX), nCh);
            }
            else
            {
                pViewModel.SetY2(string.Format("{0:0.0000}", data), nCh);
                pViewModel.SetX2(string.Format("{0:0.0000}", TimeX), nCh);
            }
        }


        /// <summary>
        /// Live readout for the multi-channel plot: each series value under the cursor is written
        /// to its channel's actual-value fields, with the same in-order mapping of series to
        /// configured channels as SetDistanceChMulti.
        /// </summary>
        private void ShowActualValues(CursorModifier CursorPlot)
        {
            int j0 = 0;
            int j = 0;
            for (int i = 0; i < CursorPlot.SeriesData.SeriesInfo.Count; i++)
            {
                for(j = j0; j < bIsCfgChConfigured.Length; j++)
                 {
                    if (bIsCfgChConfigured[j] == true)
                    {
                        double data = CursorPlot.SeriesData.SeriesInfo[i].Value;
                        double TimeX = (double)CursorPlot.SeriesData.SeriesInfo[i].XValue;
                        pViewModel.SetActualValY(string.Format("{0:0.0000}", data), j);
                        pViewModel.SetActualValX(string.Format("{0:0.0000}", TimeX), j);
                        break;
                    }
                }
                j0 = j + 1;
            }
        }

        /// <summary>
        /// Live readout for one channel plot, taken from the first series entry; an empty cursor
        /// leaves the previous values shown.
        /// </summary>
        private void ShowActualValue(CursorModifier CursorPlot, int nCh)
        {
            if (CursorPlot.SeriesData.SeriesInfo.Count <= 0) return;
            double data = CursorPlot.SeriesData.SeriesInfo[0].Value;
            double TimeX = (double)CursorPlot.SeriesData.SeriesInfo[0].XValue;
            pViewModel.SetActualValY(string.Format("{0:0.0000}", data), nCh);
            pViewModel.SetActualValX(string.Format("{0:0.0000}", TimeX), nCh);
        }

        /// <summary>
        /// Each left click stores a point; the first click sets nClickScope to 1, the second
        /// computes all deltas and returns it to 0. Example: clicks at X 0.010 and X 0.030 leave dX
        /// "0.0200".
        /// </summary>
        private void PlotMulti_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // While logging runs, clicks neither store points nor change nClickScope.
            if (bLogStart) return;
            SetDistanceChMulti(CurMulti);
            if (nClickScope == 0)
                nClickScope =1;
            else
            {
                // The point just stored is point 2, so the deltas can now be computed.
                // CalDistanceScope updates every configured channel that holds two points, not
                // only the clicked one.
                CalDistanceScope();
                nClickScope = 0;
            }
        }
        /// <summary>
        /// Single-channel variant: the point is stored only when channel 1 is configured, but
        /// nClickScope advances either way, so a click on an unconfigured plot still counts as one
        /// of the pair.
        /// </summary>
        private void PlotCh1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart) return;
            if(bIsCfgChConfigured[0])
                SetDistanceChSingle(Cur0, 0);
            // Because nClickScope is shared, a first click on one plot and a second click on
            // another complete the same pair.
            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[1])
                SetDistanceChSingle(Cur1, 1);
            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh3_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[2])
                SetDistanceChSingle(Cur2, 2);
            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh4_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[3])
                SetDistanceChSingle(Cur3, 3);
            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }
        /// <summary>
        /// Mouse moves only refresh the actual-value readouts; the stored measurement points are
        /// not changed.
        /// </summary>
        private void PlotMulti_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart) return;
            ShowActualValues(CurMulti);
        }
        private void PlotCh1_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[0])
                ShowActualValue(Cur0, 0);
        }

        private void PlotCh2_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[1])
                ShowActualValue(Cur1, 1);
        }

        private void PlotCh3_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[2])
                ShowActualValue(Cur2, 2);
        }

        private void PlotCh4_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart) return;
            if (bIsCfgChConfigured[3])
                ShowActualValue(Cur3, 3);
        }

        /// <summary>
        /// Right clicks clear the measurement of this channel and restart the click cycle; unlike
        /// the left-click handlers they also work while logging.
        /// </summary>
        private void PlotCh1_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(0);
        }

        private void PlotCh2_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(1);
        }

        private void PlotCh3_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(2);
        }

        private void PlotCh4_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(3);
        }
        private void PlotMulti_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeMulti();
        }

        /// <summary>
        /// Also raised when btOpen_Click changes SelectedIndex after loading a file, so the time
        /// span follows the loaded sampling time.
        /// </summary>
        private void cbxSamplingTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CalcuateTimeSpan();
        }
        /// <summary>
        /// Selecting all text on focus lets typed input replace the whole value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// The toggle background shows the tool state: LightSkyBlue while checked, AliceBlue once
        /// unchecked.
        /// </summary>
        private void tbZoom_Checked(object sender, RoutedEventArgs e)
        {
            tbZoom.Background = Brushes.LightSkyBlue;
        }

        private void tbPan_Checked(object sender, RoutedEventArgs e)
        {
            tbPan.Background = Brushes.LightSkyBlue;
        }

        private void tbZoom_Unchecked(object sender, RoutedEventArgs e)
        {
            tbZoom.Background = Brushes.AliceBlue;
        }

        private void tbPan_Unchecked(object sender, RoutedEventArgs e)
        {
            tbPan.Background = Brushes.AliceBlue;
        }

        /// <summary>
        /// Tab index 5 turns on the FRF mode in the view model and disables Start and Stop; any
        /// other tab turns FRF off and enables both again.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(tabControl1.SelectedIndex == 5)
            {
                pViewModel.EnabledFRF = true;
                btStart.IsEnabled = false;
                btStop.IsEnabled = false;
                return;
            }
            else
            {
                pViewModel.EnabledFRF = false;
                btStart.IsEnabled = true;
                btStop.IsEnabled = true;
            }
            var eSource = e.Source as TabControl;
            if (eSource != null)
            {
            }
        }

        private void VerticalLineAnnotation_MouseLeftButtonUp_0(object sender, MouseButtonEventArgs e)
        {
            // Readouts are updated only when exactly two series values exist, one for each line;
            // in any other case the previous text stays.
            if (sliceModifier0.SeriesData.SeriesInfo.Count != 2) return;
            ch1_x1.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier0.VerticalLines[0].LabelValue));
            ch1_x2.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier0.VerticalLines[1].LabelValue));
            ch1_y1.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier0.SeriesData.SeriesInfo[0].Value));
            ch1_y2.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier0.SeriesData.SeriesInfo[1].Value));
            ch1_dx.Text = string.Format("{0:0.0000}", (Convert.ToDouble(sliceModifier0.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier0.VerticalLines[0].LabelValue)));
            ch1_dy.Text = string.Format("{0:0.000}", (Convert.ToDouble(sliceModifier0.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier0.SeriesData.SeriesInfo[0].Value)));
            ch1_freq.Text = string.Format("{0:0.000}", (1 / (Convert.ToDouble(sliceModifier0.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier0.VerticalLines[0].LabelValue))));
        }

        /// <summary>
        /// Same calculation for channel 2, reading sliceModifier1 and writing the ch2 text boxes.
        /// </summary>
        private void VerticalLineAnnotation_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            if (sliceModifier1.SeriesData.SeriesInfo.Count != 2) return;
            ch2_x1.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier1.VerticalLines[0].LabelValue));
            ch2_x2.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier1.VerticalLines[1].LabelValue));
            ch2_y1.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier1.SeriesData.SeriesInfo[0].Value));
            ch2_y2.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier1.SeriesData.SeriesInfo[1].Value));
            ch2_dx.Text = string.Format("{0:0.0000}", (Convert.ToDouble(sliceModifier1.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier1.VerticalLines[0].LabelValue)));
            ch2_dy.Text = string.Format("{0:0.000}", (Convert.ToDouble(sliceModifier1.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier1.SeriesData.SeriesInfo[0].Value)));
            ch2_freq.Text = string.Format("{0:0.000}", (1 / (Convert.ToDouble(sliceModifier1.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier1.VerticalLines[0].LabelValue))));
        }
    }
}
