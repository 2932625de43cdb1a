/*
 * A WPF panel that drives two probe channels on a drive through SDO reads and writes sent via a
 * BaseProtocol instance. Each ComboBox change sets or clears one bit of a shadow control word,
 * which is written to object 0x60B8. EnterPanel reads every object in vectData once and starts a
 * one-second timer that keeps queuing reads of the position, status and latch objects. Reply
 * frames drained by UpdateChartData reach CheckFrameUsb, which strips the axis offset from the
 * index and updates text boxes, ComboBoxes or status LEDs. IdxOffset, Ctrl and Status are the
 * state shared between these paths.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTouchProbe.xaml
    /// </summary>
    public partial class PanelTouchProbe : UserControl, IPanel
    {
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        private bool  isActive = false;
        /// <summary>
        /// Shadow of the control word at 0x60B8: probe 1 uses bits 0, 1, 2, 4 and 5, probe 2 uses
        /// bits 8, 9, 10, 12 and 13. The ComboBox handlers change it, and replies for 0x60B8
        /// overwrite it.
        /// </summary>
        private ushort Ctrl = 0;
        /// <summary>
        /// Last status word read from 0x60B9; RefreshStatusItems maps its bits onto the LEDs.
        /// </summary>
        private ushort Status = 0;

        /// <summary>
        /// One object-dictionary entry: index, subindex and data size in bytes.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            /// <summary>
            /// ReadParameters uses this size (1, 2 or 4) to choose a byte, word or double-word
            /// read.
            /// </summary>
            public ushort Lenght;
        }

        /// <summary>
        /// The seven objects this panel handles, filled in the constructor. Their order matters
        /// because the handlers and OnTimedEvent refer to them by position, for example vectData[1]
        /// for the control word.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];
        private System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);
        private BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// The LED brushes: ColBrushGreen is a lime-green fill for a set bit and ColBrushRed is a
        /// gray fill for a clear bit.
        /// </summary>
        private System.Windows.Media.LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        private System.Windows.Media.LinearGradientBrush ColBrushRed = new LinearGradientBrush();
        private System.Windows.Media.LinearGradientBrush ColBrushBlue = new LinearGradientBrush();

        private ushort nDrvFamily = 0;              //  [Set Drv Familyl]
        /// <summary>
        /// For drive family 4, EnterPanel sets this to 0x0800 times the selected axis.
        /// CheckFrameUsb and isObjectListed clear these bits from incoming indexes so they match
        /// the base indexes in vectData.
        /// </summary>
        private ushort IdxOffset = 0;               //  Object index offset of the selected axis

        public PanelTouchProbe()
        {
            InitializeComponent();

            // Index 0 is the "bit clear" choice in each ComboBox; index 1 is "bit set".
            cbEnable1.SelectedIndex = 0;
            cbSingle1.SelectedIndex = 0;
            cbTrigSignal1.SelectedIndex = 0;

            cbEnable2.SelectedIndex = 0;
            cbSingle2.SelectedIndex = 0;
            cbTrigSignal2.SelectedIndex = 0;

            //  Reset Status Leds
            clS1.Fill = ColBrushRed;
            // The same brush objects are filled in below. The LEDs therefore show the gradient
            // stops even though they are added after these assignments.
            clS12.Fill = ColBrushRed;
            clS2.Fill = ColBrushRed;
            clS22.Fill = ColBrushRed;
            clS3.Fill = ColBrushRed;
            clS32.Fill = ColBrushRed;
            clS4.Fill = ColBrushRed;
            clS42.Fill = ColBrushRed;
            clS5.Fill = ColBrushRed;
            clS52.Fill = ColBrushRed;

            ColBrushGreen.StartPoint = new System.Windows.Point(0, 0);
            ColBrushGreen.EndPoint = new System.Windows.Point(1, 1);

            ColBrushGreen.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.LimeGreen, 0));
            ColBrushGreen.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.LimeGreen, 0.3));

            ColBrushRed.StartPoint = new System.Windows.Point(0, 0);
            ColBrushRed.EndPoint = new System.Windows.Point(1, 1);

            ColBrushRed.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Gray, 0));
            ColBrushRed.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Gray, 0.3));

            ColBrushBlue.StartPoint = new System.Windows.Point(0, 0);
            ColBrushBlue.EndPoint = new System.Windows.Point(1, 1);

            ColBrushBlue.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Green, 0));
            ColBrushBlue.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Green, 0.3));

            // System.Timers.Timer raises Elapsed on a thread-pool thread. OnTimedEvent therefore
            // only queues requests and never touches WPF controls.
            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Interval = 1000;     //    Millisecond
            timerReadParam.Enabled = false;

            // Init Values

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x6074;
            vectData[0].SubIdx = 0x00;
            vectData[0].Lenght = 0x04;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x60B8;
            vectData[1].SubIdx = 0x00;
            vectData[1].Lenght = 0x02;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x60B9;
            vectData[2].SubIdx = 0x00;
            vectData[2].Lenght = 0x02;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x60BA;
            vectData[3].SubIdx = 0x00;
            vectData[3].Lenght = 0x04;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x60BB;
            vectData[4].SubIdx = 0x00;
            vectData[4].Lenght = 0x04;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x60BC;
            vectData[5].SubIdx = 0x00;
            vectData[5].Lenght = 0x04;

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x60BD;
            vectData[6].SubIdx = 0x00;
            vectData[6].Lenght = 0x04;

        }
        /// <summary>
        /// Polls the objects that change while the panel is shown. The control word vectData[1] is
        /// left out; it is read only by ReadParameters.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Six requests are queued per tick, and only while fewer than 4 are already waiting to
            // be sent. This keeps the send queue from growing when the drive answers more slowly
            // than once a second.
            if (msg.queueSendReq.nCount() < 4)
            {
                msg.ReadSdoDWord(vectData[0].Index, vectData[0].SubIdx);
                msg.ReadSdoWord(vectData[2].Index, vectData[2].SubIdx);
                msg.ReadSdoDWord(vectData[3].Index, vectData[3].SubIdx);
                msg.ReadSdoDWord(vectData[4].Index, vectData[4].SubIdx);
                msg.ReadSdoDWord(vectData[5].Index, vectData[5].SubIdx);
                msg.ReadSdoDWord(vectData[6].Index, vectData[6].SubIdx);
            }
        }
        private void EnableTimer()
        {
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }
        private void DisableTimer()
        {
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }
        /// <summary>
        /// Maps the probe 1 enable choice to Ctrl bit 0 and writes the whole control word to
        /// 0x60B8. Any other index, such as -1, leaves the bit as it is but still sends the write.
        /// The handlers below follow the same pattern for the other bits.
        /// </summary>
        private void cbEnable1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbEnable1.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 0);
            }
            else if (cbEnable1.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 0);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 1 single-trigger choice, bit 1.
        /// </summary>
        private void cbSingle1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbSingle1.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 1);
            }
            else if (cbSingle1.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 1);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 1 trigger signal choice, bit 2.
        /// </summary>
        private void cbTrigSignal1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbTrigSignal1.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 2);
            }
            else if (cbTrigSignal1.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 2);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 1 positive-edge choice, bit 4.
        /// </summary>
        private void cbEdgePos1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbEdgePos1.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 4);
            }
            else if (cbEdgePos1.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 4);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 1 negative-edge choice, bit 5.
        /// </summary>
        private void cbEdgeNeg1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbEdgeNeg1.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 5);
            }
            else if (cbEdgeNeg1.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 5);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 2 enable choice, bit 8; probe 2 bits are the probe 1 bits shifted up by 8.
        /// </summary>
        private void cbEnable2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbEnable2.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 8);
            }
            else if (cbEnable2.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 8);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 2 single-trigger choice, bit 9.
        /// </summary>
        private void cbSingle2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbSingle2.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 9);
            }
            else if (cbSingle2.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 9);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 2 trigger signal choice, bit 10.
        /// </summary>
        private void cbTrigSignal2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbTrigSignal2.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 10);
            }
            else if (cbTrigSignal2.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 10);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 2 positive-edge choice, bit 12.
        /// </summary>
        private void cbEdgePos2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbEdgePos2.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 12);
            }
            else if (cbEdgePos2.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 12);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Probe 2 negative-edge choice, bit 13.
        /// </summary>
        private void cbEdgeNeg2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbEdgeNeg2.SelectedIndex == 0)
            {
                Ctrl = ResetBit(Ctrl, 13);
            }
            else if (cbEdgeNeg2.SelectedIndex == 1)
            {
                Ctrl = SetBit(Ctrl, 13);
            }
            //  Write New Command
            msg.WriteSdoWord(vectData[1].Index, vectData[1].SubIdx, Ctrl);
        }
        /// <summary>
        /// Clears one bit with an inverted mask. For example, value 0x0007 with bitPos 1 gives mask
        /// 0xFFFFFFFD and result 0x0005. Casting back to ushort drops the upper mask bits.
        /// </summary>
        private ushort ResetBit(ushort value, int bitPos)
        {
            uint bit = ((uint)1) << bitPos;
            bit = ~bit;
            return (ushort)(value & bit);
        }
        /// <summary>
        /// Sets one bit. For example, value 0x0005 with bitPos 4 gives 0x0015; a bit already set
        /// stays unchanged.
        /// </summary>
        private ushort SetBit(ushort value, int bitPos)
        {
            uint bit = ((uint)1) << bitPos; ;
            return (ushort)(value | bit);
        }

        /// <summary>
        /// Copies the control word read from the drive into the ten ComboBoxes: 1 when the bit is
        /// set, 0 when it is clear. Bits 3, 6, 7, 11, 14 and 15 are not shown.
        /// </summary>
        private void RefreshCtrlItems(ushort ctrl)
        {
            //bit 0
            if ((ctrl & ((ushort)1 << 0)) > 0)
                cbEnable1.SelectedIndex = 1;
            else
                cbEnable1.SelectedIndex = 0;
            //bit 1
            if (((ctrl & ((ushort)1 << 1)) >> 1) > 0)
                cbSingle1.SelectedIndex = 1;
            else
                cbSingle1.SelectedIndex = 0;
            //bit 2
            if (((ctrl & ((ushort)1 << 2)) >> 2) > 0)
                cbTrigSignal1.SelectedIndex = 1;
            else
                cbTrigSignal1.SelectedIndex = 0;
            //bit 4
            if (((ctrl & ((ushort)1 << 4)) >> 4) > 0)
                cbEdgePos1.SelectedIndex = 1;
            else
                cbEdgePos1.SelectedIndex = 0;
            //bit 5
            if (((ctrl & ((ushort)1 << 5)) >> 5) > 0)
                cbEdgeNeg1.SelectedIndex = 1;
            else
                cbEdgeNeg1.SelectedIndex = 0;
            //bit 8
            if (((ctrl & ((ushort)1 << 8)) >> 8) > 0)
                cbEnable2.SelectedIndex = 1;
            else
                cbEnable2.SelectedIndex = 0;
            //bit 9
            if (((ctrl & ((ushort)1 << 9)) >> 9) > 0)
                cbSingle2.SelectedIndex = 1;
            else
                cbSingle2.SelectedIndex = 0;
            //bit 10
            if (((ctrl & ((ushort)1 << 10)) >> 10) > 0)
                cbTrigSignal2.SelectedIndex = 1;
            else
                cbTrigSignal2.SelectedIndex = 0;
            //bit 12
            if (((ctrl & ((ushort)1 << 12)) >> 12) > 0)
                cbEdgePos2.SelectedIndex = 1;
            else
                cbEdgePos2.SelectedIndex = 0;
            //bit 13
            if (((ctrl & ((ushort)1 << 13)) >> 13) > 0)
                cbEdgeNeg2.SelectedIndex = 1;
            else
                cbEdgeNeg2.SelectedIndex = 0;
        }
        /// <summary>
        /// Lights each LED green when its status bit is set and gray otherwise. Probe 1 LEDs use
        /// bits 0, 1, 2, 6 and 7; probe 2 LEDs (the "2" suffix) use bits 8, 9, 10, 14 and 15.
        /// Shifting each bit down to position 0 lets the comparison with 1 work for high bits too;
        /// for example, status 0x8001 lights clS1 and clS52.
        /// </summary>
        private void RefreshStatusItems(ushort status)
        {
            //bit 0
            if ( (status & ((ushort)1 << 0)) == 1)
                clS1.Fill = ColBrushGreen;
            else
                clS1.Fill = ColBrushRed;
            //bit 1
            if ( ((status & ((ushort)1 << 1))>> 1) == 1)
                clS2.Fill = ColBrushGreen;
            else
                clS2.Fill = ColBrushRed;
            //bit 2
            if ( ((status & ((ushort)1 << 2))>> 2) == 1)
                clS3.Fill = ColBrushGreen;
            else
                clS3.Fill = ColBrushRed;
            //bit 6
            if (((status & ((ushort)1 << 6))>> 6) == 1)
                clS4.Fill = ColBrushGreen;
            else
                clS4.Fill = ColBrushRed;
            //bit 7
            if (((status & ((ushort)1 << 7))>> 7) == 1)
                clS5.Fill = ColBrushGreen;
            else
                clS5.Fill = ColBrushRed;
            //bit 8
            if ( ((status & ((ushort)1 << 8))>> 8) == 1)
                clS12.Fill = ColBrushGreen;
            else
                clS12.Fill = ColBrushRed;
            //bit 9
            if ( ((status & ((ushort)1 << 9))>> 9) == 1)
                clS22.Fill = ColBrushGreen;
            else
                clS22.Fill = ColBrushRed;
            //bit 10
            if ( ((status & ((ushort)1 << 10))>> 10) == 1)
                clS32.Fill = ColBrushGreen;
            else
                clS32.Fill = ColBrushRed;
            //bit 14
            if ( ((status & ((ushort)1 << 14))>> 14) == 1)
                clS42.Fill = ColBrushGreen;
            else
                clS42.Fill = ColBrushRed;
            //bit 15
            if ( ((status & ((ushort)1 << 15))>> 15) == 1)
                clS52.Fill = ColBrushGreen;
            else
                clS52.Fill = ColBrushRed;
        }
        //  Panel interface

        //  Gestione Coda Dati Tool/Drive
        public FRAMEUSB DeQueueData()
        {
            // Hands the next outgoing frame from msg to the caller.
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            // After msg takes the frame, pending replies are processed at once.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }
        /// <summary>
        /// Reports the pending send count held by msg.
        /// </summary>
        public int GetNumberSendFrame() {
            return msg.GetNumberSendFrame();
        }
        /// <summary>
        /// Applies one reply frame to the UI. Only frames with ProtocolCtrl 0 are used, and indexes
        /// that match no case are ignored. It sets WPF control properties, so it must run on the UI
        /// thread.
        /// </summary>
        public void CheckFrameUsb( FRAMEUSB frame )
        {
            ushort Index;
            byte SubIdx;
            ushort Len;

            // Multi-byte frame fields go through msg.SWAP16 and msg.SWAPI32 before use.
            Index = msg.SWAP16(frame.sd.Index);
            SubIdx = frame.sd.SubIndex;
            Len = msg.SWAP16(frame.sd.NumberofBytes);

            //[Set Drv Families]
            Index &= (ushort) ~IdxOffset;

            // For example, with IdxOffset 0x0800 a reply for 0x6874 becomes 0x6074 after the
            // masking above and lands in txtActualPosition.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Index)
                {
                    case 0x6074:
                        txtActualPosition.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BA:
                        txtLatchPosEdge1.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BB:
                        txtLatchNegEdge1.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BC:
                        txtLatchPosEdge2.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60BD:
                        txtLatchNegEdge2.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x60B8:
                        // The control word is stored before the ComboBoxes are refreshed, so later
                        // handler writes start from the value read back.
                        Ctrl = msg.SWAP16(frame.sd.DataWord);
                        RefreshCtrlItems(Ctrl);
                        break;
                    case 0x60B9:
                        Status = msg.SWAP16(frame.sd.DataWord);
                        RefreshStatusItems(Status);
                        break;
                }
            }
        }
        /// <summary>
        /// Empties the queues held by msg.
        /// </summary>
        public void ClearQueue() {
            msg.ClearAllQueue();
        }
        /// <summary>
        /// Queues one read for every vectData entry, sized by its length field; entries with any
        /// other length are skipped. This is the only path that reads the control word 0x60B8.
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
        /// Leaves the timer and queues as they are.
        /// </summary>
        public void StopCommandAndHidePanel()
        {
        }
        /// <summary>
        /// Reads all objects once without starting the polling timer.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Drains every frame in msg.queueRcvReq under msg.lockObj and applies each one in arrival
        /// order. Frames that arrive after the loop ends wait for the next call.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    FRAMEUSB frame = msg.queueRcvReq.DeToQueue();
                    CheckFrameUsb(frame);
                }
            }
        }

        /// <summary>
        /// Sets up the axis offset, refreshes every object once, then starts polling. The offset is
        /// set first so that replies to these reads are already matched against the right base
        /// indexes.
        /// </summary>
        public void EnterPanel()
        {
            // Reset first so that an offset from an earlier axis does not persist on drives
            // outside family 4.
            IdxOffset = 0x00000000;
            //  [Set Drv Families]
            
            if (nDrvFamily == 4)
            {
                // For example, axis 1 gives 0x0800 and axis 0 gives 0. Any other axis number still
                // gets an offset but keeps the previous label text.
                IdxOffset = (ushort)(0x0800 * MainWindow.nGemnAxis);
                lblAxis.Visibility = Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0: lblAxis.Content = "(A-axis)"; break;
                    case 1: lblAxis.Content = "(B-axis)"; break;
                    default: break;
                }
            }
            else
                lblAxis.Visibility = Visibility.Hidden;
            
            isActive = true;
            ReadParameters();
            EnableTimer();
        }

        /// <summary>
        /// Stops polling only. Requests already queued in msg stay there.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }
        /// <summary>
        /// Checks whether an index, after the axis offset is cleared, belongs to this panel. For
        /// example, with IdxOffset 0x0800 the index 0x68BA gives 0x60BA, which is listed.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)~IdxOffset;            // Clear Offset Axis/Spindle
            for (int i=0; i<vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stored only; the offset that depends on it is computed at the next EnterPanel.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

    }
}
