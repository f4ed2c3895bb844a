/*
 * Code-behind for a WPF control that plots four data channels on SciChart surfaces: one surface
 * per channel plus a fifth that merges all four. The constructor builds the visual tree, then
 * InitSciChart creates the data series, binds them to the surfaces, colours them and fetches the
 * view model. After that, the remaining setup calls run and the XML parser is started and filled
 * per device. The per-channel state is held in parallel four-element arrays indexed by channel
 * number 0 to 3, and InitSciChart wires the same series objects into more than one surface.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SelsaVan;
using WpfGauge;
using System.Windows.Threading;
using System.Xml.Serialization;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using System.Windows.Media.Animation;
using System.Diagnostics;


namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        private const int PLOTWIDTHMAX = 1500; 
        private const int PLOTHEIGHTMAX = 700; 
        /// <summary>
        /// 0x400 is 1024. It sets the second dimension of Channels and AccumTrigData and, through
        /// FifoSizeFFT, the capacity of the FFT and compared series.
        /// </summary>
        private const int MAX_NUMBUFFERFFT = 0x400;

        private MVVMTrace pViewModel;
        private ushort nChannelCfg;
        private bool bLogStart = false;
        private bool bLogTrigStart = false;
        private bool isHwInterfaceUSB = false;

        private bool[] bIsCfgChConfigured;

        // CiA402 //
        private int nMulFactorPlotThread = 1;
        private int[] nChannelOffsetLog = new int[4];
        private bool[] bIsChTrigAllData;

        private bool[] bIsPanelVisible;

        /// <summary>
        /// Four rows, one per channel, each 1024 samples wide.
        /// </summary>
        private double[,] Channels = new double[4, MAX_NUMBUFFERFFT];

        private bool bIsSinglePanel = false;

        private uint[] nX = new uint[4];

        private Queue<float> dataLog = new Queue<float>();
        private Queue<float>[] dataLogCh = new Queue<float>[4];
        private Queue<string> dataFile = new Queue<string>();

        private Thread addDataSendCmd;
        private bool bInitStart = false;
        private double baseTime = 0.0;
        private BaseProtocol msg = new BaseProtocol();
        private ulong nSendFrames;
        private ulong nRcvFrames;
        private bool isActive;
        private ushort nPointsTriggerLog = 0;
        private double[,] AccumTrigData = new double[4, MAX_NUMBUFFERFFT];
        private ushort AccumTrigCnt = 1;

        // Multi View //

        private ComboboxItem[] ListComboTrace = new ComboboxItem[36];

        /// <summary>
        /// Each element is one channel's live series. The same object is bound to several
        /// renderable series in InitSciChart, so appending to it updates every surface that shows
        /// that channel.
        /// </summary>
        private IDataSeries<double, double>[] _dataSeries = new IDataSeries<double, double>[4];
        private IDataSeries<double, double>[] _dataSeriesFFT = new IDataSeries<double, double>[4];
        /// <summary>
        /// Same capacity as the FFT series (1024 points when isFifo is true). It feeds slot 1 of
        /// each per-channel surface.
        /// </summary>
        private IDataSeries<double, double>[] _ComparedDataSeries = new IDataSeries<double, double>[4];

        /// <summary>
        /// Indices 0 to 3 hold the per-channel surfaces and index 4 holds the merged one. Loops use
        /// Plot.Length-1 to reach only the first four.
        /// </summary>
        private SciChartSurface[] Plot = new SciChartSurface[5];

        /// <summary>
        /// Live series keep at most 8192 points in FIFO mode. Older points are dropped as new ones
        /// arrive.
        /// </summary>
        private const int FifoSize = 8192;
        private const int FifoSizeFFT = MAX_NUMBUFFERFFT;

        private FFT2 _transform;
        private Complex _transform1;
        private double FreqFFTRes;
        /// <summary>
        /// Read only while InitSciChart creates the series. Changing it later does not alter the
        /// capacity of series already built.
        /// </summary>
        private bool isFifo = true;
        /// <summary>
        /// 0x200 is 512, half of MAX_NUMBUFFERFFT, so it fits inside the 1024-wide Channels and
        /// AccumTrigData rows.
        /// </summary>
        private int NUMBUFFERFFT = 0x200;
        private int ThreadWaitingTime = 50;

        private bool IsFrequencyDomain = false;
        private double _xRangePlot;

        private double cursorAlarmPostion;

        private PanelErrHistory panelErrWnd;
        private int AlarmTraceIndex = 0;

        private string selectedChartTheme;
        private ushort nDrvFamily = 0;
        private bool IsGraphMergeAll = false;

        public ushort nCycle          = 8;  //200ms

        private byte FCOffset = 0;

        private uint AcummlatedCnt = 0;

        // Config Repository 실행 최초 파일 //
        private bool bConfigLoaded = false;
        public ParserFile xmlParser = new ParserFile();
        private ViewModelCiaDs402 listDs402 = new ViewModelCiaDs402();

        // Config - X Range Move
        private ushort nClickScope = 0;
        private ushort SeriesIdx = 0;
        private bool bUpdateCursor0 = false;
        private bool bUpdateCursor1 = false;
        private bool bUpdateCursor2 = false;
        private bool bUpdateCursor3 = false;
        private ushort selPEMSetting = 0;

        private Border lbBorder;

        public event EventHandler evtOpenGainWindow;

        // CoBox 선언자 //
        public List<ComboboxItem> l1 = new List<ComboboxItem>();
        public List<ComboboxItem> l2 = new List<ComboboxItem>();
        public List<ComboboxItem> l3 = new List<ComboboxItem>();
        public List<ComboboxItem> l4 = new List<ComboboxItem>();
        public List<ComboboxItem> l5 = new List<ComboboxItem>();

        // For PEM
        public List<ComboboxItem> PEM_l1 = new List<ComboboxItem>();
        public List<ComboboxItem> PEM_l2 = new List<ComboboxItem>();
        public List<ComboboxItem> PEM_l3 = new List<ComboboxItem>();
        public List<ComboboxItem> PEM_l4 = new List<ComboboxItem>();
        
        ///  For Alarm Trace ///
        private IPanel[] pPanel = new IPanel[42];
        
        private bool bALARM_HISTORY = false;
        
        private AlarmTrace alarmTrace = new AlarmTrace();

        private ObservableCollection<PanelTraceSciChart.AccummelateTriggerData> TriggerDataCollection = new ObservableCollection<PanelTraceSciChart.AccummelateTriggerData>();
        private int selectedCompIdx = 0;

        /// <summary>
        /// InitializeComponent must run first, because InitSciChart reads named XAML elements such
        /// as PlotCh1, scatterSeries1 and Layout, which are not assigned before it.
        /// </summary>
        public PanelTraceSciChart()
        {
            InitializeComponent();

            InitSciChart();
            InitControl();
            RealTimeSample_Load();
            StartTread();

            ////////////////////////////
            ///  For CiA402 Monitor  ///
            ////////////////////////////

            xmlParser.StartParser();

            // SetObjectList is called once for each device index from 0 to GetNumDevices()-1,
            // after StartParser. With zero devices the loop body never runs.
            for (int i = 0; i < xmlParser.GetNumDevices(); i++)
            {
                xmlParser.SetObjectList(i);
            }

        }


        /// <summary>
        ///  InitSciChart ///
        /// </summary>
        private void InitSciChart()
        {
            // Builds three series per channel. A null FifoCapacity turns FIFO mode off, so a
            // series then keeps every appended point instead of a fixed window.
            for (int i = 0; i < _dataSeries.Length; i++)
            {
                _dataSeries[i] = new XyDataSeries<double, double>
                {
                    FifoCapacity = isFifo?FifoSize:(int?)null,
                };

                _dataSeriesFFT[i] = new XyDataSeries<double, double>
                {
                    FifoCapacity = isFifo ? FifoSizeFFT : (int?)null,
                };

                _ComparedDataSeries[i] = new XyDataSeries<double, double>
                {
                    FifoCapacity = isFifo ? FifoSizeFFT : (int?)null,
                };
            }

            #region MVVM - Bind Chart - ModifierGroup //

            Plot[0] = PlotCh1;
            Plot[1] = PlotCh2;
            Plot[2] = PlotCh3;
            Plot[3] = PlotCh4;
            Plot[4] = PlotMulti;

            // Runs for i = 0 to 3. Slots 0 and 2 of each channel surface share the channel's live
            // series, and slot 1 shows the compared series. The merged surface gets the same live
            // series twice, in slots i and i+4, so it has eight renderable series for four
            // channels.
            for (int i = 0; i < Plot.Length-1; i++)
            {
                Plot[i].RenderableSeries[0].DataSeries = _dataSeries[i];
                Plot[i].RenderableSeries[1].DataSeries = _ComparedDataSeries[i];
                Plot[i].RenderableSeries[2].DataSeries = _dataSeries[i];

                Plot[4].RenderableSeries[i].DataSeries = _dataSeries[i];
                Plot[4].RenderableSeries[i+4].DataSeries = _dataSeries[i];

                Plot[i].FontSize = 16;
                Plot[i].FontFamily = new FontFamily("Arial");
                // Per-channel surfaces start disabled, while PlotMulti is enabled further down, so
                // the merged view is the one that accepts interaction at start.
                Plot[i].IsEnabled = false;
            }

            // Channels 0 to 3 use colour indices 0, 2, 6 and 12. The same index is reused on the
            // compared series, scatter series and merged surface, so a channel keeps one colour
            // everywhere.
            Plot[0].RenderableSeries[0].SeriesColor = GetColorPlot(0);
            Plot[1].RenderableSeries[0].SeriesColor = GetColorPlot(2);
            Plot[2].RenderableSeries[0].SeriesColor = GetColorPlot(6);
            Plot[3].RenderableSeries[0].SeriesColor = GetColorPlot(12);

            Plot[0].RenderableSeries[1].SeriesColor = GetColorPlot(0);
            Plot[1].RenderableSeries[1].SeriesColor = GetColorPlot(2);
            Plot[2].RenderableSeries[1].SeriesColor = GetColorPlot(6);
            Plot[3].RenderableSeries[1].SeriesColor = GetColorPlot(12);

            // The chained assignment gives the marker fill the same colour as the series line.
            scatterSeries1.PointMarker.Fill = scatterSeries1.SeriesColor = GetColorPlot(0);
            scatterSeries2.PointMarker.Fill = scatterSeries2.SeriesColor = GetColorPlot(2);
            scatterSeries3.PointMarker.Fill = scatterSeries3.SeriesColor = GetColorPlot(6);
            scatterSeries4.PointMarker.Fill = scatterSeries4.SeriesColor = GetColorPlot(12);
            
            Plot[4].RenderableSeries[0].SeriesColor = GetColorPlot(0);
            Plot[4].RenderableSeries[1].SeriesColor = GetColorPlot(2);
            Plot[4].RenderableSeries[2].SeriesColor = GetColorPlot(6);
            Plot[4].RenderableSeries[3].SeriesColor = GetColorPlot(12);

            mulScatter1.PointMarker.Fill = mulScatter1.SeriesColor = GetColorPlot(0);
            mulScatter2.PointMarker.Fill = mulScatter2.SeriesColor = GetColorPlot(2);
            mulScatter3.PointMarker.Fill = mulScatter3.SeriesColor = GetColorPlot(6);
            mulScatter4.PointMarker.Fill = mulScatter4.SeriesColor = GetColorPlot(12);

            Plot[4].FontSize = 16;
            Plot[4].FontFamily = new FontFamily("Arial");

            // Each channel's two merged slots, i and i+4, go on the same axis Ym(i+1). Both
            // renderings of a channel therefore share one Y scale, while the four channels scale
            // independently.
            Plot[4].RenderableSeries[0].YAxisId = "Ym1";
            Plot[4].RenderableSeries[4].YAxisId = "Ym1";
            Plot[4].RenderableSeries[1].YAxisId = "Ym2";
            Plot[4].RenderableSeries[5].YAxisId = "Ym2";
            Plot[4].RenderableSeries[2].YAxisId = "Ym3";
            Plot[4].RenderableSeries[6].YAxisId = "Ym3";
            Plot[4].RenderableSeries[3].YAxisId = "Ym4";
            Plot[4].RenderableSeries[7].YAxisId = "Ym4";
            
            PlotMulti.IsEnabled = true;

            // The direct cast throws InvalidCastException if Layout.DataContext is some other
            // type. If it is null, pViewModel becomes null and the next line throws
            // NullReferenceException.
            pViewModel = (MVVMTrace)Layout.DataContext;
            pViewModel.SetDefaultValues();

            _transform = new FFT2();
            // PlotAutoRange and RefreshConfigData run only after all series are bound and the view
            // model has its default values.
            PlotAutoRange();

            RefreshConfigData();

            #endregion
        }

    }
}
