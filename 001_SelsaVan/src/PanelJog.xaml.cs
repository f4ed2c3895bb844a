/*
 * Runs a program-jog panel for a servo drive. The constructor sets up fourteen drive objects
 * (index, sub-index, byte length) and ties most of them to sliders and range-checked text boxes,
 * and each slider release or accepted key entry writes the new value through a single BaseProtocol
 * instance. Replies come in through AddtoQueue, which drains the protocol's receive queue under
 * its lock and passes each frame to CheckFrameUsb; there the index, with the axis offset masked
 * off, selects the control to refresh. EnterPanel reads every object and starts a 2-second timer
 * that polls feedback speed and position, and ExitPanel sends servo off and stops that timer. The
 * start, stop and servo on/off buttons send drive-move commands that share the program-jog code
 * and differ only in their argument.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Timers;
using System.Windows.Automation;
namespace SelsaVan
{
	/// <summary>
	/// Interaction logic for PanelJog.xaml
	/// </summary>
	public partial class PanelJog : UserControl,IPanel
	{
		/// <summary>
		/// Argument values sent with the PROGRAMJOG command code; the argument alone tells the
		/// drive which jog action to take.
		/// </summary>
		enum CommandArgProgramJog : ushort 
		{
			SERVO_ON = 1,
			SERVO_OFF = 2,
			START = 3,
			STOP = 4
		}

		/// <summary>
		/// Command code passed as the first argument of SendCmdDriveMov by every button handler on
		/// this panel.
		/// </summary>
		enum CommandJogCode : ushort
		{
			PROGRAMJOG = 0x02
		}
		
		private const int MAXSPEED	= 10000;

		/// <summary>
		/// Set by EnterPanel, cleared by ExitPanel and returned by isPanelActive.
		/// </summary>
		private bool isActive = false;

		/// <summary>
		/// One drive object: its index, sub-index and size in bytes. ReadParameters uses the size
		/// (1, 2 or 4) to choose the read call.
		/// </summary>
		private struct _OBJECT_TUNINNG_
		{
			public ushort	Index;
			public byte		SubIdx;
			public ushort	Lenght;
		};
				

		/// <summary>
		/// Filled in order by the constructor: 0–3 jog speeds, 4–7 jog times, 8 servo lock, 9
		/// feedback speed, 10 feedback position, 11–13 acceleration, deceleration and S-curve.
		/// </summary>
		private _OBJECT_TUNINNG_[]	vectData			= new _OBJECT_TUNINNG_[14];
		private BaseProtocol		msg					= new BaseProtocol();
		/// <summary>
		/// The constructor replaces this instance with a new timer before wiring its Elapsed
		/// handler.
		/// </summary>
		private System.Timers.Timer	timerReadPos		= new System.Timers.Timer(2000);

		/// <summary>
		/// Set by SetDriveFamily and used only by SetVisiableForDrive to pick which optional labels
		/// to show.
		/// </summary>
		private ushort	nDrvFamily	= 0;
		/// <summary>
		/// Axis offset in object indices, numAxis * 2048. Incoming and queried indices have these
		/// bits cleared, e.g. axis 1 gives 0x0800, and 0x2B04 &amp; ~0x0800 = 0x2304.
		/// </summary>
		private ushort	IdxOffset	= 0;

		public PanelJog()
		{
			InitializeComponent();	
			
			// Once enabled, the timer raises Elapsed on a thread-pool thread every 2000 ms. It
			// stays off until EnterPanel calls EnableTimer.
			timerReadPos = new System.Timers.Timer();
			timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);		
			timerReadPos.Interval = 2000;
			timerReadPos.Enabled = false;

			//Jog1Index
			trackSpeed1Bar.Minimum = -10000;
			// Speed sliders span -10000..10000, which fits a signed 16-bit value when the handlers
			// cast to short.
			trackSpeed1Bar.Maximum = 10000;
			trackSpeed1Bar.Value = 0;

			//Jog2Index
			trackSpeed2Bar.Minimum = -10000;
			trackSpeed2Bar.Maximum = 10000;
			trackSpeed2Bar.Value = 500;

			//Jog3Index
			trackSpeed3Bar.Minimum = -10000;
			trackSpeed3Bar.Maximum = 10000;
			trackSpeed3Bar.Value = 0;

			//Jog4Index
			trackSpeed4Bar.Minimum = -10000;
			trackSpeed4Bar.Maximum = 10000;
			trackSpeed4Bar.Value = -500;

			// Time sliders start at 0 because their values are sent as unsigned words.
			trackTime1.Minimum = 0;
			trackTime1.Maximum = 10000;
			trackTime1.Value = 500;

			trackTime2.Minimum = 0;
			trackTime2.Maximum = 10000;
			trackTime2.Value = 5000;

			trackTime3.Minimum = 0;
			trackTime3.Maximum = 10000;
			trackTime3.Value = 500;

			trackTime4.Minimum = 0;
			trackTime4.Maximum = 10000;
			trackTime4.Value = 5000;

			//CommandAcc
			trackAccTime.Minimum = 0;
			trackAccTime.Maximum = 10000;
			trackAccTime.Value = 200;
			//CommandDec
			trackDecTime.Minimum = 0;
			trackDecTime.Maximum = 10000;
			trackDecTime.Value = 200;
			//CommandSCurve
			trackSCurve.Minimum = 0;
			// The S-curve range is 0..1000, narrower than the other sliders, and the same limits
			// go to its text box below.
			trackSCurve.Maximum = 1000;

			trackSCurve.Value = 100;

			// The text boxes mirror the slider start values so both show the same number before
			// the drive replies to any read.
			txtSetAcc.tb.Text =Convert.ToString(trackAccTime.Value);
			txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
			txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);
			#region Set Range txt
			txtJog1.tb.Text =Convert.ToString(trackSpeed1Bar.Value);
			
			txtJog2.tb.Text = Convert.ToString(trackSpeed2Bar.Value);

			txtJog3.tb.Text = Convert.ToString(trackSpeed3Bar.Value);

			txtJog4.tb.Text = Convert.ToString(trackSpeed4Bar.Value);

            txtTime1.tb.Text = Convert.ToString(trackTime1.Value);
            txtTime2.tb.Text = Convert.ToString(trackTime2.Value);
            txtTime3.tb.Text = Convert.ToString(trackTime3.Value);
            txtTime4.tb.Text = Convert.ToString(trackTime4.Value);

			// Each SetRange call gives a text box its object's index, sub-index and slider limits.
			// The KeyDown handlers later read those back through Index, SubIdx and IsChanged.
			vectData[0] = new _OBJECT_TUNINNG_();
			vectData[0].Index = 0x2304;
			vectData[0].Lenght = 2;
			vectData[0].SubIdx = 0;
			txtJog1.SetRangeSWord(vectData[0].Index,vectData[0].SubIdx,(short)trackSpeed1Bar.Minimum, (short)trackSpeed1Bar.Maximum);

			vectData[1] = new _OBJECT_TUNINNG_();
			vectData[1].Index = 0x2305;
			vectData[1].Lenght = 2;
			vectData[1].SubIdx = 0;
			txtJog2.SetRangeSWord(vectData[1].Index, vectData[1].SubIdx, (short)trackSpeed2Bar.Minimum, (short)trackSpeed2Bar.Maximum);

			vectData[2] = new _OBJECT_TUNINNG_();
			vectData[2].Index = 0x2306;
			vectData[2].Lenght = 2;
			vectData[2].SubIdx = 0;
			txtJog3.SetRangeSWord(vectData[2].Index, vectData[2].SubIdx, (short)trackSpeed3Bar.Minimum, (short)trackSpeed3Bar.Maximum);

			vectData[3] = new _OBJECT_TUNINNG_();
			vectData[3].Index = 0x2307;
			vectData[3].Lenght = 2;
			vectData[3].SubIdx = 0;
			txtJog4.SetRangeSWord(vectData[3].Index, vectData[3].SubIdx, (short)trackSpeed4Bar.Minimum, (short)trackSpeed4Bar.Maximum);
				
			vectData[4] = new _OBJECT_TUNINNG_();
			vectData[4].Index = 0x2308;
			vectData[4].Lenght = 2;
			vectData[4].SubIdx = 0;
			txtTime1.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, (ushort)trackTime1.Minimum, (ushort)trackTime1.Maximum);

			vectData[5] = new _OBJECT_TUNINNG_();
			vectData[5].Index = 0x2309;
			vectData[5].Lenght = 2;
			vectData[5].SubIdx = 0;
			txtTime2.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, (ushort)trackTime2.Minimum, (ushort)trackTime2.Maximum);

			vectData[6] = new _OBJECT_TUNINNG_();
			vectData[6].Index = 0x230A;
			vectData[6].Lenght = 2;
			vectData[6].SubIdx = 0;
			txtTime3.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, (ushort)trackTime3.Minimum, (ushort)trackTime3.Maximum);

			vectData[7] = new _OBJECT_TUNINNG_();
			vectData[7].Index = 0x230B;
			vectData[7].Lenght = 2;
			vectData[7].SubIdx = 0;
			txtTime4.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, (ushort)trackTime4.Minimum, (ushort)trackTime4.Maximum);

			// Entries 8–10 have no text box. Servo lock is a checkbox, and speed and position
			// feedback are display-only fields filled by CheckFrameUsb.
			vectData[8] = new _OBJECT_TUNINNG_();
			vectData[8].Index = 0x2311;
			vectData[8].Lenght = 2;
			vectData[8].SubIdx = 0;

			vectData[9] = new _OBJECT_TUNINNG_();
			vectData[9].Index = 0x2600;
			vectData[9].Lenght = 2;
			vectData[9].SubIdx = 0;

			vectData[10] = new _OBJECT_TUNINNG_();
			vectData[10].Index = 0x6064;
			// Position is 4 bytes, so ReadParameters sends a double-word read for this entry.
			vectData[10].Lenght = 4;
			vectData[10].SubIdx = 0;

			vectData[11] = new _OBJECT_TUNINNG_();
			vectData[11].Index = 0x2301;
			vectData[11].Lenght = 2;
			vectData[11].SubIdx = 0;
			txtSetAcc.SetRangeWord(vectData[11].Index,vectData[11].SubIdx,(ushort)trackAccTime.Minimum,(ushort)trackAccTime.Maximum);

			vectData[12] = new _OBJECT_TUNINNG_();
			vectData[12].Index = 0x2302;
			vectData[12].Lenght = 2;
			vectData[12].SubIdx = 0;
			txtSetDec.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, (ushort)trackDecTime.Minimum, (ushort)trackDecTime.Maximum);

			vectData[13] = new _OBJECT_TUNINNG_();
			vectData[13].Index = 0x2303;
			vectData[13].Lenght = 2;
			vectData[13].SubIdx = 0;
			txtSetCurve.SetRangeWord(vectData[13].Index, vectData[13].SubIdx, (ushort)trackSCurve.Minimum, (ushort)trackSCurve.Maximum);
			#endregion
			// Picks note texts by culture; any value other than ko-KR or zh-CN falls through to
			// English.
			switch (ParserFile.Culture)
			{
				case "ko-KR":
					tbNote1.Text = MessageCollection.PTPNote1_kr;
					tbNote2.Text = MessageCollection.ManualJog_Note1_kr;
					break;
				case "zh-CN":
					tbNote1.Text = MessageCollection.PTPNote1_ch;
                    tbNote2.Text= MessageCollection.ManualJog_Note1_ch;
					break;
				case "en-US":
				default:
					tbNote1.Text = MessageCollection.PTPNote1_en;
                    tbNote2.Text = MessageCollection.ManualJog_Note1_en;
					break;
			}
			
		}

		/// <summary>
		/// Queues the two feedback reads only when fewer than two requests are waiting to be sent,
		/// so timer ticks don't keep stacking polls in the send queue.
		/// </summary>
		private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
		{
			if (msg.queueSendReq.nCount() < 2)
			{
				msg.ReadSdoDWord(vectData[9].Index, vectData[9].SubIdx);
				msg.ReadSdoDWord(vectData[10].Index, vectData[10].SubIdx);
			}
		}


		#region Group Jog
		private void trackSpeed1Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// The double cast keeps the sign bits: -500 becomes short -500, then ushort 0xFE0C,
			// the two's-complement word that is sent.
			msg.WriteSdoWord(vectData[0].Index, vectData[0].SubIdx, (ushort)(short)trackSpeed1Bar.Value);
			txtJog1.tb.Text = Convert.ToString(trackSpeed1Bar.Value);
		}

		private void trackSpeed2Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, (ushort)(short)trackSpeed2Bar.Value);
			txtJog2.tb.Text = Convert.ToString(trackSpeed2Bar.Value);
		}

		private void trackSpeed3Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[2].Index, vectData[2].SubIdx, (ushort)(short)trackSpeed3Bar.Value);
			txtJog3.tb.Text = Convert.ToString(trackSpeed3Bar.Value);
		}

		private void trackSpeed4Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[3].Index, vectData[3].SubIdx, (ushort)(short)trackSpeed4Bar.Value);
			txtJog4.tb.Text = Convert.ToString(trackSpeed4Bar.Value);
		}

		private void trackTime1_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Time sliders hold 0..10000, so the value converts to ushort directly.
			msg.WriteSdoWord(vectData[4].Index, vectData[4].SubIdx, (ushort)trackTime1.Value);
			txtTime1.tb.Text = Convert.ToString(trackTime1.Value);
		}

		private void trackTime2_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[5].Index, vectData[5].SubIdx, (ushort)trackTime2.Value);
			txtTime2.tb.Text = Convert.ToString(trackTime2.Value);
		}

		private void trackTime3_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[6].Index, vectData[6].SubIdx, (ushort)trackTime3.Value);
			txtTime3.tb.Text = Convert.ToString(trackTime3.Value);
		}

		private void trackTime4_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[7].Index, vectData[7].SubIdx, (ushort)trackTime4.Value);
			txtTime4.tb.Text = Convert.ToString(trackTime4.Value);
		}
		#endregion Group Jog

		#region Group CommandAcc,Dec,SCurve
		private void txtSetAcc_KeyDown(object sender, KeyEventArgs e)
		{
			// Only when IsChanged returns true is the value in oprVal written to the drive and
			// copied to the slider, so the two stay in step.
			if (txtSetAcc.IsChanged())
			{
				msg.WriteSdoWord(txtSetAcc.Index, txtSetAcc.SubIdx, txtSetAcc.oprVal.DATA16);
				trackAccTime.Value = (double)txtSetAcc.oprVal.DATA16;
			}
		}

		private void txtSetDec_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtSetDec.IsChanged())
			{
				msg.WriteSdoWord(txtSetDec.Index, txtSetDec.SubIdx, txtSetDec.oprVal.DATA16);
				trackDecTime.Value = (double)txtSetDec.oprVal.DATA16;
			}
		}

		private void txtSetCurve_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtSetCurve.IsChanged())
			{
				msg.WriteSdoWord(txtSetCurve.Index, txtSetCurve.SubIdx, txtSetCurve.oprVal.DATA16);
				trackSCurve.Value = (double)txtSetCurve.oprVal.DATA16;
			}
		}

		/// <summary>
		/// Writes once on mouse release rather than on every Value change while dragging, then
		/// updates the text box to match.
		/// </summary>
		private void trackAccTime_MouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[11].Index, vectData[11].SubIdx, (ushort)trackAccTime.Value);
			txtSetAcc.tb.Text = Convert.ToString(trackAccTime.Value);
		}

		private void trackDecTime_MouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[12].Index, vectData[12].SubIdx, (ushort)trackDecTime.Value);
			txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
		}

		private void trackSCurve_MouseUp(object sender, MouseButtonEventArgs e)
		{
			msg.WriteSdoWord(vectData[13].Index, vectData[13].SubIdx, (ushort)trackSCurve.Value);
			txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);
		}
		#endregion Group CommandAcc,Dec,SCurve

		#region Group Jog and Time
		private void txtJog1_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtJog1.IsChanged())
			{
				// Speeds go out as signed words from DATA16S; the slider then takes the same value
				// so both controls agree.
				msg.WriteSdoSWord(txtJog1.Index, txtJog1.SubIdx, txtJog1.oprVal.DATA16S);			
				trackSpeed1Bar.Value = (double)txtJog1.oprVal.DATA16S;
			}
		}

		private void txtJog2_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtJog2.IsChanged())
			{
				msg.WriteSdoSWord(txtJog2.Index, txtJog2.SubIdx, txtJog2.oprVal.DATA16S);
				trackSpeed2Bar.Value = (double)txtJog2.oprVal.DATA16S;
			}
		}

		private void txtJog3_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtJog3.IsChanged())
			{
				msg.WriteSdoSWord(txtJog3.Index, txtJog3.SubIdx, txtJog3.oprVal.DATA16S);
				trackSpeed3Bar.Value = (double)txtJog3.oprVal.DATA16S;
			}
		}

		private void txtJog4_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtJog4.IsChanged())
			{
				msg.WriteSdoSWord(txtJog4.Index, txtJog4.SubIdx, txtJog4.oprVal.DATA16S);
				trackSpeed4Bar.Value = (double)txtJog4.oprVal.DATA16S;
			}
		}

		private void txtTime1_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtTime1.IsChanged())
			{
				// Written as an unsigned word to the object stored in the text box, then mirrored
				// on the slider.
				msg.WriteSdoWord(txtTime1.Index, txtTime1.SubIdx, txtTime1.oprVal.DATA16);
				trackTime1.Value = (double)txtTime1.oprVal.DATA16S;
			}
		}
		private void txtTime2_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtTime2.IsChanged())
			{
				msg.WriteSdoWord(txtTime2.Index, txtTime2.SubIdx, txtTime2.oprVal.DATA16);
				trackTime2.Value = (double)txtTime2.oprVal.DATA16S;
			}
		}

		private void txtTime3_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtTime3.IsChanged())
			{
				msg.WriteSdoWord(txtTime3.Index, txtTime3.SubIdx, txtTime3.oprVal.DATA16);
				trackTime3.Value = (double)txtTime3.oprVal.DATA16S;
			}
		}

		private void txtTime4_KeyDown(object sender, KeyEventArgs e)
		{
			if (txtTime4.IsChanged())
			{
				msg.WriteSdoWord(txtTime4.Index, txtTime4.SubIdx, txtTime4.oprVal.DATA16);
				trackTime4.Value = (double)txtTime4.oprVal.DATA16S;
			}
		}
		#endregion Group Jog and Time		

		private void btStart_Click(object sender, RoutedEventArgs e)
		{
			// All four buttons send PROGRAMJOG; only the argument differs (START = 3 here).
			msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.START);
		}

		private void btStop_Click(object sender, RoutedEventArgs e)
		{
			msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.STOP);
		}

		private void btServoOn_Click(object sender, RoutedEventArgs e)
		{
			msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.SERVO_ON);
		}

		private void btServoOff_Click(object sender, RoutedEventArgs e)
		{
			ServoOff();
		}
		/// <summary>
		/// Shared by the Servo Off button and ExitPanel, so leaving the panel always sends servo
		/// off.
		/// </summary>
		private void ServoOff()
		{
			msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.SERVO_OFF);
		}
		private void btReadAll_Click(object sender, RoutedEventArgs e)
		{
			ReadParameters();
		}

		private void chkServoLock_Checked(object sender, RoutedEventArgs e)
		{
			// Servo lock is written as 1 when checked and 0 when unchecked, to object 0x2311.
			msg.WriteSdoWord(vectData[8].Index, vectData[8].SubIdx, 1);
		}

		private void chkServoLock_Unchecked(object sender, RoutedEventArgs e)
		{
			msg.WriteSdoWord(vectData[8].Index, vectData[8].SubIdx, 0);
		}

		/// <summary>
		/// Pass-throughs to the protocol object for the panel interface's queue handling.
		/// </summary>
		public FRAMEUSB DeQueueData()
		{
			return msg.DeQueueData();
		}

		/// <summary>
		/// After queueing the frame, UpdateChartData drains every frame waiting in the protocol's
		/// receive queue and applies it to the controls.
		/// </summary>
		public void						AddtoQueue(FRAMEUSB fr)
		{
			msg.AddtoQueue(fr);
			UpdateChartData();
		}

		public int						GetNumberSendFrame()
		{
			return msg.GetNumberSendFrame();
		}

		public void						CheckFrameUsb(FRAMEUSB frame)
		{
			// Multi-byte fields are byte-swapped, so index, length and data all pass through the
			// SWAP helpers before use.
			ushort	index	= msg.SWAP16(frame.sd.Index);
			byte	subIdx	= frame.sd.SubIndex;
			ushort	numBytes= msg.SWAP16(frame.sd.NumberofBytes);
			// Clears the axis-offset bits so one switch on base indices serves every axis.
			index &= (ushort)~IdxOffset;

			// Only frames whose ProtocolCtrl is 0 update controls; all others are ignored.
			if (frame.sd.ProtocolCtrl == 0)
			{
				switch (index)
				{
					// Jog speeds are signed 16-bit, so the value is taken from DataInt16 through
					// SWAPI16 and shown in both the text box and the slider.
					case 0x2304:
                        txtJog1.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						trackSpeed1Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
						break;

					case 0x2305:
						txtJog2.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						trackSpeed2Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
						break;

					case 0x2306:
						txtJog3.tb.Text =Convert.ToString( msg.SWAPI16(frame.sd.DataInt16));
						trackSpeed3Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
						break;

					case 0x2307:
						txtJog4.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
						trackSpeed4Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
						break;

					// Jog times are unsigned words taken from DataWord.
					case 0x2308:
						txtTime1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						trackTime1.Value = (double)msg.SWAP16(frame.sd.DataWord);
						break;

					case 0x2309:
						txtTime2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						trackTime2.Value = (double)msg.SWAP16(frame.sd.DataWord);
						break;

					case 0x230A:
						txtTime3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						trackTime3.Value = (double)msg.SWAP16(frame.sd.DataWord);
						break;

					case 0x230B:
						txtTime4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						trackTime4.Value = (double)msg.SWAP16(frame.sd.DataWord);
						break;

					// Any non-zero word checks the box and 0 unchecks it. A change in IsChecked
					// raises the Checked/Unchecked handler, which writes that state to 0x2311.
					case 0x2311:
						ushort value = msg.SWAP16(frame.sd.DataWord);
						if (value > 0)
						chkServoLock.IsChecked = true;
						else
						chkServoLock.IsChecked = false;
						break;


					// Feedback speed is a signed 16-bit value for display only; the timer re-reads
					// it every tick.
					case 0x2600:
						txtFeedbacSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));

						break;

					// Position is a signed 32-bit value, unswapped with SWAPI32.
					case 0x6064:
						txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
						break;

					// Acceleration, deceleration and S-curve replies update only the text boxes;
					// their sliders keep their current values.
					case 0x2301:
						txtSetAcc.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;

					case 0x2302:
						txtSetDec.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;

					case 0x2303:
						txtSetCurve.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
						break;
				}
			}
		}

		/// <summary>
		/// Sets Enabled and calls Start; either one alone would start the timer.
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
		/// Sends one read per entry in array order, choosing byte, word or double-word by Lenght.
		/// An entry with any other length is skipped, and replies come back through AddtoQueue.
		/// </summary>
		private void ReadParameters()
		{
			for (int i = 0; i < vectData.Length; ++i)
			{
				if (vectData[i].Lenght == 1)
					msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
				else if (vectData[i].Lenght == 2)
					msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
				else if (vectData[i].Lenght == 4)
					msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
			}
		}

		/// <summary>
		/// Holds the protocol's lockObj while draining, so code that locks the same object can't
		/// touch the queue mid-loop. Each frame goes to CheckFrameUsb in arrival order.
		/// </summary>
		private void UpdateChartData()
		{
			lock (msg.lockObj)
			{
				while (msg.queueRcvReq.nCount() > 0)
				{
					FRAMEUSB fread = msg.queueRcvReq.DeToQueue();
					CheckFrameUsb(fread);
				}
			}
		}

		/// <summary>
		/// Required by the panel interface; this panel does nothing here.
		/// </summary>
		public void StopCommandAndHidePanel()
		{
		}
		
		public void ShowCmdPanel()
		{
		}

		/// <summary>
		/// Order: visibility is refreshed, every parameter is read once, then polling starts.
		/// </summary>
		public void EnterPanel()
		{
			isActive = true;
			this.SetVisiableForDrive();
			ReadParameters();
			EnableTimer();
		}

		/// <summary>
		/// Servo off is sent before the polling timer is stopped.
		/// </summary>
		public void ExitPanel()
		{
			isActive = false;
			this.ServoOff();
			DisableTimer();
		}
		public bool isPanelActive()
		{
			return isActive;
		}
		public void ClearQueue()
		{
			msg.ClearAllQueue();
		}
		/// <summary>
		/// Returns true when the index, with the axis offset masked off as in CheckFrameUsb,
		/// matches any of the fourteen entries. For example, 0x6064 on any axis matches entry 10.
		/// </summary>
		public bool isObjectListed(ushort index)
		{
			index &= (ushort)~IdxOffset;

			for (int i = 0; i < vectData.Length; ++i)
			{
				if (index == vectData[i].Index)
					return true;
			}

			return false;
		}
		/// <summary>
		/// Stores the family and refreshes the labels right away.
		/// </summary>
		public void SetDriveFamily(ushort drvType)
		{
			nDrvFamily = drvType;
			SetVisiableForDrive();
		}

		/// <summary>
		/// Re-reads all parameters after the offset changes, so the panel shows values for the
		/// newly selected axis.
		/// </summary>
		public void SetDriveAxis(ushort numAxis, string Axis)
		{
			IdxOffset = (ushort)(numAxis * 2048);
			lblAxis.Content = "(" + Axis + ")";
			ReadParameters();
		}

		/// <summary>
		/// Selects all text on focus so typing replaces the value.
		/// </summary>
		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
		}


		/// <summary>
		/// Hides both optional items first, then shows the axis label for families 0x04 and
		/// 0x0D–0x0F, or possibly note 2 for 0x0C. Every other family leaves both hidden.
		/// </summary>
		public void SetVisiableForDrive()
		{
			lblAxis.Visibility = Visibility.Collapsed;
			tbNote2.Visibility = Visibility.Collapsed;
			switch (nDrvFamily)
			{
				case 0x04:
				case 0x0D:
				case 0x0E:
				case 0x0F:
					lblAxis.Visibility = Visibility.Visible;
					break;
				// Parses three characters from position 6 of the drive name; a value of 4 or less
				// shows note 2. For example, if those characters are "003", temp is 3 and the note
				// appears. Any parse error, including a name shorter than 9 characters, is
				// swallowed and the note stays hidden.
				case 0x0C:
					// set Note 2 
					ushort temp = 0;
                    if (ParserFile.DriveName != null)
                    {
                        try
                        {
                            temp = Convert.ToUInt16(ParserFile.DriveName.Substring(6, 3));
                            if (temp <= 4)
                                tbNote2.Visibility = Visibility.Visible;
                        }
                        catch { }
                    }
					break;
				
				default:
					break;
			}
		}
		#region CheckEnable
		/// <summary>
		/// Runs through Dispatcher.Invoke so the buttons are changed on the UI thread. It disables
		/// all four drive buttons when DriveEnable is true and SW_SVON is false, and enables them
		/// in every other case.
		/// </summary>
		private void CheckDriveEnabled()
		{
			this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
						delegate()
						{
							if (ParserFile.DriveEnable && !ParserFile.SW_SVON)
							{
								btStart.IsEnabled = btStop.IsEnabled = btServoOn.IsEnabled = btServoOff.IsEnabled = false;
							}
							else
							{
								btStart.IsEnabled = btStop.IsEnabled = btServoOn.IsEnabled = btServoOff.IsEnabled = true;
							}
						}
					));
		}
		#endregion
	}
}
