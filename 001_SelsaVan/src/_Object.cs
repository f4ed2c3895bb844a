/*
 * Holds the shared data of this namespace: fixed-size tables of tuning-object descriptors for six
 * prefixed groups, two lists of homing method codes, process-wide flags, two parallel sets of
 * string buffers, a bindable summary object, event payload classes and a static store of text
 * values. Every descriptor array in Object is allocated at a fixed length, but each slot starts as
 * a default _OBJECT_TUNINNG_, so Index and SubIdx read 0 and the strings read null until something
 * assigns them. ObjectData and FileLoadData expose string arrays whose lengths match level by
 * level, so any slot index valid in one is valid in the other. Collapse repeats most CollapseText
 * names as instance properties that raise PropertyChanged on every set, and the
 * Receive...EventArgs classes carry the same kinds of values as plain public fields. State kept in
 * the static classes lives for the whole process and is visible to every caller.
 */
using System;

namespace SelsaVan
{
    public partial class Object
    {
        /// <summary>
        /// The codes are stored as strings, so lookups compare text: "-1" matches only the text
        /// "-1", and a value such as "01" or " 1" would match nothing. There are 21 entries, 15
        /// positive and 6 negative.
        /// </summary>
        public string[] Homing_method = new string[21] { "1", "2", "7", "8", "9", "10", "11", "12", "13", "14", "24", "28", "33", "34", "35", "-1", "-2", "-3", "-4", "-5", "-6" };

        /// <summary>
        /// Each of these 4 codes also appears in Homing_method, so this list is a strict subset of
        /// the 21-entry list above.
        /// </summary>
        public string[] L7MMT_Homing_method = new string[4] { "7", "8", "11", "12" };

        /// <summary>
        /// Each group allocates its arrays once per Object instance, with lengths fixed at
        /// construction; writing past, for example, index 8 of this 9-slot array throws
        /// IndexOutOfRangeException. Because the element type is a struct, writing arr[i].Text
        /// changes the stored slot, while copying arr[i] into a local and editing the local leaves
        /// the array unchanged.
        /// </summary>
        public _OBJECT_TUNINNG_[] L7P_SelDrvObject = new _OBJECT_TUNINNG_[9];
        /// <summary>
        /// Motor/encoder tables differ in length between groups (29 here, 31 for L7NH, 32 for
        /// PHOX), so a loop over them must use each array's own Length and not a shared constant.
        /// </summary>
        public _OBJECT_TUNINNG_[] L7P_MotorEncObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] L7P_ControlModeObject = new _OBJECT_TUNINNG_[1];
        public _OBJECT_TUNINNG_[] L7P_ControlObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] L7P_GeneralObject = new _OBJECT_TUNINNG_[32];
        public _OBJECT_TUNINNG_[] L7P_InOutObject = new _OBJECT_TUNINNG_[33];
        public _OBJECT_TUNINNG_[] L7P_HomeObject = new _OBJECT_TUNINNG_[9];

        /// <summary>
        /// The L7NH group uses 31 MotorEnc slots, 2 more than L7P, while its other six arrays keep
        /// the L7P lengths.
        /// </summary>
        public _OBJECT_TUNINNG_[] L7NH_SelDrvObject = new _OBJECT_TUNINNG_[9];
        public _OBJECT_TUNINNG_[] L7NH_NHMotorEncObject = new _OBJECT_TUNINNG_[31];
        public _OBJECT_TUNINNG_[] L7NH_ControlModeObject = new _OBJECT_TUNINNG_[1];
        public _OBJECT_TUNINNG_[] L7NH_ControlObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] L7NH_NHGeneralObject = new _OBJECT_TUNINNG_[32];
        public _OBJECT_TUNINNG_[] L7NH_NHInOutObject = new _OBJECT_TUNINNG_[33];
        public _OBJECT_TUNINNG_[] L7NH_HomeObject = new _OBJECT_TUNINNG_[9];

        public _OBJECT_TUNINNG_[] L7C_SelDrvObject = new _OBJECT_TUNINNG_[9];
        public _OBJECT_TUNINNG_[] L7C_MotorEncObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] L7C_ControlModeObject = new _OBJECT_TUNINNG_[1];
        public _OBJECT_TUNINNG_[] L7C_ControlObject = new _OBJECT_TUNINNG_[29];
        /// <summary>
        /// At 36 slots this is the longest General table of any group; ObjectData.LEVEL_5 and
        /// FileLoadData.LEVEL_5 are also 36 long.
        /// </summary>
        public _OBJECT_TUNINNG_[] L7C_GeneralObject = new _OBJECT_TUNINNG_[36];
        /// <summary>
        /// The L7C InOut table has 15 slots, against 33 for L7P, L7NH, PEGA and iX7NH and 18 for
        /// PHOX.
        /// </summary>
        public _OBJECT_TUNINNG_[] L7C_InOutObject = new _OBJECT_TUNINNG_[15];
        public _OBJECT_TUNINNG_[] L7C_HomeObject = new _OBJECT_TUNINNG_[9];

        public _OBJECT_TUNINNG_[] PEGA_SelDrvObject = new _OBJECT_TUNINNG_[9];
        public _OBJECT_TUNINNG_[] PEGA_MotorEncObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] PEGA_ControlModeObject = new _OBJECT_TUNINNG_[1];
        public _OBJECT_TUNINNG_[] PEGA_ControlObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] PEGA_GeneralObject = new _OBJECT_TUNINNG_[32];
        public _OBJECT_TUNINNG_[] PEGA_InOutObject = new _OBJECT_TUNINNG_[33];
        public _OBJECT_TUNINNG_[] PEGA_HomeObject = new _OBJECT_TUNINNG_[9];

        /// <summary>
        /// Among these declarations the iX7NH group has five arrays rather than seven: there is no
        /// ControlModeObject or ControlObject for it. Its General table is 30 long, 2 shorter than
        /// L7P's.
        /// </summary>
        public _OBJECT_TUNINNG_[] iX7NH_SelDrvObject = new _OBJECT_TUNINNG_[9];
        public _OBJECT_TUNINNG_[] iX7NH_NHMotorEncObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] iX7NH_NHGeneralObject = new _OBJECT_TUNINNG_[30];
        public _OBJECT_TUNINNG_[] iX7NH_NHInOutObject = new _OBJECT_TUNINNG_[33];
        public _OBJECT_TUNINNG_[] iX7NH_HomeObject = new _OBJECT_TUNINNG_[9];

        public _OBJECT_TUNINNG_[] PHOX_SelDrvObject = new _OBJECT_TUNINNG_[9];
        /// <summary>
        /// PHOX has the longest MotorEnc table (32) and a short InOut table (18); the 32 matches
        /// the length of ObjectData.LEVEL_2.
        /// </summary>
        public _OBJECT_TUNINNG_[] PHOX_MotorEncObject = new _OBJECT_TUNINNG_[32];
        public _OBJECT_TUNINNG_[] PHOX_ControlModeObject = new _OBJECT_TUNINNG_[1];
        public _OBJECT_TUNINNG_[] PHOX_ControlObject = new _OBJECT_TUNINNG_[29];
        public _OBJECT_TUNINNG_[] PHOX_GeneralObject = new _OBJECT_TUNINNG_[32];
        public _OBJECT_TUNINNG_[] PHOX_InOutObject = new _OBJECT_TUNINNG_[18];
        public _OBJECT_TUNINNG_[] PHOX_HomeObject = new _OBJECT_TUNINNG_[9];



        /// <summary>
        /// Describes one tunable entry by Index plus SubIdx, with a length, a label, a default
        /// given as text and a type name as text. As a value type, default(_OBJECT_TUNINNG_) has
        /// Index 0, SubIdx 0, Lenght 0 and all three strings null, and that is what every freshly
        /// allocated array above holds.
        /// </summary>
        public struct _OBJECT_TUNINNG_
        {
            /// <summary>
            /// The pair Index/SubIdx identifies the entry; ushort limits Index to 0..65535 and byte
            /// limits SubIdx to 0..255.
            /// </summary>
            public ushort Index;
            public byte SubIdx;
            /// <summary>
            /// The spelling Lenght is the field name itself; code has to use it exactly as written.
            /// </summary>
            public ushort Lenght;
            public string Text;
            /// <summary>
            /// Default is a string and not a number, so a caller must parse it according to Type
            /// before using it as a numeric value.
            /// </summary>
            public string Default;
            public string Type;
        }
    }

    /// <summary>
    /// Process-wide flags and a selection number with plain get/set accessors and no validation, so
    /// any value written by one caller is what every later reader sees.
    /// </summary>
    static class WizardGlobalVar
    {
        private static bool _Setup_Done;
        public static bool Setup_Done
        {
            get { return _Setup_Done; }
            set { _Setup_Done = value; }
        }

        /// <summary>
        /// UInt16 allows 0..65535, and 0 is both the initial value and a value a setter can store,
        /// so reading 0 does not show whether anything was ever assigned.
        /// </summary>
        private static UInt16 _Select_DrvModel;
        public static UInt16 Select_DrvModel
        {
            get { return _Select_DrvModel; }
            set { _Select_DrvModel = value; }
        }


        private static bool _Connection;
        public static bool Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }

    }

    /// <summary>
    /// Eight LEVEL arrays with lengths 1, 9, 32, 1, 29, 36, 33 and 9. The values 9, 32, 1, 29, 36,
    /// 33 and 9 for LEVEL_1 through LEVEL_7 equal the largest SelDrv, MotorEnc, ControlMode,
    /// Control, General, InOut and Home lengths in Object.
    /// </summary>
    static class ObjectData
    {
        /// <summary>
        /// Every slot starts null. The setter replaces the whole array, so a caller that cached the
        /// old reference keeps reading the old array after a set.
        /// </summary>
        private static string[] _LEVEL_0 = new string[1];
        public static string[] LEVEL_0
        {
            get { return _LEVEL_0; }
            set { _LEVEL_0 = value; }
        }

        private static string[] _LEVEL_1 = new string[9];
        public static string[] LEVEL_1
        {
            get { return _LEVEL_1; }
            set { _LEVEL_1 = value; }
        }

        /// <summary>
        /// The 32 slots are more than the 29 MotorEnc entries of L7P, PEGA and iX7NH, so when one
        /// of those tables is copied in, slots 29..31 keep their earlier content (null at first).
        /// </summary>
        private static string[] _LEVEL_2 = new string[32];
        public static string[] LEVEL_2
        {
            get { return _LEVEL_2; }
            set { _LEVEL_2 = value; }
        }

        private static string[] _LEVEL_3 = new string[1];
        public static string[] LEVEL_3
        {
            get { return _LEVEL_3; }
            set { _LEVEL_3 = value; }
        }


        private static string[] _LEVEL_4 = new string[29];
        public static string[] LEVEL_4
        {
            get { return _LEVEL_4; }
            set { _LEVEL_4 = value; }
        }

        /// <summary>
        /// The 36 slots are 4 more than the 32-entry General tables, so a shorter copy leaves the
        /// trailing slots untouched.
        /// </summary>
        private static string[] _LEVEL_5 = new string[36];
        public static string[] LEVEL_5
        {
            get { return _LEVEL_5; }
            set { _LEVEL_5 = value; }
        }

        private static string[] _LEVEL_6 = new string[33];
        public static string[] LEVEL_6
        {
            get { return _LEVEL_6; }
            set { _LEVEL_6 = value; }
        }

        private static string[] _LEVEL_7 = new string[9];
        public static string[] LEVEL_7
        {
            get { return _LEVEL_7; }
            set { _LEVEL_7 = value; }
        }

    }

    /// <summary>
    /// Same layout and lengths as ObjectData, but held in separate arrays, so writing into one set
    /// never changes the other.
    /// </summary>
    static class FileLoadData
    {
        /// <summary>
        /// Slots start null here too, and the setter swaps the array reference instead of copying
        /// its elements.
        /// </summary>
        private static string[] _LEVEL_0 = new string[1];
        public static string[] LEVEL_0
        {
            get { return _LEVEL_0; }
            set { _LEVEL_0 = value; }
        }

        private static string[] _LEVEL_1 = new string[9];
        public static string[] LEVEL_1
        {
            get { return _LEVEL_1; }
            set { _LEVEL_1 = value; }
        }

        private static string[] _LEVEL_2 = new string[32];
        public static string[] LEVEL_2
        {
            get { return _LEVEL_2; }
            set { _LEVEL_2 = value; }
        }

        private static string[] _LEVEL_3 = new string[1];
        public static string[] LEVEL_3
        {
            get { return _LEVEL_3; }
            set { _LEVEL_3 = value; }
        }


        private static string[] _LEVEL_4 = new string[29];
        public static string[] LEVEL_4
        {
            get { return _LEVEL_4; }
            set { _LEVEL_4 = value; }
        }

        private static string[] _LEVEL_5 = new string[36];
        public static string[] LEVEL_5
        {
            get { return _LEVEL_5; }
            set { _LEVEL_5 = value; }
        }

        private static string[] _LEVEL_6 = new string[33];
        public static string[] LEVEL_6
        {
            get { return _LEVEL_6; }
            set { _LEVEL_6 = value; }
        }

        private static string[] _LEVEL_7 = new string[9];
        public static string[] LEVEL_7
        {
            get { return _LEVEL_7; }
            set { _LEVEL_7 = value; }
        }

    }


    /// <summary>
    /// Each property setter stores the value and raises PropertyChanged with the property's own
    /// name, with no equality check, so assigning the same text again still notifies every
    /// listener.
    /// </summary>
    public class Collapse : System.ComponentModel.INotifyPropertyChanged
    {
        #region Declare
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null test so that a subscriber removed
        /// between the test and the call cannot leave a null delegate to invoke. With no
        /// subscribers the method does nothing.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// All backing fields start as "" rather than null, so a listener reading a property before
        /// any set gets an empty string. A setter given null stores null, because nothing in the
        /// setter replaces it.
        /// </summary>
        private string _DriveModel = "";
        public string DriveModel
        {
            get
            {
                return _DriveModel;
            }
            set
            {
                _DriveModel = value;
                // The name passed here must match the property name exactly; a listener that
                // filters by name would not react to a misspelled string.
                OnPropertyChanged("DriveModel");
            }
        }

        private string _MotorID = "";
        public string MotorID
        {
            get
            {
                return _MotorID;
            }
            set
            {
                _MotorID = value;
                OnPropertyChanged("MotorID");
            }
        }

        private string _EncoderType = "";
        public string EncoderType
        {
            get
            {
                return _EncoderType;
            }
            set
            {
                _EncoderType = value;
                OnPropertyChanged("EncoderType");
            }
        }

        private string _Resolution = "";
        public string Resolution
        {
            get
            {
                return _Resolution;
            }
            set
            {
                _Resolution = value;
                OnPropertyChanged("Resolution");
            }
        }

        private string _ControlMode = "";
        public string ControlMode
        {
            get
            {
                return _ControlMode;
            }
            set
            {
                _ControlMode = value;
                OnPropertyChanged("ControlMode");
            }
        }

        private string _Coordinate = "";
        public string Coordinate
        {
            get
            {
                return _Coordinate;
            }
            set
            {
                _Coordinate = value;
                OnPropertyChanged("Coordinate");
            }
        }

        private string _Override = "";
        public string Override
        {
            get
            {
                return _Override;
            }
            set
            {
                _Override = value;
                OnPropertyChanged("Override");
            }
        }

        private string _PulseLogic = "";
        public string PulseLogic
        {
            get
            {
                return _PulseLogic;
            }
            set
            {
                _PulseLogic = value;
                OnPropertyChanged("PulseLogic");
            }
        }

        private string _PulseFilter = "";
        public string PulseFilter
        {
            get
            {
                return _PulseFilter;
            }
            set
            {
                _PulseFilter = value;
                OnPropertyChanged("PulseFilter");
            }
        }

        private string _VelMode = "";
        public string VelMode
        {
            get
            {
                return _VelMode;
            }
            set
            {
                _VelMode = value;
                OnPropertyChanged("VelMode");
            }
        }

        private string _AnVelCmd = "";
        public string AnVelCmd
        {
            get
            {
                return _AnVelCmd;
            }
            set
            {
                _AnVelCmd = value;
                OnPropertyChanged("AnVelCmd");
            }
        }

        private string _AntqCmd = "";
        public string AntqCmd
        {
            get
            {
                return _AntqCmd;
            }
            set
            {
                _AntqCmd = value;
                OnPropertyChanged("AntqCmd");
            }
        }

        private string _SpdLmt = "";
        public string SpdLmt
        {
            get
            {
                return _SpdLmt;
            }
            set
            {
                _SpdLmt = value;
                OnPropertyChanged("SpdLmt");
            }
        }

        private string _Rotate = "";
        public string Rotate
        {
            get
            {
                return _Rotate;
            }
            set
            {
                _Rotate = value;
                OnPropertyChanged("Rotate");
            }
        }

        private string _GearRatio = "";
        public string GearRatio
        {
            get
            {
                return _GearRatio;
            }
            set
            {
                _GearRatio = value;
                OnPropertyChanged("GearRatio");
            }
        }

        private string _EmgStop = "";
        public string EmgStop
        {
            get
            {
                return _EmgStop;
            }
            set
            {
                _EmgStop = value;
                OnPropertyChanged("EmgStop");
            }
        }

        private string _EmgTorque = "";
        public string EmgTorque
        {
            get
            {
                return _EmgTorque;
            }
            set
            {
                _EmgTorque = value;
                OnPropertyChanged("EmgTorque");
            }
        }

        private string _BakeSignal = "";
        public string BakeSignal
        {
            get
            {
                return _BakeSignal;
            }
            set
            {
                _BakeSignal = value;
                OnPropertyChanged("BakeSignal");
            }
        }

        private string _TqLmTFunc = "";
        public string TqLmTFunc
        {
            get
            {
                return _TqLmTFunc;
            }
            set
            {
                _TqLmTFunc = value;
                OnPropertyChanged("TqLmTFunc");
            }
        }

        private string _POSSignal = "";
        public string POSSignal
        {
            get
            {
                return _POSSignal;
            }
            set
            {
                _POSSignal = value;
                OnPropertyChanged("POSSignal");
            }
        }

        private string _SPDSignal = "";
        public string SPDSignal
        {
            get
            {
                return _SPDSignal;
            }
            set
            {
                _SPDSignal = value;
                OnPropertyChanged("SPDSignal");
            }
        }

        private string _Input = "";
        public string Input
        {
            get
            {
                return _Input;
            }
            set
            {
                _Input = value;
                OnPropertyChanged("Input");
            }
        }

        private string _Output = "";
        public string Output
        {
            get
            {
                return _Output;
            }
            set
            {
                _Output = value;
                OnPropertyChanged("Output");
            }
        }

        private string _AnMon = "";
        public string AnMon
        {
            get
            {
                return _AnMon;
            }
            set
            {
                _AnMon = value;
                OnPropertyChanged("AnMon");
            }
        }

        private string _Homing = "";
        public string Homing
        {
            get
            {
                return _Homing;
            }
            set
            {
                _Homing = value;
                OnPropertyChanged("Homing");
            }
        }

        private string _Save = "";
        public string Save
        {
            get
            {
                return _Save;
            }
            set
            {
                _Save = value;
                OnPropertyChanged("Save");
            }
        }
        #endregion
    }

    /// <summary>
    /// Payload for passing motor selection values as strings; all four fields start null unless the
    /// sender sets them.
    /// </summary>
    public class ReceiveMotorDataEventArgs : EventArgs
    {
        public string Select_Manual;
        public string MotorID;
        public string EncType;
        public string EncRes;
    }

    /// <summary>
    /// Carries the control mode both as a number and as text; nothing here keeps the two
    /// consistent, so the receiver takes whichever field the sender filled.
    /// </summary>
    public class ReceiveControlModeDataEventArgs : EventArgs
    {
        public UInt16 Num_controlMode;
        public string controlMode;
    }

    /// <summary>
    /// Holds the reference-related values, which share names with the Collapse properties
    /// Coordinate through SpdLmt, plus Select_VelMode, which has no matching Collapse property.
    /// </summary>
    public class ReceiveReferenceDataEventArgs: EventArgs
    {
        public string Coordinate;
        public string Override;
        public string PulseLogic;
        public string PulseFilter;
        public string VelMode;
        public string AnVelCmd;
        public string AntqCmd;
        public string SpdLmt;
        public string Select_VelMode;
    }

    /// <summary>
    /// The eight fields have the same names as the Collapse properties Rotate through SPDSignal, so
    /// a handler can copy them across one by one.
    /// </summary>
    public class ReceiveGeneralDataEventArgs : EventArgs
    {
        public string Rotate;
        public string GearRatio;
        public string EmgStop;
        public string EmgTorque;
        public string BakeSignal;
        public string TqLmTFunc;
        public string POSSignal;
        public string SPDSignal;
    }

    /// <summary>
    /// AnMonitor here pairs by content with the property AnMon in Collapse and txtAnMon in
    /// CollapseText; the names differ, so a copy must map them by hand.
    /// </summary>
    public class ReceiveIOSignalDataEventArgs : EventArgs
    {
        public string Input;
        public string Output;
        public string AnMonitor;
    }

    /// <summary>
    /// Single-value payloads, like ReceiveSaveDataEventArgs below, each carrying one string that
    /// starts null.
    /// </summary>
    public class ReceiveHomingDataEventArgs : EventArgs
    {
        public string Homing;
    }

    public class ReceiveSaveDataEventArgs : EventArgs
    {
        public string Save;
    }

    /// <summary>
    /// ProductCode and Revision are unsigned 32-bit values, 0..4294967295, and read 0 until set.
    /// </summary>
    public class DriveInfoEventArgs : EventArgs
    {
        public string DriveName;
        public UInt32 ProductCode;
        public UInt32 Revision;
    }

    /// <summary>
    /// Two UInt16 indices, each 0..65535; nothing in this class checks them against the length of
    /// any array.
    /// </summary>
    public class DriveTypeEventArgs : EventArgs
    {
        public UInt16 DriveTypeIndex;
        public UInt16 ESIIndex;
    }

    /// <summary>
    /// Static text store with one entry per summary item, each starting as "", plus a bool flag and
    /// integer counters. Being static, its values outlive any single Collapse instance, and every
    /// caller reads and writes the same copy.
    /// </summary>
    static class CollapseText
    {
        /// <summary>
        /// txtSelectModel has no Collapse property of the same name; Collapse uses DriveModel for
        /// its first item.
        /// </summary>
        private static string _txtSelectModel = "";
        public static string txtSelectModel
        {
            get { return _txtSelectModel; }
            set { _txtSelectModel = value; }
        }


        private static string _txtMotorID = "";
        public static string txtMotorID
        {
            get { return _txtMotorID; }
            set { _txtMotorID = value; }
        }


        private static string _txtEncoderType = "";
        public static string txtEncoderType
        {
            get { return _txtEncoderType; }
            set { _txtEncoderType = value; }
        }

        private static string _txtResolution = "";
        public static string txtResolution
        {
            get { return _txtResolution; }
            set { _txtResolution = value; }
        }

        private static string _txtControlMode = "";
        public static string txtControlMode
        {
            get { return _txtControlMode; }
            set { _txtControlMode = value; }
        }


        private static string _txtCoordinate = "";
        public static string txtCoordinate
        {
            get { return _txtCoordinate; }
            set { _txtCoordinate = value; }
        }

        private static string _txtOverride = "";
        public static string txtOverride
        {
            get { return _txtOverride; }
            set { _txtOverride = value; }
        }

        private static string _txtPulseLogic = "";
        public static string txtPulseLogic
        {
            get { return _txtPulseLogic; }
            set { _txtPulseLogic = value; }
        }



        private static string _txtPulseFilter = "";
        public static string txtPulseFilter
        {
            get { return _txtPulseFilter; }
            set { _txtPulseFilter = value; }
        }


        private static string _txtVelMode = "";
        public static string txtVelMode
        {
            get { return _txtVelMode; }
            set { _txtVelMode = value; }
        }

        private static string _txtAnVelCmd = "";
        public static string txtAnVelCmd
        {
            get { return _txtAnVelCmd; }
            set { _txtAnVelCmd = value; }
        }



        private static string _txtAntqCmd = "";
        public static string txtAntqCmd
        {
            get { return _txtAntqCmd; }
            set { _txtAntqCmd = value; }
        }

        private static string _txtSpdLmt = "";
        public static string txtSpdLmt
        {
            get { return _txtSpdLmt; }
            set { _txtSpdLmt = value; }
        }

        private static string _txtRotate = "";
        public static string txtRotate
        {
            get { return _txtRotate; }
            set { _txtRotate = value; }
        }

        private static string _txtGearRatio = "";
        public static string txtGearRatio
        {
            get { return _txtGearRatio; }
            set { _txtGearRatio = value; }
        }

        private static string _txtEmgStop = "";
        public static string txtEmgStop
        {
            get { return _txtEmgStop; }
            set { _txtEmgStop = value; }
        }

        private static string _txtEmgTorque = "";
        public static string txtEmgTorque
        {
            get { return _txtEmgTorque; }
            set { _txtEmgTorque = value; }
        }

        private static string _txtBakeSignal = "";
        public static string txtBakeSignal
        {
            get { return _txtBakeSignal; }
            set { _txtBakeSignal = value; }
        }

        private static string _txtTqLmTFunc = "";
        public static string txtTqLmTFunc
        {
            get { return _txtTqLmTFunc; }
            set { _txtTqLmTFunc = value; }
        }

        private static string _txtPOSSignal = "";
        public static string txtPOSSignal
        {
            get { return _txtPOSSignal; }
            set { _txtPOSSignal = value; }
        }

        private static string _txtSPDSignal = "";
        public static string txtSPDSignal
        {
            get { return _txtSPDSignal; }
            set { _txtSPDSignal = value; }
        }

        private static string _txtInput = "";
        public static string txtInput
        {
            get { return _txtInput; }
            set { _txtInput = value; }
        }

        private static string _txtOutput = "";
        public static string txtOutput
        {
            get { return _txtOutput; }
            set { _txtOutput = value; }
        }

        private static string _txtAnMon = "";
        public static string txtAnMon
        {
            get { return _txtAnMon; }
            set { _txtAnMon = value; }
        }

        private static string _txtHoming = "";
        public static string txtHoming
        {
            get { return _txtHoming; }
            set { _txtHoming = value; }
        }

        private static string _txtSave = "";
        public static string txtSave
        {
            get { return _txtSave; }
            set { _txtSave = value; }
        }

        /// <summary>
        /// txtSelHomeMethod and txtSelTorqueLmt exist only here, with no matching property in
        /// Collapse.
        /// </summary>
        private static string _txtSelHomeMethod = "";
        public static string txtSelHomeMethod
        {
            get { return _txtSelHomeMethod; }
            set { _txtSelHomeMethod = value; }
        }

        private static string _txtSelTorqueLmt = "";
        public static string txtSelTorqueLmt
        {
            get { return _txtSelTorqueLmt; }
            set { _txtSelTorqueLmt = value; }
        }


        /// <summary>
        /// Starts false and changes only when a caller assigns it; nothing in this class resets it.
        /// </summary>
        private static bool _changeConMode = false;
        public static bool changeConMode
        {
            get { return _changeConMode; }
            set { _changeConMode = value; }
        }

        /// <summary>
        /// These int values start at 0 and are plain storage: there is no increment method, so any
        /// counting is done by callers through get and set, and int wraps past 2147483647 in
        /// unchecked code.
        /// </summary>
        private static int _changeInput = 0;
        public static int changeInput
        {
            get { return _changeInput; }
            set { _changeInput = value; }
        }

        private static int _changeOutput = 0;
        public static int changeOutput
        {
            get { return _changeOutput; }
            set { _changeOutput = value; }
        }

        private static int _changeAnMon = 0;
        public static int changeAnMon
        {
            get { return _changeAnMon; }
            set { _changeAnMon = value; }
        }

        /// <summary>
        /// The name uses Brake while the matching Collapse property and text field use Bake
        /// (BakeSignal, txtBakeSignal), so searching for either spelling alone misses the other.
        /// </summary>
        private static int _changeBrakeSignal = 0;
        public static int changeBrakeSignal
        {
            get { return _changeBrakeSignal; }
            set { _changeBrakeSignal = value; }
        }

        private static int _changeSPDSignal = 0;
        public static int changeSPDSignal
        {
            get { return _changeSPDSignal; }
            set { _changeSPDSignal = value; }
        }

        /// <summary>
        /// Like the other change values, a plain stored int with no range check, so negative
        /// numbers are accepted as readily as positive ones.
        /// </summary>
        private static int _changePOSSignal = 0;
        public static int changePOSSignal
        {
            get { return _changePOSSignal; }
            set { _changePOSSignal = value; }
        }
    }
}
