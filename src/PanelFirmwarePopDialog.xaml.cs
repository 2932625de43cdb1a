/*
 * Shows a drive's current software version in a WPF dialog and starts an external firmware program
 * on request. The constructor fills three object descriptors; EnterPanel or ShowCmdPanel sends an
 * SDO read for each through the shared BaseProtocol instance. AddtoQueue hands incoming frames to
 * that instance, then drains its receive queue under its lock, passing each frame to
 * CheckFrameUsb. Only a frame with index 4106 and protocol control 0 changes the dialog, filling
 * the version text box. Closing normally only hides the window; SetKillWindow(true) must be called
 * first for a close to go through.
 */
namespace SelsaVan
{
    public partial class PanelFirmwarePopDialog : System.Windows.Window, IPanel
    {
        private bool isActive;
        private System.EventHandler evtCloseUSBConnectionEvent;
        public event System.EventHandler evtCloseUSBConnection
        {
            add
            {
                // Lock-free add: read the current delegate, combine, and swap it in only if the
                // field still holds what was read; a concurrent add or remove makes the compare
                // fail and the loop retry with the fresh value.
                System.EventHandler eventHandler = evtCloseUSBConnectionEvent;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler eventHandler3 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref evtCloseUSBConnectionEvent, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove so a concurrent change
                // is never overwritten.
                System.EventHandler eventHandler = evtCloseUSBConnectionEvent;
                System.EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler eventHandler3 = (System.EventHandler)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref evtCloseUSBConnectionEvent, eventHandler3, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        /// <summary>
        /// Descriptors read by ReadParameters and matched by isObjectListed; the constructor fills
        /// all three slots.
        /// </summary>
        private PanelFirmwarePopDialog._OBJECT_TUNINNG_[] vectData = new PanelFirmwarePopDialog._OBJECT_TUNINNG_[3];
        private BaseProtocol msg = new BaseProtocol();
        private bool isKillingWindow = false;
        private string sFileNameFw = "";
        private ushort nDrvFamily = 0;
        public PanelFirmwarePopDialog()
        {
            this.InitializeComponent();
            this.SetLanguageDictionary();
            this.vectData[0] = default(PanelFirmwarePopDialog._OBJECT_TUNINNG_);
            this.vectData[0].Index = 4104;
            this.vectData[0].SubIdx = 0;
            this.vectData[0].Lenght = 11;
            this.vectData[1] = default(PanelFirmwarePopDialog._OBJECT_TUNINNG_);
            this.vectData[1].Index = 4105;
            this.vectData[1].SubIdx = 0;
            this.vectData[1].Lenght = 6;
            this.vectData[2] = default(PanelFirmwarePopDialog._OBJECT_TUNINNG_);
            this.vectData[2].Index = 4106;
            this.vectData[2].SubIdx = 0;
            this.vectData[2].Lenght = 6;
        }
        /// <summary>
        /// Hides the window and cancels the close, so the instance stays reusable, unless the kill
        /// flag is set.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ExitPanel();
            this.Hide();
            if (this.isKillingWindow)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }
        private void btOpenFile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        private void btStartDownload_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Subscribers are told before Firmware.exe starts; Close then goes through
            // Window_Closing, which only hides the dialog unless the kill flag is set.
            if (this.evtCloseUSBConnectionEvent != null)
            {
                this.evtCloseUSBConnectionEvent(sender, e);
            }
            System.Diagnostics.Process.Start("Firmware.exe");
            this.Close();
        }
        private void btClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Hide();
        }
        /// <summary>
        /// Builds text from the first nLen data bytes, keeping only letters, digits, punctuation
        /// and whitespace; bytes 'V', '1', 0 give "V1", since 0 is a control character and is
        /// dropped.
        /// </summary>
        private string GetNameFromSdo(FRAMEUSB frame, ushort nLen)
        {
            unsafe
            {
                string result = "";
                for (int i = 0; i < (int)nLen; i++)
                {
                    char c = System.Convert.ToChar(frame.sd.Data[i]);
                    if (char.IsLetterOrDigit(c) || char.IsPunctuation(c) || char.IsWhiteSpace(c))
                    {
                        result += (char)frame.sd.Data[i];
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Queue operations are delegated to the shared BaseProtocol instance.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return this.msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            // Every added frame triggers an immediate drain of the receive queue.
            this.msg.AddtoQueue(fr);
            this.UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return this.msg.GetNumberSendFrame();
        }
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and byte count go through msg.SWAP16 before use, so the comparison with 4106
            // and the length passed to GetNameFromSdo use the swapped values.
            ushort index = this.msg.SWAP16(frame.sd.Index);
            ushort nLen = this.msg.SWAP16(frame.sd.NumberofBytes);
            int protocolCtrl = 0;
            if (frame.sd.ProtocolCtrl == protocolCtrl)
            {
                // Only object 4106 is shown; frames for the other requested objects are consumed
                // without effect.
                if (index == 4106)
                {
                    this.txtCurrentSwVersion.Text = this.GetNameFromSdo(frame, nLen);
                }
            }
        }
        public void ClearQueue()
        {
            this.msg.ClearAllQueue();
        }
        private void ClearParameters()
        {
            this.txtCurrentSwVersion.Text = "";
        }
        /// <summary>
        /// Sends one read request per descriptor, in array order 4104, 4105, 4106; replies arrive
        /// later through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            int i = 0;
            while (i < this.vectData.Length)
            {
                this.msg.ReadSdoWord(this.vectData[i].Index, this.vectData[i].SubIdx);
                i++;
            }
        }
        public void StopCommandAndHidePanel()
        {
        }
        /// <summary>
        /// Unlike EnterPanel, this neither sets the active flag nor clears the old version text
        /// before reading.
        /// </summary>
        public void ShowCmdPanel()
        {
            this.ReadParameters();
        }
        public void UpdateChartData()
        {
            bool lockTaken = false;
            object lockObj = this.msg.lockObj;
            try
            {
                // The ref flag lets the finally block call Exit only when the lock was really
                // acquired.
                System.Threading.Monitor.Enter(lockObj, ref lockTaken);
                // The count is read again after every dequeue, so a single call handles every
                // waiting frame.
                while (this.msg.queueRcvReq.nCount() > 0)
                {
                    this.CheckFrameUsb(this.msg.queueRcvReq.DeToQueue());
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(lockObj);
                }
            }
        }
        public void EnterPanel()
        {
            this.isActive = true;
            // The text is cleared before the reads, so a stale version never stays visible while
            // the new reply is pending.
            this.ClearParameters();
            this.ReadParameters();
        }
        public void ExitPanel()
        {
            this.isActive = false;
        }
        /// <summary>
        /// Linear search over the three descriptors: 4105 returns true, 4107 returns false.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            for (int i = 0; i < this.vectData.Length; i++)
            {
                if ((int)index == (int)this.vectData[i].Index)
                {
                    return true;
                }
            }
            return false;
        }
        public void SetDriveFamily(ushort drvType)
        {
            this.nDrvFamily = drvType;
        }
        public bool isPanelActive()
        {
            return this.isActive;
        }
        /// <summary>
        /// Must be set to true before Close for the window to really close instead of hiding.
        /// </summary>
        public void SetKillWindow(bool value)
        {
            this.isKillingWindow = value;
        }
        /// <summary>
        /// Picks the Korean or Simplified Chinese string file by ParserFile.Culture, otherwise the
        /// default file, and merges it into this window's resources; the constructor calls it right
        /// after InitializeComponent.
        /// </summary>
        private void SetLanguageDictionary()
        {
            System.Windows.ResourceDictionary resourceDictionary = new System.Windows.ResourceDictionary();
            string culture = ParserFile.Culture;
            if (culture == "ko-KR")
            {
                resourceDictionary.Source = new System.Uri("..\\Resources\\StringResource.ko-KR.xaml", System.UriKind.Relative);
            }
            else if (culture == "zh-CN")
            {
                resourceDictionary.Source = new System.Uri("..\\Resources\\StringResource.zh-CN.xaml", System.UriKind.Relative);
            }
            else
            {
                resourceDictionary.Source = new System.Uri("..\\Resources\\StringResources.xaml", System.UriKind.Relative);
            }
            this.Resources.MergedDictionaries.Add(resourceDictionary);
        }
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
    }
}
