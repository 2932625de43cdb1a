/*
 * A WPF panel for point-to-point positioning of a servo drive over a drive protocol that reads and
 * writes objects by index and subindex. The constructor restores the two target positions and the
 * dwell time from the registry. Entering the panel reads every listed object and starts a 250 ms
 * polling timer that requests actual position, status word and mode display. Replies are routed
 * back through AddtoQueue, UpdateChartData and CheckFrameUsb, which refresh the controls and the
 * fields that SetMotion uses. SetMotion runs on each timer tick and, when repeat is active, swaps
 * the target between the two positions once the drive reports in-position and the dwell count has
 * elapsed.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Threading;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlPTP.xaml
    /// </summary>
    public partial class PanelPTP : System.Windows.Controls.UserControl, IPanel
    {
        /// <summary>
        /// Replaced in the constructor by a new timer that raises OnTimedEvent every 250 ms; that
        /// interval is also the base unit for dwell_time and dwell_cnt.
        /// </summary>
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(250);
        /// <summary>
        /// Also replaced in the constructor; while enabled, each tick calls OnTimedEvent1 to
        /// re-issue a jog step, so a jog lasts only as long as a jog button is held.
        /// </summary>
        private System.Timers.Timer timerJog = new System.Timers.Timer(250);

        const int MAXSPEED = 5000;
        /// <summary>
        /// Target position 1 in drive units, loaded from the registry or defaulted to 0 and updated
        /// from txtTargetPos; it becomes the drive target on Move and on each return leg.
        /// </summary>
        private int wPosition1;
        private int wPosition2;
        /// <summary>
        /// Copies of the targets taken when a leg is started; SetMotion measures the distance from
        /// the actual position to these, not to the live text-box values.
        /// </summary>
        private int wMemPos1;
        private int wMemPos2;
        bool bStartPos1;
        bool bStartPos2;
        bool isActive;
        bool bRelative = false;
        /// <summary>
        /// Mirrors bit 10 (0x400) of the last status word reply; SetMotion switches legs only while
        /// it is true.
        /// </summary>
        bool bINPOS = false;
        bool bTogglePos = false;
 
        /// <summary>
        /// Last actual position decoded from a 0x6064 reply, updated on every polling tick.
        /// </summary>
        private int diActualposition;
        /// <summary>
        /// Position window read back from object 0x6067; it stays 0 until the first reply arrives,
        /// so SetMotion then needs an exact match to count a target as reached.
        /// </summary>
        private UInt32 diWindowPos;
        /// <summary>
        /// Dwell as a count of 250 ms ticks: the millisecond value is integer-divided by 250, so
        /// 1000 ms gives 4 and 300 ms gives 1.
        /// </summary>
        private UInt16 dwell_time = 0;
        /// <summary>
        /// Counts polling ticks while a start flag from the previous SetMotion pass is set, and is
        /// reset to 0 when neither flag is set or a leg is started.
        /// </summary>
        private UInt16 dwell_cnt = 0;

        /// <summary>
        /// Leg guards for the repeat cycle: isInPos2 true means the move to position 2 is under way
        /// and blocks the position 1 trigger, while isInPos1 true blocks the position 2 trigger;
        /// setting both true stops either leg from starting.
        /// </summary>
        private bool isInPos1 = false;
        private bool isInPos2 = false;
        /// <summary>
        /// Set only by Move while the repeat box is checked and cleared when it is unchecked;
        /// SetMotion acts only while this and bStartMotion are both true.
        /// </summary>
        private bool isRepeat = false;
        private bool bStartMotion = false;

        /// <summary>
        /// Count how many legs SetMotion has started toward position 2 and position 1; Move resets
        /// them to 0.
        /// </summary>
        private UInt16 DbugNum1;
        private UInt16 DbugNum2;
        /// <summary>
        /// Homing method and home offset as read from the drive; ExitPanel writes them back,
        /// because btSetActualPosition_Click overwrites both objects on the drive.
        /// </summary>
        SByte bk_HomingMode;
        int bk_HomeOffset;

        // ColorBrush
        LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        LinearGradientBrush ColBrushRed = new LinearGradientBrush();
 
        /// <summary>
        /// Describes one drive object: its index, its subindex and its data size in bytes, which
        /// ReadParameters uses to pick a 1, 2 or 4 byte read.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        };

        /// <summary>
        /// Guards the motion flags shared between SetMotion, which runs on the timer's thread-pool
        /// thread, and the Stop and Servo Off handlers.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// The 16 objects this panel reads on entry and reports through isObjectListed; the order
        /// matters because the constructor and the polling tick refer to entries by position.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[16];

        //--------------------------------------------------------------
        public PanelPTP()
        {
            InitializeComponent();

            int i;

            // Covers entries 0 to 14 with a 4-byte size and subindex 0; entries 4 to 15 are then
            // set up again one by one below.
            for( i= 0; i < ( vectData.Length - 1); i++ )
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 4;                     
                vectData[i].SubIdx = 0x00;                  
            };

            vectData[0].Index = 0x607A;        // target pos
            vectData[1].Index = 0x6081;        // profile velocity
            vectData[2].Index = 0x6083;        // profile acceleration
            vectData[3].Index = 0x6084;        // profile deceleration

            // Each SetRange call stores the object index and subindex that the box's KeyDown
            // handler later writes to through its Index and SubIdx properties, along with the
            // bounds passed here.
            txtTargetPos.SetRangeSDWord(vectData[0].Index, vectData[0].SubIdx, Int32.MinValue+1, Int32.MaxValue);
            txtProfileVel.SetRangeDWord(vectData[1].Index, vectData[1].SubIdx, 0, Int32.MaxValue);
            txtProfAcc.SetRangeDWord(vectData[2].Index, vectData[2].SubIdx, 0, Int32.MaxValue);
            txtProfDec.SetRangeDWord(vectData[3].Index, vectData[3].SubIdx, 0, Int32.MaxValue);

            // From here each entry gets its own size, so that ReadParameters reads modes as bytes
            // and control, status and modulo mode as words.
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x6064;   // actual position
            vectData[4].Lenght = 4;
            vectData[4].SubIdx = 0x00;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x6060;      // Mode of operation
            vectData[5].Lenght = 1;                     
            vectData[5].SubIdx = 0x00;                  

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x6040;      // Control word
            vectData[6].Lenght = 2;
            vectData[6].SubIdx = 0x00;                  

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x6041;    // Status word
            vectData[7].Lenght = 2;
            vectData[7].SubIdx = 0x00;                  

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x6061;   // Mode of operation display
            vectData[8].Lenght = 1;
            vectData[8].SubIdx = 0x00;                  

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x240B;             // Modulo mode
            vectData[9].Lenght = 2;
            vectData[9].SubIdx = 0x00;                  

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x240C;      // Modulo factor 
            vectData[10].Lenght = 4; 
            vectData[10].SubIdx = 0x00;                 

            txtModFactor.SetRangeDWord(vectData[10].Index, vectData[10].SubIdx, 0, Int32.MaxValue / 2);

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x6067;      // Position window
            vectData[11].Lenght = 4;                        
            vectData[11].SubIdx = 0x00;                 

            txtPosWindow.SetRangeDWord(vectData[11].Index, vectData[11].SubIdx, 0, Int32.MaxValue / 2);

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x6068;    // Position window time
            vectData[12].Lenght = 2;
            vectData[12].SubIdx = 0x00;                     
            txtPosTime.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, UInt16.MaxValue);

            vectData[13] = new _OBJECT_TUNINNG_();
            vectData[13].Index = 0x6085;     // Quick stop deceleration
            vectData[13].Lenght = 4;                        
            vectData[13].SubIdx = 0x00;                 

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x607C;    // Home Offset
            vectData[14].Lenght = 4;                    
            vectData[14].SubIdx = 0x00;                 

            vectData[15] = new _OBJECT_TUNINNG_();
            vectData[15].Index = 0x6098;      // Homing method
            vectData[15].Lenght = 1;                     
            vectData[15].SubIdx = 0x00;                  

            // The quick stop deceleration box is bound here, after entry 13 has been filled in, so
            // it picks up the right index.
            txtStopDec.SetRangeDWord(vectData[13].Index, vectData[13].SubIdx, 0, Int32.MaxValue);

            // Both brushes run diagonally from black into their colour, which fills most of the
            // area from 30% of the way along.
            ColBrushGreen.StartPoint = new Point(0, 0);
            ColBrushGreen.EndPoint = new Point(1, 1);
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.Black, 0.0));
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));

            ColBrushRed.StartPoint = new Point(0, 0);
            ColBrushRed.EndPoint = new Point(1, 1);
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Black, 0.0));
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Red, 0.3));
 
            // The registry helper's subkey is extended with "\Setup"; the same subkey is used when
            // the target positions are saved in the KeyDown handlers.
            global::Utility.ModifyRegistry.ModifyRegistry MyReg = new global::Utility.ModifyRegistry.ModifyRegistry();
            int temp;

            MyReg.SubKey = MyReg.SubKey + "\\Setup";
      
            // Position1 = 0
            if (( MyReg.Read("Pos1ForPTP") != null ) && (int.TryParse(MyReg.Read("Pos1ForPTP"), out temp) == true))
            {
                // A stored value is used only when it parses as an int; otherwise the box and the
                // field fall back to 0.
                txtTargetPos.tb.Text = MyReg.Read("Pos1ForPTP");
                wPosition1 = Convert.ToInt32(txtTargetPos.tb.Text);
            }
            else
            {
                txtTargetPos.tb.Text = "0";
                wPosition1 = 0;
            }

            // Position 2 = 10,000
            if ((MyReg.Read("Pos2ForPTP") != null) && (int.TryParse(MyReg.Read("Pos2ForPTP"), out temp) == true))
            {
                // Same pattern for position 2, with a fallback of 10000 when the value is missing
                // or not a valid int.
                txtTargetPos2.tb.Text = MyReg.Read("Pos2ForPTP");

                wPosition2 = Convert.ToInt32(txtTargetPos2.tb.Text);

            }
            else
            {
                txtTargetPos2.tb.Text = "10000";
                wPosition2 = 10000;

            }

            // Positioning window time
            if ((MyReg.Read("DTimeForPTP") != null) && (UInt16.TryParse(MyReg.Read("DTimeForPTP"), out dwell_time) == true))
            {
                // UInt16.TryParse already fills dwell_time, but it is parsed again from the box
                // and then turned into 250 ms ticks.
                txtDwellTime.tb.Text = MyReg.Read("DTimeForPTP");

                dwell_time = Convert.ToUInt16(txtDwellTime.tb.Text);
                dwell_time /= 250; /* 250ms base */
            }
            else
            {
                txtDwellTime.tb.Text = "1000";
                // The 1000 ms default shown in the box matches 4 ticks of 250 ms.
                dwell_time = 4; // 1sec
            }

            // Modulo settings start disabled and are only enabled by ticking chkEnableModulo.
            cbxModulo.SelectedIndex = 0;
            chkEnableModulo.IsChecked = false;
            txtModFactor.IsEnabled = false;
            cbxModulo.IsEnabled = false;

            // Move and Stop stay disabled until Servo On is pressed.
            btMove.IsEnabled = false;
            btStop.IsEnabled = false;
            chkRepeatPosAuto.IsChecked = false;
            isRepeat = false;
            txtDwellTime.IsEnabled = true;

            // Index 0 is passed here, so these two boxes are not tied to any drive object; their
            // values are used only within this panel.
            txtTargetPos2.SetRangeSDWord(0, 0, Int32.MinValue + 1, Int32.MaxValue);
            txtDwellTime.SetRangeWord(0, 0, 0, 65535);

            // Initial value for the position that btSetActualPosition_Click writes as the home
            // offset.
            txtActualPosition.tb.Text = "0";
            txtActualPosition.SetRangeSDWord(0, 0, Int32.MinValue + 1, Int32.MaxValue);

            // Read position
            timerReadPos = new System.Timers.Timer();
            // The polling timer is created disabled; EnterPanel starts it and ExitPanel stops it.
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 250;
            timerReadPos.Enabled = false;

            // JOG
            timerJog = new System.Timers.Timer();                           // JOG
            // The jog timer is likewise created disabled and only runs while a jog button is held
            // down.
            timerJog.Elapsed += new ElapsedEventHandler(OnTimedEvent1);     // JOG
            timerJog.Interval = 250;                                        // JOG
            timerJog.Enabled = false;                                       // JOG
        }   

        /*----------------------------------------------*/
        private void OnTimedEvent(Object source, ElapsedEventArgs e)   
        {     
            // New reads are queued only when the send queue is empty, so a slow link does not let
            // polling requests pile up every 250 ms.
            if (msg.queueSendReq.nCount() < 1)
            {
                msg.ReadSdoWord(vectData[4].Index, vectData[4].SubIdx);
                msg.ReadSdoWord(vectData[7].Index, vectData[7].SubIdx);
                msg.ReadSdoWord(vectData[8].Index, vectData[8].SubIdx);
            }

            // The start flags checked here are the ones computed by the previous SetMotion pass,
            // so counting starts one tick after the target is reached: with dwell_time 4, the next
            // leg starts on the fifth tick, about 1.25 s later.
            if (bStartPos1 == true || bStartPos2 == true)
                dwell_cnt++;
            else
                dwell_cnt = 0;

            // SetMotion reads and writes the leg flags that the Stop and Servo Off handlers also
            // change, so it runs under the same lock.
            lock (sync)
            {
                SetMotion();
            }
        }

        /*----------------------------------------------*/
        private void OnTimedEvent1(Object source, ElapsedEventArgs e)     // JOG
        {
            // Control word 0x60 sets bit 6, the relative bit that CheckFrameUsb maps to
            // chkRelative, together with bit 5; 0x2120 is then stepped from 0 to 1 as in Move, so
            // each tick commands another relative step of the jog target.
            msg.WriteSdoWord(0x6040, 0, 0x60);
            msg.WriteSdoWord(0x2120, 0, 0x0);
            msg.WriteSdoWord(0x2120, 0, 0x1);
        }
        /*----------------------------------------------*/
        private void chkRepeatPosAuto_Checked(object sender, RoutedEventArgs e)
        {
        }/*----------------------------------------------*/
        private void chkRepeatPosAuto_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing isRepeat stops SetMotion from starting further legs; checking the box has
            // no effect until Move is pressed.
            isRepeat = false;
        }
        /*----------------------------------------------*/
        private void txtPosWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Each edit handler writes its value to the drive only when the box reports a change,
            // so keys that leave the value unchanged send nothing.
            if (txtPosWindow.IsChanged() == true)
            {
                msg.WriteSdoDWord(txtPosWindow.Index, txtPosWindow.SubIdx, txtPosWindow.oprVal.DATA32);
            }
        }
        /*----------------------------------------------*/
        private void txtPosTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPosTime.IsChanged() == true)
            {
                msg.WriteSdoWord(txtPosTime.Index, txtPosTime.SubIdx, txtPosTime.oprVal.DATA16);
            }
        }

        /*----------------------------------------------*/
        private void txtDwellTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime.IsChanged() == true)
            {
                // Dwell time is kept only in this panel and converted to 250 ms ticks as in the
                // constructor, so 750 ms gives 3.
                dwell_time = txtDwellTime.oprVal.DATA16;
                dwell_time /= 250; /* 250ms base */
            }
        }

        /*----------------------------------------------*/
        private void chkEnableModulo_Checked(object sender, RoutedEventArgs e)
        {
            // These only enable the modulo controls; the modulo mode and factor are written by
            // their own handlers.
            txtModFactor.IsEnabled = true;
            cbxModulo.IsEnabled = true;
        }

        /*----------------------------------------------*/
        private void chkEnableModulo_Unchecked(object sender, RoutedEventArgs e)
        {
            txtModFactor.IsEnabled = false;
            cbxModulo.IsEnabled = false;
        }

        /*----------------------------------------------*/
        private void chkRelative_Checked(object sender, RoutedEventArgs e)
        {
            // Repeat is cleared and locked while relative mode is on, and bit 6 (0x40) of the
            // control word is written to the drive at once.
            bRelative = true;
            chkRepeatPosAuto.IsChecked = false;
            chkRepeatPosAuto.IsEnabled = false;

            // A control word reply with bit 6 set also checks this box through CheckFrameUsb,
            // which runs this handler and writes 0x40 again.
            msg.WriteSdoWord(0x6040, 0, 0x40);
        }

        /*----------------------------------------------*/
        private void chkRelative_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking re-enables repeat and clears the control word, and with it the relative
            // bit.
            bRelative = false;
            chkRepeatPosAuto.IsEnabled = true;

            msg.WriteSdoWord(0x6040, 0, 0x00);
        }

        /*----------------------------------------------*/
        private void cbxModulo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected list index is written directly as the modulo mode value, so the order
            // of items in the list must match the drive's values; a 0x240B reply sets the index
            // and, if it changes, leads here again.
            msg.WriteSdoWord(0x240B, 0, (UInt16)cbxModulo.SelectedIndex);
        }

        /*----------------------------------------------*/
        private void txtModFactor_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtModFactor.IsChanged() == true)
            {
                msg.WriteSdoDWord(txtModFactor.Index, txtModFactor.SubIdx, txtModFactor.oprVal.DATA32);
            }
        }

        /*----------------------------------------------*/
        private void txtTargetPos_KeyDown(object sender, KeyEventArgs e)
        {   
            // The registry helper is created on every key press, but the value is saved only when
            // it has changed.
            global::Utility.ModifyRegistry.ModifyRegistry MyReg = new global::Utility.ModifyRegistry.ModifyRegistry();
            MyReg.SubKey = MyReg.SubKey + "\\Setup";
                  
            if (txtTargetPos.IsChanged() == true)
            {
                // Position 1 is only stored locally and in the registry here; it reaches the drive
                // on the next Move or return leg.
                wPosition1 = Convert.ToInt32(txtTargetPos.oprVal.DATA32S);

                MyReg.Write("Pos1ForPTP", txtTargetPos.tb.Text);
            }
        }

        /*----------------------------------------------*/
        private void txtProfileVel_KeyDown(object sender, KeyEventArgs e)
        {
            // Profile velocity, acceleration and deceleration are written straight to their
            // objects, since the SetRange calls in the constructor stored those indices in the
            // boxes.
            if (txtProfileVel.IsChanged() == true)
            {
                msg.WriteSdoDWord(txtProfileVel.Index, txtProfileVel.SubIdx, txtProfileVel.oprVal.DATA32);
            }
        }

        /*----------------------------------------------*/
        private void txtProfAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtProfAcc.IsChanged() == true)
            {
                msg.WriteSdoDWord(txtProfAcc.Index, txtProfAcc.SubIdx, txtProfAcc.oprVal.DATA32);
            }
        }

        /*----------------------------------------------*/
        private void txtProfDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtProfDec.IsChanged() == true)
            {
                msg.WriteSdoDWord(txtProfDec.Index, txtProfDec.SubIdx, txtProfDec.oprVal.DATA32);
            }
        }
        /*----------------------------------------------*/
        private void txtStopDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtStopDec.IsChanged() == true)
            {
                msg.WriteSdoDWord(txtStopDec.Index, txtStopDec.SubIdx, txtStopDec.oprVal.DATA32);
            }
        }

        /*----------------------------------------------*/
        private void btServoOn_Click(object sender, RoutedEventArgs e)
        {
            // Setting both leg guards true stops SetMotion from starting a leg until Move clears
            // them.
            isInPos1 = true;
            isInPos2 = true;

            // Mode 1 is selected before the enable write, so the drive is in profile position mode
            // when Move becomes available.
            msg.WriteSdoByte(0x6060, 0x00, 0x01);   // Mode of operation
            msg.WriteSdoWord(0x211F, 0x00, 0x1000);   // application ready
         
            btMove.IsEnabled = true;
            btStop.IsEnabled = true;            
        }

        /*----------------------------------------------*/
        private void btServoOff_Click(object sender, RoutedEventArgs e)
        {
            // The guards are set under the lock because SetMotion may be running on the timer
            // thread at the same moment.
            lock (sync)
            {
                isInPos1 = true;
                isInPos2 = true;
            }

            // The drive is freed first; the two writes below then go to objects 0x2701 and 0x2700.
            msg.WriteSdoWord(0x211F, 0x00, 0x0000);   // Servo Free (safe off)

            btMove.IsEnabled = false;
            btStop.IsEnabled = false;

            msg.WriteSdoWord(0x2701, 0x00, 0x0002); // Change to normal mod
            msg.WriteSdoWord(0x2700, 0x00, 0x0000); // output parameter req.
        }

        /*----------------------------------------------*/
        private void btMove_Click(object sender, RoutedEventArgs e)
        {     
            // Clearing both guards arms the cycle: on reaching position 1 first, SetMotion's
            // bStartPos1 branch sends the drive to position 2.
            isInPos1 = false;
            isInPos2 = false;

            // The control word is written before the target so the relative bit matches the
            // checkbox for this move.
            if (chkRelative.IsChecked == true)
                msg.WriteSdoWord(0x6040, 0, 0x40);
            else
                msg.WriteSdoWord(0x6040, 0, 0x00);
                        
            // Only position 1 is sent as the first target; position 2 is sent later by SetMotion
            // when repeat is active.
            msg.WriteSdoSDWord(txtTargetPos.Index, txtTargetPos.SubIdx, wPosition1);
             // The snapshots let SetMotion judge arrival against the targets in effect when the
             // move was started.
             wMemPos1 = wPosition1;
             wMemPos2 = wPosition2;
            
            // Without the repeat box the drive makes this single move, and SetMotion does nothing
            // because bStartMotion is false.
            if (chkRepeatPosAuto.IsChecked == true)
            {
                bStartMotion = true;
                isRepeat = true;
            }
            else
                bStartMotion = false;

            // Writing 0 then 1 to object 0x2120 gives the step that starts the move; SetMotion and
            // the jog tick use the same pair.
            msg.WriteSdoWord(0x2120, 0x00, 0x00);

            msg.WriteSdoWord(0x2120, 0x00, 0x01);
    
            DbugNum1 = 0;
            DbugNum2 = 0;
        }

        /*----------------------------------------------*/
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            // Stopping the cycle and blocking both legs happens under the lock, before the stop
            // writes, so SetMotion cannot start a new leg in between.
            lock (sync)
            {
                bStartMotion = false;

                isInPos1 = true;
                isInPos2 = true;
            }

            // 0x1008 followed by 0x1000 is the same pair the jog buttons send when released.
            msg.WriteSdoWord(0x211F, 0x00, 0x1008);
            msg.WriteSdoWord(0x211F, 0x00, 0x1000);   //enable command            
        }

        /*----------------------------------------------*/
        private void ServoOff()
        {
            // Freeing the drive also stops polling; ExitPanel calls this and then DisableTimer.
            msg.WriteSdoWord(0x211F, 0x00, 0x0000);   // Servo Free (safe off)
            timerReadPos.Stop();
            timerReadPos.Enabled = false;
        }

        /*----------------------------------------------*/
        private void EnableTimer()
        {
            // Read position
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        /*----------------------------------------------*/
        private void DisableTimer()
        {
            // Read position
            timerReadPos.Enabled = false;
            timerReadPos.Stop();

        }

        /*----------------------------------------------*/
        private void ReadParameters()
        {
            // Each reply comes back later through AddtoQueue and CheckFrameUsb; entries 14 and 15
            // fill the homing backups that ExitPanel restores.
            for (int i = 0; i < vectData.Length; i++)
            {
                // The read width follows the stored size, and an entry with any other size would
                // not be read.
                if (vectData[i].Lenght == 1)        // 1 byte
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)   // 2 bytes
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }       

        /*----------------------------------------------*/
        private void SetMotion()
        {   
            // Runs once per polling tick under the sync lock, as a two-leg state machine driven by
            // bINPOS, the leg guards and the dwell count.
            if (isRepeat == true && bStartMotion == true)
            {
                double error1, error2;

                // Distances to both stored targets: with window 10, actual 9995 and target 2 at
                // 10000, error2 is 5, which counts as reached.
                error1 = Math.Abs(diActualposition - wMemPos1);
                error2 = Math.Abs(diActualposition - wMemPos2);

                // Position 1 counts as reached only while the drive is not on the leg to position
                // 2, which keeps a stale in-position bit near position 1 from retriggering the
                // same leg.
                if (bINPOS == true && isInPos2 == false && error1 <= Convert.ToDouble(diWindowPos))
                    bStartPos1 = true;
                else
                    bStartPos1 = false;

                // Likewise, position 2 counts only while the drive is not on the leg back to
                // position 1.
                if (bINPOS == true && isInPos1 == false && error2 <= Convert.ToDouble(diWindowPos))
                    bStartPos2 = true;
                else
                    bStartPos2 = false;

                // Position 1 is checked first, so if both targets lie within the window, only the
                // leg to position 2 is started.
                if (bStartPos1 == true)
                {
                    // Strictly greater: with dwell_time 4, the switch happens when dwell_cnt
                    // reaches 5.
                    if (dwell_cnt > dwell_time)
                    {
                        dwell_cnt = 0;

                        // The same 0 then 1 step as in Move, placed around the new target so the
                        // drive takes it as a new move.
                        msg.WriteSdoWord(0x2120, 0x00, 0x00);

                        // The current position 2 is sent, so edits made during the cycle take
                        // effect on the next leg, and the snapshot is refreshed to match.
                        msg.WriteSdoDWord(0x607A, 0x00, (UInt32)wPosition2);//change target position 2

                        wMemPos2 = wPosition2;

                        msg.WriteSdoWord(0x2120, 0x00, 0x01);

                        // Marks the leg to position 2 as under way, blocking the position 1
                        // trigger until SetMotion switches back.
                        isInPos2 = true;
                        isInPos1 = false;

                        DbugNum1++;
                    }
                    
                }
                else if (bStartPos2 == true)
                {
                    // Same dwell rule for the return leg.
                    if (dwell_cnt > dwell_time)
                    {
                        dwell_cnt = 0;

                        msg.WriteSdoWord(0x2120, 0x00, 0x00);

                        // Position 1 is re-sent from the current field, so edits to position 1
                        // also take effect on the next return.
                        msg.WriteSdoDWord(0x607A, 0x00, (UInt32)wPosition1); //change target position 1

                        wMemPos1 = wPosition1;

                        msg.WriteSdoWord(0x2120, 0x00, 0x01);

                        DbugNum2++;

                        // Reversing the guards allows the position 1 trigger again and blocks this
                        // one, so the cycle alternates for as long as repeat stays active.
                        isInPos2 = false;
                        isInPos1 = true;
                    }
                }
            }
        }

        // yield process
        private void Yield(long ticks)
        {
            // Waits for the given number of DateTime ticks (100 ns each) while pushing empty work
            // onto the dispatcher at background priority, so queued UI work runs during the wait.
            DateTime now;
            long stopticks;
            now = DateTime.Now;
            now = now.AddTicks(ticks);
            stopticks = now.Ticks;

            // Busy-waits: the loop keeps the calling thread occupied until the deadline passes.
            while (DateTime.Now.Ticks < stopticks)
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                    new System.Windows.Threading.DispatcherOperationCallback(delegate
                    {
                        return null;
                    }), null);
            }
        }

        #region Functions interface IPanel


        /// <summary>
        /// Protocol object of this panel, which holds the send and receive queues and builds the
        /// object read and write requests.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Drive family set by SetDriveFamily; EnterPanel treats 4 as the two-axis case and 2 as a
        /// family without modulo.
        /// </summary>
        UInt16 nDrvFamily = 0;
        /// <summary>
        /// Axis offset removed from reply indices; it is 0 except for drive family 4.
        /// </summary>
        UInt16 IdxOffset = 0;

        /*----------------------------------------------*/
        public FRAMEUSB DeQueueData()
        {
            // Passes through to the protocol object, which holds the queued frames.
            return msg.DeQueueData();
        }

        /*----------------------------------------------*/
        public void AddtoQueue(FRAMEUSB fr)
        {
            // Hands the frame to the protocol object and then drains the receive queue at once, so
            // replies are handled on the thread that calls this method.
            msg.AddtoQueue(fr);

            UpdateChartData();
        }

        /*----------------------------------------------*/
        public int GetNumberSendFrame()
        {
            // Gives the count reported by the protocol object.
            return msg.GetNumberSendFrame();
        }

        /*----------------------------------------------*/
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index, length and data fields are byte-swapped by the protocol helpers before use.
            UInt16 Idx = msg.SWAP16(frame.sd.Index);
            byte SubIdx = (byte)frame.sd.SubIndex;
            UInt16 nBytes = msg.SWAP16(frame.sd.NumberofBytes);

            // Removes the axis offset: with offset 0x0800, a reply for 0x6864 is handled as
            // 0x6064.
            Idx &= ((UInt16)(~IdxOffset));   // For GaN

            // Only frames with ProtocolCtrl 0 are decoded; any other value is ignored.
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch (Idx)
                {
                    case 0x607A:
                        break;
                    case 0x6081:
                        // Deceleration and speed values are shown as unsigned 32-bit numbers.
                        txtProfileVel.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x6083:
                        txtProfAcc.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x6084:
                        txtProfDec.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x6085:
                        txtStopDec.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x6064:
                        // Actual position is decoded as a signed value so negative positions
                        // display and compare correctly in SetMotion.
                        diActualposition = msg.SWAPI32(frame.sd.DataInt32);
                        txtPosActualValue.Text = Convert.ToString(diActualposition);
                        break;
                    case 0x6040:      // 0x6040
                        {
                            bool temp;

                            // POS Relative
                            temp = ((msg.SWAP16(frame.sd.DataWord) & 0x40) == 0x40);
                            // Setting IsChecked to a different value raises chkRelative's Checked
                            // or Unchecked handler, which writes the control word again.
                            if (temp == true)
                            {
                                chkRelative.IsChecked = true;
                            }
                            else
                            {
                                chkRelative.IsChecked = false;
                            }
                        }
                        break;

                    case 0x6041:       // 0x6041
                        {
                            UInt16 status;

                            status = msg.SWAP16(frame.sd.DataWord);

                            if (((status & 0x400) >> 10) == 0x01)   // Target Position attained/Pos injection
                            {
                                txtSignalInPosition.Background = System.Windows.Media.Brushes.LightGreen;
                                // Also enables the set-position button only while the drive
                                // reports target reached.
                                bINPOS = true;
                                btSetActualPosition.IsEnabled = true;
                            }
                            else
                            {
                                txtSignalInPosition.Background = System.Windows.Media.Brushes.LightGray;
                                bINPOS = false;
                                btSetActualPosition.IsEnabled = false;
                            }
                            break;
                        }
                    case 0x240B:        // 0x240B, 0x00
                        // The drive value becomes the list index, which assumes the list holds an
                        // item for every value the drive can return.
                        cbxModulo.SelectedIndex = Convert.ToInt32(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x240C:         // 0x240C, 0x00
                        // Unlike the other 32-bit values, the modulo factor is shown as a signed
                        // number.
                        txtModFactor.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;

                    case 0x6067:      // 0x6067
                        txtPosWindow.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        // Stored for SetMotion's arrival test as well as displayed.
                        diWindowPos = msg.SWAP32(frame.sd.DataDWord);
                        break;

                    case 0x6068:      // 0x6068
                        txtPosTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x607C:
                        // Only kept for ExitPanel; the homing objects are not shown on this panel.
                        bk_HomeOffset = msg.SWAPI32(frame.sd.DataInt32);
                        break;
                    case 0x6098:
                        bk_HomingMode = frame.sd.DataSByte;
                        break;
                    case 0x6061:
                        break;
                    default:
                        break;
                }
            }
        }

        /*----------------------------------------------*/
        public void StopCommandAndHidePanel()
        {
        }

        /*----------------------------------------------*/
        public void ShowCmdPanel()
        {
            // Re-reads all listed objects so the controls reflect the drive's current values.
            ReadParameters();
        }

        /*----------------------------------------------*/
        public void UpdateChartData()
        {
            int i;
            // Holds the protocol lock while draining, so the receive queue is not changed by
            // another thread during the loop. The count is taken once, so every frame queued at
            // entry is handled.
            lock (msg.lockObj)  // For multithread issue
            {
                for (i = msg.queueRcvReq.nCount(); i > 0; i--)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /*----------------------------------------------*/
        public void EnterPanel()
        {
            // For GaN
            IdxOffset = 0;

            // For family 4, each axis uses its own index block 0x0800 apart: axis 0 adds 0, and
            // axis 1 adds 0x0800.
            if (nDrvFamily == 4) // For GaN
            {
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * 0x0800);

                lblAxis.Visibility = System.Windows.Visibility.Visible;

                // Only axes 0 and 1 get a label text; any other axis keeps the label's previous
                // content.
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
                lblAxis.Visibility = System.Windows.Visibility.Hidden;
            }
            
            // Family 2 has the modulo checkbox disabled.
            if (nDrvFamily == 2)
                chkEnableModulo.IsEnabled = false;

            // Entry resets the repeat cycle with both leg guards set, so nothing moves until Move
            // is pressed.
            isActive = true;
            isInPos1 = true;
            isInPos2 = true;
            bStartMotion = false;
            chkRepeatPosAuto.IsChecked = false;
            isRepeat = false;
            // Parameters are requested before polling starts, so the position window and homing
            // backups are asked for on entry.
            ReadParameters();
            EnableTimer();
        }

        /*----------------------------------------------*/
        public void ExitPanel()
        {
            // Restores the homing method and offset read on entry, undoing any change made by
            // btSetActualPosition_Click.
            msg.WriteSdoByte(0x6098, 0x00, (byte)bk_HomingMode);      // RESTORE HOMING METHOD
            msg.WriteSdoDWord(0x607C, 0x00, (UInt32)bk_HomeOffset);     

            // Resetting the cycle state before the servo-off write means a pending tick will not
            // start another leg.
            isActive = false;
            isInPos1 = true;
            isInPos2 = true;
            bStartMotion = false;
            chkRepeatPosAuto.IsChecked = false;
            isRepeat = false;
            ServoOff();
            DisableTimer();
        }

        /*----------------------------------------------*/
        public bool isPanelActive()
        {
            // True between EnterPanel and ExitPanel.
            return isActive;
        }

        /*----------------------------------------------*/
        public bool isObjectListed(UInt16 index)
        {
            // Removes the axis offset as CheckFrameUsb does, then checks for the index in the list
            // of 16 objects.
            index &= ((UInt16)(~IdxOffset));

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        /*----------------------------------------------*/
        public void ClearQueue()
        {
            // Empties all queues of this panel's protocol object.
            msg.ClearAllQueue();        // Temp for timing error
        }

        /*----------------------------------------------*/
        public void SetDriveFamily(UInt16 drvType)
        {
            // Takes effect on the next EnterPanel, which derives the index offset from it.
            nDrvFamily = drvType;
        }
        #endregion

        /*----------------------------------------------*/
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all on focus lets typing replace the whole value.
            TextBox txtBox = sender as TextBox;
            txtBox.SelectAll();
            txtBox.Focus();
        }

        /*----------------------------------------------*/
        private void txtTargetPos2_KeyDown(object sender, KeyEventArgs e)
        {
            global::Utility.ModifyRegistry.ModifyRegistry MyReg = new global::Utility.ModifyRegistry.ModifyRegistry();
            MyReg.SubKey = MyReg.SubKey + "\\Setup";

            if (txtTargetPos2.IsChanged() == true)
            {
                // Position 2 is only stored locally and in the registry; SetMotion sends it to the
                // drive when the cycle moves toward it.
                wPosition2 = Convert.ToInt32(txtTargetPos2.oprVal.DATA32S);

                MyReg.Write("Pos2ForPTP", txtTargetPos2.tb.Text);
            }
        }

        /*----------------------------------------------*/
        static DateTime Delay(int MS)
        {
            // Waits for MS milliseconds while letting Windows Forms process pending messages, then
            // returns the time at which it finished.
            DateTime ThisMoment = DateTime.Now;

            TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);

            DateTime AfterWards = ThisMoment.Add(duration);

            // The loop ends only once the current time passes the deadline, so the wait is at
            // least MS milliseconds.
            while (AfterWards >= ThisMoment)
            {
                // Processing messages keeps the window responsive during the wait, and it also
                // lets other handlers run in the middle of the caller's sequence.
                System.Windows.Forms.Application.DoEvents();

                ThisMoment = DateTime.Now;
            }
            return DateTime.Now;
        }

        /*----------------------------------------------*/
        private void btSetActualPosition_Click(object sender, RoutedEventArgs e)
        {
            // Move stays disabled for the whole sequence, so a move cannot be started while the
            // drive is homing.
            btMove.IsEnabled = false;

            // Homing method 35 takes the current position as the reference point.
            msg.WriteSdoByte(0x6098, 0x00, 35);
            //homing method = 35(the current position is set to the zero point)

            int temp;
            // If the text is not a valid int, TryParse leaves temp at 0, so a zero offset is
            // written.
            bool blParseSucceeded = int.TryParse(txtActualPosition.tb.Text, out temp);

            // The offset is sent as its 32-bit pattern: for text 1500 the drive gets 1500.
            msg.WriteSdoDWord(0x607C, 0x00, (UInt32)temp);

            // The step from 0 to 8 on object 0x2120 starts the homing run, unlike the 0 to 1 step
            // that starts a move.
            msg.WriteSdoWord(0x2120, 0x00, 0x00);
            msg.WriteSdoWord(0x2120, 0x00, 0x08);

            // Gives the homing run 500 ms before the mode is switched back.
            Delay(500);               

            // Returns the drive to mode 1 so Move works again afterwards.
            msg.WriteSdoByte(0x6060, 0x00, 0x1);    // Mode of operation

            btMove.IsEnabled = true;
        }

        /*----------------------------------------------*/
        private void btJogNeg_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The jog step takes the confirmed profile velocity as its distance, negated for this
            // direction: a velocity of 2000 makes the target -2000.
            int iTargetPos = -Convert.ToInt32(txtProfileVel.sTextConfirmed);

            // The step is written as the target position; the jog timer then sends it as repeated
            // relative moves every 250 ms.
            msg.WriteSdoSDWord(txtTargetPos.Index, txtTargetPos.SubIdx, iTargetPos);
            
            // Turning the timer on starts the repeated steps; the red text marks the active
            // direction.
            timerJog.Enabled = true;                                         
            btJogNeg.Foreground = System.Windows.Media.Brushes.Red;
            btJogPos.Foreground = System.Windows.Media.Brushes.Black;
        }

        private void btJogNeg_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The timer is stopped before the stop pair is sent, so no further step follows it.
            timerJog.Enabled = false;                                     
            // The same 0x1008 then 0x1000 pair as the Stop button.
            msg.WriteSdoWord(0x211F, 0x00, 0x1008);
            msg.WriteSdoWord(0x211F, 0x00, 0x1000);   //enable command
            btJogNeg.Foreground = System.Windows.Media.Brushes.Black;
            btJogPos.Foreground = System.Windows.Media.Brushes.Black;
        }

        private void btJogPos_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same as the negative jog, using the positive profile velocity as the step size.
            int iTargetPos = Convert.ToInt32(txtProfileVel.sTextConfirmed);

            msg.WriteSdoSDWord(txtTargetPos.Index, txtTargetPos.SubIdx, iTargetPos);

            timerJog.Enabled = true;                                            
            btJogNeg.Foreground = System.Windows.Media.Brushes.Black;
            btJogPos.Foreground = System.Windows.Media.Brushes.Red;
        }

        private void btJogPos_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the positive jog stops it exactly as releasing the negative jog does.
            timerJog.Enabled = false;                                                
            msg.WriteSdoWord(0x211F, 0x00, 0x1008);
            msg.WriteSdoWord(0x211F, 0x00, 0x1000);   //enable command
            btJogNeg.Foreground = System.Windows.Media.Brushes.Black;
            btJogPos.Foreground = System.Windows.Media.Brushes.Black;
        }
    }
}
