/*
 * A WPF panel that shows and edits thirteen 16-bit drive parameters: gains, torque command
 * filters, wait and conversion times, and a conversion mode. EnterPanel works out an index offset
 * from the drive family, then asks for every listed object through an SDO word read on the shared
 * BaseProtocol instance. Replies reach the panel through AddtoQueue, which drains the receive
 * queue under the protocol lock and sends each frame by masked index to its text box or combo box.
 * Key presses and combo selections write edited values back, and isObjectListed lets callers route
 * frames by the same masked index.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// PanelCtrlGainConversion.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelCtrlGainConversion : UserControl, IPanel
    {
        /// <summary>
        /// Address of one parameter object; the constructor gives every entry sub-index 0 and a
        /// length of 2 bytes, so each is treated as one word.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }

        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; callers read it through isPanelActive.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// Raised by btCurrLoop_Click with the button's sender and args; it stays null until a
        /// handler is attached.
        /// </summary>
        public event EventHandler evtCtrlCurrent;
        
        /// <summary>
        /// The thirteen objects this panel owns; their order sets the order of read requests in
        /// ReadParameters, and isObjectListed searches them all.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[13];

        /// <summary>
        /// Owns the send and receive queues and the lockObj that guards them; every read and write
        /// on this panel goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Stored by SetDriveFamily; only the value 4 gives a non-zero IdxOffset when the panel is
        /// entered.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Bits cleared from incoming object indexes before matching; it is zero unless the drive
        /// family is 4.
        /// </summary>
        private ushort IdxOffset = 0;
        public PanelCtrlGainConversion()
        {
            InitializeComponent();    
            // Fills every slot with the same word length and sub-index, so the table below only
            // has to set each Index.
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }
            // data index
            vectData[0].Index = 0x2101;
            vectData[1].Index = 0x2105;
            vectData[2].Index = 0x2102;
            vectData[3].Index = 0x2106;
            vectData[4].Index = 0x2103;
            vectData[5].Index = 0x2107;
            vectData[6].Index = 0x2104;
            vectData[7].Index = 0x2108;
            vectData[8].Index = 0x211C;
            vectData[9].Index = 0x211A;
            vectData[10].Index = 0x211D;
            vectData[11].Index = 0x211B;
            vectData[12].Index = 0x2119;
            // set range
            txtPGain1.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 1, 500);
            // Gains have a lower bound of 1, so zero is outside their range; the position gains
            // stop at 500 and the others at 2000.
            txtPGain2.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 1, 500);
            txtCtrlPGain1.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 1, 2000);
            txtCtrlPGain2.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 1, 2000);
            txtIGain1.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 2000);
            txtIGain2.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 2000);
            // Filters and times accept 0 through 1000; entry 12 (0x2119) gets no range because it
            // is edited through cbxConversionMode rather than a text box.
            txtTorqueCmdFilt1.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 0, 1000);
            txtTorqueCmdFilt2.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 0, 1000);
            txtWaiTime1.SetRangeWord(vectData[8].Index, vectData[8].SubIdx, 0, 1000);
            txtConvTime1.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 0, 1000);
            txtWaiTime2.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 0, 1000);
            txtConvTime2.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 0, 1000);
        }

        /// <summary>
        /// Passes straight through to msg, so the caller takes frames from the same queue that
        /// ReadSdoWord and WriteSdoWord fill.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Hands the frame to msg and then runs UpdateChartData, so the controls are refreshed on
        /// every frame added.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index, size and data fields are byte-swapped with SWAP16 before use.
            ushort index = msg.SWAP16(frame.sd.Index);
            byte idx = frame.sd.SubIndex;
            ushort DH = msg.SWAP16(frame.sd.NumberofBytes);
            // Masks off the axis offset so one switch serves every axis; with an offset of 0x800,
            // an incoming 0x2901 becomes 0x2101.
            index &= (ushort)(~IdxOffset);
            // Frames with any other ProtocolCtrl value leave the controls as they are.
            if (frame.sd.ProtocolCtrl == 0)
            {
                // An index not listed below also falls through without changing anything.
                switch (index)
                {
                    case 0x2101:
                        txtPGain1.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2105:
                        txtPGain2.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2102:
                        txtCtrlPGain1.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2106:
                        txtCtrlPGain2.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2103:
                        txtIGain1.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2107:
                        txtIGain2.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2104:
                        txtTorqueCmdFilt1.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2108:
                        txtTorqueCmdFilt2.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x211C:
                        txtWaiTime1.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x211A:
                        txtConvTime1.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x211D:
                        txtWaiTime2.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x211B:
                        txtConvTime2.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2119:
                        // The received word is used as the item position; setting SelectedIndex to
                        // a new value raises SelectionChanged, and once the combo box is loaded
                        // that handler sends the value back to the drive.
                        cbxConversionMode.SelectedIndex = System.Convert.ToInt16(msg.SWAP16(frame.sd.DataWord));
                        break;
                        
                }
            }
        }

        /// <summary>
        /// Sends one read request per entry, thirteen in all, and does not wait; the values appear
        /// only when the replies come back through AddtoQueue.
        /// </summary>
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// Left empty; ExitPanel calls it after clearing isActive.
        /// </summary>
        public void StopCommandAndHidePanel()
        {

        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // Holding msg.lockObj keeps other code that takes the same lock off the receive queue
            // while it is drained.
            lock (msg.lockObj)
            {
                // nCount() is read once before the loop, so every queued frame is taken out.
                int nFrames = msg.queueRcvReq.nCount();
                for (int i = 0; i < nFrames; i++)
                {
                    FRAMEUSB frame = msg.queueRcvReq.DeToQueue();
                    CheckFrameUsb(frame);
                }
            }
        }
        
        /// <summary>
        /// The offset must be set before ShowCmdPanel sends reads, so that the replies are masked
        /// the same way; SetDriveFamily has to run first for family 4 to take effect.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;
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
            return isActive;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Applies the same mask as CheckFrameUsb and returns true for all thirteen entries,
        /// including 0x2119, which has no text box.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)(~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                {
                    return true;
                }    
            }
            return false;
        }

        /// <summary>
        /// Runs on every key press, but writes only when the box reports a change, using the Index
        /// and SubIdx given to it by SetRangeWord and its 16-bit value; the handlers below follow
        /// the same pattern.
        /// </summary>
        private void txtPGain1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtPGain1.IsChanged())
            {
                msg.WriteSdoWord(txtPGain1.Index, txtPGain1.SubIdx, txtPGain1.oprVal.DATA16);
            }
        }

        private void txtPGain2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtPGain2.IsChanged())
            {
                msg.WriteSdoWord(txtPGain2.Index, txtPGain2.SubIdx, txtPGain2.oprVal.DATA16);
            }
        }

        private void txtCtrlPGain1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtCtrlPGain1.IsChanged())
            {
                msg.WriteSdoWord(txtCtrlPGain1.Index, txtCtrlPGain1.SubIdx, txtCtrlPGain1.oprVal.DATA16);
            }
        }

        private void txtCtrlPGain2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtCtrlPGain2.IsChanged())
            {
                msg.WriteSdoWord(txtCtrlPGain2.Index, txtCtrlPGain2.SubIdx, txtCtrlPGain2.oprVal.DATA16);
            }
        }

        private void txtIGain1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtIGain1.IsChanged())
            {
                msg.WriteSdoWord(txtIGain1.Index, txtIGain1.SubIdx, txtIGain1.oprVal.DATA16);
            }
        }

        private void txtIGain2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtIGain2.IsChanged())
            {
                msg.WriteSdoWord(txtIGain2.Index, txtIGain2.SubIdx, txtIGain2.oprVal.DATA16);
            }
        }

        private void txtTorqueCmdFilt1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtTorqueCmdFilt1.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueCmdFilt1.Index, txtTorqueCmdFilt1.SubIdx, txtTorqueCmdFilt1.oprVal.DATA16);
            }
        }

        private void txtTorqueCmdFilt2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtTorqueCmdFilt2.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueCmdFilt2.Index, txtTorqueCmdFilt2.SubIdx, txtTorqueCmdFilt2.oprVal.DATA16);
            }
        }

        private void txtWaiTime1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtWaiTime1.IsChanged())
            {
                msg.WriteSdoWord(txtWaiTime1.Index, txtWaiTime1.SubIdx, txtWaiTime1.oprVal.DATA16);
            }
        }

        private void txtWaiTime2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtWaiTime2.IsChanged())
            {
                msg.WriteSdoWord(txtWaiTime2.Index, txtWaiTime2.SubIdx, txtWaiTime2.oprVal.DATA16);
            }
        }

        private void txtConvTime1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtConvTime1.IsChanged())
            {
                msg.WriteSdoWord(txtConvTime1.Index, txtConvTime1.SubIdx, txtConvTime1.oprVal.DATA16);
            }
        }

        private void txtConvTime2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtConvTime2.IsChanged())
            {
                msg.WriteSdoWord(txtConvTime2.Index, txtConvTime2.SubIdx, txtConvTime2.oprVal.DATA16);
            }
        }

        /// <summary>
        /// The IsLoaded check skips selection events that fire while the control is still being
        /// built. The position is cast unchecked to ushort, so a cleared selection (-1) would be
        /// sent as 0xFFFF.
        /// </summary>
        private void cbxConversionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.cbxConversionMode.IsLoaded) return;
            msg.WriteSdoWord(0x2119, 0, (ushort)this.cbxConversionMode.SelectedIndex);
        }

        /// <summary>
        /// Forwards the click to whoever subscribed to evtCtrlCurrent, keeping the original sender
        /// and arguments.
        /// </summary>
        private void btCurrLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlCurrent != null)
            {
                evtCtrlCurrent(sender, e);
            }
        }

        /// <summary>
        /// Selecting all the text on focus means typing replaces the old value rather than being
        /// added to it.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
    }
}
