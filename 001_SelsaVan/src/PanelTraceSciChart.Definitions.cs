using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Timers;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using System.Windows.Interop;
using System.Windows.Media.Media3D;

namespace SelsaVan
{
	public partial class PanelTraceSciChart : UserControl, IPanel
	{
		#region
		static object lockObj = new object();

		public class AccummelateTriggerData
		{
			public ushort Number { get; set; }
			public DateTime TriggeredDate { get; set; }
			public double[,] TriggerData { get; set; }
			public AccummelateTriggerData()
			{
			}
		}

		private delegate void AddDataDelegate();
		private delegate void UpdaterDelegate1();
		private delegate void UpdaterDelegate2();
		private delegate void UpdaterDelegate3();
		private delegate void UpdaterDelegate4();
		private delegate void UpdaterDelegate5();
		#endregion

		#region Define
		private enum CtrlFuncCode : byte
		{
			CONTINUOS = 100,
			TRIGGERED = 101,
			CONTINUOSEOE = 0x67,  // 103
			ALARM_HISOTRY = 0x69,  // 105
            FRF = 0x6A,  // 106
			// The request codes the senders use:
			// continuous configure/start/stop goes out as 100 on USB and 103 on the other links,
			// the triggered trace as 101 (105 for the alarm history, which also takes 250 points).
			REQUEST_CONFIG = CONTINUOS,
			REQUEST_TRIG_CONFIG = TRIGGERED,
			REQUEST_START = CONTINUOSEOE,
			INJECTION_CONFIG = ALARM_HISOTRY,
			// Samples per channel in one continuous data reply (15 floats) when 1, 2, 3 or 4
			// channels are traced.
			TRACE_CHAN1_FC = 15,
			TRACE_CHAN2_FC = 7,
			TRACE_CHAN3_FC = 5,
			TRACE_CHAN4_FC = 3,
		};
		private enum TraceContinuos : byte
		{
			STOP = 0x00,
			START = 0x03,
			CFG = 0x02,
		};
		private enum TraceTriggered : byte
		{
			STOP = 0x00,
			STARTANDCHECK = 0x01,
			CFG = 0x02,
			REQUESTDATA = 0x03
		}
		// ShowFRF's argument: apply the Hann window or not.
		private const short WINDOWING_OFF = 0;
		private const short WINDOWING_ON = 1;
		#endregion
	}
}
