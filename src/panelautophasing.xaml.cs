/*
 * Runs a five-step wizard that works out a servo drive's motor phase wiring, encoder direction and
 * Hall offset through SDO reads and writes, then either keeps the result or puts back the objects
 * it changed. For drive families other than 0, 6 and 7, entering the panel reads a fixed list of
 * objects and starts a 100 ms timer; the timer polls position, the Hall state or angle objects,
 * depending on which step is enabled. Replies come back through AddtoQueue, UpdateChartData and
 * CheckFrameUsb, which store values in fields and update controls. Each Next button turns measured
 * positions, user answers or a recorded Hall sequence into bits of PhaseConfiguration, and the
 * timer tick performs the writes flagged by nWrite. The steps depend on state set by earlier ones,
 * so they only make sense in order from the Start button; ExitPanel and the End button put back
 * 0x2004, 0x2020 and 0x280C unless phasing ended with an accepted offset.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelAutoPhasing.xaml
    /// </summary>
    public partial class PanelAutoPhasing : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Polling timer. It is created in the constructor and runs only between EnterPanel and
        /// ExitPanel; the tick also locks on this instance.
        /// </summary>
        readonly System.Windows.Threading.DispatcherTimer tmrRead;
        /// <summary>
        /// Reported by isPanelActive. It is set only on the EnterPanel branch that reads parameters
        /// and starts the timer.
        /// </summary>
        bool isActive;

        /// <summary>
        /// Feedback positions parsed from txtFeedbackPos text. Their difference decides whether the
        /// encoder counts against the commanded direction.
        /// </summary>
        int nPos1, nPos2;
        /// <summary>
        /// Last 0x2612 reading. Bits 0x04, 0x02 and 0x01 drive the U, V and W indicators, and the
        /// Hall recording compares whole values.
        /// </summary>
        ushort HallValue;

        /// <summary>
        /// Filled from the 0x2001 and 0x201a replies. The Start button uses them to decide whether
        /// step 4 runs or is refused.
        /// </summary>
        short nEncoderType, nCommutationMethod;

        /// <summary>
        /// Command code passed as the first argument of every SendCmdDriveMov call in this class.
        /// </summary>
        enum CommandManual : ushort
        {
            TC_COMMUTANGLE = 0x1003,
        }

        /// <summary>
        /// Second argument to SendCmdDriveMov, selecting servo on/off, stop, or one of the rotation
        /// variants used by the jog and test-move buttons.
        /// </summary>
        enum CommandArgManualJog : ushort
        {
            SERVOON = 1,
            SERVOOFF = 2,
            ROTATEPOS = 3,
            ROTATENEG = 4,
            STOP = 5,
            SERVOON1 = 6,
            ROTATEPOS1 = 7,
            ROTATENEG1 = 8,
            ROTATEPOS2 = 9,
            ROTATENEG2 = 10,
        }

        /// <summary>
        /// Protocol helper that owns the send and receive queues. Every read, write and drive
        /// command here goes through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        object lockObject = new object();
        /// <summary>
        /// Describes one object to poll. Lenght picks the read width in ReadParameters (1, 2, 4, or
        /// 6, which is read as a DWord).
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };

        /// <summary>
        /// Fourteen entries, all filled in the constructor. ReadParameters walks them in array
        /// order and isObjectListed matches incoming indices against them.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[14];
        /// <summary>
        /// Set through SetDriveFamily. It must be set before EnterPanel, which uses it to choose
        /// IdxOffset and to decide whether the panel can start.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Result of the position comparison in step 1 or step 2. Together with bMotorSwap it
        /// decides bit 0 of PhaseConfiguration and the encoder-direction box.
        /// </summary>
        bool bEncoderDirectionReversed = false;
        /// <summary>
        /// True when the user answered No to the positive-move question in step 2.
        /// </summary>
        bool bMotorSwap = false;
        /// <summary>
        /// Set in step 4 when the recorded Hall sequence does not follow the expected cyclic order.
        /// It toggles the V/W Hall swap box.
        /// </summary>
        bool bHallSwap = false;
        bool bWrongSetup = false;
        /// <summary>
        /// True while the timer tick records Hall transitions for step 4; the tick clears it after
        /// ten transitions.
        /// </summary>
        bool bHallPhaseCheck = false;
        /// <summary>
        /// True when the step-1 movement was too small to judge or Skip was pressed. Step 2 then
        /// decides the encoder direction from its own test move.
        /// </summary>
        bool bSkip = false;
        /// <summary>
        /// Set from the 0x2000 reply. Without it the Start button stops after a message.
        /// </summary>
        bool bThirdParty = false;
        /// <summary>
        /// Bit layout as read and written here: bit 0 motor swap, bits 8–10 reverse U/V/W, bits
        /// 12–14 Hall swap UV/VW/WU. It is written to 0x2020.
        /// </summary>
        ushort PhaseConfiguration = 0;
        /// <summary>
        /// Slot 0 holds the -1 sentinel and slots 1 to 10 hold successive distinct Hall states. The
        /// tick writes no slot past 10.
        /// </summary>
        short[] nHallValueBuffer = new short[100];
        /// <summary>
        /// Index of the last filled slot in nHallValueBuffer. Reaching 10 ends the recording.
        /// </summary>
        ushort nCnt = 0;

        /// <summary>
        /// Ring of the last ten angle-difference readings. idx is the next slot to overwrite and
        /// wraps from 9 back to 0.
        /// </summary>
        double[] dAngleDifference = new double[10];
        short idx = 0;
        /// <summary>
        /// Set by the Start button from the encoder type. When true, the step-3 Next button jumps
        /// straight to step 5.
        /// </summary>
        bool bSkipStep4 = false;
        /// <summary>
        /// Subtracted from raw position for the step-3 display. btResetPosition accumulates it.
        /// </summary>
        int nPositionOffset = 0;
        /// <summary>
        /// Pending write for the timer tick: 2 writes 0x2004 and 0x2020, 4 writes only 0x2020, and
        /// 0 means nothing is pending.
        /// </summary>
        short nWrite = 0;

        ushort nRotationDir = 0;

        /// <summary>
        /// Set only when the End button accepts the result. It stops ExitPanel from putting back
        /// the backed-up objects.
        /// </summary>
        bool bEndPhasing = false;
        /// <summary>
        /// Cleared by EnterPanel and set by the first 0x2004 reply. After that, the backups of
        /// 0x2004, 0x2020 and 0x280C are no longer overwritten.
        /// </summary>
        bool bParamBKP = false;
        /// <summary>
        /// Previous Hall angle reading from 0x2612 + 9. The value -1.0 means no reading yet, so the
        /// jump check is skipped.
        /// </summary>
        double HallPhaseAngle = -1.0;

        /// <summary>
        /// True while a jog button is held. Only then are Hall angle jumps flagged as errors.
        /// </summary>
        bool isJogPressed = false;
        /// <summary>
        /// Averaged angle difference latched by the servo-on button, normalised to 0–359. The End
        /// button writes it as the Hall offset.
        /// </summary>
        short LatchedHallOffset = 0;

        /// <summary>
        /// Set when a jog produced a Hall angle jump over 90 degrees. The End button then asks for
        /// a second confirmation.
        /// </summary>
        bool bHallAngleErr = false;

        // For restoration
        ushort bk_0x2004, bk_0x2020, bk_0x280C;

        string osVer;
        /// <summary>
        /// Index offset added to axis-specific objects. It is nonzero only for family 4 drives.
        /// </summary>
        ushort IdxOffset = 0;

        /// <summary>
        /// Culture name that picks the Korean, Chinese or default English message text.
        /// </summary>
        string sCulture = "";
        public PanelAutoPhasing()
        {
            InitializeComponent();

            sCulture = ParserFile.Culture;
            // 100 ms tick on the dispatcher of the creating thread, so the tick runs on the UI
            // thread and may touch controls.
            tmrRead = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.Normal, dispatcherTimer_Tick, Dispatcher.CurrentDispatcher);
            // The constructor overload with a callback starts the timer, so it is stopped at once;
            // EnableTimer starts it again.
            tmrRead.Stop();

            TGauge1.Value = TGauge2.Value = 0.0;

            // Entry 0 is bound to txtSetCurrent with an allowed range of 50–100; entry 1 below is
            // bound to txtSetSpeed with a range of 10–60.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x4004;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;
            txtSetCurrent.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 50, 100);

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x4005;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;
            txtSetSpeed.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 10, 60);

            // Entries 2 to 12 are only polled, apart from entry 7, which is bound to the Hall
            // offset box. Their replies are decoded by CheckFrameUsb.
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2020;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2612;
            vectData[3].Lenght = 2;
            vectData[3].SubIdx = 0;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x6064;
            vectData[4].Lenght = 4;
            vectData[4].SubIdx = 0;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2612 + 8;
            vectData[5].Lenght = 2;
            vectData[5].SubIdx = 0;

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2612 + 9;
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0;

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x280C;
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0;
            // Hall offset entry limited to 0–359, the same range that btServoOn normalises
            // LatchedHallOffset into.
            txtHallOffset.SetRangeWord(vectData[7].Index, vectData[7].SubIdx, 0, 359);

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2612 + 10;
            vectData[8].Lenght = 2;
            vectData[8].SubIdx = 0;

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x2000;
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0;

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x2001;
            vectData[10].Lenght = 2;
            vectData[10].SubIdx = 0;

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x201a;
            vectData[11].Lenght = 2;
            vectData[11].SubIdx = 0;

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x2004;
            vectData[12].Lenght = 2;
            vectData[12].SubIdx = 0;

            // Length 6 is read as a DWord followed by a 500 ms pause in ReadParameters.
            // CheckFrameUsb parses its reply as text.
            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x100A;
            vectData[13].SubIdx = 0;
            vectData[13].Lenght = 6;

            txtFeedbackPos.Text = "0";
        }

        /// <summary>
        /// Sends only read requests and the pending writes. Replies are handled later by
        /// CheckFrameUsb, so values used here come from earlier ticks.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            lock (tmrRead)
            {
                // Position (0x6064) is polled during steps 1–3, the Hall state during step 4, and
                // the three angle objects during step 5.
                if (Step1.IsEnabled || Step2.IsEnabled || Step3.IsEnabled)
                {
                    msg.ReadSdoDWord(vectData[4].Index, vectData[4].SubIdx);
                }
                if (Step4.IsEnabled)
                {
                    msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx);
                }
                if (Step5.IsEnabled)
                {
                    msg.ReadSdoWord(vectData[5].Index, vectData[5].SubIdx);
                    msg.ReadSdoWord(vectData[6].Index, vectData[6].SubIdx);
                    msg.ReadSdoWord(vectData[8].Index, vectData[8].SubIdx);
                }

                // Records a Hall state only when it differs from the last slot. Example: the
                // buffer starts all -1, so a first reading of 5 goes to slot 1, and repeated 5s
                // add nothing. The tenth distinct transition re-enables the step-4 Next button.
                if (bHallPhaseCheck == true)
                {
                    if (nHallValueBuffer[nCnt] != (short)HallValue)
                    {
                        nHallValueBuffer[++nCnt] = (short)HallValue;
                        if (nCnt == 10)
                        {
                            bHallPhaseCheck = false;
                            btNext4.IsEnabled = true;
                        }
                    }
                }

                // Deferred write from the step-2 Next button. The encoder-direction box chooses 0
                // or 1 for 0x2004, followed by the phase configuration.
                if (nWrite == 2)
                {
                    if (chkEncDirection.IsChecked == false)
                        msg.WriteSdoWord(0x2004, 0, 0);
                    else
                        msg.WriteSdoWord(0x2004, 0, 1);
                    msg.WriteSdoWord(0x2020, 0, PhaseConfiguration);
                    nWrite = 0;
                }
                // Deferred write from the step-4 Next button, which changes only the 0x2020 bits.
                if (nWrite == 4)
                {
                    msg.WriteSdoWord(0x2020, 0, PhaseConfiguration);
                    nWrite = 0;
                }
            }
        }

        void EnableTimer()
        {
            // Gauges are zeroed so stale angles from an earlier session do not show before the
            // first new reply.
            TGauge1.Value = TGauge2.Value = 0.0;
            tmrRead.Start();
        }

        void DisableTimer()
        {
            tmrRead.Stop();
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Each queued frame triggers an immediate drain of the receive queue, so controls update
        /// as soon as frames arrive.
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
            // Index, length and data are byte-swapped with the msg helpers before use; SubIdx is
            // taken as is.
            ushort Idx = msg.SWAP16(frame.sd.Index);
            byte SubIdx = (byte)frame.sd.SubIndex;
            ushort NBytes = msg.SWAP16(frame.sd.NumberofBytes);

            // Axis-specific indices carry an offset for family 4 drives. Masking it off lets one
            // switch handle every axis. 0x280C is matched by subtraction, since adding the offset
            // carries into its bits.
            Idx = ((ushort)(Idx - IdxOffset) == 0x280C) ? (ushort)0x280C : (ushort)(Idx & ~IdxOffset);

            // Only frames with ProtocolCtrl 0 are decoded; other frames are ignored.
            if(frame.sd.ProtocolCtrl == 0)
            {
                switch(Idx)
                {
                    // Stored as text in osVer using at most the first four characters.
                    case 0x100a:
                        osVer = GetNameFromSdo(frame, NBytes);
                        break;

                    // The first reply before bParamBKP is set becomes the restore value. The
                    // checkboxes mirror bits 0, 8–10 and 12–14, so any write of PhaseConfiguration
                    // followed by a read refreshes them.
                    case 0x2020:
                        if (!bParamBKP)
                            bk_0x2020 = msg.SWAP16(frame.sd.DataWord);
                        PhaseConfiguration = msg.SWAP16(frame.sd.DataWord);
                        chkSwapMotor.IsChecked = ((PhaseConfiguration & 0x0001) == 0x0001) ? true : false;

                        chkReverseU.IsChecked = ((PhaseConfiguration & 0x100) == 0x100) ? true : false;
                        chkReverseV.IsChecked = ((PhaseConfiguration & 0x200) == 0x200) ? true : false;
                        chkReverseW.IsChecked = ((PhaseConfiguration & 0x400) == 0x400) ? true : false;

                        chkHallSwapUV.IsChecked = ((PhaseConfiguration & 0x1000) == 0x1000) ? true : false;
                        chkHallSwapVW.IsChecked = ((PhaseConfiguration & 0x2000) == 0x2000) ? true : false;
                        chkHallSwapWU.IsChecked = ((PhaseConfiguration & 0x4000) == 0x4000) ? true : false;
                        break;

                    // Only the U/V/W indicators change here. The step-4 recording reads HallValue
                    // in the timer tick.
                    case 0x2612:
                        HallValue = msg.SWAP16(frame.sd.DataWord);
                        txtHallU.Background = ((HallValue & 0x04) == 0x04) ? System.Windows.Media.Brushes.LightGreen : System.Windows.Media.Brushes.LightGray;
                        txtHallV.Background = ((HallValue & 0x02) == 0x02) ? System.Windows.Media.Brushes.LightGreen : System.Windows.Media.Brushes.LightGray;
                        txtHallW.Background = ((HallValue & 0x01) == 0x01) ? System.Windows.Media.Brushes.LightGreen : System.Windows.Media.Brushes.LightGray;
                        break;

                    // Raw readings are tenths of a degree. Example: 1234 shows as 123.4.
                    case 0x2612 + 8:
                        TGauge1.Value = (msg.SWAPI16(frame.sd.DataInt16) * 0.1);
                        break;

                    case 0x2612 + 9:
                        TGauge2.Value = (msg.SWAPI16(frame.sd.DataInt16) * 0.1);
                        // The jump check needs a previous angle above 0 and a held jog button. The
                        // previous angle is updated on every reply either way.
                        if ((HallPhaseAngle > 0) && isJogPressed)
                        {
                            double tDouble = TGauge2.Value - HallPhaseAngle;

                            // Wraps the difference across 0/360. Example: previous 350.0 and new
                            // 10.0 give -340, corrected to +20, which is no error. Previous 100.0
                            // and new 250.0 give 150, which is over 90, so the gauge turns red and
                            // the error flag is set.
                            if (tDouble > 270.0) tDouble -= 360.0;
                            else if (tDouble < -270.0) tDouble += 360.0;
                            if (Math.Abs(tDouble) > 90.0)
                            {
                                TGauge2.Background = Brushes.Red;
                                lbErrorMessage.Visibility = Visibility.Visible;
                                bHallAngleErr = true;
                            }
                        }
                        HallPhaseAngle = TGauge2.Value;
                        break;

                    // Moving average of the last ten readings, each first scaled by 0.1; total *
                    // 0.1 divides by ten. Slots not yet filled are still zero, so the first nine
                    // averages read low.
                    case 0x2612 + 10:
                        double total = 0;
                        dAngleDifference[idx] = (msg.SWAPI16(frame.sd.DataInt16) * 0.1);
                        idx = ((++idx) == 10) ? (short)0 : idx;
                        for (short i = 0; i < 10; i++) total += dAngleDifference[i];
                        txtAngleDiffernce.Text = Convert.ToString(total * 0.1);
                        break;

                    // bThirdParty is true only when the reply equals 0x270F.
                    case 0x2000:
                        if (msg.SWAPI16(frame.sd.DataInt16) == 0x270F)
                            bThirdParty = true;
                        else
                            bThirdParty = false;
                        break;

                    case 0x2001:
                        nEncoderType = msg.SWAPI16(frame.sd.DataInt16);
                        break;

                    case 0x201a:
                        nCommutationMethod = msg.SWAPI16(frame.sd.DataInt16);
                        break;

                    // ReadParameters requests 0x2020 and 0x280C before 0x2004. If replies come
                    // back in request order, all three backups are taken before this flag locks
                    // them.
                    case 0x2004:
                        if(!bParamBKP)
                        bk_0x2004 = msg.SWAP16(frame.sd.DataWord);
                        bParamBKP = true;
                        break;

                    // Shows the drive's Hall offset and also loads it into the box's operand, so
                    // IsChanged compares against the drive value.
                    case 0x280C:
                        if(!bParamBKP)
                        bk_0x280C = msg.SWAP16(frame.sd.DataWord);
                        txtHallOffset.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        txtHallOffset.oprVal.DATA16 = (ushort)msg.SWAPI16(frame.sd.DataInt16);
                        break;

                    case 0x4004:
                        txtSetCurrent.tb.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                        break;

                    case 0x4005:
                        txtSetSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    // In step 3 the second box shows position relative to nPositionOffset.
                    // Example: raw 5000 with offset 0 shows 5000; after a reset the offset becomes
                    // 5000 and the box shows 0.
                    case 0x6064:
                        txtFeedbackPos.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        if(Step3.IsEnabled)
                            txtFeedbackPos3.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32) - nPositionOffset);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Queues one read per vectData entry in array order, with the width chosen by Lenght.
        /// Replies are handled asynchronously by CheckFrameUsb.
        /// </summary>
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                {
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                }
                else if (vectData[i].Lenght == 2)
                {
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                }
                else if (vectData[i].Lenght == 4)
                {
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
                else if (vectData[i].Lenght == 6)
                {
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                    Delay(500);
                }
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Re-reads the whole object list when the command panel is shown.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Drains every frame waiting in the receive queue while holding the protocol lock, so
        /// decoding runs in arrival order.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Resets per-session state, then either enables the wizard and starts polling or leaves
        /// Start disabled for unsupported families.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;

            // Example: on a family 4 drive with nGemnAxis 2, IdxOffset is 0x1000, so 0x2020 is
            // addressed as 0x3020.
            if (nDrvFamily == 4)
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 0x800);

            bEndPhasing = bParamBKP = false;
            Step1.IsEnabled = false;
            Step2.IsEnabled = false;
            Step3.IsEnabled = false;
            Step4.IsEnabled = false;
            Step5.IsEnabled = false;

            // Families 0, 6 and 7 leave Start disabled and neither read parameters nor start the
            // timer.
            switch (nDrvFamily)
            {
                case 0:
                case 6:
                case 7:
                    btStart.IsEnabled = false;
                    break;
                default:
                    btStart.IsEnabled = true;
                    bSkip = false;
                    isActive = true;

                    ReadParameters();
                    EnableTimer();
                    break;
            }
        }

        // When user selects other panel, backed-up parameters are restored unless phasing was completed, and the timer stops.
        public void ExitPanel()
        {
            // Puts back the values captured before the wizard changed them, spaced by 50 ms
            // delays.
            if (bEndPhasing == false)
            {
                msg.WriteSdoWord(0x2004, 0, bk_0x2004);
                Delay(50);
                msg.WriteSdoWord(0x2020, 0, bk_0x2020);
                Delay(50);
                msg.WriteSdoWord(0x280C, 0, bk_0x280C);
            }

            // 0x4009 is always written back to 0 on leaving. The Start button writes 0x7DF to it
            // and the End button also clears it.
            msg.WriteSdoWord(0x4009, 0, 0);

            isActive = false;
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Uses the same offset handling as CheckFrameUsb, so an axis-shifted index is reported as
        /// listed when its base is in vectData or is 0x280C.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            if ((ushort)(index - IdxOffset) == 0x280C)
                return true;
            index &= (ushort)(~IdxOffset);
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

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        private void ScrollViewer_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {        
        }

        /// <summary>
        /// Busy-waits for MS milliseconds while pumping pending messages with DoEvents. Other
        /// handlers and timer ticks can therefore run before it returns.
        /// </summary>
        static DateTime Delay(int MS)
        {
            DateTime ThisMoment = DateTime.Now;
            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
            DateTime AfterWards = ThisMoment.Add(duration);

            // The loop exits only after the clock passes the target, so even Delay(0) spins at
            // least once.
            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents(); 
                ThisMoment = System.DateTime.Now;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Shows the parameter warning and turns the servo off. It refuses to continue without the
        /// 0x2000 flag, or when the encoder and commutation settings are rejected; otherwise it
        /// zeroes the phasing objects and opens step 1.
        /// </summary>
        private void btStartAutoPhase_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result;
            switch (sCulture)
            {
                case "ko-KR":
                    MessageBox.Show("자동 각 설정을 실행하기 전, 기본 파라메터(극수, 폴 피치, 상저항, 상인덕턴스, 엔코더 분해능등)에 알맞은 값을 설정하셔야 됩니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
                case "zh-CN":
                    MessageBox.Show("在进行自动角度调整之前请正确设定参数（极数,磁极距,相电阻，相感应，编码器分辨率）.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
                case "en-US":
                default :
                    MessageBox.Show("Before start auto phase procedures, you need to set basic parameters(number of poles, pole pitch, phase resistance/inductance, encoder resolution and so on) properly!", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
            }

            ServoOff();

            if (!bThirdParty)
            {
                switch (sCulture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("3rd 모터 설정이 필요합니다!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("需要对3rd电机设定.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("You need to configure 3rd party motor first!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        break;
                }
            }
            else
            {
                // Step 4 (the Hall check) runs only for encoder types 0, 1 or 7 on families other
                // than 3, or types 1, 2 or 5 on family 3. For those types, commutation method 1
                // ends the start with a message.
                if (((nDrvFamily != 3) && ((nEncoderType == 0) || (nEncoderType == 1) || (nEncoderType == 7))) ||
                    ((nDrvFamily == 3) && ((nEncoderType == 1) || (nEncoderType == 2) || (nEncoderType == 5))))
                {
                    if (nCommutationMethod == 1)
                    {
                        switch (sCulture)
                        {
                            case "ko-KR":
                                result = MessageBox.Show("엔코더 타입 및 커뮤테이션 방법을 알맞게 설정하여 주십시오!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                                break;
                            case "zh-CN":
                                result = MessageBox.Show("请正确设定编码器类型与通信方式.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                                break;
                            case "en-US":
                            default:
                                result = MessageBox.Show("You need to configure encoder type and commutation method properly!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                                break;
                        }
                        return;
                    }
                    bSkipStep4 = false;
                }
                else
                {
                    bSkipStep4 = true;
                }

                // Sets 0x4009 and clears encoder direction, phase configuration and Hall offset,
                // with 50 ms gaps, before any step runs.
                msg.WriteSdoWord(0x4009, 0, 0x7DF);
                Delay(50);
                msg.WriteSdoWord(0x2004, 0, 0x0000);
                Delay(50);
                msg.WriteSdoWord(0x2020, 0, 0x0000);
                Delay(50);
                msg.WriteSdoWord(0x280C, 0, 0x0000);
                Delay(50);

                Step1.IsEnabled = true;
                Step1.BorderThickness = new Thickness(2);
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1);
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1);
                Step4.IsEnabled = false;
                Step4.BorderThickness = new Thickness(1);
                Step5.IsEnabled = false;
                Step5.BorderThickness = new Thickness(1);

                btNext1.IsEnabled = true;

                // Baseline position for step 1, taken from the last displayed reading.
                // Convert.ToInt32 throws if the box does not hold an integer.
                nPos1 = Convert.ToInt32(txtFeedbackPos.Text);

                // Re-reads the objects so the controls show the zeroed values. bParamBKP is
                // normally already set, so the backups stay as they were.
                ReadParameters();

                chkEncDirection.IsChecked       = false;
                chkHallSwapUV.IsChecked         = false;
                chkHallSwapVW.IsChecked         = false;
                chkHallSwapWU.IsChecked         = false;
                chkReverseU.IsChecked           = false;
                chkReverseV.IsChecked           = false;
                chkReverseW.IsChecked           = false;
                bEncoderDirectionReversed       = false;
                bMotorSwap                      = false;
                bHallSwap                       = false;
                bWrongSetup                     = false;
                bHallPhaseCheck                 = false;
                bSkip                           = false;
                chkSwapMotor.IsChecked          = false;
                chkEncDirection.IsChecked       = false;
                nPositionOffset                 = 0;
                PhaseConfiguration = 0;
                HallPhaseAngle = -1.0;

                lbErrorMessage.Visibility = Visibility.Collapsed;
                TGauge2.Background = Brushes.LightGray;
                bHallAngleErr = false;
            }
        }

        /// <summary>
        /// Moves to step 2 and, unless bSkip is set, judges encoder direction from the position
        /// change since Start.
        /// </summary>
        private void btNext1_Click(object sender, RoutedEventArgs e)
        {
            Step1.IsEnabled = false;
            Step1.BorderThickness = new Thickness(1);
            Step2.IsEnabled = true;
            Step2.BorderThickness = new Thickness(2);

            btNext2.IsEnabled = false;
            if (!bSkip)
            {
                nPos2 = Convert.ToInt32(txtFeedbackPos.Text);
                // A change of under 100 counts either way is too small to judge. Example: nPos1
                // 1000 and nPos2 1050 give -50, so bSkip is set; nPos2 3000 would mean the encoder
                // is not reversed.
                if (((nPos1 - nPos2) > -100) && ((nPos1 - nPos2) < 100))
                {
                    bSkip = true;
                }
                else
                {
                    if (nPos2 > nPos1)
                        bEncoderDirectionReversed = false;
                    else
                        bEncoderDirectionReversed = true;
                }
            }
        }

        /// <summary>
        /// Returns to step 1, takes a new baseline position and clears the direction result so step
        /// 1 can be repeated.
        /// </summary>
        private void btBack2_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObject)
            {
                ServoOff();

                Step1.IsEnabled = true;
                Step1.BorderThickness = new Thickness(2);
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1);

                nPos1 = Convert.ToInt32(txtFeedbackPos.Text);

                bSkip = false;
                bEncoderDirectionReversed = false;
            }
        }

        /// <summary>
        /// Finishes step 2: direction is taken from the test move if step 1 was skipped, then
        /// PhaseConfiguration bit 0 and the checkboxes are set, and the write is left to the timer.
        /// </summary>
        private void btNext2_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObject)
            {
                ServoOff();
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1);
                Step3.IsEnabled = true;
                Step3.BorderThickness = new Thickness(2);

                btNext3.IsEnabled = false;

                // The test move commands positive rotation. If the user said the motor did not
                // move positive, the comparison is inverted.
                if (bSkip == true)
                {
                    nPos2 = Convert.ToInt32(txtFeedbackPos.Text);
                    if (bMotorSwap == false)
                    {
                        if (nPos2 > nPos1)
                            bEncoderDirectionReversed = false;
                        else
                            bEncoderDirectionReversed = true;
                    }
                    else
                    {
                        if (nPos2 > nPos1)
                            bEncoderDirectionReversed = true;
                        else
                            bEncoderDirectionReversed = false;
                    }
                }

                // Bit 0 is set exactly when one of the two flags is true. Example: encoder
                // reversed and motor not swapped sets bit 0 and ticks both boxes, while both true
                // clears bit 0 and ticks only encoder direction.
                if (bEncoderDirectionReversed == false && bMotorSwap == false)
                {
                    chkEncDirection.IsChecked = false;
                    PhaseConfiguration = (ushort)(ResetBit(PhaseConfiguration, 0));
                    chkSwapMotor.IsChecked = false;
                }
                else if (bEncoderDirectionReversed == false && bMotorSwap == true)
                {
                    chkEncDirection.IsChecked = false;
                    PhaseConfiguration = (ushort)(SetBit(PhaseConfiguration, 0));
                    chkSwapMotor.IsChecked = true;
                }
                else if (bEncoderDirectionReversed == true && bMotorSwap == false)
                {
                    chkEncDirection.IsChecked = true;
                    PhaseConfiguration = (ushort)(SetBit(PhaseConfiguration, 0));
                    chkSwapMotor.IsChecked = true;
                }
                else
                {
                    chkEncDirection.IsChecked = true;
                    PhaseConfiguration = (ushort)(ResetBit(PhaseConfiguration, 0));
                    chkSwapMotor.IsChecked = false;
                }
                // Motor swap bit & Encoder direction swap bit
                nWrite = 2;
            }
        }
        
        /// <summary>
        /// Undoes step 2 by writing 0x2004 = 0 and bit 0 cleared straight away, not through nWrite,
        /// then goes back to step 2.
        /// </summary>
        private void btBack3_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObject)
            {
                ServoOff();

                msg.WriteSdoWord(0x2004, 0, 0);
                Delay(50);

                chkEncDirection.IsChecked = false;
                PhaseConfiguration = (ushort)(ResetBit(PhaseConfiguration, 0));
                msg.WriteSdoWord(0x2020, 0, PhaseConfiguration);
                Delay(50);

                chkSwapMotor.IsChecked = false;

                Step2.IsEnabled = true;
                Step2.BorderThickness = new Thickness(2);
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1);
            }
        }

        /// <summary>
        /// Advances to step 4, or straight to step 5 when bSkipStep4 is set.
        /// </summary>
        private void btNext3_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
            if(!bSkipStep4)
            {
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1);
                Step4.IsEnabled = true;
                Step4.BorderThickness = new Thickness(2);

                btNext4.IsEnabled = false;
            }
            else
            {
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1);
                Step5.IsEnabled = true;
                Step5.BorderThickness = new Thickness(2);
            }
        }

        private void btBack4_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
            Step3.IsEnabled = true;
            Step3.BorderThickness = new Thickness(2);
            Step4.IsEnabled = false;
            Step4.BorderThickness = new Thickness(1);
        }

        /// <summary>
        /// Judges the recorded Hall sequence: it first tries to clear invalid states by reversing
        /// one of U, V or W, then checks the cyclic order and sets the Hall reverse and swap bits.
        /// </summary>
        private void btNext4_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObject)
            {
                MessageBoxResult result;

                // Refuses while the tick is still recording transitions.
                if (bHallPhaseCheck == true)
                {
                    switch (sCulture)
                    {
                        case "ko-KR":
                            result = MessageBox.Show("Hall 신호 확인이 완료될 때까지 기다려주십시오!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        case "zh-CN":
                            result = MessageBox.Show("请等待至Hall信号确认完成.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        case "en-US":
                        default:
                            result = MessageBox.Show("Please wait until hall checking is done!", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                    }
                    return;
                }

                ServoOff();
                bool bHallValid = true;
                short i, j, k;

                // Uses recorded slots 4 to 9, six consecutive transitions after the first three.
                // The code treats states 0 and 7 as invalid.
                for (i = 0; i < 6; i++)
                {
                    if (nHallValueBuffer[i + 4] == 0 || nHallValueBuffer[i + 4] == 7)
                    {
                        bHallValid = false;
                        break;
                    }
                }

                short[] nHallValueBuffer1 = new short[6];

                // Tries flipping the U bit (4), then V (2), then W (1) in all six states. The
                // first flip that leaves no 0 or 7 toggles that reverse box. If none works, no
                // reverse box changes.
                if (bHallValid == false)
                { // check wrong wiring

                    for (i = 0; i < 6; i++)
                        nHallValueBuffer1[i] = nHallValueBuffer[i + 4];

                    for (i = 0; i < 6; i++)
                    {
                        nHallValueBuffer1[i] ^= 4;

                        if (nHallValueBuffer1[i] == 0 || nHallValueBuffer1[i] == 7)
                        {
                            break;
                        }
                    }

                    // The loop ran to 6 only if every flipped state was valid; otherwise the next
                    // bit is tried on a fresh copy.
                    if (i == 6)
                    {
                        chkReverseU.IsChecked = !chkReverseU.IsChecked;
                    }
                    else
                    {
                        for (j = 0; j < 6; j++)
                            nHallValueBuffer1[j] = nHallValueBuffer[j + 4];

                        for (j = 0; j < 6; j++)
                        {
                            nHallValueBuffer1[j] ^= 2;

                            if (nHallValueBuffer1[j] == 0 || nHallValueBuffer1[j] == 7)
                            {
                                break;
                            }
                        }

                        if (j == 6)
                        {
                            chkReverseV.IsChecked = !chkReverseV.IsChecked;
                        }
                        else
                        {
                            for (k = 0; k < 6; k++)
                                nHallValueBuffer1[k] = nHallValueBuffer[k + 4];

                            for (k = 0; k < 6; k++)
                            {
                                nHallValueBuffer1[k] ^= 1;
                                if (nHallValueBuffer1[k] == 0 || nHallValueBuffer1[k] == 7)
                                    break;

                            }
                            if (k == 6)
                            {
                                chkReverseW.IsChecked = !chkReverseW.IsChecked;
                            }
                        }
                    }
                }
                else
                {
                    for (j = 0; j < 6; j++)
                    {
                        nHallValueBuffer1[j] = nHallValueBuffer[j + 4];
                    }
                }


                bHallSwap = false;

                // Expected order is the cycle 5, 4, 6, 2, 3, 1, starting from whichever state
                // comes first. Example: 6, 2, 3, 1, 5, 4 matches. Any other order, or a first
                // value outside 1–6 that falls through with no case, is handled by the flag as
                // coded.
                switch (nHallValueBuffer1[0])
                {
                    case 5:
                        if (nHallValueBuffer1[1] != 4)
                            bHallSwap = true;
                        if (nHallValueBuffer1[2] != 6)
                            bHallSwap = true;
                        if (nHallValueBuffer1[3] != 2)
                            bHallSwap = true;
                        if (nHallValueBuffer1[4] != 3)
                            bHallSwap = true;
                        if (nHallValueBuffer1[5] != 1)
                            bHallSwap = true;
                        break;
                    case 4:
                        if (nHallValueBuffer1[1] != 6)
                            bHallSwap = true;
                        if (nHallValueBuffer1[2] != 2)
                            bHallSwap = true;
                        if (nHallValueBuffer1[3] != 3)
                            bHallSwap = true;
                        if (nHallValueBuffer1[4] != 1)
                            bHallSwap = true;
                        if (nHallValueBuffer1[5] != 5)
                            bHallSwap = true;
                        break;
                    case 6:
                        if (nHallValueBuffer1[1] != 2)
                            bHallSwap = true;
                        if (nHallValueBuffer1[2] != 3)
                            bHallSwap = true;
                        if (nHallValueBuffer1[3] != 1)
                            bHallSwap = true;
                        if (nHallValueBuffer1[4] != 5)
                            bHallSwap = true;
                        if (nHallValueBuffer1[5] != 4)
                            bHallSwap = true;
                        break;
                    case 2:
                        if (nHallValueBuffer1[1] != 3)
                            bHallSwap = true;
                        if (nHallValueBuffer1[2] != 1)
                            bHallSwap = true;
                        if (nHallValueBuffer1[3] != 5)
                            bHallSwap = true;
                        if (nHallValueBuffer1[4] != 4)
                            bHallSwap = true;
                        if (nHallValueBuffer1[5] != 6)
                            bHallSwap = true;
                        break;
                    case 3:
                        if (nHallValueBuffer1[1] != 1)
                            bHallSwap = true;
                        if (nHallValueBuffer1[2] != 5)
                            bHallSwap = true;
                        if (nHallValueBuffer1[3] != 4)
                            bHallSwap = true;
                        if (nHallValueBuffer1[4] != 6)
                            bHallSwap = true;
                        if (nHallValueBuffer1[5] != 2)
                            bHallSwap = true;
                        break;
                    case 1:
                        if (nHallValueBuffer1[1] != 5)
                            bHallSwap = true;
                        if (nHallValueBuffer1[2] != 4)
                            bHallSwap = true;
                        if (nHallValueBuffer1[3] != 6)
                            bHallSwap = true;
                        if (nHallValueBuffer1[4] != 2)
                            bHallSwap = true;
                        if (nHallValueBuffer1[5] != 3)
                            bHallSwap = true;
                        break;
                }

                // A sequence out of order toggles the V/W Hall swap.
                if (bHallSwap)
                {
                    chkHallSwapVW.IsChecked = !chkHallSwapVW.IsChecked;
                }

                // Copies the reverse boxes into bits 8–10 and the V/W swap box into bit 13,
                // leaving other bits as they are. The timer writes the result because nWrite is 4.
                this.PhaseConfiguration = (chkReverseU.IsChecked == false) ? (ushort)ResetBit(this.PhaseConfiguration, 8) : (ushort)SetBit(this.PhaseConfiguration, 8);
                this.PhaseConfiguration = (chkReverseV.IsChecked == false) ? (ushort)ResetBit(this.PhaseConfiguration, 9) : (ushort)SetBit(this.PhaseConfiguration, 9);
                this.PhaseConfiguration = (chkReverseW.IsChecked == false) ? (ushort)ResetBit(this.PhaseConfiguration, 10) : (ushort)SetBit(this.PhaseConfiguration, 10);
                this.PhaseConfiguration = (chkHallSwapVW.IsChecked == false) ? (ushort)ResetBit(this.PhaseConfiguration, 13) : (ushort)SetBit(this.PhaseConfiguration, 13);
                nWrite = 4;

                Step4.IsEnabled = false;
                Step4.BorderThickness = new Thickness(1);
                Step5.IsEnabled = true;
                Step5.BorderThickness = new Thickness(2);

                // Clears the Hall angle error state so the step-5 jog check starts fresh.
                lbErrorMessage.Visibility = Visibility.Collapsed;
                TGauge2.Background = Brushes.LightGray;
                bHallAngleErr = false;
            }
        }

        private void btBack5_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();

            Step4.IsEnabled = true;
            Step4.BorderThickness = new Thickness(2);
            Step5.IsEnabled = false;
            Step5.BorderThickness = new Thickness(1);

        }


        /// <summary>
        /// Ends the wizard: asks whether the phase angle matches the Hall angle, disables all
        /// steps, then either writes the latched offset or puts back the backups, and finally
        /// clears 0x4009.
        /// </summary>
        private void btEnd_Click(object sender, RoutedEventArgs e)
        {
            lock (lockObject)
            {
                MessageBoxResult result = MessageBoxResult.None;
                bool RetVal;
                ServoOff();
                switch (sCulture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("모터 위상 각은 홀 각도와 일치합니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("电机的相位角度与Hall角度一致?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("Does motor phase angle come into line with hall angle?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                }

                Step1.IsEnabled = false;
                Step1.BorderThickness = new Thickness(1);
                Step2.IsEnabled = false;
                Step2.BorderThickness = new Thickness(1);
                Step3.IsEnabled = false;
                Step3.BorderThickness = new Thickness(1);
                Step4.IsEnabled = false;
                Step4.BorderThickness = new Thickness(1);
                Step5.IsEnabled = false;
                Step5.BorderThickness = new Thickness(1);

                // A Yes with a recorded Hall angle error still needs a second Yes before the
                // result is applied.
                if (result == MessageBoxResult.Yes)
                {
                    if (!bHallAngleErr)
                    {
                        RetVal = true;
                    }
                    else
                    {
                        switch (sCulture)
                        {
                            case "ko-KR":
                                result = MessageBox.Show("홀 각도 확인 동안 오류가 발생하였습니다. 결과를 적용하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            case "zh-CN":
                                result = MessageBox.Show("在确认HALL角度过程中发生错误，确定使用该结果吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                            case "en-US":
                            default:
                                result = MessageBox.Show("There was error during cheking hall anlge value. Do you want apply results anyway?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                                break;
                        }
                        if (result == MessageBoxResult.Yes)
                            RetVal = true;
                        else
                            RetVal = false;
                    }
                }
                else
                {
                    RetVal = false;
                }

                // Applying writes LatchedHallOffset through the Hall offset box's index and marks
                // phasing as ended, so ExitPanel keeps the drive values.
                if (RetVal)
                {
                    msg.WriteSdoWord(txtHallOffset.Index, txtHallOffset.SubIdx, (ushort)LatchedHallOffset);

                    Delay(50);
                    txtHallOffset.tb.Text = Convert.ToString(LatchedHallOffset);

                    bEndPhasing = true;
                }
                else
                {
                    // A rejected result puts back the three backed-up objects and leaves
                    // bEndPhasing false.
                    msg.WriteSdoWord(0x2004, 0, bk_0x2004);
                    Delay(50);
                    msg.WriteSdoWord(0x2020, 0, bk_0x2020);
                    Delay(50);
                    msg.WriteSdoWord(0x280C, 0, bk_0x280C);
                    Delay(50);
                    bEndPhasing = false;
                }

                msg.WriteSdoWord(0x4009, 0, 0);
                Delay(50);
            }
        }

        /// <summary>
        /// The key handlers write only when the box reports a change, using the operand value it
        /// holds.
        /// </summary>
        private void txtSetCurrent_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtSetCurrent.IsChanged())
            {
                msg.WriteSdoWord(txtSetCurrent.Index, txtSetCurrent.SubIdx, txtSetCurrent.oprVal.DATA16);
            }
        }

        private void txtSetSpeed_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtSetSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtSetSpeed.Index, txtSetSpeed.SubIdx, txtSetSpeed.oprVal.DATA16);
            }
        }
        private void txtHallOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtHallOffset.IsChanged())
            {
                msg.WriteSdoWord(txtHallOffset.Index, txtHallOffset.SubIdx, txtHallOffset.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Servo-on for step 5. Jog buttons stay disabled while a 2.5 s delay lets the angle
        /// average settle, then the current average is latched as the Hall offset.
        /// </summary>
        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            btMoveBackward.IsEnabled = false;
            btMoveForward.IsEnabled = false;

            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.SERVOON);

            // wait for execution done
            Delay(2500);

            // Example: an average of -30.4 converts to -30 and becomes 330. A positive 45.0 stays
            // 45.
            LatchedHallOffset = Convert.ToInt16(Convert.ToDouble(txtAngleDiffernce.Text));
            if (LatchedHallOffset < 0) LatchedHallOffset += 360;

            btMoveBackward.IsEnabled = true;
            btMoveForward.IsEnabled = true;
        }

        /// <summary>
        /// Step-2 test move: commands a positive rotation and records in bMotorSwap whether the
        /// user saw it move positive; only then is Next enabled.
        /// </summary>
        private void btStartMove2_Click(object sender, RoutedEventArgs e) // Determin setting value of Motion and Encoder Direction
        {
            MessageBoxResult result = MessageBoxResult.None;
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS1);

            switch (sCulture)
            {
                case "ko-KR":
                    result = MessageBox.Show("모터가 정방향으로 구동합니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
                case "zh-CN":
                    result = MessageBox.Show("电机是正方向运转吗？", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
                case "en-US":
                default:
                    result = MessageBox.Show("Does motor move positive direction?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    break;
            }
            
            if (result == MessageBoxResult.Yes)
            {
                bMotorSwap = false;
            }
            else
            {
                bMotorSwap = true;
            }

            btNext2.IsEnabled = true;
        }

        /// <summary>
        /// Step-3 test move, run against the phase settings written in step 2. The rotation variant
        /// depends on whether the motor-swap and encoder-direction boxes differ.
        /// </summary>
        private void btStartMove3_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result;

            if (bMotorSwap == false)
            {
                // The condition holds when exactly one of the two boxes is ticked; it then sends
                // the "2" variant, otherwise the "1" variant.
                if (!(chkSwapMotor.IsChecked == false && chkEncDirection.IsChecked == false)
                    && !(chkSwapMotor.IsChecked == true && chkEncDirection.IsChecked == true))
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATENEG2);
                }
                else
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATENEG1);
                }
                switch (sCulture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("모터가 역방향으로 전기각 2사이클 이동하였습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("电机有无反方向运转 2 electric cycles?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("Does motor move negative two electric cycles?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                }
            }
            else
            {
                if (!(chkSwapMotor.IsChecked == false && chkEncDirection.IsChecked == false)
                        && !(chkSwapMotor.IsChecked == true && chkEncDirection.IsChecked == true))
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS2);
                }
                else
                {
                    msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS1);
                }
                switch (sCulture)
                {
                    case "ko-KR":
                        result = MessageBox.Show("모터가 정방향으로 전기각 2사이클 이동하였습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "zh-CN":
                        result = MessageBox.Show("电机有无正方向运转 2 electric cycles.?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                    case "en-US":
                    default:
                        result = MessageBox.Show("Does motor move positive two electric cycles?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        break;
                }
            }

            // The answer is kept in bWrongSetup and Next becomes available either way.
            if (result == MessageBoxResult.Yes)
            {
                bWrongSetup = false;
            }
            else
            {
                bWrongSetup = true;
            }

            btNext3.IsEnabled = true;
        }

        /// <summary>
        /// Step-4 test move: starts a positive rotation and arms the Hall recording. Filling the
        /// buffer with -1 makes the first real state count as a transition.
        /// </summary>
        private void btStartMove4_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS1);

            for (int i = 0; i < 100; i++) nHallValueBuffer[i] = -1;
            bHallPhaseCheck = true;
            nCnt = 0;
        }

        private void btMoveBackward_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATENEG);
        }
        private void btMoveForward_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS);
        }

        /// <summary>
        /// Sends the stop variant of the command.
        /// </summary>
        void ManualStop()
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.STOP);
        }

        /// <summary>
        /// Stops motion first, then sends servo off. Most step transitions call this before
        /// changing state.
        /// </summary>
        public void ServoOff()
        {
            ManualStop();
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.SERVOOFF);
        }

        /// <summary>
        /// Clears one bit via 2^bitpos. Example: bitpos 13 gives mask 0x2000.
        /// </summary>
        uint ResetBit(uint value, int bitpos)
        {
            uint bit = (uint)Math.Pow(2, bitpos);

            return value & (~bit);
        }

        /// <summary>
        /// Sets one bit the same way. Example: bitpos 0 gives mask 0x0001.
        /// </summary>
        uint SetBit(uint value, int bitpos)
        {
            uint bit = (uint)Math.Pow(2, bitpos);

            return value | bit;
        }

        /// <summary>
        /// Makes step 2 decide the encoder direction instead of step 1.
        /// </summary>
        private void btSkip_Click(object sender, RoutedEventArgs e)
        {
            bSkip = true;
        }

        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            ServoOff();
        }

        /// <summary>
        /// Adds the currently shown relative position to the offset, so the step-3 display reads 0
        /// from then on.
        /// </summary>
        private void btResetPosition_Click(object sender, RoutedEventArgs e)
        {
            nPositionOffset += Convert.ToInt32(txtFeedbackPos3.Text);
        }

        /// <summary>
        /// Press-and-hold jog: rotation starts on press, and the held flag enables the Hall angle
        /// jump check.
        /// </summary>
        private void btMoveForward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATEPOS);
            isJogPressed = true;
        }

        /// <summary>
        /// Releasing the forward jog stops rotation and ends the jump check.
        /// </summary>
        private void btMoveForward_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.STOP);
            isJogPressed = false;
        }

        private void btMoveBackward_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.TC_COMMUTANGLE, (ushort)CommandArgManualJog.ROTATENEG);
            isJogPressed = true;
        }

        /// <summary>
        /// Builds a string from the frame's Data bytes, limited by both nLen and the bytes the
        /// struct holds after the Data field, keeping only letters, digits, punctuation and
        /// whitespace.
        /// </summary>
        unsafe string GetNameFromSdo(FRAMEUSB frame, ushort nLen)
        {
            string str = "";

            Type sdType = frame.sd.GetType();
            // Bytes available from Data to the end of the struct. Clamping at zero keeps nCount
            // from going negative.
            int nDataSize = Marshal.SizeOf(sdType) - (int)Marshal.OffsetOf(sdType, "Data");
            int nCount = Math.Min((int)nLen, Math.Max(nDataSize, 0));

            for (int i = 0; i < nCount; i++)
            {
                char ch = Convert.ToChar(frame.sd.Data[i]);
                if (Char.IsLetterOrDigit(ch) || Char.IsPunctuation(ch) || Char.IsWhiteSpace(ch))
                    str += (char)frame.sd.Data[i];
            }

            // Keeps at most the first four characters.
            if (str.Length > 4)
                str = str.Substring(0, 4);

            return str;
        }
    }
}
