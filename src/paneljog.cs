/*
 * A jog panel for a servo drive. Sliders and paired text boxes hold four jog speeds, four times,
 * and the acceleration, deceleration and S-curve values, and every edit is written to the drive
 * through one BaseProtocol instance. Replies come in through AddtoQueue, which drains the receive
 * queue under a lock and hands each frame to CheckFrameUsb, where the object index picks which
 * controls to refresh. EnterPanel works out the axis index offset, queues a read of every entry in
 * vectData and starts a 2-second poll of two display-only objects. ExitPanel sends servo-off and
 * stops that poll.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Timers;
using System.Threading;

namespace SelsaVan
{
    public partial class PanelJog : UserControl, SelsaVan.IPanel
    {
        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; isPanelActive reports it.
        /// </summary>
        bool isActive = false;
        /// <summary>
        /// Owns the send and receive queues, and every read, write and drive command from this
        /// panel goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// The constructor replaces this instance with a new Timer and sets the same 2000 ms
        /// interval, so the timer that runs is the one built there.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(2000);
        /// <summary>
        /// Passed as the first argument of SendCmdDriveMov by all four drive buttons.
        /// </summary>
        enum CommandJogCode : ushort
        {   
            PROGRAMJOG = 0x02,
        }

        /// <summary>
        /// Second argument of SendCmdDriveMov, paired with PROGRAMJOG.
        /// </summary>
        enum CommandArgProgramJog : ushort
        {
            SERVO_ON = 0x01,
            SERVO_OFF = 0x02,
            START = 0x03,
            STOP = 0x04,
        }

        /// <summary>
        /// Bounds the speed sliders to -5000..5000, which fits the signed 16-bit range
        /// (-32768..32767) used when speeds are written and read back.
        /// </summary>
        const int MAXSPEED = 5000;
        /// <summary>
        /// One readable object: its index, subindex and byte length; ReadParameters uses the length
        /// to choose a 1-, 2- or 4-byte read and skips any other length.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }

        /// <summary>
        /// Filled in the constructor with 14 entries; OnTimedEvent takes entries 9 and 10 by
        /// position, so reordering the table changes what is polled.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[14];
        /// <summary>
        /// Set through SetDriveFamily and compared with the G5 drive type in EnterPanel to decide
        /// whether an axis offset applies.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Zero, or nGemnAxis * 2048 on G5 drives; CheckFrameUsb and isObjectListed clear these
        /// bits from incoming indices, so with axis 1 (0x800) index 0x2B04 is matched as 0x2304.
        /// </summary>
        ushort IdxOffset = 0;

        /// <summary>
        /// InitializeComponent must run first because the sliders and text boxes it creates are
        /// configured below; nothing is written to the drive here, only control ranges, defaults
        /// and the object table.
        /// </summary>
        public PanelJog()
        {
            InitializeComponent();
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 2000;
            timerReadPos.Enabled = false;

            // Speed defaults are 0, 500, 0 and -500 for the four jog steps.
            trackSpeed1Bar.Minimum = -MAXSPEED;
            trackSpeed1Bar.Maximum = MAXSPEED;
            trackSpeed1Bar.Value = 0;

            trackSpeed2Bar.Minimum = -MAXSPEED;
            trackSpeed2Bar.Maximum = MAXSPEED;
            trackSpeed2Bar.Value = 500;

            trackSpeed3Bar.Minimum = -MAXSPEED;
            trackSpeed3Bar.Maximum = MAXSPEED;
            trackSpeed3Bar.Value = 0;

            trackSpeed4Bar.Minimum = -MAXSPEED;
            trackSpeed4Bar.Maximum = MAXSPEED;
            trackSpeed4Bar.Value = -500;

            // Times share the range 0..10000, and the defaults alternate 500 and 5000.
            trackTime1.Minimum = 0;
            trackTime1.Maximum = 10000;
            trackTime1.Value = 500;

            trackTime2.Minimum = 0;
            trackTime2.Maximum = 10000;
            trackTime2.Value = 5000;

            trackTime3.Minimum = 0;
            trackTime3.Maximum = 10000;
            trackTime3.Value = 500;

            trackTime4.Minimum = 0;
            trackTime4.Maximum = 10000;
            trackTime4.Value = 5000;

            trackAccTime.Minimum = 0;
            trackAccTime.Maximum = 10000;
            trackAccTime.Value = 200;
            trackDecTime.Minimum = 0;
            trackDecTime.Maximum = 10000;
            trackDecTime.Value = 200;
            trackSCurve.Minimum = 0;
            trackSCurve.Maximum = 1000;
            trackSCurve.Value = 100;

            // Text boxes start as copies of the slider values so both views agree before the first
            // read from the drive.
            txtSetAcc.tb.Text = Convert.ToString(trackAccTime.Value);
            txtSetDec.tb.Text = Convert.ToString(trackDecTime.Value);
            txtSetCurve.tb.Text = Convert.ToString(trackSCurve.Value);

            txtJog1.tb.Text = Convert.ToString(trackSpeed1Bar.Value);
            txtJog2.tb.Text = Convert.ToString(trackSpeed2Bar.Value);
            txtJog3.tb.Text = Convert.ToString(trackSpeed3Bar.Value);
            txtJog4.tb.Text = Convert.ToString(trackSpeed4Bar.Value);

            txtTime1.tb.Text = Convert.ToString(trackTime1.Value);
            txtTime2.tb.Text = Convert.ToString(trackTime2.Value);
            txtTime3.tb.Text = Convert.ToString(trackTime3.Value);
            txtTime4.tb.Text = Convert.ToString(trackTime4.Value);

            // Each speed entry also tells its text box the index, subindex and signed limits, so a
            // typed value can be range-checked and written with the right index; -5000 and 5000
            // fit in short without loss.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = (ushort)(0x2304);
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = (byte)0;
            txtJog1.SetRangeSWord(vectData[0].Index, vectData[0].SubIdx,(short)trackSpeed1Bar.Minimum,(short)trackSpeed1Bar.Maximum);

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = (ushort)(0x2305);
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = (byte)0;
            txtJog2.SetRangeSWord(vectData[1].Index, vectData[1].SubIdx,(short)trackSpeed2Bar.Minimum,(short)trackSpeed2Bar.Maximum);

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = (ushort)(0x2306);
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = (byte)0;
            txtJog3.SetRangeSWord(vectData[2].Index, vectData[2].SubIdx, (short)trackSpeed3Bar.Minimum, (short)trackSpeed3Bar.Maximum);

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = (ushort)(0x2307);
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = (byte)0;
            txtJog4.SetRangeSWord(vectData[3].Index, vectData[3].SubIdx, (short)trackSpeed4Bar.Minimum, (short)trackSpeed4Bar.Maximum);

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = (ushort)(0x2308);
            vectData[4].Lenght = 2;
            vectData[4].SubIdx = (byte)0;
            // The time, acceleration, deceleration and S-curve boxes use the unsigned variant with
            // their slider limits, for example 0..10000 here.
            txtTime1.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, (ushort)trackTime1.Minimum, (ushort)trackTime1.Maximum);

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = (ushort)(0x2309);
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = (byte)0;
            txtTime2.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, (ushort)trackTime2.Minimum, (ushort)trackTime2.Maximum);

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = (ushort)(0x230A);
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = (byte)0;
            txtTime3.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, (ushort)trackTime3.Minimum, (ushort)trackTime3.Maximum);

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = (ushort)(0x230B);
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = (byte)0;
            txtTime4.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, (ushort)trackTime4.Minimum, (ushort)trackTime4.Maximum);

            // Entry 8 has no text box; chkServoLock shows it, and that checkbox writes it.
            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = (ushort)(0x2311);
            vectData[8].Lenght = 2;
            vectData[8].SubIdx = (byte)0;

            // Entries 9 and 10 have no editor; their replies only fill the feedback speed and
            // position fields, and entry 10 has length 4, so ReadParameters reads it as a double
            // word.
            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = (ushort)(0x2600);
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = (byte)0;

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = (ushort)(0x6064);
            vectData[10].Lenght = 4;
            vectData[10].SubIdx = (byte)0;

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = (ushort)(0x2301);
            vectData[11].Lenght = 2;
            vectData[11].SubIdx = (byte)0;
            txtSetAcc.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, (ushort)trackAccTime.Minimum, (ushort)trackAccTime.Maximum);

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = (ushort)(0x2302);
            vectData[12].Lenght = 2;
            vectData[12].SubIdx = (byte)0;
            txtSetDec.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, (ushort)trackDecTime.Minimum, (ushort)trackDecTime.Maximum);

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = (ushort)(0x2303);
            vectData[13].Lenght = 2;
            vectData[13].SubIdx = (byte)0;
            txtSetCurve.SetRangeWord(vectData[13].Index, vectData[13].SubIdx, (ushort)trackSCurve.Minimum, (ushort)trackSCurve.Maximum);

        }
        /// <summary>
        /// Elapsed runs on a thread-pool thread rather than the UI thread, and this handler touches
        /// no controls and only queues reads. New polls are skipped while two or more sends are
        /// pending, so unanswered requests do not pile up.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() < 2)
            {
                msg.ReadSdoDWord(vectData[9].Index, vectData[9].SubIdx);
                msg.ReadSdoDWord(vectData[10].Index, vectData[10].SubIdx);
            }
        }
        /// <summary>
        /// Writes happen on mouse release, so a drag sends a single write of the final value rather
        /// than one per step.
        /// </summary>
        private void trackSpeed1Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A negative speed is cast to short and then to ushort, so the two's-complement bit pattern goes out.
            // For example, -500 is sent as 65036, and the drive reads it back as a signed 16-bit
            // value.
            msg.WriteSdoWord(0x2304, 0, (ushort)(short)trackSpeed1Bar.Value);
            txtJog1.tb.Text = Convert.ToString(trackSpeed1Bar.Value);
        }
        private void trackSpeed2Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2305, 0, (ushort)(short)trackSpeed2Bar.Value);
            txtJog2.tb.Text = Convert.ToString(trackSpeed2Bar.Value);
        }
        private void trackSpeed3Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2306, 0, (ushort)(short)trackSpeed3Bar.Value);
            txtJog3.tb.Text = Convert.ToString(trackSpeed3Bar.Value);
        }
        private void trackSpeed4Bar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2307, 0, (ushort)(short)trackSpeed4Bar.Value);
            txtJog4.tb.Text = Convert.ToString(trackSpeed4Bar.Value);
        }

        /// <summary>
        /// Time sliders are unsigned, so the double is cast straight to ushort; a fractional value
        /// truncates, for example 499.7 is sent as 499.
        /// </summary>
        private void trackTime1_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2308, 0, (ushort)trackTime1.Value);
            txtTime1.tb.Text = Convert.ToString(trackTime1.Value);
        }
        private void trackTime2_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2309, 0, (ushort)trackTime2.Value);
            txtTime2.tb.Text = Convert.ToString(trackTime2.Value);
        }
        private void trackTime3_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x230A, 0, (ushort)trackTime3.Value);
            txtTime3.tb.Text = Convert.ToString(trackTime3.Value);
        }
        private void trackTime4_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x230B, 0, (ushort)trackTime4.Value);
            txtTime4.tb.Text = Convert.ToString(trackTime4.Value);
        }

        /// <summary>
        /// Writes only when IsChanged reports a new value, then moves the slider to match; the
        /// write uses the index and subindex given to the box in the constructor.
        /// </summary>
        private void txtSetAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetAcc.IsChanged())
            {
                msg.WriteSdoWord(txtSetAcc.Index, txtSetAcc.SubIdx, txtSetAcc.oprVal.DATA16);
                trackAccTime.Value = (double)txtSetAcc.oprVal.DATA16;
            }
        }
        private void txtSetDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetDec.IsChanged())
            {
                msg.WriteSdoWord(txtSetDec.Index, txtSetDec.SubIdx, txtSetDec.oprVal.DATA16);
                trackDecTime.Value = (double)txtSetDec.oprVal.DATA16;
            }
        }
        private void txtSetCurve_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetCurve.IsChanged())
            {
                msg.WriteSdoWord(txtSetCurve.Index, txtSetCurve.SubIdx, txtSetCurve.oprVal.DATA16);
                trackSCurve.Value = (double)txtSetCurve.oprVal.DATA16;
            }
        }

        /// <summary>
        /// Acceleration, deceleration and S-curve sliders write on MouseUp to the same indices as
        /// entries 11 to 13.
        /// </summary>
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
        /// <summary>
        /// Typed speeds go out through the signed write with DATA16S, while the sliders send the
        /// same bits as an unsigned word.
        /// </summary>
        private void txtJog1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtJog1.IsChanged())
            {
                msg.WriteSdoSWord(txtJog1.Index, txtJog1.SubIdx, txtJog1.oprVal.DATA16S);
                trackSpeed1Bar.Value = (double)txtJog1.oprVal.DATA16S;
            }
        }
        private void txtJog2_KeyDown(object sender, KeyEventArgs e)
        {

            if (txtJog2.IsChanged())
            {
                msg.WriteSdoSWord(txtJog2.Index, txtJog2.SubIdx, txtJog2.oprVal.DATA16S);
                trackSpeed2Bar.Value = (double)txtJog2.oprVal.DATA16S;
            }
        }
        private void txtJog3_KeyDown(object sender, KeyEventArgs e)
        {

            if (txtJog3.IsChanged())
            {
                msg.WriteSdoSWord(txtJog3.Index, txtJog3.SubIdx, txtJog3.oprVal.DATA16S);
                trackSpeed3Bar.Value = (double)txtJog3.oprVal.DATA16S;
            }
        }
        private void txtJog4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtJog4.IsChanged())
            {
                msg.WriteSdoSWord(txtJog4.Index, txtJog4.SubIdx, txtJog4.oprVal.DATA16S);
                trackSpeed4Bar.Value = (double)txtJog4.oprVal.DATA16S;
            }
        }
        private void txtTime1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTime1.IsChanged())
            {
                msg.WriteSdoWord(txtTime1.Index, txtTime1.SubIdx, txtTime1.oprVal.DATA16);
                trackTime1.Value = (double)txtTime1.oprVal.DATA16S;
            }
        }
        private void txtTime2_KeyDown(object sender, KeyEventArgs e)
        {

            if (txtTime2.IsChanged())
            {
                msg.WriteSdoWord(txtTime2.Index, txtTime2.SubIdx, txtTime2.oprVal.DATA16);
                trackTime2.Value = (double)txtTime2.oprVal.DATA16S;
            }
        }
        private void txtTime3_KeyDown(object sender, KeyEventArgs e)
        {

            if (txtTime3.IsChanged())
            {
                msg.WriteSdoWord(txtTime3.Index, txtTime3.SubIdx, txtTime3.oprVal.DATA16);
                trackTime3.Value = (double)txtTime3.oprVal.DATA16S;
            }
        }
        private void txtTime4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTime4.IsChanged())
            {
                msg.WriteSdoWord(txtTime4.Index, txtTime4.SubIdx, txtTime4.oprVal.DATA16);
                trackTime4.Value = (double)txtTime4.oprVal.DATA16S;
            }
        }
        /// <summary>
        /// Start, stop, servo-on and servo-off all send PROGRAMJOG, and only the argument differs.
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.START);
        }

        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.STOP);
        }

        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.SERVO_ON);            
        }

        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
        }
        /// <summary>
        /// Shared by the servo-off button and ExitPanel.
        /// </summary>
        private void ServoOff()
        {
            msg.SendCmdDriveMov((ushort)CommandJogCode.PROGRAMJOG, (ushort)CommandArgProgramJog.SERVO_OFF);  
        }
        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        /// <summary>
        /// The checkbox state is written as 1 when checked and 0 when cleared.
        /// </summary>
        private void chkServoLock_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2311, 0, 1);
        }

        private void chkServoLock_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2311, 0, 0);
        }
        
        /// <summary>
        /// These public members pass straight through to msg for the code that owns the USB link.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Each call drains the whole receive queue at once, so frames are processed on the
        /// caller's thread; because this sets WPF control properties, the caller must be on the
        /// thread that owns the controls.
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
        /// Index and length come through SWAP16 before use, and the axis offset bits are masked off
        /// the index. Only frames whose ProtocolCtrl is 0 are dispatched, and all others are
        /// dropped.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 Idx = msg.SWAP16(frame.sd.Index);
            Byte SbIdx = frame.sd.SubIndex;
            UInt16 Lenght = msg.SWAP16(frame.sd.NumberofBytes);
            Idx &= (UInt16)(~(IdxOffset));
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch (Idx)
                {
                    // Setting a slider Value here raises no mouse event, so a value read back does
                    // not trigger another write.
                    case 0x2304:
                        txtJog1.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        trackSpeed1Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
                        break;
                    case 0x2305:
                        txtJog2.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        trackSpeed2Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
                        break;
                    case 0x2306:
                        txtJog3.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        trackSpeed3Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
                        break;
                    case 0x2307:
                        txtJog4.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        trackSpeed4Bar.Value = (double)msg.SWAPI16(frame.sd.DataInt16);
                        break;

                    // Time values are read as unsigned words, matching the unsigned writes.
                    case 0x2308:
                        txtTime1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackTime1.Value = (double)msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2309:
                        txtTime2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackTime2.Value = (double)msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x230A:
                        txtTime3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackTime3.Value = (double)msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x230B:
                        txtTime4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        trackTime4.Value = (double)msg.SWAP16(frame.sd.DataWord);
                        break;

                    // Any non-zero value checks the box. Changing IsChecked here raises the
                    // Checked or Unchecked handler, which writes 1 or 0 back to 0x2311, so a read
                    // of 3 leads to a write of 1.
                    case 0x2311:
                        UInt16 temp;
                        temp = msg.SWAP16(frame.sd.DataWord);
                        if (temp > 0x00)
                            chkServoLock.IsChecked = true;
                        else
                            chkServoLock.IsChecked = false;
                        break;

                    case 0x2600:
                        txtFeedbacSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;
                    // Entry 10 is the only 4-byte object, so its data is taken from the 32-bit
                    // field.
                    case 0x6064:
                        txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;

                    // These three replies update only the text boxes and leave the sliders where
                    // they were.
                    case 0x2301:
                        txtSetAcc.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2302:
                        txtSetDec.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2303:
                        txtSetCurve.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    // These indices are matched and ignored; none of them is in vectData.
                    case 0x230C:
                        break;
                    case 0x230D:
                        break;
                    case 0x230E:
                        break;
                    case 0x230F:
                        break;
                    case 0x2310:
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// EnterPanel starts the poll timer, and ExitPanel stops it.
        /// </summary>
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

        /// <summary>
        /// Queues one read per table entry, 14 in all, without waiting; replies arrive later
        /// through AddtoQueue and update the controls in whatever order they come.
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
        /// Called from AddtoQueue, this passes each queued frame to CheckFrameUsb until the queue
        /// is empty.
        /// </summary>
        private void UpdateChartData()
        {
            // Holding the lock keeps other threads from changing the receive queue while it is
            // drained.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Present for the panel interface; neither method has a body.
        /// </summary>
        public void StopCommandAndHidePanel()
		{
		}
		
		public void ShowCmdPanel()
		{
		}
        
        /// <summary>
        /// The offset must be set before ReadParameters, since replies to those reads are matched
        /// after masking. On G5, nGemnAxis 1 gives an offset of 2048 and the label "(B-axis)"; an
        /// axis other than 0 or 1 gets the offset but leaves the label text unchanged.
        /// </summary>
        public	void EnterPanel()
        {	 
            IdxOffset = 0;       
            if (nDrvFamily == (UInt16)FRAMEUSB.DriveType.G5)
            {
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * 2048);
                lblAxis.Visibility = Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0:
                        lblAxis.Content = "(A-axis)";
                        break;
                    case 1:
                        lblAxis.Content = "(B-axis)";
                        break;
                    default:
                        break;
                }
            }
            else
                lblAxis.Visibility = Visibility.Collapsed;            
            isActive = true;
            ReadParameters();
            EnableTimer();
        }
        
        /// <summary>
        /// Servo-off is queued first, and the timer is then stopped so no further polls are issued.
        /// </summary>
        public	void ExitPanel()
        {
            isActive = false;
            ServoOff();
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Strips the axis offset and scans the 14 table entries; with an offset of 2048, index
        /// 0x2E00 is matched as 0x2600 and returns true.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)(~(IdxOffset));
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Read only by EnterPanel, so it must be called before EnterPanel for the G5 offset to
        /// apply.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Selecting all text on focus lets a typed value replace the old one instead of being
        /// inserted into it.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
             ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

    }
}
