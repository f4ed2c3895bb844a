/*
 * Saves and restores the trace panel's chart settings as named values under the Setup subkey of
 * the registry path held by ModifyRegistry. The settings are the per-channel show flags, colour,
 * channel and CiA402 monitor selections, auto-plot flags and Y ranges, plus the sampling,
 * time-range, trigger and FFT controls. Presets live side by side because every value name ends in
 * a slot letter: WriteConfigC and WriteConfigD store slots c and d, and ReadConfigA through
 * ReadConfigD load slots A, b, c and d back into the same controls. ReadSciConfig reads a second
 * set of names such as Ch1Select and TrigLevel, skips any that come back empty, and then calls
 * CalcuateTimeSpan. Each method builds its own ModifyRegistry, so the only state shared between
 * calls is the panel's controls, which a read overwrites and a write snapshots.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// PanelTraceSciChart.xaml 的互動邏輯
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Snapshots the current control state into preset slot c. Each value name is the control
        /// name followed by c, and ReadConfigC reads back exactly these names, so renaming a key
        /// here without also renaming it there breaks the round trip. Check boxes and radio buttons
        /// are passed as IsChecked, combo boxes as SelectedIndex, and range and trigger fields as
        /// the text of their inner tb box, unparsed.
        /// </summary>
        private void WriteConfigC()
        {
            // Each call builds a fresh instance, so the Setup suffix below is appended only once
            // to the starting SubKey. Reusing one object across calls would append it again each
            // time and address a deeper, different key.
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            myRegistry.Write("ckShow1c", ckShow1.IsChecked);
            myRegistry.Write("ckShow2c", ckShow2.IsChecked);
            myRegistry.Write("ckShow3c", ckShow3.IsChecked);
            myRegistry.Write("ckShow4c", ckShow4.IsChecked);
            // Colour, channel and monitor choices are stored as positions in their lists, not as
            // the items themselves. A preset therefore restores the intended choice only while
            // each list keeps the same items in the same order.
            myRegistry.Write("cbxCol1c", cbxCol1.SelectedIndex);
            myRegistry.Write("cbxCol2c", cbxCol2.SelectedIndex);
            myRegistry.Write("cbxCol3c", cbxCol3.SelectedIndex);
            myRegistry.Write("cbxCol4c", cbxCol4.SelectedIndex);
            myRegistry.Write("cbxChan1c", cbxChan1.SelectedIndex);
            myRegistry.Write("cbxChan2c", cbxChan2.SelectedIndex);
            myRegistry.Write("cbxChan3c", cbxChan3.SelectedIndex);
            myRegistry.Write("cbxChan4c", cbxChan4.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon1c", cbxCiA402Mon1.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon2c", cbxCiA402Mon2.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon3c", cbxCiA402Mon3.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon4c", cbxCiA402Mon4.SelectedIndex);
            myRegistry.Write("ckAutoPlot1c", ckAutoPlot1.IsChecked);
            myRegistry.Write("ckAutoPlot2c", ckAutoPlot2.IsChecked);
            myRegistry.Write("ckAutoPlot3c", ckAutoPlot3.IsChecked);
            myRegistry.Write("ckAutoPlot4c", ckAutoPlot4.IsChecked);
            // Y limits are saved as the raw text in the box. An empty or non-numeric entry is
            // stored as is, and ReadConfigC puts it back unchanged.
            myRegistry.Write("txtRangeYmax1c", txtRangeYmax1.tb.Text);
            myRegistry.Write("txtRangeYmax2c", txtRangeYmax2.tb.Text);
            myRegistry.Write("txtRangeYmax3c", txtRangeYmax3.tb.Text);
            myRegistry.Write("txtRangeYmax4c", txtRangeYmax4.tb.Text);
            myRegistry.Write("txtRangeYmin1c", txtRangeYmin1.tb.Text);
            myRegistry.Write("txtRangeYmin2c", txtRangeYmin2.tb.Text);
            myRegistry.Write("txtRangeYmin3c", txtRangeYmin3.tb.Text);
            myRegistry.Write("txtRangeYmin4c", txtRangeYmin4.tb.Text);
            // The settings that follow are single controls shared by all four channels, so each
            // slot holds one value for each of them.
            myRegistry.Write("cbxSelectTrigContc", cbxSelectTrigCont.SelectedIndex);
            myRegistry.Write("cbxSamplingTimec", cbxSamplingTime.SelectedIndex);
            myRegistry.Write("txtRangeX1c", txtRangeX1.tb.Text);
            myRegistry.Write("cbxTriggerSourcec", cbxTriggerSource.SelectedIndex);
            myRegistry.Write("cbxTriggerEdgec", cbxTriggerEdge.SelectedIndex);
            // The two trigger-mode radio buttons are saved as two separate flags rather than as
            // one choice. The reader assigns them in the same order: single first, then auto.
            myRegistry.Write("rbSingleTriggerc", rbSingleTrigger.IsChecked);
            myRegistry.Write("rbAutoTriggerc", rbAutoTrigger.IsChecked);
            // The FFT flag is part of the lettered presets but is not among the names
            // ReadSciConfig reads.
            myRegistry.Write("chKFFTc", chKFFT.IsChecked);
            myRegistry.Write("txTriggerLevelc", txTriggerLevel.tb.Text);
            myRegistry.Write("txtSetPositionTriggerc", txtSetPositionTrigger.tb.Text);
        }

        /// <summary>
        /// Takes the same snapshot as WriteConfigC, but into slot d: every value name ends in d
        /// instead of c, and ReadConfigD is the matching reader. For slots c and d to behave alike,
        /// both writers must list the same controls. A control added to the presets has to be added
        /// to both writers and to all four readers.
        /// </summary>
        private void WriteConfigD()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            // This is the same Setup subkey the readers open, so slot d values sit next to slots
            // A, b and c and next to the unlettered names ReadSciConfig uses.
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            myRegistry.Write("ckShow1d", ckShow1.IsChecked);
            myRegistry.Write("ckShow2d", ckShow2.IsChecked);
            myRegistry.Write("ckShow3d", ckShow3.IsChecked);
            myRegistry.Write("ckShow4d", ckShow4.IsChecked);
            // As in slot c, these are list positions. A colour list reordered between saving and
            // loading would bring back a different colour.
            myRegistry.Write("cbxCol1d", cbxCol1.SelectedIndex);
            myRegistry.Write("cbxCol2d", cbxCol2.SelectedIndex);
            myRegistry.Write("cbxCol3d", cbxCol3.SelectedIndex);
            myRegistry.Write("cbxCol4d", cbxCol4.SelectedIndex);
            myRegistry.Write("cbxChan1d", cbxChan1.SelectedIndex);
            myRegistry.Write("cbxChan2d", cbxChan2.SelectedIndex);
            myRegistry.Write("cbxChan3d", cbxChan3.SelectedIndex);
            myRegistry.Write("cbxChan4d", cbxChan4.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon1d", cbxCiA402Mon1.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon2d", cbxCiA402Mon2.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon3d", cbxCiA402Mon3.SelectedIndex);
            myRegistry.Write("cbxCiA402Mon4d", cbxCiA402Mon4.SelectedIndex);
            myRegistry.Write("ckAutoPlot1d", ckAutoPlot1.IsChecked);
            myRegistry.Write("ckAutoPlot2d", ckAutoPlot2.IsChecked);
            myRegistry.Write("ckAutoPlot3d", ckAutoPlot3.IsChecked);
            myRegistry.Write("ckAutoPlot4d", ckAutoPlot4.IsChecked);
            // Range text is stored without validation, so the slot keeps whatever the user last
            // typed, including partial input.
            myRegistry.Write("txtRangeYmax1d", txtRangeYmax1.tb.Text);
            myRegistry.Write("txtRangeYmax2d", txtRangeYmax2.tb.Text);
            myRegistry.Write("txtRangeYmax3d", txtRangeYmax3.tb.Text);
            myRegistry.Write("txtRangeYmax4d", txtRangeYmax4.tb.Text);
            myRegistry.Write("txtRangeYmin1d", txtRangeYmin1.tb.Text);
            myRegistry.Write("txtRangeYmin2d", txtRangeYmin2.tb.Text);
            myRegistry.Write("txtRangeYmin3d", txtRangeYmin3.tb.Text);
            myRegistry.Write("txtRangeYmin4d", txtRangeYmin4.tb.Text);
            myRegistry.Write("cbxSelectTrigContd", cbxSelectTrigCont.SelectedIndex);
            myRegistry.Write("cbxSamplingTimed", cbxSamplingTime.SelectedIndex);
            myRegistry.Write("txtRangeX1d", txtRangeX1.tb.Text);
            myRegistry.Write("cbxTriggerSourced", cbxTriggerSource.SelectedIndex);
            myRegistry.Write("cbxTriggerEdged", cbxTriggerEdge.SelectedIndex);
            // Both flags are written even though only one mode is normally chosen. ReadConfigD
            // restores both flags, applying the auto flag last.
            myRegistry.Write("rbSingleTriggerd", rbSingleTrigger.IsChecked);
            myRegistry.Write("rbAutoTriggerd", rbAutoTrigger.IsChecked);
            myRegistry.Write("chKFFTd", chKFFT.IsChecked);
            myRegistry.Write("txTriggerLeveld", txTriggerLevel.tb.Text);
            myRegistry.Write("txtSetPositionTriggerd", txtSetPositionTrigger.tb.Text);
        }

        /// <summary>
        /// Loads the panel from the unlettered value names (Ch1Select, Ch1Color, Ch1RangeMin,
        /// SampTime, TrigSource and others) instead of from a slot. Every line is guarded: if a
        /// name reads back as an empty string, that line is skipped and the control keeps what it
        /// already shows, so absent values leave the current settings in place rather than clearing
        /// them. CiA402 monitor selections and the FFT flag are not among these names and stay
        /// untouched.
        /// </summary>
        public void ReadSciConfig()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            // This Setup subkey is the same one the preset methods use, so both naming schemes
            // share one location without clashing, because their names differ.
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            // Each guarded line calls Read twice, once for the empty test and once for the value.
            // Indexes go through Convert.ToInt16 and are widened to int for SelectedIndex, so the
            // stored text must be an integer in the Int16 range. For example, "3" selects the
            // fourth item of cbxChan1, while "3.0" or "abc" makes Convert throw a FormatException.
            if (myRegistry.Read("Ch1Select") != "") cbxChan1.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch1Select"));
            if (myRegistry.Read("Ch2Select") != "") cbxChan2.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch2Select"));
            if (myRegistry.Read("Ch3Select") != "") cbxChan3.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch3Select"));
            if (myRegistry.Read("Ch4Select") != "") cbxChan4.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch4Select"));
            // Colour indexes follow the same rule: "0" selects the first entry of cbxCol1, and a
            // value outside the Int16 range throws an OverflowException.
            if (myRegistry.Read("Ch1Color") != "") cbxCol1.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch1Color"));
            if (myRegistry.Read("Ch2Color") != "") cbxCol2.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch2Color"));
            if (myRegistry.Read("Ch3Color") != "") cbxCol3.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch3Color"));
            if (myRegistry.Read("Ch4Color") != "") cbxCol4.SelectedIndex = Convert.ToInt16(myRegistry.Read("Ch4Color"));
            // Range limits are copied as text with no parsing, so the box shows exactly what was
            // stored.
            if (myRegistry.Read("Ch1RangeMin") != "") txtRangeYmin1.tb.Text = myRegistry.Read("Ch1RangeMin");
            if (myRegistry.Read("Ch2RangeMin") != "") txtRangeYmin2.tb.Text = myRegistry.Read("Ch2RangeMin");
            if (myRegistry.Read("Ch3RangeMin") != "") txtRangeYmin3.tb.Text = myRegistry.Read("Ch3RangeMin");
            if (myRegistry.Read("Ch4RangeMin") != "") txtRangeYmin4.tb.Text = myRegistry.Read("Ch4RangeMin");
            if (myRegistry.Read("Ch1RangeMax") != "") txtRangeYmax1.tb.Text = myRegistry.Read("Ch1RangeMax");
            if (myRegistry.Read("Ch2RangeMax") != "") txtRangeYmax2.tb.Text = myRegistry.Read("Ch2RangeMax");
            if (myRegistry.Read("Ch3RangeMax") != "") txtRangeYmax3.tb.Text = myRegistry.Read("Ch3RangeMax");
            if (myRegistry.Read("Ch4RangeMax") != "") txtRangeYmax4.tb.Text = myRegistry.Read("Ch4RangeMax");
            // MonitorMode and SampTime fill the same combo boxes that the presets store as
            // cbxSelectTrigCont and cbxSamplingTime. Because the names differ, a value saved under
            // one scheme is not seen by the other.
            if (myRegistry.Read("MonitorMode") != "") cbxSelectTrigCont.SelectedIndex = Convert.ToInt16(myRegistry.Read("MonitorMode"));
            if (myRegistry.Read("SampTime") != "") cbxSamplingTime.SelectedIndex = Convert.ToInt16(myRegistry.Read("SampTime"));
            if (myRegistry.Read("TimeRange") != "") txtRangeX1.tb.Text = myRegistry.Read("TimeRange");
            if (myRegistry.Read("TrigSource") != "") cbxTriggerSource.SelectedIndex = Convert.ToInt16(myRegistry.Read("TrigSource"));
            if (myRegistry.Read("TrigEdge") != "") cbxTriggerEdge.SelectedIndex = Convert.ToInt16(myRegistry.Read("TrigEdge"));
            // Trigger level and position are restored as text, like the Y ranges, with no numeric
            // check.
            if (myRegistry.Read("TrigLevel") != "") txTriggerLevel.tb.Text = myRegistry.Read("TrigLevel");
            if (myRegistry.Read("TrigPosition") != "") txtSetPositionTrigger.tb.Text = myRegistry.Read("TrigPosition");
            // Flags go through Convert.ToBoolean, which accepts "True" or "False" in any letter
            // case with surrounding white space ignored. Other text, such as "1", throws a
            // FormatException.
            if (myRegistry.Read("Ch1Show") != "") ckShow1.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch1Show"));
            if (myRegistry.Read("Ch2Show") != "") ckShow2.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch2Show"));
            if (myRegistry.Read("Ch3Show") != "") ckShow3.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch3Show"));
            if (myRegistry.Read("Ch4Show") != "") ckShow4.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch4Show"));
            if (myRegistry.Read("Ch1Auto") != "") ckAutoPlot1.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch1Auto"));
            if (myRegistry.Read("Ch2Auto") != "") ckAutoPlot2.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch2Auto"));
            if (myRegistry.Read("Ch3Auto") != "") ckAutoPlot3.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch3Auto"));
            if (myRegistry.Read("Ch4Auto") != "") ckAutoPlot4.IsChecked = Convert.ToBoolean(myRegistry.Read("Ch4Auto"));
            // SingleTrig is applied before NormalTrig, and NormalTrig sets rbAutoTrigger, so the
            // auto button's stored state is the last trigger-mode value written.
            if (myRegistry.Read("SingleTrig") != "") rbSingleTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("SingleTrig"));
            if (myRegistry.Read("NormalTrig") != "") rbAutoTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("NormalTrig"));
            // This call runs after every control has its restored value, so it sees the loaded
            // sampling time and time range rather than the previous ones.
            CalcuateTimeSpan();
        }
        /// <summary>
        /// Loads preset slot A, whose value names end in an upper-case A, into the controls. Unlike
        /// ReadSciConfig, no line checks for an empty value. Each read is assigned directly, so
        /// text fields take whatever Read returns, and every Boolean and index value must be valid
        /// for its control. After all controls are set, any channel selector resting on the last
        /// item of its list runs that channel's OK handler.
        /// </summary>
        private void ReadConfigA()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            // All four auto-plot boxes are checked first and receive their stored values only near
            // the end. While the range, show, colour, channel and trigger controls are being
            // assigned, these boxes therefore read as checked. Moving these four lines below the
            // later ckAutoPlot assignments would overwrite the stored values with true.
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
            // Y range text is copied verbatim from the slot, including an empty string if that is
            // what Read returns.
            txtRangeYmax1.tb.Text = myRegistry.Read("txtRangeYmax1A");
            txtRangeYmax2.tb.Text = myRegistry.Read("txtRangeYmax2A");
            txtRangeYmax3.tb.Text = myRegistry.Read("txtRangeYmax3A");
            txtRangeYmax4.tb.Text = myRegistry.Read("txtRangeYmax4A");
            txtRangeYmin1.tb.Text = myRegistry.Read("txtRangeYmin1A");
            txtRangeYmin2.tb.Text = myRegistry.Read("txtRangeYmin2A");
            txtRangeYmin3.tb.Text = myRegistry.Read("txtRangeYmin3A");
            txtRangeYmin4.tb.Text = myRegistry.Read("txtRangeYmin4A");
            // The show flags must come back as Boolean text, as Convert.ToBoolean requires. They
            // are assigned before the channel selections that follow.
            ckShow1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow1A"));
            ckShow2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow2A"));
            ckShow3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow3A"));
            ckShow4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow4A"));
            // Indexes are read with ReadInt32 here, not through the Convert.ToInt16 path of
            // ReadSciConfig. The result goes straight into SelectedIndex, so the saved position
            // maps to the same entry only while the list is unchanged.
            cbxCol1.SelectedIndex = myRegistry.ReadInt32("cbxCol1A");
            cbxCol2.SelectedIndex = myRegistry.ReadInt32("cbxCol2A");
            cbxCol3.SelectedIndex = myRegistry.ReadInt32("cbxCol3A");
            cbxCol4.SelectedIndex = myRegistry.ReadInt32("cbxCol4A");
            // The channel indexes loaded here decide which OK handlers run at the end of the
            // method.
            cbxChan1.SelectedIndex = myRegistry.ReadInt32("cbxChan1A");
            cbxChan2.SelectedIndex = myRegistry.ReadInt32("cbxChan2A");
            cbxChan3.SelectedIndex = myRegistry.ReadInt32("cbxChan3A");
            cbxChan4.SelectedIndex = myRegistry.ReadInt32("cbxChan4A");
            cbxCiA402Mon1.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon1A");
            cbxCiA402Mon2.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon2A");
            cbxCiA402Mon3.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon3A");
            cbxCiA402Mon4.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon4A");
            // These replace the provisional true values set at the top of the method with slot A's
            // stored auto-plot flags.
            ckAutoPlot1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot1A"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot2A"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot3A"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot4A"));
            // Acquisition settings shared by all channels come after the per-channel ones; the
            // time range is restored as plain text.
            cbxSelectTrigCont.SelectedIndex = myRegistry.ReadInt32("cbxSelectTrigContA");
            cbxSamplingTime.SelectedIndex = myRegistry.ReadInt32("cbxSamplingTimeA");
            txtRangeX1.tb.Text = myRegistry.Read("txtRangeX1A");
            cbxTriggerSource.SelectedIndex = myRegistry.ReadInt32("cbxTriggerSourceA");
            cbxTriggerEdge.SelectedIndex = myRegistry.ReadInt32("cbxTriggerEdgeA");
            // Single is assigned before auto, so rbAutoTrigger's stored state is written last.
            rbSingleTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbSingleTriggerA"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbAutoTriggerA"));
            chKFFT.IsChecked = Convert.ToBoolean(myRegistry.Read("chKFFTA"));
            txTriggerLevel.tb.Text = myRegistry.Read("txTriggerLevelA");
            txtSetPositionTrigger.tb.Text = myRegistry.Read("txtSetPositionTriggerA");
            // The handlers run only after every selector is loaded. The test compares the index
            // with Items.Count - 1: if cbxChan1 has eight items, index 7 calls btOK1_Click with a
            // null sender and null event args, so that handler must not rely on either argument
            // here. An empty list gives Count - 1 = -1, which equals SelectedIndex with no
            // selection, so the handler also runs in that case. Each channel is tested separately,
            // in order 1 to 4.
            if (cbxChan1.SelectedIndex == cbxChan1.Items.Count - 1) btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == cbxChan2.Items.Count - 1) btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == cbxChan3.Items.Count - 1) btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == cbxChan4.Items.Count - 1) btOK4_Click(null, null);
        }
        /// <summary>
        /// Performs the same load as ReadConfigA for slot b, whose value names end in a lower-case
        /// b. Its steps and their order match ReadConfigA line for line, including the provisional
        /// auto-plot checks and the closing OK-handler calls. A change to one reader therefore
        /// normally belongs in all four.
        /// </summary>
        private void ReadConfigB()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            // Provisional checks, replaced by the ckAutoPlot1b to ckAutoPlot4b values further
            // down.
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
            txtRangeYmax1.tb.Text = myRegistry.Read("txtRangeYmax1b");
            txtRangeYmax2.tb.Text = myRegistry.Read("txtRangeYmax2b");
            txtRangeYmax3.tb.Text = myRegistry.Read("txtRangeYmax3b");
            txtRangeYmax4.tb.Text = myRegistry.Read("txtRangeYmax4b");
            txtRangeYmin1.tb.Text = myRegistry.Read("txtRangeYmin1b");
            txtRangeYmin2.tb.Text = myRegistry.Read("txtRangeYmin2b");
            txtRangeYmin3.tb.Text = myRegistry.Read("txtRangeYmin3b");
            txtRangeYmin4.tb.Text = myRegistry.Read("txtRangeYmin4b");
            ckShow1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow1b"));
            ckShow2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow2b"));
            ckShow3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow3b"));
            ckShow4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow4b"));
            cbxCol1.SelectedIndex = myRegistry.ReadInt32("cbxCol1b");
            cbxCol2.SelectedIndex = myRegistry.ReadInt32("cbxCol2b");
            cbxCol3.SelectedIndex = myRegistry.ReadInt32("cbxCol3b");
            cbxCol4.SelectedIndex = myRegistry.ReadInt32("cbxCol4b");
            // Slot b's channel indexes determine which of the four OK handlers run at the end.
            cbxChan1.SelectedIndex = myRegistry.ReadInt32("cbxChan1b");
            cbxChan2.SelectedIndex = myRegistry.ReadInt32("cbxChan2b");
            cbxChan3.SelectedIndex = myRegistry.ReadInt32("cbxChan3b");
            cbxChan4.SelectedIndex = myRegistry.ReadInt32("cbxChan4b");
            cbxCiA402Mon1.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon1b");
            cbxCiA402Mon2.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon2b");
            cbxCiA402Mon3.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon3b");
            cbxCiA402Mon4.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon4b");
            // This is where the stored slot b auto-plot flags replace the provisional true values.
            ckAutoPlot1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot1b"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot2b"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot3b"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot4b"));
            cbxSelectTrigCont.SelectedIndex = myRegistry.ReadInt32("cbxSelectTrigContb");
            cbxSamplingTime.SelectedIndex = myRegistry.ReadInt32("cbxSamplingTimeb");
            txtRangeX1.tb.Text = myRegistry.Read("txtRangeX1b");
            cbxTriggerSource.SelectedIndex = myRegistry.ReadInt32("cbxTriggerSourceb");
            cbxTriggerEdge.SelectedIndex = myRegistry.ReadInt32("cbxTriggerEdgeb");
            rbSingleTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbSingleTriggerb"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbAutoTriggerb"));
            chKFFT.IsChecked = Convert.ToBoolean(myRegistry.Read("chKFFTb"));
            txTriggerLevel.tb.Text = myRegistry.Read("txTriggerLevelb");
            txtSetPositionTrigger.tb.Text = myRegistry.Read("txtSetPositionTriggerb");
            // Channels resting on the last list item get their OK handler, called with null
            // arguments, once all of slot b is in place.
            if (cbxChan1.SelectedIndex == cbxChan1.Items.Count - 1) btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == cbxChan2.Items.Count - 1) btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == cbxChan3.Items.Count - 1) btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == cbxChan4.Items.Count - 1) btOK4_Click(null, null);
        }
        /// <summary>
        /// Reads back slot c, the names that WriteConfigC stores, so every key here must stay
        /// identical to the writer's. It follows the same order of steps as the other readers.
        /// </summary>
        private void ReadConfigC()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            // Provisional checks, replaced by ckAutoPlot1c to ckAutoPlot4c further down.
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
            txtRangeYmax1.tb.Text = myRegistry.Read("txtRangeYmax1c");
            txtRangeYmax2.tb.Text = myRegistry.Read("txtRangeYmax2c");
            txtRangeYmax3.tb.Text = myRegistry.Read("txtRangeYmax3c");
            txtRangeYmax4.tb.Text = myRegistry.Read("txtRangeYmax4c");
            txtRangeYmin1.tb.Text = myRegistry.Read("txtRangeYmin1c");
            txtRangeYmin2.tb.Text = myRegistry.Read("txtRangeYmin2c");
            txtRangeYmin3.tb.Text = myRegistry.Read("txtRangeYmin3c");
            txtRangeYmin4.tb.Text = myRegistry.Read("txtRangeYmin4c");
            // These were written from IsChecked by WriteConfigC and must read back as True or
            // False text.
            ckShow1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow1c"));
            ckShow2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow2c"));
            ckShow3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow3c"));
            ckShow4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow4c"));
            cbxCol1.SelectedIndex = myRegistry.ReadInt32("cbxCol1c");
            cbxCol2.SelectedIndex = myRegistry.ReadInt32("cbxCol2c");
            cbxCol3.SelectedIndex = myRegistry.ReadInt32("cbxCol3c");
            cbxCol4.SelectedIndex = myRegistry.ReadInt32("cbxCol4c");
            // The restored positions select the same channels only if each channel list has kept
            // its item order since WriteConfigC ran.
            cbxChan1.SelectedIndex = myRegistry.ReadInt32("cbxChan1c");
            cbxChan2.SelectedIndex = myRegistry.ReadInt32("cbxChan2c");
            cbxChan3.SelectedIndex = myRegistry.ReadInt32("cbxChan3c");
            cbxChan4.SelectedIndex = myRegistry.ReadInt32("cbxChan4c");
            cbxCiA402Mon1.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon1c");
            cbxCiA402Mon2.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon2c");
            cbxCiA402Mon3.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon3c");
            cbxCiA402Mon4.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon4c");
            // The stored slot c auto-plot flags now replace the provisional true values.
            ckAutoPlot1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot1c"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot2c"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot3c"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot4c"));
            cbxSelectTrigCont.SelectedIndex = myRegistry.ReadInt32("cbxSelectTrigContc");
            cbxSamplingTime.SelectedIndex = myRegistry.ReadInt32("cbxSamplingTimec");
            txtRangeX1.tb.Text = myRegistry.Read("txtRangeX1c");
            cbxTriggerSource.SelectedIndex = myRegistry.ReadInt32("cbxTriggerSourcec");
            cbxTriggerEdge.SelectedIndex = myRegistry.ReadInt32("cbxTriggerEdgec");
            // Single first, then auto, mirroring the order in which WriteConfigC wrote them.
            rbSingleTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbSingleTriggerc"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbAutoTriggerc"));
            chKFFT.IsChecked = Convert.ToBoolean(myRegistry.Read("chKFFTc"));
            txTriggerLevel.tb.Text = myRegistry.Read("txTriggerLevelc");
            txtSetPositionTrigger.tb.Text = myRegistry.Read("txtSetPositionTriggerc");
            // The handler calls come last, so each one sees the complete slot c state, including
            // the restored trigger and range values.
            if (cbxChan1.SelectedIndex == cbxChan1.Items.Count - 1) btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == cbxChan2.Items.Count - 1) btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == cbxChan3.Items.Count - 1) btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == cbxChan4.Items.Count - 1) btOK4_Click(null, null);
        }
        /// <summary>
        /// Reads back slot d, the counterpart of WriteConfigD, with the same steps in the same
        /// order as the other three readers. Keys must match WriteConfigD's names exactly.
        /// </summary>
        private void ReadConfigD()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            myRegistry.SubKey = myRegistry.SubKey + "\\Setup";
            // Provisional checks, replaced by ckAutoPlot1d to ckAutoPlot4d further down.
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
            txtRangeYmax1.tb.Text = myRegistry.Read("txtRangeYmax1d");
            txtRangeYmax2.tb.Text = myRegistry.Read("txtRangeYmax2d");
            txtRangeYmax3.tb.Text = myRegistry.Read("txtRangeYmax3d");
            txtRangeYmax4.tb.Text = myRegistry.Read("txtRangeYmax4d");
            txtRangeYmin1.tb.Text = myRegistry.Read("txtRangeYmin1d");
            txtRangeYmin2.tb.Text = myRegistry.Read("txtRangeYmin2d");
            txtRangeYmin3.tb.Text = myRegistry.Read("txtRangeYmin3d");
            txtRangeYmin4.tb.Text = myRegistry.Read("txtRangeYmin4d");
            ckShow1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow1d"));
            ckShow2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow2d"));
            ckShow3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow3d"));
            ckShow4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckShow4d"));
            cbxCol1.SelectedIndex = myRegistry.ReadInt32("cbxCol1d");
            cbxCol2.SelectedIndex = myRegistry.ReadInt32("cbxCol2d");
            cbxCol3.SelectedIndex = myRegistry.ReadInt32("cbxCol3d");
            cbxCol4.SelectedIndex = myRegistry.ReadInt32("cbxCol4d");
            // Channel indexes for slot d; a last-item selection here triggers the matching OK
            // handler at the end.
            cbxChan1.SelectedIndex = myRegistry.ReadInt32("cbxChan1d");
            cbxChan2.SelectedIndex = myRegistry.ReadInt32("cbxChan2d");
            cbxChan3.SelectedIndex = myRegistry.ReadInt32("cbxChan3d");
            cbxChan4.SelectedIndex = myRegistry.ReadInt32("cbxChan4d");
            cbxCiA402Mon1.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon1d");
            cbxCiA402Mon2.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon2d");
            cbxCiA402Mon3.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon3d");
            cbxCiA402Mon4.SelectedIndex = myRegistry.ReadInt32("cbxCiA402Mon4d");
            // The stored slot d auto-plot flags now replace the provisional true values.
            ckAutoPlot1.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot1d"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot2d"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot3d"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(myRegistry.Read("ckAutoPlot4d"));
            cbxSelectTrigCont.SelectedIndex = myRegistry.ReadInt32("cbxSelectTrigContd");
            cbxSamplingTime.SelectedIndex = myRegistry.ReadInt32("cbxSamplingTimed");
            txtRangeX1.tb.Text = myRegistry.Read("txtRangeX1d");
            cbxTriggerSource.SelectedIndex = myRegistry.ReadInt32("cbxTriggerSourced");
            cbxTriggerEdge.SelectedIndex = myRegistry.ReadInt32("cbxTriggerEdged");
            rbSingleTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbSingleTriggerd"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(myRegistry.Read("rbAutoTriggerd"));
            chKFFT.IsChecked = Convert.ToBoolean(myRegistry.Read("chKFFTd"));
            txTriggerLevel.tb.Text = myRegistry.Read("txTriggerLeveld");
            txtSetPositionTrigger.tb.Text = myRegistry.Read("txtSetPositionTriggerd");
            // The handlers run last, with null arguments, once every slot d value is in place, in
            // channel order 1 to 4.
            if (cbxChan1.SelectedIndex == cbxChan1.Items.Count - 1) btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == cbxChan2.Items.Count - 1) btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == cbxChan3.Items.Count - 1) btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == cbxChan4.Items.Count - 1) btOK4_Click(null, null);
        }
    }
} 
