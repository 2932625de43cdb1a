using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// Values run from 0 in declaration order; inserting a member shifts the numbers of all later
    /// ones.
    /// </summary>
    internal enum DRV_FAMILY : ushort
    {
        PEGA,
        L7NH,
        L7P,
        PHOX,
        GEMND,
        GEMNS,
        LISA,
        IRIS,
        L7NHF,
        L7C,
    };

    /// <summary>
    /// Single-bit values, so states can be tested or combined as flags.
    /// </summary>
    internal enum RMC_NETWORK_STATUS
    {
        NET_STATE_INIT = 0x1,
        NET_STATE_PREOP = 0x2,
        NET_STATE_SAFEOP = 0x4,
        NET_STATE_OP = 0x8,
    };

    internal enum RMC_NETWORK_ERROR
    {
        RMC_ERROR_NOERR = 0x000,
        RMC_ERROR_KERNEL_ALREADY_RUN = 0x001,
        RMC_ERROR_ENI_XML_INVALID = 0x002,
        RMC_ERROR_NO_SLAVE = 0x003,
        RMC_ERROR_KERNEL_NOT_INIT = 0x004,
        RMC_ERROR_SLAVE_TYPE_INVALID = 0x005,
        RMC_ERROR_NO_CIA402_DEVICE = 0x006,
        RMC_ERROR_CHANNEL_INVALID = 0x007,
        RMC_ERROR_ALREADY_INITIALIZED = 0x008,
        RMC_ERROR_INVALID_PARAM = 0x009,
        RMC_ERROR_PARAM_RANGE_OVER = 0x00A,
        RMC_ERROR_DEVICE_NOT_READY = 0x00B,

        /// <summary>
        /// Set apart from the consecutive codes above so new codes can be added without reaching
        /// it.
        /// </summary>
        RMC_ERROR_UNKNOWN = 0x1000
    };

    public struct _DATA_PROCESS_
    {
        public Int32 HandleCount;
        public Int32 Id;
        public Int64 NonpagedSystemMemorySize64;
        public Int64 PagedMemorySize64;
        public Int64 PagedSystemMemorySize64;
        public Int64 PeakPagedMemorySize64;
        public Int64 PeakVirtualMemorySize64;
        public Int64 PeakWorkingSet64;
        public Int64 PrivateMemorySize64;
        public Int64 VirtualMemorySize64;
        public Int64 WorkingSet64;
        public string MachineName;
        public string ProcessName;
        public DateTime StartTime;
        public TimeSpan TotalProcessorTime;
        public TimeSpan UserProcessorTime;
    };
}
