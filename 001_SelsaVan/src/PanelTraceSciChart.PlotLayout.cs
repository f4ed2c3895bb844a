/*
 * Drives the trace panel's plot area. A PNG of the plot layout can be saved and then opened. A
 * background thread, while logging is on, runs the per-channel data handlers and the command send
 * in parallel and pauses between rounds. Channels 0 to 3 each have a chart in Plot[0..3], and
 * Plot[4] is a merged chart that shows channel n as line series n and scatter series n+4. The
 * shared flags bIsSinglePanel, bIsCfgChConfigured and bIsPanelVisible decide which charts get a
 * size, and trigger and sampling-time choices fill the related controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;
using System.IO;
using System.Windows.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Threading.Tasks;


using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Abt.Controls.SciChart.Visuals.Axes;

using System.Windows.Forms;

using Abt.Controls.SciChart.Model.DataSeries;


using Abt.Controls.SciChart.ChartModifiers;

namespace SelsaVan
{
    /// <summary>
    /// PanelTraceSciChart.xaml에 대한 상호 작용 논리
    /// </summary>
	public partial class PanelTraceSciChart : System.Windows.Controls.UserControl, IPanel
	{


		/// <summary>
		/// Ignores the dialog result and tests FileName instead, because cancelling leaves it
		/// empty. The exported file is then opened with Process.Start, and only IOException is
		/// caught and shown.
		/// </summary>
		private void btSaveImge_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.SaveFileDialog pSaveFileDlg = new System.Windows.Forms.SaveFileDialog();

			pSaveFileDlg.DefaultExt = ".png";
			pSaveFileDlg.Filter = "PNG Files (.png)|*.png";

			try
			{
				pSaveFileDlg.ShowDialog();
				if (pSaveFileDlg.FileName != "")
				{
					string saveFileName = pSaveFileDlg.FileName;
					ScreenshotUtil.ExportElementToPng(LayOutPlot, saveFileName);
					System.Diagnostics.Process.Start(saveFileName);
				}
			}
			catch (IOException pe)
			{
				System.Windows.MessageBox.Show(pe.ToString());
				return;
			}
		}

		/// <summary>
		/// Reads the same bLogStart flag that decides whether the background loop does work or just
		/// idles.
		/// </summary>
		public bool IsTraceRunning() 
		{
			return bLogStart;
		}

		#region Thread Func

		/// <summary>
		/// Creates the worker thread without starting it, so this must run before StartTread. As a
		/// background thread it does not keep the process alive on exit.
		/// </summary>
		void RealTimeSample_Load()
		{

			ThreadStart job = new ThreadStart(AddDataThreadSendCmd);
			addDataSendCmd = new Thread(job);
			addDataSendCmd.IsBackground = true;
			addDataSendCmd.Priority = ThreadPriority.Normal;

		}

		/// <summary>
		/// Resumes the thread if it has already started and is still alive; otherwise this is its
		/// first Start.
		/// </summary>
		private void StartTread()
		{
			if (addDataSendCmd.IsAlive)
			{
				addDataSendCmd.Resume();
			}
			else
			{
				addDataSendCmd.Start();
			}
		}

		private void StopTread()
		{
		}

		/// <summary>
		/// Loops forever. Parallel.Invoke returns only when all six actions have finished, so each
		/// round waits for the slowest handler before sleeping. Any exception leaves the loop,
		/// shows its message and ends the thread; from Parallel.Invoke this is an
		/// AggregateException that wraps the handler's error.
		/// </summary>
		private void AddDataThreadSendCmd()
		{
			try
			{
				while (true)
				{
					if (bLogStart)
					{
						// Multi Thread 
						Parallel.Invoke(() => OnNewData_1(0),
							() => OnNewData_2(1),
							() => OnNewData_3(2),
							() => OnNewData_4(3),
							() => OnNewData_5(),
							() => SendCmdStart());
						// The pause scales with the interface factor; with a factor of 3 each
						// round waits three times ThreadWaitingTime.
						Thread.Sleep(ThreadWaitingTime * nMulFactorPlotThread);
					}
					else
					{
						// While logging is off the loop only polls the flag once a second.
						Thread.Sleep(1000);
					}
				}
			}
			catch (Exception exception)
			{
				System.Windows.MessageBox.Show(exception.Message);
			}
		}

		/// <summary>
		/// A network type other than 0, 1 or 2 leaves nMulFactorPlotThread at its previous value.
		/// </summary>
		public void SetHwInterfaceType(int nNetworkType, bool isUsb)
		{
			isHwInterfaceUSB = isUsb;

			// In Case of USB Network Type, Thread waiting Time are increased
			switch (nNetworkType)
			{
				case 0: // PCIe
					nMulFactorPlotThread = 1;
					break;
				case 1: // USB3.0
					nMulFactorPlotThread = 3;
					break;
				case 2: // USB2.0
					nMulFactorPlotThread = 3;
					break;
			}

		}

		#endregion


		#region Plot Control Func


		/// <summary>
		/// Merged view: Plot[4] gets the whole 1500x700 area, and every other chart is kept but
		/// sized to 0x0 so it takes no room. s33 is laid out horizontally and shown, while s11 and
		/// s22 are hidden.
		/// </summary>
		void ShowMultiPlot()
		{
			Plot[4].Width = 1500;
			Plot[4].Height = 700;

			for (int i = 0; i < Plot.Length - 1; i++)
			{
				Plot[i].Width = 0;
				Plot[i].Height = 0;
			}

			s33.Orientation = System.Windows.Controls.Orientation.Horizontal;
			s33.Visibility = Visibility.Visible;

			s11.Visibility = Visibility.Hidden;
			s22.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Counts the channels that are both configured and visible, separately for 0-1 and 2-3,
		/// and picks sizes from the pair of counts. Three visible charts get 1500x233 each, about a
		/// third of 700. Two get 1500x350, one gets 1500x700, and four get 750x350 in horizontal
		/// rows. Unconfigured or hidden charts are sized 0x0. s11 is shown only when a channel from
		/// 0-1 is visible, and s22 only when one from 2-3 is. When nothing is visible, the chart
		/// sizes are left as they were.
		/// </summary>
		void ShowSinglePlot()
		{
			int numVisiblePlot = 0;
			int numVisiblePCIePlot = 0;

			// Find the Visible Panel Number with Data
			for (int i = 0; i < 2; i++)
				if (bIsCfgChConfigured[i])
				{
					if (bIsPanelVisible[i]) numVisiblePlot++;
				}

			for (int i = 2; i < 4; i++)
				if (bIsCfgChConfigured[i])
				{
					if (bIsPanelVisible[i]) numVisiblePCIePlot++;
				}

			// Only this case, with all four visible, uses half width and horizontal orientation,
			// giving a 2x2 grid.
			if (numVisiblePlot == 2 && numVisiblePCIePlot == 2)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 750;
							Plot[i].Height = 350;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Horizontal;
				s22.Orientation = System.Windows.Controls.Orientation.Horizontal;

				s11.Visibility = Visibility.Visible;
				s22.Visibility = Visibility.Visible;
			}
			else if (numVisiblePlot == 2 && numVisiblePCIePlot == 1)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 233;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Visible;
				s22.Visibility = Visibility.Visible;
			}
			else if (numVisiblePlot == 2 && numVisiblePCIePlot == 0)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 350;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Visible;
				s22.Visibility = Visibility.Hidden;
			}
			else if (numVisiblePlot == 0 && numVisiblePCIePlot == 2)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 350;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Hidden;
				s22.Visibility = Visibility.Visible;
			}
			else if (numVisiblePlot == 1 && numVisiblePCIePlot == 2)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 233;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Visible;
				s22.Visibility = Visibility.Visible;
			}
			else if (numVisiblePlot == 1 && numVisiblePCIePlot == 1)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 350;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Visible;
				s22.Visibility = Visibility.Visible;
			}
			else if (numVisiblePlot == 0 && numVisiblePCIePlot == 1)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 700;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Hidden;
				s22.Visibility = Visibility.Visible;
			}
			else if (numVisiblePlot == 1 && numVisiblePCIePlot == 0)
			{
				for (int i = 0; i < Plot.Length - 1; i++)
					if (bIsCfgChConfigured[i])
					{
						if (bIsPanelVisible[i])
						{
							Plot[i].Width = 1500;
							Plot[i].Height = 700;
						}
						else
						{
							Plot[i].Width = 0;
							Plot[i].Height = 0;
						}
					}
					else
					{
						Plot[i].Width = 0;
						Plot[i].Height = 0;
					}

				s11.Orientation = System.Windows.Controls.Orientation.Vertical;
				s22.Orientation = System.Windows.Controls.Orientation.Vertical;

				s11.Visibility = Visibility.Visible;
				s22.Visibility = Visibility.Hidden;
			}
			else if (numVisiblePlot == 0 && numVisiblePCIePlot == 0)
			{
				// No size changes here; hiding both is enough because nothing is visible.
				s11.Visibility = Visibility.Hidden;
				s22.Visibility = Visibility.Hidden;
			}

			// s33 belongs only to the merged view, so every per-channel layout hides it.
			s33.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// An unconfigured channel is not marked visible, but the layout is still recomputed. The
		/// combo box that is read depends on the channel, so channel 2 uses cbxChartType3's index.
		/// </summary>
		void ShowPlot(int num)
		{
			if (bIsCfgChConfigured[num])
			{
				bIsPanelVisible[num] = true;
				Plot[4].YAxes[num].Visibility = Visibility.Visible;

				switch (num)
				{
					case (0):
						ShowPlotType(num, cbxChartType1.SelectedIndex);
						break;
					case (1):
						ShowPlotType(num, cbxChartType2.SelectedIndex);
						break;
					case (2):
						ShowPlotType(num, cbxChartType3.SelectedIndex);
						break;
					case (3):
						ShowPlotType(num, cbxChartType4.SelectedIndex);
						break;
				}
			}

			// In merged view (bIsSinglePanel true) the layout stays fixed at Plot[4] full size.
			if (!bIsSinglePanel) ShowSinglePlot();
		}

		/// <summary>
		/// The first parameter is the channel number and indexes Plot; the second is the chart-type
		/// index. Type 0 shows line only, 1 shows scatter only and 2 shows both; any other value,
		/// such as -1 for no selection, falls back to line only. Series [1] of the channel chart is
		/// not touched here.
		/// </summary>
		void ShowPlotType(int selectedIndex, int plotnum)
		{
			switch (plotnum)
			{
				case (0):
					Plot[selectedIndex].RenderableSeries[0].IsVisible = true;	// LineRenderSeries
					Plot[selectedIndex].RenderableSeries[2].IsVisible = false;	// ScatterRenderSeries
					Plot[4].RenderableSeries[selectedIndex].IsVisible = true;	// Line Series
					Plot[4].RenderableSeries[selectedIndex + 4].IsVisible = false;	// Scatter Series
					break;
				case (1):
					Plot[selectedIndex].RenderableSeries[0].IsVisible = false;	// LineRenderSeries
					Plot[selectedIndex].RenderableSeries[2].IsVisible = true;	// ScatterRenderSeries
					Plot[4].RenderableSeries[selectedIndex].IsVisible = false;	// Line Series
					Plot[4].RenderableSeries[selectedIndex + 4].IsVisible = true;	// Scatter Series
					break;
				case (2):
					Plot[selectedIndex].RenderableSeries[0].IsVisible = true;	// LineRenderSeries
					Plot[selectedIndex].RenderableSeries[2].IsVisible = true;	// ScatterRenderSeries
					Plot[4].RenderableSeries[selectedIndex].IsVisible = true;	// Line Series
					Plot[4].RenderableSeries[selectedIndex + 4].IsVisible = true;	// Scatter Series
					break;
				default:
					Plot[selectedIndex].RenderableSeries[0].IsVisible = true;	// LineRenderSeries
					Plot[selectedIndex].RenderableSeries[2].IsVisible = false;	// ScatterRenderSeries
					Plot[4].RenderableSeries[selectedIndex].IsVisible = true;	// Line Series
					Plot[4].RenderableSeries[selectedIndex + 4].IsVisible = false;	// Scatter Series
					break;
			}
		}

		/// <summary>
		/// Hides only the merged chart's series and axis for this channel. The channel's own chart
		/// disappears through ShowSinglePlot sizing it 0x0, which happens only when not in merged
		/// view.
		/// </summary>
		void HidePlot(int num)
		{
			bIsPanelVisible[num] = false;
			Plot[4].RenderableSeries[num].IsVisible = false;
			Plot[4].RenderableSeries[num + 4].IsVisible = false;

			Plot[4].YAxes[num].Visibility = Visibility.Hidden;

			if (!bIsSinglePanel) ShowSinglePlot();
		}

		/// <summary>
		/// Sets both check boxes of the pair so they stay in step. Setting a value that is already
		/// in place raises no second Checked event, which keeps the two handlers from looping.
		/// </summary>
		private void ckShow1_Checked(object sender, RoutedEventArgs e)
		{
			ckShow1.IsChecked = ckPEMShow1.IsChecked = true;
			ShowPlot(0);
		}
		private void ckShow2_Checked(object sender, RoutedEventArgs e)
		{
			ckShow2.IsChecked = ckPEMShow2.IsChecked = true;
			ShowPlot(1);
		}
		private void ckShow3_Checked(object sender, RoutedEventArgs e)
		{
			ckShow3.IsChecked = ckPEMShow3.IsChecked = true;
			ShowPlot(2);
		}
		private void ckShow4_Checked(object sender, RoutedEventArgs e)
		{
			ckShow4.IsChecked = ckPEMShow4.IsChecked = true;
			ShowPlot(3);
		}

		private void ckShow1_Unchecked(object sender, RoutedEventArgs e)
		{
			ckShow1.IsChecked = ckPEMShow1.IsChecked = false;
			HidePlot(0);
		}
		private void ckShow2_Unchecked(object sender, RoutedEventArgs e)
		{
			ckShow2.IsChecked = ckPEMShow2.IsChecked = false;
			HidePlot(1);
		}
		private void ckShow3_Unchecked(object sender, RoutedEventArgs e)
		{
			ckShow3.IsChecked = ckPEMShow3.IsChecked = false;
			HidePlot(2);
		}
		private void ckShow4_Unchecked(object sender, RoutedEventArgs e)
		{
			ckShow4.IsChecked = ckPEMShow4.IsChecked = false;
			HidePlot(3);
		}


		/// <summary>
		/// bIsSinglePanel must be set before any later ShowPlot or HidePlot runs, so that they skip
		/// the per-channel relayout while the merged view is active.
		/// </summary>
		private void btGraphMergeAll_Checked(object sender, RoutedEventArgs e)
		{
			bIsSinglePanel = true;
			ShowMultiPlot();

			btGraphMergeAll.Background = Brushes.LightSkyBlue;

			cbCursor.IsEnabled = true;
		}

		/// <summary>
		/// Leaving merged view rebuilds the per-channel layout from the current visible flags,
		/// which also hides s33.
		/// </summary>
		private void btGraphMergeAll_Unchecked(object sender, RoutedEventArgs e)
		{
			bIsSinglePanel = false;

			ShowSinglePlot();
			btGraphMergeAll.Background = Brushes.AliceBlue;

			cbCursor.IsEnabled = true;
		}

		/// <summary>
		/// The transform is initialised with log2 of the buffer size, for example 512 gives 9.
		/// NUMBUFFERFFT is set from the Edge-mode range, which only allows 256, 512 or 1024. For
		/// any other size the handler returns early, and the frequency-domain flag and the display
		/// are left unchanged.
		/// </summary>
		private void chKFFT_Checked(object sender, RoutedEventArgs e)
		{
			switch (NUMBUFFERFFT)
			{
				case 256:
					_transform.init(8);// 2^8
					break;
				case 512:
					_transform.init(9);// 2^9
					break;
				case 1024:
					_transform.init(10);// 2^10
					break;
				default:
					return;
			}

			IsFrequencyDomain = true;
			ShowFFT();

			RefreshStopPlot(false);
		}

		private void chKFFT_Unchecked(object sender, RoutedEventArgs e)
		{
			IsFrequencyDomain = false;
			HideFFT();

			RefreshStopPlot(false);
		}

		/// <summary>
		/// Indices 0 to 14 map to fixed colors; 9 and anything out of range, including -1, give
		/// White.
		/// </summary>
		private System.Windows.Media.Color GetColorPlot(int index)
		{
			if (index == 0) return System.Windows.Media.Colors.Red;
			else if (index == 1) return System.Windows.Media.Colors.Cyan;
			else if (index == 2) return System.Windows.Media.Colors.Blue;
			else if (index == 3) return System.Windows.Media.Colors.DarkBlue;
			else if (index == 4) return System.Windows.Media.Colors.LightBlue;
			else if (index == 5) return System.Windows.Media.Colors.Purple;
			else if (index == 6) return System.Windows.Media.Colors.Yellow;
			else if (index == 7) return System.Windows.Media.Colors.Lime;
			else if (index == 8) return System.Windows.Media.Colors.Magenta;
			else if (index == 9) return System.Windows.Media.Colors.White;
			else if (index == 10) return System.Windows.Media.Colors.Orange;
			else if (index == 11) return System.Windows.Media.Colors.Brown;
			else if (index == 12) return System.Windows.Media.Colors.Maroon;
			else if (index == 13) return System.Windows.Media.Colors.Green;
			else if (index == 14) return System.Windows.Media.Colors.Olive;
			else return System.Windows.Media.Colors.White;
		}


		/// <summary>
		/// Copies the sender's index into both paired combo boxes, then applies one color to five
		/// series. These are the channel chart's line [0] and marker [1], the channel scatter
		/// series, the merged chart's line at this channel's index, and the merged scatter series.
		/// Marker fill and series color are set together so points and lines match.
		/// </summary>
		private void cbxCol1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var comboBox = sender as System.Windows.Controls.ComboBox;

			cbxCol1.SelectedIndex = cbxPEMCol1.SelectedIndex = comboBox.SelectedIndex;

			Plot[0].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);	// Line Series
			Plot[0].RenderableSeries[1].SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);	// Triangle Marker Series
			scatterSeries1.PointMarker.Fill = scatterSeries1.SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);	// Scatter Series in Graph Attribute

			Plot[4].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);	// Line Series
			mulScatter1.PointMarker.Fill = mulScatter1.SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);	// Scatter Series in Total Graph
		}

		/// <summary>
		/// Same as channel 1, but the merged-chart line is RenderableSeries[1].
		/// </summary>
		private void cbxCol2_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var comboBox = sender as System.Windows.Controls.ComboBox;

			cbxCol2.SelectedIndex = cbxPEMCol2.SelectedIndex = comboBox.SelectedIndex;

			Plot[1].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);	// Line Series
			Plot[1].RenderableSeries[1].SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);	// Triangle Marker Series
			scatterSeries2.PointMarker.Fill = scatterSeries2.SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);	// Scatter Series in Graph Attribute

			Plot[4].RenderableSeries[1].SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);	// Line Series
			mulScatter2.PointMarker.Fill = mulScatter2.SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);	// Scatter Series in Graph
		}

		/// <summary>
		/// Same as channel 1, but the merged-chart line is RenderableSeries[2].
		/// </summary>
		private void cbxCol3_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var comboBox = sender as System.Windows.Controls.ComboBox;

			cbxCol3.SelectedIndex = cbxPEMCol3.SelectedIndex = comboBox.SelectedIndex;

			Plot[2].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);	// Line Series
			Plot[2].RenderableSeries[1].SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);	// Triangle Marker Series
			scatterSeries3.PointMarker.Fill = scatterSeries3.SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);	// Scatter Series in Graph Attribute

			Plot[4].RenderableSeries[2].SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);	// Line Series
			mulScatter3.PointMarker.Fill = mulScatter3.SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);	// Scatter Series in Graph
		}

		/// <summary>
		/// Same as channel 1, but the merged-chart line is RenderableSeries[3].
		/// </summary>
		private void cbxCol4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var comboBox = sender as System.Windows.Controls.ComboBox;
			cbxCol4.SelectedIndex = cbxPEMCol4.SelectedIndex = comboBox.SelectedIndex;

			Plot[3].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);	// Line Series
			Plot[3].RenderableSeries[1].SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);	// Triangle Marker Series
			scatterSeries4.PointMarker.Fill = scatterSeries4.SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);	// Scatter Series in Graph Attribute

			Plot[4].RenderableSeries[3].SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);	// Line Series
			mulScatter4.PointMarker.Fill = mulScatter4.SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);	// Scatter Series in Graph
		}


		#endregion

		#region Trigger and Sampling Time Control Func

		public void cbxSelectTrigCont_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			Reload_SamplingTime();
		}

		/// <summary>
		/// Rebuilds the sampling-time list and x span for the selected trigger mode. Each branch
		/// clears the list first, so switching modes never mixes entries.
		/// </summary>
		private void Reload_SamplingTime()
		{
			String tempStr;

			// Edge Trigger Select
			if (cbxSelectTrigCont.SelectedIndex == (int)TriggerSamplingMode.Edge)
			{
				txtRangeX1.IsEnabled = false;
				// In Edge mode the range is locked to 256, 512 or 1024, and anything else falls
				// back to 256. The same value becomes NUMBUFFERFFT, which is why the FFT toggle
				// accepts only these sizes.
				if (txtRangeX1.tb.Text != "256" && txtRangeX1.tb.Text != "512" && txtRangeX1.tb.Text != "1024")
				{
					txtRangeX1.tb.Text = "256";
				}
				_xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);
				NUMBUFFERFFT = Convert.ToInt16(txtRangeX1.tb.Text);

				cbxSamplingTime.IsEnabled = true;
				gpBox2.IsEnabled = true;

				cbxSamplingTime.Items.Clear();

				// With nCycle 8 the list starts 0.125, 0.250 and 0.500, followed by 1.000 to
				// 32.000 in whole steps, 35 entries in total.
				tempStr = string.Format("{0:0.000} ms", 1.0 / nCycle);
				cbxSamplingTime.Items.Add(tempStr);		// index[0] = 1 / 8 msec

				tempStr = string.Format("{0:0.000} ms", 2.0 / nCycle);
				cbxSamplingTime.Items.Add(tempStr);		// index[1] = 2 / 8 msec

				tempStr = nCycle == 8 ? string.Format("{0:0.000} ms", 4.0 / nCycle) : string.Format("{0:0.000} ms", 3.0 / nCycle);
				cbxSamplingTime.Items.Add(tempStr);		// index[2] = 4 / 8 msec [122.88Mhz] or index[2] = 3 / 6 msec [125.0Mhz]

				for (int i = 1; i < 33; i++)	// ms - msec time
				{
					tempStr = string.Format("{0:0.000} ms", i);
					cbxSamplingTime.Items.Add(tempStr);		// index[3] = 1msec, ~ index[34] = 32 msec
				}
				// Index 4 is the second whole-number entry, 2.000.
				cbxSamplingTime.SelectedIndex = 4;		// 2msec
				
				// The span is the range times 0.002; for example, 256 gives 0.512.
				txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.002));	// x-Axis span msec

			}

			// Continous Trigger Select
			if (cbxSelectTrigCont.SelectedIndex == (int)TriggerSamplingMode.Continous)
			{
				txtRangeX1.IsEnabled = true;
				// The range is reset to 250 only while bInitStart is set; otherwise the user's
				// text is parsed as it is.
				if (bInitStart) txtRangeX1.tb.Text = "250";
				_xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);

				cbxSamplingTime.IsEnabled = true;
				gpBox2.IsEnabled = false;

				cbxSamplingTime.Items.Clear();
				// Adds 60 entries, 5.000 to 64.000, so index 15 is 20.000.
				for (int i = 5; i < 65; i++)	// ms - msec time
				{
					tempStr = string.Format("{0:0.000} ms", i);
					cbxSamplingTime.Items.Add(tempStr);
				}
				// Default = 20msec
				cbxSamplingTime.SelectedIndex = 15;

				// The span is the range times 0.02; for example, 250 gives 5.
				txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.02));	// x-Axis span msec
			}
		}

		/// <summary>
		/// A software source disables the edge, level and position inputs. A source value in the
		/// range from Digital0 up to but not including VTrig fixes the level at 0.5 and makes it
		/// read-only. Any other value makes the level editable again.
		/// </summary>
		private void cbxTriggerSource_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			ComboboxItem Item = (ComboboxItem)cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex];

			if (Item.Value == (int)TriggerSource.Software)
			{
				cbxTriggerEdge.IsEnabled = false;
				txTriggerLevel.IsEnabled = false;
				txtSetPositionTrigger.IsEnabled = false;
			}
			else
			{
				cbxTriggerEdge.IsEnabled = true;
				txTriggerLevel.IsEnabled = true;
				txtSetPositionTrigger.IsEnabled = true;

				if (Item.Value >= (int)TriggerSource.Digital0 && Item.Value < (int)TriggerSource.VTrig)
				{
					txTriggerLevel.tb.Text = "0.5";
					txTriggerLevel.tb.IsReadOnly = true;
				}
				else
				{
					txTriggerLevel.tb.IsReadOnly = false;
				}
			}
		}

		/// <summary>
		/// Applies the same level rule as the source handler, so changing the edge cannot leave a
		/// digital source with an editable level.
		/// </summary>
		private void cbxTriggerEdge_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			ComboboxItem source = (ComboboxItem)cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex];

			if (source.Value >= (int)TriggerSource.Digital0 && source.Value < (int)TriggerSource.VTrig)
			{
				txTriggerLevel.tb.Text = "0.5";
				txTriggerLevel.tb.IsReadOnly = true;
			}
			else
			{
				txTriggerLevel.tb.IsReadOnly = false;
			}
		}


		private void txTriggerLevel_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// When Enter key is pressed, an invalid trigger level is reset
			if (e.Key == System.Windows.Input.Key.Enter)
			{
				// Runs only when the text box's IsChanged check returns false.
				if (!this.txTriggerLevel.IsChanged())
				{
					txTriggerLevel.tb.Text = "0.0";
				}
			}
		}

		/// <summary>
		/// Enter either shows a data-type warning in the language given by ParserFile.Culture,
		/// falling back to English, or takes the new range and recomputes the time span.
		/// </summary>
		private void txtRangeX1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// When Enter key is pressed, calculate timespan
			if (e.Key == System.Windows.Input.Key.Enter)
			{
				if (!this.txtRangeX1.IsChanged())
				{
					switch (ParserFile.Culture)
					{
						case "ko-KR":   // Korean
							System.Windows.MessageBox.Show("데이터 타입 확인하십시오!");
							break;
						case "zh-CN":   // Chinese
							System.Windows.MessageBox.Show("请确认数据类型.!");
							break;
						default:   // English
							System.Windows.MessageBox.Show("Please check a data type!");
							break;
					}
				}
				else
				{
					// Updates _xRangePlot before CalcuateTimeSpan, which runs right after and may
					// depend on it.
					_xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);	

					CalcuateTimeSpan();
				}
			}
		}
	
		#endregion

	}
}
