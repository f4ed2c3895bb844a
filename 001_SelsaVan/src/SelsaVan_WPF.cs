/*
 * Declares fixed byte layouts for request and response records that the program can lay over a raw
 * byte buffer, together with a few plain value holders and a panel enum. Every layout uses
 * explicit offsets with Pack = 1, so no padding is inserted and each offset is the exact byte
 * position of that field. The layouts come in two families. The SYS-prefixed structs begin with
 * sysNodeId at byte 0. The unprefixed structs keep the same field order, but every field sits one
 * byte lower. Several structs overlay different typed views on one payload region, so the same
 * bytes can be read as integers, floats or raw bytes.
 */
using System;

namespace SelsaVan
{
	/// <summary>
	/// Occupies 53 bytes in total: a 13-byte header at bytes 0 to 12, then a 40-byte payload that
	/// all the Data fields share.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public unsafe struct SYSSDOREADWRITE
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte MEIType;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte ProtocolCtrl;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public byte Reserved;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public byte NodeId;

		/// <summary>
		/// Index takes bytes 6 and 7, which places SubIndex at 8, StartAddress at 9 and 10, and
		/// NumberofBytes at 11 and 12. Multi-byte fields are stored in the running process's byte
		/// order.
		/// </summary>
		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public ushort Index;

		[global::System.Runtime.InteropServices.FieldOffset(8)]
		public byte SubIndex;

		[global::System.Runtime.InteropServices.FieldOffset(9)]
		public ushort StartAddress;

		[global::System.Runtime.InteropServices.FieldOffset(11)]
		public ushort NumberofBytes;

		/// <summary>
		/// Every payload view starts at byte 13 and overlaps the others. For example, writing
		/// DataWord = 0x1234 on a little-endian host sets Data[0] = 0x34 and Data[1] = 0x12, after
		/// which DataByte reads 0x34. Only the view that was last written holds a meaningful value.
		/// </summary>
		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public byte DataByte;

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public ushort DataWord;

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public uint DataDWord;

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public sbyte DataSByte;

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public short DataInt16;

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public int DataInt32;

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public float DataFloat;

		/// <summary>
		/// The fixed buffer is stored inline in the struct, which requires the unsafe modifier. It
		/// is the widest view, so it sets the struct size; DataLDWord covers only its first 8
		/// bytes.
		/// </summary>
		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public fixed byte Data[40];

		[global::System.Runtime.InteropServices.FieldOffset(13)]
		public ulong DataLDWord;
	}
	/// <summary>
	/// Occupies 9 bytes. nCycleTime sits unaligned at bytes 3 and 4, and the four channel bytes
	/// follow at bytes 5 to 8.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public struct SYSTRACECONFIGURATION
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public ushort nCycleTime;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public byte Channel1;

		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public byte Channel2;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public byte Channel3;

		[global::System.Runtime.InteropServices.FieldOffset(8)]
		public byte Channel4;
	}
	/// <summary>
	/// Occupies 65 bytes: a 5-byte header followed by 15 floats of 4 bytes each.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public unsafe struct SYSTRACECONFIGURATIONDATA
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte Status;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public byte nLen;

		/// <summary>
		/// The floats start at byte 5, so each one is unaligned. Any index into data, whether or
		/// not it is derived from nLen, must stay within 0 to 14.
		/// </summary>
		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public fixed float data[15];
	}
	/// <summary>
	/// Occupies 18 bytes. Its first nine bytes match SYSTRACECONFIGURATION field for field, so
	/// either struct reads the same cycle time and channels from one buffer, and the trigger fields
	/// follow after them.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]


	public struct SYSTRACECONFIGURATIONTRIGGER
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public ushort nCycleTime;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public byte Channel1;

		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public byte Channel2;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public byte Channel3;

		[global::System.Runtime.InteropServices.FieldOffset(8)]
		public byte Channel4;

		[global::System.Runtime.InteropServices.FieldOffset(9)]
		public byte TriggerSource;

		[global::System.Runtime.InteropServices.FieldOffset(10)]
		public byte TriggerEdge;

		[global::System.Runtime.InteropServices.FieldOffset(11)]
		public byte TriggerPosition;

		/// <summary>
		/// TriggerLevel fills bytes 12 to 15, which leaves nNumOfData at bytes 16 and 17.
		/// </summary>
		[global::System.Runtime.InteropServices.FieldOffset(12)]
		public float TriggerLevel;

		[global::System.Runtime.InteropServices.FieldOffset(16)]
		public ushort nNumOfData;
	}
	/// <summary>
	/// Occupies 6 bytes, with Address at bytes 4 and 5.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public struct SYSTRACETRIGGERDATAREQUEST
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte ChannelSelect;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public ushort Address;
	}
	/// <summary>
	/// Unlike the request, this layout has Status at byte 3, which moves ChannelSelect to byte 4
	/// and Address to bytes 5 and 6. Fourteen floats start at byte 8, giving 64 bytes in total.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public unsafe struct SYSTRACETRIGGERDATARESPONSE
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte Status;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public byte ChannelSelect;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public ushort Address;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public byte Len;

		[global::System.Runtime.InteropServices.FieldOffset(8)]
		public fixed float data[14];
	}
	/// <summary>
	/// Shares its first eight bytes with SYSTRACETRIGGERDATARESPONSE, so the header reads the same
	/// through either struct. The payload here is 192 raw bytes instead of floats, giving 200 bytes
	/// in total.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]





	public unsafe struct SYSTRACETRIGGERDATARESPONSEDEBUG
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte sysNodeId;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte Status;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public byte ChannelSelect;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public ushort Address;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public byte Len;

		[global::System.Runtime.InteropServices.FieldOffset(8)]
		public fixed byte data[192];
	}
	/// <summary>
	/// Receives a DriveTypeEventArgs instance and returns nothing, so a subscriber can only pass
	/// results back through that argument or through shared state.
	/// </summary>
	public delegate void SelectedProductTypeHandler(DriveTypeEventArgs e);
	/// <summary>
	/// Matches SYSTRACECONFIGURATION without sysNodeId, so every offset is one lower and the size
	/// is 8 bytes. Because the offsets differ, converting between the two forms means copying field
	/// by field; casting the same bytes across would misread every field.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public struct TRACECONFIGURATION
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public ushort nCycleTime;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public byte Channel1;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public byte Channel2;

		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public byte Channel3;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public byte Channel4;
	}
	/// <summary>
	/// Occupies 64 bytes: a 4-byte header followed by 15 floats. The data array starts at byte 4
	/// here, not byte 5.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public unsafe struct TRACECONFIGURATIONDATA
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Status;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte nLen;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public fixed float data[15];
	}
	/// <summary>
	/// Occupies 17 bytes. TriggerLevel sits at bytes 11 to 14 and nNumOfData at bytes 15 and 16, so
	/// both are unaligned.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public struct TRACECONFIGURATIONTRIGGER
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public ushort nCycleTime;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public byte Channel1;

		[global::System.Runtime.InteropServices.FieldOffset(5)]
		public byte Channel2;

		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public byte Channel3;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public byte Channel4;

		[global::System.Runtime.InteropServices.FieldOffset(8)]
		public byte TriggerSource;

		[global::System.Runtime.InteropServices.FieldOffset(9)]
		public byte TriggerEdge;

		[global::System.Runtime.InteropServices.FieldOffset(10)]
		public byte TriggerPosition;

		[global::System.Runtime.InteropServices.FieldOffset(11)]
		public float TriggerLevel;

		[global::System.Runtime.InteropServices.FieldOffset(15)]
		public ushort nNumOfData;
	}
	/// <summary>
	/// Occupies 5 bytes, with Address unaligned at bytes 3 and 4.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public struct TRACETRIGGERDATAREQUEST
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte ChannelSelect;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public ushort Address;
	}
	/// <summary>
	/// Occupies 63 bytes: a 7-byte header followed by 14 floats starting at byte 7.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]
	public unsafe struct TRACETRIGGERDATARESPONSE
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Status;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte ChannelSelect;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public ushort Address;

		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public byte Len;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public fixed float data[14];
	}
	/// <summary>
	/// Has the same 7-byte header as TRACETRIGGERDATARESPONSE, followed by 192 raw bytes, for 199
	/// bytes in total.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1)]

	public unsafe struct TRACETRIGGERDATARESPONSEDEBUG
	{
		[global::System.Runtime.InteropServices.FieldOffset(0)]
		public byte FunCode;

		[global::System.Runtime.InteropServices.FieldOffset(1)]
		public byte Control;

		[global::System.Runtime.InteropServices.FieldOffset(2)]
		public byte Status;

		[global::System.Runtime.InteropServices.FieldOffset(3)]
		public byte ChannelSelect;

		[global::System.Runtime.InteropServices.FieldOffset(4)]
		public ushort Address;

		[global::System.Runtime.InteropServices.FieldOffset(6)]
		public byte Len;

		[global::System.Runtime.InteropServices.FieldOffset(7)]
		public fixed byte data[192];
	}
	/// <summary>
	/// Holds six managed strings with default layout, so it is not meant for byte overlay. A
	/// default instance has every field null.
	/// </summary>
	public struct WINDOWVERSION
	{
		public string Name;

		public string Release;

		public string Version;

		public string Type;

		public string Build;

		public string UBR;
	}
	/// <summary>
	/// Field names and types match the corresponding properties of System.Diagnostics.Process,
	/// which lets them be copied one to one. A default instance holds zeros, null strings,
	/// DateTime.MinValue and TimeSpan.Zero.
	/// </summary>
	public struct _DATA_PROCESS_
	{
		public int HandleCount;

		public int Id;

		public long NonpagedSystemMemorySize64;

		public long PagedMemorySize64;

		public long PagedSystemMemorySize64;

		public long PeakPagedMemorySize64;

		public long PeakVirtualMemorySize64;

		public long PeakWorkingSet64;

		public long PrivateMemorySize64;

		public long VirtualMemorySize64;

		public long WorkingSet64;

		public String MachineName;

		public String ProcessName;

		public DateTime StartTime;

		public TimeSpan TotalProcessorTime;

		public TimeSpan UserProcessorTime;

	}
	/// <summary>
	/// Stored as ushort. Only Sel_Drive has an explicit value, and each later member takes the
	/// previous value plus one, so Save is 21. Inserting or reordering members renumbers every
	/// member after the change, which breaks any stored or compared numeric value.
	/// </summary>
	public enum visiblePanel : ushort
	{
		Sel_Drive = 0,
		Motor_Encoder,
		MotorInfo,
		EncoderInfo,
		Control_Mode,
		IndexSet,
		PulseInput,
		VelocityMode,
		VelocityCmd,
		AnTorqueCmd,
		Rotation,
		Gear,
		StopMethod,
		BrakeSignal,
		TorqueLmt,
		InposSignal,
		SpeedSignal,
		Input,
		Ouput,
		Anmonitor,
		Homing,
		Save
	}
}
