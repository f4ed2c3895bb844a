using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;


namespace SelsaVan
{
    public delegate void DriveInformationHandler(DriveInfoEventArgs e);
    public delegate void ReceiveCollapseIOSignalDataHandler(ReceiveIOSignalDataEventArgs e);
    public delegate void ReceiveCollapseReferenceDataHandler(ReceiveReferenceDataEventArgs e);
    public delegate void ReceiveCollapseGeneralDataHandler(ReceiveGeneralDataEventArgs e);
    public delegate void ReceiveCollapseHomingDataHandler(ReceiveHomingDataEventArgs e);
    public delegate void ReceiveCollapseControlModeDataHandler(ReceiveControlModeDataEventArgs e);
    public delegate void ReceiveCollapseMotorDataHandler(ReceiveMotorDataEventArgs e);
    public delegate void ReceiveCollapseSaveDataHandler(ReceiveSaveDataEventArgs e);

    /// <summary>
    /// The value of each member is its position, starting at 0. Adding or reordering members
    /// changes the numbers exchanged through DriveFamily and SetDriveFamily.
    /// </summary>
    enum DRV_FAMILY:UInt16 { PEGA, L7NH, L7P, PHOX, GEMND, GEMNS, LISA, IRIS, SMTDD, L7NHF, L7C, L7MMT, iX7NH,
            L7M_2, L7M_3, L7M_4, iX700MD1,  iX700MD2, iX700MD3,iX700MC, FAM_RENVOLIO_S1, FAM_RENVOLIO_S2, FAM_RENVOLIO_SB
    }

    // Other family lists the panels compare with the selected family (nDrvFamily, a DRV_FAMILY
    // value). A member naming a DRV_FAMILY family, or paired by the code with a family number,
    // takes its value (DRV_EA300_R: the cyclic monitor polls its list for family 19); the others
    // follow DRV_FAMILY's last member in declaration order, so none of them matches a family of
    // the product list.
    enum VDRIVE_FAMILY : UInt16 { GEMINI = DRV_FAMILY.iX700MC + 1, PHOX = DRV_FAMILY.PHOX, L7NH_L7NA = DRV_FAMILY.L7NH,
            L7NB = GEMINI + 1, L7NHF = DRV_FAMILY.L7NHF, L7P = DRV_FAMILY.L7P, PHOX_R = L7NB + 1, PHOX_L, L7S, L7SA,
            L7C = DRV_FAMILY.L7C, IX7NH = DRV_FAMILY.iX7NH, IX7NHF = L7SA + 1, IX7NA, IX7NAF
    }
    enum DRIVE_FAMILY : UInt16 { DRV_EA300_R = DRV_FAMILY.iX700MC, BMPSA_DRV }
    enum NetMotDriveFamily : UInt16 { NMDF_NRXDRV = DRV_FAMILY.iX700MC + 1, NMDF_F1SPD, NMDF_F1R1M, NMDF_PGA12A, NMDF_FlexSPD,
            NMDF_F1SERV, NMDF_F1RSTEP, NMDF_F1STBLS, NMDF_R1STEP, NMDF_R1SERV, NMDF_F1S, NMDF_F1R1G, NMDF_IDMxCH,
            NMDF_ARXDRV, NMDF_ECAT, NMDF_SANYO, NMDF_CANOPEN, NMDF_YASAKA, NMDF_MECHATROLINK
    }
    enum DRIVETYPE : UInt16 { IH_SERVO = DRV_FAMILY.iX700MC + 1, TELLEDEX_EU, S_INVERTER, N_INVERTER, F_SERVO, I_SERVO }
    enum DriveModel : UInt16 { iS7 = DRV_FAMILY.iX700MC + 1, iP5A, iEC, iS5, _iS5P_, iS7P_STO, ARES, Eco, Eco_Realtime,
            Integrated, Integrated_Realtime
    }
    enum DriverType : UInt16 { SV_iS5_Simple_X = DRV_FAMILY.iX700MC + 1, SV_iSV_L, SV_iSV_A, SV_iSV_AW, SV_iSV_DL }
    enum eDRIVE_FAMILY_TYPE : UInt16 { SOLVORIA_DA30_2 = DRV_FAMILY.iX700MC + 1, SOLVORIA_I6N_2, SOLVORIA_XDB_2,
            SOLVORIA_XDL_2, RENVOLIO_G100_V3_2
    }
    enum eDriveFamily : UInt16 { MECHATROLINK_II = DRV_FAMILY.iX700MC + 1, CiA_402, LTP2D_H, MDS_B, ECSxA_B, ECSxM_B }
    static class DriveSeriesList
    {
        public enum eDrvList : UInt16 { SDM2_Drv = DRV_FAMILY.iX700MC + 1, SGDxS_Drv, SGDV_Drv }
    }
    static class Global
    {
        public enum NetworkType : UInt16 { LEXIUMET = DRV_FAMILY.iX700MC + 1, CAN, ECAT, CIA402, ANOPROFINET, RS485, CCLINK,
            ECATO2O, EIP, PNT, ANOMECH, ANODRV
        }
    }
    static class Protocol
    {
        public enum DRVFAMILY : UInt16 { ServoZ24c = DRV_FAMILY.iX700MC + 1, ServoZ24, Servo700S, ServoM3, ServoGeneri }
    }

    /// <summary>
    /// Slots of MainWindow's pPanel[] table (filled in the MainWindow constructor).
    /// </summary>
    enum ePanelType { Trace = 0, Parameter = 1, Wizard = 2, DriveInfo = 7, PTP = 13, CommDiag = 18, StatusBar = 19,
            PanelsUpdateFirmware = 29, NetworkSetting = 37
    }
    enum MotPanel { eDrvInfo = ePanelType.DriveInfo }
    enum PANEL_ID { PANEL_ERROR_HISTORY_ID = 32 }
    /// <summary>
    /// NetworkHw.NetType of a slave: the position of its link in gConst.NetworkTypeArray (a TCP/IP
    /// slave is marked HID, as CommManager does).
    /// </summary>
    enum eUsbType : byte { HID = 0, ETHERNET = 1, MODBUS = 2 }
    /// <summary>
    /// Input voltage class written to 0x4014; 0 is the default (no class).
    /// </summary>
    enum VOLTAGE_CLASS : UInt16 { VOLT_220 = 1, VOLT_440 = 2 }
    // ProtocolCtrl of an SDO reply: 0x00 answers a read (writes go out with 0x80, see BaseProtocol).
    enum PROTOCOL : byte { READ = 0x00 }
    enum PROTOCOL_Control : byte { bySDO = 0x00 }
    enum MsgReadWriteCtrl : byte { RSP_READ = 0x00 }
    static class ProtocolCtrlSdo
    {
        public const byte READ = 0x00;
    }
    enum RMC_NETWORK_ERROR : int
    {
        RMC_ERROR_NOERR = 0,
        RMC_ERROR_KERNEL_ALREADY_RUN,
        RMC_ERROR_ENI_XML_INVALID,
        RMC_ERROR_NO_SLAVE,
        RMC_ERROR_KERNEL_NOT_INIT,
        RMC_ERROR_SLAVE_TYPE_INVALID,
        RMC_ERROR_NO_CIA402_DEVICE,
        RMC_ERROR_CHANNEL_INVALID,
        RMC_ERROR_ALREADY_INITIALIZED,
        RMC_ERROR_INVALID_PARAM,
        RMC_ERROR_PARAM_RANGE_OVER,
        RMC_ERROR_DEVICE_NOT_READY,
        /// <summary>
        /// The members before this one are numbered 0 to 11 in order. Any new code must be placed
        /// so that the existing values do not shift.
        /// </summary>
        RMC_ERROR_UNKNOWN = 4096,
    };
    enum RMC_NETWORK_STATUS : int
    {
        /// <summary>
        /// These are single-bit values, 1, 2, 4 and 8, so states can be tested as flags.
        /// </summary>
        NET_STATE_INIT			= 1,
	    NET_STATE_PREOP			= 2,
	    NET_STATE_SAFEOP		= 4,
	    NET_STATE_OP			= 8,
    };


    /// <summary>
    /// The explicit offsets give a packed layout of a 12-byte header followed by the data. Every
    /// Data* field overlays the same bytes at offset 12, so writing one changes the others. The
    /// 40-byte Data array makes the struct 52 bytes long.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct SDOREADWRITE
    {
        [FieldOffset(0)]
        public byte FunCode;                  // 0x40 for WRITE and 0x60 for READ - Function Code
        [FieldOffset(1)]
        public byte MEIType;                  // should always be 0x0FD
        [FieldOffset(2)]
        public byte ProtocolCtrl;             // should always be 0x1
        [FieldOffset(3)]
        public byte Reserved;                 // should always be 0x0
        [FieldOffset(4)]                      // matches with the lowest slave address set on main panel
        public byte NodeId;                   // Node ID - This should match order in which slaves are acquired    
        /// <summary>
        /// Multi-byte fields are copied as they lie in memory, which is little-endian on Windows.
        /// </summary>
        [FieldOffset(5)]
        public UInt16 Index;                  // always the Object we are addressing
        [FieldOffset(7)]
        public byte SubIndex;                 // always subindex we are addressing
        [FieldOffset(8)]
        public UInt16 StartAddress;           // always 0h for addressing object indexes
        [FieldOffset(10)]
        public UInt16 NumberofBytes;          // number of bytes in the object...
        // these should always go at the end of the structure for precise vector marhsalling...

        [FieldOffset(12)]
        public byte DataByte;                 // one byte data...
        [FieldOffset(12)]
        public UInt16 DataWord;               // data word that can be return signed or unsigned
        [FieldOffset(12)]
        public UInt32 DataDWord;              // data double word than can be returned signed or unsigned
        [FieldOffset(12)]
        public sbyte DataSByte;                 // one byte data...
        [FieldOffset(12)]
        public Int16 DataInt16;               // data word that can be return signed or unsigned
        [FieldOffset(12)]
        public Int32 DataInt32;              // data double word than can be returned signed or unsigned
        [FieldOffset(12)]
        public float DataFloat;               // data double word than can be returned as a floating point number
        /// <summary>
        /// The fixed buffer needs unsafe code. Reading more than NumberofBytes returns whatever was
        /// last left in the frame.
        /// </summary>
        [FieldOffset(12)]
        public fixed byte Data[40];           // 40 byte data structure that can be returned in FNS format...
        [FieldOffset(12)]
        public UInt64 DataLDWord;             // 64 bit data structure that is returned in MS Flag format...
    };//End of SDOREADWRITE

    /// <summary>
    /// This layout puts a node byte first and shifts the remaining fields by one byte compared with
    /// SDOREADWRITE.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct SYSREADWRITE
    {
        [FieldOffset(0)]
        public byte NodeID;
        [FieldOffset(1)]
        public byte FunCode;                  // 0x40 for WRITE and 0x60 for READ - Function Code
        [FieldOffset(2)]
        public byte MEIType;                  // should always be 0x0FD
        [FieldOffset(3)]
        public byte ProtocolCtrl;             // should always be 0x1
        [FieldOffset(4)]
        public byte Reserved;                 // should always be 0x0
        [FieldOffset(5)]                      // matches with the lowest slave address set on main panel
        public byte NodeId;                   // Node ID - This should match order in which slaves are acquired    
        [FieldOffset(6)]
        public UInt16 Index;                  // always the Object we are addressing
        [FieldOffset(8)]
        public byte SubIndex;                 // always subindex we are addressing
        [FieldOffset(9)]
        public UInt16 StartAddress;           // always 0h for addressing object indexes
        [FieldOffset(11)]
        public UInt16 NumberofBytes;          // number of bytes in the object...
        // these should always go at the end of the structure for precise vector marhsalling...

        [FieldOffset(13)]
        public byte DataByte;                 // one byte data...
        [FieldOffset(13)]
        public UInt16 DataWord;               // data word that can be return signed or unsigned
        [FieldOffset(13)]
        public UInt32 DataDWord;              // data double word than can be returned signed or unsigned
        [FieldOffset(13)]
        public sbyte DataSByte;                 // one byte data...
        [FieldOffset(13)]
        public Int16 DataInt16;               // data word that can be return signed or unsigned
        [FieldOffset(13)]
        public Int32 DataInt32;              // data double word than can be returned signed or unsigned
        [FieldOffset(13)]
        public float DataFloat;               // data double word than can be returned as a floating point number

    };//End of SYSREADWRITE

    /// <summary>
    /// Four index and subindex pairs name the objects to monitor. The indexes take bytes 2 to 9 and
    /// the subindexes bytes 10 to 13.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct MONITOROBJECTS
    {
        [FieldOffset(0)]
        public Byte FunCode;   //UINT8 USBFUNCODE_MONITOR_OBJECTS 14
        // The FunCode shall be set to USBFUNCODE_MONITOR_OBJECTS.
        [FieldOffset(1)]
        public Byte Control;  //UINT8 Enum Control bits are  bits 4-7 represent the tuning page used
        /* This member denotes to which page to write the Object entries. 0 register or read  */
        //UINT8 StartBit   bit3 - Always set to 0.
        //UINT8 Ready0     bit2 - Always set to 0.
        //UINT8 Reserved   bit1 - Always set to 0.
        //UINT8 Error      bit0 - Always set to 0.

        [FieldOffset(2)]
        public UInt16 Index1;			// Read Register Object 0x3201
        [FieldOffset(4)]
        public UInt16 Index2;			// Read Register Object 0x3202
        [FieldOffset(6)]
        public UInt16 Index3;			// Read Register Object 0x3203
        [FieldOffset(8)]
        public UInt16 Index4;			// Read Register Object 0x3204

        [FieldOffset(10)]
        public Byte Subindex1;      	// Read Register Object 0x3201 subindex
        [FieldOffset(11)]
        public Byte Subindex2;       // Read Register Object 0x3202 subindex
        [FieldOffset(12)]
        public Byte Subindex3;       // Read Register Object 0x3203 subindex
        [FieldOffset(13)]
        public Byte Subindex4;       // Read Register Object 0x3204 subindex
    }

    /// <summary>
    /// The frame is a fixed 200-byte buffer. Byte 0 is the command code and every payload overlays
    /// offset 1, so only the payload matching CmdUsb is meaningful. Payloads must fit in the
    /// remaining 199 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size=200)]
    public struct FRAMEUSB
    {
        //USBFUNCODE_READ  23
        //This command shall be used to read one or multiple objects from the slave. The slave contains the objects in a so called Object Dictionary, which
        //is part of the Distributed Streamline System (DSS). The application programmer can read or write any visible object from the Object Dictionary. An
        //object can either be configuration information for the used protocols (e.g. which PDOs are valid), for the used device profile (e.g. device type) or
        //application specific (defined by application programmer).
        //An object is addressed by a 16-bit index (object index) and a 8-bit subindex (object subindex).
        //USBFUNCODE_WRITE  24
        //Same than USBFUNCODE_READ except the master transfers object information to the slave (host to network order swapping will be perfomed)
        //USBFUNCODE_TRACE_CONFIGURATION  21
        //This command shall be used to configure the trace objects and sampling period.
        //USBFUNCODE_TRACE_CONFIGURATION_DATA  27
        //This command shall be used to set the trace configuration.
        //USBFUNCODE_TRACE_CONFIGURATION_TRIGGER  28
        //This command shall be used to set a trigger condition on which the trace data is captured.
        //USBFUNCODE_TRACE_TRIGGER_DATA_REQUEST  29
        //This command shall be used to request the trigger data from the device after a trigger condition has been met.
        //USBFUNCODE_TRACE_TRIGGER_DATA_RESPONSE  16
        //This command shall be sent in response to a USBFUNCODE_TRACE_TRIGGER_DATA_REQUEST.
        //USBFUNCODE_TRACE_TRIGGER_DATA_RESPONSE_DEBUG  17 
        //This command shall be sent in response to a USBFUNCODE_TRACE_TRIGGER_DATA_REQUEST.
        //USBFUNCODE_MONITOR_OBJECTS  14
        //This command shall be used to monitor registers or objects (status flags and/or counters) in the Object Dictionary.

        [FieldOffset(0)]
        public byte CmdUsb;             // can be value of FUNCODE
        [FieldOffset(1)]

        public SDOREADWRITE sd;
        [FieldOffset(1)]
        public TRACECONFIGURATION tc;
        [FieldOffset(1)]
        public TRACECONFIGURATIONDATA tcData;
        [FieldOffset(1)]
        public TRACECONFIGURATIONTRIGGER trigger;
        [FieldOffset(1)]
        public TRACETRIGGERDATARESPONSE trigDataResp;
        [FieldOffset(1)]
        public TRACETRIGGERDATAREQUEST trigDataReq;
        [FieldOffset(1)]
        public TRACETRIGGERDATARESPONSEDEBUG trigDebugResp;
        [FieldOffset(1)]
        public MONITOROBJECTS monOBJ;
        [FieldOffset(1)]
        public SYSSDOREADWRITE sys;
        [FieldOffset(1)]
        public SYSTRACECONFIGURATION Systc;
        [FieldOffset(1)]
        public SYSTRACECONFIGURATIONDATA SystcData;
        [FieldOffset(1)]
        public SYSTRACECONFIGURATIONTRIGGER Systrigger;
        [FieldOffset(1)]
        public SYSTRACETRIGGERDATARESPONSE SystrigDataResp;
        [FieldOffset(1)]
        public SYSTRACETRIGGERDATAREQUEST SystrigDataReq;
        [FieldOffset(1)]
        public SYSTRACETRIGGERDATARESPONSEDEBUG SystrigDebugResp;
        [FieldOffset(1)]
        public SYSMONITOROBJECTS SysmonOBJ;

    }

    /// <summary>
    /// Same as MONITOROBJECTS with a node byte in front, so every other field is shifted by one
    /// byte.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct SYSMONITOROBJECTS
    {
        [FieldOffset(0)]
        public byte sysNodeId;
        [FieldOffset(1)]
        public Byte FunCode;   //UINT8 USBFUNCODE_MONITOR_OBJECTS 14
        // The FunCode shall be set to USBFUNCODE_MONITOR_OBJECTS.
        [FieldOffset(2)]
        public Byte Control;  //UINT8 Enum Control bits are  bits 4-7 represent the tuning page used
        /* This member denotes to which page to write the Object entries. 0 register or read  */
        //UINT8 StartBit   bit3 - Always set to 0.
        //UINT8 Ready0     bit2 - Always set to 0.
        //UINT8 Reserved   bit1 - Always set to 0.
        //UINT8 Error      bit0 - Always set to 0.
        [FieldOffset(3)]
        public UInt16 Index1;			// Read Register Object 0x3201
        [FieldOffset(5)]
        public UInt16 Index2;			// Read Register Object 0x3202
        [FieldOffset(7)]
        public UInt16 Index3;			// Read Register Object 0x3203
        [FieldOffset(9)]
        public UInt16 Index4;			// Read Register Object 0x3204

        [FieldOffset(11)]
        public Byte Subindex1;      	// Read Register Object 0x3201 subindex
        [FieldOffset(12)]
        public Byte Subindex2;       // Read Register Object 0x3202 subindex
        [FieldOffset(13)]
        public Byte Subindex3;       // Read Register Object 0x3203 subindex
        [FieldOffset(14)]
        public Byte Subindex4;       // Read Register Object 0x3204 subindex

    }
}
