/*
 * Shows a drive's status bits as coloured labels and its current alarm text by polling two status
 * objects through the BaseProtocol layer held in msg. While the panel is entered, a one-second
 * timer queues reads of objects 0x2121 and 0x2122. For drive families 3 and up, the timer also
 * writes the clock to 0x2410 and 0x2411 once every 64 ticks. Replies arrive through AddtoQueue,
 * which hands the frame to msg and then drains msg's receive queue into CheckFrameUsb under
 * msg.lockObj. A set alarm bit in 0x2121 triggers a read of 0x2702 subindex 1, whose text reply
 * fills the alarm label. IdxOffset, set in EnterPanel, is masked off incoming indexes so that a
 * per-axis object range maps back to the base indexes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.Timers;



namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelStatusBar.xaml
    /// </summary>
    public partial class PanelStatusBar : UserControl, IPanel
    {
        private enum CommandCodeAllarm : UInt16
        {
            ALRM = 0x3
        }
        private enum CommandArgAllarm : UInt16
        {
            RESET = 0x01
        }
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);
        /// <summary>
        /// Describes one object to read by index, subindex and byte length; ReadParameters and the
        /// alarm read use only Index and SubIdx.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }


        /// <summary>
        /// Entries 0 and 1 are polled by ReadParameters, entry 2 is read only when the alarm bit is
        /// set, and isObjectListed matches against all three.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[3];
        private bool isActive;
        private string AlarmCode;
        private string MsgAlm;
        /// <summary>
        /// Mirrors bit 15 of the last 0x2122 reply, so code outside the panel can see whether the
        /// drive was last reported enabled.
        /// </summary>
        public bool Drive_Enabled_flag;

        private UInt32[] ValueDigitalSetting = new UInt32[(int)16];
        private BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Set by SetDriveFamily; family 4 turns on the per-axis index offset in EnterPanel, and
        /// families from 3 up get the periodic clock writes.
        /// </summary>
        private UInt16 nDrvFamily = 0;


        private bool isAlarmIssued = false;
        /// <summary>
        /// True while the last 0x2121 reply had its alarm bit set; a 0x2702 reply updates the alarm
        /// text only while this holds.
        /// </summary>
        private bool ResetAlmIsEnabled = false;
        /// <summary>
        /// UInt16 wraps at 65536, which is a multiple of 64, so the one-in-64 clock cadence holds
        /// across the wrap.
        /// </summary>
        private UInt16 rd_cnt = 0;

        private IPanel[] pPanel = new IPanel[34];
        private PanelDataBaseModel pDB = new PanelDataBaseModel();
        /// <summary>
        /// Bits cleared from every incoming index before matching, so replies from an offset object
        /// range still hit the base cases.
        /// </summary>
        private UInt16 IdxOffset = 0;

        public PanelStatusBar()
        {
            InitializeComponent();
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2121;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2122;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2702;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0x01;
            
            // The timer starts disabled and runs only between EnterPanel and ExitPanel;
            // System.Timers.Timer raises Elapsed on a thread-pool thread.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            timerReadPos.Enabled = false;
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Polls only while fewer than five requests wait to be sent, so a slow link does not
            // pile up a new pair of reads every second.
            if(msg.queueSendReq.nCount() < 5)
                ReadParameters();
            // Post-increment makes the first tick (rd_cnt 0) send, then every 64th tick, which is
            // about once per 64 seconds at the 1000 ms interval.
            if (nDrvFamily >= 3 && (rd_cnt++ & 0x3f) == 0)
            {
                // The literal zeros pad each half to eight characters, and each half is parsed as
                // hex so every decimal digit lands in its own nibble: 13:45:30 gives "00134530",
                // so Dat1 = 0x00134530.
                string Dat = System.DateTime.Now.ToString("00yyMMdd00HHmmss");
                UInt32 Dat1 = UInt32.Parse(Dat.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
                UInt32 Dat0 = UInt32.Parse(Dat.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
                // The time-of-day word goes to 0x2410 and the year-month-day word to 0x2411.
                msg.WriteSdoDWord((UInt16)0x2410, 0, Dat1);
                msg.WriteSdoDWord((UInt16)0x2411, 0, Dat0);

            }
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
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Each queued frame makes UpdateChartData process every reply waiting in msg's receive
        /// queue, not only this one.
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
        /// Any positive value lights the receive LED green; zero or a negative value turns it dim
        /// gray.
        /// </summary>
        public void SetLedRcv(int val)
        {
            if (val > 0)
            {
                sigLed.Fill = Brushes.LimeGreen;
            }
            else
                sigLed.Fill = Brushes.DimGray;
        }

        unsafe public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 objIdx = msg.SWAP16(frame.sd.Index);

            byte subIdx = frame.sd.SubIndex;
            UInt16 noBytes = msg.SWAP16(frame.sd.NumberofBytes);

            // With IdxOffset 0x0800, a reply for 0x2921 becomes 0x2121 and hits the first case;
            // with offset zero the mask leaves the index unchanged.
            objIdx &= (UInt16)(~IdxOffset);

            // Only frames whose ProtocolCtrl is zero are decoded; any other frame passes through
            // with no effect on the labels.
            if (frame.sd.ProtocolCtrl == 0)
            {
                UInt32 Tempp;
                UInt32 statcode;
                int i;
                
                switch (objIdx)
                {
                    
                    // 8481 is 0x2121: bits 0 to 10 each drive one indicator, red when set and gray
                    // when clear, so a word of 0x0005 lights only BRK and RDY.
                    case 8481:
                        statcode = msg.SWAP16(frame.sd.DataWord);

                        Tempp = (statcode) & 0x00000001;
                        if (Tempp == 1) //Brake
                        {
                            lbBRK.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbBRK.Foreground = Brushes.Gray;
                        }

                        Tempp = (statcode & 0x00000002) >> 1;
                        // While the bit stays set, every 0x2121 reply requests 0x2702 subindex 1
                        // again, so the alarm text refreshes on each poll.
                        if (Tempp == 1) //Alarm
                        {
                            ResetAlmIsEnabled = true;
                            bool isReqg = false;
                            msg.ReadSdoWord(vectData[2].Index, vectData[2].SubIdx);
                        }
                        else
                        {
                            // Clearing ResetAlmIsEnabled here also stops a late 0x2702 reply from
                            // putting old alarm text back on the label.
                            isAlarmIssued = false;
                            lbAlarm.Content  = "";
                            ResetAlmIsEnabled = false;
                        }

                        Tempp = (statcode & 0x00000004) >> 2;
                        if (Tempp == 1) //RDY
                        {
                            lbRDY.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbRDY.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000008) >> 3;
                        if (Tempp == 1) //ZSPD
                        {
                            lbZSPD.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbZSPD.Foreground = Brushes.Gray;
                        }

                        Tempp = (statcode & 0x00000010) >> 4;
                        if (Tempp == 1) //INPOS1
                        {
                            lbINPOS1.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbINPOS1.Foreground = Brushes.Gray;
                        }
                        
                        Tempp = (statcode & 0x00000020) >> 5;
                        if (Tempp == 1) //TRQ
                        {
                            lbTLMT.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbTLMT.Foreground = Brushes.Gray;
                        }
                        
                        Tempp = (statcode & 0x00000040) >> 6;
                        if (Tempp == 1) //VLMT
                        {
                            lbVLMT.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbVLMT.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000080) >> 7;
                        if (Tempp == 1) //INSPD
                        {
                            lbINSPD.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbINSPD.Foreground = Brushes.Gray;
                        }

                        Tempp = (statcode & 0x00000100) >> 8;
                        if (Tempp == 1) //WARN
                        {
                            lbWARN.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbWARN.Foreground = Brushes.Gray;
                        }
                        
                        Tempp = (statcode & 0x00000200) >> 9;
                        if (Tempp == 1) //TGON
                        {
                            lbTGON.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbTGON.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000400) >> 10;
                       
                        if (Tempp == 1) //INPOS2
                        {
                            lbINPOS2.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbINPOS2.Foreground = Brushes.Gray;
                        }
                        
                        break;
                    // 8482 is 0x2122: bits 0 to 7 drive ORG, EOS and IOUT0 to IOUT5, bits 8 to 14
                    // are not shown, and bit 15 is the drive-enabled state.
                    case 8482:
                        statcode = msg.SWAP16(frame.sd.DataWord);

                        Tempp = (statcode) & 0x00000001;
                        if (Tempp == 1) //ORG
                        {
                            lbORG.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbORG.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000002) >> 1;
                        if (Tempp == 1) //EOS
                        {
                            lbEOS.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbEOS.Foreground = Brushes.Gray;
                        }

                        Tempp = (statcode & 0x00000004) >> 2;
                        if (Tempp == 1) //IOUT0
                        {
                            lbIOUT0.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbIOUT0.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000008) >> 3;
                        if (Tempp == 1) //IOUT1
                        {
                            lbIOUT1.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbIOUT1.Foreground = Brushes.Gray;
                        }

                        Tempp = (statcode & 0x00000010) >> 4;
                        if (Tempp == 1) //IOUT2
                        {
                            lbIOUT2.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbIOUT2.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000020) >> 5;
                        if (Tempp == 1) //IOUT3
                        {
                            lbIOUT3.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbIOUT3.Foreground = Brushes.Gray;
                        }

                        Tempp = (statcode & 0x00000040) >> 6;
                        if (Tempp == 1) //IOUT4
                        {
                            lbIOUT4.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbIOUT4.Foreground = Brushes.Gray;
                        }
                        Tempp = (statcode & 0x00000080) >> 7;
                        if (Tempp == 1) //IOUT5
                        {
                            lbIOUT5.Foreground = Brushes.Red;
                        }
                        else
                        {
                            lbIOUT5.Foreground = Brushes.Gray;
                        }

                        // Bit 15 sets both the public flag and the label text, so the flag and the
                        // display always agree after a 0x2122 reply.
                        Tempp = (statcode & 0x00008000) >> 15;
                        if (Tempp == 1) //PWM
                        {
                            Drive_Enabled_flag = true;
                            lbPWM.Content = "Drive Enabled";
                            lbPWM.Foreground = Brushes.Red;
                        }
                        else
                        {
                            Drive_Enabled_flag = false;
                            lbPWM.Content = "Drive Disabled";
                            lbPWM.Foreground = Brushes.Gray;
                        }
                        break;
                    case 0x2702:
                        isAlarmIssued = true;
                        if (ResetAlmIsEnabled)
                        {
                            // A reply for any other subindex leaves AlarmCode as it was, and the
                            // label below shows that earlier value.
                            if (subIdx == 0x01)
                            {
                                MsgAlm = "";
                                // Copies noBytes bytes as one character each and keeps only
                                // letters, digits, punctuation and whitespace, so control
                                // characters and symbols such as '+' or '$' are dropped.
                                for (i = 0; i < noBytes; i++)
                                {
                                    char ch = Convert.ToChar(frame.sd.Data[i]);
                                    if(Char.IsLetterOrDigit(ch) || Char.IsPunctuation(ch) || Char.IsWhiteSpace(ch))
                                        MsgAlm += (char)(frame.sd.Data[i]);
                                }
                                // A message containing "No err" anywhere counts as no alarm and
                                // blanks the label.
                                if(MsgAlm.Contains("No err"))
                                {
                                    AlarmCode = "";
                                }
                                else 
                                {
                                    AlarmCode = MsgAlm;
                                }
                            }
                        }
                        else
                        {
                            // When the last status word had no alarm bit, the reply is ignored and
                            // the label is blanked.
                            AlarmCode = "";
                        }
                        lbAlarm.Content = AlarmCode;
                        break;
                    


                }
                    
            }
        }
        /// <summary>
        /// Shows Code in red when Alm is true and in green otherwise, blanks the alarm text and
        /// turns every indicator gray; Drive_Enabled_flag and the lbPWM text stay as they were
        /// until the next 0x2122 reply.
        /// </summary>
        public void SetStatus(string Code, bool Alm)
        {
            lbStatus.Content = Code;
            if (Alm)
                lbStatus.Foreground = Brushes.Red;
            else
                lbStatus.Foreground = Brushes.Green;
            lbAlarm.Content = "";

            lbPWM.Foreground = Brushes.Gray;
            lbBRK.Foreground = Brushes.Gray;
            lbRDY.Foreground = Brushes.Gray;
            lbZSPD.Foreground = Brushes.Gray;
            lbWARN.Foreground = Brushes.Gray;
            lbINPOS1.Foreground = Brushes.Gray;
            lbTLMT.Foreground = Brushes.Gray;
            lbVLMT.Foreground = Brushes.Gray;
            lbINSPD.Foreground = Brushes.Gray;
            lbTGON.Foreground = Brushes.Gray;
            lbINPOS2.Foreground = Brushes.Gray;
            lbORG.Foreground = Brushes.Gray;
            lbEOS.Foreground = Brushes.Gray;
            lbIOUT0.Foreground = Brushes.Gray;
            lbIOUT1.Foreground = Brushes.Gray;
            lbIOUT2.Foreground = Brushes.Gray;
            lbIOUT3.Foreground = Brushes.Gray;
            lbIOUT4.Foreground = Brushes.Gray;
            lbIOUT5.Foreground = Brushes.Gray;

            lbPWM.Foreground = Brushes.Gray;

        }

        /// <summary>
        /// Queues reads for the first two vectData entries only; their replies come back later
        /// through AddtoQueue and CheckFrameUsb.
        /// </summary>
        private void ReadParameters()
        {
            
                for (int i = 0; i < 2; i++)
                {
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                }

        }
        public void StopCommandAndHidePanel()
        {
        }
        /// <summary>
        /// Performs a single read of both status objects without starting the timer.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// The count is taken once before the loop, so frames queued during the drain wait for the
        /// next call; holding msg.lockObj keeps the drain exclusive with other code that takes the
        /// same lock.
        /// </summary>
        public void UpdateChartData()
        {
            int i;
            lock (msg.lockObj)
            {
                for (i = msg.queueRcvReq.nCount(); i > 0; i--)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }
        public void EnterPanel()
        {
            IdxOffset = 0;
            // SetDriveFamily must be called before this for family 4 to get its offset; for
            // example, nGemnAxis 2 gives an offset of 0x1000. The offset is set before the first
            // read so that the replies are masked correctly.
            if (nDrvFamily == 4) IdxOffset = (UInt16)(MainWindow.nGemnAxis * 0x0800);
            isActive = true;
            ReadParameters();
            EnableTimer();
        }
        /// <summary>
        /// Stops polling only; frames handed to AddtoQueue afterwards are still decoded and still
        /// update the labels.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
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
        /// Applies the same offset mask as CheckFrameUsb, so 0x2921 counts as listed when the
        /// offset is 0x0800; 0x2702 matches as well as the two polled objects.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            index &= (UInt16)(~IdxOffset);
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The offset takes effect at the next EnterPanel, while OnTimedEvent checks the family on
        /// every tick for the clock writes.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
    }
}
