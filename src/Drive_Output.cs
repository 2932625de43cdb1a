/*
 * Holds two fixed tables of output function names for drive families, read through static
 * properties; a name's position in its array is its function number, with 0 meaning Not Assigned.
 */
namespace SelsaVan
{
    class Drive_Output
    {
        /// <summary>
        /// L7P drive function 
        /// </summary>
        static string[] _L7P = { "Not Assigned", "BRAKE", "ALARM", "READY", "ZSPD", "INPOS1", "TLMT", "VLMT", "INSPD", "WARN",
                          "TGON", "INPOS2", "Reserved1", "Reserved2", "Reserved3", "Reserved4",
                          "ORG", "EOS", "IOUT0", "IOUT1", "IOUT2", "IOUT3", "IOUT4", "IOUT5"
                         };

        /// <summary>
        /// Returns the shared array itself, so a caller writing into it changes the list for every
        /// other user.
        /// </summary>
        public static string[] L7P
        {
            get { return Drive_Output._L7P; }
          
        }
        /// <summary>
        /// L7N_H drive function 
        /// </summary>
        static string[] _L7NH = { "Not Assigned", "BRAKE", "ALARM", "READY", "ZSPD", "INPOS1", "TLMT", "VLMT", "INSPD", "WARN","TGON", "INPOS2"  };

        public static string[] L7NH
        {
            get
            {
                return _L7NH;
            }

        }
    };
}
