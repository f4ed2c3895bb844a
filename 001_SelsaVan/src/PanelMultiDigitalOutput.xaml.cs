/*
 * Lets the user view and edit a drive's digital output settings for up to four axes (A to D) and
 * two common outputs, and force those outputs on or off. The table vectData lists the objects
 * involved. EnterPanel reads them all once and then starts a one-second timer that polls the force
 * states. Replies reach the panel through AddtoQueue, which drains the receive queue into
 * CheckFrameUsb; that method decodes each word into toggle buttons, combo boxes, radio buttons and
 * lamps. It also caches each word in OutputSetting or CommonOutputSetting. The click and selection
 * handlers edit the cached words bit by bit and write the whole word back, so the cache must be
 * filled by a read before edits are meaningful.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SelsaVan
{
	/// <summary>
	/// Interaction logic for PanelMultiDigitalOutput.xaml
	/// </summary>
	/// 
    public partial class PanelMultiDigitalOutput : System.Windows.Controls.UserControl, IPanel
	{
		/// <summary>
		/// Describes one drive object. Index and SubIdx address it, and Lenght is its size in bytes
		/// (1, 2 or 4). ReadParameters and OnTimedEvent use Lenght to pick the byte, word or
		/// double-word read; any other size sends nothing.
		/// </summary>
		struct _OBJECT_TUNNING_
		{
			public ushort Index;
			public byte SubIdx;
			public ushort Lenght;
		}	// _OBJECT_TUNNING;

		//Declare
		_OBJECT_TUNNING_[] vectData = new _OBJECT_TUNNING_[18];
		/// <summary>
		/// Holds the last known word of each axis output, in the order A1, A2, B1, B2, C1, C2, D1,
		/// D2. The handlers write slot 0 to vectData[0], slot 1 to [1], slot 2 to [4], slot 3 to
		/// [5], slot 4 to [6], slot 5 to [7], slot 6 to [8] and slot 7 to [9]. Bit 15 holds the
		/// toggle state and the low byte holds the selected signal.
		/// </summary>
		uint[] OutputSetting = new uint[8];
		/// <summary>
		/// Holds the last known words of the two common outputs. Bit 15 and the low byte mean the
		/// same as in OutputSetting. Bits 8-10 hold the cbxComSet selection and bit 11 holds the
		/// And/Or choice.
		/// </summary>
		uint[] CommonOutputSetting = new uint[2];
		/// <summary>
		/// This array is static, so every instance of the panel shares it, and each FillCombobox
		/// call replaces it.
		/// </summary>
		static String[] Digital_Output;
		/// <summary>
		/// Stays 0 until SetDriveFamily is called. It decides which rows are visible, which index
		/// layout vectData gets, and where the common outputs live.
		/// </summary>
		ushort nDrvFamily = 0;

		BaseProtocol msg = new BaseProtocol();

		/// <summary>
		/// Both stops of each brush use the same colour, so each brush fills evenly. Green marks a
		/// set lamp bit, and the "Red" brush paints gray for a clear bit.
		/// </summary>
		System.Windows.Media.LinearGradientBrush ColBrushGreen = new System.Windows.Media.LinearGradientBrush();
		System.Windows.Media.LinearGradientBrush ColBrushRed = new System.Windows.Media.LinearGradientBrush();
        /// <summary>
        /// The constructor replaces this instance with a new timer, so the 2000 ms interval given
        /// here never takes effect.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(2000);

		//flag check/uncheck
		bool Init_Comm_Panel = true;
		/// <summary>
		/// Init_Comm_Panel and Init_A_Panel to Init_D_Panel are all set again by EnterPanel. Each
		/// is cleared by the first subindex 2 reply of its force object. While a flag is set,
		/// subindex 1 replies copy force bits into that group's toggle buttons. The force-enable
		/// and force-output handlers for that group also send nothing, so programmatic updates do
		/// not echo back to the drive.
		/// </summary>
		bool Init_A_Panel = true;
		bool Init_B_Panel = true;
		bool Init_C_Panel = true;
		bool Init_D_Panel = true;

		/// <summary>
		/// This flag is static and shared by every instance. Selection handlers write only while it
		/// is true, which keeps FillCombobox from sending writes while it clears and refills the
		/// items.
		/// </summary>
		private static bool Flag_FillCmb = false;
        private bool isActive = false;
        /// <summary>
        /// Names the axis row shown when chkAllAxisVisible is unchecked; 0 to 3 select InGrid rows
        /// 3 to 6.
        /// </summary>
        private ushort selected_Axis = 0;
       

		/// <summary>
		/// Builds the default object table, clears the selections, disables the force buttons and
		/// prepares the lamp brushes and the poll timer. No reads are sent until EnterPanel.
		/// </summary>
		public PanelMultiDigitalOutput()
		{
			InitializeComponent();

			//Init inex
			for (int i = 0; i < vectData.Length - 1; i++)
			{
				// The loop stops one entry short, so entry 17 is not touched here. Entries 10 to
				// 17 are rebuilt below in any case.
				vectData[i] = new _OBJECT_TUNNING_();
				vectData[i].Lenght = 2;
				vectData[i].SubIdx = 0;
			}
			    // These defaults equal the layout SetIndexForDrive gives families 13 to 15.
			    vectData[0].Index = 0x2210; //8720
                vectData[1].Index = 0x2211; //8721
                vectData[2].Index = 0x2212; //8722
                vectData[3].Index = 0x2213; //8723
                vectData[4].Index = 0x2A10; //10768
                vectData[5].Index = 0x2A11; //10769
                vectData[6].Index = 0x3210; //12816
                vectData[7].Index = 0x3211; //12817
                vectData[8].Index = 0x3A10; //14864
                vectData[9].Index = 0x3A11; //14865
                // Entries 10 to 13 are subindex 1 of the four force objects and entries 14 to 17
                // are subindex 2 of the same objects. All of them are 4 bytes. OnTimedEvent polls
                // only 10 to 13.
                vectData[10] = new _OBJECT_TUNNING_();
                vectData[10].Index = 0x60FE; //24830
                vectData[10].SubIdx = 1;
                vectData[10].Lenght = 4;
                vectData[11] = new _OBJECT_TUNNING_();
                vectData[11].Index = 0x68FE; //26878
                vectData[11].SubIdx = 1;
                vectData[11].Lenght = 4;
                vectData[12] = new _OBJECT_TUNNING_();
                vectData[12].Index = 0x70FE; //28926
                vectData[12].SubIdx = 1;
                vectData[12].Lenght = 4;
                vectData[13] = new _OBJECT_TUNNING_();
                vectData[13].Index = 0x78FE; //30974
                vectData[13].SubIdx = 1;
                vectData[13].Lenght = 4;
                vectData[14] = new _OBJECT_TUNNING_();
                vectData[14].Index = 0x60FE; //24830
                vectData[14].SubIdx = 2;
                vectData[14].Lenght = 4;
                vectData[15] = new _OBJECT_TUNNING_();
                vectData[15].Index = 0x68FE; //26878
                vectData[15].SubIdx = 2;
                vectData[15].Lenght = 4;
                vectData[16] = new _OBJECT_TUNNING_();
                vectData[16].Index = 0x70FE; //28926
                vectData[16].SubIdx = 2;
                vectData[16].Lenght = 4;
                vectData[17] = new _OBJECT_TUNNING_();
                vectData[17].Index = 0x78FE; //30974
                vectData[17].SubIdx = 2;
                vectData[17].Lenght = 4;
			

			// Init combobox
			cbxComSig1.SelectedIndex = cbxComSig2.SelectedIndex = 0;
			cbxComSet1.SelectedIndex = cbxComSet2.SelectedIndex = 0;
			cbxASig1.SelectedIndex = cbxASig2.SelectedIndex = 0;
			cbxBSig1.SelectedIndex = cbxBSig2.SelectedIndex = 0;
			cbxCSig1.SelectedIndex = cbxCSig2.SelectedIndex = 0;
			cbxDSig1.SelectedIndex = cbxDSig2.SelectedIndex = 0;

			//Check Force Enable
			chkForceEnComm.IsChecked = chkForceEnA.IsChecked = chkForceEnB.IsChecked = chkForceEnC.IsChecked = chkForceEnD.IsChecked = false;
			// The force buttons stay disabled until their group's force-enable checkbox is
			// checked.
			btnComForceS1.IsEnabled = btnComForceS2.IsEnabled = btnAForceS1.IsEnabled = btnAForceS2.IsEnabled = btnBForceS1.IsEnabled = btnBForceS2.IsEnabled = btnCForceS1.IsEnabled = btnCForceS2.IsEnabled = btnDForceS1.IsEnabled = btnDForceS2.IsEnabled = false;

			ColBrushGreen.StartPoint = new System.Windows.Point(0, 0);
			ColBrushGreen.EndPoint = new System.Windows.Point(1, 1);
			ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.0));
			ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));

			ColBrushRed.StartPoint = new System.Windows.Point(0, 0);
			ColBrushRed.EndPoint = new System.Windows.Point(1, 1);
			ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.0));
			ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.3));

            // The poll runs every 1000 ms once EnableTimer starts it.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            timerReadPos.Enabled = false;
		}

		/// <summary>
		/// Queues the frame and then immediately drains the whole receive queue, so every decoded
		/// value reaches the controls on the caller's thread. WPF only allows that from the thread
		/// that owns the controls.
		/// </summary>
		public void AddtoQueue(FRAMEUSB fr)
		{
			msg.AddtoQueue(fr);
			UpdateChartData();
		}
		/// <summary>
		/// Pops frames under msg.lockObj until the queue is empty and hands each one to
		/// CheckFrameUsb, in arrival order.
		/// </summary>
		private void UpdateChartData()
		{
			lock (msg.lockObj)
			{
				while (msg.queueRcvReq.nCount() > 0)
				{
					CheckFrameUsb(msg.queueRcvReq.DeToQueue());                  
				}
			}
		}

		public void ClearQueue()
		{
			msg.ClearAllQueue();
		}

		public FRAMEUSB DeQueueData()
		{
			return msg.DeQueueData();
		}

		/// <summary>
		/// Refills the combo boxes, re-arms all five init flags and requests every listed object,
		/// then starts polling. The replies arrive later through AddtoQueue, so the controls and
		/// flags change after this method returns.
		/// </summary>
		public void EnterPanel()
		{
			Flag_FillCmb = false;
			FillCombobox();

			//Init variable
			Init_Comm_Panel = true;
			Init_A_Panel = true;
			Init_B_Panel = true;
			Init_C_Panel = true;
			Init_D_Panel = true;

			ReadParameters();
			Flag_FillCmb = true;

            EnableTimer();

            isActive = true;
		}

		/// <summary>
		/// Stops the poll only; frames already queued in msg stay there.
		/// </summary>
		public void ExitPanel()
		{
            isActive = false;
            DisableTimer();
		}

		public int GetNumberSendFrame()
		{
			return msg.GetNumberSendFrame();
		}

		/// <summary>
		/// Scans every entry, so 0x60FE matches through either of its two subindex entries.
		/// </summary>
		public bool isObjectListed(ushort index)
		{
			for (int i = 0; i < vectData.Length; i++)
			{
                if (index == vectData[i].Index)
                    return true;
			}
			return false;
		}

		public bool isPanelActive()
		{
			return isActive;
		}

		/// <summary>
		/// Shows the axis label in parentheses and rebuilds the visible rows. The new axis matters
		/// only while chkAllAxisVisible is unchecked.
		/// </summary>
		public void SetDriveAxis(ushort numAxis, string Axis)
		{
			lblAxis.Content = "(" + Axis + ")";
			selected_Axis = numAxis;
			//set display for drive
			SetVisiableForDrive(nDrvFamily);
		}

		/// <summary>
		/// Because ReadParameters and the write handlers take their indexes from vectData, calling
		/// this before EnterPanel decides which objects are read. A family outside 13 to 18 leaves
		/// the table as it was.
		/// </summary>
		public void SetDriveFamily(ushort drvType)
		{
			nDrvFamily = drvType;
			//set display for drive
			SetVisiableForDrive(nDrvFamily);
			SetIndexForDrive(nDrvFamily);
		}

		/// <summary>
		/// Sends the full set of reads again; the replies refresh the controls through AddtoQueue.
		/// </summary>
		public void ShowCmdPanel()
		{
			ReadParameters();
		}

		public void StopCommandAndHidePanel()
		{
		}

		//------------------------------------------------------------------------
		// Received frames
		public void CheckFrameUsb(FRAMEUSB frame)
		{
			// The frame carries index and data byte-swapped, so they are swapped with msg.SWAP16
			// or SWAP32 before use. Indexes that are not listed below are ignored.
			ushort index = msg.SWAP16(frame.sd.Index);
			byte subIndex = frame.sd.SubIndex;
			uint dValue = 0;

			switch (index)
			{
				case 0x2210:
					ShowAxisOutput(0, btASig1, cbxASig1, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x2211:
					// For families 16 to 18, 0x2211 is the first common output, not axis A's
					// second output.
					if (IsCompactOutputDrive())
						ShowCommonOutput(0, btComSig1, rdAnd1, rdOr1, cbxComSig1, cbxComSet1, msg.SWAP16(frame.sd.DataWord));
					else
						ShowAxisOutput(1, btASig2, cbxASig2, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x2212:
					// For families 16 to 18, 0x2212 is the second common output. For the others it
					// is the first one, and 0x2213 is the second.
					if (IsCompactOutputDrive())
						ShowCommonOutput(1, btComSig2, rdAnd2, rdOr2, cbxComSig2, cbxComSet2, msg.SWAP16(frame.sd.DataWord));
					else
						ShowCommonOutput(0, btComSig1, rdAnd1, rdOr1, cbxComSig1, cbxComSet1, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x2213:
					ShowCommonOutput(1, btComSig2, rdAnd2, rdOr2, cbxComSig2, cbxComSet2, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x2A10:
					ShowAxisOutput(2, btBSig1, cbxBSig1, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x2A11:
					ShowAxisOutput(3, btBSig2, cbxBSig2, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x3210:
					ShowAxisOutput(4, btCSig1, cbxCSig1, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x3211:
					ShowAxisOutput(5, btCSig2, cbxCSig2, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x3A10:
					ShowAxisOutput(6, btDSig1, cbxDSig1, msg.SWAP16(frame.sd.DataWord));
					break;

				case 0x3A11:
					ShowAxisOutput(7, btDSig2, cbxDSig2, msg.SWAP16(frame.sd.DataWord));
					break;

				// One object carries both axis A and the common outputs. Bits 16-19 hold force
				// requests for A S1, A S2, Com S1 and Com S2, and bits 24-27 hold their lamp
				// states.
				case 0x60FE:
					if (subIndex == 1)
					{
						dValue = msg.SWAP32(frame.sd.DataDWord);
						if (Init_Comm_Panel)
						{
							// Example: dValue 0x01050000 checks btnAForceS1 (0x10000) and
							// btnComForceS1 (0x40000), turns clAS1 green (0x1000000) and paints
							// the other three lamps gray.
							btnAForceS1.IsChecked = (dValue & 0x10000) != 0;
							btnAForceS2.IsChecked = (dValue & 0x20000) != 0;
							btnComForceS1.IsChecked = (dValue & 0x40000) != 0;
							btnComForceS2.IsChecked = (dValue & 0x80000) != 0;
						}
						// Lamps update on every subindex 1 reply, including the timer polls,
						// whether or not the init flags are set.
						clAS1.Fill = (dValue & 0x1000000) != 0 ? ColBrushGreen : ColBrushRed;
						clAS2.Fill = (dValue & 0x2000000) != 0 ? ColBrushGreen : ColBrushRed;
						clCommS1.Fill = (dValue & 0x4000000) != 0 ? ColBrushGreen : ColBrushRed;
						clCommS2.Fill = (dValue & 0x8000000) != 0 ? ColBrushGreen : ColBrushRed;
					}
					else if (subIndex == 2 && (Init_Comm_Panel || Init_A_Panel))
					{
						// Example: 0xF0000 gives (0xC0000)>>16 = 12 and (0x30000)>>16 = 3, so both
						// checkboxes are checked. 0x40000 gives 4, so neither is checked, because
						// both bits of a pair must be set.
						dValue = msg.SWAP32(frame.sd.DataDWord);
						chkForceEnComm.IsChecked = ((dValue & 0xC0000) >> 16) == 12;
						chkForceEnA.IsChecked = ((dValue & 0x30000) >> 16) == 3;
						// Both flags clear on the same reply, so the enable handlers below start
						// writing only after the drive's state has been shown.
						Init_Comm_Panel = false;
						Init_A_Panel = false;
					}
					break;

				case 0x68FE:
					// Axes B, C and D each have their own force object with two outputs, so one
					// helper serves all three.
					ShowAxisForce(frame, subIndex, ref Init_B_Panel, btnBForceS1, btnBForceS2, chkForceEnB, clBS1, clBS2);
					break;

				case 0x70FE:
					ShowAxisForce(frame, subIndex, ref Init_C_Panel, btnCForceS1, btnCForceS2, chkForceEnC, clCS1, clCS2);
					break;

				case 0x78FE:
					ShowAxisForce(frame, subIndex, ref Init_D_Panel, btnDForceS1, btnDForceS2, chkForceEnD, clDS1, clDS2);
					break;
			}
		}

		/// <summary>
		/// Caches the word before changing the combo box. A selection handler fired by that change
		/// then rebuilds the same word from the cache. Example: 0x8005 checks the toggle and
		/// selects item 5.
		/// </summary>
		private void ShowAxisOutput(int slot, ToggleButton btnSig, ComboBox cbxSig, ushort data)
		{
			OutputSetting[slot] = data;
			btnSig.IsChecked = (OutputSetting[slot] & 0x8000) == 0x8000;
			cbxSig.SelectedIndex = (int)OutputSetting[slot] & 0xFF;
		}

		/// <summary>
		/// Example: 0x8A03 checks the toggle, sets And because bit 11 (0x800) is set, selects
		/// signal 3, and selects setting (0x8A03 &amp; 0x700) &gt;&gt; 8 = 2.
		/// </summary>
		private void ShowCommonOutput(int slot, ToggleButton btnSig, RadioButton rdAnd, RadioButton rdOr, ComboBox cbxSig, ComboBox cbxSet, ushort data)
		{
			CommonOutputSetting[slot] = data;
			btnSig.IsChecked = (CommonOutputSetting[slot] & 0x8000) == 0x8000;
			if ((CommonOutputSetting[slot] & 0x800) == 0x800)
			{
				rdAnd.IsChecked = true;
			}
			else
			{
				rdOr.IsChecked = true;
			}
			cbxSig.SelectedIndex = (int)CommonOutputSetting[slot] & 0xFF;
			cbxSet.SelectedIndex = ((int)CommonOutputSetting[slot] & 0x700) >> 8;
		}

		/// <summary>
		/// Works like the 0x60FE case for a single axis. initPanel is passed by ref, so clearing it
		/// clears the caller's own Init flag.
		/// </summary>
		private void ShowAxisForce(FRAMEUSB frame, byte subIndex, ref bool initPanel, ToggleButton btnForceS1, ToggleButton btnForceS2, CheckBox chkForceEn, System.Windows.Shapes.Rectangle lampS1, System.Windows.Shapes.Rectangle lampS2)
		{
			uint dValue;

			if (subIndex == 1)
			{
				dValue = msg.SWAP32(frame.sd.DataDWord);
				if (initPanel)
				{
					btnForceS1.IsChecked = (dValue & 0x10000) != 0;
					btnForceS2.IsChecked = (dValue & 0x20000) != 0;
				}
				lampS1.Fill = (dValue & 0x1000000) != 0 ? ColBrushGreen : ColBrushRed;
				lampS2.Fill = (dValue & 0x2000000) != 0 ? ColBrushGreen : ColBrushRed;
			}
			else if (subIndex == 2 && initPanel)
			{
				dValue = msg.SWAP32(frame.sd.DataDWord);
				// The force-enable checkbox is checked only when all four bits 16-19 are set, so
				// 0xF0000 checks it and 0x30000 does not.
				chkForceEn.IsChecked = ((dValue & 0xF0000) >> 16) == 15;
				initPanel = false;
			}
		}

		/// <summary>
		/// Only sends read requests; nothing here waits for or decodes the replies.
		/// </summary>
		private void ReadParameters()
		{
			for (int i = 0; i < vectData.Length; i++)
			{
				// Families 16 to 18 zero the entries they lack, so those entries send no read.
				if (vectData[i].Index == 0)
					continue;

				if (vectData[i].Lenght == 1)
					msg.FixedReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
				else if (vectData[i].Lenght == 2)
					msg.FixedReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
				else if (vectData[i].Lenght == 4)
					msg.fixedReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
			}
		}

		// Drives whose common outputs follow the first axis output
		private bool IsCompactOutputDrive()
		{
			return nDrvFamily == 16 || nDrvFamily == 17 || nDrvFamily == 18;
		}

		/// <summary>
		/// Example: for families 16 to 18, output 0 uses vectData[1] (0x2211) and output 1 uses
		/// vectData[2] (0x2212). For other families they use vectData[2] (0x2212) and vectData[3]
		/// (0x2213), which matches how CheckFrameUsb routes the replies.
		/// </summary>
		private ushort CommonOutputIndex(int output)
		{
			if (IsCompactOutputDrive())
				return vectData[1 + output].Index;
			return vectData[2 + output].Index;
		}

		// IPanel's form: the rows of the panel's own drive family.
		public void SetVisiableForDrive()
		{
			SetVisiableForDrive(nDrvFamily);
		}

		/// <summary>
		/// The switch reads the nDrvFamily field, not drvType, so callers change the layout by
		/// calling SetDriveFamily first.
		/// </summary>
		public void SetVisiableForDrive(ushort drvType)
		{
			// Every axis row is collapsed first, so only the rows the branches below reopen stay
			// visible.
			setVisibleAxis(0, false);
			setVisibleAxis(1, false);
			setVisibleAxis(2, false);
			setVisibleAxis(3, false);

			if (chkAllAxisVisible.IsChecked == true)
			{
				// Family 16 shows one axis, 13 and 17 show two, 14 and 18 show three, and 15 shows
				// four. Any other family shows none.
				switch (nDrvFamily)
				{
					case 16:
						setVisibleAxis(0, true);
						break;

					case 13:
					case 17:
						setVisibleAxis(0, true);
						setVisibleAxis(1, true);
						break;

					case 14:
					case 18:
						setVisibleAxis(0, true);
						setVisibleAxis(1, true);
						setVisibleAxis(2, true);
						break;

					case 15:
						setVisibleAxis(0, true);
						setVisibleAxis(1, true);
						setVisibleAxis(2, true);
						setVisibleAxis(3, true);
						break;
				}
			}
			else{
				// The row-3 setting from setVisibleOutput is applied only on this branch, so the
				// all-axis view keeps whatever row heights were set last.
				setVisibleAxis(selected_Axis, true);

				//drive definition outputs
				setVisibleOutput(nDrvFamily);
			}
		}

		/// <summary>
		/// Families 16 to 18 collapse row 3 of the A, B and C grids. Every other value gives it 24
		/// units of height.
		/// </summary>
		private void setVisibleOutput(ushort drive)
		{
			switch (drive)
			{
				case 16:
				case 17:
				case 18:
					AGrid.RowDefinitions[3].Height = new System.Windows.GridLength(0);
					BGrid.RowDefinitions[3].Height = new System.Windows.GridLength(0);
					CGrid.RowDefinitions[3].Height = new System.Windows.GridLength(0);
					break;

				default:
					AGrid.RowDefinitions[3].Height = new System.Windows.GridLength(24);
					BGrid.RowDefinitions[3].Height = new System.Windows.GridLength(24);
					CGrid.RowDefinitions[3].Height = new System.Windows.GridLength(24);
					break;
			}
		}

		/// <summary>
		/// Axis 0 to 3 maps to InGrid rows 3 to 6. A value above 3 runs past the row collection.
		/// </summary>
		private void setVisibleAxis(int sel_axis, Boolean bvis)
		{
			if (bvis == true)
			{
				InGrid.RowDefinitions[(sel_axis+3)].Height = new System.Windows.GridLength(106);
			}
			else
			{
				InGrid.RowDefinitions[(sel_axis + 3)].Height = new System.Windows.GridLength(0);
			}
		}

		/// <summary>
		/// All ten signal combo boxes receive the same 12 strings, so a cached low byte of 0 to 11
		/// selects a valid item.
		/// </summary>
		private void FillCombobox()
		{
			Flag_FillCmb = false;
			// Clearing may raise selection changes with index -1; the cleared flag and the >= 0
			// checks keep them from writing.
			ClearComboBoxItems();

			// Get Digital Output
			Digital_Output = new String[12];
			// Array.Copy throws if Drive_Output.L7NH holds fewer than 12 strings.
			Array.Copy(Drive_Output.L7NH, Digital_Output, 12);
			foreach (String line in Digital_Output)
			{
				// Combobox common input
				cbxComSig1.Items.Add(line);
				cbxComSig2.Items.Add(line);

				// Combobox Axis A input
				cbxASig1.Items.Add(line);
				cbxASig2.Items.Add(line);

				// Combobox Axis B input
				cbxBSig1.Items.Add(line);
				cbxBSig2.Items.Add(line);

				// Combobox Axis C input
				cbxCSig1.Items.Add(line);
				cbxCSig2.Items.Add(line);

				// Combobox Axis D input
				cbxDSig1.Items.Add(line);
				cbxDSig2.Items.Add(line);
			}
			Flag_FillCmb = true;
		}

		private void ClearComboBoxItems()
		{
			cbxComSig1.Items.Clear();
			cbxComSig2.Items.Clear();
			cbxASig1.Items.Clear();
			cbxASig2.Items.Clear();
			cbxBSig1.Items.Clear();
			cbxBSig2.Items.Clear();
			cbxCSig1.Items.Clear();
			cbxCSig2.Items.Clear();
			cbxDSig1.Items.Clear();
			cbxDSig2.Items.Clear();
		}

		/// <summary>
		/// Families 13 to 15 get the full ten-object layout. Families 16 to 18 keep only 0x2210,
		/// 0x2211, 0x2212, 0x2A10 and 0x3210 and zero the rest. Other values change nothing.
		/// </summary>
		private void SetIndexForDrive(ushort nDrv)
		{
			switch (nDrv)
			{
				case 13:
				case 14:
				case 15:
					vectData[0].Index = 0x2210; 
			        vectData[1].Index = 0x2211; 
			        vectData[2].Index = 0x2212; 
			        vectData[3].Index = 0x2213; 
			        vectData[4].Index = 0x2A10; 
			        vectData[5].Index = 0x2A11; 
			        vectData[6].Index = 0x3210; 
			        vectData[7].Index = 0x3211; 
			        vectData[8].Index = 0x3A10; 
			        vectData[9].Index = 0x3A11; 
					break;

				case 16:
				case 17:
				case 18:
					vectData[0].Index = 0x2210; 
			        vectData[1].Index = 0x2211; 
			        vectData[2].Index = 0x2212; 
			        vectData[3].Index = 0x0000;
			        vectData[4].Index = 0x2A10; 
			        vectData[5].Index = 0x0000;
			        vectData[6].Index = 0x3210; 
			        vectData[7].Index = 0x0000;
			        vectData[8].Index = 0x0000;
			        vectData[9].Index = 0x0000;
					break;
			}
		}


		/// <summary>
		/// Both checkbox events rebuild the layout, since the same method handles both views.
		/// </summary>
		private void chkAllAxisVisible_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			SetVisiableForDrive(nDrvFamily);
		}

		private void chkAllAxisVisible_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			SetVisiableForDrive(nDrvFamily);
		}

		//------------------------------------------------------------------------
		//Checked and Unchecked index for every 16bit

		//reset last bit 0-15
		uint ResetLastBit(uint value)
		{
			// The 0x7FFF mask clears bit 15, and any bits above 15 along with it.
			uint mask = 0X7FFF;

			return value & mask;
		}

		//Set last bit 0-15
		uint SetLastBit(uint value)
		{
			uint mask = 0X8000;

			return value | mask;
		}

		//reset bit 0-7 or 8-15
		uint ResetValue(uint value)
		{
			// Keeps the upper byte and clears the low byte, ready for SetValue to place the new
			// signal index there.
			uint mask = 0XFF00;

			return value & mask;
		}
		/// <summary>
		/// The param should fit in 8 bits; a larger value would spill into the upper bits.
		/// </summary>
		uint SetValue(uint value, uint param)
		{
			return value | param;
		}

		// Common output condition setting, bit 8-10
		uint ResetCommonSigValue(uint value)
		{
			// Clears bits 8-10 and keeps everything else. Example: 0x8B03 becomes 0x8803.
			uint mask = 0XF8FF;

			return value & mask;
		}
		uint SetCommonSigValue(uint value, uint param)
		{
			// In C#, << binds tighter than |, so param is shifted first. Example: param 2 adds
			// 0x200.
			return value | param << 8;
		}

		//Reset bit
		uint ResetBit(uint value, int bitpos)
		{
			// Example: bitpos 11 gives 2048 (0x800), the And/Or bit that ShowCommonOutput tests.
			uint num = (uint)Math.Pow(2.0, bitpos);
			uint mask = ~num;

			return value & mask;
		}

		//Set bit
		uint SetBit(uint value, int bitpos)
		{
			uint num = (uint)Math.Pow(2.0, bitpos);

			return value | num;
		}

		/// <summary>
		/// Click fires only on user input, so setting IsChecked in ShowAxisOutput does not resend
		/// the word.
		/// </summary>
		private void btASig1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (btASig1.IsChecked == true)
			{
				OutputSetting[0] = SetLastBit(OutputSetting[0]);
			}
			else
			{
				OutputSetting[0] = ResetLastBit(OutputSetting[0]);
			}
			msg.FixedWriteSdoWord(vectData[0].Index, 0, (ushort)OutputSetting[0]);
		}

		private void cbxASig1_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxASig1.SelectedIndex >= 0)
			{
				// Example: a cached 0x8005 with item 7 chosen becomes 0x8000 | 7 = 0x8007, which
				// keeps bit 15.
				OutputSetting[0] = ResetValue(OutputSetting[0]);
				OutputSetting[0] = SetValue(OutputSetting[0], (uint)cbxASig1.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[0].Index, 0, (ushort)OutputSetting[0]);
			}
		}

		/// <summary>
		/// Slot 1 is written to vectData[1]. For families 16 to 18, CheckFrameUsb routes that
		/// object's replies to common output 0 instead.
		/// </summary>
		private void btASig2_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (btASig2.IsChecked == true)
            {
                OutputSetting[1] = SetLastBit(OutputSetting[1]);
            }
            else
            {
                OutputSetting[1] = ResetLastBit(OutputSetting[1]);
            }
            msg.FixedWriteSdoWord(vectData[1].Index, 0, (ushort)OutputSetting[1]);
		}

		private void cbxASig2_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxASig2.SelectedIndex >= 0)
			{
				OutputSetting[1] = ResetValue(OutputSetting[1]);
				OutputSetting[1] = SetValue(OutputSetting[1], (uint)cbxASig2.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[1].Index, 0, (ushort)OutputSetting[1]);
			}
		}

		private void btBSig1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (btBSig1.IsChecked == true)
            {
                OutputSetting[2] = SetLastBit(OutputSetting[2]);
            }
            else
            {
                OutputSetting[2] = ResetLastBit(OutputSetting[2]);
            }
            // Axis B uses slot 2 but vectData[4], because entries 2 and 3 belong to the common
            // outputs.
            msg.FixedWriteSdoWord(vectData[4].Index, 0, (ushort)OutputSetting[2]);
		}

		private void cbxBSig1_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxBSig1.SelectedIndex >= 0)
			{
				OutputSetting[2] = ResetValue(OutputSetting[2]);
				OutputSetting[2] = SetValue(OutputSetting[2], (uint)cbxBSig1.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[4].Index, 0, (ushort)OutputSetting[2]);
			}
		}

		private void btBSig2_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (btBSig2.IsChecked == true)
			{
				OutputSetting[3] = SetLastBit(OutputSetting[3]);
			}
			else
			{
				OutputSetting[3] = ResetLastBit(OutputSetting[3]);
			}
			// For families 16 to 18, vectData[5] was zeroed by SetIndexForDrive.
			msg.FixedWriteSdoWord(vectData[5].Index, 0, (ushort)OutputSetting[3]);
		}

		private void cbxBSig2_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxBSig2.SelectedIndex >= 0)
			{
				OutputSetting[3] = ResetValue(OutputSetting[3]);
				OutputSetting[3] = SetValue(OutputSetting[3], (uint)cbxBSig2.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[5].Index, 0, (ushort)OutputSetting[3]);
			}
		}

		
		private void btCSig1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (btCSig1.IsChecked == true)
			{
				OutputSetting[4] = SetLastBit(OutputSetting[4]);
			}
			else
			{
				OutputSetting[4] = ResetLastBit(OutputSetting[4]);
			}
			// Axis C's first output uses slot 4 and vectData[6].
			msg.FixedWriteSdoWord(vectData[6].Index, 0, (ushort)OutputSetting[4]);
		}

		private void cbxCSig1_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxCSig1.SelectedIndex >= 0)
			{
				OutputSetting[4] = ResetValue(OutputSetting[4]);
				OutputSetting[4] = SetValue(OutputSetting[4], (uint)cbxCSig1.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[6].Index, 0, (ushort)OutputSetting[4]);
			}
		}

		private void btCSig2_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (btCSig2.IsChecked == true)
			{
				OutputSetting[5] = SetLastBit(OutputSetting[5]);
			}
			else
			{
				OutputSetting[5] = ResetLastBit(OutputSetting[5]);
			}
			msg.FixedWriteSdoWord(vectData[7].Index, 0, (ushort)OutputSetting[5]);
		}

		private void cbxCSig2_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxCSig2.SelectedIndex >= 0)
			{
				OutputSetting[5] = ResetValue(OutputSetting[5]);
				OutputSetting[5] = SetValue(OutputSetting[5], (uint)cbxCSig2.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[7].Index, 0, (ushort)OutputSetting[5]);
			}
		}

		private void btDSig1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (btDSig1.IsChecked == true)
			{
				OutputSetting[6] = SetLastBit(OutputSetting[6]);
			}
			else
			{
				OutputSetting[6] = ResetLastBit(OutputSetting[6]);
			}
			// Axis D uses slots 6 and 7 and vectData[8] and [9].
			msg.FixedWriteSdoWord(vectData[8].Index, 0, (ushort)OutputSetting[6]);
		}

		private void cbxDSig1_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxDSig1.SelectedIndex >= 0)
			{
				OutputSetting[6] = ResetValue(OutputSetting[6]);
				OutputSetting[6] = SetValue(OutputSetting[6], (uint)cbxDSig1.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[8].Index, 0, (ushort)OutputSetting[6]);
			}
		}

		private void btDSig2_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (btDSig2.IsChecked == true)
			{
				OutputSetting[7] = SetLastBit(OutputSetting[7]);
			}
			else
			{
				OutputSetting[7] = ResetLastBit(OutputSetting[7]);
			}
			msg.FixedWriteSdoWord(vectData[9].Index, 0, (ushort)OutputSetting[7]);
		}

		private void cbxDSig2_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxDSig2.SelectedIndex >= 0)
			{
				OutputSetting[7] = ResetValue(OutputSetting[7]);
				OutputSetting[7] = SetValue(OutputSetting[7], (uint)cbxDSig2.SelectedIndex);
				msg.FixedWriteSdoWord(vectData[9].Index, 0, (ushort)OutputSetting[7]);
			}
		}

		//------------------------------------------------------------------------
		//Checked and Unchecked index for every 16bit
		private void btComSig1_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (btComSig1.IsChecked == true)
            {
                CommonOutputSetting[0] = SetLastBit(CommonOutputSetting[0]);
            }
            else
            {
                CommonOutputSetting[0] = ResetLastBit(CommonOutputSetting[0]);
            }
            // The target index depends on the family at click time, through CommonOutputIndex.
            msg.FixedWriteSdoWord(CommonOutputIndex(0), 0, (ushort)CommonOutputSetting[0]);
		}

		private void cbxComSig1_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxComSig1.SelectedIndex >= 0)
			{
				CommonOutputSetting[0] = ResetValue(CommonOutputSetting[0]);
				CommonOutputSetting[0] = SetValue(CommonOutputSetting[0], (uint)cbxComSig1.SelectedIndex);
				msg.FixedWriteSdoWord(CommonOutputIndex(0), 0, (ushort)CommonOutputSetting[0]);
			}
		}

		private void cbxComSet1_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxComSet1.SelectedIndex >= 0)
			{
				// Example: a cached 0x8203 with setting 5 chosen becomes 0x8003 | 0x500 = 0x8503.
				CommonOutputSetting[0] = ResetCommonSigValue(CommonOutputSetting[0]);
				CommonOutputSetting[0] = SetCommonSigValue(CommonOutputSetting[0], (uint)cbxComSet1.SelectedIndex);
				msg.FixedWriteSdoWord(CommonOutputIndex(0), 0, (ushort)CommonOutputSetting[0]);
			}
		}

		/// <summary>
		/// If neither radio button is checked, bit 11 stays as it was, but the word is still
		/// written.
		/// </summary>
		private void Update_CommonLogic_1(object sender, System.Windows.RoutedEventArgs e)
		{
            //Common Logic1
            if (rdAnd1.IsChecked == true)
            {
                CommonOutputSetting[0] = SetBit(CommonOutputSetting[0], 11);
            }
            if (rdOr1.IsChecked == true)
            {
                CommonOutputSetting[0] = ResetBit(CommonOutputSetting[0], 11);
            }
            msg.FixedWriteSdoWord(CommonOutputIndex(0), 0, (ushort)CommonOutputSetting[0]);
		}

		private void btComSig2_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (btComSig2.IsChecked == true)
            {
                CommonOutputSetting[1] = SetLastBit(CommonOutputSetting[1]);
            }
            else
            {
                CommonOutputSetting[1] = ResetLastBit(CommonOutputSetting[1]);
            }
            msg.FixedWriteSdoWord(CommonOutputIndex(1), 0, (ushort)CommonOutputSetting[1]);
		}

		private void cbxComSig2_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxComSig2.SelectedIndex >= 0)
			{
				CommonOutputSetting[1] = ResetValue(CommonOutputSetting[1]);
				CommonOutputSetting[1] = SetValue(CommonOutputSetting[1], (uint)cbxComSig2.SelectedIndex);
				msg.FixedWriteSdoWord(CommonOutputIndex(1), 0, (ushort)CommonOutputSetting[1]);
			}
		}

		private void cbxComSet2_SelectionChanged(object sender, System.EventArgs e)
		{
			if (Flag_FillCmb == true && cbxComSet2.SelectedIndex >= 0)
			{
				CommonOutputSetting[1] = ResetCommonSigValue(CommonOutputSetting[1]);
				CommonOutputSetting[1] = SetCommonSigValue(CommonOutputSetting[1], (uint)cbxComSet2.SelectedIndex);
				msg.FixedWriteSdoWord(CommonOutputIndex(1), 0, (ushort)CommonOutputSetting[1]);
			}
		}

		/// <summary>
		/// Handles common output 2 the same way, with the And/Or choice kept in bit 11.
		/// </summary>
		private void Update_CommonLogic_2(object sender, System.Windows.RoutedEventArgs e)
		{
            //Common Logic2
            if (rdAnd2.IsChecked == true)
            {
                CommonOutputSetting[1] = SetBit(CommonOutputSetting[1], 11);
            }
            if (rdOr2.IsChecked == true)
            {
                CommonOutputSetting[1] = ResetBit(CommonOutputSetting[1], 11);
            }
            msg.FixedWriteSdoWord(CommonOutputIndex(1), 0, (ushort)CommonOutputSetting[1]);
		}

        /// <summary>
        /// Polling starts from EnterPanel and stops in ExitPanel.
        /// </summary>
        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }


        private void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }
        /// <summary>
        /// Runs from i = 10 up to 18 - 4 = 13, so only subindex 1 of the four force objects is
        /// polled. The replies come back through AddtoQueue like any other read.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            for (int i = 10; i < ((vectData.Length) - 4); i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.FixedReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.FixedReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.fixedReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// Writes the pair bits for both groups sharing 0x60FE: both enabled gives 0xF0000, common
        /// only 0xC0000, A only 0x30000, and neither 0.
        /// </summary>
        private void chkForceEnComm_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnComForceS1.IsEnabled = btnComForceS2.IsEnabled = true;
            if (Init_Comm_Panel == false)
            {
                if (chkForceEnA.IsChecked == true)
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0xF0000);
                }
                else
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0xC0000);
                }
            }
        }

        /// <summary>
        /// Clears the common pair (bits 18-19) and keeps axis A's pair when its box is checked.
        /// </summary>
        private void chkForceEnComm_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnComForceS1.IsEnabled = btnComForceS2.IsEnabled = false;
            if (Init_Comm_Panel == false)
            {
                if (chkForceEnA.IsChecked == true)
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0x30000);
                }
                else
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0);
                }
            }
        }

        /// <summary>
        /// Mirrors chkForceEnComm_Checked and sets bits 16-17, keeping the common pair when
        /// chkForceEnComm is checked.
        /// </summary>
        private void chkForceEnA_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnAForceS1.IsEnabled = btnAForceS2.IsEnabled = true;
            if (Init_A_Panel == false)
            {
                if (chkForceEnComm.IsChecked == true)
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0xF0000);
                }
                else
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0x30000);
                }
            }
        }

        /// <summary>
        /// Clears bits 16-17 and keeps bits 18-19 when chkForceEnComm is checked.
        /// </summary>
        private void chkForceEnA_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnAForceS1.IsEnabled = btnAForceS2.IsEnabled = false;
            if (Init_A_Panel == false)
            {
                if (chkForceEnComm.IsChecked == true)
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0xC0000);
                }
                else
                {
                    msg.FixedWriteSdoDWord(0x60FE, 2, 0);
                }
            }
        }

        /// <summary>
        /// Axes B to D each own a force object, so enabling writes all four bits at once.
        /// </summary>
        private void chkForceEnB_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnBForceS1.IsEnabled = btnBForceS2.IsEnabled = true;
            if (Init_B_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x68FE, 2, 0xF0000);
            }
        }

        /// <summary>
        /// Writes 0, which clears every force-enable bit of the axis B object.
        /// </summary>
        private void chkForceEnB_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnBForceS1.IsEnabled = btnBForceS2.IsEnabled = false;
            if (Init_B_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x68FE, 2, 0);
            }
        }

        /// <summary>
        /// Enables the C force buttons and, once Init_C_Panel has cleared, sets all four bits in
        /// the 0x70FE object.
        /// </summary>
        private void chkForceEnC_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnCForceS1.IsEnabled = btnCForceS2.IsEnabled = true;
            if (Init_C_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x70FE, 2, 0xF0000);
            }
        }

        /// <summary>
        /// Disables the C force buttons and, once Init_C_Panel has cleared, writes 0 to the 0x70FE
        /// object.
        /// </summary>
        private void chkForceEnC_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnCForceS1.IsEnabled = btnCForceS2.IsEnabled = false;
            if (Init_C_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x70FE, 2, 0);
            }
        }

        /// <summary>
        /// Enables the D force buttons and, once Init_D_Panel has cleared, sets all four bits in
        /// the 0x78FE object.
        /// </summary>
        private void chkForceEnD_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            btnDForceS1.IsEnabled = btnDForceS2.IsEnabled = true;
            if (Init_D_Panel == false)
                msg.FixedWriteSdoDWord(0x78FE, 2, 0xF0000);
        }

        /// <summary>
        /// Both the button disabling and the write wait for Init_D_Panel to clear.
        /// </summary>
        private void chkForceEnD_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Init_D_Panel == false)
                btnDForceS1.IsEnabled = btnDForceS2.IsEnabled = false;

            if (Init_D_Panel == false)
                msg.FixedWriteSdoDWord(0x78FE, 2, 0);
        }

        #region EventForceOutput
        /// <summary>
        /// Builds the full force word for 0x60FE from all four toggles, so one change resends every
        /// bit. Example: A S1 and Com S2 on gives 0x10000 + 0x80000 = 0x90000.
        /// </summary>
        private void Update_ForceOutputA(object sender, System.Windows.RoutedEventArgs e)
        {
            uint dTmp = 0;

            if (btnAForceS1.IsChecked == true)
            {
                dTmp += 0x10000;
                // Labels update even while the init flags block the write, so programmatic changes
                // from CheckFrameUsb still refresh the text.
                btnAForceS1.Content = "ON";
            }
            else
            {
                btnAForceS1.Content = "OFF";
            }

            if (btnAForceS2.IsChecked == true)
            {
                dTmp += 0x20000;
                btnAForceS2.Content = "ON";
            }
            else
            {
                btnAForceS2.Content = "OFF";
            }

            if (btnComForceS1.IsChecked == true)
            {
                dTmp += 0x40000;
                btnComForceS1.Content = "ON";
            }
            else
            {
                btnComForceS1.Content = "OFF";
            }

            if (btnComForceS2.IsChecked == true)
            {
                dTmp += 0x80000;
                btnComForceS2.Content = "ON";
            }
            else
            {
                btnComForceS2.Content = "OFF";
            }

            // The word is written only after the subindex 2 reply has cleared both flags that
            // share this object.
            if (Init_Comm_Panel == false && Init_A_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x60FE, 1, dTmp);
            }
        }

        /// <summary>
        /// Same scheme for axis B, using bits 16 and 17 of 0x68FE.
        /// </summary>
        private void Update_ForceOutputB(object sender, System.Windows.RoutedEventArgs e)
        {
            uint dTmp = 0;

            if (btnBForceS1.IsChecked == true)
            {
                dTmp += 0x10000;
                btnBForceS1.Content = "ON";
            }
            else
            {
                btnBForceS1.Content = "OFF";
            }

            if (btnBForceS2.IsChecked == true)
            {
                dTmp += 0x20000;
                btnBForceS2.Content = "ON";
            }
            else
            {
                btnBForceS2.Content = "OFF";
            }

            if (Init_B_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x68FE, 1, dTmp);
            }
        }

        /// <summary>
        /// Same scheme for axis C, using bits 16 and 17 of 0x70FE.
        /// </summary>
        private void Update_ForceOutputC(object sender, System.Windows.RoutedEventArgs e)
        {
            uint dTmp = 0;

            if (btnCForceS1.IsChecked == true)
            {
                dTmp += 0x10000;
                btnCForceS1.Content = "ON";
            }
            else
            {
                btnCForceS1.Content = "OFF";
            }

            if (btnCForceS2.IsChecked == true)
            {
                dTmp += 0x20000;
                btnCForceS2.Content = "ON";
            }
            else
            {
                btnCForceS2.Content = "OFF";
            }

            if (Init_C_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x70FE, 1, dTmp);
            }
        }

        /// <summary>
        /// Same scheme for axis D, using bits 16 and 17 of 0x78FE.
        /// </summary>
        private void Update_ForceOutputD(object sender, System.Windows.RoutedEventArgs e)
        {
            uint dTmp = 0;

            if (btnDForceS1.IsChecked == true)
            {
                dTmp += 0x10000;
                btnDForceS1.Content = "ON";
            }
            else
            {
                btnDForceS1.Content = "OFF";
            }

            if (btnDForceS2.IsChecked == true)
            {
                dTmp += 0x20000;
                btnDForceS2.Content = "ON";
            }
            else
            {
                btnDForceS2.Content = "OFF";
            }

            if (Init_D_Panel == false)
            {
                msg.FixedWriteSdoDWord(0x78FE, 1, dTmp);
            }
        }
        #endregion

	}
}
