/*
 * Holds drive trace data and turns raw alarm and sampling values into display text. TraceData is
 * one captured trace: four float channels of 250 samples each, the item each channel records,
 * sampling and position settings, the alarm code and time strings. OnlineTraceData keeps the
 * user's current online trace setup in static fields, so every reader in the process shares one
 * copy. AlarmTrace formats an alarm code as bracketed hex text plus a name from one of two tables,
 * and scales a sampling count to a time value.
 */
using System;

namespace SelsaVan
{
    public class TraceData
    {
        /// <summary>
        /// Raw sampling count with no scaling applied here; AlarmTrace.SamplingTime converts counts
        /// of this kind at 0.000125 each.
        /// </summary>
        public uint SamplingTime = 0;
        /// <summary>
        /// Position and AlarmCode are raw unsigned values with no range check here, and all three
        /// start at 0.
        /// </summary>
        public uint Position = 0;
        /// <summary>
        /// AlarmTrace.Alarm_Info and SystemServo_Alarm_Info turn a value like this into text such
        /// as [51] ERRCODE_FOLLOWING.
        /// </summary>
        public uint AlarmCode = 0;

        /// <summary>
        /// Each channel array is created with 250 entries when the object is built, so a fresh
        /// trace holds 250 zero samples per channel before any data is copied in.
        /// </summary>
        public float[] Channel_1 = new float[250];
        public float[] Channel_2 = new float[250];
        public float[] Channel_3 = new float[250];
        public float[] Channel_4 = new float[250];

        /// <summary>
        /// Item recorded by each channel, paired by number with Channel_1 to Channel_4; these start
        /// at 0 and the strings below start as null.
        /// </summary>
        public uint Sel_CH1;
        public uint Sel_CH2;
        public uint Sel_CH3;
        public uint Sel_CH4;

        /// <summary>
        /// Time, date and duration are kept as ready-formatted strings, not as parsed time values.
        /// </summary>
        public string setTime;
        public string setDate;
        public string dureTime;

        public TraceData()
        {
        }

        ~TraceData()
        {
        }
    }
    
    /// <summary>
    /// Static store of the trace settings the user chose, shared process-wide; it has no locking
    /// and no change notification, so a reader sees whatever was last assigned. Unlike TraceData,
    /// the sampling time here is a string and the channel selections are signed ints.
    /// </summary>
    internal static class OnlineTraceData
    {
        // 유저가 설정한 내역들
        static private string _SamplingTime;
        /// <summary>
        /// Defaults are 0 for the numeric fields and null for _SamplingTime until something assigns
        /// them.
        /// </summary>
        static private uint _Position;
        /// <summary>
        /// _Sel_CHn holds the item chosen for channel n and _Sel_Object_CHn the object chosen for
        /// that same channel; the two sets are separate fields that are set independently.
        /// </summary>
        static private int _Sel_CH1;
        static private int _Sel_CH2;
        static private int _Sel_CH3;
        static private int _Sel_CH4;
        static private int _Sel_Object_CH1;
        static private int _Sel_Object_CH2;
        static private int _Sel_Object_CH3;
        static private int _Sel_Object_CH4;

        // Sampling Time을 반환 합니다.
        static public string SamplingTime	
        { 
            get { return _SamplingTime; } 
            set { _SamplingTime = value; } 
        }
        // Position을 반환 합니다.
        static public uint Position 
        { 
            get { return _Position; } 
            set { _Position = value; } 
        }
        // Trace의 Channel1에 설정된 항목을 반환 합니다.
        static public int Sel_CH1 
        { 
            get { return _Sel_CH1; } 
            set { _Sel_CH1 = value; } 
        }
        // Trace의 Channel2에 설정된 항목을 반환 합니다.
        static public int Sel_CH2 
        { 
            get { return _Sel_CH2; }
            set { _Sel_CH2 = value; } 
        }
        // Trace의 Channel3에 설정된 항목을 반환 합니다.
        static public int Sel_CH3 
        { 
            get { return _Sel_CH3; }
            set { _Sel_CH3 = value; } 
        }
        // Trace의 Channel4에 설정된 항목을 반환 합니다.
        static public int Sel_CH4 
        { 
            get { return _Sel_CH4; } 
            set { _Sel_CH4 = value; } 
        }
        // Trace의 Channel1에 선택된 Object 항목을 반환 합니다.
        static public int Sel_Object_CH1
        {
            get { return _Sel_Object_CH1; }
            set { _Sel_Object_CH1 = value; }
        }
        // Trace의 Channel2에 선택된 Object 항목을 반환 합니다.
        static public int Sel_Object_CH2
        {
            get { return _Sel_Object_CH2; }
            set { _Sel_Object_CH2 = value; }
        }
        // Trace의 Channel3에 선택된 Object 항목을 반환 합니다.
        static public int Sel_Object_CH3 
        { 
            get { return _Sel_Object_CH3; }
            set { _Sel_Object_CH3 = value; } 
        }
        // Trace의 Channel4에 선택된 Object 항목을 반환 합니다.
        static public int Sel_Object_CH4 
        {
            get { return _Sel_Object_CH4; }
            set { _Sel_Object_CH4 = value; } 
        }
    }

    /// <summary>
    /// Holds no fields, so one instance can serve any number of lookups and conversions.
    /// </summary>
    public class AlarmTrace
    {
        // 알람 코드를 반환 한다.
        public string Alarm_Info(uint alarmcode) 
        {
            // Every branch of the switch, the default included, assigns this, so it is never null
            // at the return.
            string tempAlarm = null;
            // Format X gives uppercase hex with no padding, so case labels must be written the
            // same way: 16 becomes "10", 42 becomes "2A", and 0 becomes "0", not "00".
            string strAlramCode = alarmcode.ToString("X");

            switch (strAlramCode)
            {
                // Entries run in ascending hex order grouped by leading digit, 1x through 7x;
                // values in gaps such as 2E, 2F or 47 to 4F have no case and fall to the default.
                case "10":
                    tempAlarm = "ERRCODE_IPM_FAULT";
                    break;
                case "11":
                    tempAlarm = "ERRCODE_IPM_TEMP";
                    break;
                case "12":
                    tempAlarm = "ERRCODE_U_CURR";
                    break;
                case "13":
                    tempAlarm = "ERRCODE_V_CURR";
                    break;
                case "14":
                    tempAlarm = "ERRCODE_OV_CURR";
                    break;
                case "15":
                    tempAlarm = "ERRCODE_CURR_OFFSET";
                    break;
                case "16":
                    tempAlarm = "ERRCODE_OV_CURR_CL";
                    break;
                case "17":
                    tempAlarm = "ERRCODE_RESERVED17";
                    break;
                case "18":
                    tempAlarm = "ERRCODE_ENC_TX_FAIL";
                    break;
                case "19":
                    tempAlarm = "ERRCODE_ENC_BUS_FAIL";
                    break;
                case "20":
                    tempAlarm = "ERRCODE_INST_OVLOAD";
                    break;
                case "21":
                    tempAlarm = "ERRCODE_CONT_OVLOAD";
                    break;
                case "22":
                    tempAlarm = "ERRCODE_DRIVE_TEMP1";
                    break;
                case "23":
                    tempAlarm = "ERRCODE_REG_OVLOAD";
                    break;
                case "24":
                    tempAlarm = "ERRCODE_OPEN_MTR_CABLE";
                    break;
                case "25":
                    tempAlarm = "ERRCODE_DRIVE_TEMP2";
                    break;
                case "26":
                    tempAlarm = "ERRCODE_ENCODER_TEMP";
                    break;
                case "27":
                    tempAlarm = "ERRCODE_MOTOR_TEMP";
                    break;
                case "28":
                    tempAlarm = "ERRCODE_FAN_TRIP";
                    break;
                case "29":
                    tempAlarm = "ERRCODE_RB_FAULT";
                    break;
                // Lettered labels match only because X emits uppercase; 42 formats as "2A" and
                // returns "[2A] ERRCODE_C_HEAT_TEMP".
                case "2A":
                    tempAlarm = "ERRCODE_C_HEAT_TEMP";
                    break;
                case "2B":
                    tempAlarm = "ERRCODE_C_RB_OV_CUR";
                    break;
                case "2C":
                    tempAlarm = "ERRCODE_C_FAN_TRIP";
                    break;
                case "2D":
                    tempAlarm = "ERRCODE_C_TEMP";
                    break;
                case "30":
                    tempAlarm = "ERRCODE_ENC_COMM";
                    break;
                case "31":
                    tempAlarm = "ERRCODE_OPEN_ENC_CABLE";
                    break;
                case "32":
                    tempAlarm = "ERRCODE_ENC_DATA";
                    break;
                case "33":
                    tempAlarm = "ERRCODE_MTR_SETTING";
                    break;
                case "34":
                    tempAlarm = "ERRCODE_ZPHASE_OPEN";
                    break;
                case "35":
                    tempAlarm = "ERRCODE_LOW_BATT";
                    break;
                case "36":
                    tempAlarm = "ERRCODE_SIN_AMPLITUDE";
                    break;
                case "37":
                    tempAlarm = "ERRCODE_SIN_FREQUENCY";
                    break;
                case "38":
                    tempAlarm = "ERRCODE_ENC_SETTING";
                    break;
                case "39":
                    tempAlarm = "ERRCODE_ENC_TEMP";
                    break;
                case "3A":
                    tempAlarm = "ERRCODE_ENC_LIGHTSOURCE";
                    break;
                case "3B":
                    tempAlarm = "ERRCODE_ENC_POSITION";
                    break;
                case "3C":
                    tempAlarm = "ERRCODE_ENC_OVERVOLTAGE";
                    break;
                case "3D":
                    tempAlarm = "ERRCODE_ENC_UNDERVOLTAGE";
                    break;
                case "3E":
                    tempAlarm = "ERRCODE_ENC_OVERCURRENT";
                    break;
                case "3F":
                    tempAlarm = "ERRCODE_ENC_BATTARY_FAILURE";
                    break;
                case "40":
                    tempAlarm = "ERRCODE_UD_VTG";
                    break;
                case "41":
                    tempAlarm = "ERRCODE_OV_VTG";
                    break;
                case "42":
                    tempAlarm = "ERRCODE_RST_PWR_FAIL";
                    break;
                case "43":
                    tempAlarm = "ERRCODE_CONT_PWR_FAIL";
                    break;
                // In this table 44 and 46 give the same name and 45 has no case, so 45 falls to
                // the default; SystemServo_Alarm_Info names all three separately.
                case "44":
                    tempAlarm = "ERRCODE_DC_FAN_TRIP";
                    break;
                case "46":
                    tempAlarm = "ERRCODE_DC_FAN_TRIP";
                    break;
                case "50":
                    tempAlarm = "ERRCODE_OV_SPD";
                    break;
                case "51":
                    tempAlarm = "ERRCODE_FOLLOWING";
                    break;
                case "52":
                    tempAlarm = "ERRCODE_ESTOP";
                    break;
                case "53":
                    tempAlarm = "ERRCODE_SPD_DEVIATION";
                    break;
                case "54":
                    tempAlarm = "ERRCODE_POS_DIFFERENCE";
                    break;
                case "55":
                    tempAlarm = "ERRCODE_STO_OPEN";
                    break;
                case "60":
                    tempAlarm = "ERRCODE_USB_COMM";
                    break;
                case "61":
                    tempAlarm = "ERRCODE_RS422";
                    break;
                case "62":
                    tempAlarm = "ERRCODE_ECAT";
                    break;
                case "63":
                    tempAlarm = "ERRCODE_PR_CHKSUM";
                    break;
                case "64":
                    tempAlarm = "ERRCODE_PR_RANGE";
                    break;
                case "65":
                    tempAlarm = "ERRCODE_ECAT_COMM1";
                    break;
                case "66":
                    tempAlarm = "ERRCODE_ECAT_COMM2";
                    break;
                case "67":
                    tempAlarm = "ERRCODE_ECAT_COMM3";
                    break;
                case "70":
                    tempAlarm = "ERRCODE_SETUP";
                    break;
                case "71":
                    tempAlarm = "ERRCODE_FACTORY_SET";
                    break;
                case "72":
                    tempAlarm = "ERRCODE_GPIO_SET";
                    break;
                case "73":
                    tempAlarm = "ERRCODE_INVALID_HW";
                    break;
                case "74":
                    tempAlarm = "ERRCODE_FPGA_CONFIG";
                    break;
                case "75":
                    tempAlarm = "ERRCODE_FIRMWARE_CONFIG";
                    break;
                // Any code missing from the table, including every value below 0x10 since those
                // format as a single digit, is reported as [00] NO TRACE DATA.
                default:
                    // The code text is replaced as well, so the output does not show which unknown
                    // code arrived.
                    strAlramCode = "00";
                    tempAlarm = "NO TRACE DATA";
                    break;
            }

            // Example: alarmcode 81 formats as "51" and the result is "[51] ERRCODE_FOLLOWING".
            return "[" + strAlramCode + "] " + tempAlarm;
        }

        /// <summary>
        /// Formats like Alarm_Info but with a larger table: 44 to 46 carry the _C names, 55 is
        /// ERRCODE_POS_TRACKING instead of ERRCODE_STO_OPEN, and 56, 57 and 76 to 7A are added. The
        /// same code can therefore give different text depending on which method a caller picks.
        /// </summary>
        public string SystemServo_Alarm_Info(uint alarmcode)
        {
            string tempAlarm = null;
            // Same unpadded uppercase hex as in Alarm_Info, so labels here follow the same
            // spelling rule.
            string strAlramCode = alarmcode.ToString("X");

            switch (strAlramCode)
            {
                case "10":
                    tempAlarm = "ERRCODE_IPM_FAULT";
                    break;
                case "11":
                    tempAlarm = "ERRCODE_IPM_TEMP";
                    break;
                case "12":
                    tempAlarm = "ERRCODE_U_CURR";
                    break;
                case "13":
                    tempAlarm = "ERRCODE_V_CURR";
                    break;
                case "14":
                    tempAlarm = "ERRCODE_OV_CURR";
                    break;
                case "15":
                    tempAlarm = "ERRCODE_CURR_OFFSET";
                    break;
                case "16":
                    tempAlarm = "ERRCODE_OV_CURR_CL";
                    break;
                case "17":
                    tempAlarm = "ERRCODE_RESERVED17";
                    break;
                case "18":
                    tempAlarm = "ERRCODE_ENC_TX_FAIL";
                    break;
                case "19":
                    tempAlarm = "ERRCODE_ENC_BUS_FAIL";
                    break;
                case "20":
                    tempAlarm = "ERRCODE_INST_OVLOAD";
                    break;
                case "21":
                    tempAlarm = "ERRCODE_CONT_OVLOAD";
                    break;
                case "22":
                    tempAlarm = "ERRCODE_DRIVE_TEMP1";
                    break;
                case "23":
                    tempAlarm = "ERRCODE_REG_OVLOAD";
                    break;
                case "24":
                    tempAlarm = "ERRCODE_OPEN_MTR_CABLE";
                    break;
                case "25":
                    tempAlarm = "ERRCODE_DRIVE_TEMP2";
                    break;
                case "26":
                    tempAlarm = "ERRCODE_ENCODER_TEMP";
                    break;
                case "27":
                    tempAlarm = "ERRCODE_MOTOR_TEMP";
                    break;
                case "28":
                    tempAlarm = "ERRCODE_FAN_TRIP";
                    break;
                case "29":
                    tempAlarm = "ERRCODE_RB_FAULT";
                    break;
                case "2A":
                    tempAlarm = "ERRCODE_C_HEAT_TEMP";
                    break;
                case "2B":
                    tempAlarm = "ERRCODE_C_RB_OV_CUR";
                    break;
                case "2C":
                    tempAlarm = "ERRCODE_C_FAN_TRIP";
                    break;
                case "2D":
                    tempAlarm = "ERRCODE_C_TEMP";
                    break;
                case "30":
                    tempAlarm = "ERRCODE_ENC_COMM";
                    break;
                case "31":
                    tempAlarm = "ERRCODE_OPEN_ENC_CABLE";
                    break;
                case "32":
                    tempAlarm = "ERRCODE_ENC_DATA";
                    break;
                case "33":
                    tempAlarm = "ERRCODE_MTR_SETTING";
                    break;
                case "34":
                    tempAlarm = "ERRCODE_ZPHASE_OPEN";
                    break;
                case "35":
                    tempAlarm = "ERRCODE_LOW_BATT";
                    break;
                case "36":
                    tempAlarm = "ERRCODE_SIN_AMPLITUDE";
                    break;
                case "37":
                    tempAlarm = "ERRCODE_SIN_FREQUENCY";
                    break;
                case "38":
                    tempAlarm = "ERRCODE_ENC_SETTING";
                    break;
                case "39":
                    tempAlarm = "ERRCODE_ENC_TEMP";
                    break;
                case "3A":
                    tempAlarm = "ERRCODE_ENC_LIGHTSOURCE";
                    break;
                case "3B":
                    tempAlarm = "ERRCODE_ENC_POSITION";
                    break;
                case "3C":
                    tempAlarm = "ERRCODE_ENC_OVERVOLTAGE";
                    break;
                case "3D":
                    tempAlarm = "ERRCODE_ENC_UNDERVOLTAGE";
                    break;
                case "3E":
                    tempAlarm = "ERRCODE_ENC_OVERCURRENT";
                    break;
                case "3F":
                    tempAlarm = "ERRCODE_ENC_BATTARY_FAILURE";
                    break;
                case "40":
                    tempAlarm = "ERRCODE_UD_VTG";
                    break;
                case "41":
                    tempAlarm = "ERRCODE_OV_VTG";
                    break;
                case "42":
                    tempAlarm = "ERRCODE_RST_PWR_FAIL";
                    break;
                case "43":
                    tempAlarm = "ERRCODE_CONT_PWR_FAIL";
                    break;
                // Here 44, 45 and 46 each have their own _C name, unlike the other table.
                case "44":
                    tempAlarm = "ERRCODE_UD_VTG_C";
                    break;
                case "45":
                    tempAlarm = "ERRCODE_OV_VTG_C";
                    break;
                case "46":
                    tempAlarm = "ERRCODE_CONT_PWR_FAIL_C";
                    break;
                case "50":
                    tempAlarm = "ERRCODE_OV_SPD";
                    break;
                case "51":
                    tempAlarm = "ERRCODE_FOLLOWING";
                    break;
                case "52":
                    tempAlarm = "ERRCODE_ESTOP";
                    break;
                case "53":
                    tempAlarm = "ERRCODE_SPD_DEVIATION";
                    break;
                case "54":
                    tempAlarm = "ERRCODE_POS_DIFFERENCE";
                    break;
                // 55 names a different alarm here than in Alarm_Info.
                case "55":
                    tempAlarm = "ERRCODE_POS_TRACKING";
                    break;
                // 56 and 57 exist only in this table; Alarm_Info reports them as [00] NO TRACE
                // DATA.
                case "56":
                    tempAlarm = "ERRCODE_OV_POSCMD";
                    break;
                case "57":
                    tempAlarm = "ERRCODE_OV_POUT_SPD";
                    break;
                case "60":
                    tempAlarm = "ERRCODE_USB_COMM";
                    break;
                case "61":
                    tempAlarm = "ERRCODE_RS422";
                    break;
                case "62":
                    tempAlarm = "ERRCODE_ECAT";
                    break;
                case "63":
                    tempAlarm = "ERRCODE_PR_CHKSUM";
                    break;
                case "64":
                    tempAlarm = "ERRCODE_PR_RANGE";
                    break;
                case "65":
                    tempAlarm = "ERRCODE_ECAT_COMM1";
                    break;
                case "66":
                    tempAlarm = "ERRCODE_ECAT_COMM2";
                    break;
                case "67":
                    tempAlarm = "ERRCODE_ECAT_COMM3";
                    break;
                case "70":
                    tempAlarm = "ERRCODE_SETUP";
                    break;
                case "71":
                    tempAlarm = "ERRCODE_FACTORY_SET";
                    break;
                case "72":
                    tempAlarm = "ERRCODE_GPIO_SET";
                    break;
                case "73":
                    tempAlarm = "ERRCODE_INVALID_HW";
                    break;
                case "74":
                    tempAlarm = "ERRCODE_FPGA_CONFIG";
                    break;
                case "75":
                    tempAlarm = "ERRCODE_FIRMWARE_CONFIG";
                    break;
                // Codes 76 to 7A exist only in this table; Alarm_Info reports them as [00] NO
                // TRACE DATA.
                case "76":
                    tempAlarm = "ERRCODE_USB_OVERCURRENT";
                    break;
                case "77":
                    tempAlarm = "ERRCODE_RS485_COMM";
                    break;
                case "78":
                    tempAlarm = "ERRCODE_DRIVE_CNT";
                    break;
                case "79":
                    tempAlarm = "ERRCODE_ENABLE_SET";
                    break;
                case "7A":
                    tempAlarm = "ERRCODE_RS485_COMM_TEST";
                    break;

                default:
                    // As in Alarm_Info, the code text is overwritten too, so an unknown code
                    // always prints as [00].
                    strAlramCode = "00";
                    tempAlarm = "NO TRACE DATA";
                    break;
            }

            return "[" + strAlramCode + "] " + tempAlarm;
        }

        // 샘플링 타임을 반환 한다.
        public double SamplingTime(uint timeSpan)
        {
            // Each count is worth 0.000125, one eight-thousandth: 8 gives 0.001 and 8000 gives
            // 1.0. The cast to double before multiplying keeps the whole uint range exact, with no
            // integer overflow.
            double timeSampling = (double)(timeSpan) * 0.000125;
            return timeSampling;
        }
    }
}
