/*
 * Shows a pop-up window for reading and writing 29 sixteen-bit drive objects, such as gains,
 * filter time constants, notch settings, online tuning and adaptive filter selection, and keeps
 * them in text boxes, a toggle and a combo box. EnterPanel works out an axis index offset and
 * queues a read request for every object through the shared BaseProtocol instance. Reply frames
 * come in through AddtoQueue, which drains the receive queue under the protocol's lock and hands
 * each frame to CheckFrameUsb, where the masked index picks the control to fill. Pressing Enter in
 * a box checks the number against that object's limits and queues a word write; a value that fails
 * the check only clears the box. SetDriveFamily must be called before EnterPanel for the offset to
 * apply, and closing only hides the window unless SetKillWindow(true) was called first.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Timers;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelGainsPopUp.xaml
    /// </summary>
    public partial class PanelGainsPopUp : Window, IPanel
    {
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; other code reads it through isPanelActive.
        /// </summary>
        bool isActive = false;
        public event System.EventHandler evtOpenGainWindow;

        /// <summary>
        /// One drive object: its index, sub-index and byte length, kept in the table used for read
        /// requests and for index lookups.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
        /// <summary>
        /// Table of every object this panel handles. The same index values appear as cases in
        /// CheckFrameUsb and are the only ones isObjectListed accepts. Adding an object means
        /// adding an entry here, a case in CheckFrameUsb, and a KeyDown handler if the value is
        /// editable.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[29];

        /// <summary>
        /// Owns the send and receive queues and the lock object used by UpdateChartData. Every read
        /// and write request in this window goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        System.Timers.Timer timerReadParam = new System.Timers.Timer(2000);

        /// <summary>
        /// Decides in Window_Closing whether a close really ends the window (true) or only hides it
        /// (false, the default).
        /// </summary>
        bool isKillingWindow = false;

        /// <summary>
        /// Drive family stored by SetDriveFamily; EnterPanel reads it only to decide whether an
        /// axis offset applies.
        /// </summary>
        UInt16 nDrvFamily = 0;
        /// <summary>
        /// Axis offset cleared from incoming indexes in CheckFrameUsb and isObjectListed. It stays
        /// 0 unless the family is 0x04.
        /// </summary>
        UInt16 IdxOffset = 0;

        /// <summary>
        /// Loads the XAML, merges the string resources for the current culture, hooks closing, and
        /// fills the object table before any read can be issued.
        /// </summary>
        public PanelGainsPopUp()
        {
            InitializeComponent();
            SetLanguageDictionary();

            // Routes every close request through Window_Closing, which can cancel it so the window
            // object can be shown again.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);

            // The timer starts disabled. System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so OnTimedEvent only queues requests and never touches controls.
            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);

            timerReadParam.Enabled = false;

            //initizalie vector data

            for (int i = 0; i < vectData.Length; i++)
            {
                // Every entry gets sub-index 0 and length 2, matching the 16-bit word reads and
                // writes used for these objects.
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].SubIdx = 0;
                vectData[i].Lenght = 2;
            }

            // The table order does not have to match index order (0x2510 sits before 0x250D, and
            // 0x2500 is last); lookups search the whole table.
            vectData[0].Index = 0x2100;
            vectData[1].Index = 0x2101;
            vectData[2].Index = 0x2102;
            vectData[3].Index = 0x2103;
            vectData[4].Index = 0x2104;
            vectData[5].Index = 0x2109;
            vectData[6].Index = 0x210A;
            vectData[7].Index = 0x210B;
            vectData[8].Index = 0x210C;
            vectData[9].Index = 0x210D;
            vectData[10].Index = 0x210E;
            vectData[11].Index = 0x210F;
            vectData[12].Index = 0x2501;
            vectData[13].Index = 0x2502;
            vectData[14].Index = 0x2503;
            vectData[15].Index = 0x2504;
            vectData[16].Index = 0x2505;
            vectData[17].Index = 0x2506;
            vectData[18].Index = 0x2507;
            vectData[19].Index = 0x2508;
            vectData[20].Index = 0x2509;
            vectData[21].Index = 0x250A;
            vectData[22].Index = 0x250B;
            vectData[23].Index = 0x250C;
            vectData[24].Index = 0x2510;
            vectData[25].Index = 0x250D;
            vectData[26].Index = 0x250E;
            vectData[27].Index = 0x250F;
            vectData[28].Index = 0x2500;

            
        }

        #region TIMER STUFFS
        /// <summary>
        /// Polling step: read requests are queued only when the send queue is empty, so new
        /// requests are not added on top of a batch that has not gone out yet.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            
            if (msg.queueSendReq.nCount() < 1)
            {
                for (int i = 0; i < vectData.Length - 1; i++)
                    msg.ReadSdoDWord(vectData[i].Index,vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// Sets Enabled and calls Start; both turn the timer on, and DisableTimer mirrors this.
        /// </summary>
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
        #endregion
        /// <summary>
        /// Deactivates the panel and stops polling before hiding, so no reads are queued for a
        /// hidden window. The close is cancelled unless SetKillWindow(true) was called, which keeps
        /// the same window instance available for reuse.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ExitPanel();
         
            this.Hide();
            if (isKillingWindow == false)
                e.Cancel = true;
            else
                e.Cancel = false;

        }

        /// <summary>
        /// Builds a string from the first nLen data bytes of the frame, converting each byte to a
        /// char. Only letters, digits, punctuation and whitespace are kept, so bytes 0x41 0x42 0x00
        /// give "AB" because the 0x00 control character is dropped. nLen must not exceed the size
        /// of the frame's data buffer.
        /// </summary>
        private unsafe string GetNameFromSdo(FRAMEUSB frame, ushort nLen)
        {
            string teste = "";

            for (int i = 0; i < nLen; i++)
            {
                char teste1 = Convert.ToChar(frame.sd.Data[i]);
                if(Char.IsLetterOrDigit(teste1) || Char.IsPunctuation(teste1) || Char.IsWhiteSpace(teste1))
                    teste += (char)frame.sd.Data[i];
            }

            return teste;
        }

        #region PUBLIC INTERFACE

        /// <summary>
        /// Forwards to msg; this and GetNumberSendFrame and ClearQueue let the owner of the panel
        /// work with the protocol queues without reaching into msg.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Queues the frame and then drains the receive queue in the same call, so the controls
        /// show the new values as soon as this returns.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return (msg.GetNumberSendFrame());
        }

        /// <summary>
        /// Turns one received frame into a control update. The index is byte-swapped with SWAP16,
        /// the axis offset is cleared, and the 16-bit data word, also swapped, is shown as decimal
        /// text in the control that matches the index. Indexes outside the table fall to the
        /// default case and change nothing. It sets WPF control properties, so it must run on the
        /// window's UI thread.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            ushort nLen = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the offset bits rather than subtracting them. For example, with IdxOffset
            // 0x800 (axis 1) a reply for 0x2901 becomes 0x2901 & ~0x0800 = 0x2101 and fills
            // txtPosPGain1.
            idx &= (ushort)~IdxOffset;


            // Only frames whose ProtocolCtrl byte is 0x00 update the display; any other control
            // value leaves every control unchanged.
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch (idx)
                {
                    case (UInt16)0x2100:
                        this.txtInertiaRatio.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2101:
                        this.txtPosPGain1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2102:
                        this.txtVelPGain1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2103:
                        this.txtVelITC1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2104:
                        this.txtTqCmdFLT1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2109:
                        this.txtPosLPFTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x210A:
                        this.txtPosAFLTTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    // Lowercase hex literals are the same values as the uppercase ones in the
                    // table: 0x210b equals 0x210B.
                    case (UInt16)0x210b:
                        this.txtVelFbkFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x210c:
                        this.txtVelFFGain.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x210d:
                        this.txtVelFFTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x210E:
                        this.txtTqFFGain.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x210F:
                        this.txtTqFFTC.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    //notch
                    case (UInt16)0x2501:
                        this.txtNotch1Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2502:
                        this.txtNotch1Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2503:
                        this.txtNotch1Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2504:
                        this.txtNotch2Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2505:
                        this.txtNotch2Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2506:
                        this.txtNotch2Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2507:
                        this.txtNotch3Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2508:
                        this.txtNotch3Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2509:
                        this.txtNotch3Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x250A:
                        this.txtNotch4Freq.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x250B:
                        this.txtNotch4Width.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x250C:
                        this.txtNotch4Depth.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2510:
                        this.txtCurGain.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x250D:
                        // Any nonzero word checks the toggle and zero unchecks it, so a value of 3
                        // shows as checked.
                        this.tbOnlineTuning.IsChecked = (((msg.SWAP16(frame.sd.DataWord) == 0) ? 0 : 1) == 1);
                        break;
                    case (UInt16)0x250E:
                        this.txtSysRigidity.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x250F:
                        this.txtAdptSpeed.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case (UInt16)0x2500:
                        // The raw word is used as the item position, so a reply of 2 selects the
                        // third item of the adaptive filter list.
                        this.cbxAdaptiveFLT.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    default:
                        break;
                }

            }

        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Takes effect only at the next EnterPanel call, which is where the family is checked.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Queues one word read per table entry, 29 requests in table order, all with sub-index 0.
        /// The replies are handled later through AddtoQueue and CheckFrameUsb, not here.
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
        /// Re-reads every object so the controls are refreshed whenever the panel is shown.
        /// </summary>
        public void ShowCmdPanel()
        {
            this.ReadParameters();
        }

        /// <summary>
        /// Empties the receive queue while holding msg.lockObj, so code that takes the same lock
        /// cannot add or remove frames while the controls are being filled.
        /// </summary>
        public void UpdateChartData()
        {
            bool lockTaken = false;

            try
            {
                // The lockTaken overload lets the finally block release the lock only if it was
                // really acquired, even when CheckFrameUsb throws part way through.
                Monitor.Enter(msg.lockObj, ref lockTaken);
                // Loops until the queue is empty, so frames that arrive together are all applied
                // in one call, in queue order.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());

                }

            }
            finally
            {
                // Exits only a lock this call entered; calling Monitor.Exit without owning the
                // lock would throw SynchronizationLockException.
                if (lockTaken)
                    Monitor.Exit(msg.lockObj);
            }
        }

        /// <summary>
        /// Panel start-up: compute the offset, mark the panel active, then request every value. The
        /// offset must be set before replies arrive, because CheckFrameUsb masks each reply with
        /// it.
        /// </summary>
        public void EnterPanel()
        {
            // Reset first so an offset left from an earlier family-0x04 session does not carry
            // over to another drive family.
            IdxOffset = 0;
            // Only family 0x04 uses per-axis indexes, 0x800 apart. For example, nGemnAxis 2 gives
            // 0x1000. The UInt16 cast keeps only the low 16 bits of the product.
            if (nDrvFamily == 0x04)
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * 0x800);

            isActive = true;
            ReadParameters();
        }
        /// <summary>
        /// Leaves the panel without closing the window. Window_Closing calls this too, so it has to
        /// tolerate being called more than once.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            //disable timer

            DisableTimer();
        }

        //Make sure that we are using the correct object for this panel
        public bool isObjectListed(UInt16 index)
        {
            // Strips the axis offset the same way CheckFrameUsb does, so a request to 0x2901 with
            // offset 0x800 counts as listed. The parameter is a value type, so masking it does not
            // change the caller's value.
            index &= (ushort)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lets the owner route frames only to the panel that is currently active.
        /// </summary>
        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Call with true before the final Close so Window_Closing lets WPF finish closing instead
        /// of hiding the window.
        /// </summary>
        public void SetKillWindow(bool value )
        {
            isKillingWindow = value;
        }

        #endregion

        #region EVENTS
        /// <summary>
        /// Every KeyDown handler below acts only on Return. It parses the box as UInt16 and queues
        /// a write of sub-index 0 to that box's object only when the value is within its limits;
        /// anything else clears the box. A cleared box is not refilled until the next read, such as
        /// the refresh button or ShowCmdPanel.
        /// </summary>
        private void txtPosPGain1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                // TryParse fails on empty text, non-digits, negative numbers and anything above
                // 65535, and all of these lead to the else branch that clears the box.
                bool result = UInt16.TryParse(txtPosPGain1.Text, out nValue);

                if (result == true)
                {
                    // UInt16 cannot be negative, so here only values above 500 are rejected; 500
                    // is written to 0x2101 and 501 clears the box.
                    if ((nValue >= 0) & (nValue <= 500))
                    {
                        msg.WriteSdoWord(0x2101, 0x00, nValue);
                    }
                    else
                    {
                        // The out-of-range value is discarded without any write, so the drive
                        // keeps its current value.
                        txtPosPGain1.Text = "";
                    }
                }
                else
                {
                    txtPosPGain1.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x210C, accepting 0 to 100.
        /// </summary>
        private void txtVelFFGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtVelFFGain.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 100))
                    {
                        msg.WriteSdoWord(0x210c, 0x00, nValue);
                    }
                    else
                    {
                        txtVelFFGain.Text = "";
                    }
                }
                else
                {
                    txtVelFFGain.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x210D, accepting 0 to 1000.
        /// </summary>
        private void txtVelFFTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtVelFFTC.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 1000))
                    {
                        msg.WriteSdoWord(0x210d, 0x00, nValue);
                    }
                    else
                    {
                        txtVelFFTC.Text = "";
                    }
                }
                else
                {
                    txtVelFFTC.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2109, accepting 0 to 10000.
        /// </summary>
        private void txtPosLPFTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtPosLPFTC.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 10000))
                    {
                        msg.WriteSdoWord(0x2109, 0x00, nValue);
                    }
                    else
                    {
                        txtPosLPFTC.Text = "";
                    }
                }
                else
                {
                    txtPosLPFTC.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x210A, accepting 0 to 10000.
        /// </summary>
        private void txtPosAFLTTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtPosAFLTTC.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 10000))
                    {
                        msg.WriteSdoWord(0x210a, 0x00, nValue);
                    }
                    else
                    {
                        txtPosAFLTTC.Text = "";
                    }
                }
                else
                {
                    txtPosAFLTTC.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2100, accepting 0 to 3000.
        /// </summary>
        private void txtInertiaRatio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtInertiaRatio.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 3000))
                    {
                        msg.WriteSdoWord(0x2100, 0x00, nValue);
                    }
                    else
                    {
                        txtInertiaRatio.Text = ""; 
                    }
                }
                else
                {
                    txtInertiaRatio.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2102, accepting 0 to 2000.
        /// </summary>
        private void txtVelPGain1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtVelPGain1.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 2000))
                    {
                        msg.WriteSdoWord(0x2102, 0x00, nValue);
                    }
                    else
                    {
                        txtVelPGain1.Text = "";
                    }
                }
                else
                {
                    txtVelPGain1.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2103 and, unlike most gain fields, rejects 0: the accepted range is 1 to 1000.
        /// </summary>
        private void txtVelITC1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtVelITC1.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 1000))
                    {
                        msg.WriteSdoWord(0x2103, 0x00, nValue);
                    }
                    else
                    {
                        txtVelITC1.Text = "";
                    }
                }
                else
                {
                    txtVelITC1.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x210B, accepting 0 to 1000.
        /// </summary>
        private void txtVelFbkFLT_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtVelFbkFLT.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 1000))
                    {
                        msg.WriteSdoWord(0x210b, 0x00, nValue);
                    }
                    else
                    {
                        txtVelFbkFLT.Text = "";
                    }
                }
                else
                {
                    txtVelFbkFLT.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x210E, accepting 0 to 1000.
        /// </summary>
        private void txtTqFFGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtTqFFGain.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 1000))
                    {
                        msg.WriteSdoWord(0x210E, 0x00, nValue);
                    }
                    else
                    {
                        txtTqFFGain.Text = "";
                    }
                }
                else
                {
                    txtTqFFGain.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x210F, accepting 0 to 1000.
        /// </summary>
        private void txtTqFFTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtTqFFTC.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 1000))
                    {
                        msg.WriteSdoWord(0x210F, 0x00, nValue);
                    }
                    else
                    {
                        txtTqFFTC.Text = "";
                    }
                }
                else
                {
                    txtTqFFTC.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2104, accepting 0 to 1000.
        /// </summary>
        private void txtTqCmdFLT1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtTqCmdFLT1.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 0) & (nValue <= 1000))
                    {
                        msg.WriteSdoWord(0x2104, 0x00, nValue);
                    }
                    else
                    {
                        txtTqCmdFLT1.Text = "";
                    }
                }
                else
                {
                    txtTqCmdFLT1.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2510, accepting 1 to 150; 0 clears the box.
        /// </summary>
        private void txtCurGain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtCurGain.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 150))
                    {
                        msg.WriteSdoWord(0x2510, 0x00, nValue);
                    }
                    else
                    {
                        txtCurGain.Text = "";
                    }
                }
                else
                {
                    txtCurGain.Text = "";
                }
            }
        }

        /// <summary>
        /// The four notch groups share limits: frequency 50 to 5000, width 1 to 100, depth 1 to 5.
        /// This one writes notch 1 frequency to 0x2501, so 40 is rejected and 50 is written.
        /// </summary>
        private void txtNotch1Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch1Freq.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 50) & (nValue <= 5000))
                    {
                        msg.WriteSdoWord(0x2501, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch1Freq.Text = "";
                    }
                }
                else
                {
                    txtNotch1Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2502 with the width limits of 1 to 100.
        /// </summary>
        private void txtNotch1Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch1Width.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 100))
                    {
                        msg.WriteSdoWord(0x2502, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch1Width.Text = "";
                    }
                }
                else
                {
                    txtNotch1Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x2503 with the depth limits of 1 to 5.
        /// </summary>
        private void txtNotch1Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch1Depth.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 5))
                    {
                        msg.WriteSdoWord(0x2503, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch1Depth.Text = "";
                    }
                }
                else
                {
                    txtNotch1Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 2 frequency to 0x2504, accepting 50 to 5000.
        /// </summary>
        private void txtNotch2Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch2Freq.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 50) & (nValue <= 5000))
                    {
                        msg.WriteSdoWord(0x2504, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch2Freq.Text = "";
                    }
                }
                else
                {
                    txtNotch2Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 2 width to 0x2505, accepting 1 to 100.
        /// </summary>
        private void txtNotch2Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch2Width.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 100))
                    {
                        msg.WriteSdoWord(0x2505, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch2Width.Text = "";
                    }
                }
                else
                {
                    txtNotch2Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 2 depth to 0x2506, accepting 1 to 5.
        /// </summary>
        private void txtNotch2Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch2Depth.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 5))
                    {
                        msg.WriteSdoWord(0x2506, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch2Depth.Text = "";
                    }
                }
                else
                {
                    txtNotch2Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 3 frequency to 0x2507, accepting 50 to 5000.
        /// </summary>
        private void txtNotch3Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch3Freq.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 50) & (nValue <= 5000))
                    {
                        msg.WriteSdoWord(0x2507, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch3Freq.Text = "";
                    }
                }
                else
                {
                    txtNotch3Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 3 width to 0x2508, accepting 1 to 100.
        /// </summary>
        private void txtNotch3Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch3Width.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 100))
                    {
                        msg.WriteSdoWord(0x2508, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch3Width.Text = "";
                    }
                }
                else
                {
                    txtNotch3Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 3 depth to 0x2509, accepting 1 to 5.
        /// </summary>
        private void txtNotch3Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch3Depth.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 5))
                    {
                        msg.WriteSdoWord(0x2509, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch3Depth.Text = "";
                    }
                }
                else
                {
                    txtNotch3Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 4 frequency to 0x250A, accepting 50 to 5000.
        /// </summary>
        private void txtNotch4Freq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch4Freq.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 50) & (nValue <= 5000))
                    {
                        msg.WriteSdoWord(0x250A, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch4Freq.Text = "";
                    }
                }
                else
                {
                    txtNotch4Freq.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 4 width to 0x250B, accepting 1 to 100.
        /// </summary>
        private void txtNotch4Width_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch4Width.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 100))
                    {
                        msg.WriteSdoWord(0x250B, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch4Width.Text = "";
                    }
                }
                else
                {
                    txtNotch4Width.Text = "";
                }
            }
        }

        /// <summary>
        /// Notch 4 depth to 0x250C, accepting 1 to 5.
        /// </summary>
        private void txtNotch4Depth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtNotch4Depth.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 5))
                    {
                        msg.WriteSdoWord(0x250C, 0x00, nValue);
                    }
                    else
                    {
                        txtNotch4Depth.Text = "";
                    }
                }
                else
                {
                    txtNotch4Depth.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x250E, accepting 1 to 20.
        /// </summary>
        private void txtSysRigidity_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtSysRigidity.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 20))
                    {
                        msg.WriteSdoWord(0x250E, 0x00, nValue);
                    }
                    else
                    {
                        txtSysRigidity.Text = "";
                    }
                }
                else
                {
                    txtSysRigidity.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes 0x250F, accepting 1 to 5.
        /// </summary>
        private void txtAdptSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                UInt16 nValue;
                bool result = UInt16.TryParse(txtAdptSpeed.Text, out nValue);

                if (result == true)
                {
                    if ((nValue >= 1) & (nValue <= 5))
                    {
                        msg.WriteSdoWord(0x250F, 0x00, nValue);
                    }
                    else
                    {
                        txtAdptSpeed.Text = "";
                    }
                }
                else
                {
                    txtAdptSpeed.Text = "";
                }
            }
        }

        /// <summary>
        /// Writes the toggle state to 0x250D as 1 or 0, the same encoding CheckFrameUsb reads back.
        /// </summary>
        private void tbOnlineTuning_Changed(object sender, RoutedEventArgs e)
        {
            UInt16 nValue = 0;

            // IsChecked is a nullable bool, so both unchecked and an indeterminate null state
            // write 0.
            if (tbOnlineTuning.IsChecked == true)
                msg.WriteSdoWord(0x250D, 0x00, 1);
            else
                msg.WriteSdoWord(0x250D, 0x00, 0);
        }

        /// <summary>
        /// Writes the selected position to 0x2500 without range checks; it is the inverse of the
        /// 0x2500 case in CheckFrameUsb.
        /// </summary>
        private void cbxAdaptiveFLT_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x2500, 0x00, (UInt16)cbxAdaptiveFLT.SelectedIndex);
        }
        #endregion

        #region TO WORK IN THIS POP UP

        /// <summary>
        /// Re-reads every object; this is also how boxes cleared by rejected input get their drive
        /// values back.
        /// </summary>
        private void btRefreshAll_Click(object sender, RoutedEventArgs e)
        {
            this.ReadParameters();
        }

        #endregion

        /// <summary>
        /// Picks the string resource file by ParserFile.Culture and merges it into this window's
        /// resources so the XAML text can be looked up in that language.
        /// </summary>
        private void SetLanguageDictionary()
        {
            ResourceDictionary lang = new ResourceDictionary();

            // Only "ko-KR" and "zh-CN" have their own files; every other culture value, including
            // unknown ones, falls back to the default English dictionary.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    lang.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;

                case "zh-CN":
                    lang.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;

                // Default en-US
                default:
                    lang.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);

                    break;
            }
            // Adds to the merged dictionaries rather than replacing them, so any resources the
            // window already holds are kept.
            this.Resources.MergedDictionaries.Add(lang);

        }


    }
}
