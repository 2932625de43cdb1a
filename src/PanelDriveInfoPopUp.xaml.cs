/*
 * Shows a pop-up window that reads identification and rating objects from a connected drive
 * through the protocol object msg and fills text boxes with the replies. EnterPanel clears the
 * fields and queues a read for each vectData entry; replies arrive through AddtoQueue, which
 * drains the receive queue under msg.lockObj and hands each frame to CheckFrameUsb for dispatch by
 * object index. The identity reply also sets the trace window's cycle, re-initialises its sampling
 * time and decides CommManager.DrvMatch from the family given to SetDriveFamily. The user drive
 * name is written back on Enter or by the save button, limited to 16 characters. Closing only
 * hides the window unless SetKillWindow(true) was called first.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// PanelDriveInfoPopUp.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelDriveInfoPopUp : Window, IPanel
    {
        /// <summary>
        /// One entry of the read table: object index, sub-index and a declared byte count.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
        /// <summary>
        /// Table of objects read from the drive, filled in the constructor; its indices also drive
        /// CheckFrameUsb's switch and isObjectListed.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[8];

        private BaseProtocol msg = new BaseProtocol();
        private bool isActive;
        private PanelTraceSciChart traceWnd;
        /// <summary>
        /// Replaced by a new timer in the constructor, so the interval set here does not carry
        /// over.
        /// </summary>
        private System.Timers.Timer timerReadParam = new System.Timers.Timer(2000);
        /// <summary>
        /// When false, Window_Closing cancels the close so the window is only hidden and can be
        /// shown again.
        /// </summary>
        private bool isKillingWindow = false;
        private ushort nDrvFamily = 0;
        /// <summary>
        /// Added to object indices for a multi-axis drive; replies have these bits masked off
        /// before they are matched against vectData.
        /// </summary>
        private ushort IdxOffset = 0;

        /// <summary>
        /// PanelAutomation must not be longer than pPanel, or the copy throws an index exception.
        /// </summary>
        public void SetPanel(IPanel[] PanelAutomation)
        {
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
            }

            // traceWnd is set only here, and the 0x1008 reply handler uses it, so SetPanel has to
            // run before identity replies are processed.
            traceWnd = (PanelTraceSciChart)pPanel[(int)ePanelName.PanelTraceChartSc];
        }

        /// <summary>
        /// Holds one slot per ePanelName value up to PanelENDNone, so panels can be looked up by
        /// their enum position.
        /// </summary>
        IPanel[] pPanel = new IPanel[(int)ePanelName.PanelENDNone];

        public PanelDriveInfoPopUp()
        {
            InitializeComponent();
            SetLanguageDictionary();
            // Routes every close request through Window_Closing, which stops polling and hides the
            // window.
            this.Closing += Window_Closing;

            timerReadParam = new System.Timers.Timer();
            // Hook up the Elapsed event for the timer. 
            timerReadParam.Elapsed += OnTimedEvent;
            // The timer stays off until EnableTimer is called; ExitPanel turns it off again.
            timerReadParam.Enabled = false;

            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x1008;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 11;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x1009;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 6;

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x100A;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 6;

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2613;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 6;

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2611;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 6;

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2003;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2610;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 2;

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x240D;
            vectData[7].SubIdx = 0;
            vectData[7].Lenght = 2;
        }

        /// <summary>
        /// Runs on a timer thread, not the UI thread, and only queues requests when the send queue
        /// is empty, so polls do not pile up behind unsent frames.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // The loop stops at Length - 1, so the last table entry (0x240D, the user name) is not
            // re-read on each tick.
            if (msg.queueSendReq.nCount() < 1)
                for (int i = 0; i < vectData.Length - 1; i++)
                {
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                }
        }

        private void EnableTimer()
        {
            timerReadParam.Enabled = true;
            timerReadParam.Start();
        }

        private void DisableTimer()
        {
            timerReadParam.Enabled = false;
            timerReadParam.Stop();
        }

        /// <summary>
        /// Stops polling and hides the window, then cancels the close unless SetKillWindow(true)
        /// was called, so the same instance can be reopened.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ExitPanel();
            this.Hide();
            if (isKillingWindow == false)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        private void txtUserDrvName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // On Enter the name is written straight to object 0x240D, but only when it is 16
            // characters or fewer; longer text is silently ignored here.
            if (e.Key == Key.Return)
            {
                char[] array = txtUserDrvName.Text.ToCharArray();

                if (array.Length <= 16)
                    msg.WriteSdoArrByte(0x240D, 0, array);
            }
        }

        /// <summary>
        /// Rejects names over 16 characters with a message in the current culture, defaulting to
        /// English for unknown cultures.
        /// </summary>
        private void SaveEEPROM_Click(object sender, RoutedEventArgs e)
        {
            char[] array = txtUserDrvName.Text.ToCharArray();

            if (array.Length > 16)
            {
                switch (ParserFile.Culture)
                {
                    case "en-US":
                    default:
                        MessageBox.Show("Name Too Long : limit 16 chars!!");
                        break;
                    case "ko-KR":
                        MessageBox.Show("드라이브 명 길이 제한 : 16자 제한!!");
                        break;
                    case "zh-CN":
                        MessageBox.Show("驱动器名称限制：16字!!");
                        break;
                }

                return;
            }

            // save
            msg.WriteSdoWord(0x240E, 0, 1);
            // The name write is bracketed by writing 1 and then 0 to object 0x240E; the 500 ms
            // sleep runs on the UI thread, so the window freezes for that time.
            System.Threading.Thread.Sleep(500);
            msg.WriteSdoArrByte(0x240D, 0, array);
            msg.WriteSdoWord(0x240E, 0, 0);
        }

        /// <summary>
        /// Builds a string from the first nLen data bytes of the frame, keeping only letters,
        /// digits, punctuation and whitespace. For bytes 'A','B',0 the zero byte is a control
        /// character and is dropped, giving "AB".
        /// </summary>
        private unsafe string GetNameFromSdo(FRAMEUSB frame, ushort nLen)
        {
            string strName = "";
            for (int i = 0; i < nLen; i++)
            {
                char ch = Convert.ToChar(frame.sd.Data[i]);
                if (Char.IsLetterOrDigit(ch) || Char.IsPunctuation(ch) || Char.IsWhiteSpace(ch))
                    strName += (char)frame.sd.Data[i];
            }
            return strName;
        }

        /// <summary>
        /// 수신Queue에서 하나씩 Dequeue하는 Method
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Storing the frame and then calling UpdateChartData means each added frame is processed
        /// at once, together with any others waiting in the receive queue.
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
        /// Index and byte count arrive byte-swapped and are turned around with SWAP16 before use.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort index = msg.SWAP16(frame.sd.Index);
            byte subIndex = frame.sd.SubIndex;
            ushort nLen = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the axis offset bits. With IdxOffset 2048 (0x800), a reply for 0x2803 becomes
            // 0x2003 and fills the node address.
            index = Convert.ToUInt16(index & ~IdxOffset);

            // Only frames whose ProtocolCtrl is 0 update the fields; any other frame is ignored.
            if (frame.sd.ProtocolCtrl == 0) // Write Access
            {
                switch (index)
                {
                    case 0x1008:
                        {
                            txtDrvInfo.Text = GetNameFromSdo(frame, nLen);

                            bool bInverter = false;
                            // A shorter identity string is padded with spaces to 6 characters.
                            // Position 5 marks the series and position 3 the type letter.
                            string strId = txtDrvInfo.Text.PadRight(6);
                            // s is the character at position 5 and s2 the one at position 3, so
                            // the padding to 6 keeps Substring from throwing on short strings.
                            string s = strId.Substring(5, 1);
                            string s2 = strId.Substring(3, 1);
                            if ((s == "C") || (s == "P"))
                            {
                                string s1 = strId.Substring(3, 2);

                                // Codes 01 to 35 leave nCycle at whatever it was before; 50 and 75
                                // set 8; any other code sets 5. For example "XYZ50C" gives s "C",
                                // s1 "50" and nCycle 8.
                                switch (s1)
                                {
                                    case "01":
                                        break;
                                    case "02":
                                        break;
                                    case "04":
                                        break;
                                    case "08":
                                        break;
                                    case "10":
                                        break;
                                    case "20":
                                        break;
                                    case "35":
                                        break;
                                    case "50":
                                    case "75":
                                        {
                                            traceWnd.nCycle = 8;
                                            break;
                                        }

                                    default:
                                        traceWnd.nCycle = 5;
                                        break;
                                }
                            }
                            else
                            {
                                // Identity strings without C or P at position 5 use 8, and s
                                // becomes the first three characters so it can be matched against
                                // "iPM" or "PEG" below.
                                traceWnd.nCycle = 8;
                                s = strId.Substring(0, 3);
                            }

                            // Called after nCycle is set in every branch, so the trace window
                            // rebuilds its timing from the new value.
                            traceWnd.InitSamplingTime();

                            // Mismatch when family 0 sees neither "iPM" nor "PEG" as s, family 1
                            // lacks s "C", family 2 lacks s "P", or family 3 lacks s2 "L"; any
                            // other family value always counts as a match. For "iPM" with family
                            // 0: padded "iPM   ", s becomes "iPM", so the drive matches.
                            bInverter = (((nDrvFamily == 0) && (s != "iPM")) && (s != "PEG")) || ((nDrvFamily == 1) && (s != "C")) || ((nDrvFamily == 2) && (s != "P")) || ((nDrvFamily == 3) && (s2 != "L"));
                            if (bInverter)
                            {
                                CommManager.DrvMatch = false;
                            }
                            else
                            {
                                CommManager.DrvMatch = true;
                            }

                            if (CommManager.DrvMatch == false)
                            {
                                switch (ParserFile.Culture)
                                {
                                    case "en-US":
                                    default:
                                        MessageBoxResult dialogResult1 = MessageBox.Show("Drive type does not matched.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        break;
                                    case "ko-KR":
                                        MessageBoxResult dialogResult2 = MessageBox.Show("드라이브 타입이 일치하지 않습니다.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        break;
                                    case "zh-CN":
                                        MessageBoxResult dialogResult3 = MessageBox.Show("驱动器类型不一致.", "Warning!", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        break;
                                }
                            }
                        }
                        break;
                    case 0x1009:
                        txtSwVersion.Text = GetNameFromSdo(frame, nLen);
                        break;
                    case 0x100A:
                        txtBootVersion.Text = GetNameFromSdo(frame, nLen);
                        break;
                    case 0x2613:
                        txtFpgaVersion.Text = GetNameFromSdo(frame, nLen);
                        break;
                    case 0x2611:
                        // The raw word is in tenths: a swapped value of 25 is shown as "2.5".
                        txtDriveRatedCurrent.Text = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
                        break;
                    case 0x2003:
                        txtNodeAddress.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x240D:
                        txtUserDrvName.Text = GetNameFromSdo(frame, nLen);
                        break;
                    // 0x2610 is read as part of the table but its reply changes no field.
                    case 0x2610:
                        break;

                }
            }
        }
        /// <summary>
        /// CLEAR수신Queue 
        /// </summary>
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        void ClearParameters()
        {
            txtDrvInfo.Text = "";
            txtSwVersion.Text = "";
            txtBootVersion.Text = "";
            txtFpgaVersion.Text = "";
            txtDriveRatedCurrent.Text = "";
            txtNodeAddress.Text = "";
            txtUserDrvName.Text = "";
        }

        /// <summary>
        /// Queues a word read for every table entry, including the user name that the timer skips;
        /// replies come back through AddtoQueue.
        /// </summary>
        void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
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
        /// Holding msg.lockObj while draining keeps other users of that lock off the receive queue
        /// until every waiting frame has been dispatched.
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

        public void EnterPanel()
        {
            IdxOffset = 0;
            // For the SV_GEMN family each axis shifts object indices by 2048, e.g. axis 2 gives an
            // offset of 4096.
            if (nDrvFamily == (ushort)eDrvSeries.SV_GEMN)
                IdxOffset = (ushort)(2048 * MainWindow.nGemnAxis);

            // The SV_COUNT family reports hardware version in the 0x2613 slot, so only the label
            // text changes.
            if(nDrvFamily == (ushort)eDrvSeries.SV_COUNT)
                lbFPGAVersion.Content = "Hardware Version";
            else
                lbFPGAVersion.Content = "FPGA Version";

            isActive = true;
            // DrvMatch is reset to true on entry so a stale mismatch from an earlier drive does
            // not persist until the new identity reply arrives.
            CommManager.DrvMatch = true;
            ClearParameters();
            ReadParameters();
        }

        /// <summary>
        /// Marks the panel inactive and stops the poll timer; called from Window_Closing as well.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            DisableTimer();
        }

        public bool isObjectListed(ushort index)
        {
            // Uses the same offset masking as CheckFrameUsb, so a frame is claimed by this panel
            // exactly when its masked index is in vectData.
            index = Convert.ToUInt16(index & ~IdxOffset);

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }

            return false;
        }

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }

        /// <summary>
        /// Chooses the string resource file by ParserFile.Culture, falling back to English, and
        /// merges it into this window's resources so XAML lookups resolve to that language.
        /// </summary>
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (ParserFile.Culture)
            {
                case "en-US":
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }
    }
}
