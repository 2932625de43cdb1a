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

    /// <summary>
    /// Slots of MainWindow's panel table pPanel (MainWindow_XAML.cs): the trace panel is slot 0,
    /// and PanelENDNone is the table's size.
    /// </summary>
    internal enum ePanelName
    {
        PanelTraceChartSc = 0,
        PanelENDNone = 34,
    };

    /// <summary>
    /// Drive series by family number (DRV_FAMILY): SV_GEMN is the dual-axis family 4.
    /// </summary>
    internal enum eDrvSeries : ushort
    {
        SV_GEMN = 4,
        SV_COUNT,
    };

    /// <summary>
    /// Families whose regeneration resistor panel shows the derating rows. The code does not
    /// fix the numbers; they run from 0 in declaration order, so the product families 0 to 3
    /// show them.
    /// </summary>
    internal enum DrvFamily : ushort
    {
        ArtusCor,
        ArtusEco,
        VektorCAN,
        VektorEtherCATCoE,
        VektorEtherCATSoE,
        VektorSoftMotion,
    };

    /// <summary>
    /// Families with the indexer: MainWindow shows the index buttons for families 2 and 3 only.
    /// </summary>
    internal enum DRVTYPEEX : ushort
    {
        DRVSNSRLESS = 2,
        DRVSNSTYPEEX,
        DRVFULLYCLSED,
    };

    /// <summary>
    /// ProtocolCtrl of an SDO frame: 0 for a read and its reply (BaseProtocol sends writes with 0x80).
    /// </summary>
    internal enum PROTCTRL : byte
    {
        STANDARD_USB = 0,
    };

    internal static class sdoProt
    {
        public const byte SDO_RESPONSE = 0;
    }

    /// <summary>
    /// eM_IP is the dual-axis family 4, whose axes are 2048 object indices apart.
    /// </summary>
    internal enum _DRIVETYPENUM_ : ushort
    {
        eM_IP = 4,
    };

    /// <summary>
    /// Objects of the velocity loop panel, all 16-bit words. VEL_GAIN, VEL_INT_GAIN and TORQUE_FLT are
    /// the objects the gain panels show with the same meaning and range; VEL_FILT is the velocity
    /// feedback filter of the gains popup. The code fixes no object for the others: they take the
    /// unused block from 0x2130.
    /// </summary>
    internal enum OBJECTS : ushort
    {
        VEL_GAIN = 0x2102,
        VEL_INT_GAIN = 0x2103,
        TORQUE_FLT = 0x2104,
        VEL_FILT = 0x210B,
        TORQUE_GAIN = 0x2130,
        VEL_MODE,
        VEL_MAX_TORQUE,
        VEL_MAX_SPEED,
        VEL_MAX_ACC,
        VEL_FOLL_ERR,
        VEL_DIST_GAIN,
        VEL_DIST_FILT,
    };
}
