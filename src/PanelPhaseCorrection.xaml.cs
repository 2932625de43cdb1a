/*
 * Runs a manual commutation tuning panel for the drive. EnterPanel switches the drive into manual
 * commutation mode by writing 0x4009, reads the five SDO objects listed in vectData, and starts a
 * 2-second timer that polls the hall-state and feedback-position objects. Every read, write and
 * jog command goes through the single BaseProtocol instance msg. Replies come in through
 * AddtoQueue, which drains the receive queue into CheckFrameUsb to refresh check boxes, hall
 * indicators and text fields. The PhaseCOnfiguration word is shared state: CheckFrameUsb loads it
 * from the drive, and each check-box handler changes one bit in it and writes the whole word back.
 * Motion controls stay disabled until the operator accepts the warning shown by chkApplyChange.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelPhaseCorrection.xaml
    /// </summary>
    public partial class PanelPhaseCorrection : UserControl, IPanel
    {
        /// <summary>
        /// Describes one SDO object by index, subindex and byte size; ReadParameters uses Lenght
        /// (1, 2 or 4) to choose which read call to issue.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// The constructor fills all five slots, and their order matters: OnTimedEvent addresses
        /// slots 3 and 4 directly, and isObjectListed matches incoming indexes against all five.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[5];

        /// <summary>
        /// Command code passed as the first argument of every SendCmdDriveMov call in this panel;
        /// CommandArgManualJog supplies the action as the second argument.
        /// </summary>
        private enum CommandManual : ushort
        {
            TC_COMMUTANGLE = 0x1003,
        };

        private enum CommandArgManualJog : ushort
        {
            SERVOON = 0x0001,
            SERVOOFF = 0x0002,
            ROTATEPOS = 0x0003,
            ROTATENEG = 0x0004,
            STOP = 0x0005
        };
 
        private bool isActive;
        /// <summary>
        /// isMovingFwd and isMovingBack latch a running jog so that a repeated mouse-down does not
        /// resend the rotate command; ManualStop, EnterPanel, ExitPanel and the mouse-leave handler
        /// clear them.
        /// </summary>
        private bool isMovingFwd;
        private bool isMovingBack;
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// This is a System.Timers.Timer, so Elapsed is raised on a thread-pool thread and not on
        /// the UI thread.
        /// </summary>
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(2000);
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Local copy of object 0x2020. CheckFrameUsb maps bit 0 to motor swap, bits 8–10 to
        /// reverse U/V/W and bits 12–14 to the hall swaps.
        /// </summary>
        private ushort PhaseCOnfiguration = 0;
        /// <summary>
        /// Per-axis index offset set in EnterPanel. It is masked out of incoming indexes so that
        /// replies for either axis match the base object numbers.
        /// </summary>
        private ushort IdxOffset = 0;
        private string sCulture = "";
       public PanelPhaseCorrection()
        {
            InitializeComponent();
            // The timer starts disabled; EnterPanel and ExitPanel turn polling on and off through
            // EnableTimer and DisableTimer.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 2000;
            timerReadPos.Enabled = false;

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x4004; vectData[0].Lenght = 2; vectData[0].SubIdx = 0x00; //0 - Negotiation Torque
            // Binds the torque box to object 0x4004 and passes 50 and 100 as its range bounds;
            // txtSetTorque_KeyDown later reads back the box's Index and SubIdx to address its
            // write.
            txtSetTorque.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 50, 100);      
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x4005; vectData[1].Lenght = 2; vectData[1].SubIdx = 0x00; //1 - Negotiation Speed
            txtSetSpeed.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 10, 60);

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2020; vectData[2].Lenght = 2; vectData[2].SubIdx = 0x00; //2 - Phase Config
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2612; vectData[3].Lenght = 2; vectData[3].SubIdx = 0x00; //3 - Hall States
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x6064; vectData[4].Lenght = 4; vectData[4].SubIdx = 0x00; //4 - Feedback Position

            // The culture is read once here and later selects the language of the warning in
            // chkApplyChange_Checked.
            sCulture = ParserFile.Culture;
        }

        /// <summary>
        /// Requests hall states and feedback position on each tick while the panel is entered; the
        /// replies reach CheckFrameUsb through the receive queue.
        /// </summary>
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
           msg.ReadSdoDWord(vectData[3].Index, vectData[3].SubIdx);
           msg.ReadSdoDWord(vectData[4].Index, vectData[4].SubIdx);
        }

        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.SERVOON);
        }

        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
        }

        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        /// <summary>
        /// Each key press in the box writes oprVal.DATA16 to the box's own object, but only when
        /// IsChanged returns true.
        /// </summary>
        private void txtSetTorque_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetTorque.IsChanged())
            {
                msg.WriteSdoWord(txtSetTorque.Index, txtSetTorque.SubIdx, txtSetTorque.oprVal.DATA16);
            }
        }

        private void txtSetSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, txtSetSpeed.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Pressing and holding sends ROTATENEG once because of the latch, and releasing calls
        /// ManualStop. Marking the preview event handled stops further routing of the press, and
        /// the background colours show which direction is active.
        /// </summary>
        private void btBackWard_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMovingBack)
            {
                msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATENEG);
                isMovingBack = true;
            }
            e.Handled = true;
            btBackWard.Background = Brushes.OrangeRed;
            btForward.Background = Brushes.AliceBlue;
        }

        private void btBackWard_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btBackWard.Background = Brushes.AliceBlue;
        }

        private void btForward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!isMovingFwd)
            {
                msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS);
                isMovingFwd = true;
            }
            e.Handled = true;
            btForward.Background = Brushes.OrangeRed;
            btBackWard.Background = Brushes.AliceBlue;
        }

        private void btForward_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ManualStop();
            btForward.Background = Brushes.AliceBlue;
        }

        /// <summary>
        /// Leaving the forward button while either direction is latched stops the motion. Because
        /// the press was marked handled, a release outside the button may never reach its
        /// PreviewMouseUp handler.
        /// </summary>
        private void btForward_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isMovingFwd || isMovingBack)
            {
                ManualStop();
                btForward.Foreground = btBackWard.Foreground = Brushes.Black;
                isMovingFwd = isMovingBack = false;
            }
        }

        /// <summary>
        /// Each check/uncheck pair changes one bit of the cached word and writes the whole word to
        /// 0x2020, so the other bits keep their last read or set values. For example, with 0x0000
        /// cached, checking Swap Motor writes 0x0001, and then checking Reverse U writes 0x0101.
        /// Setting IsChecked in CheckFrameUsb also raises these handlers when a box changes state;
        /// because the word is loaded first, each such handler writes back the value just read.
        /// </summary>
        private void chkSwapMotor_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 0);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkSwapMotor_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 0);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkReverseU_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 8);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkReverseU_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 8);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkReverseV_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 9);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkReverseV_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 9);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkReverseW_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 10);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkReverseW_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 10);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkHallSwapUV_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 12);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkHallSwapUV_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 12);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkHallSwapVW_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 13);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkHallSwapVW_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 13);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkHallSwapWU_Checked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)SetBit(PhaseCOnfiguration, 14);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        private void chkHallSwapWU_Unchecked(object sender, RoutedEventArgs e)
        {
            PhaseCOnfiguration = (ushort)ResetBit(PhaseCOnfiguration, 14);
            msg.WriteSdoWord(0x2020, 0, PhaseCOnfiguration);
        }

        /// <summary>
        /// Both latches are cleared before STOP is sent, so the next press sends its rotate command
        /// again.
        /// </summary>
        void ManualStop()
        {
            isMovingFwd=false;
            isMovingBack=false;
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.STOP);
        }

        /// <summary>
        /// Stops any jog before turning the servo off; the off button, StopCommandAndHidePanel and
        /// ExitPanel all call it.
        /// </summary>
        public void ServoOff()
        {
            ManualStop();
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.SERVOOFF);
        }

        /// <summary>
        /// Issues one read per vectData entry using the call that matches its Lenght; entries of
        /// any other length are skipped. Return values are not used here, and displayed values are
        /// set by CheckFrameUsb when reply frames arrive.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1) msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2) msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4) msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// Math.Pow returns 2^bitpos as a double, which is cast to uint; for example, bitpos 9
        /// gives 512 (0x0200), and ~bit clears only that bit. Callers cast the result back to
        /// ushort.
        /// </summary>
        private uint ResetBit(uint value, int bitpos)
        {
            uint bit = (uint)Math.Pow(2, bitpos);
            return (value & ~bit);
        }

        private uint SetBit(uint value, int bitpos)
        {
            uint bit = (uint)Math.Pow(2, bitpos);
            return (value | bit);
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Each queued frame immediately drains the receive queue, so the displays update as frames
        /// arrive.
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
        /// Index and length arrive byte-swapped and are put in host order with SWAP16. The
        /// IdxOffset bits are then cleared, so with an offset of 0x0800 the index 0x2820 is handled
        /// as 0x2020. Only frames with ProtocolCtrl 0 are decoded; all others are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            ushort len = msg.SWAP16(frame.sd.NumberofBytes);
            idx &= (ushort)~IdxOffset;

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (idx)
                {
                    case 0x2020:
                        PhaseCOnfiguration =  msg.SWAP16(frame.sd.DataWord);
                        chkSwapMotor.IsChecked = ((PhaseCOnfiguration & 0x0001) == 0x0001);
                        chkReverseU.IsChecked = ((PhaseCOnfiguration & 0x0100) == 0x0100);
                        chkReverseV.IsChecked = ((PhaseCOnfiguration & 0x0200) == 0x0200);
                        chkReverseW.IsChecked = ((PhaseCOnfiguration & 0x0400) == 0x0400);
                        chkHallSwapUV.IsChecked = ((PhaseCOnfiguration & 0x1000) == 0x1000);
                        chkHallSwapVW.IsChecked = ((PhaseCOnfiguration & 0x2000) == 0x2000);
                        chkHallSwapWU.IsChecked = ((PhaseCOnfiguration & 0x4000) == 0x4000);
                    break;

                    case 0x2612:
                        ushort HallStates = msg.SWAP16(frame.sd.DataWord);
                        // Bit 2 drives the U indicator, bit 1 V and bit 0 W; for example, 0x05
                        // lights U and W and greys V.
                        txtHallU.Background = (HallStates & 0x04) == 0x04 ? Brushes.LightGreen : Brushes.LightGray;
                        txtHallV.Background = (HallStates & 0x02) == 0x02 ? Brushes.LightGreen : Brushes.LightGray;
                        txtHallW.Background = (HallStates & 0x01) == 0x01 ? Brushes.LightGreen : Brushes.LightGray;                        
                    break;

                    case 0x6064:
                        txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                    break;

                    case 0x4004:
                        // Torque is decoded as a signed 16-bit value, while speed below is decoded
                        // as unsigned.
                        txtSetTorque.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                    break;

                    case 0x4005:
                        txtSetSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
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
            // The receive queue is drained under the protocol lock until it is empty.
            lock (msg.lockObj)
            {
                // CheckFrameUsb runs for each frame while the lock is held, so its control updates
                // also happen inside the lock.
                while (msg.queueRcvReq.nCount() > 0)
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
            }
        }
        
        /// <summary>
        /// Sets the axis offset, resets the motion latches, reads parameters, clears
        /// chkApplyChange, enters manual commutation mode, disables the motion controls and starts
        /// polling. If chkApplyChange was checked, clearing it raises Unchecked, which writes 0 to
        /// 0x4009 before the mode write below.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;
            if (nDrvFamily == 4)
            {
                // Only drive family 4 uses an offset, equal to the axis number times 0x800: axis 0
                // gives 0 and axis 1 gives 0x0800.
                IdxOffset = (ushort)(MainWindow.nGemnAxis * (0x800));
                lblAxis.Visibility = System.Windows.Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0: lblAxis.Content = "(A-axis)"; break;
                    case 1: lblAxis.Content = "(B-axis)"; break;
                }
            }
            else
            {
                lblAxis.Visibility = System.Windows.Visibility.Collapsed;
            }
            
            isActive = true;
            isMovingFwd = false;
            isMovingBack = false;

            ReadParameters();
            chkApplyChange.IsChecked = false;
            msg.WriteSdoWord(0x4009, 0x00, 0x07DC); //Enter manual commutation mode
            gbxParameter1.IsEnabled = false;
            gbxParameter2.IsEnabled = false;
            gridControl.IsEnabled = false;
            gridSvOnOff.IsEnabled = false;
            EnableTimer();
        }

        /// <summary>
        /// Leaves in the reverse order of EnterPanel: clears the latches, stops and disables the
        /// servo, quits manual commutation mode and stops polling.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            isMovingFwd = false;
            isMovingBack = false;

            ServoOff();
            msg.WriteSdoWord(0x4009, 0x00, 0x0000); //quit manual commutation mode
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(ushort index)
        {
            // The offset is masked out before comparing, and only the index is compared against
            // the five base objects; the subindex is not checked.
            index &= (ushort)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++) if (index == vectData[i].Index) return true;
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

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// The warning is shown in the captured culture, with English for any unlisted culture. Yes
        /// writes 0x07DF and enables the parameter and motion controls. No unchecks the box, which
        /// raises chkApplyChange_Unchecked, writes 0 to 0x4009 and keeps the controls disabled.
        /// </summary>
        private void chkApplyChange_Checked(object sender, RoutedEventArgs e)
        {
            MessageBoxResult r = MessageBoxResult.None;
 
            switch (sCulture)
            {
                case "en-US": r = MessageBox.Show("The following procedures will energize motor without closed loop control. Please use caution. Continue?", "", MessageBoxButton.YesNo, MessageBoxImage.Question); break;
                case "ko-KR": r = MessageBox.Show("다음 절차는 폐 루프 제어없이 모터에 전원을 공급합니다. 주의하시기 바랍니다. 계속하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question); break;
                case "zh-CN": r = MessageBox.Show("下面的程序将使电机无闭环控制。请谨慎使用。继续吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Question); break;
                default: r = MessageBox.Show("The following procedures will energize motor without closed loop control. Please use caution. Continue?", "", MessageBoxButton.YesNo, MessageBoxImage.Question); break;
            }
            
            if (r == MessageBoxResult.Yes)
            {
                msg.WriteSdoWord(0x4009, 0x00, 0x07DF); //Commutation angle configured
                
                gbxParameter1.IsEnabled = true;
                gbxParameter2.IsEnabled = true;
                gridControl.IsEnabled = true;
                gridSvOnOff.IsEnabled = true;
            }
            else
            {
                chkApplyChange.IsChecked = false;
            }
        }

        /// <summary>
        /// Leaving apply mode writes 0 to 0x4009 and disables the same four control groups that
        /// chkApplyChange_Checked enables.
        /// </summary>
        private void chkApplyChange_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x4009, 0x00, 0x0000);
            gbxParameter1.IsEnabled = false;
            gbxParameter2.IsEnabled = false;
            gridControl.IsEnabled = false;
            gridSvOnOff.IsEnabled = false;
        }
        
    }
}
