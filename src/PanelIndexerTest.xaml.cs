/*
 * Runs a WPF panel for testing drive indexing: it reads a fixed set of drive objects through a
 * BaseProtocol message queue, shows the replies in toggle buttons and text fields, and writes the
 * toggle states back as two bit-packed words. EnterPanel reads every listed object once and starts
 * a 250 ms timer, whose handler queues more reads whenever the send queue is empty. Received
 * frames reach the panel through AddtoQueue, which drains the receive queue into CheckFrameUsb.
 * tbIO_Changed packs all toggles into the two words and writes both, and ExitPanel stops polling
 * and clears the panel through the servo-off path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DriveCM;

using System.Threading;


using System.Timers;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelIndexerTest.xaml
    /// </summary>
    /// 

    public partial class PanelIndexerTest : UserControl, IPanel
    {

        /// <summary>
        /// One drive object to read: its index, subindex and data length in bytes, which
        /// ReadParameters uses to pick a byte, word or double-word read.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// Seven entries filled in the constructor; OnTimedEvent addresses entries 0 to 4 by
        /// position, so reordering them changes what is polled.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];

        System.Timers.Timer timerReadParam = new System.Timers.Timer(250);
        private UInt16 ValDirection;
        private UInt16 nStartIndex;

        /// <summary>
        /// Holds the send and receive queues that the timer thread and the UI thread both use.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        bool isActive = false;

        public PanelIndexerTest()
        {
            InitializeComponent();

            // Items 0 to 63 sit at the position equal to their value, so SelectedIndex can be
            // written as the start index; position 64 is the "OFF" entry.
            for (int i = 0; i < 64; i++)
            {
                cbxStartIndex.Items.Add(i);
            }
            cbxStartIndex.Items.Add("OFF, not used");
            cbxStartIndex.SelectedIndex = 64;

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = (ushort)0x2120;
            vectData[0].SubIdx = 0x00;
            vectData[0].Lenght = 0x02;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = (ushort)0x211F;
            vectData[1].SubIdx = 0x00;
            vectData[1].Lenght = 0x02;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = (ushort)0x6064;
            vectData[2].SubIdx = 0x00;
            vectData[2].Lenght = 0x04;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = (ushort)0x2600;
            vectData[3].SubIdx = 0x00;
            vectData[3].Lenght = 0x02;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = (ushort)0x2122;
            vectData[4].SubIdx = 0x00;
            vectData[4].Lenght = 0x02;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = (ushort)0x6085;
            vectData[5].SubIdx = 0x00;
            vectData[5].Lenght = 0x04;
            // Binds txtStopDec to object 0x6085 with range 0 to 0x7FFFFFFF, so txtStopDec_KeyDown
            // can write through the box's own Index and SubIdx.
            txtStopDec.SetRangeDWord(vectData[5].Index, vectData[5].SubIdx, 0, 0x7FFFFFFF);

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = (ushort)0x3008;
            vectData[6].SubIdx = 0x00;
            vectData[6].Lenght = 0x02;

            // Run buttons stay disabled until servo-on is seen, either by btServoON_Click or by
            // the SVON bit in CheckFrameUsb.
            btStartIndex.IsEnabled = false;
            btStopIndex.IsEnabled = false;
            btPauseIndex.IsEnabled = false;

            // Replaces the field's timer; it is created disabled and only EnterPanel turns it on.
            timerReadParam = new System.Timers.Timer();
            // Hook up the Elapsed event for the timer. 
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);

            timerReadParam.Interval = 250;
            timerReadParam.Enabled = false;
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, so UI changes from here go through the dispatcher.
        /// Reads are queued only when nothing is waiting to be sent, so polls do not pile up;
        /// 0x6085 and 0x3008 are read only by ReadParameters.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() < 1)
            {
                msg.ReadSdoWord(vectData[0].Index, vectData[0].SubIdx);
                msg.ReadSdoWord(vectData[1].Index, vectData[1].SubIdx);
                msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx);
                msg.ReadSdoWord(vectData[4].Index, vectData[4].SubIdx);
                msg.ReadSdoDWord(vectData[2].Index, vectData[2].SubIdx);
            }

            if (!CommManager.IsConnection) InvalidPoint();
        }

        private void InvalidPoint()
        {
            // Invoke blocks the timer thread until the controls are reset on the UI thread.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                btStartIndex.IsEnabled = btStopIndex.IsEnabled = btPauseIndex.IsEnabled = false;
                tbPOT.IsChecked = tbNOT.IsChecked = tbHOME.IsChecked = tbSTOP.IsChecked
                = tbPCON.IsChecked = tbGAIN2.IsChecked = tbPCL.IsChecked = tbNCL.IsChecked
                = tbEMG.IsChecked = tbARST.IsChecked = tbSVON.IsChecked = tbSTART.IsChecked
                = tbPAUSE.IsChecked = tbREGT.IsChecked = tbHSTART.IsChecked = tbISEL0.IsChecked
                = tbISEL1.IsChecked = tbISEL2.IsChecked = tbISEL3.IsChecked = tbISEL4.IsChecked
                = tbISEL5.IsChecked = tbABSRQ.IsChecked = tbJSTART.IsChecked = tbJDIR.IsChecked
                = tbPCLR.IsChecked = tbAOVR.IsChecked = false;
            }));
        }

        /// <summary>
        /// The selected position is sent as the value of 0x3008, so choosing "OFF" writes 64.
        /// </summary>
        private void cbxStartIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UInt16 nStartIndex = (ushort)cbxStartIndex.SelectedIndex;

            msg.WriteSdoWord(0x3008, 0x00, nStartIndex);
        }

        /// <summary>
        /// ExitPanel calls this with null arguments, which it does not read. It only changes local
        /// controls.
        /// </summary>
        private void btServoOFF_Click(object sender, RoutedEventArgs e)
        {
            InvalidPoint();
            btStartIndex.IsEnabled = false;
            btStopIndex.IsEnabled = false;
            btPauseIndex.IsEnabled = false;
            tbSVON.IsChecked = false;
        }

        /// <summary>
        /// Only enables the run buttons and checks SVON locally; no write is sent from this method
        /// itself.
        /// </summary>
        private void btServoON_Click(object sender, RoutedEventArgs e)
        {
            btStartIndex.IsEnabled = true;
            btStopIndex.IsEnabled = true;
            btPauseIndex.IsEnabled = true;
            tbSVON.IsChecked = true;
        }

        /// <summary>
        /// Ignored while the "OFF" entry (position 64) is selected.
        /// </summary>
        private void btStartIndex_Click(object sender, RoutedEventArgs e)
        {
            if (cbxStartIndex.SelectedIndex != 64)
            {
                if (tbSTART.IsChecked == true)
                    tbSTART.IsChecked = false;
                else tbSTART.IsChecked = true;
            }
        }

        private void btStopIndex_Click(object sender, RoutedEventArgs e)
        {
            if (tbSTOP.IsChecked == true)
                tbSTOP.IsChecked = false;
            else tbSTOP.IsChecked = true;
        }

        private void btPauseIndex_Click(object sender, RoutedEventArgs e)
        {
            if (tbPAUSE.IsChecked == true)
                tbPAUSE.IsChecked = false;
            else tbPAUSE.IsChecked = true;
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
        /// <summary>
        /// The mask is 2 to the power bitpos: ResetBit(0x0F, 3) uses mask 0x08 and returns 0x07.
        /// Math.Pow gives exact powers of two for positions 0 to 31.
        /// </summary>
        uint ResetBit(uint value, int bitpos)
        {
            uint nBitMask = (uint)Math.Pow(2, bitpos);
            return value &= ~nBitMask;
        }

        /// <summary>
        /// Same mask as ResetBit: SetBit(0x00, 3) returns 0x08.
        /// </summary>
        uint SetBit(uint value, int bitpos)
        {
            uint nBitMask = (uint)Math.Pow(2, bitpos);
            return value |= nBitMask;
        }

        #region Función pública
        /// <summary>
        /// Last raw words received for 0x2120 and 0x211F.
        /// </summary>
        private UInt16 val_0x2120;
        private UInt16 val_0x211F;
        /// <summary>
        /// Stays 0 until SetDriveFamily is called; EnterPanel uses it to enable or disable the test
        /// grid.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Decoding happens right away and sets controls without the dispatcher, so callers must be
        /// on the UI thread.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            this.UpdateChartData();
        }
        public Int32 GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        /// <summary>
        /// Index and word fields are byte-swapped with SWAP16 before use, and only STANDARD_USB
        /// frames are decoded. Bits that are set check their toggle, but clear bits leave a toggle
        /// as it was. The bit layout matches the one tbIO_Changed writes.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 nIndex = msg.SWAP16(frame.sd.Index);
            byte nSubIndex = frame.sd.SubIndex;
            UInt16 nNumberByte = msg.SWAP16(frame.sd.NumberofBytes);
            if (frame.sd.ProtocolCtrl == (byte)PROTCTRL.STANDARD_USB)
            {
                if (nIndex == 0x2120) //0x2120
                {
                    val_0x2120 = msg.SWAP16(frame.sd.DataWord);

                    if ((val_0x2120 & 0x01) == 0x01) { tbSTART.IsChecked = true; }
                    if ((val_0x2120 & 0x02) == 0x02) { tbPAUSE.IsChecked = true; }
                    if ((val_0x2120 & 0x04) == 0x04) { tbREGT.IsChecked = true; }
                    if ((val_0x2120 & 0x08) == 0x08) { tbHSTART.IsChecked = true; }
                    if ((val_0x2120 & 0x10) == 0x10) { tbISEL0.IsChecked = true; }
                    if ((val_0x2120 & 0x20) == 0x20) { tbISEL1.IsChecked = true; }
                    if ((val_0x2120 & 0x40) == 0x40) { tbISEL2.IsChecked = true; }
                    if ((val_0x2120 & 0x80) == 0x80) { tbISEL3.IsChecked = true; }
                    if ((val_0x2120 & 0x100) == 0x100) { tbISEL4.IsChecked = true; }
                    if ((val_0x2120 & 0x200) == 0x200) { tbISEL5.IsChecked = true; }
                    if ((val_0x2120 & 0x400) == 0x400) { tbABSRQ.IsChecked = true; }
                    if ((val_0x2120 & 0x800) == 0x800) { tbJSTART.IsChecked = true; }
                    if ((val_0x2120 & 0x1000) == 0x1000) { tbJDIR.IsChecked = true; }
                    if ((val_0x2120 & 0x2000) == 0x2000) { tbPCLR.IsChecked = true; }
                    if ((val_0x2120 & 0x4000) == 0x4000) { tbAOVR.IsChecked = true; }
                }
                else if (nIndex == 0x211F) //0x211F
                {
                    val_0x211F = msg.SWAP16(frame.sd.DataWord);

                    // Bits 0x100 and 0x200 of 0x211F are not mapped here or in tbIO_Changed.
                    if ((val_0x211F & 0x01) == 0x01) { tbPOT.IsChecked = true; }
                    if ((val_0x211F & 0x02) == 0x02) { tbNOT.IsChecked = true; }
                    if ((val_0x211F & 0x04) == 0x04) { tbHOME.IsChecked = true; }
                    if ((val_0x211F & 0x08) == 0x08) { tbSTOP.IsChecked = true; }
                    if ((val_0x211F & 0x10) == 0x10) { tbPCON.IsChecked = true; }
                    if ((val_0x211F & 0x20) == 0x20) { tbGAIN2.IsChecked = true; }
                    if ((val_0x211F & 0x40) == 0x40) { tbPCL.IsChecked = true; }
                    if ((val_0x211F & 0x80) == 0x80) { tbNCL.IsChecked = true; }
                    if ((val_0x211F & 0x400) == 0x400) { tbEMG.IsChecked = true; }
                    if ((val_0x211F & 0x800) == 0x800) { tbARST.IsChecked = true; }
                    // Servo-on reported by the drive also enables the run buttons.
                    if ((val_0x211F & 0x1000) == 0x1000)
                    {
                        tbSVON.IsChecked = true;
                        btStartIndex.IsEnabled = true;
                        btStopIndex.IsEnabled = true;
                        btPauseIndex.IsEnabled = true;
                    }
                }
                else if (nIndex == 0x2122) //0x2122
                {
                    UInt16 nTemp = msg.SWAP16(frame.sd.DataWord);

                    // The current index is held in bits 2 to 7: a word of 0x00A4 shifts to 0x29,
                    // which masks to 41.
                    txtCurrentIndex.tb.Text = Convert.ToString((nTemp >> 2) & 0x3F);

                }
                else if (nIndex == 0x2600) //0x2600
                {
                    // Speed and positions are decoded as signed values via SWAPI16 and SWAPI32.
                    txtFeedbackSpeed.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else if (nIndex == 0x6064) //0x6064
                {
                    txtPositionActualValue.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else if (nIndex == 0x6085) //0x6085
                {
                    txtStopDec.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else if (nIndex == 0x3008) //0x3008, startchange
                {
                    // The start index received selects the combo item at that position, so 0 to 64
                    // map to items.
                    cbxStartIndex.SelectedIndex = (Int32)msg.SWAP16(frame.sd.DataWord);
                }
                
            }
        }

        /// <summary>
        /// The read width follows each entry's length; a length other than 1, 2 or 4 is not read.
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
        /// Does nothing when called.
        /// </summary>
        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Holds msg.lockObj while it dequeues and decodes every waiting frame, so the queue is not
        /// changed during the drain.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    this.CheckFrameUsb(msg.queueRcvReq.DeToQueue());

                }
            }
        }
        public void EnterPanel()
        {
            // Only these three drive families get an enabled test grid; any other value, including
            // the default 0, disables it.
            switch (nDrvFamily)
            {
                case (UInt16)DRVTYPEEX.DRVSNSRLESS:
                case (UInt16)DRVTYPEEX.DRVSNSTYPEEX:
                case (UInt16)DRVTYPEEX.DRVFULLYCLSED:
                    gdIndexTest.IsEnabled = true;
                    break;

                default:
                    gdIndexTest.IsEnabled = false;
                    break;
            }

            isActive = true;

            ReadParameters();
            // The full read runs before the timer starts, so entries 5 and 6 are read at least
            // once.
            timerReadParam.Enabled = true;
        }

        public void ExitPanel()
        {
            // The timer is disabled before the panel is cleared.
            isActive = false;
            timerReadParam.Enabled = false;
            btServoOFF_Click(null, null);
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Matches on Index only; the subindex is not compared.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            int i;
            for (i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }



        #endregion

        /// <summary>
        /// Both words are rebuilt from every toggle and written on each call, whichever toggle
        /// changed. With POT and SVON checked, 0x211F gets 0x1001.
        /// </summary>
        private void tbIO_Changed(object sender, RoutedEventArgs e)
        {
            UInt16 nData = 0;
            #region PCPRO+ input

            if (tbPOT.IsChecked == true) nData |= 0x01;
            if (tbNOT.IsChecked == true) nData |= 0x02;
            if (tbHOME.IsChecked == true) nData |= 0x04;
            if (tbSTOP.IsChecked == true) nData |= 0x08;
            if (tbPCON.IsChecked == true) nData |= 0x10;
            if (tbGAIN2.IsChecked == true) nData |= 0x20;
            if (tbPCL.IsChecked == true) nData |= 0x40;
            if (tbNCL.IsChecked == true) nData |= 0x80;
            if (tbEMG.IsChecked == true) nData |= 0x400;
            if (tbARST.IsChecked == true) nData |= 0x800;
            // A clear SVON disables the run buttons along with the write.
            if (tbSVON.IsChecked == true) nData |= 0x1000;
            else
            {
                btStartIndex.IsEnabled = false;
                btStopIndex.IsEnabled = false;
                btPauseIndex.IsEnabled = false;
            }
            msg.WriteSdoWord(0x211F, 0x00, nData);
            #endregion

            #region PCPRO+ output
            nData = 0;

            if (tbSTART.IsChecked == true) nData |= 0x01;
            if (tbPAUSE.IsChecked == true) nData |= 0x02;
            if (tbREGT.IsChecked == true) nData |= 0x04;
            if (tbHSTART.IsChecked == true) nData |= 0x08;
            if (tbISEL0.IsChecked == true) nData |= 0x10;
            if (tbISEL1.IsChecked == true) nData |= 0x20;
            if (tbISEL2.IsChecked == true) nData |= 0x40;
            if (tbISEL3.IsChecked == true) nData |= 0x80;
            if (tbISEL4.IsChecked == true) nData |= 0x100;
            if (tbISEL5.IsChecked == true) nData |= 0x200;
            if (tbABSRQ.IsChecked == true) nData |= 0x400;
            if (tbJSTART.IsChecked == true) nData |= 0x800;
            if (tbJDIR.IsChecked == true) nData |= 0x1000;
            if (tbPCLR.IsChecked == true) nData |= 0x2000;
            if (tbAOVR.IsChecked == true) nData |= 0x4000;

            msg.WriteSdoWord(0x2120, 0x00, nData);
            #endregion
        }

        /// <summary>
        /// Runs on every key press, but writes only when the box reports a changed value.
        /// </summary>
        private void txtStopDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtStopDec.IsChanged())
            {
                msg.WriteSdoDWord(txtStopDec.Index, txtStopDec.SubIdx, txtStopDec.oprVal.DATA32);
            }
        }
    }
}
