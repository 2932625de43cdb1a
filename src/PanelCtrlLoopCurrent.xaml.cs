/*
 * Shows and edits a fixed set of 20 one-word drive parameters, each addressed by an object index
 * and subindex. The constructor builds a table of those indexes and binds each one, with its
 * allowed limits, to a text box. Entering the panel queues a read for every table entry through
 * the shared BaseProtocol instance. Replies are drained from the protocol's receive queue under
 * its lock, any per-axis offset is masked off their index, and the data word is shown in the
 * matching box. A key press in a box whose value changed sends a word write for that box's own
 * index and subindex.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlLoopCurrent.xaml
    /// </summary>
    public partial class PanelCtrlLoopCurrent : UserControl, IPanel
    {
        /// <summary>
        /// One parameter table entry; the constructor gives every entry a subindex of 0 and a
        /// Lenght of 2.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        };

        /// <summary>
        /// Each position is tied to one text box by the constructor's SetRangeWord calls, so
        /// reordering entries changes which box gets which index; the same order is used for the
        /// reads in ReadParameters.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[20];

        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported by isPanelActive.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// Owns the send and receive queues and the lock object that UpdateChartData takes while
        /// draining replies.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Stored by SetDriveFamily; only the value 4 makes EnterPanel compute a non-zero
        /// IdxOffset.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Bits cleared from incoming indexes before they are matched; at 0 the mask is all ones
        /// and indexes pass unchanged.
        /// </summary>
        ushort IdxOffset = 0;

        public PanelCtrlLoopCurrent()
        {
            InitializeComponent();

            // Structs are value types, so each element is assigned a fresh value and then its
            // fields are set in place through the array.
            for (int i = 0; i < vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }

            // Entries 0 to 11 are consecutive indexes one apart, and the rest stand alone. The
            // switch in CheckFrameUsb repeats these same values, so changing an index here also
            // needs the matching case changed there.
            vectData[0].Index = 9473; 
            vectData[1].Index = 9474; 
            vectData[2].Index = 9475;
            vectData[3].Index = 9476; 
            vectData[4].Index = 9477; 
            vectData[5].Index = 9478;
            vectData[6].Index = 9479; 
            vectData[7].Index = 9480; 
            vectData[8].Index = 9481;
            vectData[9].Index = 9482; 
            vectData[10].Index = 9483; 
            vectData[11].Index = 9484;
            vectData[12].Index = 8452; 
            vectData[13].Index = 8464; 
            vectData[14].Index = 24800; 
            vectData[15].Index = 24801;
            vectData[16].Index = 8465; 
            vectData[17].Index = 8466; 
            vectData[18].Index = 24690;
            vectData[19].Index = 9492;

            // Each call passes the box its table index and subindex plus a lower and an upper
            // limit; the box later supplies Index and SubIdx back to its KeyDown handler for the
            // write.
            txNFilterFrq1.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 50, 5000);
            txNFilterWidth1.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 1, 100);
            txNFilterDepth1.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 1, 5);
            txNFilterFrq2.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 50, 5000);
            txNFilterWidth2.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 100);
            txNFilterDepth2.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 5);
            txNFilterFrq3.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 50, 5000);
            txNFilterWidth3.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 1, 100);
            txNFilterDepth3.SetRangeWord(vectData[8].Index, vectData[8].SubIdx, 1, 5);
            txNFilterFrq4.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 50, 5000);
            txNFilterWidth4.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 1, 100);
            txNFilterDepth4.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, 1, 5);
            txtFilterTime.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, 1000);
            txtTorqueMode.SetRangeWord(vectData[13].Index, vectData[13].SubIdx, 0, 4);
            txtTorqueIntPositive.SetRangeWord(vectData[14].Index, vectData[14].SubIdx, 0, 5000);
            txtTorqueIntNegative.SetRangeWord(vectData[15].Index, vectData[15].SubIdx, 0, 5000);
            txtTorqueExtPos.SetRangeWord(vectData[16].Index, vectData[16].SubIdx, 0, 5000);
            txtTorqueExtNeg.SetRangeWord(vectData[17].Index, vectData[17].SubIdx, 0, 5000);
            txtTorqueMax.SetRangeWord(vectData[18].Index, vectData[18].SubIdx, 0, 5000);
            txtCurrentCtrlGain.SetRangeWord(vectData[19].Index, vectData[19].SubIdx, 1, 150);
        }

        /// <summary>
        /// Pass-through to the protocol object, so callers outside the panel take outgoing frames
        /// from the same queue that reads and writes fill.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// After storing the frame, the receive queue is processed at once, so a reply updates its
        /// text box on the same call.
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

        /// <summary>
        /// Index and NumberofBytes are passed through SWAP16 to restore their byte order before
        /// use.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            byte SubIdx = frame.sd.SubIndex;
            UInt16 NumberofBytes = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the axis offset bits so one set of case values serves every axis; for
            // example, with IdxOffset 2048 an incoming 11521 becomes 11521 & ~2048 = 9473 and
            // updates the first frequency box.
            Index &= (UInt16)~IdxOffset;
            // Frames with any other ProtocolCtrl value are ignored and leave every box unchanged.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Index)
                {
                    case 8452:
                        // The data word is byte-swapped back with SWAP16 and shown as a decimal
                        // number; every case below repeats this for its own box.
                        txtFilterTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 8464:
                        txtTorqueMode.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 8465:
                        txtTorqueExtPos.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 8466:
                        txtTorqueExtNeg.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9473:
                        txNFilterFrq1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9474:
                        txNFilterWidth1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9475:
                        txNFilterDepth1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9476:
                        txNFilterFrq2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9477:
                        txNFilterWidth2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9478:
                        txNFilterDepth2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9479:
                        txNFilterFrq3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9480:
                        txNFilterWidth3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9481:
                        txNFilterDepth3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9482:
                        txNFilterFrq4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9483:
                        txNFilterWidth4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9484:
                        txNFilterDepth4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 24800:
                        txtTorqueIntPositive.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 24801:
                        txtTorqueIntNegative.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 24690:
                        txtTorqueMax.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 9492:
                        txtCurrentCtrlGain.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    // These indexes are not in the table and, like any other unmatched index,
                    // change nothing.
                    case 9485:
                    case 9486:
                    case 9487:
                    case 9488:
                    case 9489:
                    case 9490:
                    case 9491:
                    default:
                        break;

                }
            }
        }

        /// <summary>
        /// Queues one word read per table entry, 20 in all, using the index and subindex stored in
        /// vectData; the replies come back later through AddtoQueue and CheckFrameUsb.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        public void StopCommandAndHidePanel()
        {
        }


        /// <summary>
        /// Refreshes every box by requesting all values from the drive.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // Holding the protocol's lock keeps other users of msg from changing the receive queue
            // while it is being drained.
            lock (msg.lockObj)
            {
                // nCount is read once before the loop because DeToQueue removes items, so every
                // frame queued at the start is drained.
                int nFrames = msg.queueRcvReq.nCount();
                for (int i = 0; i < nFrames; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// The offset is worked out before the reads go out, so replies arriving afterwards are
        /// matched with the current axis. With drive family 4 and nGemnAxis 1 the offset is 2048;
        /// for any other family it stays 0.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;
            if (nDrvFamily == 4) IdxOffset = (UInt16)(MainWindow.nGemnAxis * 2048);
            isActive = true;
            ShowCmdPanel();
        }

        /// <summary>
        /// Clears the active flag before StopCommandAndHidePanel runs.
        /// </summary>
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
        /// Applies the same offset mask as CheckFrameUsb and then does a linear search over the 20
        /// table entries, so an index counts as listed exactly when CheckFrameUsb would match it
        /// against the table.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (UInt16)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }
            return false;
        }

        /// <summary>
        /// Empties every queue held by the protocol object.
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Has no effect on the offset until the next EnterPanel call, which reads nDrvFamily.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        #region CONTROL EVENT FUNCTIONS
        /// <summary>
        /// Every KeyDown handler in this region has this shape: a write is sent only when the box
        /// reports its value changed, and the value written is the box's oprVal.DATA16 for its own
        /// index and subindex.
        /// </summary>
        private void txNFilterFrq1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterFrq1.IsChanged())
            {
                msg.WriteSdoWord(txNFilterFrq1.Index, txNFilterFrq1.SubIdx, txNFilterFrq1.oprVal.DATA16);
            }
        }

        private void txNFilterFrq2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterFrq2.IsChanged())
            {
                msg.WriteSdoWord(txNFilterFrq2.Index, txNFilterFrq2.SubIdx, txNFilterFrq2.oprVal.DATA16);
            }
        }

        private void txNFilterFrq3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterFrq3.IsChanged())
            {
                msg.WriteSdoWord(txNFilterFrq3.Index, txNFilterFrq3.SubIdx, txNFilterFrq3.oprVal.DATA16);
            }
        }

        private void txNFilterFrq4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterFrq4.IsChanged())
            {
                msg.WriteSdoWord(txNFilterFrq4.Index, txNFilterFrq4.SubIdx, txNFilterFrq4.oprVal.DATA16);
            }
        }

        private void txNFilterWidth1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterWidth1.IsChanged())
            {
                msg.WriteSdoWord(txNFilterWidth1.Index, txNFilterWidth1.SubIdx, txNFilterWidth1.oprVal.DATA16);
            }
        }

        private void txNFilterWidth2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterWidth2.IsChanged())
            {
                msg.WriteSdoWord(txNFilterWidth2.Index, txNFilterWidth2.SubIdx, txNFilterWidth2.oprVal.DATA16);
            }
        }

        private void txNFilterWidth3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterWidth3.IsChanged())
            {
                msg.WriteSdoWord(txNFilterWidth3.Index, txNFilterWidth3.SubIdx, txNFilterWidth3.oprVal.DATA16);
            }
        }

        private void txNFilterWidth4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterWidth4.IsChanged())
            {
                msg.WriteSdoWord(txNFilterWidth4.Index, txNFilterWidth4.SubIdx, txNFilterWidth4.oprVal.DATA16);
            }
        }

        private void txNFilterDepth1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterDepth1.IsChanged())
            {
                msg.WriteSdoWord(txNFilterDepth1.Index, txNFilterDepth1.SubIdx, txNFilterDepth1.oprVal.DATA16);
            }
        }

        private void txNFilterDepth2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterDepth2.IsChanged())
            {
                msg.WriteSdoWord(txNFilterDepth2.Index, txNFilterDepth2.SubIdx, txNFilterDepth2.oprVal.DATA16);
            }
        }

        private void txNFilterDepth3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterDepth3.IsChanged())
            {
                msg.WriteSdoWord(txNFilterDepth3.Index, txNFilterDepth3.SubIdx, txNFilterDepth3.oprVal.DATA16);
            }
        }

        private void txNFilterDepth4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txNFilterDepth4.IsChanged())
            {
                msg.WriteSdoWord(txNFilterDepth4.Index, txNFilterDepth4.SubIdx, txNFilterDepth4.oprVal.DATA16);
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
        /// Same write pattern as the filter boxes, bound to the table entry at position 13.
        /// </summary>
        private void txtTorqueMode_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueMode.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueMode.Index, txtTorqueMode.SubIdx, txtTorqueMode.oprVal.DATA16);
            }
        }

        private void txtTorqueIntPositive_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueIntPositive.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueIntPositive.Index, txtTorqueIntPositive.SubIdx, txtTorqueIntPositive.oprVal.DATA16);
            }
        }

        private void txtTorqueIntNegative_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueIntNegative.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueIntNegative.Index, txtTorqueIntNegative.SubIdx, txtTorqueIntNegative.oprVal.DATA16);
            }
        }

        private void txtTorqueExtPos_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueExtPos.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueExtPos.Index, txtTorqueExtPos.SubIdx, txtTorqueExtPos.oprVal.DATA16);
            }
        }

        private void txtTorqueExtNeg_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueExtNeg.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueExtNeg.Index, txtTorqueExtNeg.SubIdx, txtTorqueExtNeg.oprVal.DATA16);
            }
        }

        private void txtTorqueMax_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueMax.IsChanged())
            {
                msg.WriteSdoWord(txtTorqueMax.Index, txtTorqueMax.SubIdx, txtTorqueMax.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Last of the write handlers; it uses the table entry at position 19.
        /// </summary>
        private void txtCurrentCtrlGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCurrentCtrlGain.IsChanged())
            {
                msg.WriteSdoWord(txtCurrentCtrlGain.Index, txtCurrentCtrlGain.SubIdx, txtCurrentCtrlGain.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Selecting all the text when a box gains focus lets the next keystrokes replace the whole
        /// value instead of inserting into it.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        #endregion
    }
}
