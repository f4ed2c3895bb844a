/*
 * Restores the trace panel's chart settings from the registry's Setup subkey when the control is
 * initialised. InitControl works the same way for each setting: it first writes a default into a
 * control, then replaces it only when a stored value exists. The settings covered include theme,
 * trigger mode, time range, per-channel Y ranges, auto-scale, colours, channel selections, trigger
 * options, monitor mode and sampling time. After the normal channel Y ranges are final, they are
 * copied into the matching PEM boxes, and only then are the charts updated, the config data loaded
 * and each plot shown or hidden. PEMFillList supplies the fixed item set behind the four PEM
 * channel combo boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Utility.ModifyRegistry;


using Microsoft.Win32;

using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.PointMarkers;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Threading;



using System.Runtime.InteropServices;

namespace SelsaVan
{
    /// <summary>
    /// PanelTraceSciChart.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        #region 초기 Setting
        void InitControl()
        {
            // These two bounds are passed to each SetRangeFloat call in this method, so every
            // Y-range box and the trigger-level box share the same float input limits.
            const Single dMinimum = -2.1474836E+09F;
            const Single dMaximum = 2.1474836E+09F;

            // Appending the Setup subkey before the first Read makes every registry read below
            // come from that subkey; a null or empty result is treated throughout as "nothing
            // stored".
            ModifyRegistry theReg = new ModifyRegistry();
            theReg.SubKey += @"\Setup";

            // If nothing is stored, selectedChartTheme keeps whatever value it already held, and
            // changeChartTheme is applied in either case.
            if (String.IsNullOrEmpty(theReg.Read("chartTheme")) == false)
            {
                selectedChartTheme = theReg.Read("chartTheme");
            }
            changeChartTheme(selectedChartTheme);

            #region Trigger Radio
            // Convert.ToBoolean accepts only "True" or "False" text in any letter case, so any
            // other stored text makes it throw a FormatException rather than falling back to the
            // default.
            if (String.IsNullOrEmpty(theReg.Read("SingleTrig")) == false)
            { rbSingleTrigger.IsChecked = Convert.ToBoolean(theReg.Read("SingleTrig")); }

            if (String.IsNullOrEmpty(theReg.Read("NormalTrig")) == false)
            { rbAutoTrigger.IsChecked = Convert.ToBoolean(theReg.Read("NormalTrig")); }
            #endregion

            // Each of these arrays holds one flag per channel, so index 0 to 3 maps to channels 1
            // to 4; the loop near the end sets all of them to true.
            bIsCfgChConfigured = new bool[4];

            bIsChTrigAllData = new bool[4];
            bIsPanelVisible = new bool[4];

            // l1 feeds the trigger source combo and l2 to l5 feed the channel 1 to 4 combos, as
            // bound in the Combo box region below; only l1 is built with the flag set to false.
            FillList(l1, false, 0);
            FillList(l2, true, 1);
            FillList(l3, true, 2);
            FillList(l4, true, 3);
            FillList(l5, true, 4);

            // Each PEM list receives the same fixed items from PEMFillList, one list per PEM
            // channel combo.
            PEMFillList(PEM_l1, true, 1);
            PEMFillList(PEM_l2, true, 2);
            PEMFillList(PEM_l3, true, 3);
            PEMFillList(PEM_l4, true, 4);

            // The default of 250 is written into the text box and then read back at the end of
            // this block, so _xRangePlot ends up holding either the stored TimeRange or 250.
            _xRangePlot = 250;
            txtRangeX1.SetRangeWord(0, 0, 1, 10000);
            txtRangeX1.tb.Text = (Convert.ToInt16(_xRangePlot)).ToString();


            double iResultConvert;
            if (String.IsNullOrEmpty(theReg.Read("TimeRange")) == false && Double.TryParse(theReg.Read("TimeRange"), out iResultConvert))
                txtRangeX1.tb.Text = theReg.Read("TimeRange");
            _xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);

            txtRangeYmin1.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmax1.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmin2.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmax2.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmin3.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmax3.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmin4.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtRangeYmax4.SetRangeFloat(0, 0, dMinimum, dMaximum);

            //PEM
            txtPEMRangeYmin1.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmax1.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmin2.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmax2.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmin3.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmax3.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmin4.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txtPEMRangeYmax4.SetRangeFloat(0, 0, dMinimum, dMaximum);

            //PEM Range min, max 값 -100, 100 설정
            txtRangeYmin1.tb.Text = txtPEMRangeYmin1.tb.Text = "-100";
            txtRangeYmax1.tb.Text = txtPEMRangeYmax1.tb.Text = "100";
            txtRangeYmin2.tb.Text = txtPEMRangeYmin2.tb.Text = "-100";
            txtRangeYmax2.tb.Text = txtPEMRangeYmax2.tb.Text = "100";
            txtRangeYmin3.tb.Text = txtPEMRangeYmin3.tb.Text = "-100";
            txtRangeYmax3.tb.Text = txtPEMRangeYmax3.tb.Text = "100";
            txtRangeYmin4.tb.Text = txtPEMRangeYmin4.tb.Text = "-100";
            txtRangeYmax4.tb.Text = txtPEMRangeYmax4.tb.Text = "100";

            // Only the normal channel boxes are overridden from the registry here; the PEM boxes
            // pick up these values in the copy step below.
            if (String.IsNullOrEmpty(theReg.Read("Ch1RangeMin")) == false && Double.TryParse(theReg.Read("Ch1RangeMin"), out iResultConvert))
                txtRangeYmin1.tb.Text = theReg.Read("Ch1RangeMin");

            if (String.IsNullOrEmpty(theReg.Read("Ch2RangeMin")) == false && Double.TryParse(theReg.Read("Ch2RangeMin"), out iResultConvert))
                txtRangeYmin2.tb.Text = theReg.Read("Ch2RangeMin");

            if (String.IsNullOrEmpty(theReg.Read("Ch3RangeMin")) == false && Double.TryParse(theReg.Read("Ch3RangeMin"), out iResultConvert))
                txtRangeYmin3.tb.Text = theReg.Read("Ch3RangeMin");

            if (String.IsNullOrEmpty(theReg.Read("Ch4RangeMin")) == false && Double.TryParse(theReg.Read("Ch4RangeMin"), out iResultConvert))
                txtRangeYmin4.tb.Text = theReg.Read("Ch4RangeMin");

            if (String.IsNullOrEmpty(theReg.Read("Ch1RangeMax")) == false && Double.TryParse(theReg.Read("Ch1RangeMax"), out iResultConvert))
                txtRangeYmax1.tb.Text = theReg.Read("Ch1RangeMax");

            if (String.IsNullOrEmpty(theReg.Read("Ch2RangeMax")) == false && Double.TryParse(theReg.Read("Ch2RangeMax"), out iResultConvert))
                txtRangeYmax2.tb.Text = theReg.Read("Ch2RangeMax");

            if (String.IsNullOrEmpty(theReg.Read("Ch3RangeMax")) == false && Double.TryParse(theReg.Read("Ch3RangeMax"), out iResultConvert))
                txtRangeYmax3.tb.Text = theReg.Read("Ch3RangeMax");

            if (String.IsNullOrEmpty(theReg.Read("Ch4RangeMax")) == false && Double.TryParse(theReg.Read("Ch4RangeMax"), out iResultConvert))
                txtRangeYmax4.tb.Text = theReg.Read("Ch4RangeMax");

            // This copy must come after the registry overrides, otherwise the PEM boxes would keep
            // -100/100. It also sets sTextConfirmed to the same final text, so confirmed value,
            // normal box and PEM box all agree for each channel.
            txtRangeYmin1.sTextConfirmed = txtPEMRangeYmin1.tb.Text = txtRangeYmin1.tb.Text;
            txtRangeYmin2.sTextConfirmed = txtPEMRangeYmin2.tb.Text = txtRangeYmin2.tb.Text;
            txtRangeYmin3.sTextConfirmed = txtPEMRangeYmin3.tb.Text = txtRangeYmin3.tb.Text;
            txtRangeYmin4.sTextConfirmed = txtPEMRangeYmin4.tb.Text = txtRangeYmin4.tb.Text;

            txtRangeYmax1.sTextConfirmed = txtPEMRangeYmax1.tb.Text = txtRangeYmax1.tb.Text;
            txtRangeYmax2.sTextConfirmed = txtPEMRangeYmax2.tb.Text = txtRangeYmax2.tb.Text;
            txtRangeYmax3.sTextConfirmed = txtPEMRangeYmax3.tb.Text = txtRangeYmax3.tb.Text;
            txtRangeYmax4.sTextConfirmed = txtPEMRangeYmax4.tb.Text = txtRangeYmax4.tb.Text;

            // Auto-scale defaults to on for every channel, and any stored value is applied to the
            // normal box and the PEM box together so the two stay paired.
            ckAutoPlot1.IsChecked = ckPEMAutoPlot1.IsChecked = true;

            ckAutoPlot2.IsChecked = ckPEMAutoPlot2.IsChecked = true;

            ckAutoPlot3.IsChecked = ckPEMAutoPlot3.IsChecked = true;

            ckAutoPlot4.IsChecked = ckPEMAutoPlot4.IsChecked = true;

            if (String.IsNullOrEmpty(theReg.Read("Ch1Auto")) == false) ckAutoPlot1.IsChecked = ckPEMAutoPlot1.IsChecked = Convert.ToBoolean(theReg.Read("Ch1Auto"));
            if (String.IsNullOrEmpty(theReg.Read("Ch2Auto")) == false) ckAutoPlot2.IsChecked = ckPEMAutoPlot2.IsChecked = Convert.ToBoolean(theReg.Read("Ch2Auto"));
            if (String.IsNullOrEmpty(theReg.Read("Ch3Auto")) == false) ckAutoPlot3.IsChecked = ckPEMAutoPlot3.IsChecked = Convert.ToBoolean(theReg.Read("Ch3Auto"));
            if (String.IsNullOrEmpty(theReg.Read("Ch4Auto")) == false) ckAutoPlot4.IsChecked = ckPEMAutoPlot4.IsChecked = Convert.ToBoolean(theReg.Read("Ch4Auto"));

            // Trigger position defaults to 50. Unlike the Y ranges, a stored TrigPosition is
            // written into the box without a TryParse check.
            txtSetPositionTrigger.SetRangeSWord(0, 0, 1, 99);
            txtSetPositionTrigger1.SetRangeSWord(0, 0, 1, 99);
            txtSetPositionTrigger.tb.Text = "50";
            // History number and low-frequency limit get fixed defaults of 0 and are not restored
            // from the registry in this method.
            txtHistoryNum.SetRangeByte(0, 0, 0, 15);
            txtHistoryNum.tb.Text = "0";
            txtLowFreqLimit.SetRangeSWord(0, 0, 0, 1000);
            txtLowFreqLimit.tb.Text = "0";

            if (String.IsNullOrEmpty(theReg.Read("TrigPosition")) == false) txtSetPositionTrigger.tb.Text = theReg.Read("TrigPosition");

            // The four Y-range updates run only after the text boxes hold their final restored
            // values, so the charts start with the stored ranges.
            UpdateYRangePlot1();
            UpdateYRangePlot2();
            UpdateYRangePlot3();
            UpdateYRangePlot4();
            // One empty float queue is created per element of dataLogCh, so the array's length
            // sets how many channel logs exist.
            for (int i = 0; i < dataLogCh.Length; i++)
            {
                dataLogCh[i] = new Queue<float>();
            }
            // Default colour indices are 0, 2, 8 and 13 for channels 1 to 4; a stored ChNColor
            // value replaces the index directly.
            cbxCol1.SelectedIndex = 0;
            cbxCol2.SelectedIndex = 2;
            cbxCol3.SelectedIndex = 8;
            cbxCol4.SelectedIndex = 13;

            if (String.IsNullOrEmpty(theReg.Read("Ch1Color")) == false) cbxCol1.SelectedIndex = Convert.ToInt16(theReg.Read("Ch1Color"));
            if (String.IsNullOrEmpty(theReg.Read("Ch2Color")) == false) cbxCol2.SelectedIndex = Convert.ToInt16(theReg.Read("Ch2Color"));
            if (String.IsNullOrEmpty(theReg.Read("Ch3Color")) == false) cbxCol3.SelectedIndex = Convert.ToInt16(theReg.Read("Ch3Color"));
            if (String.IsNullOrEmpty(theReg.Read("Ch4Color")) == false) cbxCol4.SelectedIndex = Convert.ToInt16(theReg.Read("Ch4Color"));

            #region Combo box
            // The trigger group box starts disabled and is enabled below only when the restored
            // monitor mode equals eMonMode.Trigger.
            gpBox2.IsEnabled = false;
            cbxSamplingTime.IsEnabled = true;

            // Each combo is bound to its list and displays the ComboboxItem Text. The
            // SelectedIndex set afterwards decides the final selection, and a stored TrigSource
            // index overrides the default of 0.
            cbxTriggerSource.ItemsSource = l1;
            cbxTriggerSource.SelectedValue = "Value";
            cbxTriggerSource.DisplayMemberPath = "Text";
            if (String.IsNullOrEmpty(theReg.Read("TrigSource")) == false) cbxTriggerSource.SelectedIndex = Convert.ToInt16(theReg.Read("TrigSource"));
            else cbxTriggerSource.SelectedIndex = 0;

            cbxChan1.ItemsSource = l2;
            cbxChan1.SelectedValue = "Value";
            cbxChan1.DisplayMemberPath = "Text";
            // Channel defaults are index 1 for channel 1, index 4 for channel 2 and index 0 for
            // channels 3 and 4; all indices refer to positions in the bound lists.
            cbxChan1.SelectedIndex = 1;

            cbxChan2.ItemsSource = l3;
            cbxChan2.SelectedValue = "Value";
            cbxChan2.DisplayMemberPath = "Text";
            cbxChan2.SelectedIndex = 4;

            cbxChan3.ItemsSource = l4;
            cbxChan3.SelectedValue = "Value";
            cbxChan3.DisplayMemberPath = "Text";
            cbxChan3.SelectedIndex = 0;

            cbxChan4.ItemsSource = l5;
            cbxChan4.SelectedValue = "Value";
            cbxChan4.DisplayMemberPath = "Text";
            cbxChan4.SelectedIndex = 0;

            cbxPEMChan1.ItemsSource = PEM_l1;
            cbxPEMChan1.SelectedValue = "Value";
            cbxPEMChan1.DisplayMemberPath = "Text";
            cbxPEMChan1.SelectedIndex = 0;

            cbxPEMChan2.ItemsSource = PEM_l2;
            cbxPEMChan2.SelectedValue = "Value";
            cbxPEMChan2.DisplayMemberPath = "Text";
            cbxPEMChan2.SelectedIndex = 0;

            cbxPEMChan3.ItemsSource = PEM_l3;
            cbxPEMChan3.SelectedValue = "Value";
            cbxPEMChan3.DisplayMemberPath = "Text";
            cbxPEMChan3.SelectedIndex = 0;

            cbxPEMChan4.ItemsSource = PEM_l4;
            cbxPEMChan4.SelectedValue = "Value";
            cbxPEMChan4.DisplayMemberPath = "Text";
            cbxPEMChan4.SelectedIndex = 0;


            // Stored channel selections are applied only after ItemsSource is bound, so each index
            // points into the list that was filled above.
            if (String.IsNullOrEmpty(theReg.Read("Ch1Select")) == false) cbxChan1.SelectedIndex = Convert.ToInt16(theReg.Read("Ch1Select"));
            if (String.IsNullOrEmpty(theReg.Read("Ch2Select")) == false) cbxChan2.SelectedIndex = Convert.ToInt16(theReg.Read("Ch2Select"));
            if (String.IsNullOrEmpty(theReg.Read("Ch3Select")) == false) cbxChan3.SelectedIndex = Convert.ToInt16(theReg.Read("Ch3Select"));
            if (String.IsNullOrEmpty(theReg.Read("Ch4Select")) == false) cbxChan4.SelectedIndex = Convert.ToInt16(theReg.Read("Ch4Select"));

            txTriggerLevel.SetRangeFloat(0, 0, dMinimum, dMaximum);
            txTriggerLevel.tb.Text = "100.0";
            if (String.IsNullOrEmpty(theReg.Read("TrigLevel")) == false) txTriggerLevel.tb.Text = theReg.Read("TrigLevel");


            // Every culture branch adds the same two entries in the same order (Continuous then
            // Triggered, Positive then Negative). Because of this, a stored index keeps its
            // meaning whichever language is active.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    cbxSelectTrigCont.Items.Add("연속 그래프 (Continuous)");
                    cbxSelectTrigCont.Items.Add("트리거 그래프 (Triggered)");
                    cbxTriggerEdge.Items.Add("상승 엣지 (Positive)");
                    cbxTriggerEdge.Items.Add("하강 엣지 (Negative)");
                    break;
                case "zh-CN":
                    cbxSelectTrigCont.Items.Add("Continuous");
                    cbxSelectTrigCont.Items.Add("Triggered");
                    cbxTriggerEdge.Items.Add("Positive");
                    cbxTriggerEdge.Items.Add("Negative");
                    break;
                case "en-US":
                default:
                    cbxSelectTrigCont.Items.Add("Continuous");
                    cbxSelectTrigCont.Items.Add("Triggered");
                    cbxTriggerEdge.Items.Add("Positive");
                    cbxTriggerEdge.Items.Add("Negative");
                    break;
            }

            // MonitorMode and TrigEdge can be applied only after the items above are added,
            // because selecting an index in an empty combo box would not pick an item.
            if (String.IsNullOrEmpty(theReg.Read("MonitorMode")) == false) cbxSelectTrigCont.SelectedIndex = Convert.ToInt16(theReg.Read("MonitorMode"));
            else cbxSelectTrigCont.SelectedIndex = 0;

            if (cbxSelectTrigCont.SelectedIndex == (int)eMonMode.Trigger) gpBox2.IsEnabled = true;

            if (String.IsNullOrEmpty(theReg.Read("TrigEdge")) == false) cbxTriggerEdge.SelectedIndex = Convert.ToInt16(theReg.Read("TrigEdge"));
            else cbxTriggerEdge.SelectedIndex = 0;

            // Sampling time defaults to index 15 unless a stored SampTime index exists.
            cbxSamplingTime.SelectedIndex = 15;

            if (String.IsNullOrEmpty(theReg.Read("SampTime")) == false) cbxSamplingTime.SelectedIndex = Convert.ToInt16(theReg.Read("SampTime"));
            // Sweep current is given a default of 25 and is not restored from the registry here.
            txtSweepCurr.SetRangeSWord(0, 0, 0, 100);
            txtSweepCurr.tb.Text = "25";

            #endregion //Combo box
            btStart.IsEnabled = true;
            // All four panels start out marked visible and configured; the actual show or hide
            // state is applied by the ShowPlot and HidePlot calls at the end.
            for (int i = 0; i < bIsPanelVisible.Length; i++)
            {
                bIsPanelVisible[i] = true; // initial status. panel all visible.
                bIsCfgChConfigured[i] = true;
            }


            // Runtime state is reset here: multi-panel mode, channel config 0 and both logging
            // flags off, with bInitStart set to true.
            bIsSinglePanel = false;
            nChannelCfg = 0;
            bLogStart = false;
            bLogTrigStart = false;
            progressBar1.Minimum = 0;
            progressBar3.Minimum = 0;
            bInitStart = true;

            // By default channels 1 and 2 are shown and 3 and 4 hidden; the ShowPlot and HidePlot
            // calls at the end follow these checkboxes.
            ckShow1.IsChecked = ckShow2.IsChecked = true;
            ckShow3.IsChecked = ckShow4.IsChecked = false;

            if (String.IsNullOrEmpty(theReg.Read("Ch1Show")) == false) ckShow1.IsChecked = Convert.ToBoolean(theReg.Read("Ch1Show"));
            if (String.IsNullOrEmpty(theReg.Read("Ch2Show")) == false) ckShow2.IsChecked = Convert.ToBoolean(theReg.Read("Ch2Show"));
            if (String.IsNullOrEmpty(theReg.Read("Ch3Show")) == false) ckShow3.IsChecked = Convert.ToBoolean(theReg.Read("Ch3Show"));
            if (String.IsNullOrEmpty(theReg.Read("Ch4Show")) == false) ckShow4.IsChecked = Convert.ToBoolean(theReg.Read("Ch4Show"));

            // The merge toggle mirrors the current IsGraphMergeAll value, and the config selection
            // uses ReadInt32 instead of the string-check pattern used elsewhere.
            btGraphMergeAll.IsChecked = IsGraphMergeAll;
            cbConfigSelect.SelectedIndex = theReg.ReadInt32("cbxConfigSelection");

            // Chart type is reset to LINE for every channel on each initialisation; it is not
            // restored from the registry in this method.
            cbxChartType1.SelectedIndex = (int)eChartType.LINE;
            cbxChartType2.SelectedIndex = (int)eChartType.LINE;
            cbxChartType3.SelectedIndex = (int)eChartType.LINE;
            cbxChartType4.SelectedIndex = (int)eChartType.LINE;

            // LoadConfigData runs after all controls hold their restored values, and the show and
            // hide calls come last so they act on the final checkbox states.
            LoadConfigData();
            changeVisibleAccumlist();
            if (ckShow1.IsChecked == true) ShowPlot(0); else HidePlot(0);
            if (ckShow2.IsChecked == true) ShowPlot(1); else HidePlot(1);
            if (ckShow3.IsChecked == true) ShowPlot(2); else HidePlot(2);
            if (ckShow4.IsChecked == true) ShowPlot(3); else HidePlot(3);
        }

        /// <summary>
        /// Appends a fixed set of 19 items with codes 208 to 226 to the given list. The culture
        /// switch has empty branches, so the labels are English in every culture. Items are added
        /// without clearing the list first, so calling this twice on the same list would duplicate
        /// every entry.
        /// </summary>
        private void PEMFillList(List<ComboboxItem> l1, bool flag, int ch)
        {
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    break;
                case "zh-CN":
                    break;
                case "en-US":
                default:
                    break;
            }
            l1.Add(new ComboboxItem(208, "Total PLL Count"));
            l1.Add(new ComboboxItem(209, "Event Missed Count"));
            l1.Add(new ComboboxItem(210, "Total Messed"));
            l1.Add(new ComboboxItem(211, "DC_Dync"));
            l1.Add(new ComboboxItem(212, "System_Time"));
            l1.Add(new ComboboxItem(213, "Average_System_Time"));
            l1.Add(new ComboboxItem(214, "Systime_diff"));
            l1.Add(new ComboboxItem(215, "OPMODE_State_Buffer_Out"));
            l1.Add(new ComboboxItem(216, "DcSync_Time_Buffer_Out"));
            l1.Add(new ComboboxItem(217, "EventMissedCounter_Buffer_Out"));
            l1.Add(new ComboboxItem(218, "Total Missed Count Out"));
            l1.Add(new ComboboxItem(219, "System_Time_Out"));
            l1.Add(new ComboboxItem(220, "Average_System_Time_Out"));
            l1.Add(new ComboboxItem(221, "Systime_diff_Out"));
            l1.Add(new ComboboxItem(222, "Period Missed Count Out"));
            l1.Add(new ComboboxItem(223, "Output_Count"));
            l1.Add(new ComboboxItem(224, "DC Sync Signal"));
            l1.Add(new ComboboxItem(225, "Current Control Signal"));
            l1.Add(new ComboboxItem(226, "PDO Data Shift Signal"));
        }
        #endregion //초기 Setting
    }
}
