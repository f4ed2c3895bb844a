/*
 * Holds fixed tables of display labels for drive input settings: one array per drive type naming
 * the input function for each assignment code, plus three lists of filter time choices. An entry's
 * position in its array is the value it stands for, so a caller looks up a label by index, or
 * shows the array as a list and takes the chosen index as the value. Each property returns the
 * static array itself rather than a copy, so all callers share the same instances.
 */
namespace SelsaVan
{
    class Drive_Input
    {
        /// <summary>
        /// Index 0 is "Not Assigned" in every input table, and this one runs to ABS_RST at index 36
        /// (37 entries). The same index names different functions across tables: 16 is START here,
        /// Reserved in L7NH and ABS_RQ in iX7NH. A code must therefore be read against the table
        /// for its own drive type.
        /// </summary>
        static string[] _L7P = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "PROBE 1", "PROBE 2", "EMG", "A_RST", "Reserved", "Reserved", "SV_ON", "START"
                             , "PAUSE", "REGT", "HSTART", "ISEL0", "ISEL1", "ISEL2", "ISEL3", "ISEL4", "ISEL5", "ABS_RQ", "JSTART", "JDIR", "PCLR", "AOVR", "INHIB", "SPD1", "SPD2", "SPD3", "MODE", "ABS_RST" };

        /// <summary>
        /// Positions 16 and above are Reserved, except the last one, ABS_RST.
        /// </summary>
        static string[] _L7NH = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "PROBE 1", "PROBE 2", "EMG", "A_RST", "LVSF1", "LVSF2", "SV_ON", "Reserved"
                                , "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "ABS_RST" };

        static string[] _PHOX = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "PROBE 1", "PROBE 2", "EMG", "A_RST", "Reserved", "Reserved", "SV_ON", "START"
                             , "PAUSE", "REGT", "HSTART", "ISEL0", "ISEL1", "ISEL2", "ISEL3", "ISEL4", "ISEL5", "ABS_RQ", "JSTART", "JDIR", "PCLR", "AOVR", "INHIB", "SPD1", "SPD2", "SPD3", "MODE" };

        /// <summary>
        /// Matches L7P except that PROBE 1 and PROBE 2 (9 and 10) are Reserved, and EGEAR1 and
        /// EGEAR2 are inserted at 36 and 37, which moves ABS_RST to 38.
        /// </summary>
        static string[] _L7C = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "Reserved", "Reserved", "EMG", "A_RST", "Reserved", "Reserved", "SV_ON", "START"
                             , "PAUSE", "REGT", "HSTART", "ISEL0", "ISEL1", "ISEL2", "ISEL3", "ISEL4", "ISEL5", "ABS_RQ", "JSTART", "JDIR", "PCLR", "AOVR", "INHIB", "SPD1", "SPD2", "SPD3", "MODE", "EGEAR1", "EGEAR2", "ABS_RST" };

        /// <summary>
        /// Only codes 0 to 12 have labels. Indexing with 13 or more goes past the end and throws
        /// IndexOutOfRangeException.
        /// </summary>
        static string[] _GEMINI = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "PROBE 1", "PROBE 2", "EMG", "A_RST" };

        static string[] _L7NHF = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "PROBE 1", "PROBE 2", "EMG", "A_RST", "LVSF1", "LVSF2", "SV_ON" };

        static string[] _iX7NH = { "Not Assigned", "POT", "NOT", "HOME", "STOP", "PCON", "GAIN2", "P_CL", "N_CL", "PROBE 1", "PROBE 2", "EMG", "A_RST", "LVSF1", "LVSF2", "SV_ON", "ABS_RQ", "Reserved"
                                 , "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "ABS_RST" };

        /// <summary>
        /// Every position between Not Assigned and the final EMG is Reserved, so EMG sits at index
        /// 17 here but at 11 in the drive tables.
        /// </summary>
        static string[] _CommonInput = { "Not Assigned", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "Reserved"
                                       , "Reserved", "Reserved", "Reserved", "Reserved", "Reserved", "EMG" };

        /// <summary>
        /// Index i means i + 1 ms: index 0 is 1ms and index 14 is 15ms.
        /// </summary>
        static string[] _filter = { "1ms", "2ms", "3ms", "4ms", "5ms", "6ms", "7ms", "8ms", "9ms", "10ms", "11ms", "12ms", "13ms", "14ms", "15ms" };

        /// <summary>
        /// Steps of 0.5 ms starting at 1ms: index i is 1 + 0.5 × i ms, so index 3 is 2.5ms.
        /// </summary>
        static string[] _filter2 = { "1ms", "1.5ms", "2ms", "2.5ms", "3ms", "3.5ms", "4ms" };

        /// <summary>
        /// Index 0 turns filtering off, and indexes 1 to 5 stand for that many ms.
        /// </summary>
        static string[] _iX7Mfilter = { "No filter", "1ms", "2ms", "3ms", "4ms", "5ms" };
        #region Properties
        /// <summary>
        /// Returns the stored array itself, so writing to an element through this property changes
        /// it for every other caller.
        /// </summary>
        public static string[] L7P
        {
            get { return _L7P; }
        }

        public static string[] L7NH
        {
            get { return _L7NH; }
        }
        public static string[] PHOX
        {
            get{return _PHOX;}
        }
        public static string[] L7C
        {
            get { return _L7C; }
        }
        public static string[] GEMINI
        {
            get { return _GEMINI; }
        }
        public static string[] L7NHF
        {
            get { return _L7NHF; }
        }

        public static string[] iX7NH
        {
            get { return _iX7NH; }
        }

        public static string[] Filter
        {
            get { return _filter; }
        }

        public static string[] Filter2
        {
            get { return _filter2; }
        }

        public static string[] iX7M_Filter
        {
            get { return _iX7Mfilter; }
        }

        public static string[] CommonInput
        {
            get { return _CommonInput; }
        }
        #endregion
    }
}
