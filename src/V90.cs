namespace SelsaVan
{
    /// <summary>
    /// Drive versions and analog input objects of the analog input panel (PanelAnalogInput).
    /// </summary>
    internal static class V90
    {
        /// <summary>
        /// Gemini is the dual-axis family 4, as in the other panels; families 0 to 3 take the
        /// versions before it in order. The code fixes no family for LudrosRtex and Kagra.
        /// </summary>
        public enum DriveVersion
        {
            V80 = 0,
            R88S = 1,
            R88D = 2,
            Ludros = 3,
            Gemini = 4,
            LudrosRtex = 5,
            Kagra = 6,
        }

        /// <summary>
        /// The objects the panel's constructor and write handlers use for the same boxes. The
        /// input-setting objects that nothing shows are not fixed by the code: they take the
        /// unused block from 0x2240.
        /// </summary>
        public static class GeminiIndex
        {
            public const ushort AnalogTemporaryTrqLmt1 = 0x221C;
            public const ushort AnalogTemporaryTrqLmt2 = 0x221D;
            public const ushort AnalogUseEnable = 0x221E;
            public const ushort AnalogTemporaryVelLmt2 = 0x221F;
            public const ushort DisplayTorqueLmt1 = 0x2615;
            public const ushort DispSpeedAverage = 0x2616;
            public const ushort AnalogTemporaryVelLmt1 = 0x2229;
            public const ushort AnalogVelocityCmdFilter = 0x2227;
            public const ushort AnalogTorqueCmdFilter = 0x2228;
            public const ushort AnalogVelocityClamp = 0x222A;
            public const ushort AnalogInSelMode1 = 0x2240;
            public const ushort AnalogInSelMode2 = 0x2241;
            public const ushort SpeedAnalogInGain1 = 0x2242;
            public const ushort SpeedAnalogInDriection = 0x2243;
            public const ushort SpeedAnalogInput1Offset1 = 0x2244;
            public const ushort SpeedAnalogInput1Offset2 = 0x2245;
            public const ushort SpeedAnalogZeroAct = 0x2246;
            public const ushort TorqueAnalogInput1Gain = 0x2247;
            public const ushort TorqueAnalogInput1OffSet1 = 0x2248;
            public const ushort TorqueAnalogInput1OffSet2 = 0x2249;
        }

        /// <summary>
        /// Objects read for LudrosRtex drives. Only the torque clamp is shown by the code: the
        /// panel's clamp box writes 0x2212. The others are not fixed by the code: they take the
        /// unused block from 0x2230.
        /// </summary>
        public static class LudrosIndex
        {
            public const ushort AnalogTorqueClamp = 0x2212;
            public const ushort AnalogTemporaryTrqLmt1 = 0x2230;
            public const ushort AnalogTemporaryTrqLmt2 = 0x2231;
            public const ushort AnalogUseEnable = 0x2232;
            public const ushort AnalogTorqueCmdFilter = 0x2233;
            public const ushort AnalogVelocity1 = 0x2234;
            public const ushort AnalogVelocityOffset = 0x2235;
            public const ushort AnalogVelocityClamp = 0x2236;
            public const ushort AnalogVelocityCmdFilter = 0x2237;
        }
    }
}
