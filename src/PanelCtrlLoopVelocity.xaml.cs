/*
 * A WPF panel that shows twelve 16-bit velocity-loop drive parameters and writes edits back, with
 * all traffic going through a private BaseProtocol queue. The constructor builds the table of
 * object indexes and binds each text box to its index and limits. EnterPanel works out the axis
 * index offset and asks the drive for every entry. Replies come in through AddtoQueue, which
 * drains the receive queue into CheckFrameUsb; that method strips the offset and puts each value
 * into its control. Key presses in a changed text box, or a new mode selection, send a word write
 * back to the drive.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlLoopVelocity.xaml
    /// </summary>
    public partial class PanelCtrlLoopVelocity : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Index, sub-index and byte length of one drive object this panel reads.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte   SubIdx;
            public UInt16 Lenght;
        };
        /// <summary>
        /// The position of each entry matters: vectData[4] is the mode written by
        /// cbxMode_SelectionChanged, while ReadParameters and isObjectListed walk the whole array.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[12];

        public event EventHandler evtCtrlCurrent;
        BaseProtocol msg = new BaseProtocol();

        ushort nDrvFamily = 0;
        /// <summary>
        /// Stays zero until EnterPanel runs with drive family 4. Its bits are cleared from incoming
        /// indexes before they are matched.
        /// </summary>
        ushort  IdxOffset = 0;  /* Gemini MAx index - offset */

        public PanelCtrlLoopVelocity()
        {
            InitializeComponent();
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                // Every entry is a two-byte word at sub-index 0.
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }
            vectData[0].Index = (int)OBJECTS.TORQUE_GAIN;
            vectData[1].Index = (int)OBJECTS.TORQUE_FLT;
            vectData[2].Index = (int)OBJECTS.VEL_GAIN;
            vectData[3].Index = (int)OBJECTS.VEL_INT_GAIN;
            vectData[4].Index = (int)OBJECTS.VEL_MODE;
            vectData[5].Index = (int)OBJECTS.VEL_MAX_TORQUE;
            vectData[6].Index = (int)OBJECTS.VEL_MAX_SPEED;
            vectData[7].Index = (int)OBJECTS.VEL_MAX_ACC;
            vectData[8].Index = (int)OBJECTS.VEL_FOLL_ERR;
            vectData[9].Index = (int)OBJECTS.VEL_DIST_GAIN;
            vectData[10].Index = (int)OBJECTS.VEL_DIST_FILT;
            vectData[11].Index = (int)OBJECTS.VEL_FILT;

            // Binds each text box to its object index and sub-index, with the two bounds shown.
            // Entry 4 has no text box because the mode is a combo box selection. The largest
            // bound, 60000, still fits in a UInt16.
            txtTorqueGain.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 0, 100);
            txtTorqueFilter.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 0, 1000);

            txtVelGain.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 1, 2000);
            txtVelIGain.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 1, 1000);

            txtTorque.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 0, 5000);
            txtSpeed.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 0, 6000);
            txtAcc.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 0, 60000);
            txtFollErr.SetRangeWord(vectData[8].Index, vectData[8].SubIdx, 0, 60000);

            txtDistGain.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 0, 100);
            txtDistFilter.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 0, 1000);

            txtFilterTime.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 0, 1000); 
        }
        /*********************************/
        /*  Communciation functionality  */
        /*********************************/
        public FRAMEUSB DeQueueData()
        {
            return (msg.DeQueueData());
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return (msg.GetNumberSendFrame());
        }
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // The index and byte count are passed through msg.SWAP16 before use, and the data word
            // is passed through it in each case below.
            UInt16 idx    = msg.SWAP16(frame.sd.Index);
            byte   subidx = frame.sd.SubIndex;
            UInt16 lght   = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the offset bits so that an axis-shifted index matches the base table. With
            // nGemnAxis = 1 the offset is 2048 (0x800), so an incoming base|0x800 becomes base.
            // This equals subtraction only when the base indexes have none of those bits set.
            idx &= (ushort)(~IdxOffset);
            // Frames with a nonzero ProtocolCtrl are dropped without touching any control.
            if (frame.sd.ProtocolCtrl != 0)
                return;

            // Each known index writes its word as decimal text into its control. Indexes not in
            // the table fall to default and are ignored.
            switch (idx)
            {
                case (int)OBJECTS.TORQUE_GAIN:
                    txtTorqueGain.tb.Text  = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.TORQUE_FLT:
                    txtTorqueFilter.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_GAIN:
                    txtVelGain.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_INT_GAIN:
                    txtVelIGain.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_MODE:
                    // Setting SelectedIndex raises cbxMode_SelectionChanged, which writes the
                    // value back to the drive once the combo box is loaded.
                    cbxMode.SelectedIndex = System.Convert.ToInt16(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_MAX_TORQUE:
                    txtTorque.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_MAX_SPEED:
                    txtSpeed.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_MAX_ACC:
                    txtAcc.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_FOLL_ERR:
                    txtFollErr.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_DIST_GAIN:
                    txtDistGain.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_DIST_FILT:
                    txtDistFilter.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                case (int)OBJECTS.VEL_FILT:
                    txtFilterTime.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Queues one word read for each table entry. Replies arrive later through AddtoQueue and
        /// UpdateChartData.
        /// </summary>
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }
        public void StopCommandAndHidePanel()
        {
        }
        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        public void UpdateChartData()
        {
            // Holds msg.lockObj while draining. The count is taken once, so frames that arrive
            // during the loop wait for the next call.
            lock (msg.lockObj)
            {
                for (int i = 0, n = msg.queueRcvReq.nCount(); i < n; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        bool isActive = false;
        /// <summary>
        /// Call SetDriveFamily first, because the offset is computed here from nDrvFamily and
        /// MainWindow.nGemnAxis. For example, family 4 with nGemnAxis = 2 gives 4096. Family 0, the
        /// default, leaves the offset at zero.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;
            if (nDrvFamily == 4)  /* G - Max*/
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 2048);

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
        /// <summary>
        /// Strips the offset the same way CheckFrameUsb does, then reports whether the base index
        /// appears anywhere in the table.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (ushort)(~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return (true);
            }
            return (false);
        }
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
        /// <summary>
        /// Raises evtCtrlCurrent with the button as sender. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        private void btCurrLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlCurrent != null)
                evtCtrlCurrent(sender, e);
        }

        /// <summary>
        /// Sends a write only when the control reports a change, using the index and sub-index
        /// bound by SetRangeWord and the control's 16-bit value. The handlers below follow the same
        /// pattern for their own boxes.
        /// </summary>
        private void txtTorqueGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueGain.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueGain.Index, txtTorqueGain.SubIdx, txtTorqueGain.oprVal.DATA16);
            }
        }

        private void txtTorqueFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueFilter.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueFilter.Index, txtTorqueFilter.SubIdx, txtTorqueFilter.oprVal.DATA16);
            }
        }

        private void txtVelGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelGain.IsChanged())
            {
                msg.WriteSdoWord(txtVelGain.Index, txtVelGain.SubIdx, txtVelGain.oprVal.DATA16);
            }
        }

        private void txtVelIGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelIGain.IsChanged())
            {
                msg.WriteSdoWord(txtVelIGain.Index, txtVelIGain.SubIdx, txtVelIGain.oprVal.DATA16);
            }
        }

        private void cbxMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised before the combo box is loaded send nothing.
            if (!cbxMode.IsLoaded)
                return;
            // The selected position is sent as the mode value. With no selection, -1 becomes 65535
            // after the cast.
            msg.WriteSdoWord(vectData[4].Index, vectData[4].SubIdx, (ushort)cbxMode.SelectedIndex);
        }

        private void txtTorque_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorque.IsChanged())
            {
                msg.WriteSdoWord(txtTorque.Index, txtTorque.SubIdx, txtTorque.oprVal.DATA16);
            }
        }

        private void txtSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSpeed.Index, txtSpeed.SubIdx, txtSpeed.oprVal.DATA16);
            }
        }

        private void txtAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcc.IsChanged())
            {
                msg.WriteSdoWord(txtAcc.Index, txtAcc.SubIdx, txtAcc.oprVal.DATA16);
            }
        }

        private void txtFollErr_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFollErr.IsChanged())
            {
                msg.WriteSdoWord(txtFollErr.Index, txtFollErr.SubIdx, txtFollErr.oprVal.DATA16);
            }
        }

        private void txtDistGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistGain.IsChanged())
            {
                msg.WriteSdoWord(txtDistGain.Index, txtDistGain.SubIdx, txtDistGain.oprVal.DATA16);
            }
        }

        private void txtDistFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistFilter.IsChanged())
            {
                msg.WriteSdoWord(txtDistFilter.Index, txtDistFilter.SubIdx, txtDistFilter.oprVal.DATA16);
            }
        }

        private void txtFilterTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFilterTime.IsChanged())
            {
                msg.WriteSdoWord(txtFilterTime.Index, txtFilterTime.SubIdx, txtFilterTime.oprVal.DATA16);
            }
        }
        /// <summary>
        /// Selects the whole text on focus, so the next typed value replaces the old one.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
    }
}
