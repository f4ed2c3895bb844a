/*
 * Builds the data-logging command frames that configure, start and stop trace capture on the servo
 * drive, and turns captured channel buffers into chart data. The configuration methods read the
 * sampling-time, channel, trigger and range controls, fill one FRAMEUSB, update plot titles, plot
 * visibility and progress-bar limits, and put the frame on msg.queueSendReq. They also set shared
 * state (baseTime, FreqFFTRes, NUMBUFFERFFT, nChannelCfg and the per-channel flag arrays) that the
 * display methods read later. ShowFFT, ShowBW and ShowFRF transform each configured buffer in
 * _dataSeriesFFT that holds exactly NUMBUFFERFFT points and write magnitude, gain or phase into
 * _dataSeries. HideFFT redraws the same buffers against time, and btSave_Click stops logging and
 * writes the chart points to a file.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Threading;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Annotations;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTraceSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        //camada de tratamento de dados de trace


        #region TRACE INTERFACE
        #region API USB
        private void SysSendCmdCfg()
        {
            // Builds the untriggered logging configuration from the function code, cycle time and
            // four channel selections. The frame is queued and SendCmdStart called only when at
            // least one channel was selected. With none selected, bLogStart is cleared, the Start
            // button is enabled again and nothing is sent.
            FRAMEUSB cmdUsb = new FRAMEUSB();
            cmdUsb.CmdUsb = (Byte)ControlCmd.DATALOGGING_DT;

            // The function code depends on the hardware interface: 100 past FCOffset over USB, 103
            // past it otherwise.
            if (isHwInterfaceUSB)
            {
                cmdUsb.Systc.FunCode = (Byte)(100 + FCOffset);
            }
            else
            {
                cmdUsb.Systc.FunCode = (Byte)(103 + FCOffset);
            }
            cmdUsb.Systc.Control = (Byte)Ctrl_logData.Configuration;
            // The cycle count is nCycle × (index + 5), so index 0 with nCycle 8 gives 40. The
            // result goes through SWAP16 before it is stored, as the 16-bit fields in these frames
            // do.
            cmdUsb.Systc.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex + 5)));

            //reset interface
            nChannelCfg = 0;
            progressBar1.Value = 0;
            panelErrWnd.progressBar2.Value = 0;
            progressBar3.Value = 0;

            // Set Log offset
            nChannelOffsetLog[0] = 15;  //0 + 15"15 points before detecting the trigger"
            nChannelOffsetLog[1] = 7;   //15 - 7  "8"
            nChannelOffsetLog[2] = 5;   //15 - 7 - 5 "3"
            nChannelOffsetLog[3] = 3;   //15 - 7 - 5 - 3  "2"

            // baseTime is the sample step in seconds used for the time axis. For example, index 0
            // gives (0 + 5) / 1000 = 0.005 s, the same 5 ms step encoded in the cycle count above.
            baseTime = Convert.ToDouble(cbxSamplingTime.SelectedIndex + 5) / 1000;

            // reset buffer Data
            for (int i = 0; i < _dataSeries.Length; i++ )
                _dataSeries[i].FifoCapacity = FifoSize;

            //set xAxis scale type
            for (int i = 0; i < Plot.Length; i++)
                Plot[i].XAxis.AxisTitle = "Time (sec)";

            Plot[4].XAxis.AxisTitle = "Time (sec)";

            // Titles take the visible combo text, so they show the channel name even for "Not
            // Selected".
            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
            Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;

            /* CH1 */
            if ((!((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow1.IsChecked != false))
            {
                // A channel counts as selected only when its item is not "Not Selected" and its
                // show box is not unchecked; a null check state counts as shown. The item's Value
                // becomes the channel code byte.
                cmdUsb.Systc.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                ShowPlot(0); ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                // 0xFF fills the unused channel slot. Unchecking the show box means the next
                // configuration also treats this channel as off until the user checks it again.
                cmdUsb.Systc.Channel1 = (Byte)0xFF;
                HidePlot(0); ckShow1.IsChecked = false;
            }
            /* CH2 */
            if ((!((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow2.IsChecked != false))
            {
                cmdUsb.Systc.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                nChannelCfg++;
                ShowPlot(1); ckShow2.IsChecked = true;
            }
            else
            {
                cmdUsb.Systc.Channel2 = (Byte)0xFF;
                HidePlot(1); ckShow2.IsChecked = false;
            }

            /* CH3 */
            if ((!((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow3.IsChecked != false))
            {
                cmdUsb.Systc.Channel3 = Convert.ToByte(((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Value);
                bIsCfgChConfigured[2] = true;
                nChannelCfg++;
                ShowPlot(2); ckShow3.IsChecked = true;
            }
            else
            {
                cmdUsb.Systc.Channel3 = (Byte)0xFF;
                HidePlot(2); ckShow3.IsChecked = false;
            }

            /* CH4 */
            if ((!((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow4.IsChecked != false))
            {
                cmdUsb.Systc.Channel4 = Convert.ToByte(((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Value);
                bIsCfgChConfigured[3] = true;
                nChannelCfg++; ShowPlot(3); ckShow4.IsChecked = true;
            }
            else
            {
                cmdUsb.Systc.Channel4 = (Byte)0xFF;
                HidePlot(3); ckShow4.IsChecked = false;
            }

            // The panel layout is refreshed only after all four channels have set their own
            // visibility.
            if (!bIsSinglePanel)
            {
                ShowSinglePlot();
            }
            else
            {
                ShowMultiPlot();
            }
            // nChannelCfg now holds the number of selected channels, from 0 to 4.
            if (nChannelCfg != 0)
            {
                //ok there is something to send ;)
                msg.queueSendReq.AddToQueue(cmdUsb);
            }
            else
            {
                bLogStart = false;
                btStart.IsEnabled = true;
                return;
            }
            SendCmdStart();
        }

        private void SysSendCmdTriggerStop()
        {
            // Queues a trigger frame with Control 0 to stop triggered capture. The function code
            // is 101 past FCOffset, or 105 past it in alarm-history mode.
            FRAMEUSB cmdUsb = new FRAMEUSB();
            cmdUsb.CmdUsb = (byte)ControlCmd.DATALOGGING_DT;
            cmdUsb.Systc.sysNodeId = (byte)ParserFile.SysServoNode;
            cmdUsb.Systrigger.FunCode = (byte)(101 + FCOffset);

            if (bALARM_HISTORY)
                cmdUsb.Systrigger.FunCode += 4;

            cmdUsb.Systrigger.Control = (byte)0;
            msg.queueSendReq.AddToQueue(cmdUsb);
        }

        private void SysSendCmdTriggerStart()
        {
            // Starts triggered capture with Control 1. The function code is built exactly as in
            // SysSendCmdCfgTrig, so the start matches the mode that was configured. Tabs at index
            // 5 or higher add their index to the code.
            FRAMEUSB cmdUsb = new FRAMEUSB();
            cmdUsb.CmdUsb = (byte)ControlCmd.DATALOGGING_DT;
            cmdUsb.Systc.sysNodeId = (byte)ParserFile.SysServoNode;
            cmdUsb.Systrigger.FunCode = (byte)(101 + FCOffset);
            if (bALARM_HISTORY)
                cmdUsb.Systrigger.FunCode += 4;

            if (tabControl1.SelectedIndex >= 5)
                cmdUsb.Systrigger.FunCode += (byte)tabControl1.SelectedIndex; // 5 =101+5 =106 --> Batch mode

            cmdUsb.Systrigger.Control = (byte)1;
            msg.queueSendReq.AddToQueue(cmdUsb);
        }


        private void SysSendCmdCfgTrig()
        {
            // Builds the triggered capture configuration: function code, cycle time, point count,
            // channels and trigger settings. It also sets baseTime, FreqFFTRes and NUMBUFFERFFT,
            // which the display methods later use to size and scale their plots. The function code
            // must be final before the alarm-history check below reads it.
            FRAMEUSB cmdUsb = new FRAMEUSB();
            cmdUsb.CmdUsb = (byte) ControlCmd.DATALOGGING_DT;
            cmdUsb.Systrigger.sysNodeId = (byte) ParserFile.SysServoNode;
            cmdUsb.Systrigger.FunCode = (byte) (101+FCOffset);
            if (bALARM_HISTORY)
                cmdUsb.Systrigger.FunCode += 4;
            if (tabControl1.SelectedIndex >= 5)
                cmdUsb.Systrigger.FunCode += (byte) tabControl1.SelectedIndex; // 5 =101+5 =106 --> Batch mode
            cmdUsb.Systrigger.Control = (byte) Ctrl_logData.Configuration;

            //preciso dos pontos antes do trigger (delta)
            // nCycleTime = 1, the results would be: Servo Status: 2ms, CH1:4ms, CH2:6ms, CH3:10ms, CH4:18ms
            if ((byte)(cmdUsb.Systrigger.FunCode - FCOffset) == 105)
            {
                // This is the alarm-history function code, 101 + 4 past the axis's FCOffset, which
                // always uses a 250-point buffer. Other modes take the point count from the range
                // box.
                NUMBUFFERFFT = 250;
            }
            else
            {
                // Non-alarm modes clamp the range text to 256..1024: "100" gives 256, "2000" gives
                // 1024 and "512" stays 512. Convert.ToInt16 throws on non-numeric text or values
                // outside the short range.
                NUMBUFFERFFT = Math.Min(Math.Max(Convert.ToInt16(txtRangeX1.tb.Text), (short)256), (short)1024);
            }

            // Sampling index 0 sends one cycle, so baseTime is 1 / nCycle ms. For example, nCycle
            // 8 gives 0.125 ms.
            if (cbxSamplingTime.SelectedIndex == 0)
            {
                cmdUsb.Systrigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(1));
                baseTime = 1.0 / nCycle * 0.001;
            }
            else if (cbxSamplingTime.SelectedIndex == 1)
            {
                // Index 1 sends two cycles, so nCycle 8 gives a 0.25 ms step.
                cmdUsb.Systrigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(2));
                baseTime = 2.0 / nCycle * 0.001;
            }
            else if (cbxSamplingTime.SelectedIndex == 2)
            {
                // Index 2 sends four cycles when nCycle is 8, and three cycles otherwise.
                cmdUsb.Systrigger.nCycleTime = nCycle == 8 ? msg.queueSendReq.SWAP16(Convert.ToUInt16(4)) : msg.queueSendReq.SWAP16(Convert.ToUInt16(3));
                baseTime = nCycle == 8 ? (4.0 / nCycle * 0.001) : (3.0 / nCycle * 0.001);
            }
            else
            {
                // Index 3 and above means (index − 2) ms per sample, sent as nCycle × (index − 2)
                // cycles. For example, index 4 with nCycle 8 sends 16 cycles and sets baseTime to
                // 0.002 s.
                cmdUsb.Systrigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex - 2)));
                baseTime = Convert.ToDouble(cbxSamplingTime.SelectedIndex - 2) / 1000;
            }

            // The channel and point counters restart at zero before the channels are counted
            // again.
            nChannelCfg = 0;

            nPointsTriggerLog = 0;

            // Interface
            progressBar1.Value = 0;
            panelErrWnd.progressBar2.Value = 0;
            progressBar3.Value = 0;

            ComboboxItem cbi;
            //set xAxis scale type
            if (IsFrequencyDomain)
            {
                // The axis title follows IsFrequencyDomain, and the display methods use the same
                // flag to choose between spectrum and time views.
                for (int i = 0; i < Plot.Length; i++)
                    Plot[i].XAxis.AxisTitle = "FFT : Frequency (Hz)";
            }
            else
            {
                for (int i = 0; i < Plot.Length; i++)
                    Plot[i].XAxis.AxisTitle = "Time (sec)";
            }

            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
            Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;

            /* unidade de tempo baseada na frequencia */

            if (cbxSamplingTime.SelectedIndex == 0)
            {
                // FreqFFTRes first holds the sample rate in Hz and is then divided by NUMBUFFERFFT
                // to give the spacing between spectrum bins. For example, index 0 with nCycle 8
                // gives 8000 Hz, and 1024 points give 8000 / 1024 Hz per bin.
                FreqFFTRes = 1000 * nCycle / 1; //1kHz, freq 500Hz
            }
            else if (cbxSamplingTime.SelectedIndex == 1)
            {
                FreqFFTRes = 1000 * nCycle / 2; //500 Hz, freq 250Hz
            }
            // New Sampling time equal to 3ms, Old sampling time equal to 4ms.
            else if (cbxSamplingTime.SelectedIndex == 2)
            {
                FreqFFTRes = nCycle == 8 ? (1000 * nCycle / 4) : (1000 * nCycle / 3);
            }
            else//ts = (cbxSamplingTime.SelectedIndex-2) ms
            {
                // For index 3 and above the rate does not depend on nCycle. Index 4 gives 1000 / 2
                // = 500 Hz, which matches the 2 ms baseTime set above.
                FreqFFTRes = 1000 / (cbxSamplingTime.SelectedIndex - 2); // ex 1ms, freq = 1000Hz
            }

            //Resolução do X está depentente do tempo de amostragem e do numero de pontos
            FreqFFTRes /= NUMBUFFERFFT;

            /* CH1 */
            if ((!((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow1.IsChecked != false))
            {
                // A selected channel is also marked visible, and its buffer is marked for
                // processing rather than raw transfer.
                cmdUsb.Systrigger.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                bIsPanelVisible[0] = true;
                bIsChTrigAllData[0] = false;
                ShowPlot(0); ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                cmdUsb.Systrigger.Channel1 = (Byte)0xFF;//not selected
                bIsChTrigAllData[0] = true; //send all  buffer through usb without process
                HidePlot(0); ckShow1.IsChecked = false;
            }
            /* CH2 */
            if ((!((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow2.IsChecked != false))
            {
                cmdUsb.Systrigger.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                bIsPanelVisible[1] = true;
                bIsChTrigAllData[1] = false;
                ShowPlot(1); ckShow2.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                cmdUsb.Systrigger.Channel2 = (Byte)0xFF;
                bIsChTrigAllData[1] = true; //send all  buffer through usb without process
                HidePlot(1); ckShow2.IsChecked = false;
            }

            /* CH3 */
            if ((!((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow3.IsChecked != false))
            {
                cmdUsb.Systrigger.Channel3 = Convert.ToByte(((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Value);
                bIsCfgChConfigured[2] = true;
                bIsPanelVisible[2] = true;
                bIsChTrigAllData[2] = false;
                ShowPlot(2); ckShow3.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                cmdUsb.Systrigger.Channel3 = (Byte)0xFF;
                bIsChTrigAllData[2] = true; //send all  buffer through usb without process
                HidePlot(2); ckShow3.IsChecked = false;
            }

            /* CH4 */
            if ((!((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow4.IsChecked != false))
            {
                cmdUsb.Systrigger.Channel4 = Convert.ToByte(((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Value);
                bIsCfgChConfigured[3] = true;
                bIsPanelVisible[3] = true;
                bIsChTrigAllData[3] = false;
                ShowPlot(3); ckShow4.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                cmdUsb.Systrigger.Channel4 = (Byte)0xFF;
                bIsChTrigAllData[3] = true; //send all  buffer through usb without process
                HidePlot(3); ckShow4.IsChecked = false;
            }

            // mostra todos os graficos que estao configurados
            if (!bIsSinglePanel)
            {
                ShowSinglePlot();
            }
            else
            {
                ShowMultiPlot();
            }

            // interface
            progressBar1.Maximum = NUMBUFFERFFT * nChannelCfg;
            // All three progress bars share one maximum of NUMBUFFERFFT × nChannelCfg. For
            // example, 512 points on three channels gives 1536.
            panelErrWnd.progressBar2.Maximum = progressBar1.Maximum;
            progressBar3.Maximum = progressBar1.Maximum;

            // trigger configuration
            cbi = (ComboboxItem)cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex];
            // The trigger source byte is the combo item's Value, and the edge is the combo's
            // index. Convert.ToByte throws if the position text is above 255. The level is parsed
            // with the invariant culture, so it needs '.' as the decimal mark.
            cmdUsb.Systrigger.TriggerSource = Convert.ToByte(cbi.Value);
            cmdUsb.Systrigger.TriggerEdge = Convert.ToByte(cbxTriggerEdge.SelectedIndex);
            cmdUsb.Systrigger.TriggerPosition = Convert.ToByte(txtSetPositionTrigger.tb.Text);
            cmdUsb.Systrigger.TriggerLevel = Convert.ToSingle(txTriggerLevel.tb.Text, CultureInfo.InvariantCulture);
            // Convert.ToUInt16 throws on negative or non-numeric text before the clamp below is
            // reached.
            cmdUsb.Systrigger.nNumOfData = Convert.ToUInt16(txtRangeX1.tb.Text, CultureInfo.InvariantCulture);
            // The drive point count is clamped to 256..1024 before the byte swap, as NUMBUFFERFFT
            // is.
            if (cmdUsb.Systrigger.nNumOfData < 256)
                cmdUsb.Systrigger.nNumOfData = 256;
            if (cmdUsb.Systrigger.nNumOfData > 1024)
                cmdUsb.Systrigger.nNumOfData = 1024;

            // The swap happens after the clamp because the comparisons need the value in host
            // order.
            cmdUsb.Systrigger.nNumOfData = msg.queueSendReq.SWAP16(cmdUsb.Systrigger.nNumOfData);

            if (bALARM_HISTORY)
            {
                // In alarm-history mode, AlarmTraceIndex replaces the trigger source chosen in the
                // combo.
                cmdUsb.Systrigger.TriggerSource = (byte)this.AlarmTraceIndex;
            }

            // manda a mensagem de configuracao
            msg.queueSendReq.AddToQueue(cmdUsb);
        }

        private void SysSendCmdCfgTrigFRF()
        {
            // Configures a frequency-response capture. Channels 1 and 2 come from the user's
            // selections. Channels 3 and 4 are always marked configured and visible and get 0xFF,
            // so their plots can hold the computed magnitude and phase. The trigger source is
            // always Immediately_start.
            FRAMEUSB cmdUsb = new FRAMEUSB();
            cmdUsb.CmdUsb = (byte)ControlCmd.DATALOGGING_DT;
            cmdUsb.Systrigger.sysNodeId = (byte)ParserFile.SysServoNode;
            cmdUsb.Systrigger.FunCode = (byte)(101 + FCOffset);
            if (bALARM_HISTORY)
                cmdUsb.Systrigger.FunCode += 4;

            if (tabControl1.SelectedIndex >= 5)
                cmdUsb.Systrigger.FunCode += (byte)tabControl1.SelectedIndex; // 5 =101+5 =106 --> Batch mode

            cmdUsb.Systrigger.Control = (byte)Ctrl_logData.Configuration;

            //preciso dos pontos antes do trigger (delta)
            // nCycleTime = 1, the results would be: Servo Status: 2ms, CH1:4ms, CH2:6ms, CH3:10ms, CH4:18ms

            
            cmdUsb.Systrigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(cbxSamplingTime2.SelectedIndex + 1));
            // The step is (index + 1) cycles, so index 1 with nCycle 8 gives 2 / 8 × 0.001 =
            // 0.00025 s.
            baseTime = (double)(cbxSamplingTime2.SelectedIndex + 1) / (double)nCycle * 0.001;
            
            nChannelCfg = 0;
            nPointsTriggerLog = 0;

            // Interface
            progressBar1.Value = 0;
            progressBar3.Value = 0;

            //set xAxis scale type
            Plot[0].XAxis.AxisTitle = "Time (sec)";
            // Channels 1 and 2 keep a time axis, while plots 3 and 4 show frequency results.
            Plot[1].XAxis.AxisTitle = "Time (sec)";
            Plot[2].XAxis.AxisTitle = "FFT : Frequency (Hz)";
            Plot[3].XAxis.AxisTitle = "FFT : Frequency (Hz)";

            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            // The sample rate below is 1000 × nCycle / (index + 1) Hz. It is divided by whatever
            // NUMBUFFERFFT already holds, because this method does not assign it. For example,
            // nCycle 8, index 1 and 512 points give 4000 / 512 Hz per bin.
            Plot[2].ChartTitle = "CH3 : Magnitude";
            Plot[3].ChartTitle = "CH4 : Phase";

            /* unidade de tempo baseada na frequencia */

            FreqFFTRes = 1000 * nCycle / (cbxSamplingTime2.SelectedIndex + 1);

            //Resolução do X está depentente do tempo de amostragem e do numero de pontos
            FreqFFTRes /= NUMBUFFERFFT;

            /* CH1 */
            if ((!((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow1.IsChecked != false))
            {
                cmdUsb.Systrigger.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                bIsPanelVisible[0] = true;
                bIsChTrigAllData[0] = false;
                ShowPlot(0); ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                cmdUsb.Systrigger.Channel1 = (Byte)0xFF;//not selected
                bIsChTrigAllData[0] = true; //send all  buffer through usb without process
                HidePlot(0); ckShow1.IsChecked = false;
                
            }
            /* CH2 */
            if ((!((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected")) && (ckShow2.IsChecked != false))
            {
                cmdUsb.Systrigger.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                bIsPanelVisible[1] = true;
                bIsChTrigAllData[1] = false;
                ShowPlot(1); ckShow2.IsChecked= true;
                nChannelCfg++;
            }
            else
            {
                cmdUsb.Systrigger.Channel2 = (Byte)0xFF;
                bIsChTrigAllData[1] = true; //send all  buffer through usb without process
                 HidePlot(1); ckShow2.IsChecked = false;
            }

            /* CH3 */
            cmdUsb.Systrigger.Channel3 = (Byte)0xFF;
            // Channels 3 and 4 do not increment nChannelCfg, so the progress maximum counts only
            // the user-selected channels 1 and 2.
            bIsCfgChConfigured[2] = true;
            bIsPanelVisible[2] = true;
            bIsChTrigAllData[2] = true; //send all  buffer through usb without process
            ShowPlot(2);
            /* CH4 */
            cmdUsb.Systrigger.Channel4 = (Byte)0xFF;//not selected
            bIsCfgChConfigured[3] = true;
            bIsPanelVisible[3] = true;
            bIsChTrigAllData[3] = true; //send all  buffer through usb without process
            ShowPlot(3);

            // mostra todos os graficos que estao configurados
            if (!bIsSinglePanel)
            {
                ShowSinglePlot();
            }
            else
            {
                ShowMultiPlot();
            }

            // interface
            progressBar1.Maximum = NUMBUFFERFFT * nChannelCfg;
            panelErrWnd.progressBar2.Maximum = progressBar1.Maximum;
            progressBar3.Maximum = progressBar1.Maximum;

            // trigger configuration
            cmdUsb.Systrigger.TriggerSource = (Byte)Trigger_cmd.Immediately_start;
            // In this mode the trigger edge and position fields carry the function-select index
            // and the sweep-current text.
            cmdUsb.Systrigger.TriggerEdge = Convert.ToByte(cbxFunctionSelect.SelectedIndex);
            cmdUsb.Systrigger.TriggerPosition = Convert.ToByte(txtSweepCurr.tb.Text);
            cmdUsb.Systrigger.TriggerLevel = Convert.ToSingle(txTriggerLevel.tb.Text, CultureInfo.InvariantCulture);
            cmdUsb.Systrigger.nNumOfData = Convert.ToUInt16(txtRangeX1.tb.Text, CultureInfo.InvariantCulture);
            if (cmdUsb.Systrigger.nNumOfData < 256)
                cmdUsb.Systrigger.nNumOfData = 256;
            if (cmdUsb.Systrigger.nNumOfData > 1024)
                cmdUsb.Systrigger.nNumOfData = 1024;

            cmdUsb.Systrigger.nNumOfData = msg.queueSendReq.SWAP16(cmdUsb.Systrigger.nNumOfData);


            // manda a mensagem de configuracao
            msg.queueSendReq.AddToQueue(cmdUsb);
        }
        private void ShowBW()
        {
            // For each configured channel whose buffer holds exactly NUMBUFFERFFT points in
            // frequency mode, this runs an unwindowed transform. Channels 0 and 1 store magnitude
            // and phase in src and angle and append their spectra to _dataSeriesFFT[ch + 2].
            // Channels 2 and 3 can pass the count check through those appends, so the loop order
            // matters. Channel 2 then plots the gain in dB and channel 3 plots the phase
            // difference in degrees.
            double[,] src = new double[2, NUMBUFFERFFT];
            double[,] angle = new double[2, NUMBUFFERFFT];

            for (int ch = 0; ch < _dataSeriesFFT.Length; ch++)
            {
                if ((bIsCfgChConfigured[ch] == true) && (IsFrequencyDomain) && (_dataSeriesFFT[ch].XValues.Count == NUMBUFFERFFT))// only FFT
                {
                    double[] dataReal1 = _dataSeriesFFT[ch].YValues.ToArray();
                    double[] dataImg1 = new double[NUMBUFFERFFT];
                    for (int i = 0; i < dataImg1.Length; i++) dataImg1[i] = 0;
                    // The spectrum is read back from the same two arrays after run returns, so
                    // dataImg1 must start at zero.
                    _transform.run(dataReal1, dataImg1, false);



                    for (int i = 0; i < NUMBUFFERFFT; i++)
                    {
                        double aux = Math.Sqrt(dataReal1[i] * dataReal1[i] + dataImg1[i] * dataImg1[i]);
                        if (ch < 2)
                        {
                            src[ch, i] = aux;
                            angle[ch, i] = Math.Atan2(dataImg1[i], dataReal1[i]);
                            // In the appended series the imaginary part is stored as X and the
                            // real part as Y.
                            _dataSeriesFFT[ch + 2].Append(dataImg1[i], dataReal1[i]);
                        }

                        dataReal1[i] = aux; //magnitude
                        // After this loop dataReal1 holds the magnitudes and dataImg1 holds the
                        // bin frequencies, i × FreqFFTRes.
                        dataImg1[i] = i * FreqFFTRes;
                    }

                    if (ch == 2)
                    {
                        for (int i = 0; i < NUMBUFFERFFT; i++)
                        {
                            // The gain is in dB. If CH2's magnitude is ten times CH1's in a bin,
                            // that bin shows 20.
                            dataReal1[i] = 20 * Math.Log10(src[1, i] / src[0, i]);//Y = 20*log10(CH2_M/CH1_M)
                        }
                    }


                    if (ch == 3)
                    {
                        for (int i = 0; i < NUMBUFFERFFT; i++)
                        {
                            // 57.29577951308232 converts radians to degrees, and the difference is
                            // negated. Results beyond ±180 are shifted by one turn: 200 becomes
                            // −160 and −190 becomes 170.
                            dataReal1[i] = (-1) * 57.29577951308232 * (angle[0, i] - angle[1, i]);
                            if (Math.Abs(dataReal1[i]) > 180)
                            {
                                if (dataReal1[i] > 180) dataReal1[i] -= 360;
                                if (dataReal1[i] < -180) dataReal1[i] += 360;
                            }
                        }
                    }
                    // The plotted series is rebuilt from scratch on each call instead of being
                    // added to.
                    _dataSeries[ch].Clear();

                    using (this.Plot[ch].SuspendUpdates())
                    {
                        // Only the first 40% of bins are drawn: 512 points give i < 204.8, so bins
                        // 0 to 204. Bins at or below the low-frequency limit are dropped because
                        // the test is strict, so the 0 Hz bin never appears. The limit text is
                        // parsed on every pass and throws if it is not a valid ushort.
                        for (int i = 0; i < NUMBUFFERFFT * 0.4; i++)
                        {
                            if (dataImg1[i] > Convert.ToUInt16(txtLowFreqLimit.tb.Text))
                                _dataSeries[ch].Append(dataImg1[i], dataReal1[i]);
                        }
                    }
                }// END FFT DATA
            }//END CH
        }


        private void ShowFRF(short ApplyWindow)
        {
            // Estimates the frequency response from CH1's spectrum A and CH2's spectrum B. It
            // forms conj(A)·B and divides by |A|², giving the gain |B|/|A| in dB and the phase of
            // B relative to A in degrees, wrapped to 0..360. Plot 2 ends up with the gain and plot
            // 3 with the phase. A nonzero ApplyWindow applies a Hann window before each transform.
            double[] mag = new double[NUMBUFFERFFT];
            double[,] src = new double[2, NUMBUFFERFFT]; // two-side FFT A(real,imag)
            double[,] src2B = new double[2, NUMBUFFERFFT]; // one-side FFT B1(real,imag)
            double[,] mul = new double[2, NUMBUFFERFFT];

            double[,] dataXdataY = new double[2, NUMBUFFERFFT];
            double[,] dataXdataY1 = new double[2, NUMBUFFERFFT];
            for (int ch = 0; ch < _dataSeriesFFT.Length; ch++)
            {
                if ((bIsCfgChConfigured[ch] == true) && (IsFrequencyDomain) && (_dataSeriesFFT[ch].XValues.Count == NUMBUFFERFFT))// only FFT
                {
                    double[] dataReal1 = _dataSeriesFFT[ch].YValues.ToArray();
                    double[] dataImg1;
                    //Applying window
                    if (ApplyWindow != 0)
                    {
                        for (int i = 0; i < dataReal1.Length; i++)
                        {
                            // Hann window: weight 0.5 × (1 − cos(2πi / (N − 1))), which is zero at
                            // the first and last samples and 1 at the middle.
                            dataReal1[i] = dataReal1[i] * 0.5 * (1 - Math.Cos(2 * Math.PI * i / (dataReal1.Length - 1)));
                        }
                    }

                    dataImg1 = new double[NUMBUFFERFFT];
                    for (int i = 0; i < dataImg1.Length; i++) dataImg1[i] = 0;
                    _transform.run(dataReal1, dataImg1, false);

                    for (int i = 0; i < NUMBUFFERFFT; i++)
                    {
                        double aux = Math.Sqrt(dataReal1[i] * dataReal1[i] + dataImg1[i] * dataImg1[i]);
                        // Channel 0 supplies A and channel 1 supplies B, both kept as real and
                        // imaginary parts for the cross-spectrum below.
                        if (ch == 0)//extract complex Data A,B+jC
                        {
                            src[0, i] = dataReal1[i];
                            src[1, i] = dataImg1[i];
                            _dataSeriesFFT[ch + 2].Append(dataImg1[i], dataReal1[i]);

                        }
                        if (ch == 1)
                        {
                            src2B[0, i] = dataReal1[i];
                            src2B[1, i] = dataImg1[i];
                            _dataSeriesFFT[ch + 2].Append(dataImg1[i], dataReal1[i]);
                        }
                        dataReal1[i] = aux; //magnitude
                        dataImg1[i] = i * FreqFFTRes;
                    }//END BUFFER DATA

                    if (ch == 3)
                    {
                        for (int i = 0; i < NUMBUFFERFFT; i++)
                        {
                            // mag is |A|². mul holds conj(A)·B: real part Ar·Br + Ai·Bi, imaginary
                            // part Ar·Bi − Ai·Br.
                            mag[i] = src[0, i] * src[0, i] + src[1, i] * src[1, i];
                            mul[0, i] = src[0, i] * src2B[0, i] + src[1, i] * src2B[1, i];
                            mul[1, i] = (-1) * src[1, i] * src2B[0, i] + src[0, i] * src2B[1, i];
                            dataXdataY[0, i] = 20 * Math.Log10(Math.Sqrt(mul[0, i] * mul[0, i] + mul[1, i] * mul[1, i]) / mag[i]);
                            dataXdataY1[0, i] = dataReal1[i] = 57.29577951308232 * Math.Atan2(mul[1, i], mul[0, i]);
                            // The phase is moved into 0..360, so an atan2 result of −90° becomes
                            // 270.
                            if (dataReal1[i] < 0) dataReal1[i] += 360;
                            if (dataReal1[i] > 360) dataReal1[i] -= 360;
                        }
                    }
                    // Only plots 2 and 3 are redrawn here, so plots 0 and 1 keep their time
                    // traces.
                    if (ch > 1)
                    {
                        _dataSeries[ch].Clear();

                        using (this.Plot[ch].SuspendUpdates())
                        {
                            // Channel 3's pass clears and refills _dataSeries[2] with the gain,
                            // replacing what channel 2's own pass wrote there. Both result plots
                            // therefore come from the same A and B.
                            if (ch == 3) _dataSeries[2].Clear();
                            for (int i = 0; i < NUMBUFFERFFT * 0.4; i++)
                            {
                                if (dataImg1[i] > Convert.ToUInt16(txtLowFreqLimit.tb.Text))
                                    _dataSeries[ch].Append(dataImg1[i], dataReal1[i]);

                                if (ch == 3)
                                {
                                    if (dataImg1[i] > Convert.ToUInt16(txtLowFreqLimit.tb.Text))
                                        _dataSeries[2].Append(dataImg1[i], dataXdataY[0, i]);
                                }
                            }
                        }
                    }
                }// END FFT DATA
            }//END CH
        }

        private void ShowFFT()
        {
            // Shows a windowed magnitude spectrum per configured channel, using the same
            // buffer-length and frequency-mode checks as the other display methods.
            for (int ch = 0; ch < _dataSeriesFFT.Length; ch++)
            {
                if ((bIsCfgChConfigured[ch] == true) && (IsFrequencyDomain) && (_dataSeriesFFT[ch].XValues.Count == NUMBUFFERFFT))// only FFT
                {
                    double[] dataReal1 = _dataSeriesFFT[ch].YValues.ToArray();

                    for (int j = 0; j < dataReal1.Length; j++)
                    {
                        // 6.283184 approximates 2π, so this is the same Hann window used in
                        // ShowFRF.
                        dataReal1[j] = dataReal1[j] * 0.5 * (1 - Math.Cos(6.283184 * j / (dataReal1.Length - 1)));
                    }

                    double[] dataImg1 = new double[NUMBUFFERFFT];
                    for (int i = 0; i < dataImg1.Length; i++) dataImg1[i] = 0;
                    _transform.run(dataReal1, dataImg1, false);

                    for (int i = 0; i < NUMBUFFERFFT; i++)
                    {
                        double aux = Math.Sqrt(dataReal1[i] * dataReal1[i] + dataImg1[i] * dataImg1[i]);
                        dataReal1[i] = aux; //magnitude
                        dataImg1[i] = i * FreqFFTRes;
                    }

                    _dataSeries[ch].Clear();

                    using (this.Plot[ch].SuspendUpdates())
                    {
                        // Only the first half of the bins are drawn. For example, 512 points give
                        // bins 0 to 255, which run up to just below half the sample rate.
                        for (int i = 0; i < NUMBUFFERFFT / 2; i++)
                        {
                            if (dataImg1[i] > Convert.ToUInt16(txtLowFreqLimit.tb.Text))
                                _dataSeries[ch].Append(dataImg1[i], dataReal1[i]);
                        }
                    }                                        
                }//END FFT plot
            }//for ch        
        }
        //FFT Test fs = 1kH, f1 =10Hz, f2=50Hz, f3=100Hz, f4=200Hz, f5=400Hz 
        private void ShowFFT_test()
        {
            // Ignores the captured samples and fills each qualifying buffer with the sum of unit
            // sines at 10, 50, 100, 200 and 400 Hz sampled at 1000 Hz. It windows the result,
            // transforms it and plots every bin. Only the configuration flags and the buffer
            // length still come from the real data.
            double[] mag = new double[NUMBUFFERFFT];
            double[] frequencies = new double[5] { 10, 50, 100, 200, 400 };
            for (int ch = 0; ch < _dataSeriesFFT.Length; ch++)
            {
                if ((bIsCfgChConfigured[ch] == true) && (IsFrequencyDomain) && (_dataSeriesFFT[ch].XValues.Count == NUMBUFFERFFT))// only FFT
                {
                    double[] dataReal1 = _dataSeriesFFT[ch].YValues.ToArray();

                    //Inserting Frequencies 
                    for (int i = 0; i < dataReal1.Length; i++)
                    {
                        dataReal1[i] = 0;
                        for (int ii = 0; ii < 5; ii++)
                            dataReal1[i] += Math.Sin(2 * Math.PI * frequencies[ii] * i / 1000.0);
                    }

                    // Aplicando janela
                    for (int j = 0; j < dataReal1.Length; j++)
                    {
                        dataReal1[j] = dataReal1[j] * 0.5 * (1 - Math.Cos(2 * Math.PI * j / (dataReal1.Length - 1)));
                    }

                    double[] dataImg1 = new double[NUMBUFFERFFT];
                    for (int i = 0; i < dataImg1.Length; i++) dataImg1[i] = 0;

                    // Channel 0 uses _transform.run, while the other channels use _transform1.FFT,
                    // so the two transforms can be compared side by side.
                    if (ch == 0) _transform.run(dataReal1, dataImg1, false); else _transform1.FFT(1, 10, dataReal1, dataImg1); 

                    for (int i = 0; i < NUMBUFFERFFT; i++)
                    {
                        double aux = Math.Sqrt(dataReal1[i] * dataReal1[i] + dataImg1[i] * dataImg1[i]);
                        dataReal1[i] = aux; //magnitude
                        // The x values use FreqFFTRes, so the peaks land at 10, 50, 100, 200 and
                        // 400 Hz only when FreqFFTRes equals 1000 / NUMBUFFERFFT.
                        dataImg1[i] = i * FreqFFTRes;                        
                    } 
                    
                    _dataSeries[ch].Clear();
                    
                    using (this.Plot[ch].SuspendUpdates())
                    {                        
                        for (int i = 0; i < NUMBUFFERFFT; i++)
                        {
                            if (dataImg1[i] > Convert.ToUInt16(txtLowFreqLimit.tb.Text))
                                _dataSeries[ch].Append(dataImg1[i], dataReal1[i]);
                        }                        
                    }                    
                }//END FFT plot
            }//for ch        
        }

        private void HideFFT()
        {
            // In time mode, redraws each configured full buffer against time with x = i ×
            // baseTime. For example, a 0.125 ms step over 512 points spans 0 to 0.063875 s.
            for (int ch = 0; ch < _dataSeriesFFT.Length; ch++)
            {
                if ((bIsCfgChConfigured[ch] == true) && (!IsFrequencyDomain) && (_dataSeriesFFT[ch].XValues.Count == NUMBUFFERFFT))// only FFT
                { 
                    double[] dataReal1 = _dataSeriesFFT[ch].YValues.ToArray();
                    double[] dataImg1 = new double[NUMBUFFERFFT];


                    for (int i = 0; i < NUMBUFFERFFT; i++)
                    {
                        dataImg1[i] = i * baseTime;
                    }

                    _dataSeries[ch].Clear();
                    using (this.Plot[ch].SuspendUpdates())
                    {
                        _dataSeries[ch].Append(dataImg1, dataReal1);
                    }
                }
            }
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            // Stops logging, asks for a file name and writes the chart points either as CSV or in
            // the lsm format. The choice is made by whether the upper-cased file name ends in
            // "CSV".
            System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
            saveDialog.Filter = "lsm|*.lsm| CSV|*.csv";
            saveDialog.Title = "Save Chart as data";

            string aux = " ";
            int aux1 = 0;
            // lockObj is held for the whole save, including while the dialog is open, so other
            // code that locks it waits until the user closes the dialog.
            lock (lockObj)
            {
                try
                {
                    StopFunctionLog();
                    saveDialog.ShowDialog();

                    // A cancelled dialog leaves FileName empty, and then nothing is written.
                    if (saveDialog.FileName != "")
                    {
                        TextWriter writer = new StreamWriter(saveDialog.FileName);
                        string aux2 = saveDialog.FileName.ToUpper();
                        if (aux2.EndsWith("CSV"))
                        {
                            //save the variables in a list
                            UpgradeCSVForListPointsFromCharts();

                            // The count is taken once before dequeuing, so the loop writes exactly
                            // the entries present at this point.
                            aux1 = dataFile.Count;

                            for (int i = 0; i < aux1; i++)
                            {
                                aux = (string)dataFile.Dequeue();
                                writer.WriteLine(aux);
                            }

                            if (dataFile.Count > 0)
                                dataFile.Clear();

                            writer.Close();
                        }
                        else
                        {
                            UpgradeListPointsFromCharts();

                            aux1 = dataFile.Count;

                            for (int i = 0; i < aux1; i++)
                            {
                                aux = (string)dataFile.Dequeue();
                                writer.WriteLine(aux);
                            }

                            if (dataFile.Count > 0)
                                dataFile.Clear();
                            writer.Close();
                        }
                    }
                }
                catch (IOException ex) {System.Windows.MessageBox.Show(ex.ToString()); }
            }
        }
        #endregion//API USB END
        #endregion//Trace Interface END
    }
}
