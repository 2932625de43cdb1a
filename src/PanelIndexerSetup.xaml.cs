using System;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace SelsaVan
{
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        // Packed layouts used by nothing; the pieces use the string-typed records in PanelIndexerSetup.Records.cs.
#if PACKED_INDEX_RECORDS
        /// <summary>
        /// A full set of objects for one index row, listed in the same order as the sub-index
        /// sequence used by the IndexData arrays.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct _OBJECT_INDEX_
        {
            internal PanelIndexerSetup._OBJECT_TUNINNG_ PosCmd;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ VelCmd;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ AccCmd;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ DecCmd;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ PosReg;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ VelReg;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ NumRep;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ DwellTime;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ NextCMD;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ Action;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ Other;
            internal PanelIndexerSetup._OBJECT_TUNINNG_ Control;
        }
#endif
        /// <summary>
        /// One drive object entry. Pack = 1 keeps the fields unpadded, giving 2 + 1 + 4 + 4 = 11
        /// bytes per entry. Lenght is the data width in bytes on the drive, either 2 or 4, and
        /// Value holds the data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public int Lenght;
            public int Value;
        }
        // Packed layouts used by nothing; the pieces use the string-typed records in PanelIndexerSetup.Records.cs.
#if PACKED_INDEX_RECORDS
        /// <summary>
        /// The byte-packed offline image of one index, with no padding. Its size is 6 × 1 + 2 × 2 +
        /// 6 × 4 = 34 bytes. The field order and widths define that layout, so reordering or
        /// resizing any field changes it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct _OBJECT_INDEXOffLine_
        {
            internal byte Enable;
            internal byte Action;
            internal byte NextCMD;
            internal byte RepetCounter;
            internal byte Control;
            internal byte Other;
            internal ushort DwellTime;
            internal ushort Params;
            internal uint Position;
            internal uint Velocity;
            internal uint Acceleration;
            internal uint Deceleration;
            internal uint RegPosition;
            internal uint RegVelocity;
        }
#endif
        /// <summary>
        /// Holds one whole index for copy and paste between the eight index rows.
        /// </summary>
        private PanelIndexerSetup._OBJECT_INDEX_ IndexCopy = default(PanelIndexerSetup._OBJECT_INDEX_);
        /// <summary>
        /// There are 11 entries per index, one for each field of _OBJECT_INDEX_ except Control. The
        /// constructor assigns them sub-indices 1 to 11.
        /// </summary>
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData0 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData1 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData2 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData3 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData4 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData5 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData6 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        private PanelIndexerSetup._OBJECT_TUNINNG_[] IndexData7 = new PanelIndexerSetup._OBJECT_TUNINNG_[11];
        /// <summary>
        /// The offline store holds 8 by 8 entries. That gives 64 indices, matching the 0 to 63
        /// range offered in the next-index combos.
        /// </summary>
        private PanelIndexerSetup._OBJECT_INDEXOffLine_[,] IndexDataOffline = new PanelIndexerSetup._OBJECT_INDEXOffLine_[8, 8];
        /// <summary>
        /// Fires once per second, since the interval is 1000 ms.
        /// </summary>
        private Timer timerReadParam = new Timer(1000.0);
        private ushort ValDirection;
        private bool isActive;
        private ushort nStartIndexVect;
        private BaseProtocol msg = new BaseProtocol();
        private readonly object sync = new object();
        private bool bBackupToFile;
        private uint nCounterBackUpObject;
        private TextWriter tw;
        private StringWriter sw = new StringWriter();
        private ushort nDrvFamily;
        private string sCulture;
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern int PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);
        public PanelIndexerSetup()
        {
            this.InitializeComponent();
            // Each next-index combo lists 0 to 63 as its choices. The items are added before any
            // handler or setter below selects a value, so they exist by the time a selection is
            // made.
            for (int i = 0; i < 64; i++)
            {
                this.cbxNextIndex0.Items.Add(i);
                this.cbxNextIndex1.Items.Add(i);
                this.cbxNextIndex2.Items.Add(i);
                this.cbxNextIndex3.Items.Add(i);
                this.cbxNextIndex4.Items.Add(i);
                this.cbxNextIndex5.Items.Add(i);
                this.cbxNextIndex6.Items.Add(i);
                this.cbxNextIndex7.Items.Add(i);
            }
            this.bBackupToFile = false;
            // This starting object number must match the value passed to SetLabelIndex on the next
            // line. It also sets the base that every IndexData array's Index field is derived
            // from.
            this.nStartIndexVect = 12544;
            this.SetLabelIndex(12544);
            this.InitialIndexParameter();
            this.SetIndexParameter();
            for (int i = 0; i < this.IndexData0.Length; i++)
            {
                this.IndexData0[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                // Each IndexDataN array addresses object nStartIndexVect + N. With the start of
                // 12544, the eight arrays cover objects 12544 to 12551, one per index on the page.
                this.IndexData0[i].Index = this.nStartIndexVect;
                // Sub-indices are 1-based, so array slot 0 maps to sub-index 1 and slot 10 to
                // sub-index 11.
                this.IndexData0[i].SubIdx = (byte)(i + 1);
                this.IndexData0[i].Lenght = 2;
                // Sub-indices 2 to 7 (i = 1..6) are the 32-bit entries: position, speed,
                // acceleration, deceleration, registration position and registration speed. The
                // rest stay 2 bytes wide. The same rule is repeated for every IndexData array
                // below, so a change to the layout must be made in all eight loops.
                if (i > 0 && i < 7) this.IndexData0[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData1.Length; i++)
            {
                this.IndexData1[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData1[i].Index = (ushort)(this.nStartIndexVect + 1);
                this.IndexData1[i].SubIdx = (byte)(i + 1);
                this.IndexData1[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData1[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData2.Length; i++)
            {
                this.IndexData2[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData2[i].Index = (ushort)(this.nStartIndexVect + 2);
                this.IndexData2[i].SubIdx = (byte)(i + 1);
                this.IndexData2[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData2[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData3.Length; i++)
            {
                this.IndexData3[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData3[i].Index = (ushort)(this.nStartIndexVect + 3);
                this.IndexData3[i].SubIdx = (byte)(i + 1);
                this.IndexData3[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData3[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData4.Length; i++)
            {
                this.IndexData4[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData4[i].Index = (ushort)(this.nStartIndexVect + 4);
                this.IndexData4[i].SubIdx = (byte)(i + 1);
                this.IndexData4[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData4[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData5.Length; i++)
            {
                this.IndexData5[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData5[i].Index = (ushort)(this.nStartIndexVect + 5);
                this.IndexData5[i].SubIdx = (byte)(i + 1);
                this.IndexData5[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData5[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData6.Length; i++)
            {
                this.IndexData6[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData6[i].Index = (ushort)(this.nStartIndexVect + 6);
                this.IndexData6[i].SubIdx = (byte)(i + 1);
                this.IndexData6[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData6[i].Lenght = 4;
            }
            for (int i = 0; i < this.IndexData7.Length; i++)
            {
                this.IndexData7[i] = default(PanelIndexerSetup._OBJECT_TUNINNG_);
                this.IndexData7[i].Index = (ushort)(this.nStartIndexVect + 7);
                this.IndexData7[i].SubIdx = (byte)(i + 1);
                this.IndexData7[i].Lenght = 2;
                if (i > 0 && i < 7) this.IndexData7[i].Lenght = 4;
            }
            // Runs after all eight arrays are built, so their Index and SubIdx fields are already
            // set.
            this.SetIndexNumber();
            this.sCulture = ParserFile.Culture;
        }
    }
}
