/*
 * Holds shared constants and lookup tables: an axis limit, a product flag, display labels for
 * network types and product types, and EoE setup file names. The product labels exist twice, as an
 * ordered array and as a dictionary that maps each label to a hexadecimal code string. The array
 * and dictionary list the same twenty labels in the same order, so a label picked from the array
 * can be looked up in the dictionary. All the tables are built once, when the class is first used.
 */
using System;

namespace SelsaVan
{
    internal static class gConst
    {
		/// <summary>
		/// Highest axis count, fixed at compile time as a ushort.
		/// </summary>
		public const ushort MAX_AXIS = 4;

        public const bool bIsSeldelioProduct = false;
        /// <summary>
        /// Returns the same array instance on each call, so any element a caller changes is seen by
        /// every other reader.
        /// </summary>
        public static String[] NetworkTypeArray
        {
            get
            {
                return _network_type_array;
            }
        }
        public static String[] ProductTypeArray
        {
            get
            {
                return _product_type_array;
            }
        }
        /// <summary>
        /// Lookups must match a label exactly, including its leading space.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> Dict_ProductType
        {
            get
            {
                return _dict_product_type_array;
            }
        }
        /// <summary>
        /// Each label starts with a space, so comparisons and lookups have to include it.
        /// </summary>
        private static String[] _network_type_array = new String[]{" USB", 
                                                                    " Ethernet (EoE)",
                                                                    " RS-422",
                                                                    " TCP/IP"
                                                               };

        /// <summary>
        /// The codes stay strings, not numbers, and follow display order rather than numeric order
        /// (0x0001000F comes before 0x00010006). A duplicate label would make the initializer throw
        /// when the class is first used.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _dict_product_type_array = 
                                   new System.Collections.Generic.Dictionary<string, string>()
                                                                {
                                                                    {" PEGASUS: Integrated drive", "0x00010000"},
																	{" L7NH: EtherCAT drive", "0x00010001"},
																	{" L7P: Indexing drive", "0x00010002"},
																	{" PHOX: LV DC drive", "0x00010003"},

																    {" GEM: Dual axis drive", "0x00010010"},
																	{" GEM: Single axis drive", "0x00010011"},

																    {" SMT-DA: Smart actuator", "0x0001000F"},
																    {" SMT-DB: Smart actuator", "0x00010012"},
																    {" SMT-DD: Smart actuator", "0x00010014"},


																    {" L7NHF: Full-closed drive", "0x00010006"},
																	{" L7C: Indexing drive", "0x00010004"},
																    {" L7MMT: LMS EtherCAT drive", "0x00010007"},
																	{" iX7NH: EtherCAT drive", "0x00010005"},

																	{" iX7M(2-Axis) EtherCAT drive", "0x00010015"},
																	{" iX7M(3-Axis) EtherCAT drive", "0x00010016"},
																	{" iX7M(4-Axis) EtherCAT drive", "0x00010017"},

                                                                    {" iX700MD (1-axis) EtherCAT drive", "0x00010018"},
                                                                    {" iX700MD (2-axis) EtherCAT drive", "0x00010019"},
                                                                    {" iX700MD (3-axis) EtherCAT drive", "0x0001001A"},

																	{" iX700MC", "0x0001001B"},
																	
                                                               };

        /// <summary>
        /// The index of a label here is its display position only; the code has to come from
        /// Dict_ProductType, and both tables must gain or lose a label together.
        /// </summary>
        private static String[] _product_type_array = new String[]{" PEGASUS: Integrated drive",
                                                                    " L7NH: EtherCAT drive", 
                                                                    " L7P: Indexing drive",
                                                                    " PHOX: LV DC drive",

																	" GEM: Dual axis drive",
                                                                    " GEM: Single axis drive",

                                                                    " SMT-DA: Smart actuator",
                                                                    " SMT-DB: Smart actuator",
                                                                    " SMT-DD: Smart actuator",

                                                                    " L7NHF: Full-closed drive",
                                                                    " L7C: Indexing drive",
                                                                    " L7MMT: LMS EtherCAT drive",
                                                                    " iX7NH: EtherCAT drive",

																    " iX7M(2-Axis) EtherCAT drive",
																    " iX7M(3-Axis) EtherCAT drive",
																    " iX7M(4-Axis) EtherCAT drive",

                                                                    " iX700MD (1-axis) EtherCAT drive",
                                                                    " iX700MD (2-axis) EtherCAT drive",
                                                                    " iX700MD (3-axis) EtherCAT drive",

																    " iX700MC",
                                                               };

        // For PMEoE
        public static string EoESetupBaseFileName = "EoE_64_Axis.xml";
        /// <summary>
        /// Unlike the constants above, both file names are plain static fields and can be
        /// reassigned at run time.
        /// </summary>
        public static string EoESetupFileName = "EoESetup.xml";
    }
}
