/*
 * Holds two fixed tables of output-signal names and exposes each through a read-only static
 * property. The longer table has 24 entries and the shorter has 12. The shorter table is the same
 * as the first twelve entries of the longer one, in the same order, and both start with "Not
 * Assigned" at position 0.
 */
namespace SelsaVan
{
    class Drive_Output
    {

        static string[] _L7P = new string[] {
			"Not Assigned",
			"BRAKE", 			
			"ALARM", 			
			"READY",			
			"ZSPD",	
            "INPOS1",           
			"TLMT",			
			"VLMT",			
			"INSPD",			
			"WARN",					
			"TGON",		           
            "INPOS2",
            "Reserved1",
            "Reserved2",
            "Reserved3",
            "Reserved4",
			"ORG", 			
			"EOS",		
			"IOUT0",			
			"IOUT1",			
			"IOUT2",	
			"IOUT3",			
			"IOUT4",			
			"IOUT5"		};
        /// <summary>
        /// The getter returns the field's array itself, so an element changed through this property
        /// is seen by every later reader.
        /// </summary>
        public static string[] L7P
        {
            get
            {
                return Drive_Output._L7P;
            }
        }
  
        static string[] _L7NH = new string[] {
			"Not Assigned",
			"BRAKE", 			
			"ALARM", 			
			"READY",			
			"ZSPD",	
            "INPOS1",           
			"TLMT",			
			"VLMT",			
			"INSPD",			
			"WARN",					
			"TGON",		           
            "INPOS2",
		};
        public static string[] L7NH
        {
            get
            {
                return _L7NH;
            }
        }
    }
}
