/*
 * Keeps two fixed lists of filter-frequency labels in static arrays and exposes each through a
 * getter-only property. Entry 0 in both lists means no filter, so a caller picks a label by its
 * index.
 */
namespace SelsaVan
{
    class Filter_Frequency
    {
        /// <summary>
        /// Sixteen labels, valid indexes 0 to 15.
        /// </summary>
        static string[] _L7C = new string[] 
        {            
            "No filter used",
            "25[Mhz]",
            "12.5[MHz]",
            "6.25[MHz]",
            "4.167[MHz]",
            "3.125[MHz]",
            "2.083[MHz]",
            "1.562[MHz]",
            "1.042[MHz]",
            "0.781[MHz]",
            "625[kHz]",
            "521[kHz]",
            "391[kHz]",
            "313[kHz]",
            "260[kHz]",
            "195[kHz]"
        };

        /// <summary>
        /// Five labels, valid indexes 0 to 4.
        /// </summary>
        static string[] _L7P = new string[] 
        {
            "No filter used",
            "500[Khz]",
            "750[Khz]",
            "1[Mhz]",
            "1.25[Mhz]"
        };

        public static string[] L7C
        {
            // Returns the shared static array itself, not a copy.
            get { return _L7C; }
        }

        public static string[] L7P
        {
            get { return _L7P; }
        }
    }
}
