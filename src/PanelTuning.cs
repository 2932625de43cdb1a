/*
 * Runs a servo tuning panel: sliders, a direction combo box and a check box write single objects
 * to the drive through one BaseProtocol instance, while a fixed table of twelve object indices is
 * read back and shown. Replies arrive through AddtoQueue, which drains the protocol's receive
 * queue under its lock and routes each frame to CheckFrameUsb, where the index selects the control
 * to update. For drive family 4 the selected axis adds an offset, masked off both when matching
 * replies and in isObjectListed. Starting auto-tuning arms a timer that reads all parameters once,
 * four seconds later.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTuning.xaml
    /// </summary>
    public partial class PanelTuning : UserControl , IPanel
    {
        /// <summary>
        /// Every read, write and queue operation of the panel goes through this protocol object,
        /// whose lockObj guards the receive queue.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        private ushort nDrvFamily=0;
        /// <summary>
        /// Bits masked off incoming object indices; set in EnterPanel and 0 except for drive family
        /// 4.
        /// </summary>
        private UInt16 IdxOffset = 0;
        private UInt16 ValDirection;
        private bool isActive = false;
        /// <summary>
        /// Twelve objects read by ReadParameters and matched by isObjectListed, filled in at the
        /// end of the constructor.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[12];

        private enum CommandCodeTuning : ushort
        {
            AUTOTUNING = 4
        };

        private enum CommandArgTuning : ushort
        {
            RUN = 1,         
        }

        /// <summary>
        /// One object to read: index, subindex and data size in bytes, where a size of 1, 2 or 4
        /// picks the SDO read call.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }

        System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);

        public PanelTuning()
        {
            InitializeComponent();

            // Create a timer with a four second interval.
            timerReadParam = new System.Timers.Timer();
            // Hook up the Elapsed event for the timer.
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Interval = 4000;     
            // Starts disarmed; btStartTuning_Click arms it, and EnterPanel and ExitPanel disarm
            // it.
            timerReadParam.Enabled = false;

        
            // The index, not the text, carries the meaning: 0 is positive and 1 is negative
            // direction.
            switch (ParserFile.Culture)
            {                
                case "ko-KR":
                    cbxDirection.Items.Add("정방향 (Positive Direction)");
                    cbxDirection.Items.Add("역방향 (Negative Direction)");
                    break;

                default:
                    cbxDirection.Items.Add("Positive Direction");
                    cbxDirection.Items.Add("Negative Direction");
                    break;            
            }


            // These ranges bound what the sliders can write: rigidity 1 to 20, distance 1 to 10,
            // adaptive speed 1 to 5. WPF coerces any Value outside a range into it, including
            // values read back from the drive.
            trackRigidity.Minimum = 1;
            trackRigidity.Maximum = 20;
            trackRigidity.Value = 5;

            trackDistance.Minimum = 1;
            trackDistance.Maximum = 10;
            trackDistance.Value = 5;

            trackAdaptSpeed.Minimum = 1;
            trackAdaptSpeed.Maximum = 5;
            trackAdaptSpeed.Value = 2;

            txtRigidity.Text = Convert.ToString(trackRigidity.Value);
            txtDistance.Text = Convert.ToString(trackDistance.Value);

            // Moving from no selection to index 0 raises SelectionChanged, which writes direction
            // 0 to object 0x2510 while the panel is being built.
            cbxDirection.SelectedIndex = 0;

            

            // Every entry is a two-byte object at subindex 0, so ReadParameters issues only word
            // reads.
            for(int i=0; i<vectData.Length; i++)
            {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Lenght = 2;
                vectData[i].SubIdx = 0;
            }
            // The decimal indices are the same objects as the hex case labels in CheckFrameUsb,
            // for example 8448 is 0x2100 and 9486 is 0x250E.
            vectData[0].Index = 8448;   // 0 2100 00   Inertia ratio                   [0.01]
            vectData[1].Index = 8449;   // 1 2100 10   Position control gain           [0.1/s]
            vectData[2].Index = 8450;   // 2 2100 11   1st Speed control gain          [0.1]
            vectData[3].Index = 8451;   // 3 2100 12   1st Speed control integral      [0.1ms]
            vectData[4].Index = 8452;   // 4 2000 40   Torque command filter time      [0.001ms]
            vectData[5].Index = 9479;   // 5 2500 27   3rd Notch filter frequency      [Hz]
            vectData[6].Index = 9482;   // 6 2500 2A   4th Notch filter frequency      [Hz]
            vectData[7].Index = 9486;   // 7 2500 2E   Tuning adjustment coefficient   [-]
            vectData[8].Index = 9488;   // 8 2500 30   Tuning feed forward direction   [-]
            vectData[9].Index = 9489;   // 9 2500 31   Tuning setting distance         [turn]
            vectData[10].Index = 9485;  // 10 2500 2D   Onlin adaptive control on/off   [-] 
            vectData[11].Index = 9487;  // 11 2500 2F   Onlinl adaptive control speed   [-]
        }

        /// <summary>
        /// Disabling the timer after the read makes each arming fire once even though the timer
        /// auto-resets.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            this.ReadParameters();
            timerReadParam.Enabled = false;
        }

    

        /// <summary>
        /// Writes only on mouse release, so a drag sends one value, and setting Value from code, as
        /// CheckFrameUsb does, writes nothing.
        /// </summary>
        private void trackRigidity_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x250E, 0, (ushort)trackRigidity.Value);
            txtRigidity.Text = Convert.ToString(trackRigidity.Value);            
        }

        private void trackDistance_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x2511, 0, (ushort)trackDistance.Value);
            txtDistance.Text = Convert.ToString(trackDistance.Value);            
        }

        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }

        private void btStartTuning_Click(object sender, RoutedEventArgs e)
        {
            // Auto-tuning is command code 4 with argument 1; arming the timer schedules a full
            // read four seconds later to show the tuned values.
            msg.SendCmdDriveMov((ushort)CommandCodeTuning.AUTOTUNING, (ushort)CommandArgTuning.RUN);

            timerReadParam.Enabled = true;
        }


        private void cbxDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox selecteditem = (ComboBox)sender;         
            
            // Any index other than 0, including -1 when nothing is selected, sends 1.
            if(selecteditem.SelectedIndex==0)
                ValDirection = 0;
            else
                ValDirection = 1;

            msg.WriteSdoWord(0x2510, 0, ValDirection);
        }

        private void trackAdaptSpeed_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            msg.WriteSdoWord(0x250F, 0, (ushort)trackAdaptSpeed.Value);
            txtAdaptSpeed.Text = Convert.ToString(trackAdaptSpeed.Value);            
        }

        /// <summary>
        /// Enables the adaptive-speed controls and writes 1 to 0x250D; unchecking writes 0. Setting
        /// IsChecked from code also raises these when the state changes, so values applied by
        /// CheckFrameUsb are written back to the drive.
        /// </summary>
        private void chkOnLine_Checked(object sender, RoutedEventArgs e)
        {
            trackAdaptSpeed.IsEnabled = true;
            txtAdaptSpeed.IsEnabled = true;
            msg.WriteSdoWord(0x250D, 0, 1);
        }

        private void chkOnLine_Unchecked(object sender, RoutedEventArgs e)
        {
            trackAdaptSpeed.IsEnabled = false;
            txtAdaptSpeed.IsEnabled = false;
            msg.WriteSdoWord(0x250D, 0, 0);
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Each added frame is handled at once, because UpdateChartData drains the receive queue
        /// into CheckFrameUsb.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            this.UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and length arrive byte-swapped and are turned around with SWAP16 before use.
            UInt16 Index = msg.SWAP16(frame.sd.Index);       
            Byte SubIdx = frame.sd.SubIndex;
            UInt16 Lenght = msg.SWAP16(frame.sd.NumberofBytes);
            
            // Element index filter, offset is reused when needed
            Index &= (UInt16)(~IdxOffset);


            // Only frames with ProtocolCtrl 0 update the panel; other frames and unlisted indices
            // are ignored. Example: on axis B of family 4 the offset is 0x0800, so a reply for
            // 0x2900 masks to 0x2100 and fills the inertia field.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (Index)
                {
                    case 0x2100:
                        txtInertiaRatio.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2101:
                        txtPosLoop.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2102:
                        txtSpeedLoopG1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2103:
                        txtSpeedLoopInt1.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2104:
                        txtTorqueCmdFilter.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x2507:
                        txtNotchFilter3.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x250A:
                        txtNotchFilter4.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x250E:
                        trackRigidity.Value = msg.SWAP16(frame.sd.DataWord);
                        txtRigidity.Text = Convert.ToString(trackRigidity.Value);
                        break;

                    case 0x2510:
                        // Changing the selection here raises SelectionChanged, which writes the
                        // received direction back to 0x2510.
                        cbxDirection.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;

                    case 0x2511:
                        trackDistance.Value = msg.SWAP16(frame.sd.DataWord);
                        txtDistance.Text = Convert.ToString(trackDistance.Value);
                        break;

                    case 0x250D:
                            // Any nonzero value counts as on.
                            UInt16 valtrk = msg.SWAP16(frame.sd.DataWord);
                            if(valtrk>0)
                            {
                                chkOnLine.IsChecked = true;
                                trackAdaptSpeed.IsEnabled = true;
                                txtAdaptSpeed.IsEnabled = true;
                            }
                            else
                            {
                                chkOnLine.IsChecked = false;
                                trackAdaptSpeed.IsEnabled = false;
                                txtAdaptSpeed.IsEnabled = false;
                            }
                        
                        break;

                    case 0x250F:
                        trackAdaptSpeed.Value = msg.SWAP16(frame.sd.DataWord);
                        txtAdaptSpeed.Text = Convert.ToString(trackAdaptSpeed.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Only sends the requests; values appear later, when replies reach CheckFrameUsb. Entries
        /// with a size other than 1, 2 or 4 are skipped.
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


        #region  IPanel

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            this.ReadParameters();
        }

        /// <summary>
        /// Monitor.Enter with lockTaken lets the finally block release the lock only if it was
        /// acquired, even when handling a frame throws.
        /// </summary>
        public void UpdateChartData()
        {
            bool lockTaken = false;
            object ProtObject = null;
            try
            {
                System.Threading.Monitor.Enter(ProtObject = msg.lockObj, ref lockTaken);
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
                                
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(ProtObject);
            }
        }

        public void EnterPanel()
        {

            IdxOffset = 0;
            // Adjust to axis we are seeing
            if (nDrvFamily == 4)
            {
                // The axis number times 0x0800 becomes the mask: axis 0 gives 0, axis 1 gives
                // 0x0800.
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * (0x8 << 8));
                lblAxis.Visibility = Visibility.Visible;
                // Axis numbers other than 0 and 1 leave the label text as it was.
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
                lblAxis.Visibility = Visibility.Hidden;
            }

            // Reads every listed parameter on entry and disarms any pending post-tuning read.
            isActive = true;       
            this.ReadParameters();
            timerReadParam.Enabled = false;
        }
       
        public void ExitPanel()
        {
            isActive = false;
            timerReadParam.Enabled = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Removing the offset lets an object of either axis match the base indices in vectData,
        /// found by a linear search of twelve entries.
        /// </summary>
        public Boolean isObjectListed(UInt16 index)
        {
            // Removes offset, so we can see the elements
            index &= (UInt16)(~IdxOffset);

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

        public void SetDriveFamily( ushort drvType)
        {
            nDrvFamily = drvType;
        }

    
        #endregion
    }
}
