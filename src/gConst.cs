/*
 * Holds shared constants and lookup lists for the UI: network names, product names and the file
 * names for the EoE setup.
 */
using System; 
namespace SelsaVan 
{ 
    static class gConst 
    { 
        public const Boolean bIsSeldelioProduct = true;

        /// <summary>
        /// Each entry starts with a space, presumably for display.
        /// </summary>
        private static string[] _network_type_array = { " USB", " Ethernet", " RS-422" };
        public static string[] NetworkTypeArray { get { return _network_type_array; } } 
#pragma warning disable 0414
 
        private static string[] _product_type_array = { 
            " PEGASUS: Integrated drive", 
            " L7NH: EtherCAT drive",
            " L7P: Indexing drive",
            " PHOX: LV DC drive", 
            " Gemini: Dual axis drive", 
            " Gemini: Single axis drive" ,
            " SMT-DA: Smart actuator",
            " SMT-DB: Smart actuator",
            " L7NHF: Full-closed drive" ,
            " L7C: Indexing drive"
        };
        
        /// <summary>
        /// Four entries, so valid indexes are 0 to 3.
        /// </summary>
        private static string[] _seldelio_product_type_array = { 
            " iPM - Integrated drive",
            " PD Network - EtherCAT drive",
            " PD Standard - stp/dir drive",
            " PD Low voltage - DC drive" };

        /// <summary>
        /// Always returns the Seldelio list regardless of bIsSeldelioProduct, so the UI only ever
        /// gets four products, indexed 0 to 3.
        /// </summary>
        public static string[] ProductTypeArray 
        { 
            get 
            { 
                return _seldelio_product_type_array;
            }
        }

        /// <summary>
        /// These are public static fields rather than const, so any code can reassign them at run
        /// time.
        /// </summary>
        public static string EoESetupBaseFileName = "EoE_64_Axis.xml";
        public static string EoESetupFileName     = "EoESetup.xml";
    } 
}
