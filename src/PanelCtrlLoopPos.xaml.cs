/*
 * Lets the user read and edit five 16-bit drive tuning objects over SDO. The constructor builds a
 * table of object indexes, each with subindex 0, and binds each text box to one entry with a value
 * range. EnterPanel works out an axis index offset from the drive family, marks the panel active
 * and requests every object. Received frames pass through AddtoQueue into UpdateChartData, which
 * drains the queue under a lock into CheckFrameUsb; that method removes the offset and shows each
 * value in its box. A key press in a box sends a write when its value has changed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlLoopPos.xaml
    /// </summary>
    public partial class PanelCtrlLoopPos : UserControl, IPanel
    {
        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported by isPanelActive.
        /// </summary>
        bool isActive = false;
        /// <summary>
        /// Raised by btVelLoop_Click with the button's sender and arguments, but only when a
        /// handler is attached.
        /// </summary>
        public event EventHandler evtCtrlLoopSpeed;
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }

        /// <summary>
        /// ReadParameters requests these entries in this order, and isObjectListed checks incoming
        /// indexes against them.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[5];
        BaseProtocol msg = new BaseProtocol();
        ushort nDrvFamily = 0;
        /// <summary>
        /// Bits cleared from incoming indexes before they are matched. For example, if nGemnAxis is
        /// 1 the offset is 0x800, so a reply for 0x2909 becomes 0x2109 and fills txtCmdFilterTime.
        /// </summary>
        ushort IdxOffset = 0;

        public PanelCtrlLoopPos()
        {
            InitializeComponent();

            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                // Each entry is a 2-byte word at subindex 0.
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }

            this.vectData[0].Index = 0x2109;
            this.vectData[1].Index = 0x210A;
            this.vectData[2].Index = 0x210C;
            this.vectData[3].Index = 0x210D;
            this.vectData[4].Index = 0x2101;

            // Each box gets its object's index, its subindex and its bounds. Most bounds start at
            // 0, but txtPGain's start at 1.
            txtCmdFilterTime.SetRangeWord(this.vectData[0].Index, this.vectData[0].SubIdx, 0, 1000);
            txtCmdAvgTime.SetRangeWord(this.vectData[1].Index, this.vectData[1].SubIdx, 0, 1000);
            txtVelGain.SetRangeWord(this.vectData[2].Index, this.vectData[2].SubIdx, 0, 100);
            txtVelFilter.SetRangeWord(this.vectData[3].Index, this.vectData[3].SubIdx, 0, 1000);
            txtPGain.SetRangeWord(this.vectData[4].Index, this.vectData[4].SubIdx, 1, 500);
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // Drains the queue straight away, so a frame is shown in the same call that queued it.
            this.UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // The index and byte count are byte-swapped out of the frame's order before the offset
            // is masked away.
            ushort Addr = msg.SWAP16(frame.sd.Index);
            byte SubIdx = frame.sd.SubIndex;
            ushort Size = msg.SWAP16(frame.sd.NumberofBytes);
            Addr &= (ushort)~IdxOffset;
            // Only SDO responses update the boxes. Other frames, unknown indexes and 0x210B change
            // nothing.
            if (frame.sd.ProtocolCtrl == sdoProt.SDO_RESPONSE)
            {
                switch (Addr)
                {
                    case 0x2109: 
                        // The data word is swapped in the same way and shown in decimal.
                        txtCmdFilterTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210A: 
                        txtCmdAvgTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210C:
                        txtVelGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210D:
                        txtVelFilter.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2101:
                        txtPGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x210B:
                        break;
                }
            }
        }
        private void ReadParameters()
        {
            for (int i = 0; i < this.vectData.Length; i++)
            {
                // Sends one read request per entry. The values come back later as frames through
                // AddtoQueue.
                msg.ReadSdoWord(this.vectData[i].Index, this.vectData[i].SubIdx);
            }
        }


        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        
        // This function asynchronus update data queued from USB interrupt
        // handling
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                // The count is read once before dequeuing, so every frame queued at entry is
                // handled in this call.
                int nFrames = msg.queueRcvReq.nCount();
                for (int i = 0; i < nFrames; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        

        public void EnterPanel()
        {
            IdxOffset = 0;

            // Only drive family 4 uses a per-axis offset; any other family leaves it at zero. The
            // offset is worked out again on each entry, so SetDriveFamily must run before
            // EnterPanel to take effect.
            if (nDrvFamily == 4)
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 0x800);
            
            isActive = true;
            ShowCmdPanel();
        }

        public void ExitPanel()
        {
            isActive = false;
            StopCommandAndHidePanel();
        }

        public bool isPanelActive()
        {
            return (isActive);
        }

        public bool isObjectListed(UInt16 index)
        {
            // Masks the index the same way as CheckFrameUsb, so offset replies are still
            // recognised.
            index &= (ushort)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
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
        #region SDO protocol control Event Handle
        private void btVelLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlLoopSpeed != null)
                evtCtrlLoopSpeed(sender, e);
        }
        private void txtCmdFilterTime_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press lands here, but a write is sent only when IsChanged reports a new
            // value. The write carries the box's 16-bit value.
            if (txtCmdFilterTime.IsChanged())
            {
                msg.WriteSdoWord(txtCmdFilterTime.Index, txtCmdFilterTime.SubIdx, txtCmdFilterTime.oprVal.DATA16);
            }
        }

        private void txtCmdAvgTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCmdAvgTime.IsChanged())
            {
                msg.WriteSdoWord(txtCmdAvgTime.Index, txtCmdAvgTime.SubIdx, txtCmdAvgTime.oprVal.DATA16);
            }
        }

        private void txtVelGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelGain.IsChanged())
            {
                msg.WriteSdoWord(txtVelGain.Index, txtVelGain.SubIdx, txtVelGain.oprVal.DATA16);
            }
        }

        private void txtVelFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelFilter.IsChanged())
            {
                msg.WriteSdoWord(txtVelFilter.Index, txtVelFilter.SubIdx, txtVelFilter.oprVal.DATA16);
            }
        }

        private void txtPGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPGain.IsChanged())
            {
                msg.WriteSdoWord(txtPGain.Index, txtPGain.SubIdx, txtPGain.oprVal.DATA16);
            }
        }

        #endregion

        /// <summary>
        /// Selects all the text on focus so that typing replaces the value. The cast throws if the
        /// sender is not a TextBox.
        /// </summary>
        private void TextBox_GotFocus( object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
    }
}
