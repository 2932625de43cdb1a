/*
 * Shows a 16-entry alarm history in a grid, filled by reading drive objects through a
 * BaseProtocol. EnterPanel or the Read All button queue SDO reads for the alarm texts at 0x2702
 * and, for drive families 3 and up, the time stamps at 0x2703. Replies passed to AddtoQueue are
 * drained by UpdateChartData and decoded in CheckFrameUsb into the row objects. Closing only hides
 * the window unless SetKillWindow(true) was called.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace SelsaVan
{
    using System.Linq;
    /// <summary>
    /// PanelErrHistory.xaml の相互作用ロジック
    /// </summary>
    public partial class PanelErrHistory : Window, IPanel
    {
        private enum CommandArgAllarm : ushort { RESET = 0x0001 };
        private enum CommandCodeAllarm : ushort { ALRM = 0x0003 };
        private bool isActive;

        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };
        /// <summary>
        /// Entries 0 to 15 read the alarm texts at 0x2702 as words, entries 16 to 31 the time
        /// stamps at 0x2703 as double words, both with subindexes 1 to 16; ReadParameters relies on
        /// this split when it reads only half.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[32];
        BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// ListAlm and FaultAlarms hold the same 16 FaultAlm objects, so writing through either one
        /// changes the grid row.
        /// </summary>
        List<FaultAlm> ListAlm = new List<FaultAlm>();
        FaultAlm[] FaultAlarms = new FaultAlm[16];
        string[] Alarms = new string[16];

        public PanelErrHistory() {
            InitializeComponent();
            this.Closing += Window_Closing;

            for(int i=0; i < dataGrid1.Columns.Count; i++) {
                dataGrid1.Columns[i].IsReadOnly = true;
            }
            dataGrid1.CanUserDeleteRows = false;
            dataGrid1.ItemsSource = ListAlm;

            for (int i = 0; i < FaultAlarms.Length; i++) {
                vectData[i] = new _OBJECT_TUNINNG_();
                vectData[i].Index = (ushort)0x2702;
                vectData[i].SubIdx = (byte)(i + 1);
                vectData[i].Lenght = 2;

                FaultAlarms[i] = new FaultAlm();
                FaultAlarms[i].Num = System.Convert.ToString(i + 1);
                FaultAlarms[i].Message = "                                                    ";
                if(i == 0)                        FaultAlarms[i].Comment = "Newest alarm";
                else if(i == FaultAlarms.Length-1) FaultAlarms[i].Comment = "Oldest alarm";
                ListAlm.Add(FaultAlarms[i]);

                vectData[16+i] = new _OBJECT_TUNINNG_();
                vectData[16+i].Index = (ushort)0x2703;
                vectData[16+i].SubIdx = (byte)(i + 1);
                vectData[16+i].Lenght = 4;
            }
        }

        private class FaultAlm
        {
            public string Num { get; set; }
            public string Message { get; set; }
            public string Time { get; set; }
            public string Comment { get; set; }
        }

        private bool isKillingWindow = false;
        /// <summary>
        /// ExitPanel and Hide always run; the close itself is cancelled unless SetKillWindow(true)
        /// was called, so the window can be shown again with its rows kept.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e) {
            this.ExitPanel();
            this.Hide();

            if (!isKillingWindow)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        public FRAMEUSB DeQueueData() {
            return msg.DeQueueData();
        }

        /// <summary>
        /// After queueing, UpdateChartData drains msg.queueRcvReq and decodes whatever frames are
        /// there.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr) {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame() {
            return msg.GetNumberSendFrame();
        }

        unsafe public void CheckFrameUsb(FRAMEUSB frame) {
            ushort index = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            ushort byteswrite = msg.SWAP16(frame.sd.NumberofBytes);
            // Clears the offset bits set in EnterPanel, e.g. with IdxOffset 0x0800 an incoming
            // 0x2F02 becomes 0x2702.
            index &= (ushort)(~IdxOffset);

            if (frame.sd.ProtocolCtrl == 0) {
                 switch (index) {
                    case 0x2702:
                        // Accepts only subindexes 1 to 16 and at most 28 bytes; bytes that are not
                        // letters, digits, punctuation or white space, such as NUL or other
                        // control characters, are dropped from the text.
                        if((subidx <= 16) && (subidx > 0) && (byteswrite <= 28))
                        {   
                            //read alarm no x
                            string alm = "";
                            for (int i = 0; i < byteswrite; i++)
                            {
                                char ch = System.Convert.ToChar(frame.sd.Data[i]);
                                if (char.IsLetterOrDigit(ch) || char.IsPunctuation(ch) || char.IsWhiteSpace(ch))  
                                    alm += (char)frame.sd.Data[i];
                            }
                            ListAlm[subidx-1].Message = alm;
                        }           
                    break;

                    case 0x2703:
                        // Treats the hex digits of DataLDWord as fields: padded to 16 digits,
                        // digits 4-5, 6-7 and 2-3 form the date part and 10-11, 12-13, 14-15 the
                        // time, while digits 0-1 and 8-9 are ignored; e.g. 0x0012345600789ABC
                        // becomes 34/56/2012 78:9A:BC.
                        string dt = string.Format("{0:X}", frame.sd.DataLDWord).PadLeft(16, '0');
                        dt = dt.Substring(4, 2) + "/" + dt.Substring(6, 2) + "/20" + dt.Substring(2, 2) + " " +
                                dt.Substring(10, 2) + ":" + dt.Substring(12, 2) + ":" + dt.Substring(14, 2);
                        FaultAlarms[subidx-1].Time = dt;
                    break;                
                    default:
                    break;
                }             
            }
            // FaultAlm raises no change notifications and ListAlm is a plain List, so the grid
            // shows new values only after this refresh, which runs even for frames that were not
            // decoded.
            dataGrid1.Items.Refresh();
        }

        public void ClearQueue() {
            msg.ClearAllQueue();
        }

        ushort nDrvFamily = 0;
        ushort IdxOffset = 0;

        void ClearParameters() {
            
        }

        void ReadParameters() {
            // Families below 3 read only the first half of vectData, that is, the 16 alarm texts
            // without time stamps.
            int nMax = (nDrvFamily >= 3) ? vectData.Length : vectData.Length>>1;

            for (int i = 0; i < nMax; i++) {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index,vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 8)
                    msg.ReadSdoWordLen(vectData[i].Index, vectData[i].SubIdx, vectData[i].Lenght);
            }
        }

        public void StopCommandAndHidePanel() {

        }

        public void ShowCmdPanel() {
            ReadParameters();
        }

        public void UpdateChartData() {
            int i;
            lock (msg.lockObj) {
                // The count is taken once, so exactly that many frames are dequeued while
                // msg.lockObj is held.
                for (i = msg.queueRcvReq.nCount(); i > 0; i--) {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        public void EnterPanel() {
            IdxOffset = 0;
            // For family 4 the offset is nGemnAxis times 2048, e.g. 1 gives 0x0800; SetDriveFamily
            // must run before EnterPanel so both this offset and the read count in ReadParameters
            // use the right family.
            if (this.nDrvFamily == 4) IdxOffset = (ushort)(MainWindow.nGemnAxis * 2048);
            
            this.isActive = true;
            this.ClearParameters();
            this.ReadParameters();
        }

        public void ExitPanel() {
            this.isActive = false;
        }

        public bool isObjectListed(ushort index) {
            // Masks the index the same way CheckFrameUsb does, so after masking only 0x2702 and
            // 0x2703 match.
            index &= (ushort)(~IdxOffset);

            for (int i = 0; i < vectData.Length; i++) {
                if( index == vectData[i].Index) return true;
            }
            return false;
        }

        public void SetDriveFamily(ushort drvType) {
            this.nDrvFamily = drvType;
        }

        public bool isPanelActive() {
            return this.isActive;
        }

        public void SetKillWindow(bool value) {
            this.isKillingWindow = value;
        }

        private void btReadAll_Click(object sender, RoutedEventArgs e) {
            ReadParameters();
        }

        private void btReset_Click(object sender, RoutedEventArgs e) {
            // Sends the ALRM command with the RESET argument; the grid is not re-read afterwards.
            msg.SendCmdDriveMov((ushort)CommandCodeAllarm.ALRM, (ushort)CommandArgAllarm.RESET);
        }
    }
}
