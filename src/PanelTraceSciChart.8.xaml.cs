using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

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
            CFG = 2,
            REQUESTDATA = 3,
        }

        private delegate void UpdaterDelegate1();
        private delegate void UpdaterDelegate2();
        private delegate void UpdaterDelegate3();
        private delegate void UpdaterDelegate4();
        private delegate void UpdaterDelegate5();
    }
}
