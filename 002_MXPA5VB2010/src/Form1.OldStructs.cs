// The older set of the P/Invoke structs, kept out of the build: Form1.KernelStructsAndMonitor.cs declares
// the set (Axis AxisRef first) that the form's code uses.
using System;
using System.Runtime.InteropServices;

namespace MXP_A5_VB2010
{
	public partial class Form1
	{
		#region Nested Types
		/// <summary>
		/// Sequential layout with default packing puts each field at the next offset aligned to its
		/// own size. Every bool here marshals as a 4-byte Win32 BOOL, so this struct is 12 bytes
		/// across the interop boundary.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Power_In
		{
			public bool Enable;
			public bool bRegulatorOn;
			public bool bDriveStart;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct Reset_In
		{
			public bool Execute;
		}
		
		/// <summary>
		/// Execute takes bytes 0 to 3 and Deceleration byte 4. The size is then padded to a
		/// multiple of 4, giving 8 bytes when marshaled.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Stop_In
		{
			public bool Execute;
			public byte Deceleration;
		}
		
		/// <summary>
		/// Marshaled offsets are Execute 0, HomingMode 4, Direction 5, two padding bytes,
		/// SetPosition 8, then the five byte fields at 12 to 16, for 20 bytes in all. Reordering
		/// fields moves every later offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Home_In
		{
			public bool Execute;
			public byte HomingMode;
			public byte Direction;
			public bool SetPosition;
			public byte Velocity_Fast;
			public byte Velocity_Slow;
			public byte Acclaration;
			public byte Deceleration;
			public byte BufferMode;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct GroupStop_In
		{
			public bool Execute;
		}
		
		/// <summary>
		/// After the 4-byte Execute, Position and Velocity land at offsets 4 and 8, and
		/// Acceleration and Direction at 12 and 13, for 16 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Absolute_In
		{
			public bool Execute;
			public Int32 Position;
			public Int32 Velocity;
			public byte Acceleration;
			public byte Direction;
		}

		/// <summary>
		/// The five status bytes fill offsets 0 to 4. ErrorID is 2 bytes wide, so one padding byte
		/// aligns it to offset 6, and the struct marshals as 8 bytes; Relative_Out below has the
		/// same layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct Absolute_Out
		{
			public byte Done;
			public byte Busy;
			public byte Active;
			public byte CommandAborted;
			public byte Error;
			public Int16 ErrorID;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct Relative_In
		{
			public bool Execute;
			public Int32 Distance;
			public Int32 Velocity;
			public byte Acceleration;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct Relative_Out
		{
			public byte Done;
			public byte Busy;
			public byte Active;
			public byte CommandAborted;
			public byte Error;
			public Int16 ErrorID;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct Velocity_In
		{
			public bool Excute;
			public Int32 Velocity;
			public byte Acceleration;
			public byte Direction;
		}
		
		/// <summary>
		/// This Excute is a bool and marshals as 4 bytes, unlike the byte Excute of
		/// ReadDigitalInput_In_Axis, which takes 1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadDigitalInput_In
		{
			public bool Excute;
		}
		
		/// <summary>
		/// Value is the single byte at offset 4. Each Value_n bool takes its own 4 bytes from
		/// offset 8 on, so the struct marshals as 40 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadDigitalInput_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public byte ErrorID;
			public byte Value;
			public bool Value_0;
			public bool Value_1;
			public bool Value_2;
			public bool Value_3;
			public bool Value_4;
			public bool Value_5;
			public bool Value_6;
			public bool Value_7;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadDigitalOutput_In
		{
			public bool Excute;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadDigitalOutput_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public byte ErrorID;
			public byte Value;
			public bool Value_0;
			public bool Value_1;
			public bool Value_2;
			public bool Value_3;
			public bool Value_4;
			public bool Value_5;
			public bool Value_6;
			public bool Value_7;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadActualPosition_In
		{
			public bool Excute;
		}
		
		/// <summary>
		/// One padding byte puts ErrorID at offset 4, two more put Position at 8, and the eight
		/// Int16 Status fields fill 12 to 27, giving 28 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadActualPosition_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public Int16 ErrorID;
			public Int32 Position;
			public Int16 Status;
			public Int16 Status_1;
			public Int16 Status_2;
			public Int16 Status_3;
			public Int16 Status_4;
			public Int16 Status_5;
			public Int16 Status_6;
			public Int16 Status_7;
		}
		
		/// <summary>
		/// X, Y, Z and Velocity sit at offsets 4, 8, 12 and 16 and BufferMode at 20, so the struct
		/// marshals as 24 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct LinearAbsolute_In
		{
			public bool Execute;
			public Int32 X;
			public Int32 Y;
			public Int32 Z;
			public Int32 Velocity;
			public byte BufferMode;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadDigitalInput_In_Axis
		{
			public byte Excute;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadDigitalInput_Out_Axis
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public byte ErrorID;
			public byte Value;
			public bool Value_0;
			public bool Value_1;
			public bool Value_2;
			public bool Value_3;
			public bool Value_4;
			public bool Value_5;
			public bool Value_6;
			public bool Value_7;
			
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadActualVelocity_In
		{
			public bool Execute;
		}
		
		/// <summary>
		/// Offsets are ErrorID 4, Velocity 8 and VelocityAve 12, for 16 bytes; ReadActualTorque_Out
		/// below places Torque right after ErrorID, at 6, for 8 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadActualVelocity_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Error;
			public Int16 ErrorID;
			public Int32 Velocity;
			public Int32 VelocityAve;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadActualTorque_In
		{
			public bool Execute;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadActualTorque_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Error;
			public Int16 ErrorID;
			public Int16 Torque;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadParameter_In
		{
			public bool Excute;
		}
		
		/// <summary>
		/// StructLayout's default Ansi character set makes this char marshal as one byte at offset
		/// 4, not as a 2-byte UTF-16 unit, so the struct is 5 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadParameter_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public byte ErrorID;
			public char Value;
		}
		
		/// <summary>
		/// A string field marshals by default as a pointer to a null-terminated ANSI string, so
		/// Value is an address aligned after the four status bytes, not text held inline.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadParameter_Out2
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public byte ErrorID;
			public string Value;
		}
		
		/// <summary>
		/// Marshaled offsets are Excute 0, Slave 4, IndexOffset 5, SubIndexOffset 6, one padding
		/// byte, Value 8 and cntBytesToProccess 12, for 16 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct WrtieParameter_In
		{
			public bool Excute;
			public byte Slave;
			public byte IndexOffset;
			public byte SubIndexOffset;
			public int Value;
			public byte cntBytesToProccess;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadAxisInfo_In
		{
			public byte Execute;
		}
		
		/// <summary>
		/// Every field is a byte, so there is no padding and the struct marshals as exactly 14
		/// bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadAxisInfo_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Erroe;
			public byte ErrorID;
			public byte AxisType;
			public byte AxisNumber;
			public byte Status;
			public byte Status_1;
			public byte Status_2;
			public byte Status_3;
			public byte Status_4;
			public byte Status_5;
			public byte Status_6;
			public byte Status_7;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadStatus_In
		{
			public bool Execute;
		}

		/// <summary>
		/// ErrorID sits at offset 4, and the 38 bool flags after it each take 4 bytes from offset
		/// 8, so the struct marshals as 160 bytes. Adding or removing a flag shifts every later
		/// one.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadStatus_Out
		{
			public byte Valid;
			public byte Busy;
			public byte Error;
			public Int16 ErrorID;
			public bool ErrorStop;
			public bool PowerOn;
			public bool IsHomed;
			public bool Stop;
			public bool Disabled;
			public bool Systemvariable_Accesblel;
			public bool Reserve1;
			public bool ConstantVelocity;
			public bool Accelerting;
			public bool Decelerating;
			public bool HomingAbsolute;
			public bool StandStill;
			public bool AccelerationPhase;
			public bool DecelerationPhase;
			public bool Reserve2;
			public bool DiscretemotionActive;
			public bool ContinuousmotionActive;
			public bool SynchronizedmotionActive;
			public bool Homing;
			public bool MotionTask1Active;
			public bool MotionTask2Active;
			public bool MotionTask3Active;
			public bool MotionTask4Active;
			public bool SimulationMode;
			public bool Reserve4;
			public bool Reserve5;
			public bool Reserve6;
			public bool Reserve7;
			public bool Reserve8;
			public bool Reserve9;
			public bool Reserve10;
			public bool Reserve11;
			public bool Test;
			public bool Reserve12;
			public bool Reserve13;
			public bool Reserve14;
			public bool Reserve15;
			public bool Reserve16;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadAxisError_In
		{
			public bool Execute;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		public struct ReadAxisError_Out
		{
			public Int16 ErrorID;
		}
		#endregion
	}
}
