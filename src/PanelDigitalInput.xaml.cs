/*
 * Shows and edits the setup of up to sixteen digital drive inputs, and lights one indicator per
 * input from a live status word. Each row packs its toggle, function selector and filter selector
 * into one 16-bit word and writes it through the BaseProtocol instance msg to an index from 0x2200
 * to 0x220F. Replies come back through AddtoQueue, UpdateChartData and CheckFrameUsb, which unpack
 * the same layout into the controls. SetDriveFamily must come before EnterPanel, which fills the
 * selectors for that family, sizes the grid, reads every listed object once and starts a
 * one-second timer that keeps requesting 0x60FD. The static Flag_FillCmb switches writing off
 * while the code itself changes the controls, and IdxOffset masks a per-axis offset out of
 * incoming indices before they are matched.
 */
namespace SelsaVan
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Threading;
    using System.Timers;

    /// <summary>
    /// Interaction logic for PanelDigitalInput.xaml
    /// </summary>
    public partial class PanelDigitalInput : UserControl , IPanel
    {
        /// <summary>
        /// Static, so every instance of the panel shares it. While false, the Update_Input handlers
        /// return without writing. FillCombobox and CheckFrameUsb clear it while they change
        /// controls, so their own changes are not echoed back to the drive.
        /// </summary>
        private static Boolean Flag_FillCmb = true;
        /// <summary>
        /// Static list of function names for the current family. FillCombobox replaces it on each
        /// EnterPanel and copies it into all sixteen function selectors.
        /// </summary>
        private static String[] Digital_Input = null;
        /// <summary>
        /// Polls the input status object once per second. The constructor sets its handler and
        /// interval again, and it runs only between EnterPanel and ExitPanel.
        /// </summary>
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);

        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported by isPanelActive.
        /// </summary>
        private Boolean isActive;
        /// <summary>
        /// One object to exchange. Index and SubIdx address it, and Lenght is its size in bytes,
        /// which picks the read call in ReadParameters (1, 2 or 4); an entry with any other size is
        /// skipped there.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public Byte SubIdx;
            public UInt16 Lenght;
        }
     
        /// <summary>
        /// Slots 0 to 15 hold the per-input setup words 0x2200 to 0x220F in row order, so slot n-1
        /// belongs to Update_Input n. Slot 16 is the 4-byte status object 0x60FD polled by the
        /// timer.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[17];

        uint[] ValueDigitalSetting = new uint[16];

        System.Windows.Media.LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        System.Windows.Media.LinearGradientBrush ColBrushRed = new LinearGradientBrush();

        /// <summary>
        /// All reads, writes and queued replies go through this single protocol object. Its lockObj
        /// also guards the reply queue drained in UpdateChartData.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Family code from SetDriveFamily. EnterPanel and FillCombobox branch on it, so it must be
        /// set before EnterPanel for the layout and the lists to match.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        /// <summary>
        /// Per-axis bits cleared from incoming indices; it stays zero unless the family is 4.
        /// Example: axis 1 gives 0x800, so a reply for 0x2A03 is matched as 0x2203.
        /// </summary>
        private UInt16 IdxOffset = 0;  

        public PanelDigitalInput()
        {
            InitializeComponent();
            cbxS1.SelectedIndex = 0; cbxDF1.SelectedIndex = 0;
            cbxS2.SelectedIndex = 0; cbxDF2.SelectedIndex = 0;
            cbxS3.SelectedIndex = 0; cbxDF3.SelectedIndex = 0;
            cbxS4.SelectedIndex = 0; cbxDF4.SelectedIndex = 0;
            cbxS5.SelectedIndex = 0; cbxDF5.SelectedIndex = 0;
            cbxS6.SelectedIndex = 0; cbxDF6.SelectedIndex = 0;
            cbxS7.SelectedIndex = 0; cbxDF7.SelectedIndex = 0;
            cbxS8.SelectedIndex = 0; cbxDF8.SelectedIndex = 0;
            cbxS9.SelectedIndex = 0; cbxDF9.SelectedIndex = 0;
            cbxS10.SelectedIndex = 0; cbxDF10.SelectedIndex = 0;
            cbxS11.SelectedIndex = 0; cbxDF11.SelectedIndex = 0;
            cbxS12.SelectedIndex = 0; cbxDF12.SelectedIndex = 0;
            cbxS13.SelectedIndex = 0; cbxDF13.SelectedIndex = 0;
            cbxS14.SelectedIndex = 0; cbxDF14.SelectedIndex = 0;
            cbxS15.SelectedIndex = 0; cbxDF15.SelectedIndex = 0;
            cbxS16.SelectedIndex = 0; cbxDF16.SelectedIndex = 0;

            ColBrushGreen.StartPoint = new Point(0, 0);
            ColBrushGreen.EndPoint = new Point(1, 1);
            ColBrushGreen.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.LimeGreen, 0.0));
            ColBrushGreen.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.LimeGreen, 0.3));

            ColBrushRed.StartPoint = new Point(0, 0);
            ColBrushRed.EndPoint = new Point(1, 1);
            ColBrushRed.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Gray, 0.0));
            ColBrushRed.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Gray, 0.3));

            // This is a System.Timers timer with no synchronizing object, so OnTimedEvent runs on
            // a thread-pool thread rather than the UI thread; the handler only queues a request
            // and never touches controls.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            timerReadPos.Enabled = false;

            // The bound stops one short of the end, so only the sixteen setup words get the 2-byte
            // size here; slot 16 is filled separately below with its own 4-byte size.
            for (int i = 0; i < vectData.Length-1; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }

            // Indices follow row order: input n uses 0x2200 + (n - 1). For example, input 11 uses
            // 0x220A.
            vectData[0].Index = 0x2200;
            vectData[1].Index = 0x2201;
            vectData[2].Index = 0x2202;
            vectData[3].Index = 0x2203;
            vectData[4].Index = 0x2204;
            vectData[5].Index = 0x2205;
            vectData[6].Index = 0x2206;
            vectData[7].Index = 0x2207;
            vectData[8].Index = 0x2208;
            vectData[9].Index = 0x2209;
            vectData[10].Index = 0x220A;
            vectData[11].Index = 0x220B;
            vectData[12].Index = 0x220C;
            vectData[13].Index = 0x220D;
            vectData[14].Index = 0x220E;
            vectData[15].Index = 0x220F;

            vectData[16] = new _OBJECT_TUNINNG_();
            // Read as a 32-bit value whose bits 16 to 31 drive the sixteen indicators in
            // CheckFrameUsb.
            vectData[16].Index = 0x60FD;
            vectData[16].SubIdx = 0;
            vectData[16].Lenght = 4;
 
        }
        /// <summary>
        /// Keeps bits 0 to 14 only, so bit 15 and every bit above 15 are cleared. Example: 0x18203
        /// gives 0x0203.
        /// </summary>
        private UInt32 ResetLastBit(UInt32 value)
        {
            UInt32 retVal = (value & 0x7FFF);
            return retVal;
        }

        /// <summary>
        /// Sets bit 15 and leaves the other bits as they are. Example: 0x0203 gives 0x8203.
        /// </summary>
        private UInt32 SetLastBit(UInt32 value)
        {
            UInt32 retVal = (value | 0x8000);
            return retVal;
        }

        /// <summary>
        /// Keeps bits 8 to 15 only, clearing the low byte and everything above bit 15. Example:
        /// 0x8203 gives 0x8200.
        /// </summary>
        private UInt32 ResetValue(UInt32 value)
        {
            UInt32 retVal = (value & 0xFF00);
            return retVal;
        }

        /// <summary>
        /// A plain OR, so it can only add bits; clear the field first with ResetValue to replace a
        /// value. Example: SetValue(0x8200, 0x05) gives 0x8205.
        /// </summary>
        private UInt32 SetValue(UInt32 value, UInt32 param)
        {
            UInt32 retVal = (value | param);
            return retVal;
        }



        /// <summary>
        /// Each tick queues a 32-bit read of 0x60FD subindex 0. The answer comes back later through
        /// AddtoQueue and is decoded in CheckFrameUsb.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            msg.ReadSdoDWord(vectData[16].Index, vectData[16].SubIdx);
        }

        /// <summary>
        /// Enable cyclic timer in this module
        /// </summary>
        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        /// <summary>
        /// Disable cyclic timer in this module
        /// </summary>
        private void DisableTimer()
        {
            // Stops only new requests. A reply already on its way is still decoded when frames
            // arrive.
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

        /// <summary>
        /// Packs row 1 into one word and writes it to 0x2200. Bit 15 is the toggle, bits 0 to 7 the
        /// function index and bits 8 and up the filter index. Example: toggle checked, function 3,
        /// filter 2 gives 0x8000 | 0x03 | 0x0200 = 0x8203. Update_Input2 to Update_Input16 repeat
        /// this with their own controls and vectData slots 1 to 15.
        /// </summary>
        private void Update_Input1(object sender, RoutedEventArgs e)
        {
            // Skips writing while the code itself fills the selectors or applies a read-back, so
            // only user changes reach the drive.
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            // A negative index means nothing is selected, as after the item list is cleared. Cast
            // to UInt16, -1 would set every bit of the word, so the write is dropped.
            if (cbxS1.SelectedIndex < 0 || cbxDF1.SelectedIndex < 0)
                return;
            // IsChecked is nullable, and only true sets the bit, so an indeterminate state counts
            // as off.
            data = (btS1.IsChecked == true ) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS1.SelectedIndex);
            data |= (UInt16)(cbxDF1.SelectedIndex << 8);
            // The subindex is fixed at 0 and no IdxOffset is added, so the write goes to the base
            // index whichever axis label is shown.
            msg.WriteSdoWord(vectData[0].Index, 0, data);
        }

        /// <summary>
        /// Same packing as Update_Input1, built from row 2's controls and sent to 0x2201.
        /// </summary>
        private void Update_Input2(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS2.SelectedIndex < 0 || cbxDF2.SelectedIndex < 0)
                return;
            data = (btS2.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS2.SelectedIndex);
            data |= (UInt16)(cbxDF2.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[1].Index, 0, data);
        }

        private void Update_Input3(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS3.SelectedIndex < 0 || cbxDF3.SelectedIndex < 0)
                return;
            data = (btS3.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS3.SelectedIndex);
            data |= (UInt16)(cbxDF3.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[2].Index, 0, data);
        }

        private void Update_Input4(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS4.SelectedIndex < 0 || cbxDF4.SelectedIndex < 0)
                return;
            data = (btS4.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS4.SelectedIndex);
            data |= (UInt16)(cbxDF4.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[3].Index, 0, data);
        }

        private void Update_Input5(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS5.SelectedIndex < 0 || cbxDF5.SelectedIndex < 0)
                return;
            data = (btS5.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS5.SelectedIndex);
            data |= (UInt16)(cbxDF5.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[4].Index, 0, data);
        }

        private void Update_Input6(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS6.SelectedIndex < 0 || cbxDF6.SelectedIndex < 0)
                return;
            data = (btS6.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS6.SelectedIndex);
            data |= (UInt16)(cbxDF6.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[5].Index, 0, data);
        }

        private void Update_Input7(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS7.SelectedIndex < 0 || cbxDF7.SelectedIndex < 0)
                return;
            data = (btS7.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS7.SelectedIndex);
            data |= (UInt16)(cbxDF7.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[6].Index, 0, data);
        }

        private void Update_Input8(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS8.SelectedIndex < 0 || cbxDF8.SelectedIndex < 0)
                return;
            data = (btS8.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS8.SelectedIndex);
            data |= (UInt16)(cbxDF8.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[7].Index, 0, data);
        }

        private void Update_Input9(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS9.SelectedIndex < 0 || cbxDF9.SelectedIndex < 0)
                return;
            data = (btS9.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS9.SelectedIndex);
            data |= (UInt16)(cbxDF9.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[8].Index, 0, data);
        }

        private void Update_Input10(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS10.SelectedIndex < 0 || cbxDF10.SelectedIndex < 0)
                return;
            data = (btS10.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS10.SelectedIndex);
            data |= (UInt16)(cbxDF10.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[9].Index, 0, data);
        }

        private void Update_Input11(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS11.SelectedIndex < 0 || cbxDF11.SelectedIndex < 0)
                return;
            data = (btS11.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS11.SelectedIndex);
            data |= (UInt16)(cbxDF11.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[10].Index, 0, data);
        }

        private void Update_Input12(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS12.SelectedIndex < 0 || cbxDF12.SelectedIndex < 0)
                return;
            data = (btS12.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS12.SelectedIndex);
            data |= (UInt16)(cbxDF12.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[11].Index, 0, data);
        }

        private void Update_Input13(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS13.SelectedIndex < 0 || cbxDF13.SelectedIndex < 0)
                return;
            data = (btS13.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS13.SelectedIndex);
            data |= (UInt16)(cbxDF13.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[12].Index, 0, data);
        }

        private void Update_Input14(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS14.SelectedIndex < 0 || cbxDF14.SelectedIndex < 0)
                return;
            data = (btS14.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS14.SelectedIndex);
            data |= (UInt16)(cbxDF14.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[13].Index, 0, data);
        }

        private void Update_Input15(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS15.SelectedIndex < 0 || cbxDF15.SelectedIndex < 0)
                return;
            data = (btS15.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS15.SelectedIndex);
            data |= (UInt16)(cbxDF15.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[14].Index, 0, data);
        }

        /// <summary>
        /// The last row, sent to vectData slot 15 (0x220F). Slot 16 is never written by any
        /// handler.
        /// </summary>
        private void Update_Input16(object sender, RoutedEventArgs e)
        {
            if (!Flag_FillCmb)
                return;
            UInt16 data;
            if (cbxS16.SelectedIndex < 0 || cbxDF16.SelectedIndex < 0)
                return;
            data = (btS16.IsChecked == true) ? (UInt16)0x8000 : (UInt16)0x0000;
            data |= (UInt16)(cbxS16.SelectedIndex);
            data |= (UInt16)(cbxDF16.SelectedIndex << 8);
            msg.WriteSdoWord(vectData[15].Index, 0, data);
        }

        /// <summary>
        /// Writes the constant as a 32-bit value to index 0x1010 subindex 1. This index is not in
        /// vectData, so isObjectListed reports its replies as unlisted and CheckFrameUsb has no
        /// case for them.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            uint data = 0x65766173; // "save"
            msg.WriteSdoDWord(0x1010, 1, data);
        }

        private void btRestore_Click(object sender, RoutedEventArgs e)
        {
            
        }


        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        /// <returns></returns>
        public FRAMEUSB DeQueueData()
        {
            // Passes straight through to msg, which owns the queues.
            return msg.DeQueueData();
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        /// <param name="fr"></param>
        public void AddtoQueue(FRAMEUSB fr)
        {
            // Hands the frame to msg and then calls UpdateChartData, which drains msg's receive
            // queue at once. Because CheckFrameUsb sets WPF control properties, the caller must be
            // on the thread that owns the controls.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        /// <returns></returns>
        public Int32 GetNumberSendFrame()
        {
            // Count kept by msg; the panel holds no count of its own.
            return (msg.GetNumberSendFrame());
        }

         /// <summary>
         /// Decodes one reply into the controls. Only frames whose ProtocolCtrl is 0 are handled as
         /// read replies; any other frame leaves the panel unchanged. The index and the data pass
         /// through SWAP16 or SWAP32 before they are compared or used.
         /// </summary>
         public void CheckFrameUsb(FRAMEUSB frame)
         {
             UInt16 idx = msg.SWAP16(frame.sd.Index);
             Byte sidx  = frame.sd.SubIndex;
             UInt16 nob = msg.SWAP16(frame.sd.NumberofBytes);
             /* remove idx offset for A-axis and B-axis */
             idx = (UInt16)(idx & ~IdxOffset); 

             if (frame.sd.ProtocolCtrl == 0) // Read SDO from USB
             {
                 // The previous value is saved and restored rather than set to true, so the flag
                 // ends as it was before the call.
                 Boolean prevFill = Flag_FillCmb;
                 Flag_FillCmb = false;
                 // An index with no case matches nothing, and only the flag restore runs.
                 switch (idx)
                 {
                     case 0x2200:
                         // Unpacking mirrors Update_Input1: low byte to function, bits 8-11 to
                         // filter, bit 15 to the toggle. Setting these properties raises
                         // SelectionChanged/Checked; writes are suppressed while Flag_FillCmb is
                         // false during read-back.
                         cbxS1.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         // Only 4 filter bits are read back, so bits 12 to 14 of the word never
                         // reach the control.
                         cbxDF1.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         // Bit 15 becomes the toggle. Example: 0x8203 gives toggle on, function 3
                         // and filter 2, which reverses Update_Input1 exactly.
                         btS1.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);                          
                         break;

                     // Cases 0x2201 to 0x220F repeat the same unpacking for rows 2 to 16.
                     case 0x2201:
                         cbxS2.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF2.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS2.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2202:
                         cbxS3.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF3.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS3.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2203:
                         cbxS4.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF4.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS4.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2204:
                         cbxS5.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF5.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS5.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2205:
                         cbxS6.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF6.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS6.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2206:
                         cbxS7.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF7.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS7.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2207:
                         cbxS8.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF8.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS8.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2208:
                         cbxS9.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF9.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS9.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x2209:
                         cbxS10.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF10.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS10.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x220A:
                         cbxS11.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF11.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS11.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x220B:
                         cbxS12.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF12.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS12.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x220C:
                         cbxS13.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF13.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS13.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x220D:
                         cbxS14.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF14.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS14.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;

                     case 0x220E:
                         cbxS15.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF15.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;

                         btS15.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;
                     case 0x220F:
                         cbxS16.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                         cbxDF16.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) >> 8) & 0xF;
                         
                         btS16.IsChecked = ((UInt32)((msg.SWAP16(frame.sd.DataWord)) & 0x8000) == 0x8000);
                         break;
                     // The 32-bit status maps bit 16 + (n - 1) to indicator n, and bits 0 to 15
                     // are ignored. Example: 0x00050000 has bits 16 and 18 set, so indicators 1
                     // and 3 turn green and the other fourteen turn gray.
                     case 0x60FD:
                         UInt32 data = msg.SWAP32(frame.sd.DataDWord);
                         UInt32 tmp = (data & (1 << 16)) >> 16;
                         if (tmp != 0)
                             lbLED1.Background = Brushes.LimeGreen;
                         else
                             lbLED1.Background = Brushes.Gray;

                         tmp = (data & (1 << 17)) >> 17;
                         if (tmp != 0)
                             lbLED2.Background = Brushes.LimeGreen;
                         else
                             lbLED2.Background = Brushes.Gray;

                         tmp = (data & (1 << 18)) >> 18;
                         if (tmp != 0)
                             lbLED3.Background = Brushes.LimeGreen;
                         else
                             lbLED3.Background = Brushes.Gray;

                         tmp = (data & (1 << 19)) >> 19;
                         if (tmp != 0)
                             lbLED4.Background = Brushes.LimeGreen;
                         else
                             lbLED4.Background = Brushes.Gray;

                         tmp = (data & (1 << 20)) >> 20;
                         if (tmp != 0)
                             lbLED5.Background = Brushes.LimeGreen;
                         else
                             lbLED5.Background = Brushes.Gray;

                         tmp = (data & (1 << 21)) >> 21;
                         if (tmp != 0)
                             lbLED6.Background = Brushes.LimeGreen;
                         else
                             lbLED6.Background = Brushes.Gray;

                         tmp = (data & (1 << 22)) >> 22;
                         if (tmp != 0)
                             lbLED7.Background = Brushes.LimeGreen;
                         else
                             lbLED7.Background = Brushes.Gray;

                         tmp = (data & (1 << 23)) >> 23;
                         if (tmp != 0)
                             lbLED8.Background = Brushes.LimeGreen;
                         else
                             lbLED8.Background = Brushes.Gray;

                         tmp = (data & (1 << 24)) >> 24;
                         if (tmp != 0)
                             lbLED9.Background = Brushes.LimeGreen;
                         else
                             lbLED9.Background = Brushes.Gray;

                         tmp = (data & (1 << 25)) >> 25;
                         if (tmp != 0)
                             lbLED10.Background = Brushes.LimeGreen;
                         else
                             lbLED10.Background = Brushes.Gray;

                         tmp = (data & (1 << 26)) >> 26;
                         if (tmp != 0)
                             lbLED11.Background = Brushes.LimeGreen;
                         else
                             lbLED11.Background = Brushes.Gray;


                         tmp = (data & (1 << 27)) >> 27;
                         if (tmp != 0)
                             lbLED12.Background = Brushes.LimeGreen;
                         else
                             lbLED12.Background = Brushes.Gray;


                         tmp = (data & (1 << 28)) >> 28;
                         if (tmp != 0)
                             lbLED13.Background = Brushes.LimeGreen;
                         else
                             lbLED13.Background = Brushes.Gray;


                         tmp = (data & (1 << 29)) >> 29;
                         if (tmp != 0)
                             lbLED14.Background = Brushes.LimeGreen;
                         else
                             lbLED14.Background = Brushes.Gray;


                         tmp = (data & (1 << 30)) >> 30;
                         if (tmp != 0)
                             lbLED15.Background = Brushes.LimeGreen;
                         else
                             lbLED15.Background = Brushes.Gray;


                         // 1u keeps the shift unsigned, since 1 << 31 on an int gives a negative
                         // value.
                         tmp = (data & (1u << 31)) >> 31;
                         if (tmp != 0)
                             lbLED16.Background = Brushes.LimeGreen;
                         else
                             lbLED16.Background = Brushes.Gray;
                       
                     break;
                 }
                 Flag_FillCmb = prevFill;
             }

         }

         /// <summary>
         /// Queues one read per vectData entry: word reads for the sixteen setup objects and a
         /// 32-bit read for 0x60FD. The calls only send requests; the controls change later, when
         /// the replies pass through CheckFrameUsb.
         /// </summary>
         private void ReadParameters()
         {
             for (int i = 0; i < vectData.Length; i++)
             {
                 if (vectData[i].Lenght == 1)
                     msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                 else if (vectData[i].Lenght == 2)
                     msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                 else if (vectData[i].Lenght == 4)
                     msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
             }
         }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        public void ShowCmdPanel()
        {
            // Re-reads every listed object, so the controls follow the drive's current values.
            ReadParameters();
        }

         /// <summary>
         /// Interface Method Implementation
         /// </summary>
         public void UpdateChartData()
        {
            // The queue is drained under the protocol lock so the receive path cannot enqueue or
            // dequeue concurrently. The loop runs until the queue is empty.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    FRAMEUSB frm = msg.queueRcvReq.DeToQueue();
                    // Each frame is decoded while the lock is still held, so CheckFrameUsb runs
                    // under msg.lockObj.
                    CheckFrameUsb(frm);
                }

            }
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        public void EnterPanel()
        {
            // Reset first, so families other than 4 never mask incoming indices with an axis
            // offset left over from an earlier entry.
            IdxOffset = 0;
            // Runs before any read, so replies find items to select, and it leaves writes switched
            // on when it finishes.
            FillCombobox();

            if (nDrvFamily == 4)
            {
                // Axis 0 gives 0 and axis 1 gives 0x800. Any other axis value still computes
                // nGemnAxis * 0x800, but the switch below leaves the label text as it was.
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * 0x800);
                lblAxis.Visibility = Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0:
                        lblAxis.Content = "(A-axis)";
                        break;
                    case 1:
                        lblAxis.Content = "(B-axis)";
                        break;
                }
            }
            else
            {
                lblAxis.Visibility = Visibility.Collapsed;
            }
                
            // The loops touch rows 1 to 16 only; a height of 24 shows a row and 0 hides it.
            // Example: family 1 shows rows 1 to 8 and hides rows 9 to 16, so eight rows stay
            // visible. A family with no case keeps whatever layout the grid already had.
            switch (nDrvFamily)
            {
                case 0:
                    for (int i = 1; i < 5; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    for (int i = 5; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    // Column 3 is shown at width 70 for families 0, 1, 2 and 3 and set to 0 for
                    // families 4 to 9.
                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);

                    break;

                case 1:
                    for (int i = 1; i < 9; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    for (int i = 9; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);

                    break;

                // Family 8 shows six rows and hides column 3.
                case 8:
                    for (int i = 1; i < 7; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    for (int i = 7; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);

                    break;

                case 2:
                    for (int i = 1; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);

                    break;

                case 3:
                    for (int i = 1; i < 5; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    for (int i = 5; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(70);

                    break;

                case 4:
                case 5:
                    for (int i = 1; i < 9; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    for (int i = 9; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;

                // Families 6 and 7 hide all sixteen rows and column 3.
                case 6:
                case 7:
                    for (int i = 1; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;


                // Family 9 shows ten rows, the largest count after families 2, which shows all
                // sixteen.
                case 9:
                    for (int i = 1; i < 11; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(24);

                    for (int i = 11; i < 17; i++)
                        InGrid.RowDefinitions[i].Height = new GridLength(0);

                    InGrid.ColumnDefinitions[3].Width = new GridLength(0);
                    break;
            }

            isActive = true;
            // Reading starts only after the layout and the lists are in place, and polling starts
            // last.
            ReadParameters();
            EnableTimer();
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        public void ExitPanel()
        {
            // Stops polling. Requests already sent may still get replies that are decoded later.
            isActive = false;
            DisableTimer();
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        public Boolean isPanelActive()
        {
            // True only between EnterPanel and ExitPanel.
            return isActive;
        }

        /// <summary>
        /// Interface Method Implementation
        /// </summary>
        public Boolean isObjectListed(UInt16 index)
        {
            /* remove idx offset for A-axis and B-axis */
            index = (UInt16)(index & ~IdxOffset); 
            // Compares against all 17 entries, including 0x60FD. Example with IdxOffset 0x800:
            // 0x68FD & ~0x800 gives 0x60FD, which is listed, while 0x1010 is not.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Clear the queue contained the messages waiting for reply
        /// </summary>
        public void ClearQueue()
        {
            // Drops what msg holds in its queues, including requests still waiting for a reply.
            msg.ClearAllQueue();
        }

        /// <summary>
        /// set the driver family, for filling the combobox accordly
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            // Takes effect at the next EnterPanel, which refills the lists and sets the layout
            // again.
            nDrvFamily = drvType;
        }
 
        /// <summary>
        /// Rebuilds the function lists for nDrvFamily. Only the sixteen function selectors are
        /// refilled; the filter selectors keep their items.
        /// </summary>
        private void FillCombobox()
        {
            // Turned off first, because clearing and adding items can change the selection, and
            // the handlers must not send those changes.
            Flag_FillCmb = false;
            ClearComboBoxItems();

            // The list length depends on the family: 37 for 1, 39 for 9, 36 for 3, 16 for 8, and
            // 13 for 0, 4 and 5. Any other value, including 2, 6 and 7, takes 37 entries from the
            // default list. Each copy takes exactly that many entries from the start of its source
            // array.
            switch (nDrvFamily)
            {
                case 1:
                    {
                        Digital_Input = new string[37];
                        Array.Copy(Drive_Input.L7NH, Digital_Input, 37);
                    }
                    break;
                case 9:
                    {
                        Digital_Input = new string[39];
                        Array.Copy(Drive_Input.L7C, Digital_Input, 39);
                    }
                    break;
                case 3:
                    {
                        Digital_Input = new string[36];
                        Array.Copy(Drive_Input.PHOX, Digital_Input, 36);
                    }
                    break;

                case 8:
                    {
                        Digital_Input = new string[16];
                        Array.Copy(Drive_Input.L7NHF, Digital_Input, 16);
                    }
                    break;

                case 0:
                case 4:
                case 5:
                    {
                        Digital_Input = new String[13];
                        Array.Copy(Drive_Input.GEMINI, Digital_Input, 13);
                    }
                    break;

                default:
                    {
                        Digital_Input = new string[37];
                        Array.Copy(Drive_Input.L7P, Digital_Input, 37);
                    }
                    break;

            }

            // Every function selector gets the same list in the same order, so a selector's index
            // is the function number packed into bits 0 to 7.
            foreach (String val in Digital_Input)
            {
                cbxS1.Items.Add(val);
                cbxS2.Items.Add(val);
                cbxS3.Items.Add(val);
                cbxS4.Items.Add(val);
                cbxS5.Items.Add(val);
                cbxS6.Items.Add(val);
                cbxS7.Items.Add(val);
                cbxS8.Items.Add(val);
                cbxS9.Items.Add(val);
                cbxS10.Items.Add(val);
                cbxS11.Items.Add(val);
                cbxS12.Items.Add(val);
                cbxS13.Items.Add(val);
                cbxS14.Items.Add(val);
                cbxS15.Items.Add(val);
                cbxS16.Items.Add(val);
            }

            // Set to true outright rather than restored, so writes are on after every fill.
            Flag_FillCmb = true;
        }

        /// <summary>
        /// Empties only the sixteen function selectors. Their selection then becomes empty, which
        /// Update_Input treats as nothing to send.
        /// </summary>
        private void ClearComboBoxItems()
        {
            cbxS1.Items.Clear();
            cbxS2.Items.Clear();
            cbxS3.Items.Clear();
            cbxS4.Items.Clear();
            cbxS5.Items.Clear();
            cbxS6.Items.Clear();
            cbxS7.Items.Clear();
            cbxS8.Items.Clear();
            cbxS9.Items.Clear();
            cbxS10.Items.Clear();
            cbxS11.Items.Clear();
            cbxS12.Items.Clear();
            cbxS13.Items.Clear();
            cbxS14.Items.Clear();
            cbxS15.Items.Clear();
            cbxS16.Items.Clear();
        }


    }
}
