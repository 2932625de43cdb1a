/*
 * Drives a motor by hand from a WPF panel, using one BaseProtocol instance both to send commands
 * and to read and write parameters. The jog and servo buttons call SendCmdDriveMov, and the
 * sliders and text boxes write word parameters 0x2300–0x2303. Incoming frames reach AddtoQueue,
 * which drains the receive queue through CheckFrameUsb; that method matches each frame's index and
 * updates the matching control. EnterPanel computes the per-axis index offset, reads every listed
 * parameter and starts a two-second poll of feedback speed and position. ExitPanel turns the servo
 * off and stops the poll, and SetDriveFamily must run before EnterPanel for the offset to take
 * effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelManual.xaml
    /// </summary>
    public partial class PanelManual : UserControl, IPanel
    {
        private enum CommandManual : ushort
        {
            MANUALJOG = 0x0001,
        }

        /// <summary>
        /// The second argument of each SendCmdDriveMov call below matches these values: 1 servo on,
        /// 2 servo off, 3 forward, 4 backward, 5 stop.
        /// </summary>
        private enum CommandArgManualJog : ushort
        {
            SERVOON = 0x0001,
            SERVOOFF = 0x0002,
            ROTATEPOS = 0x0003,
            ROTATENEG = 0x0004,
            STOP = 0x0005,
        }

        /// <summary>
        /// Describes one readable object: its 16-bit index, its sub-index, and its size in bytes,
        /// which ReadParameters uses to pick a byte, word or double-word read.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public Byte SubIdx;
            public ushort Lenght;
        }

        #region Member Variables
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// The two jog flags keep a held button from resending its move command, and ManualStop
        /// clears both.
        /// </summary>
        private bool isMovingFwd;
        private bool isMovingBack;
        /// <summary>
        /// Entries 0–3 back the speed, acc, dec and S-curve controls, 4 is the servo lock, 5 is
        /// feedback speed and 6 is feedback position; ReadParameters and isObjectListed walk all
        /// seven.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];
        private BaseProtocol msg = new BaseProtocol();
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(2000);
        /// <summary>
        /// Set through SetDriveFamily and only read when EnterPanel runs, so a later change needs
        /// another EnterPanel call.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Bits cleared from incoming indices so that axis-shifted replies match the base indices
        /// in vectData and the switch in CheckFrameUsb.
        /// </summary>
        private ushort IdxOffset = 0;

        #endregion Member Variables

        public PanelManual()
        {
            InitializeComponent();

            // Create a timer with a two second interval.
            timerReadPos = new System.Timers.Timer();

            // Hook up the Elapsed event for the timer.
            timerReadPos.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);

            // Set the Interval to 2 seconds (2000 milliseconds).
            timerReadPos.Interval = 2000;
            // The timer stays off until EnterPanel calls EnableTimer.
            timerReadPos.Enabled = false;

            //Manual Adjustments Speed
            trackSpeedBar.Minimum = 0;
            trackSpeedBar.Maximum = 6000;
            trackSpeedBar.Value = 100;
            trackAccTime.Minimum = 0;
            trackAccTime.Maximum = 10000;
            trackAccTime.Value = 200;
            trackDecTime.Minimum = 0;
            trackDecTime.Maximum = 10000;
            trackDecTime.Value = 200;
            trackSCurve.Minimum = 0;
            trackSCurve.Maximum = 1000;
            trackSCurve.Value = 100;

            // Shows the slider defaults in the text boxes so both start equal before any value is
            // read from the drive.
            txtSetSpeed.tb.Text = Convert.ToString(trackSpeedBar.Value);
            txtSetAcc.tb.Text = Convert.ToString(trackAccTime.Value);
            txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
            txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);

            vectData[0].Index = 0x2300;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;
            // Binds the text box to its object and to the slider range, so IsChanged and oprVal
            // later give a checked word and the text box's Index/SubIdx address the write.
            txtSetSpeed.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, (ushort)trackSpeedBar.Minimum, (ushort)trackSpeedBar.Maximum);

            vectData[1].Index = 0x2301;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;
            txtSetAcc.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, (ushort)trackAccTime.Minimum, (ushort)trackAccTime.Maximum);

            vectData[2].Index = 0x2302;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0;
            txtSetDec.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, (ushort)trackDecTime.Minimum, (ushort)trackDecTime.Maximum);

            vectData[3].Index = 0x2303;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0;
            txtSetCurve.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, (ushort)trackSCurve.Minimum, (ushort)trackSCurve.Maximum);

            vectData[4].Index = 0x2311;
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = 0;

            vectData[5].Index = 0x2600;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0;

            vectData[6].Index = 0x6064;
            vectData[6].Lenght = 4;
            vectData[6].SubIdx = 0;
        }

        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            // New reads are queued only while fewer than two frames wait to be sent, so a slow or
            // silent drive cannot make the polls pile up.
            if (msg.queueSendReq.nCount() < 2)
            {
                msg.ReadSdoDWord(vectData[5].Index, vectData[5].SubIdx); // feedback speed
                msg.ReadSdoDWord(vectData[6].Index, vectData[6].SubIdx); // feedback position
            }
        }

        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov(1, 1);
        }

        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
        }

        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        #region Write and Follow on Parameters

        private void txtSetSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            // Writes only when the text box reports a changed, in-range value; the slider then
            // follows the written value.
            if (txtSetSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, (ushort)txtSetSpeed.oprVal.DATA16);
                trackSpeedBar.Value = txtSetSpeed.oprVal.DATA16;
            }
        }

        private void txtSetAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetAcc.IsChanged())
            {
                msg.WriteSdoWord(txtSetAcc.Index, txtSetAcc.SubIdx, (ushort)txtSetAcc.oprVal.DATA16);
                trackAccTime.Value = txtSetAcc.oprVal.DATA16;
            }
        }

        private void txtSetDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetDec.IsChanged())
            {
                msg.WriteSdoWord(txtSetDec.Index, txtSetDec.SubIdx, (ushort)txtSetDec.oprVal.DATA16);
                trackDecTime.Value = txtSetDec.oprVal.DATA16;
            }
        }

        private void txtSetCurve_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetCurve.IsChanged())
            {
                msg.WriteSdoWord(txtSetCurve.Index, txtSetCurve.SubIdx, (ushort)txtSetCurve.oprVal.DATA16);
                trackSCurve.Value = txtSetCurve.oprVal.DATA16;
            }
        }

        private void trackSpeedBar_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The slider writes only on mouse release, not on every drag step, and uses the same
            // index as vectData[0]; the text box is then updated to match.
            msg.WriteSdoWord(0x2300, 0, (ushort)trackSpeedBar.Value);
            txtSetSpeed.tb.Text = Convert.ToString(trackSpeedBar.Value);
        }

        private void trackAccTime_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2301, 0, (ushort)trackAccTime.Value);
            txtSetAcc.tb.Text = Convert.ToString(trackAccTime.Value);
        }

        private void trackDecTime_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2302, 0, (ushort)trackDecTime.Value);
            txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
        }

        private void trackSCurve_MouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2303, 0, (ushort)trackSCurve.Value);
            txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);
        }

        #endregion Write and Follow on Parameters

        #region Manual Movement

        private void btBackWard_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing repeatedly while already moving does not resend the command; marking the
            // event handled keeps it from reaching the button's own mouse-down handling.
            if (!isMovingBack)
            {
                msg.SendCmdDriveMov(1, 4);
                isMovingBack = true;
            }
            e.Handled = true;
            // Red marks the active direction and the other button is reset to black.
            btBackWard.Foreground = Brushes.Red;
            btForward.Foreground = Brushes.Black;
        }

        private void btBackWard_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button always sends a stop, even if no move was sent.
            ManualStop();
            btBackWard.Foreground = Brushes.Black;
        }

        private void btForward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMovingFwd)
            {
                msg.SendCmdDriveMov(1, 3);
                isMovingFwd = true;
            }
            e.Handled = true;
            btForward.Foreground = Brushes.Red;
            btBackWard.Foreground = Brushes.Black;
        }

        private void btForward_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btForward.Foreground = Brushes.Black;
        }

        private void btForward_MouseLeave(object sender, MouseEventArgs e)
        {
            // Stops a forward or backward jog when the pointer leaves while a move is active,
            // because the matching mouse-up would then not arrive.
            if ((isMovingFwd) || (isMovingBack))
            {
                ManualStop();
                btBackWard.Foreground = btForward.Foreground = Brushes.Black;
                isMovingFwd = isMovingBack = false;
            }
        }

        #endregion Manual Movement

        #region Lock Servo

        private void chkServoLock_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2311, 0, 0x0001);
        }

        private void chkServoLock_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2311, 0, 0x0000);
        }

        #endregion Lock Servo

        /// <summary>
        /// The flags are cleared before the stop is sent so that the next press sends its move
        /// again.
        /// </summary>
        private void ManualStop()
        {
            isMovingFwd = false;
            isMovingBack = false;
            msg.SendCmdDriveMov(1, 5); // stop
        }

        /// <summary>
        /// The motion is stopped first, then the servo is turned off; StopCommandAndHidePanel and
        /// ExitPanel both go through here.
        /// </summary>
        public void ServoOff()
        {
            ManualStop();
            msg.SendCmdDriveMov(1, 2); // servo off
        }

        /// <summary>
        /// Queues one read per vectData entry with a width chosen by Lenght (1, 2 or 4); any other
        /// length is skipped. Replies come back through CheckFrameUsb.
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

        #region interface IPanel

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            // After the frame is queued, UpdateChartData at once empties the receive queue into
            // the controls.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public Int32 GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and byte count arrive in the other byte order and are swapped before use; the
            // byte count is not used further here.
            ushort nIdx = msg.SWAP16(frame.sd.Index);
            Byte bSubIdx = (Byte)frame.sd.SubIndex;
            ushort nByte = msg.SWAP16(frame.sd.NumberofBytes);

            // Example: with axis 1 the offset is 0x0800, so a reply for 0x2B00 becomes 0x2300 and
            // updates the speed controls; with offset 0 nothing is cleared.
            nIdx &= (ushort)~IdxOffset;

            // Only SDO frames are applied; other protocols and unlisted indices are ignored.
            if (frame.sd.ProtocolCtrl == (Byte)BaseProtocol._PROTOCOL_.SDO)
            {
                switch (nIdx)
                {
                    case 0x2300:
                        // Speed and feedback speed are decoded as signed 16-bit, the other word
                        // parameters as unsigned, and position as signed 32-bit; the slider keeps
                        // an out-of-range value within its limits while the text box shows the raw
                        // number.
                        txtSetSpeed.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        trackSpeedBar.Value = msg.SWAPI16(frame.sd.DataInt16);
                        break;

                    case 0x2301:
                        txtSetAcc.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackAccTime.Value = msg.SWAP16(frame.sd.DataWord);
                        break;

                    case 0x2302:
                        txtSetDec.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackDecTime.Value = msg.SWAP16(frame.sd.DataWord);
                        break;

                    case 0x2303:
                        txtSetCurve.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackSCurve.Value = msg.SWAP16(frame.sd.DataWord);
                        break;

                    case 0x2311:
                        ushort nLock = msg.SWAP16(frame.sd.DataWord);
                        // Any nonzero lock word ticks the box. This also raises Checked or
                        // Unchecked, which writes the same value back to 0x2311.
                        if (nLock > 0)
                            chkServoLock.IsChecked = true;
                        else
                            chkServoLock.IsChecked = false;
                        break;

                    case 0x2600:
                        txtFeedbacSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case 0x6064:
                        txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
            ServoOff();
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // Holds msg.lockObj while draining so that other code taking the same lock cannot
            // change the receive queue mid-loop.
            lock (msg.lockObj)
            {
                // parse receive queue
                while (msg.queueRcvReq.nCount() > 0)
                {
                    FRAMEUSB frame = msg.queueRcvReq.DeToQueue();

                    // looking for data in table
                    CheckFrameUsb(frame);
                }
            }
        }

        public void EnterPanel()
        {
            IdxOffset = 0;

            // Only the eM_IP family uses a per-axis offset of 2048 index steps, so axis 0 gives 0
            // and axis 1 gives 0x0800; an axis number other than 0 or 1 keeps the offset but
            // leaves the label text unchanged.
            if (nDrvFamily == (ushort)SelsaVan._DRIVETYPENUM_.eM_IP)
            {
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 2048);
                lblAxis.Visibility = Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0: lblAxis.Content = "(A-axis)"; break;
                    case 1: lblAxis.Content = "(B-axis)"; break;
                }
            }
            else
                lblAxis.Visibility = Visibility.Collapsed;

            // The jog flags are reset before reading and polling start, so the first press after
            // entering always sends its command.
            isActive = true;
            isMovingFwd = false;
            isMovingBack = false;
            ReadParameters();
            EnableTimer();
        }

        public void ExitPanel()
        {
            isActive = false;
            isMovingFwd = false;
            isMovingBack = false;
            // Servo off is sent before the poll stops, so leaving the panel never leaves the drive
            // jogging.
            ServoOff();
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(ushort index)
        {
            // Example: with axis 1, 0x2E00 is cleared to 0x2600 and matches the feedback-speed
            // entry, so the method returns true.
            index &= (ushort)~IdxOffset;

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        private void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        #endregion interface IPanel

        #region interface

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        #endregion interface

        /// <summary>
        /// Selects the whole text on focus so that typed input replaces the old value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
    }
    
}
