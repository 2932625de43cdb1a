/*
 * Lets the user set up and run homing on a drive through SDO reads and writes queued on one
 * BaseProtocol instance, msg. Entering the panel writes mode value 0x06 to object 0x6060, queues a
 * read of every entry in vectData and starts a one-second timer that polls status objects whenever
 * the send queue is empty. Replies arrive through AddtoQueue, are drained under msg.lockObj by
 * UpdateChartData and dispatched by object index in CheckFrameUsb, which fills the text boxes and
 * lights the signal indicators. Edits in the parameter boxes, the method combo and the behaviour
 * checkbox each write one object back, and the Enable, Start, Stop and Disable buttons write fixed
 * command words.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for panelHoming.xaml
    /// </summary>
    ///
    public partial class PanelHoming : System.Windows.Controls.UserControl, SelsaVan.IPanel
    {
        /// <summary>
        /// Set true by EnterPanel and false by ExitPanel; isPanelActive reports it.
        /// </summary>
        bool isActive;
        /// <summary>
        /// Drives OnTimedEvent once a second while the panel is entered. System.Timers.Timer raises
        /// Elapsed on a thread-pool thread, not the UI thread; OnTimedEvent only queues reads, and
        /// the controls are updated later from the replies.
        /// </summary>
        private System.Timers.Timer timerReadPos = new System.Timers.Timer(1000.0);

        /// <summary>
        /// Bounds passed to SetRangeDWord for the two homing speeds and the acceleration: 0 up to
        /// 0x40000000 (1,073,741,824).
        /// </summary>
        const UInt32 MAXHOMESPEEDACC = 0x40000000;
        const UInt32 MINHOMESPEEDACC = 0x00000000;
        /// <summary>
        /// Full signed 32-bit range for the home offset; the unchecked cast turns 0x80000000 into
        /// int.MinValue (-2,147,483,648). MAXHOMEOFFSET is also the stop deceleration's upper bound
        /// after a cast to UInt32.
        /// </summary>
        const int MAXHOMEOFFSET = 0x7FFFFFFF;
        const int MINHOMEOFFSET = unchecked((int)0x80000000);
        /// <summary>
        /// Word ranges for the torque limit box (0 to 2000) and the time limit box (0 to 1000).
        /// </summary>
        const ushort MAXTORQUELIMIT = 2000;
        const ushort MINTORQUELIMIT = 0;
        const ushort MAXTIMEVALUE = 1000;
        const ushort MINTIMEVALUE = 0;

        /// <summary>
        /// Copied from ParserFile.Culture once in the constructor. SetHomingDescription picks its
        /// text by this value and falls back to English for anything other than en-US, ko-KR or
        /// zh-CN.
        /// </summary>
        string Culture;

        /// <summary>
        /// One readable object. Index and SubIdx address it. Lenght is its width in bytes and
        /// decides whether ReadParameters queues a byte, word or double-word read.
        /// </summary>
        struct _OBJECT_TUNINNG_ 
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        /// <summary>
        /// The 17 objects this panel reads and claims in isObjectListed. They are filled in the
        /// constructor. Their order matters to OnTimedEvent, which picks entries by position.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[17];

        /// <summary>
        /// Owns the send and receive queues for this panel; every read, write and reply passes
        /// through it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Set by SetDriveFamily. With 0x04, EnterPanel computes a per-axis index offset. With 0,
        /// EnterPanel disables the homing behaviour checkbox.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Bit mask cleared from incoming object indices so replies for a second axis match the
        /// base indices. It is 0 unless the family is 0x04.
        /// </summary>
        ushort IdxOffset = 0;

        public PanelHoming()
        {
            InitializeComponent();
            // The timer starts disabled; EnterPanel enables it.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            timerReadPos.Enabled = false;

            Culture = ParserFile.Culture;
            // cbxS1 is not loaded yet during construction, so cbxS1_SelectionChanged returns early
            // and no method is written to the drive here.
            cbxS1.SelectedIndex = 0;

            // Entries 0 to 5 are only read: they have no edit box and no range.
            vectData[0].Index = 0x6064;
            vectData[0].SubIdx = 0x00;
            vectData[0].Lenght = 0x04;

            vectData[1].Index = 0x6061;
            vectData[1].SubIdx = 0x00;
            vectData[1].Lenght = 0x01;

            vectData[2].Index = 0x6060;
            vectData[2].SubIdx = 0x00;
            vectData[2].Lenght = 0x01;

            vectData[3].Index = 0x6041;
            vectData[3].SubIdx = 0x00;
            vectData[3].Lenght = 0x02;


            vectData[4].Index = 0x60FD;
            vectData[4].SubIdx = 0x00;
            vectData[4].Lenght = 0x04;

            vectData[5].Index = 0x6098;
            vectData[5].SubIdx = 0x00;
            vectData[5].Lenght = 0x01;

            vectData[6].Index = 0x6099;
            vectData[6].SubIdx = 0x01;
            vectData[6].Lenght = 0x04;
            // SetRangeDWord binds the box to the same index and subindex as the table entry, and
            // its KeyDown handler later writes to txtSetSpeedxSwitch.Index and SubIdx. The two
            // 0x6099 entries differ only by subindex, 1 and 2.
            txtSetSpeedxSwitch.SetRangeDWord(vectData[6].Index, vectData[6].SubIdx, MINHOMESPEEDACC, MAXHOMESPEEDACC);

            vectData[7].Index = 0x6099;
            vectData[7].SubIdx = 0x02;
            vectData[7].Lenght = 0x04;
            txtSetSpeedxZero.SetRangeDWord(vectData[7].Index, vectData[7].SubIdx, MINHOMESPEEDACC, MAXHOMESPEEDACC);

            vectData[8].Index = 0x609A;
            vectData[8].SubIdx = 0x00;
            vectData[8].Lenght = 0x04;
            txtSetAcc.SetRangeDWord(vectData[8].Index, vectData[8].SubIdx, MINHOMESPEEDACC, MAXHOMESPEEDACC);

            vectData[9].Index = 0x607C;
            vectData[9].SubIdx = 0x00;
            vectData[9].Lenght = 0x04;
            // The home offset is the only signed box, so it uses SetRangeSDWord and its KeyDown
            // handler writes DATA32S.
            txtSetHomeOffset.SetRangeSDWord(vectData[9].Index, vectData[9].SubIdx, MINHOMEOFFSET, MAXHOMEOFFSET);

            vectData[10].Index = 0x2409;
            vectData[10].SubIdx = 0x00;
            vectData[10].Lenght = 0x02;
            txtSetTorqueLimit.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, MINTORQUELIMIT, MAXTORQUELIMIT);

            vectData[11].Index = 0x240A;
            vectData[11].SubIdx = 0x00;
            vectData[11].Lenght = 0x02;
            txtSetTimeLimit.SetRangeWord(vectData[11].Index, vectData[11].SubIdx, MINTIMEVALUE, MAXTIMEVALUE);

            // Entries 12 to 16 have no edit box. The timer polls 12, 13 and 14, and CheckFrameUsb
            // turns 12 and 13 into indicator colours and ignores 14 (0x211F).
            vectData[12].Index = 0x2122;
            vectData[12].SubIdx = 0x00;
            vectData[12].Lenght = 0x02;

            vectData[13].Index = 0x2121;
            vectData[13].SubIdx = 0x00;
            vectData[13].Lenght = 0x02;

            vectData[14].Index = 0x211F;
            vectData[14].SubIdx = 0x00;
            vectData[14].Lenght = 0x02;

            vectData[15].Index = 0x6085;
            vectData[15].SubIdx = 0x00;
            vectData[15].Lenght = 0x04;
            // The stop deceleration box uses MINHOMESPEEDACC as its lower bound and MAXHOMEOFFSET,
            // cast to UInt32 (0x7FFFFFFF), as its upper bound.
            txtSetStopDec.SetRangeDWord(vectData[15].Index, vectData[15].SubIdx, MINHOMESPEEDACC, (UInt32)MAXHOMEOFFSET);

            // 0x201E backs cbHomingBehaviour: a reply sets the checkbox, and the checkbox events
            // write 0 or 1 to it.
            vectData[16].Index = 0x201E;
            vectData[16].SubIdx = 0x00;
            vectData[16].Lenght = 0x02;

            //Defualt of HomingMode
            txtSetSpeedxSwitch.tb.Text = "50000";
            txtSetSpeedxZero.tb.Text = "50000";
            txtSetAcc.tb.Text = "50000";
            txtSetHomeOffset.tb.Text = "0";

            // Like the speed defaults above, these texts are shown only until the replies to
            // ReadParameters overwrite them in CheckFrameUsb.
            txtSetTorqueLimit.tb.Text = "1000";
            txtSetTimeLimit.tb.Text = "1000";

            // Start and Stop stay disabled until btEnable_Click turns them on; btDisable_Click
            // turns them off again.
            btStart.IsEnabled = false;
            btStop.IsEnabled = false;

            // Clears the selection so no method shows as chosen until the drive reports its 0x6098
            // value.
            cbxS1.SelectedIndex = -1;
        }


        /// <summary>
        /// Runs on a thread-pool thread each second while the timer is enabled. It queues seven
        /// status reads only when the send queue is empty, so timer reads are never added while
        /// earlier frames still wait. A tick that comes while ReadParameters' batch is still queued
        /// is skipped. Replies are handled in CheckFrameUsb like any other frame.
        /// </summary>
        void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            if (msg.queueSendReq.nCount() < 1)
            {
                msg.ReadSdoDWord(vectData[0].Index, vectData[0].SubIdx);
                msg.ReadSdoByte(vectData[1].Index, vectData[1].SubIdx);
                msg.ReadSdoWord(vectData[3].Index, vectData[3].SubIdx);
                msg.ReadSdoWord(vectData[4].Index, vectData[4].SubIdx);
                msg.ReadSdoWord(vectData[12].Index, vectData[12].SubIdx);
                msg.ReadSdoWord(vectData[13].Index, vectData[13].SubIdx);
                msg.ReadSdoWord(vectData[14].Index, vectData[14].SubIdx);
            }
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Writes 0x1008 and then 0x1000 to object 8479 (0x211F), the same object ServoOff clears.
        /// The second write leaves it at the value btEnable_Click writes.
        /// </summary>
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8479, 0, 0x1008);
            msg.WriteSdoWord(8479, 0, 0x1000);
        }

        /// <summary>
        /// Writes 0x06 to 24672 (0x6060, as SetOpHomeMode does), 0 to 8480 (0x2120) and 0x1000 to
        /// 8479 (0x211F). Start and Stop are enabled only after these three writes are queued.
        /// </summary>
        private void btEnable_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoByte(24672, 0, 0x06);
            msg.WriteSdoWord(8480, 0, 0x00);
            msg.WriteSdoWord(8479, 0, 0x1000);
            btStart.IsEnabled = true;
            btStop.IsEnabled = true;
        }

        /// <summary>
        /// Reverses btEnable_Click: it clears 0x211F and 0x2120 and disables Start and Stop. It
        /// then writes 0x02 to 9985 (0x2701) and 0 to 9984 (0x2700).
        /// </summary>
        private void btDisable_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8479, 0, 0x00);
            msg.WriteSdoWord(8480, 0, 0x00);
            btStart.IsEnabled = false;
            btStop.IsEnabled = false;
            msg.WriteSdoWord(9985, 0, 0x02);
            msg.WriteSdoWord(9984, 0, 0x00);
        }

        /// <summary>
        /// Writes 0 and then 0x08 to 8480 (0x2120). Clearing first means each press sends the
        /// 0-then-0x08 pair, even when 0x08 was the last value written.
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(8480, 0, 0x00);
            msg.WriteSdoWord(8480, 0, 0x08);
        }

        /// <summary>
        /// All seven KeyDown handlers follow one pattern. They write only when IsChanged() reports
        /// true, using the index, subindex and value held by the box itself, so the object written
        /// is whatever the SetRange call bound in the constructor. The write width matches that
        /// call: DWord boxes send DATA32 and the word boxes send DATA16.
        /// </summary>
        private void txtSetSpeedxSwitch_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetSpeedxSwitch.IsChanged())
            {
                msg.WriteSdoDWord(txtSetSpeedxSwitch.Index, txtSetSpeedxSwitch.SubIdx, txtSetSpeedxSwitch.oprVal.DATA32);
            }
        }

        private void txtSetSpeedxZero_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetSpeedxZero.IsChanged())
            {
                msg.WriteSdoDWord(txtSetSpeedxZero.Index, txtSetSpeedxZero.SubIdx, txtSetSpeedxZero.oprVal.DATA32);
            }
        }

        private void txtSetAcc_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetAcc.IsChanged())
            {
                msg.WriteSdoDWord(txtSetAcc.Index, txtSetAcc.SubIdx, txtSetAcc.oprVal.DATA32);
            }
        }

        /// <summary>
        /// The signed counterpart: DATA32S goes through WriteSdoSDWord.
        /// </summary>
        private void txtSetHomeOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetHomeOffset.IsChanged())
            {
                msg.WriteSdoSDWord(txtSetHomeOffset.Index, txtSetHomeOffset.SubIdx, txtSetHomeOffset.oprVal.DATA32S);
            }
        }

        private void txtSetStopDec_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetStopDec.IsChanged())
            {
                msg.WriteSdoDWord(txtSetStopDec.Index, txtSetStopDec.SubIdx, txtSetStopDec.oprVal.DATA32);
            }
        }

        private void txtSetTorqueLimit_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetTorqueLimit.IsChanged())
            {
                msg.WriteSdoWord(txtSetTorqueLimit.Index, txtSetTorqueLimit.SubIdx, txtSetTorqueLimit.oprVal.DATA16);
            }
        }

        private void txtSetTimeLimit_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtSetTimeLimit.IsChanged())
            {
                msg.WriteSdoWord(txtSetTimeLimit.Index, txtSetTimeLimit.SubIdx, txtSetTimeLimit.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Maps the combo position to a homing method number, updates the description and writes
        /// the number as one byte to 24728 (0x6098). A reply from that object selects the combo in
        /// CheckFrameUsb. For example, position 12 gives 33, written as 0x21, and position 17 gives
        /// -3, which the byte cast sends as 0xFD. A position outside 0 to 20, such as -1 after the
        /// selection is cleared, gives 0 and the Not Supported text.
        /// </summary>
        private void cbxS1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            sbyte index = 0;

            // Returns until the combo has loaded, so the constructor's SelectedIndex changes send
            // nothing.
            if (cbxS1.IsLoaded == false) return; 

            ComboBox cb = (ComboBox)sender;

            if (cb.SelectedIndex == 0)
            {
                index = (int)1;						//Method 01	-	Homing on the negative limit switch and index pulse
            }
            else if (cb.SelectedIndex == 1)
            {
                index = (int)2;						//Method 02	-	Homing on the positive limit switch and index pulse
            }

            else if (cb.SelectedIndex == 2)
            {
                index = (int)7;						//Method 07	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 3)
            {
                index = (int)8;						//Method 08	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 4)
            {
                index = (int)9;						//Method 09	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 5)				
            {
                index = (int)10;					//Method 10	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 6)				
            {
                index = (int)11;					//Method 11	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 7)				
            {
                index = (int)12;					//Method 12	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 8)				
            {
                index = (int)13;					//Method 13	-	Homing on the home switch and index pulse
            }
            else if (cb.SelectedIndex == 9)				
            {
                index = (int)14;					//Method 14	-	Homing on the home switch and index pulse
            }

            else if (cb.SelectedIndex == 10)			
            {
                index = (int)24;					//Method 24	-	Homing on the home switch
            }
            else if (cb.SelectedIndex == 11)			
            {
                index = (int)28;					//Method 28	-	Homing on the home switch
            }

            else if (cb.SelectedIndex == 12)			
            {
                index = (int)33;					//Method 33	-	Homing on the index pulse
            }
            else if (cb.SelectedIndex == 13)			
            {
                index = (int)34;					//Method 34	-	Homing on the index pulse
            }

           else if (cb.SelectedIndex == 14)				
                index = (int)35;					//Method 35	-	Current Position

            else if (cb.SelectedIndex == 15)				
                index = (int)-1;					//Method -1	-	Homing on the mechanical stop

            else if (cb.SelectedIndex == 16)				
                index = (int)-2;
 
           else if (cb.SelectedIndex == 17)				
                index = (int)-3;					//Method -3	-	Homing on the mechanical stop

            else if (cb.SelectedIndex == 18)				
                index = (int)-4;					//Method -4	-	Homing on the mechanical stop

            else if (cb.SelectedIndex == 19)			
                index = (int)-5;					//Method -5	-	Homing on the home switch

            else if (cb.SelectedIndex == 20)				
                index = (int)-6;

            else						
                index = (int)0;

            // Positions 15 to 18 are methods -1 to -4, the mechanical-stop methods by the code's
            // own comments, and only these enable the torque and time limit boxes. Positions 19
            // (-5) and 20 (-6) disable the boxes like every other position.
            if(cb.SelectedIndex >= 15 && cb.SelectedIndex <=18)
            {
                txtSetTorqueLimit.IsEnabled = true;
                txtSetTimeLimit.IsEnabled = true;
            }
            else
            {
                txtSetTorqueLimit.IsEnabled = false;
                txtSetTimeLimit.IsEnabled = false;
            }

            // This handler also runs when CheckFrameUsb sets SelectedIndex from a drive reply. In
            // that case the write below sends the value just read back to the drive.
            SetHomingDescription(index);
            msg.WriteSdoByte(24728,0, (byte)index);             
        }

        /// <summary>
        /// Chooses a figure and a text for a method number. The figure starts as home.png and is
        /// replaced for each known method. The text is chosen by Culture, and any culture other
        /// than the three listed gets the English text. An unknown number keeps home.png and shows
        /// Not Supported.
        /// </summary>
        private void SetHomingDescription(int index)
        {
            // Kept only for numbers not in the switch, for example 0 from an unmatched combo
            // position.
            Uri resourceUri = new Uri("pack://application:,,,/Images/home.png", UriKind.RelativeOrAbsolute);
            switch (index)
            {
                case 1://Method 01	-	Homing on the negative limit switch and index pulse:
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 1.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index after the negative limit switch(NOT) is reached."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하면서, (NOT)신호에 도달 후 CCW방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다." ; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CW)运转, 到达(NOT)信号后，转换为CCW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index after the negative limit switch(NOT) is reached."; break;
                    }
                    break;
                case 2:// Method 02	-	Homing on the positive limit switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 2.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index after the positive limit switch(POT) is reached."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, (POT)신호에 도달 후 CW방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, 到达(POT)信号后，转换为CW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index after the positive limit switch(POT) is reached."; break;
                    }
                    break;
                case 7:// Method 07	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 7.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of positive edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 ON이 되면 CW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 ON时转换为CW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of positive edge of home switch(HOME)."; break;
                    }
                    break;
                case 8://Method 08	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 8.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CCW index of positive edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 ON이 되면 CCW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 ON时转换为CCW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CCW index of positive edge of home switch(HOME)."; break;
                    }
                    break;
                case 9://Method 09	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 9.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of negative edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 OFF이 되면 CW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 OFF时转换为CW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of negative edge of home switch(HOME)."; break;
                    }
                    break;
                case 10://Method 10	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 10.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CCW index of negative edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하면서, HOME 스위치 OFF이 되면 CCW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关 OFF时转换为CCW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CCW index of negative edge of home switch(HOME)."; break;
                    }
                    break;
                case 11:// Method 11	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 11.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of positive edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하면서, HOME 스위치 ON이 되면 CCW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CW)运转, HOME 开关 ON时转换为CCW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of positive edge of home switch(HOME)."; break;
                    }
                    break;
                case 12://Method 12	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 12.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CW index of positive edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하면서, HOME 스위치 ON이 되면 CW 방향으로 전환하여 첫번째 인덱스 위치로 원점 운전합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CW)运转, HOME 开关 ON时转换为CW方向，并向第一Index位置原点运转."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CW index of positive edge of home switch(HOME)."; break;
                    }
                    break;
                case 13:// Method 13	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 13.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, Home 스위치(HOME)가 OFF되는 지점에서 CCW 방향으로 전환하여 첫번째 인덱스 지점이 HOME 위치가 됩니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, Home 开关(HOME)OFF的点， 转换为CCW方向，第一Index点将成为HOME位置."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative edge of home switch(HOME)."; break;
                    }
                    break;
                case 14:// Method 14	-	Homing on the home switch and index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 14.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative edge of home switch(HOME)."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, Home 스위치(HOME)가 OFF되는 지점에서 CCW방향으로 전환하여 첫번째 인덱스 지점이 HOME 위치가 됩니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, Home 开关(HOME)OFF的点，转换为CCW方向，第一Index点将成为HOME位置."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative edge of home switch(HOME)."; break;
                    }
                    break;
                case 24:// Method 24	-	Homing on the home switch
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 24.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the home switch(HOME), bounce off positive limit switch(POT)"; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하며, Home 스위치(HOME)가 ON되는 지점이 HOME 위치가 됩니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, Home 开关(HOME) ON的点将成为HOME位置."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the home switch(HOME), bounce off positive limit switch(POT)"; break;
                    }
                    break;
                case 28:// Method 28	-	Homing on the home switch
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 28.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the home switch(HOME), bounce off negative limit switch(NOT)"; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, Home 스위치(HOME)가 ON되는 지점이 HOME 위치가 됩니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, Home 开关(HOME) ON的点将成为HOME位置."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the home switch(HOME), bounce off negative limit switch(NOT)"; break;
                    }
                    break;
                case 33://Method 33	-	Homing on the index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 33.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the next index(Z)."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, 첫번째 인덱스 위치에 원점 복귀 완료합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, 第一Index位置原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the next index(Z)."; break;
                    }
                    break;
                case 34:// Method 34	-	Homing on the index pulse
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 34.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the next index(Z)."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하며, 첫번째 인덱스 위치에 원점 복귀 완료합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, 第一Index位置原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the next index(Z)."; break;
                    }
                    break;
                case 35:// Method 35	-	Current Position
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod 35.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Takes the current position to be the home position."; break;
                        case "ko-KR": txtHomeDescription.Text = "현재의 위치가 HOME위치가 됩니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "当前位置成为HOME位置."; break;
                        default: txtHomeDescription.Text = "Takes the current position to be the home position."; break;
                    }
                    break;
                case -1:// Method -1	-	Homing on the mechanical stop
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod -1.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative stopper."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, 역방향 Stopper에 의해 방향을 전환(CCW)하여 첫번째 인덱스 위치에 원점 복귀 완료합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, 根据反方向的Stopper进行方向转换（CCW) ，第一Index位置原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the first CCW index of negative stopper."; break;
                    }
                    break;
                case -2:// Method -2	-	Homing on the mechanical stop
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod -2.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of positive stopper."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하며, 정방향 Stopper에 의해 방향을 전환(CW)하여 첫번째 인덱스 위치에 원점 복귀 완료합니다. "; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, 根据正方向的Stopper进行方向转换（CW)，第一Index位置原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the first CW index of positive stopper."; break;
                    }
                    break;
                case -3:// Method -3	-	Homing on the mechanical stop
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod -3.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the negative stopper."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, 역방향 Stopper에 의해 원점 복귀 완료합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, 根据反方向的Stopper进行方向转换，原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the negative stopper."; break;
                    }
                    break;
                case -4:// Method -4	-	Homing on the mechanical stop
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod -4.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the positive stopper."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하며, 정방향 Stopper에 의해 원점 복귀 완료합니다. "; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, 根据正方向Stopper 原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the positive stopper."; break;
                    }
                    break;
                case -5:// Method -5	-	Homing on the home switch
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod -5.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CW direction. Homes to the home switch(HOME) wihout reversing direction."; break;
                        case "ko-KR": txtHomeDescription.Text = "역방향(CW)으로 운전하며, HOME 스위치가 ON되면 감속 정지 후 원점 복위 완료합니다."; break;
                        case "zh-CN": txtHomeDescription.Text = "往反方向(CW)运转, HOME 开关  ON时，减速停止之后原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CW direction. Homes to the home switch(HOME) wihout reversing direction."; break;
                    }
                    break;
                case -6:// Method -6	-	Homing on the home switch
                    resourceUri = new Uri("pack://application:,,,/Images/HomingMethod -6.jpg", UriKind.RelativeOrAbsolute);
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the home switch(HOME) wihout reversing direction."; break;
                        case "ko-KR": txtHomeDescription.Text = "정방향(CCW)으로 운전하며, HOME 스위치가 ON되면 감속 정지 후 원점 복위 완료합니다." ; break;
                        case "zh-CN": txtHomeDescription.Text = "往正方向(CCW)运转, HOME 开关  ON时，减速停止之后原点复位."; break;
                        default: txtHomeDescription.Text = "Starts moveing CCW direction. Homes to the home switch(HOME) wihout reversing direction."; break;
                    }
                    break;
                default:
                    switch (Culture)
                    {
                        case "en-US": txtHomeDescription.Text = "Not Supported !!"; break;
                        case "ko-KR": txtHomeDescription.Text = "지원하지않음"; break;
                        case "zh-CN": txtHomeDescription.Text = "不支持!!"; break;
                        default: txtHomeDescription.Text = "Not Supported !!"; break;
                    }
                    break;
            }
            // Runs after every case, including default, so the figure is reloaded each time the
            // text is set.
            HomingFigure.Source = new BitmapImage(resourceUri);
        }

        #region implement IPanel

        /// <summary>
        /// Called only from EnterPanel, after the initial reads are queued.
        /// </summary>
        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        /// <summary>
        /// Called only from ExitPanel, after the servo-off write is queued.
        /// </summary>
        private void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }


        /// <summary>
        /// Queues one read per vectData entry and chooses the width from Lenght: 1 for a byte, 2
        /// for a word, 4 for a double word. An entry with any other length is skipped. For example,
        /// entry 6 (0x6099, subindex 1, length 4) queues ReadSdoDWord. EnterPanel and ShowCmdPanel
        /// both use this method.
        /// </summary>
        void ReadParameters()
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
        /// Turns a signed method number into a combo position, the inverse of the mapping in
        /// cbxS1_SelectionChanged. For example, 35 gives 14 and -1 gives 15. Values not in the list
        /// give 255.
        /// </summary>
        int GetHomingMethod(sbyte val)
        {
            if (val == 1) return 0;
            else if (val == 2) return 1;
            else if (val == 7) return 2;
            else if (val == 8) return 3;
            else if (val == 9) return 4;
            else if(val == 10) return 5;
            else if (val == 11) return 6;
            else if (val == 12) return 7;
            else if (val == 13) return 8;
            else if (val == 14) return 9;
            else if (val == 24) return 10;
            else if (val == 28) return 11;
            else if (val == 33) return 12;
            else if (val == 34) return 13;
            else if (val == 35) return 14;
            else if (val == -1) return 15;
            else if (val == -2) return 16;
            else if (val == -3) return 17;
            else if (val == -4) return 18;
            else if (val == -5) return 19;
            else if (val == -6) return 20;
            // Any value not listed returns 255, which the caller skips.
            return 255;
        }

        /// <summary>
        /// Writes 0 to 0x211F, the object btEnable_Click sets to 0x1000. EnterPanel, ExitPanel and
        /// StopCommandAndHidePanel call it.
        /// </summary>
        void ServoOff()
        {
            msg.WriteSdoWord(0x211F, 0, 0x00);
        }

        /// <summary>
        /// Writes 0x06 to 0x6060, the same value btEnable_Click writes to that object under its
        /// decimal index 24672.
        /// </summary>
        void SetOpHomeMode()
        {
            msg.WriteSdoByte(0x6060, 0, 0x06);
        }

        /// <summary>
        /// Hands the next outgoing frame from msg to the caller that sends it.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Stores a received frame and immediately drains the whole receive queue, so one call may
        /// dispatch several frames, including ones added earlier.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        /// <summary>
        /// Count reported by msg for frames still waiting to be sent.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Decodes one reply and updates the control tied to its object. The index is passed
        /// through msg.SWAP16 before any comparison. Only frames whose ProtocolCtrl is 0x00 are
        /// dispatched. Unknown indices and 0x211F leave every control unchanged.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort Index =  (ushort)(msg.SWAP16(frame.sd.Index));
            byte Subindex = (byte)frame.sd.SubIndex;
            ushort NumberBytes = (ushort)(msg.SWAP16((ushort)frame.sd.NumberofBytes));

            // Clears the axis bits set in IdxOffset so both axes share one switch. With IdxOffset
            // 0x0800, a reply for 0x6864 becomes 0x6064; with 0, the mask changes nothing.
            Index &= (ushort)~IdxOffset;

            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch (Index)
                {
                    case 0x6064:
                        // Shown as a signed 32-bit number after SWAPI32.
                        txtActualPosition.Text = Convert.ToString((int)msg.SWAPI32(frame.sd.DataInt32));
                        break;

                    case 0x6098:
                        // Turns the reported method into a combo position. A result of 255 means
                        // the value is not in the list, and the selection is left as it is.
                        // Setting a new position raises cbxS1_SelectionChanged, which redraws the
                        // description and writes the same method back.
                        int idxVal = GetHomingMethod((sbyte)frame.sd.DataSByte);
                        if(idxVal !=255)
                            cbxS1.SelectedIndex = GetHomingMethod((sbyte)frame.sd.DataSByte);
                        break;

                    case 0x60FD:
                        // Bits 0x01, 0x02 and 0x04 light NOT, POT and Home in green, and each
                        // turns gray when its bit is clear. For example, 0x05 lights NOT and Home
                        // and grays POT; higher bits are ignored.
                        uint byteVal = msg.SWAP32((uint)frame.sd.DataDWord);
                        if ((byteVal & 0x01) > 0)
                            txtSignalNOT.Background = Brushes.LightGreen;
                        else
                        {
                            txtSignalNOT.Background = Brushes.LightGray;
                        }
                        if ((byteVal & 0x02) > 0)
                            txtSignalPOT.Background = Brushes.LightGreen;
                        else
                        {
                            txtSignalPOT.Background = Brushes.LightGray;
                        }
                        if ((byteVal & 0x04) > 0)
                            txtSignalHome.Background = Brushes.LightGreen;
                        else
                        {
                            txtSignalHome.Background = Brushes.LightGray;
                        }                        
                        break;
                    case 0x6099:
                        // Subindex 1 fills txtSetSpeedxSwitch and subindex 2 fills
                        // txtSetSpeedxZero; any other subindex changes nothing.
                        if (Subindex == 0x01)
                        {
                            {
                                txtSetSpeedxSwitch.tb.Text = Convert.ToString((int)msg.SWAPI32(frame.sd.DataInt32));
                            }
                        }
                        if (Subindex == 0x02)
                        {
                            {
                                txtSetSpeedxZero.tb.Text = Convert.ToString((int)msg.SWAPI32(frame.sd.DataInt32));
                            }
                        }
                        break;
                    case 0x609A:
                        {
                            // Unlike the cases around it, this value is shown unsigned: SWAP32
                            // with no int cast.
                            txtSetAcc.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        }
                        break;
                    case 0x607C:
                        {
                            txtSetHomeOffset.tb.Text = Convert.ToString((int)msg.SWAPI32(frame.sd.DataInt32));
                        }
                        break;
                    case 0x6085:
                        {
                            txtSetStopDec.tb.Text = Convert.ToString((int)msg.SWAPI32(frame.sd.DataInt32));
                        }
                        break;
                    case 0x2409:
                        // Word values from these two objects are shown unsigned.
                        txtSetTorqueLimit.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x240A:
                        txtSetTimeLimit.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2122:
                        {
                            // Only bit 0 counts: when it is set, txtSignalHomeDone turns green.
                            UInt16 Data = msg.SWAP16(frame.sd.DataWord);
                            if ((Data & 0x01) > 0)
                            {
                                txtSignalHomeDone.Background = Brushes.LightGreen;
                            }
                            else
                            {
                                txtSignalHomeDone.Background = Brushes.LightGray;
                            }
                        }
                        break;
                    case 0x2121:
                        {
                            // Only bit 0x20 drives txtSignalHTLMT. For example, 0x0021 lights it
                            // and 0x0001 leaves it gray.
                            UInt16 Data = msg.SWAP16(frame.sd.DataWord);
                            if ((Data & 0x20) > 0)
                            {
                                txtSignalHTLMT.Background = Brushes.LightGreen;
                            }
                            else
                            {
                                txtSignalHTLMT.Background = Brushes.LightGray;
                            }
                        }
                        break;
                    case 0x211F:
                        break;
                    case 0x201E:
                        {
                            UInt16 Data = msg.SWAP16(frame.sd.DataWord);

                            // Any nonzero word checks the box. Changing IsChecked raises the
                            // Checked or Unchecked handler, which writes 1 or 0 back to 0x201E.
                            if (Data == 0x00) cbHomingBehaviour.IsChecked = false;
                            else cbHomingBehaviour.IsChecked = true;
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Only turns the servo off; the polling timer keeps running until ExitPanel.
        /// </summary>
        public void StopCommandAndHidePanel()
        {
            ServoOff();
        }

        /// <summary>
        /// Requeues a read of every vectData object, so all boxes and indicators refresh as the
        /// replies arrive.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Dispatches the frames while holding msg.lockObj, so every CheckFrameUsb call made here
        /// also runs under that lock.
        /// </summary>
        public void UpdateChartData()
        {
            lock (msg.lockObj)
            {
                // The frame count is taken once before draining, since DeToQueue shrinks the
                // queue on every pass.
                int nFrames = msg.queueRcvReq.nCount();
                for (int i = 0; i < nFrames; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Sets IdxOffset for this axis, turns the servo off, selects the homing mode and queues a
        /// full read, and only then starts the timer. Because OnTimedEvent skips ticks while frames
        /// wait to be sent, the first poll waits until that initial batch has gone out.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;
            if (nDrvFamily == 0x04)
            {
                // For family 0x04 the offset is 0x0800 per axis: axis 0 gives 0 and axis 1 gives
                // 0x0800. The label switch names only axes 0 and 1; any other value keeps the
                // previous label text.
                IdxOffset = (ushort)(MainWindow.nGemnAxis *  0x0800);
                
                lblAxis.Visibility = Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0x00: lblAxis.Content = "(A-axis)";break;
                    case 0x01: lblAxis.Content = "(B-axis)"; break;
                }
            }
            else
            {
                lblAxis.Visibility = Visibility.Collapsed;
            }

            isActive = true;
            ServoOff();
            SetOpHomeMode();
            ReadParameters();
            EnableTimer();

            // Family 0 cannot use cbHomingBehaviour. Clearing a checked box raises its Unchecked
            // handler, which writes 0 to 0x201E.
            if (nDrvFamily == 0)
            {
                cbHomingBehaviour.IsEnabled = false;
                cbHomingBehaviour.IsChecked = false;
            }
            else
            {
                cbHomingBehaviour.IsEnabled = true;
            }
        }

        /// <summary>
        /// The flag is cleared first, so isPanelActive reports false at once. The servo-off write
        /// is queued before the timer stops.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            ServoOff();
            DisableTimer();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Tells whether an object belongs to this panel. The index is masked with IdxOffset as in
        /// CheckFrameUsb, and only Index is compared, so any subindex of a listed object matches.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index &= (ushort)~IdxOffset;

            for (int nIdx = 0; nIdx < vectData.Length; nIdx++)
            {
                if (index == vectData[nIdx].Index)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Empties msg's queues, so pending reads and writes are dropped.
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Takes effect at the next EnterPanel, which reads nDrvFamily for the index offset and the
        /// checkbox state.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }
        #endregion

        /// <summary>
        /// Selects the whole text on focus so typing replaces the old value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// Writes 1 to 0x201E. It also runs when CheckFrameUsb checks the box from a reply.
        /// </summary>
        private void cbHomingBehaviour_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord((ushort)(0x201E), 0x00, 0x01);
        }

        /// <summary>
        /// Writes 0 to 0x201E. It also runs when EnterPanel or a zero reply clears the box.
        /// </summary>
        private void cbHomingBehaviour_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord((ushort)(0x201E), 0x00, 0x00);
        }
    }
}
