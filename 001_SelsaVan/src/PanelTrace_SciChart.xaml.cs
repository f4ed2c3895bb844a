/*
 * Restores the trace panel's chart settings from one of three sources: fixed defaults, values
 * stored in the registry under a Setup subkey, or a colon-separated text file in the ChartConfig
 * folder picked from a combo box. Its button handlers ask the drive for a stored trace. For one
 * drive family this is six DWORD object reads; for the BMPSA family a trace-history frame is
 * queued first and a different object is read. Further handlers set up the FFT view for the buffer
 * size, show FRA excitation time and frequency limits, and turn servo on or off. A history list
 * copies a stored trigger capture into the four chart series, either replacing the live traces or
 * filling comparison series, indexed through TriggerDataCollection by the item's 1-based Number.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Threading;

using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

using Abt.Controls.SciChart.Visuals.Annotations;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTrace_SciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart: UserControl, IPanel
    {
		#region Config
		/// <summary>
		/// Puts every setting control back to fixed values without reading any stored setting; the
		/// fixed values match the fallbacks DefaultConfig uses when a registry value is missing.
		/// </summary>
		void SetConfigDef()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey += "\\Setup";

            // Channels 1 and 2 start visible and channels 3 and 4 hidden.
            ckShow1.IsChecked                   = true;
            ckShow2.IsChecked                   = true;
            ckShow3.IsChecked                   = false;
            ckShow4.IsChecked                   = false;

            // Colour indices 0, 1, 6 and 7 are the same per-channel fallbacks DefaultConfig
            // applies.
            cbxCol1.SelectedIndex               = 0;
            cbxCol2.SelectedIndex               = 1;
            cbxCol3.SelectedIndex               = 6;
            cbxCol4.SelectedIndex               = 7;
                                                 
            // Channel selections 1, 4, 0 and 0 are the same fallbacks DefaultConfig applies.
            cbxChan1.SelectedIndex              = 1;
            cbxChan2.SelectedIndex              = 4;
            cbxChan3.SelectedIndex              = 0;
            cbxChan4.SelectedIndex              = 0;
                                                 
            ckAutoPlot1.IsChecked               = true;
            ckAutoPlot2.IsChecked               = true;
            ckAutoPlot3.IsChecked               = true;
            ckAutoPlot4.IsChecked               = true;

            // Y limits are written as text into the boxes, so ±100 is parsed only where the boxes
            // are read.
            txtRangeYmax1.tb.Text               = "100";
            txtRangeYmax2.tb.Text               = "100";
            txtRangeYmax3.tb.Text               = "100";
            txtRangeYmax4.tb.Text               = "100";

            txtRangeYmin1.tb.Text               = "-100";
            txtRangeYmin2.tb.Text               = "-100";
            txtRangeYmin3.tb.Text               = "-100";
            txtRangeYmin4.tb.Text               = "-100";

            cbxSelectTrigCont.SelectedIndex     = 0;

            // Sampling index 15 and an X range of 250 match the DefaultConfig fallbacks.
            cbxSamplingTime.SelectedIndex       = 15;
            txtRangeX1.tb.Text                  = "250";

            cbxTriggerSource.SelectedIndex      = 0;
            cbxTriggerEdge.SelectedIndex        = 0;
            // The two trigger radio buttons are set to opposite states, with single trigger
            // selected.
            rbSingleTrigger.IsChecked           = true;
            rbAutoTrigger.IsChecked             = false;
            chKFFT.IsChecked                    = false;
            txTriggerLevel.tb.Text              = "0.5";
            txtSetPositionTrigger.tb.Text       = "50";
        }

        private void cbConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Loads the chosen configuration when the list closes. It returns before stopping logging
        /// if the control is not loaded yet or nothing is selected.
        /// </summary>
        private void cbConfigSelect_DropDownClosed(object sender, EventArgs e)
        {
            if (cbConfigSelect.IsLoaded == false || cbConfigSelect.SelectedIndex < 0)
                return;

            // Logging is stopped at once. The load is queued with BeginInvoke, so it runs only
            // after this handler returns, which means CalcuateTimeSpan runs on the values in place
            // before the file is applied.
            StopFunctionLog();
            this.Dispatcher.BeginInvoke((Action)(LoadConfigData));
            CalcuateTimeSpan();
        }

        /// <summary>
        /// Applies the .lsmcfg file whose name without extension equals the selected item's text.
        /// With no selection it falls back to the registry values in DefaultConfig. The folder is
        /// listed before that check, so it is read even when the fallback is used.
        /// </summary>
        private void LoadConfigData()
        {
            string line, fileName;
            string[] words;
            string[] ConfigFiles = System.IO.Directory.GetFiles(System.IO.Directory.GetCurrentDirectory() + "\\ChartConfig", "*.lsmcfg");

            if(cbConfigSelect.SelectedItem == null || cbConfigSelect.SelectedIndex<0)
            {
                DefaultConfig();
            }
            else
            {
                // lockObj is held for the whole file read, so other code that takes the same lock
                // cannot run partway through the update.
                lock (lockObj)
                {
                    // Only IOException is caught and shown in a message box. A bad value makes
                    // Convert throw FormatException, which is not an IOException and so passes out
                    // of this method.
                    try
                    {
                        foreach (var file in ConfigFiles)
                        {
                            fileName = System.IO.Path.GetFileNameWithoutExtension(file);
                            if (fileName == cbConfigSelect.SelectedItem.ToString())
                            {
                                // The reader is disposed when the loop ends or throws, so the file
                                // handle is released at once.
                                using (System.IO.TextReader reader = new System.IO.StreamReader(file))

                                while ((line = reader.ReadLine()) != null)
                                {
                                    // Each line is "key: value". The key is the text before the
                                    // first colon and the value is the text after it, both
                                    // trimmed. For example, "cbxSamplingTime: 15" sets
                                    // SelectedIndex to 15. Text after a second colon is dropped,
                                    // and keys not listed below are ignored.
                                    words = line.Split(':');

                                    switch (words[0].Trim())
                                    {
                                        // Convert.ToBoolean accepts "True" or "False" in any
                                        // letter case; any other text throws FormatException.
                                        case "chkShow_Ch1":
                                            ckShow1.IsChecked                   = Convert.ToBoolean(words[1].Trim());
                                            break;

                                        case "chkShow_Ch2":
                                            ckShow2.IsChecked                   = Convert.ToBoolean(words[1].Trim());
                                            break;

                                        case "chkShow_Ch3":
                                            ckShow3.IsChecked                   = Convert.ToBoolean(words[1].Trim());
                                            break;

                                        case "chkShow_Ch4":
                                            ckShow4.IsChecked                   = Convert.ToBoolean(words[1].Trim());
                                            break;
                                        case "cmbIndex_Ch1":
                                            cbxChan1.SelectedIndex              = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cmbIndex_Ch2":
                                            cbxChan2.SelectedIndex              = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cmbIndex_Ch3":
                                            cbxChan3.SelectedIndex              = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cmbIndex_Ch4":
                                            cbxChan4.SelectedIndex              = Convert.ToInt32(words[1].Trim());
                                            break;
                                        // These monitor combo boxes are set only from a file;
                                        // neither SetConfigDef nor DefaultConfig touches them.
                                        case "cbxCiA402Mon_Ch1":
                                            cbxCiA402Mon1.SelectedIndex = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxCiA402Mon_Ch2":
                                            cbxCiA402Mon2.SelectedIndex = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxCiA402Mon_Ch3":
                                            cbxCiA402Mon3.SelectedIndex = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxCiA402Mon_Ch4":
                                            cbxCiA402Mon4.SelectedIndex = Convert.ToInt32(words[1].Trim());
                                            break;
                                        case "cbxColor_Ch1":
                                            cbxCol1.SelectedIndex               = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxColor_Ch2":
                                            cbxCol2.SelectedIndex               = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxColor_Ch3":
                                            cbxCol3.SelectedIndex               = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxColor_Ch4":
                                            cbxCol4.SelectedIndex               = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "chkAutoPlot_Ch1":
                                            ckAutoPlot1.IsChecked               = Convert.ToBoolean(words[1].Trim());
                                            break;
                                            
                                        case "chkAutoPlot_Ch2":
                                            ckAutoPlot2.IsChecked               = Convert.ToBoolean(words[1].Trim());
                                            break;
                                            
                                        case "chkAutoPlot_Ch3":
                                            ckAutoPlot3.IsChecked               = Convert.ToBoolean(words[1].Trim());
                                            break;
                                            
                                        case "chkAutoPlot_Ch4":
                                            ckAutoPlot4.IsChecked               = Convert.ToBoolean(words[1].Trim());
                                            break;
                                            
                                        // Y limits are copied as raw text without a numeric check,
                                        // and only the trace boxes change; DefaultConfig also
                                        // fills the PEM boxes.
                                        case "txtRangeYMin_Ch1":
                                            txtRangeYmin1.tb.Text               = words[1].Trim();;
                                            break;

                                        case "txtRangeYMin_Ch2":
                                            txtRangeYmin2.tb.Text               = words[1].Trim();;
                                            break;

                                        case "txtRangeYMin_Ch3":
                                            txtRangeYmin3.tb.Text               = words[1].Trim();;
                                            break;

                                        case "txtRangeYMin_Ch4":
                                            txtRangeYmin4.tb.Text               = words[1].Trim();;
                                            break;
                                        case "txtRangeYMax_Ch1":
                                            txtRangeYmax1.tb.Text               = words[1].Trim();;
                                            break;
                                        case "txtRangeYMax_Ch2":
                                            txtRangeYmax2.tb.Text               = words[1].Trim();;
                                            break;
                                        case "txtRangeYMax_Ch3":
                                            txtRangeYmax3.tb.Text               = words[1].Trim();;
                                            break;
                                        case "txtRangeYMax_Ch4":
                                            txtRangeYmax4.tb.Text               = words[1].Trim();;
                                            break;
                                       
                                        case "cbxSelectTrigCont":
                                            cbxSelectTrigCont.SelectedIndex     = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxSamplingTime":
                                            cbxSamplingTime.SelectedIndex       = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "txtRangeX1":
                                            txtRangeX1.tb.Text                  = words[1].Trim();
                                            break;

                                        case "cbxTriggerSource":
                                            cbxTriggerSource.SelectedIndex      = Convert.ToInt32(words[1].Trim());
                                            break;

                                        case "cbxTriggerEdge":
                                            cbxTriggerEdge.SelectedIndex        = Convert.ToInt32(words[1].Trim());
                                            break;
                                            
                                        // Only a true value changes the panel: it hides
                                        // stpAccumTrig. If both trigger keys are true, the one
                                        // that comes later in the file decides visibility.
                                        case "rbSingleTrigger":
                                            rbSingleTrigger.IsChecked           = Convert.ToBoolean(words[1].Trim());
                                            if (rbSingleTrigger.IsChecked == true) 
                                                stpAccumTrig.Visibility = System.Windows.Visibility.Hidden;
                                            break;

                                        // A true value shows the accumulated-trigger panel that
                                        // single trigger hides.
                                        case "rbAutoTrigger":
                                            rbAutoTrigger.IsChecked             = Convert.ToBoolean(words[1].Trim());
                                            if (rbAutoTrigger.IsChecked == true)
                                                stpAccumTrig.Visibility = System.Windows.Visibility.Visible;
                                            break;

                                        case "chKFFT":
                                            chKFFT.IsChecked                    = Convert.ToBoolean(words[1].Trim());
                                            break;

                                        // Trigger level and position are stored as text and are
                                        // not checked here.
                                        case "txTriggerLevel":
                                            txTriggerLevel.tb.Text              = words[1].Trim();
                                            break;

                                        case "txtSetPositionTrigger":
                                            txtSetPositionTrigger.tb.Text       = words[1].Trim();
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    catch (IOException err)
                    {
                        MessageBox.Show(err.ToString());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Reads each setting from the registry Setup subkey and uses a fixed fallback when the
        /// value is missing or empty. Range values must also parse as double, or the fallback is
        /// used. Other values are converted directly, so a stored non-number throws. Every key is
        /// read twice: once to test it and once to convert it.
        /// </summary>
        void DefaultConfig()
        {
            double retValue;
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey += "\\Setup";

            if (!string.IsNullOrEmpty(myRegistry.Read("SingleTrig")))
                rbSingleTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("SingleTrig"));
            else rbSingleTrigger.IsChecked = true;

            if (!string.IsNullOrEmpty(myRegistry.Read("NormalTrig")))
                rbAutoTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("NormalTrig"));
            else rbAutoTrigger.IsChecked = false;

            // For example, a stored "abc" fails TryParse, so the box gets "250".
            if (!string.IsNullOrEmpty(myRegistry.Read("TimeRange")) && double.TryParse(myRegistry.Read("TimeRange"), out retValue))
            {
                txtRangeX1.tb.Text = myRegistry.Read("TimeRange");
            }
            else
            {
                txtRangeX1.tb.Text = "250";
            }

            // This conversion cannot fail here: the box holds either a value that TryParse
            // accepted with the same current culture, or "250".
            _xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);

            string temp;
            // Each Y limit is written to both the trace box and the matching PEM box, so the two
            // always start the same.
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch1RangeMin")) && double.TryParse(myRegistry.Read("Ch1RangeMin"), out retValue))
            {
                txtRangeYmin1.tb.Text = txtPEMRangeYmin1.tb.Text = temp = myRegistry.Read("Ch1RangeMin");
            }
            else
            {
                txtRangeYmin1.tb.Text = txtPEMRangeYmin1.tb.Text = temp = "-100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch2RangeMin")) && double.TryParse(myRegistry.Read("Ch2RangeMin"), out retValue))
            {
                txtRangeYmin2.tb.Text = txtPEMRangeYmin2.tb.Text = temp = myRegistry.Read("Ch2RangeMin");
            }
            else
            {
                txtRangeYmin2.tb.Text = txtPEMRangeYmin2.tb.Text = temp = "-100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch3RangeMin")) && double.TryParse(myRegistry.Read("Ch3RangeMin"), out retValue))
            {
                txtRangeYmin3.tb.Text = txtPEMRangeYmin3.tb.Text = temp = myRegistry.Read("Ch3RangeMin");
            }
            else
            {
                txtRangeYmin3.tb.Text = txtPEMRangeYmin3.tb.Text = temp = "-100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch4RangeMin")) && double.TryParse(myRegistry.Read("Ch4RangeMin"), out retValue))
            {
                txtRangeYmin4.tb.Text = txtPEMRangeYmin4.tb.Text = temp = myRegistry.Read("Ch4RangeMin");
            }
            else
            {
                txtRangeYmin4.tb.Text = txtPEMRangeYmin4.tb.Text = temp = "-100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch1RangeMax")) && double.TryParse(myRegistry.Read("Ch1RangeMax"), out retValue))
            {
                txtRangeYmax1.tb.Text = txtPEMRangeYmax1.tb.Text = temp = myRegistry.Read("Ch1RangeMax");
            }
            else
            {
                txtRangeYmax1.tb.Text = txtPEMRangeYmax1.tb.Text = temp = "100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch2RangeMax")) && double.TryParse(myRegistry.Read("Ch2RangeMax"), out retValue))
            {
                txtRangeYmax2.tb.Text = txtPEMRangeYmax2.tb.Text = temp = myRegistry.Read("Ch2RangeMax");
            }
            else
            {
                txtRangeYmax2.tb.Text = txtPEMRangeYmax2.tb.Text = temp = "100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch3RangeMax")) && double.TryParse(myRegistry.Read("Ch3RangeMax"), out retValue))
            {
                txtRangeYmax3.tb.Text = txtPEMRangeYmax3.tb.Text = temp = myRegistry.Read("Ch3RangeMax");
            }
            else
            {
                txtRangeYmax3.tb.Text = txtPEMRangeYmax3.tb.Text = temp = "100";
            }

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch4RangeMax")) && double.TryParse(myRegistry.Read("Ch4RangeMax"), out retValue))
            {
                txtRangeYmax4.tb.Text = txtPEMRangeYmax4.tb.Text = temp = myRegistry.Read("Ch4RangeMax");
            }
            else
            {
                txtRangeYmax4.tb.Text = txtPEMRangeYmax4.tb.Text = temp = "100";
            }

            // Auto-plot defaults to on for all four channels.
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch1Auto")))
                ckAutoPlot1.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch1Auto"));
            else ckAutoPlot1.IsChecked = true;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch2Auto")))
                ckAutoPlot2.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch2Auto"));
            else ckAutoPlot2.IsChecked = true;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch3Auto")))
                ckAutoPlot3.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch3Auto"));
            else ckAutoPlot3.IsChecked = true;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch4Auto")))
                ckAutoPlot4.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch4Auto"));
            else ckAutoPlot4.IsChecked = true;

            // Trigger position is taken as stored text without the double check the ranges get.
            if (!string.IsNullOrEmpty(myRegistry.Read("TrigPosition")))
                txtSetPositionTrigger.tb.Text = myRegistry.Read("TrigPosition");
            else txtSetPositionTrigger.tb.Text = "50";

            // Convert.ToInt16 throws OverflowException for values outside −32768..32767, such as
            // "70000", before the result reaches SelectedIndex.
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch1Color")))
                cbxCol1.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch1Color"));
            else cbxCol1.SelectedIndex = 0;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch2Color")))
                cbxCol2.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch2Color"));
            else cbxCol2.SelectedIndex = 1;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch3Color")))
                cbxCol3.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch3Color"));
            else cbxCol3.SelectedIndex = 6;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch4Color")))
                cbxCol4.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch4Color"));
            else cbxCol4.SelectedIndex = 7;

            // The one-line statements below follow the same pattern: use the stored value if
            // present, otherwise a fixed fallback.
            if (!string.IsNullOrEmpty(myRegistry.Read("TrigSource"))) cbxTriggerSource.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("TrigSource")); else cbxTriggerSource.SelectedIndex = 0;

            if (!string.IsNullOrEmpty(myRegistry.Read("Ch1Select"))) cbxChan1.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch1Select")); else cbxChan1.SelectedIndex = 1;
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch2Select"))) cbxChan2.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch2Select")); else cbxChan2.SelectedIndex = 4;
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch3Select"))) cbxChan3.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch3Select")); else cbxChan3.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch4Select"))) cbxChan4.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("Ch4Select")); else cbxChan4.SelectedIndex = 0;

            if (!string.IsNullOrEmpty(myRegistry.Read("TrigLevel"))) txTriggerLevel.tb.Text = myRegistry.Read("TrigLevel"); else txTriggerLevel.tb.Text = "0.5";
            if (!string.IsNullOrEmpty(myRegistry.Read("MonitorMode"))) cbxSelectTrigCont.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("MonitorMode")); else cbxSelectTrigCont.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(myRegistry.Read("TrigEdge"))) cbxTriggerEdge.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("TrigEdge")); else cbxTriggerEdge.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(myRegistry.Read("SampTime"))) cbxSamplingTime.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("SampTime")); else cbxSamplingTime.SelectedIndex = 15;
            if (!string.IsNullOrEmpty(myRegistry.Read("MonitorMode"))) cbxSelectTrigCont.SelectedIndex = (Int16)Convert.ToInt16(myRegistry.Read("MonitorMode")); else cbxSelectTrigCont.SelectedIndex = 0;
            // Show defaults to on for channels 1 and 2 and off for 3 and 4, matching SetConfigDef.
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch1Show"))) ckShow1.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch1Show")); else ckShow1.IsChecked = true;
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch2Show"))) ckShow2.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch2Show")); else ckShow2.IsChecked = true;
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch3Show"))) ckShow3.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch3Show")); else ckShow3.IsChecked = false;
            if (!string.IsNullOrEmpty(myRegistry.Read("Ch4Show"))) ckShow4.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch4Show")); else ckShow4.IsChecked = false;

        }
        #region Button_click
        /// <summary>
        /// Clears the current trace and asks the drive for stored trace data, then switches to
        /// monitor index 1 with single trigger and enables btGetData.
        /// </summary>
        private void btLoad_Click(object sender, RoutedEventArgs e)
        {
            ResetDataTrace();
            // Drives outside the BMPSA family read subindices 1 to 6 of object 0x2704. BMPSA
            // drives first queue a trace-history function frame and then read subindices 1 to 6 of
            // 0x2705.
            if (nDrvFamily != (int)DRIVE_FAMILY.BMPSA_DRV)
            {
                msg.ReadSdoDWord(0x2704, 1);
                msg.ReadSdoDWord(0x2704, 2);
                msg.ReadSdoDWord(0x2704, 3);
                msg.ReadSdoDWord(0x2704, 4);
                msg.ReadSdoDWord(0x2704, 5);
                msg.ReadSdoDWord(0x2704, 6);
            }
            else
            {

                FRAMEUSB _txframeUSB = new FRAMEUSB();

                _txframeUSB.CmdUsb          = (byte)Globals.RawCMD.FUNCTION_CONTROL;
                _txframeUSB.trigger.FunCode = (byte)Globals.FunCode.TRACE_HISTORY;
                // The history number comes from txtHistoryNum. Convert.ToByte accepts 0..255;
                // larger values throw OverflowException and non-numbers throw FormatException.
                _txframeUSB.trigger.TriggerSource = Convert.ToByte(txtHistoryNum.tb.Text);
                _txframeUSB.trigger.Control = (byte)Globals.Control.swap_ST;

                // The frame is added to the send queue before the six object reads are requested.
                msg.queueSendReq.AddToQueue(_txframeUSB);

                msg.ReadSdoDWord(0x2705, 1);
                msg.ReadSdoDWord(0x2705, 2);
                msg.ReadSdoDWord(0x2705, 3);
                msg.ReadSdoDWord(0x2705, 4);
                msg.ReadSdoDWord(0x2705, 5);
                msg.ReadSdoDWord(0x2705, 6);
            }

            cbxSelectTrigCont.SelectedIndex = 1;
            rbSingleTrigger.IsChecked = true;
            btGetData.IsEnabled = true;
        }

        /// <summary>
        /// Makes the same request as btLoad_Click, with the history number passed in. It leaves the
        /// monitor mode, trigger button and btGetData unchanged.
        /// </summary>
        public void LoadTraceData(int idx)
        {
            ResetDataTrace();
            if (nDrvFamily != (int)DRIVE_FAMILY.BMPSA_DRV)
            {
                msg.ReadSdoDWord(0x2704, 1);
                msg.ReadSdoDWord(0x2704, 2);
                msg.ReadSdoDWord(0x2704, 3);
                msg.ReadSdoDWord(0x2704, 4);
                msg.ReadSdoDWord(0x2704, 5);
                msg.ReadSdoDWord(0x2704, 6);
            }
            else
            {

                FRAMEUSB _txframeUSB = new FRAMEUSB();

                _txframeUSB.CmdUsb = (byte)Globals.RawCMD.FUNCTION_CONTROL;
                _txframeUSB.trigger.FunCode = (byte)Globals.FunCode.TRACE_HISTORY;
                // The int is narrowed to a byte; in the default unchecked context, 256 becomes 0.
                _txframeUSB.trigger.TriggerSource = (byte)idx;
                _txframeUSB.trigger.Control = (byte)Globals.Control.swap_ST;

                msg.queueSendReq.AddToQueue(_txframeUSB);

                msg.ReadSdoDWord(0x2705, 1);
                msg.ReadSdoDWord(0x2705, 2);
                msg.ReadSdoDWord(0x2705, 3);
                msg.ReadSdoDWord(0x2705, 4);
                msg.ReadSdoDWord(0x2705, 5);
                msg.ReadSdoDWord(0x2705, 6);
            }
        }
        private void btApply_Click(object sender, RoutedEventArgs e)
        {
 

        }

        private void btGetData_Click(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Sends the servo-on command, then blocks the UI thread for one second before starting,
        /// through btStart_Click called with null arguments.
        /// </summary>
        private void btSVON_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov(0x2001, (int)Globals.wSCODE.SOC_SVON);

            Thread.Sleep(1000);
            btStart_Click(null, null);
        }

        private void btSVOFF_Click(object sender, RoutedEventArgs e)
        {
            // Logging is stopped before the servo-off command is sent.
            StopFunctionLog();
            msg.SendCmdDriveMov(0x2001, (int)Globals.wSCODE.SOC_SVOFF);
        }




        #endregion

        #region FFT
        /// <summary>
        /// Sets up the transform at the order that matches NUMBUFFERFFT (256, 512 or 1024). For any
        /// other size it returns with no change, so IsFrequencyDomain stays false and the titles
        /// stay as they were.
        /// </summary>
        private void chKFRF_Checked(object sender, RoutedEventArgs e)
        {
            if (NUMBUFFERFFT == 256)
            {
                _transform.init((uint)FFT_Q15.ORDER.ORDER_256);
            }
            else if (NUMBUFFERFFT == 512)
            {
                _transform.init((uint)FFT_Q15.ORDER.ORDER_512);
            }
            else if (NUMBUFFERFFT == 1024)
            {
                _transform.init((uint)FFT_Q15.ORDER.ORDER_1024);
            }
            else return;

            IsFrequencyDomain = true;
            // Windowing is applied only when chKWindowing is checked.
            if (chKWindowing.IsChecked == true) ShowFRF(WINDOWING_ON);
            else ShowFRF(WINDOWING_OFF);

            RefreshStopPlot(false);

            // In this view, plots 3 and 4 show magnitude in dB and phase in degrees.
            Plot[2].ChartTitle = "CH3 : Magnitude[dB]";
            Plot[3].ChartTitle = "CH4 : Phase[degree]";
        }

        /// <summary>
        /// Leaves frequency mode, hides the FFT traces and redraws with the same
        /// RefreshStopPlot(false) call used when entering.
        /// </summary>
        private void chKFRF_Unchecked(object sender, RoutedEventArgs e)
        {
            IsFrequencyDomain = false;
            HideFFT();

            RefreshStopPlot(false);
        }
        #endregion

        #region FRA
        private void cbxFunctionSelect_SelectionChanged(object sender, SelectionChangedEventArgs e) 
        {
            ChangeExcitationTime();
        }

        private void cbxSamplingTime2_SelectionChanged(object sender, SelectionChangedEventArgs e) 
        {
            ChangeExcitationTime();        
        }

        /// <summary>
        /// Updates the excitation-time and max-frequency labels from the sampling index, at 0.125
        /// ms per step. Index 0 gives 0.125 ms: FRA mode shows 0.125 × 1024 × 8 = 1024.0 ms, other
        /// modes 128.0 ms. Both show 1000 / 0.125 / 2 × 0.8 = 3200.0 Hz. Index 1 doubles the times
        /// and halves the frequency to 1600.0 Hz.
        /// </summary>
        private void ChangeExcitationTime()
        {
            if (cbxFunctionSelect.SelectedIndex == 2) // FRA mode
            {
                // 125us * 1024 * n * 8 loops
                tbExcitationTime.Text = string.Format("{0:0.0} ms", (cbxSamplingTime2.SelectedIndex + 1) * 0.125 * 1.0 * 1024 * 8);
                tbMaxFreq.Text = string.Format("{0:0.0} Hz", 1000 / ((cbxSamplingTime2.SelectedIndex + 1) * 0.125) / 2d * 0.8);
            }
            else
            {
                // 125us * 1024 * n
                tbExcitationTime.Text = string.Format("{0:0.0} ms", (cbxSamplingTime2.SelectedIndex + 1) * 0.125 * 1.0 * 1024);
                tbMaxFreq.Text = string.Format("{0:0.0} Hz", 1000 / ((cbxSamplingTime2.SelectedIndex + 1) * 0.125) / 2d * 0.8);
            }
        }
        #endregion


        /// <summary>
        /// Copies the panel references into pPanel in order, so pPanel must be at least as long as
        /// the input array.
        /// </summary>
        internal void SetPanel(IPanel[] PanelAutomation)
        {
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
            }

            // The cast throws InvalidCastException if the error-history slot holds a different
            // panel type.
            panelErrWnd = (PanelErrHistory)pPanel[(int)PANEL_ID.PANEL_ERROR_HISTORY_ID];
        }

        #region History Chart

        /// <summary>
        /// Loads the selected stored capture into the charts. The file-path panel is shown on every
        /// selection change, even when nothing is loaded.
        /// </summary>
        private void lstAccumTrig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           int crtPos = 0;

            int cnt = lstAccumTrig.SelectedItems.Count;

            stpFilePath.Visibility = System.Windows.Visibility.Visible;

            object item = ((ListView)sender).SelectedItem;

            // Data loads only when the list has items, btStart is enabled and an item is selected.
            if (lstAccumTrig.Items.Count > 0 && btStart.IsEnabled == true && lstAccumTrig.SelectedIndex > -1)
            {
                AccummelateTriggerData TriggerData = (AccummelateTriggerData)lstAccumTrig.SelectedItem;

                int cnt1 = (int)NUMBUFFERFFT;

                // Number is 1-based: an item with Number 3 reads TriggerDataCollection[2].
                int nPos = TriggerData.Number;
                selectedCompIdx = nPos;

                txtFilePath.Content = TriggerData.TriggeredDate.ToString();

                    // All four channels are filled with NUMBUFFERFFT samples each, with x =
                    // baseTime × sample index.
                    for (int j = 0; j < 4; j++)
                    {
                        crtPos = 0;
                        // Without compare, the live and FFT series are replaced. The comparison
                        // series is always cleared, so turning compare off also removes the
                        // earlier overlay.
                        if (chCompare.IsChecked != true)
                        {
                            _dataSeries[j].Clear();
                            _dataSeriesFFT[j].Clear();
                        }
                        _ComparedDataSeries[j].Clear();
                        for (int i = 0; i < cnt1; i++)
                        {
                            // SuspendUpdates defers chart redraws until it is disposed. Here it is
                            // opened once per point, not around the whole loop.
                            using (Plot[j].SuspendUpdates())
                            {
                                // In compare mode the live traces stay as they are and only the
                                // comparison series gets the stored capture.
                                if (chCompare.IsChecked == true)
                                {
                                    txtCompareChartNo.Text = selectedCompIdx.ToString();
                                    _ComparedDataSeries[j].Append((double)baseTime * crtPos, new double[] { TriggerDataCollection[nPos-1].TriggerData[j,i] });
                                }
                                else
                                {
                                    // The FFT series gets the same samples as the time series, so
                                    // a later transform works on the loaded capture.
                                    _dataSeriesFFT[j].Append((double)baseTime * crtPos, new double[] { TriggerDataCollection[nPos - 1].TriggerData[j, i] });
                                    _dataSeries[j].Append((double)baseTime * crtPos, new double[] { TriggerDataCollection[nPos - 1].TriggerData[j,i] });
                                }
                            }
                            crtPos++;
                        }
                    }

                // Redraws once, after all four channels are filled.
                RefreshStopPlot(false);
            }
        }

        /// <summary>
        /// Empties the stored captures and the list and resets the counter to 1.
        /// </summary>
        void InitAccumlatedTriggerData()
        {
            ObservableCollection<AccummelateTriggerData> obsValue = new ObservableCollection<AccummelateTriggerData>();

            TriggerDataCollection.Clear();

            AccumTrigCnt                                    = 1;

            lstAccumTrig.Items.Clear();
        }
        #endregion
    }

}
