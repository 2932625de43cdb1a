using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTrace.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Each marshals a call onto the UI thread; the panel's data arrives on other threads.
        /// </summary>
        private delegate void AddDataDelegate();

        /// <summary>
        /// Function codes that select the trace mode; the numbers are sent as single bytes, so the
        /// values must stay byte-sized.
        /// </summary>
        private enum CtrlFuncCode : byte
        {
            CONTINUOS = 100,
            TRIGGERED = 101,
            CONTINUOSEOE = 103,
            ALARM_HISOTRY = 105,
        }

        /// <summary>
        /// START is 3 and CFG is 2, so the members are not in ascending order; compare by name,
        /// never by ordinal position.
        /// </summary>
        private enum TraceContinuos : byte
        {
            STOP = 0,
            START = 3,
            CFG = 2,
        }

        /// <summary>
        /// REQUESTDATA shares the value 3 with TraceContinuos.START; the two enums mean different
        /// things and must not be mixed.
        /// </summary>
        private enum TraceTriggered : byte
        {
            STOP = 0,
            STARTANDCHECK = 1,
            START = 1, // the start command; the reply to it is decoded as STARTANDCHECK
            CFG = 2,
            REQUESTDATA = 3,
        }

        /// <summary>
        /// The frame type every command frame carries (the other frame builders write CmdUsb = 2).
        /// </summary>
        private enum CMD : byte
        {
            CMD_USB_SEND_FRAME = 2,
        }

        /// <summary>
        /// Trace function codes, sent plus FCOffset. The drive takes 100 and 103 as continuous trace
        /// (CtrlFuncCode.CONTINUOS, CONTINUOSEOE); the code does not fix which name owns which, so
        /// CTRL_TRACE (Ethernet/RS-422) is taken as 100 and CTRL_USB_DATA (USB) as 103.
        /// </summary>
        private enum CommFunction : byte
        {
            CTRL_TRACE = 100,
            CTRL_TRIGGER = 101,
            CTRL_USB_DATA = 103,
        }

        /// <summary>
        /// Network index passed to SetHwInterfaceType, in the order of the network list.
        /// </summary>
        private enum TYPENETWORK
        {
            USBSTANDARD = 0,
            TCPIP = 1,
            RS232 = 2,
        }

        private delegate void UpdaterDelegate1();
        private delegate void UpdaterDelegate2();
        private delegate void UpdaterDelegate3();
        private delegate void UpdaterDelegate4();
        private delegate void UpdaterDelegate5();
    }
}
