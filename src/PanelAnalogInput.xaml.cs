/*
 * WPF panel that shows and edits a servo drive's analog-input parameters through one shared
 * BaseProtocol instance. EnterPanel picks object indices for the configured drive family and
 * issues a word read for every entry of vectData. It then starts a one-second timer that keeps
 * reading two status objects. Replies arrive through AddtoQueue, which drains msg's receive queue
 * under its lock and passes each frame to CheckFrameUsb. There the index, with the Gemini axis
 * bits cleared, selects the text box or check box to refresh. Pressing Enter in a text box parses
 * and range-checks the entry and issues a word write, while bad input only clears the box;
 * SetDriveFamily must be called before EnterPanel, and ExitPanel stops the timer and marks the
 * panel inactive.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using Forms = System.Windows.Forms;
using Microsoft.Win32;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelAnalogInput.xaml
    /// </summary>
    public partial class PanelAnalogInput : UserControl, IPanel
    {

        /// <summary>
        /// Drive family code stored by SetDriveFamily and read only in EnterPanel, so a new value
        /// takes effect on the next EnterPanel call.
        /// </summary>
        private ushort nDrvFamily;
        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported through isPanelActive.
        /// </summary>
        private bool isActive;


        /// <summary>
        /// One drive object to read: index, subindex and size in bytes. ReadParameters reads it as
        /// a byte, word or double word for sizes 1, 2 or 4 and skips it for any other size.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        /// <summary>
        /// Fixed list of 11 objects that this panel reads on entry and recognises in
        /// isObjectListed. Every entry is word-sized with subindex 0. EnterPanel rewrites the
        /// indices of entries 0 to 9 for the drive family, while entry 10 keeps the index set in
        /// the constructor.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[11];
        /// <summary>
        /// Protocol object that owns this panel's send and receive queues and their lock; every
        /// read and write the panel issues goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Polls two objects once a second while the panel is active. The constructor builds the
        /// instance that is actually used and gives it the same one-second interval.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);

        /// <summary>
        /// Axis bits cleared from every incoming index in CheckFrameUsb and isObjectListed. It is
        /// zero except for Gemini, where EnterPanel sets it to the axis number shifted left by 11,
        /// so axis 1 gives 0x0800.
        /// </summary>
        ushort IdxOffset = 0;

        /// <summary>
        /// InitializeComponent wires the XAML handlers before chkUseAnalog is set. If the check box
        /// started checked, clearing it here would raise Unchecked and write 0 to 0x221E. The
        /// vectData defaults below are overwritten for entries 0 to 9 on every EnterPanel.
        /// </summary>
        public PanelAnalogInput()
        {
            InitializeComponent();

            timerReadPos = new System.Timers.Timer();

            // Without a SynchronizingObject, Elapsed runs on a thread-pool thread rather than the
            // UI thread, so the handler only issues reads and touches no control.
            timerReadPos.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            // The timer stays off until EnterPanel, so nothing is polled while the panel is not in
            // use.
            timerReadPos.Enabled = false;

            chkUseAnalog.IsChecked = false;

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x221C;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;


            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x221D;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;


            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x221E;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x221F;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2615;
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = 0;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2616;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0;

            // Speed
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2229;
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0;

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x2227;
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0;

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2228;
            vectData[8].Lenght = 2;
            vectData[8].SubIdx = 0;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x222A;
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0;

            // EnterPanel never remaps entry 10, so 0x2212 is read on every entry and is the index
            // written from txtAnalogTqClampLvl.
            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2212;
            vectData[10].Lenght = 2;
            vectData[10].SubIdx = 0;

        }

        /// <summary>
        /// Issues word reads of 0x2615 and 0x2616 on each tick; their replies come back through
        /// AddtoQueue like any other read.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            msg.ReadSdoWord(0x2615, 0);
            msg.ReadSdoWord(0x2616, 0);
        }

        /// <summary>
        /// Enter commits the box. The text must parse as a signed 16-bit value from -1000 to 1000
        /// inclusive; otherwise the box is cleared and nothing is sent.
        /// </summary>
        private void txtAnalogtorLimit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                short result;

                bool success = Int16.TryParse(txtAnalogtorLimit.Text, out result);

                if (success)
                {
                    if (result >= -1000 && result <= 1000)
                    {
                        // The signed value is sent as its two's-complement bit pattern, so -250
                        // goes out as 65286 (0xFF06). The index comes from vectData[0] and so
                        // follows the family chosen in EnterPanel.
                        msg.WriteSdoWord(vectData[0].Index, 0, (ushort)result);
                        // Rewrites the box with the parsed value, so input such as "+050" is shown
                        // as "50".
                        txtAnalogtorLimit.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogtorLimit.Text = "";
                    }
                }
                else
                {
                    txtAnalogtorLimit.Text = "";
                }
            }
        }

        /// <summary>
        /// Same signed rule as the torque limit box, writing the index held in vectData[1].
        /// </summary>
        private void txtAnalogtorLimitOffset_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                short result;

                bool success = Int16.TryParse(txtAnalogtorLimitOffset.Text, out result);

                if (success)
                {
                    if (result >= -1000 && result <= 1000)
                    {
                        msg.WriteSdoWord(vectData[1].Index, 0, (ushort)result);
                        txtAnalogtorLimitOffset.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogtorLimitOffset.Text = "";
                    }
                }
                else
                {
                    txtAnalogtorLimitOffset.Text = "";
                }
            }
        }

        // Velocity
        private void txtAnalogVelocity_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Same signed rule, writing the index held in vectData[6].
                short result; 

                bool success = Int16.TryParse(txtAnalogVelocity.Text, out result);

                if (success)
                {
                    if (result >= -1000 && result <= 1000)
                    {
                        msg.WriteSdoWord(vectData[6].Index, 0, (ushort)result);
                        txtAnalogVelocity.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogVelocity.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelocity.Text = "";
                }
            }
        }

        /// <summary>
        /// Same signed rule, writing the index held in vectData[3].
        /// </summary>
        private void txtAnalogVelOverOffset_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                short result; 

                bool success = Int16.TryParse(txtAnalogVelOverOffset.Text, out result);

                if (success)
                {
                    if (result >= -1000 && result <= 1000)
                    {
                        msg.WriteSdoWord(vectData[3].Index, 0, (ushort)result);
                        txtAnalogVelOverOffset.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogVelOverOffset.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelOverOffset.Text = "";
                }
            }
        }

        /// <summary>
        /// Unsigned filter entry accepting 0 to 1000. The write goes to the fixed index 0x2228,
        /// whatever family EnterPanel selected.
        /// </summary>
        private void txtAnalogTqCmdFLT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ushort result;

                // Empty text is replaced by "0x0" before parsing; an empty box never produces a
                // write and stays empty.
                bool success = UInt16.TryParse((!String.IsNullOrEmpty(txtAnalogTqCmdFLT.Text)) ? txtAnalogTqCmdFLT.Text : "0x0", out result);

                if (success)
                {
                    if (result >= 0 && result <= 1000)
                    {
                        // The value already fits in 16 bits, so the cast does not change it.
                        msg.WriteSdoWord(0x2228, 0, (ushort)result);
                        txtAnalogTqCmdFLT.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogTqCmdFLT.Text = "";
                    }
                }
                else
                {
                    txtAnalogTqCmdFLT.Text = "";
                }
            }
        }

        /// <summary>
        /// Same unsigned rule as the torque filter, writing the fixed index 0x2227.
        /// </summary>
        private void txtAnalogVelCmdFLT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ushort result;

                bool success = UInt16.TryParse((!String.IsNullOrEmpty(txtAnalogVelCmdFLT.Text)) ? txtAnalogVelCmdFLT.Text : "0x0", out result);

                if (success)
                {
                    if (result >= 0 && result <= 1000)
                    {
                        msg.WriteSdoWord(0x2227, 0, (ushort)result);
                        txtAnalogVelCmdFLT.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogVelCmdFLT.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelCmdFLT.Text = "";
                }
            }
        }

        /// <summary>
        /// Same unsigned rule, writing the fixed index 0x222A.
        /// </summary>
        private void txtAnalogVelClampLvl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ushort result;

                bool success = UInt16.TryParse((!String.IsNullOrEmpty(txtAnalogVelClampLvl.Text)) ? txtAnalogVelClampLvl.Text : "0x0", out result);

                if (success)
                {
                    if (result >= 0 && result <= 1000)
                    {
                        msg.WriteSdoWord(0x222A, 0, (ushort)result);
                        txtAnalogVelClampLvl.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogVelClampLvl.Text = "";
                    }
                }
                else
                {
                    txtAnalogVelClampLvl.Text = "";
                }
            }
        }

        /// <summary>
        /// Same unsigned rule, writing vectData[10], which stays at 0x2212. The row holding this
        /// box is visible only for LudrosRtex.
        /// </summary>
        private void txtAnalogTqClampLvl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ushort result;

                bool success = UInt16.TryParse((!String.IsNullOrEmpty(txtAnalogTqClampLvl.Text)) ? txtAnalogTqClampLvl.Text : "0x0", out result);

                if (success)
                {
                    if (result >= 0 && result <= 1000)
                    {
                        msg.WriteSdoWord(vectData[10].Index, 0, (ushort)result);
                        txtAnalogTqClampLvl.Text = Convert.ToString(result);
                    }
                    else
                    {
                        txtAnalogTqClampLvl.Text = "";
                    }
                }
                else
                {
                    txtAnalogTqClampLvl.Text = "";
                }
            }
        }

        /// <summary>
        /// Sends the value currently shown in txtCurrentTorqueLimit to 0x221D. Unlike the Enter
        /// handlers the range here is exclusive, so -1000 and 1000 are not sent, and bad text
        /// leaves the box unchanged.
        /// </summary>
        private void btResetValue1_Click(object sender, RoutedEventArgs e)
        {
            short result;

            if (!Int16.TryParse(txtCurrentTorqueLimit.Text, out result))
                return;

            if ((result > -1000) && (result < 1000))
            {
                msg.WriteSdoWord(0x221D, 0, (ushort)result);
            }
        }

        /// <summary>
        /// Same rule as btResetValue1, taking txtCurrentVelocityOverValue and writing 0x221F.
        /// </summary>
        private void btResetValue2_Click(object sender, RoutedEventArgs e)
        {
            short result;

            if (!Int16.TryParse(txtCurrentVelocityOverValue.Text, out result))
                return;

            if ((result > -1000) && (result < 1000))
            {
                msg.WriteSdoWord(0x221F, 0, (ushort)result);
            }
        }

        #region Handle IPanel
        /// <summary>
        /// Pass-through to msg's send queue.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }


        /// <summary>
        /// Stores a received frame and at once processes everything queued. CheckFrameUsb sets WPF
        /// controls, which only their owning thread may do, so this must be called on the panel's
        /// UI thread.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        /// <summary>
        /// Pass-through to msg's count of frames to send.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Decodes one reply and shows its value. Frames whose ProtocolCtrl is not 0, and indices
        /// without a case label, change nothing.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // The index and byte count are passed through msg.SWAP16 before use, since the frame
            // fields are kept in the frame's byte order.
            ushort index = msg.SWAP16(frame.sd.Index);
            byte subIdx = (byte)frame.sd.SubIndex;

            ushort i = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the axis bits so both Gemini axes match the same case labels: with axis 1 the
            // offset is 0x0800, and 0x2A1C becomes 0x221C.
            index &= (ushort)(~IdxOffset);

            if (frame.sd.ProtocolCtrl == 0)     // Send Read command from Controller
            {
                ushort result;

                // C# rejects duplicate case values, so no Ludros index here equals a Gemini one
                // and each frame matches at most one label. Signed parameters are read through
                // SWAPI16 of DataInt16, unsigned ones through SWAP16 of DataWord.
                switch (index)
                {
                    #region Ludros
                    case V90.LudrosIndex.AnalogTemporaryTrqLmt1:
                        txtAnalogtorLimit.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.LudrosIndex.AnalogTemporaryTrqLmt2:
                        txtAnalogtorLimitOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.LudrosIndex.AnalogTorqueClamp:
                        txtAnalogTqClampLvl.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case V90.LudrosIndex.AnalogUseEnable:

                        // Any non-zero value checks the box. Changing IsChecked raises Checked or
                        // Unchecked, which writes 1 or 0 back to 0x221E; setting the state it
                        // already has raises nothing.
                        result = msg.SWAP16(frame.sd.DataWord);

                        if (result > 0)
                            chkUseAnalog.IsChecked = true;
                        else
                            chkUseAnalog.IsChecked = false;

                        break;
                    case V90.LudrosIndex.AnalogTorqueCmdFilter:
                        txtAnalogTqCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case V90.LudrosIndex.AnalogVelocity1:
                        txtAnalogVelocity.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.LudrosIndex.AnalogVelocityOffset:
                        txtAnalogVelOverOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.LudrosIndex.AnalogVelocityClamp:
                        txtAnalogVelClampLvl.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case V90.LudrosIndex.AnalogVelocityCmdFilter:
                        txtAnalogVelCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    #endregion

                    #region Gemini
                    case V90.GeminiIndex.AnalogTemporaryTrqLmt1:
                        txtAnalogtorLimit.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.GeminiIndex.AnalogTemporaryTrqLmt2:
                        txtAnalogtorLimitOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    // Display values are shown in the boxes that btResetValue1 and btResetValue2
                    // later send back.
                    case V90.GeminiIndex.DisplayTorqueLmt1:
                        txtCurrentTorqueLimit.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.GeminiIndex.AnalogUseEnable:

                        result = msg.SWAP16(frame.sd.DataWord);

                        if (result > 0)
                            chkUseAnalog.IsChecked = true;
                        else
                            chkUseAnalog.IsChecked = false;

                        break;

                    case V90.GeminiIndex.AnalogTemporaryVelLmt2:
                        txtAnalogVelOverOffset.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.GeminiIndex.DispSpeedAverage:
                        txtCurrentVelocityOverValue.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.GeminiIndex.AnalogTemporaryVelLmt1:
                        txtAnalogVelocity.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case V90.GeminiIndex.AnalogTorqueCmdFilter:
                        txtAnalogTqCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case V90.GeminiIndex.AnalogVelocityCmdFilter:
                        txtAnalogVelCmdFLT.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case V90.GeminiIndex.AnalogVelocityClamp:
                        txtAnalogVelClampLvl.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;


                    // Gemini indices that are accepted but update no control.
                    case V90.GeminiIndex.AnalogInSelMode1:
                    case V90.GeminiIndex.AnalogInSelMode2:
                    case V90.GeminiIndex.SpeedAnalogInGain1:
                    case V90.GeminiIndex.SpeedAnalogInDriection:
                    case V90.GeminiIndex.SpeedAnalogInput1Offset1:
                    case V90.GeminiIndex.SpeedAnalogInput1Offset2:
                    case V90.GeminiIndex.SpeedAnalogZeroAct:
                    case V90.GeminiIndex.TorqueAnalogInput1Gain:
                    case V90.GeminiIndex.TorqueAnalogInput1OffSet1:
                    case V90.GeminiIndex.TorqueAnalogInput1OffSet2:
                        break;
                    #endregion
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Re-reads every vectData entry, using the indices chosen by the last EnterPanel.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }


        /// <summary>
        /// Holds msg.lockObj for the whole drain, so frames are handled in arrival order and any
        /// other code locking it waits until the queue is empty.
        /// </summary>
        public void UpdateChartData()
        {
            bool lockTaken = false;

            try
            {
                // The ref overload sets lockTaken only once the lock is held, so the finally block
                // releases it exactly when it was acquired.
                Monitor.Enter(msg.lockObj, ref lockTaken);

                // nCount() is evaluated again after every dequeue, so the loop runs until every
                // queued frame has been processed.
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }

            }
            finally
            {
                if (lockTaken) Monitor.Exit(msg.lockObj);
            }
        }

        /// <summary>
        /// Order matters: offset and control states first, then the index remap, then isActive, the
        /// reads, and the timer last, so the first reads already use the family's indices.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;

            if (nDrvFamily == (int)V90.DriveVersion.Gemini)
            {
                // Axis 1 gives an offset of 0x0800; the label below names axes 0 and 1 only.
                IdxOffset = (ushort)(MainWindow.nGemnAxis << 11);

                lblAxis.Visibility = System.Windows.Visibility.Visible;

                // Axis numbers other than 0 and 1 leave the label text as it was but still shift
                // the offset.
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
                lblAxis.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Sets the two channel groups and the torque filter row per family. V80 leaves
            // stTqCmdFLT as it was; Gemini, Kagra and any unlisted family disable all three.
            switch (nDrvFamily)
            {
                case (int)V90.DriveVersion.V80:
                    AnalogCh1.IsEnabled = false;
                    AnalogCh2.IsEnabled = false;
                    break;

                case (int)V90.DriveVersion.R88S:
                    AnalogCh1.IsEnabled = true;
                    AnalogCh2.IsEnabled = false;
                    stTqCmdFLT.IsEnabled = false;
                    break;

                case (int)V90.DriveVersion.R88D:
                    AnalogCh1.IsEnabled = true;
                    AnalogCh2.IsEnabled = true;
                    stTqCmdFLT.IsEnabled = false;
                    break;

                case (int)V90.DriveVersion.Ludros:
                case (int)V90.DriveVersion.LudrosRtex:
                    AnalogCh1.IsEnabled = true;
                    AnalogCh2.IsEnabled = true;
                    stTqCmdFLT.IsEnabled = true;
                    break;

                case (int)V90.DriveVersion.Kagra:
                    AnalogCh1.IsEnabled = false;
                    AnalogCh2.IsEnabled = false;
                    stTqCmdFLT.IsEnabled = false;
                    break;

                case (int)V90.DriveVersion.Gemini:
                default:
                    AnalogCh1.IsEnabled = false;
                    AnalogCh2.IsEnabled = false;
                    stTqCmdFLT.IsEnabled = false;
                    break;
            }

            // LudrosRtex takes Ludros indices for the editable entries; every family keeps the
            // Gemini display indices in entries 4 and 5.
            if (nDrvFamily == (int)V90.DriveVersion.LudrosRtex)
            {
                spTqClampLvl.Visibility = System.Windows.Visibility.Visible;
                vectData[0].Index = V90.LudrosIndex.AnalogTemporaryTrqLmt1;
                vectData[1].Index = V90.LudrosIndex.AnalogTemporaryTrqLmt2;
                vectData[2].Index = V90.LudrosIndex.AnalogUseEnable;
                vectData[3].Index = V90.LudrosIndex.AnalogVelocityOffset;
                vectData[4].Index = V90.GeminiIndex.DisplayTorqueLmt1;
                vectData[5].Index = V90.GeminiIndex.DispSpeedAverage;
                vectData[6].Index = V90.LudrosIndex.AnalogVelocity1;
                vectData[7].Index = V90.LudrosIndex.AnalogVelocityCmdFilter;
                vectData[8].Index = V90.LudrosIndex.AnalogTorqueCmdFilter;
                vectData[9].Index = V90.LudrosIndex.AnalogVelocityClamp;
            }
            else
            {
                spTqClampLvl.Visibility = System.Windows.Visibility.Collapsed;
                vectData[0].Index = V90.GeminiIndex.AnalogTemporaryTrqLmt1;
                vectData[1].Index = V90.GeminiIndex.AnalogTemporaryTrqLmt2;
                vectData[2].Index = V90.GeminiIndex.AnalogUseEnable;
                vectData[3].Index = V90.GeminiIndex.AnalogTemporaryVelLmt2;
                vectData[4].Index = V90.GeminiIndex.DisplayTorqueLmt1;
                vectData[5].Index = V90.GeminiIndex.DispSpeedAverage;
                vectData[6].Index = V90.GeminiIndex.AnalogTemporaryVelLmt1;
                vectData[7].Index = V90.GeminiIndex.AnalogVelocityCmdFilter;
                vectData[8].Index = V90.GeminiIndex.AnalogTorqueCmdFilter;
                vectData[9].Index = V90.GeminiIndex.AnalogVelocityClamp;
            }

            isActive = true;
            ReadParameters();

            timerReadPos.Enabled = true;
        }

        /// <summary>
        /// Every entry is word-sized, so each pass issues one ReadSdoWord; the replies are handled
        /// later in CheckFrameUsb.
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
        /// Game this function to stop all communication Read and Write to Controller
        /// </summary>
        public void ExitPanel()
        {
            // Only stops polling and clears the flag; queued frames stay until ClearQueue. An
            // Elapsed event already dispatched may still run once after this.
            timerReadPos.Enabled = false;
            isActive = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Reports whether a received index belongs to this panel, comparing it with the axis bits
        /// cleared against every vectData entry; a linear search over the 11 entries.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)(~IdxOffset);

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }
        #endregion

        public void ClearQueue()
        {
            // Empties msg's queues through ClearAllQueue.
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(ushort drvType)
        {
            // Only stores the value; nothing changes until the next EnterPanel.
            nDrvFamily = drvType;
        }


        private void chkUseAnalog_Checked(object sender, RoutedEventArgs e)
        {
            // Writes 1 to 0x221E. This also runs when CheckFrameUsb checks the box from a reply.
            msg.WriteSdoWord(0x221E, 0, 1);
        }

        private void chkUseAnalog_Unchecked(object sender, RoutedEventArgs e)
        {
            // Writes 0 to 0x221E, including when a zero reply unchecks the box.
            msg.WriteSdoWord(0x221E, 0, 0);
        }
    }
}
