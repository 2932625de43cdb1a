/*
 * Holds static tables of input-function labels for several drive models, where a label's array
 * position is its code and position 0 is always "Not Assigned". The static constructor fills all
 * six arrays once, and each property returns its array for lookup by position.
 */
namespace SelsaVan
{
    class Drive_Input
    {
        #region L7P
        static string[] _L7P;
        /// <summary>
        /// Returns the field's array reference itself, so a caller's write to an element changes
        /// what every later caller sees.
        /// </summary>
        public static string[] L7P
        {
            get { return _L7P; }
        }
        #endregion
        #region L7NH
        static string[] _L7NH;
        public static string[] L7NH
        {
            get { return _L7NH; }
        }
        #endregion
        #region PHOX
        static string[] _PHOX;
        public static string[] PHOX
        {
            get { return _PHOX; }
        }
        #endregion
        #region L7C
        static string[] _L7C;
        public static string[] L7C
        {
            get { return _L7C; }
        }
        #endregion
        #region GEMINI
        static string[] _GEMINI;
        public static string[] GEMINI
        {
            get { return _GEMINI; }
        }
        #endregion
        #region L7NHF
        static string[] _L7NHF;
        public static string[] L7NHF
        {
            get { return _L7NHF; }
        }
        #endregion

        /// <summary>
        /// Holds no state; all data is static and readable without an instance.
        /// </summary>
        public Drive_Input()
        {
        }

        /// <summary>
        /// Runs before the first access to any property, so the getters never return null.
        /// </summary>
        static Drive_Input()
        {
            // 37 labels, indices 0 to 36, with ABS_RST last at 36; for example, position 15 reads
            // "SV_ON".
            _L7P = new string[]{
                            "Not Assigned","POT","NOT","HOME","STOP","PCON","GAIN2","P_CL","N_CL","PROBE 1",
							"PROBE 2", "EMG", "A_RST", "Reserved","Reserved","SV_ON", "START", "PAUSE", "REGT",
							"HSTART","ISEL0","ISEL1","ISEL2","ISEL3","ISEL4","ISEL5","ABS_RQ",
							"JSTART","JDIR","PCLR", "AOVR","INHIB","SPD1", "SPD2", "SPD3", "MODE", "ABS_RST"};

            // Also 37 entries, padded with "Reserved" so that ABS_RST sits at 36, the same index
            // as in L7P.
            _L7NH = new string[]{"Not Assigned","POT","NOT","HOME","STOP","PCON","GAIN2","P_CL","N_CL","PROBE 1","PROBE 2",
                "EMG","A_RST","LVSF1","LVSF2","SV_ON","Reserved","Reserved","Reserved","Reserved","Reserved","Reserved",
                "Reserved","Reserved","Reserved","Reserved","Reserved","Reserved",
                "Reserved","Reserved","Reserved", "Reserved","Reserved","Reserved", "Reserved", "Reserved", "ABS_RST"};

            // Matches L7P up to MODE at 35 but has no ABS_RST, so it has 36 entries.
            _PHOX = new string[]{
                            "Not Assigned","POT","NOT","HOME","STOP","PCON","GAIN2","P_CL","N_CL","PROBE 1",
							"PROBE 2", "EMG", "A_RST", "Reserved","Reserved","SV_ON", "START", "PAUSE", "REGT",
							"HSTART","ISEL0","ISEL1","ISEL2","ISEL3","ISEL4","ISEL5","ABS_RQ",
							"JSTART","JDIR","PCLR", "AOVR","INHIB","SPD1", "SPD2", "SPD3", "MODE"};

            // Adds EGEAR1 and EGEAR2 at 36 and 37, which moves ABS_RST to 38 for 39 entries.
            _L7C = new string[]{"Not Assigned","POT","NOT","HOME","STOP","PCON","GAIN2","P_CL","N_CL","Reserved","Reserved",
                "EMG","A_RST","Reserved","Reserved","SV_ON","START","PAUSE","REGT","HSTART","ISEL0","ISEL1",
                "ISEL2","ISEL3","ISEL4","ISEL5","ABS_RQ","JSTART","JDIR","PCLR","AOVR", "INHIB","SPD1", "SPD2", "SPD3", "MODE", "EGEAR1", "EGEAR2",
                "ABS_RST"};

            // Only 13 entries (0 to 12); a lookup above 12 throws IndexOutOfRangeException.
            _GEMINI = new string[]{"Not Assigned","POT","NOT","HOME","STOP","PCON","GAIN2","P_CL","N_CL","PROBE 1","PROBE 2",
                "EMG","A_RST"};

            // 16 entries, the same as the first 16 of L7NH, ending at SV_ON (15).
            _L7NHF = new string[]{"Not Assigned","POT","NOT","HOME","STOP","PCON","GAIN2","P_CL","N_CL","PROBE 1","PROBE 2",
                "EMG","A_RST","LVSF1","LVSF2","SV_ON"};
        }
   }
}
