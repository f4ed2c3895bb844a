/*
 * Declares the fields and native bindings of a Windows Forms window that issues motion commands
 * through the MXP_SoftMotion library. The controls cover starting the kernel, servo power, reset,
 * homing, and absolute, relative, jog and three-point linear moves. They also show status readouts
 * for four axes and for parameter reads and writes. The signatures show a pairing: a ...Cmd
 * function takes an _In structure by reference, and a matching Get...OutParam function takes a
 * motion block index and fills an _Out structure, which the form keeps as reusable fields. The
 * constructor wires load and closing handlers and then builds the controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
	
namespace MXP_A5_VB2010
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container for non-visual components. Components added to it are disposed along with it,
		/// which matters for anything like the timer that must not outlive the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Command buttons for the kernel and for whole-axis actions. Their click handlers attach
		/// to these backing fields, so a renamed field breaks that wiring.
		/// </summary>
		private System.Windows.Forms.Button _Btn_InitKernel;
		private System.Windows.Forms.Button _Btn_ServoOn;
		private System.Windows.Forms.Button _Btn_ServoOff;
		private System.Windows.Forms.Button _Btn_Close;
		private System.Windows.Forms.Button _Btn_Reset;
		private System.Windows.Forms.Button _Btn_Home;
		private System.Windows.Forms.Button _Btn_LinearStop;
		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread. Any polling it drives shares that
		/// thread with the button clicks and runs between them, never alongside them.
		/// </summary>
		private System.Windows.Forms.Timer _Timer1;
		private System.Windows.Forms.GroupBox _groupBox1;
		/// <summary>
		/// Per-axis readout boxes. There is one set of status, velocity, position, torque, DI, DO,
		/// alarm and error boxes for each suffix M00 to M03, so adding an axis means adding a full
		/// set and its labels.
		/// </summary>
		private System.Windows.Forms.TextBox _ErrorID_M03;
		private System.Windows.Forms.TextBox _AlarmCode_M03;
		private System.Windows.Forms.TextBox _DO_M03;
		private System.Windows.Forms.TextBox _DI_M03;
		private System.Windows.Forms.TextBox _Torque_M03;
		private System.Windows.Forms.TextBox _Pos_M03;
		private System.Windows.Forms.TextBox _Vel_M03;
		private System.Windows.Forms.TextBox _Servo_Status_M03;
		private System.Windows.Forms.Label _label28;
		private System.Windows.Forms.TextBox _ErrorID_M02;
		private System.Windows.Forms.TextBox _AlarmCode_M02;
		private System.Windows.Forms.TextBox _DO_M02;
		private System.Windows.Forms.TextBox _DI_M02;
		private System.Windows.Forms.TextBox _Torque_M02;
		private System.Windows.Forms.TextBox _Pos_M02;
		private System.Windows.Forms.TextBox _Vel_M02;
		private System.Windows.Forms.TextBox _Servo_Status_M02;
		private System.Windows.Forms.Label _label27;
		private System.Windows.Forms.TextBox _ErrorID_M01;
		private System.Windows.Forms.TextBox _AlarmCode_M01;
		private System.Windows.Forms.TextBox _DO_M01;
		private System.Windows.Forms.TextBox _DI_M01;
		private System.Windows.Forms.TextBox _Torque_M01;
		private System.Windows.Forms.TextBox _Pos_M01;
		private System.Windows.Forms.TextBox _Vel_M01;
		private System.Windows.Forms.TextBox _Servo_Status_M01;
		private System.Windows.Forms.Label _label26;
		private System.Windows.Forms.Label _label25;
		private System.Windows.Forms.Label _label24;
		private System.Windows.Forms.Label _label23;
		private System.Windows.Forms.TextBox _ErrorID_M00;
		private System.Windows.Forms.Label _label22;
		private System.Windows.Forms.Label _label21;
		private System.Windows.Forms.Label _label20;
		private System.Windows.Forms.Label _label19;
		private System.Windows.Forms.Label _label18;
		private System.Windows.Forms.TextBox _AlarmCode_M00;
		private System.Windows.Forms.TextBox _DO_M00;
		private System.Windows.Forms.TextBox _DI_M00;
		private System.Windows.Forms.TextBox _Torque_M00;
		private System.Windows.Forms.TextBox _Pos_M00;
		private System.Windows.Forms.TextBox _Vel_M00;
		private System.Windows.Forms.TextBox _Servo_Status_M00;
		private System.Windows.Forms.Label _label7;
		private System.Windows.Forms.Label _label49;
		private System.Windows.Forms.GroupBox _groupBox4;
		/// <summary>
		/// Result flags of the last relative move (Done, Busy, Active, Aborted, Error, ErrorID).
		/// They mirror the members a Relative_Out can carry once MXP_GetMoveRelativeOutParam has
		/// filled it.
		/// </summary>
		private System.Windows.Forms.TextBox _REL_ErrorID;
		private System.Windows.Forms.Label _Label1;
		private System.Windows.Forms.TextBox _REL_Error;
		private System.Windows.Forms.Label _Label2;
		private System.Windows.Forms.TextBox _REL_Aborted;
		private System.Windows.Forms.Label _label45;
		private System.Windows.Forms.TextBox _REL_Active;
		private System.Windows.Forms.Label _label46;
		private System.Windows.Forms.TextBox _REL_Busy;
		private System.Windows.Forms.Label _label47;
		private System.Windows.Forms.TextBox _REL_Done;
		private System.Windows.Forms.Label _label48;
		/// <summary>
		/// The same six flags for the absolute move, filled from an Absolute_Out.
		/// </summary>
		private System.Windows.Forms.TextBox _ABS_ErrorID;
		private System.Windows.Forms.Label _label42;
		private System.Windows.Forms.TextBox _ABS_Error;
		private System.Windows.Forms.Label _label41;
		private System.Windows.Forms.TextBox _ABS_Aborted;
		private System.Windows.Forms.Label _label40;
		private System.Windows.Forms.TextBox _ABS_Active;
		private System.Windows.Forms.Label _label39;
		private System.Windows.Forms.TextBox _ABS_Busy;
		private System.Windows.Forms.Label _label38;
		private System.Windows.Forms.TextBox _ABS_Done;
		private System.Windows.Forms.Label _label37;
		private System.Windows.Forms.Button _Btn_Absolute;
		private System.Windows.Forms.Button _Btn_Relative;
		/// <summary>
		/// Free-text inputs for the relative and absolute moves. Text has to be parsed into the
		/// numeric members of the matching _In structure, so non-numeric input must be dealt with
		/// before the native call.
		/// </summary>
		private System.Windows.Forms.TextBox _Rel_Axis;
		private System.Windows.Forms.TextBox _Rel_Velocity;
		private System.Windows.Forms.TextBox _Rel_Position;
		private System.Windows.Forms.Label _label4;
		private System.Windows.Forms.Label _label5;
		private System.Windows.Forms.Label _label6;
		private System.Windows.Forms.TextBox _Abs_Axis;
		private System.Windows.Forms.TextBox _Abs_Velocity;
		private System.Windows.Forms.TextBox _Abs_Positon;
		private System.Windows.Forms.Label _label3;
		private System.Windows.Forms.Label _Label8;
		private System.Windows.Forms.Label _Label9;
		private System.Windows.Forms.GroupBox _groupBox2;
		private System.Windows.Forms.Label _label13;
		private System.Windows.Forms.Label _label12;
		private System.Windows.Forms.Label _label11;
		private System.Windows.Forms.Label _label10;
		private System.Windows.Forms.Label _Label14;
		private System.Windows.Forms.Label _Label15;
		/// <summary>
		/// Jog controls for axes M00 to M03. Each axis has a stop button and a plus and minus
		/// velocity button, while the velocity and deceleration text boxes are shared by all four.
		/// </summary>
		private System.Windows.Forms.Button _MC_STOP_M03;
		private System.Windows.Forms.Button _Btn_Velocity_Plus_M03;
		private System.Windows.Forms.Button _Btn_Velocity_Minus_M03;
		private System.Windows.Forms.Button _MC_STOP_M02;
		private System.Windows.Forms.Button _Btn_Velocity_Plus_M02;
		private System.Windows.Forms.Button _Btn_Velocity_Minus_M02;
		private System.Windows.Forms.Button _MC_STOP_M01;
		private System.Windows.Forms.Button _Btn_Velocity_Plus_M01;
		private System.Windows.Forms.Button _Btn_Velocity_Minus_M01;
		private System.Windows.Forms.Button _MC_STOP_M00;
		private System.Windows.Forms.TextBox _Jog_ADec;
		private System.Windows.Forms.TextBox _Jog_Velocity;
		private System.Windows.Forms.Button _Btn_Velocity_Plus_M00;
		private System.Windows.Forms.Button _Btn_Velocity_Minus_M00;
		private System.Windows.Forms.GroupBox _groupBox6;
		/// <summary>
		/// Linear-move setup: three waypoint rows, each with X, Y, Z, U and velocity boxes, a check
		/// box per row, and a repeat option for running the sequence again.
		/// </summary>
		private System.Windows.Forms.CheckBox _Linear_Check3;
		private System.Windows.Forms.CheckBox _Linear_Check2;
		private System.Windows.Forms.CheckBox _Linear_Check1;
		private System.Windows.Forms.CheckBox _Repeat_Check;
		private System.Windows.Forms.Button _LinearAbsoluteRun;
		private System.Windows.Forms.Label _label54;
		private System.Windows.Forms.TextBox _LIN_U1;
		private System.Windows.Forms.TextBox _LIN_U3;
		private System.Windows.Forms.TextBox _LIN_U2;
		private System.Windows.Forms.Label _label53;
		private System.Windows.Forms.Label _label52;
		private System.Windows.Forms.Label _label51;
		private System.Windows.Forms.Label _label50;
		private System.Windows.Forms.TextBox _LIN_Z1;
		private System.Windows.Forms.TextBox _LIN_Y1;
		private System.Windows.Forms.TextBox _LIN_X1;
		private System.Windows.Forms.TextBox _LIN_VEL1;
		private System.Windows.Forms.TextBox _LIN_Z3;
		private System.Windows.Forms.TextBox _LIN_Y3;
		private System.Windows.Forms.TextBox _LIN_X3;
		private System.Windows.Forms.TextBox _LIN_VEL3;
		private System.Windows.Forms.TextBox _LIN_Z2;
		private System.Windows.Forms.TextBox _LIN_Y2;
		private System.Windows.Forms.TextBox _LIN_X2;
		private System.Windows.Forms.TextBox _LIN_VEL2;
		private System.Windows.Forms.GroupBox _groupBox7;
		/// <summary>
		/// Per-axis limit and home readouts. There is one set of POT, HOME, NOT and read-status
		/// boxes for each suffix M00 to M03.
		/// </summary>
		private System.Windows.Forms.TextBox _POT_M03;
		private System.Windows.Forms.TextBox _HOME_M03;
		private System.Windows.Forms.TextBox _NOT_M03;
		private System.Windows.Forms.TextBox _Readstatus_M03;
		private System.Windows.Forms.Label _label29;
		private System.Windows.Forms.TextBox _POT_M02;
		private System.Windows.Forms.TextBox _HOME_M02;
		private System.Windows.Forms.TextBox _NOT_M02;
		private System.Windows.Forms.TextBox _Readstatus_M02;
		private System.Windows.Forms.Label _label30;
		private System.Windows.Forms.TextBox _POT_M01;
		private System.Windows.Forms.TextBox _HOME_M01;
		private System.Windows.Forms.TextBox _NOT_M01;
		private System.Windows.Forms.TextBox _Readstatus_M01;
		private System.Windows.Forms.Label _label31;
		private System.Windows.Forms.Label _label32;
		private System.Windows.Forms.Label _label33;
		private System.Windows.Forms.Label _label34;
		private System.Windows.Forms.Label _label35;
		private System.Windows.Forms.TextBox _POT_M00;
		private System.Windows.Forms.TextBox _HOME_M00;
		private System.Windows.Forms.TextBox _NOT_M00;
		private System.Windows.Forms.TextBox _Readstatus_M00;
		private System.Windows.Forms.Label _label36;
		private System.Windows.Forms.GroupBox _groupBox3;
		/// <summary>
		/// Buttons for reading, writing and saving a slave parameter, addressed by the slave
		/// number, index, sub-index and byte count boxes below.
		/// </summary>
		private System.Windows.Forms.Button _Btn_Param_PSave;
		private System.Windows.Forms.Button _Btn_Param_Write;
		private System.Windows.Forms.Button _Btn_Param_Read;
		private System.Windows.Forms.Label _Data_To_Write;
		private System.Windows.Forms.Label _Data_Receive;
		/// <summary>
		/// Value to send on a write and value shown after a read. Both are text, so conversion to
		/// and from the byte count given in the parameter-size box happens in the handlers.
		/// </summary>
		private System.Windows.Forms.TextBox _Param_Data_To_Write;
		private System.Windows.Forms.TextBox _Param_Data_Receive;
		private System.Windows.Forms.Label _label17;
		private System.Windows.Forms.Label _label16;
		private System.Windows.Forms.Label _Label43;
		private System.Windows.Forms.Label _Label44;
		private System.Windows.Forms.TextBox _Param_Num_Of_Bytes;
		private System.Windows.Forms.TextBox _Param_Sub_Index;
		private System.Windows.Forms.TextBox _Param_Index;
		private System.Windows.Forms.TextBox _Param_Slave_No;
		private System.Windows.Forms.GroupBox _GroupBox5;
		private System.Windows.Forms.PictureBox _PictureBox1;
		
		/// <summary>
		/// Handlers are subscribed before InitializeComponent builds the controls. Load is raised
		/// only when the form is first shown, so the controls exist by the time Form1_Load runs.
		/// </summary>
		public Form1()
		{
			Load += Form1_Load;
			// Runs as the window is about to close, which is the point at which the native kernel
			// can still be stopped or released while the form is alive.
			FormClosing += Form1_FormClosing;
			InitializeComponent();
		}
		
		/// <summary>
		/// Instance state shared by every handler on this form, starting as false and 0 for each
		/// new Form1.
		/// </summary>
		bool bIsExeCmd = false;
		short status = 0;
		
		/// <summary>
		/// Reusable output buffers, one per read function, created once and kept for the form's
		/// lifetime. Each can be passed by ref to its Get...OutParam declaration so the native side
		/// writes results into the same object on every poll, and the latest values stay readable
		/// between calls.
		/// </summary>
		ReadActualPosition_Out ReadActPotion_Out = new ReadActualPosition_Out();
		ReadActualVelocity_Out ReadActVel_Out = new ReadActualVelocity_Out();
		ReadActualTorque_Out ReadActTor_Out = new ReadActualTorque_Out();
		ReadAxisInfo_Out RAI_Out = new ReadAxisInfo_Out();
		ReadDigitalInput_Out ReadDInput_Out = new ReadDigitalInput_Out();
		ReadDigitalOutput_Out ReadDOutput_Out = new ReadDigitalOutput_Out();
		ReadStatus_Out Readsta_Out = new ReadStatus_Out();
		ReadAxisError_Out RAE_Out = new ReadAxisError_Out();
		/// <summary>
		/// Output buffers for the absolute and relative moves, read back through
		/// MXP_GetMoveAbsoluteOutParam and MXP_GetMoveRelativeOutParam and shown in the ABS_ and
		/// REL_ boxes.
		/// </summary>
		Absolute_Out A_Out = new Absolute_Out();
		Relative_Out R_Out = new Relative_Out();
		
		/// <summary>
		/// Binds the export by the explicit EntryPoint name. The other declarations bind by their
		/// method names, so renaming one of them changes which export is looked up. The library is
		/// resolved from this fixed path at the first call, and a missing file or export throws
		/// then, not at form creation.
		/// </summary>
		[DllImport("C:\\\\WINDOWS\\\\system32\\\\MXP_SoftMotion.dll", EntryPoint = "MXP_InitKernel")]
		public static extern Int32 MXP_InitKernel(ref Int64 usStatus);
		/// <summary>
		/// The kernel functions take no arguments and return an Int32 result code. Callers must
		/// inspect it, because a failure here does not raise an exception.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetKernelStatus();
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_RUN();
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_Destroy();
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_STOP();
		/// <summary>
		/// Axis commands pass their input structure by ref, so its layout must match what the
		/// native function expects field by field. A mismatch corrupts the arguments silently
		/// instead of failing.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_PowerCmd(ref Power_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ResetCmd(ref Reset_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_StopCmd(ref Stop_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_HomeCmd(ref Home_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GroupStopCmd(ref GroupStop_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_MoveAbsoluteCmd(ref Absolute_In In);
		/// <summary>
		/// The motion block index ties this read back to a command issued earlier. The Abs_Out
		/// structure is overwritten in place, so the caller's copy holds the most recent result
		/// after a successful call.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetMoveAbsoluteOutParam(uint nMotionBlockIndex, ref Absolute_Out Abs_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_MoveRelativeCmd(ref Relative_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetMoveRelativeOutParam(uint nMotionBlockIndex, ref Relative_Out Rel_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_MoveVelocityCmd(ref Velocity_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadDigitalInputCmd(ref ReadDigitalInput_In ReadDInput_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadDigitalInputOutParam(uint nMotionBlockIndex, ref ReadDigitalInput_Out ReadDInput_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadDigitalOutputCmd(ref ReadDigitalOutput_In ReadDOutput_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadDigitalOutputOutParam(uint nMotionBlockIndex, ref ReadDigitalOutput_Out ReadDOutput_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadActualPositionCmd(ref ReadActualPosition_In ReadActPotion_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadActualPositionOutParam(uint nMotionBlockIndex, ref ReadActualPosition_Out ReadActPotion_Out);
		/// <summary>
		/// The linear move takes one LinearAbsolute_In, with no paired Get...OutParam declared
		/// here.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_MoveLinearAbsoluteCmd(ref LinearAbsolute_In In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadActualVelocityCmd(ref ReadActualVelocity_In ReadActVel_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadActualVelocityOutParam(uint nMotionBlockIndex, ref ReadActualVelocity_Out ReadActVel_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadActualTorqueCmd(ref ReadActualTorque_In ReadActTor_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadActualTorqueOutParam(uint nMotionBlockIndex, ref ReadActualTorque_Out ReadActTor_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ET_ReadParameterCmd(ref ReadParameter_In ETR_In);
		/// <summary>
		/// CharSet.Ansi sets how string data in this call is marshalled and how the entry point
		/// name is looked up. This is the only declaration here that sets it.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 MXP_ET_GetReadParameterOutParam(uint nMotionBlockIndex, ref ReadParameter_Out2 ETR_Out);
		/// <summary>
		/// The structure type is spelled WrtieParameter_In, and that exact name is required to
		/// match its declaration.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ET_WriteParameterCmd(ref WrtieParameter_In WTR_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadAxisInfoCmd(ref ReadAxisInfo_In RAI_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadAxisInfoOutParam(uint nMotionBlockIndex, ref ReadAxisInfo_Out RAI_Out);
		/// <summary>
		/// The status and error reads follow the same Cmd then Get...OutParam pairing, filling
		/// Readsta_Out and RAE_Out respectively.
		/// </summary>
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadStatusCmd(ref ReadStatus_In Readsta_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadStatusOutParam(uint nMotionBlockIndex, ref ReadStatus_Out Readsta_Out);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_ReadAxisErrorCmd(ref ReadAxisError_In RAE_In);
		[DllImport("C:\\WINDOWS\\system32\\MXP_SoftMotion.dll")]
		public static extern Int32 MXP_GetReadAxisErrorOutParam(uint nMotionBlockIndex, ref ReadAxisError_Out RAE_Out);
		
		/// <summary>
		/// Win32 Sleep blocks the calling thread for the given milliseconds. On the UI thread this
		/// freezes painting, input and timer ticks for that time.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern void Sleep(int dwMilliseconds);
	}
}
