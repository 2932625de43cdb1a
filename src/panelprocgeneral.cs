/*
 * Runs manual maintenance commands on a drive and polls six drive objects while the panel is
 * visible. The buttons send fixed command codes through msg.SendCmdDriveMov, and the software
 * reset first asks for a localized yes/no confirmation. EnterPanel sets the per-axis address
 * offset, reads once, and starts a 2 s timer that repeats ReadParameters from a pool thread.
 * Replies come in through AddtoQueue, which drains the receive queue into CheckFrameUsb.
 * CheckFrameUsb removes the axis offset from each reply and shows the multi-turn value and the
 * three phase values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Management;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Timers;



namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelProcGeneral.xaml
    /// </summary>
    public partial class PanelProcGeneral : UserControl, IPanel
    {

        /// <summary>
        /// These codes are passed unchanged as the first argument of SendCmdDriveMov, always
        /// together with CMDARG.
        /// </summary>
        enum CommandManual : ushort
        {
            ABSOLUTEENCODERRESET = 6,
            CLEARMAXOPERATION = 7,
            ADJUSTOPERATION = 8,
            SWRESET = 9
        };


        enum CommandArgManualJog : ushort
        {
            CMDARG = 1
        };

        private System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }

        /// <summary>
        /// The six objects polled by ReadParameters. isObjectListed uses the same table, so adding
        /// an entry both polls it and claims its replies.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[6];
  
        BaseProtocol msg = new BaseProtocol();

        private bool isActive = false;
        private ushort nDrvFamily = 0;

        /// <summary>
        /// This is 0 except for drive family 4, where EnterPanel sets it to axis * 0x0800. Replies
        /// and listed indexes are compared after masking this bit pattern out.
        /// </summary>
        private ushort IdxOffset = 0;

        ushort ValDirection = 0;

        Utility util = new Utility();


        public PanelProcGeneral()
        {
            InitializeComponent();

            // The timer starts disabled and only runs between EnterPanel and ExitPanel, one read
            // round every 2000 ms.
            timerReadParam = new System.Timers.Timer();
            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Interval = 2000;
            timerReadParam.Enabled = false;


            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2604;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 2;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2607;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 4;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x260A;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 4;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2015;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 2;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2016;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 2;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2017;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            ReadParameters();
        }

        private void btClearMaxOperOverload_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.CLEARMAXOPERATION, (byte)CommandArgManualJog.CMDARG);
        }

        private void btClearAbsEncoder_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.ABSOLUTEENCODERRESET, (byte)CommandArgManualJog.CMDARG);
       }

        private void btClearCurrentPhase_Click(object sender, RoutedEventArgs e)
        {
            msg.SendCmdDriveMov((ushort)CommandManual.ADJUSTOPERATION, (byte)CommandArgManualJog.CMDARG);
        }

        /// <summary>
        /// Asks in the language chosen by ParserFile.Culture, with English as the fallback. The
        /// reset is sent only on Yes; No or closing the box sends nothing.
        /// </summary>
        private void btSwReset_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult dr = MessageBoxResult.None;

            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dr = System.Windows.MessageBox.Show("소프트웨어 리셋하시겠습니까? 서보 오프 및 통신을 정지하여 주십시오!" , "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                    break;
                case "zh-CN":
                    dr = System.Windows.MessageBox.Show("需要重置软件吗？请把伺服与通信关掉!", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                    break;
                default:
                    dr = System.Windows.MessageBox.Show("Do you want to softreset a drive? Need to be servo-off status and communication could be stopped!", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                    break;
            }
            if (dr == MessageBoxResult.Yes)
            {                
                msg.SendCmdDriveMov((ushort)CommandManual.SWRESET, (byte)CommandArgManualJog.CMDARG);
                
            }
        }


        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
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
        /// Decodes one reply. The index and length arrive byte-swapped and go through SWAP16, and
        /// the axis offset is then masked away so that both axes match the same case. For example,
        /// on axis 1, reply 0x2815 &amp; ~0x0800 gives 0x2015. Only frames whose ProtocolCtrl is 0
        /// update the display.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort ObjIdx = msg.SWAP16(frame.sd.Index);
            byte ObjSubIdx = frame.sd.SubIndex;
            ushort ObjDataLen = msg.SWAP16(frame.sd.NumberofBytes);
            ObjIdx = (ushort)(ObjIdx & ~IdxOffset);


            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (ObjIdx)
                {

                    case 0x260A:
                        txtMultiTurnData.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2015:
                        // Phase values are raw signed 16-bit readings scaled by 0.1, so a raw 123
                        // shows as 12.3.
                        txtCurrentUPhase.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                        break;
                    case 0x2016:
                        txtCurrentVPhase.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                        break;
                    case 0x2017:
                        txtCurrentWPhase.Text = Convert.ToString((Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1));
                        break;
                }
            }
        }


        /// <summary>
        /// Chooses the read call from the stored width (1, 2 or 4 bytes). Entries with any other
        /// width are skipped without a read.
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

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Processes every queued frame under msg.lockObj.
        /// </summary>
        public void UpdateChartData()
        {
            // CheckFrameUsb sets WPF TextBox text, so this loop must run on the UI thread. The
            // lock keeps other users of msg.lockObj out of the queue until it is empty.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// The offset and axis label are set before the first read, so that replies are masked
        /// correctly from the start. An axis other than 0 or 1 leaves the label text unchanged, and
        /// family 0 disables the encoder-reset group. The immediate read avoids waiting 2 s for the
        /// first timer tick.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0;
            if (nDrvFamily == 4)
            {
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 0x0800);
                lblAxis.Visibility = Visibility.Visible;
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
                lblAxis.Visibility = Visibility.Collapsed;
            }
            if (nDrvFamily == 0)
            {
                gbxEncoderReset.IsEnabled = false;
      
            }
            else
            {
                gbxEncoderReset.IsEnabled = true;
            }

            isActive = true;
            ReadParameters();
            timerReadParam.Enabled = true;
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
        /// Masks the axis offset out before comparing, so on axis 1 the index 0x2E04 matches the
        /// stored 0x2604.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            index = (ushort)(index & ~IdxOffset);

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
        /// <summary>
        /// Call this before EnterPanel, because the offset and the encoder-reset setting are
        /// derived from it there.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

    }

}
