namespace SelsaVan
{
    // The constants of the trace panel (PanelTraceSciChart) and the frames it sends.

    /// <summary>
    /// FRAMEUSB.CmdUsb of a trace frame: 2, as every other trace sender and every SDO frame sets it.
    /// </summary>
    enum USBServiceCode : byte
    {
        TRACE_GRAPH_CMD = 2,
    }

    /// <summary>CmdUsb of the system-servo trace frames; the same 2.</summary>
    enum ControlCmd : byte
    {
        DATALOGGING_DT = 2,
    }

    /// <summary>Control byte "configure" of a continuous or triggered trace frame.</summary>
    enum Ctrl_logData : byte
    {
        Configuration = 2,
    }

    /// <summary>TriggerSource byte "trigger at once" (the FRF frame); the source list's 255.</summary>
    enum Trigger_cmd : byte
    {
        Immediately_start = 0xFF,
    }

    /// <summary>Control byte of a trace request: stop, (triggered) start, configure.</summary>
    enum TraceControl : byte
    {
        STOP = 0,
        START = 1,
        CFG = 2,
    }

    /// <summary>The four trace channels.</summary>
    enum SignalTrace
    {
        CHANNEL1,
        CHANNEL2,
        CHANNEL3,
        CHANNEL4,
    }

    /// <summary>Plot[0..3]: the single chart of channel 1..4.</summary>
    enum PlotChartNo
    {
        ChPlot0,
        ChPlot1,
        ChPlot2,
        ChPlot3,
    }

    /// <summary>Plot[4]: the merged chart (four Y axes).</summary>
    enum SplitChartNo
    {
        ChSPlitChart2 = 4,
    }

    /// <summary>cbxSelectTrigCont's items: "Continuous", "Triggered".</summary>
    enum SelectFunctionLog
    {
        Continous,
        Triggered,
    }

    /// <summary>The same two items, as the sampling choice reads them.</summary>
    enum TriggerSamplingMode
    {
        Continous,
        Edge,
    }

    /// <summary>cbxSelectTrigCont's "Triggered" item.</summary>
    enum eMonMode
    {
        Trigger = 1,
    }

    /// <summary>cbxChartType's first item: line only.</summary>
    enum eChartType
    {
        LINE,
    }

    /// <summary>
    /// Positions in a channel's signal list (FillList): after "Not Selected" come the signals 0..27,
    /// 32..44, then FFTinput (the FRF's command reference) and FFTOutput (the motor/load response).
    /// </summary>
    enum SeriesList
    {
        CMD_ref_freq = 42,
        MotorLoad_freq = 43,
    }

    /// <summary>
    /// Signal values of the trigger source list (FillList): 255 triggers at once, the digital
    /// signals run from 100 (POT) up to the object monitors at 250.
    /// </summary>
    enum TriggerSource
    {
        Digital0 = 100,
        VTrig = 250,
        Software = 255,
    }

    /// <summary>
    /// Drive families (the product index, as DRV_FAMILY) the trace treats apart. 13 to 18 are the
    /// multi-axis families besides 4 (the main window's axis selector, the trace's monitor-object
    /// lists): their trace function codes step 16 per axis, except the single-axis 16. SINET and
    /// SIQNET name no family of the product list, so they come after its last (19).
    /// </summary>
    enum DriveFamily : ushort
    {
        AXISINET = 13,
        AXISINETV1,
        AXISINETV7H,
        AXISINETV7L,
        AXISINETV8,
        AXISINETV8P,
        SINET = 20,
        SIQNET,
    }

    /// <summary>Constants of the trace-history request and the FRF servo commands.</summary>
    static class Globals
    {
        /// <summary>CmdUsb: 2, as for every trace frame.</summary>
        public enum RawCMD : byte
        {
            FUNCTION_CONTROL = 2,
        }

        /// <summary>The alarm-history trace function code (101 + 4).</summary>
        public enum FunCode : byte
        {
            TRACE_HISTORY = 105,
        }

        /// <summary>Control "configure", as the alarm-history trace frame sends it.</summary>
        public enum Control : byte
        {
            swap_ST = 2,
        }

        /// <summary>Argument of SendCmdDriveMov: 1 servo on, 2 servo off, as for the jog commands.</summary>
        public enum wSCODE
        {
            SOC_SVON = 1,
            SOC_SVOFF = 2,
        }
    }
}
