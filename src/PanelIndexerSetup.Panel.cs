/*
 * Runs a panel that edits a block of 64 device objects, 0x3100 to 0x313F, shown eight at a time.
 * Eight IndexDataN arrays list the subindex reads for the eight objects on the current page. Next
 * and Prev move the page base by 8 and point the arrays at the new objects. When connected, values
 * move through msg SDO reads and writes, and received frames are drained in UpdateChartData. When
 * offline, pages move through an in-memory IndexDataOffline store. Save and Restore move data
 * between a comma-separated file and either the device or that store.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;
using System.IO.Ports;
using System.ComponentModel.Design;
using Abt.Controls.SciChart.Model.DataSeries;
using System.Windows.Markup;
using System.Windows.Input.StylusPlugIns;
using System.Timers;

namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Makes one read call per entry of all eight arrays, using the entry's Lenght to pick a
        /// byte, word or double-word read. Entries with any other length are skipped without
        /// notice. The calls target whatever Index each entry holds, so Next and Prev must retarget
        /// the arrays before calling this.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < IndexData0.Length; i++)
            {
                if (IndexData0[i].Lenght == 1) msg.ReadSdoByte(IndexData0[i].Index, IndexData0[i].SubIdx);
                else if (IndexData0[i].Lenght == 2) msg.ReadSdoWord(IndexData0[i].Index, IndexData0[i].SubIdx);
                else if (IndexData0[i].Lenght == 4) msg.ReadSdoDWord(IndexData0[i].Index, IndexData0[i].SubIdx);
            }

            for (int i = 0; i < IndexData1.Length; i++)
            {
                if (IndexData1[i].Lenght == 1) msg.ReadSdoByte(IndexData1[i].Index, IndexData1[i].SubIdx);
                else if (IndexData1[i].Lenght == 2) msg.ReadSdoWord(IndexData1[i].Index, IndexData1[i].SubIdx);
                else if (IndexData1[i].Lenght == 4) msg.ReadSdoDWord(IndexData1[i].Index, IndexData1[i].SubIdx);
            }

            for (int i = 0; i < IndexData2.Length; i++)
            {
                if (IndexData2[i].Lenght == 1) msg.ReadSdoByte(IndexData2[i].Index, IndexData2[i].SubIdx);
                else if (IndexData2[i].Lenght == 2) msg.ReadSdoWord(IndexData2[i].Index, IndexData2[i].SubIdx);
                else if (IndexData2[i].Lenght == 4) msg.ReadSdoDWord(IndexData2[i].Index, IndexData2[i].SubIdx);
            }

            for (int i = 0; i < IndexData3.Length; i++)
            {
                if (IndexData3[i].Lenght == 1) msg.ReadSdoByte(IndexData3[i].Index, IndexData3[i].SubIdx);
                else if (IndexData3[i].Lenght == 2) msg.ReadSdoWord(IndexData3[i].Index, IndexData3[i].SubIdx);
                else if (IndexData3[i].Lenght == 4) msg.ReadSdoDWord(IndexData3[i].Index, IndexData3[i].SubIdx);
            }

            for (int i = 0; i < IndexData4.Length; i++)
            {
                if (IndexData4[i].Lenght == 1) msg.ReadSdoByte(IndexData4[i].Index, IndexData4[i].SubIdx);
                else if (IndexData4[i].Lenght == 2) msg.ReadSdoWord(IndexData4[i].Index, IndexData4[i].SubIdx);
                else if (IndexData4[i].Lenght == 4) msg.ReadSdoDWord(IndexData4[i].Index, IndexData4[i].SubIdx);
            }

            for (int i = 0; i < IndexData5.Length; i++)
            {
                if (IndexData5[i].Lenght == 1) msg.ReadSdoByte(IndexData5[i].Index, IndexData5[i].SubIdx);
                else if (IndexData5[i].Lenght == 2) msg.ReadSdoWord(IndexData5[i].Index, IndexData5[i].SubIdx);
                else if (IndexData5[i].Lenght == 4) msg.ReadSdoDWord(IndexData5[i].Index, IndexData5[i].SubIdx);
            }

            for (int i = 0; i < IndexData6.Length; i++)
            {
                if (IndexData6[i].Lenght == 1) msg.ReadSdoByte(IndexData6[i].Index, IndexData6[i].SubIdx);
                else if (IndexData6[i].Lenght == 2) msg.ReadSdoWord(IndexData6[i].Index, IndexData6[i].SubIdx);
                else if (IndexData6[i].Lenght == 4) msg.ReadSdoDWord(IndexData6[i].Index, IndexData6[i].SubIdx);
            }

            for (int i = 0; i < IndexData7.Length; i++)
            {
                if (IndexData7[i].Lenght == 1) msg.ReadSdoByte(IndexData7[i].Index, IndexData7[i].SubIdx);
                else if (IndexData7[i].Lenght == 2) msg.ReadSdoWord(IndexData7[i].Index, IndexData7[i].SubIdx);
                else if (IndexData7[i].Lenght == 4) msg.ReadSdoDWord(IndexData7[i].Index, IndexData7[i].SubIdx);
            }
        }

        public void StopCommandAndHidePanel() { }

        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Holds msg.lockObj while the whole receive queue is emptied. Each frame goes to
        /// CheckFrameUsb in the order it was dequeued. Other code locking the same object waits
        /// until the queue is empty.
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
            // Only drive families 2, 3 and 9 can edit index values. Every other family, including
            // an unset value of 0, gets the edit group disabled.
            switch (nDrvFamily)
            {
                case 2:
                case 3:
                case 9:
                gbxIndexEdit.IsEnabled = true;
                break;
                default:
                gbxIndexEdit.IsEnabled = false;
                break;
            }
            // bBackupToFile is cleared on entry and on exit, so a backup started in
            // btSaveIndex_Click does not carry over to the next visit.
            isActive = true;
            bBackupToFile = false;

            // These buttons are disabled during save and restore, so entering the panel turns them
            // all back on.
            btCopyIndex.IsEnabled = true;
            btNextIndex.IsEnabled = true; 
            btPrevIndex.IsEnabled = true;
            btRefreshIndex.IsEnabled = true;
            btSaveIndex.IsEnabled = true;
            btRestoreIndex.IsEnabled = true;
            
            ReadParameters();
            timerReadParam.Enabled = false;
        }
        public void ExitPanel()
        {
            isActive = false;
            bBackupToFile = false;
            timerReadParam.Enabled = false;
        }
        public Boolean isPanelActive()
        {
            return isActive;
        }
        /// <summary>
        /// Covers exactly the 64 objects that Next and Prev can reach: page bases 0x3100 to 0x3138
        /// in steps of 8, each with eight objects.
        /// </summary>
        public Boolean isObjectListed(UInt16 index)
        {
            if(index >= 0x3100 && index <= 0x313F) return true;
            else return false;
        }
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
        private void btCopyIndex_Click(object sender, RoutedEventArgs e)
        {
            // Only when connected is a fixed 32-bit value written to object 0x1010 subindex 5.
            // Offline, only a warning is shown.
            if (CommManager.IsConnection)
            {
                msg.WriteSdoDWord(0x1010, 0x05, 0x65766173);
                // The notice text follows sCulture. Any culture other than ko-KR or zh-CN gets the
                // English text.
                switch(sCulture)
                {
                    // The notice closes itself after 3000 ms. It blocks this handler until it
                    // closes.
                    case "en-US":ShowAutoClosingMessageBox("Please wait a few second while saving parameters! This message box will disappear automatically.", " ", 3000);break;
                    case "ko-KR": ShowAutoClosingMessageBox("파라메터 저장을 위해 기다려 주십시오. 저장 후 메시지 창이 사라집니다.", " ", 3000);break;
                    case "zh-CN": ShowAutoClosingMessageBox("为正常保存数据，请等待！待正常保存后，窗口会自动消失..", " ", 3000);break;
                    default: ShowAutoClosingMessageBox("Please wait a few second while saving parameters! This message box will disappear automatically.", " ", 3000); break;
                }
                
            }
            else
            {
                switch (sCulture)
                {
                    case "en-US": System.Windows.MessageBox.Show("Please connect communication in advance to save parameters!"); break;
                    case "ko-KR": System.Windows.MessageBox.Show("파라메터 저장 전에 통신 연결을 해주십시오!"); break;
                    case "zh-CN": System.Windows.MessageBox.Show("保存参数之前，请连接通信.!"); break;
                    default: System.Windows.MessageBox.Show("Please connect communication in advance to save parameters!"); break;
                } 
            }
        }
        public void ShowAutoClosingMessageBox(string message, string caption, short nWait)
        {
            // AutoReset is false, so Elapsed fires once, nWait milliseconds after start. Being a
            // short, the wait tops out at 32767 ms.
            var _timer = new System.Timers.Timer(nWait) { AutoReset = false };
            // Elapsed runs on a thread-pool thread, not the UI thread. The close request therefore
            // has to go through a window message rather than the WPF MessageBox.
            _timer.Elapsed += delegate { TriggerAutoClose(caption); };
            // The timer must start before Show, because Show blocks until the box is closed.
            _timer.Enabled = true;
            System.Windows.MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }
        private void TriggerAutoClose(string caption)
        {
            // The box is found only by its caption. Any top-level window with the same caption
            // text could be the one that gets closed.
            var wHandle = FindWindowByCaption(IntPtr.Zero, caption);
            // If the user has already closed the box, the lookup returns IntPtr.Zero and nothing
            // is sent. PostMessage queues the close without waiting for it.
            if (wHandle != IntPtr.Zero) PostMessage(wHandle, 0x0010 /* WM_CLOSE */, 0, 0);
        }
        private void WriteCurrentIndex()
        {
        }
        private void btSaveIndex_Click(object sender, RoutedEventArgs e)
        {
             // Connected, ReadAllIndexData starts the device reads. bBackupToFile and the zeroed
             // counter mark a backup as running. Every button except Save is disabled until that
             // work re-enables them.
             if (CommManager.IsConnection)
             {
                pgbSaveReadFile.Maximum = (704);
                ReadAllIndexData();
                bBackupToFile = true;
                nCounterBackUpObject = 0;
                btCopyIndex.IsEnabled = false;
                btNextIndex.IsEnabled = false;
                btPrevIndex.IsEnabled = false;
                btRefreshIndex.IsEnabled = false;
                btRestoreIndex.IsEnabled = false;                
            }
             else
             {
                 // Offline saving is allowed only from the last page (base 0x3138, objects up to
                 // 0x313F). Any other page gets a message asking the user to move there first.
                 if (nStartIndexVect >= 0x3138)
                 {
                     pgbSaveReadFile.Maximum = (64);
                     bBackupToFile = true;
                     nCounterBackUpObject = 0;
                     btCopyIndex.IsEnabled = false;
                     btNextIndex.IsEnabled = false;
                     btPrevIndex.IsEnabled = false;
                     btRefreshIndex.IsEnabled = false;
                     btRestoreIndex.IsEnabled = false; 

                     // SaveLsatParameter runs before ReadAllIndexDataOff_line, so whatever it
                     // stores is already in place when the offline read starts.
                     SaveLsatParameter();

                     ReadAllIndexDataOff_line();                 
                 }
                 else
                 {

                     switch (sCulture)
                     {
                         case "en-US": System.Windows.MessageBox.Show("Please move the panel up to [index 63]!"); break;
                         case "ko-KR": System.Windows.MessageBox.Show("패널을 [인덱스 63]까지 이동시켜 주십시오!"); break;
                         case "zh-CN": System.Windows.MessageBox.Show("请移动到【Index 63】界面.!"); break;
                         default: System.Windows.MessageBox.Show("Please move the panel up to [index 63]!"); break;
                     }

                 }
             }
        }

        private void btRestoreIndex_Click(object sender, RoutedEventArgs e)
        {

            // Restore works on one file chosen by the user. Connected, each value is written
            // straight to the device. Offline, values fill IndexDataOffline instead.
            pgbSaveReadFile.Maximum = (800);
            string ln;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Text|*.txt|Csv |*.csv";
            ofd.Title = "Read Index Data";
            // Starts one below 0x3100 because each line containing "INDEX" moves the target up
            // first. The first record then writes to 0x3100, the second to 0x3101, and so on.
            UInt16 nIdxStart = 0x30FF;

            if (CommManager.IsConnection)
            {
                try
                {
                    ofd.ShowDialog();
                    // A cancelled dialog leaves FileName empty, so nothing is read. The dialog's
                    // result is not checked otherwise.
                    if (ofd.FileName != "")
                    {
                        TextReader w = new StreamReader(ofd.FileName);
                        nCounterBackUpObject = 0;
                        pgbSaveReadFile.Value = 0;

                        // Save and navigation are disabled while lines are written, because Yield
                        // lets the dispatcher handle input between writes.
                        btCopyIndex.IsEnabled = false;
                        btNextIndex.IsEnabled = false;
                        btPrevIndex.IsEnabled = false;
                        btRefreshIndex.IsEnabled = false;
                        btSaveIndex.IsEnabled = false;

                        while ((ln = w.ReadLine()) != null)
                        {
                            String[] txt = ln.Split(',');
                            // The match is case-sensitive and can fall anywhere in the line. For
                            // example, a line "INDEX 0" moves the target from 0x30FF to 0x3100.
                            if (ln.Contains("INDEX"))
                            {
                                nIdxStart += 1;
                            }
                            else if (null != txt[0])
                            {
                                // Distance and Reg. Distance are parsed as signed and then cast,
                                // which keeps the two's-complement bits. For example, "-1" is sent
                                // as 0xFFFFFFFF. The other fields must be non-negative or Convert
                                // throws. A line whose value cannot be converted is skipped.
                                try
                                {
                                // Each field name maps to a fixed subindex, from 1 for Index type
                                // to 0x0B for Action. For example, "Velocity,1000" after the first
                                // INDEX line writes 1000 to object 0x3100 subindex 3.
                                if (txt[0] == "Index type") msg.WriteSdoWord(nIdxStart, 0x01, Convert.ToUInt16(txt[1]));
                                else if (txt[0] == "Distance") msg.WriteSdoDWord(nIdxStart, 0x02, (UInt32)Convert.ToInt32(txt[1]));
                                else if (txt[0] == "Velocity") msg.WriteSdoDWord(nIdxStart, 0x03,Convert.ToUInt32(txt[1]));
                                else if (txt[0] == "Acceleration") msg.WriteSdoDWord(nIdxStart, 0x04, Convert.ToUInt32(txt[1]));
                                else if (txt[0] == "Deceleration") msg.WriteSdoDWord(nIdxStart, 0x05,Convert.ToUInt32(txt[1]));
                                else if (txt[0] == "Reg. Distance") msg.WriteSdoDWord(nIdxStart, 0x06, (UInt32)Convert.ToInt32(txt[1]));
                                else if (txt[0] == "Reg. Velocity") msg.WriteSdoDWord(nIdxStart, 0x07, Convert.ToUInt32(txt[1]));
                                else if (txt[0] == "Repeat Count") msg.WriteSdoWord(nIdxStart, 0x08,Convert.ToUInt16(txt[1]));
                                else if (txt[0] == "Dwell Time") msg.WriteSdoWord(nIdxStart, 0x09,Convert.ToUInt16(txt[1]));
                                else if (txt[0] == "Next Index") msg.WriteSdoWord(nIdxStart, 0x0A,Convert.ToUInt16(txt[1]));
                                else if (txt[0] == "Action") msg.WriteSdoWord(nIdxStart, 0x0B,Convert.ToUInt16(txt[1]));
                                }
                                catch (FormatException) { }
                                catch (OverflowException) { }
                                catch (IndexOutOfRangeException) { }
                                // Waits 200000 ticks, which is 20 ms at 100 ns per tick, after
                                // every non-INDEX line, including unrecognised ones, while the UI
                                // keeps updating.
                                Yield(200000);
                            }


                            // The bar counts every line, INDEX lines included, against a maximum
                            // of 800.
                            pgbSaveReadFile.Value += 1;
                            
                        }

                        w.Close();

                        btCopyIndex.IsEnabled = true;
                        btNextIndex.IsEnabled = true;
                        btPrevIndex.IsEnabled = true;
                        btRefreshIndex.IsEnabled = true;
                        btSaveIndex.IsEnabled = true;

                        // After all writes, the page is cleared and read back from the device, so
                        // the display shows the device's values rather than the file's.
                        ClearCurrentData();
                        ReadParameters();
                    }
                }
                catch (IOException eR)
                {
                    // IOException from opening or reading the file is shown as full exception
                    // text. Other exception types are not caught here.
                    System.Windows.Forms.MessageBox.Show(eR.ToString());
                }
            }
            else
            {
                try
                {
                    ofd.ShowDialog();
                    if (ofd.FileName != "")
                    {
                        TextReader w = new StreamReader(ofd.FileName);
                        nCounterBackUpObject = 0;
                        pgbSaveReadFile.Value = 0;
                        // These two counters pick the slot for the current record. The second
                        // counts records within a group of eight, and the first counts groups.
                        int LBiIndexVector = 0, LBiObjectVector = 0;
                    
                        btCopyIndex.IsEnabled = false;
                        btNextIndex.IsEnabled = false;
                        btPrevIndex.IsEnabled = false;
                        btRefreshIndex.IsEnabled = false;
                        btSaveIndex.IsEnabled = false;

                        while ((ln = w.ReadLine()) != null)
                        {
                            String[] txt = ln.Split(',');

                            if (null != txt[0])
                            {
                                // Offline, INDEX lines match no field and are ignored. Records are
                                // told apart only by their Action line.
                                pgbSaveReadFile.Value += 1;
                                // A line whose value cannot be converted is skipped.
                                try
                                {
                                // Index type, Next Index and Action are converted to Int16. The
                                // other fields are kept as unchecked text.
                                if (txt[0] == "Index type") IndexDataOffline[LBiIndexVector, LBiObjectVector].Type = Convert.ToInt16(txt[1]);
                                else if (txt[0] == "Distance") IndexDataOffline[LBiIndexVector, LBiObjectVector].Distance = txt[1];
                                else if (txt[0] == "Velocity") IndexDataOffline[LBiIndexVector, LBiObjectVector].Velocity = txt[1];
                                else if (txt[0] == "Acceleration") IndexDataOffline[LBiIndexVector, LBiObjectVector].Acceleration = txt[1];
                                else if (txt[0] == "Deceleration") IndexDataOffline[LBiIndexVector, LBiObjectVector].Deceleration = txt[1];
                                else if (txt[0] == "Reg. Distance") IndexDataOffline[LBiIndexVector, LBiObjectVector].RegDistance = txt[1];
                                else if (txt[0] == "Reg. Velocity") IndexDataOffline[LBiIndexVector, LBiObjectVector].RegVelocity = txt[1];
                                else if (txt[0] == "Repeat Count") IndexDataOffline[LBiIndexVector, LBiObjectVector].RepeatCnt = txt[1];
                                else if (txt[0] == "Dwell Time") IndexDataOffline[LBiIndexVector, LBiObjectVector].DwellTime = txt[1];
                                else if (txt[0] == "Next Index") IndexDataOffline[LBiIndexVector, LBiObjectVector].NextIndex = Convert.ToInt16(txt[1]);
                                else if (txt[0] == "Action")
                                {
                                    IndexDataOffline[LBiIndexVector, LBiObjectVector].Action = Convert.ToInt16(txt[1]);
                                    // The slot advances only when an Action value converts. If the
                                    // conversion fails, the next record's fields land in the same
                                    // slot.
                                    LBiObjectVector += 1;
                                }
                                }
                                catch (FormatException) { }
                                catch (OverflowException) { }
                                catch (IndexOutOfRangeException) { }
                                 
                                // After eight records the first index advances. After 64 records
                                // it wraps to 0, so a 65th record overwrites slot [0,0]. For
                                // example, the ninth Action sets the second counter to 8, moving
                                // to slot [1,0].
                                if(LBiObjectVector == 8)
                                {                                    
                                    ++LBiIndexVector; LBiObjectVector  = 0;
                                    if (LBiIndexVector == 8) LBiIndexVector = 0;
                                }

                            }
                        }

                        // The store is filled completely before SetIndexParameter is called.
                        this.SetIndexParameter();

                        w.Close();
                        btCopyIndex.IsEnabled = true;
                        btNextIndex.IsEnabled = true;
                        btPrevIndex.IsEnabled = true;
                        btRefreshIndex.IsEnabled = true;
                        btSaveIndex.IsEnabled = true;
                    }
                }
                catch (IOException eR)
                {
                    System.Windows.Forms.MessageBox.Show(eR.ToString());
                }
            }
        }
        /// <summary>
        /// Busy-waits until the given number of 100 ns ticks have passed. Each loop synchronously
        /// invokes an empty delegate at Background priority, so pending higher-priority dispatcher
        /// work such as rendering and input runs first. Button clicks can therefore be handled
        /// while a caller is waiting.
        /// </summary>
        private void Yield(long ticks)
        {
            DateTime target;
            target = DateTime.Now.AddTicks(ticks);

            while (DateTime.Now.Ticks < target.Ticks)
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(
                  delegate
                  {
                      return null;
                  }), null);
            }
        }
        private void btNextIndex_Click(object sender, RoutedEventArgs e)
        {
            if (CommManager.IsConnection)
            {
                // 0x3138 is the base of the last page, holding objects 0x3138 to 0x313F. Next does
                // nothing there.
                if (nStartIndexVect >= 0x3138) return;

                ClearCurrentData();
                nStartIndexVect += 8;
                // Array k is pointed at object base + k in every entry. For example, moving from
                // 0x3100 to 0x3108 makes IndexData7 read 0x310F. The loop uses the length of
                // IndexData0, so every other array must be at least that long.
                for (int i = 0; i < IndexData0.Length; i++)
                {
                    IndexData0[i].Index = nStartIndexVect;
                    IndexData1[i].Index = (ushort)(nStartIndexVect + 1);
                    IndexData2[i].Index = (ushort)(nStartIndexVect + 2);
                    IndexData3[i].Index = (ushort)(nStartIndexVect + 3);
                    IndexData4[i].Index = (ushort)(nStartIndexVect + 4);
                    IndexData5[i].Index = (ushort)(nStartIndexVect + 5);
                    IndexData6[i].Index = (ushort)(nStartIndexVect + 6);
                    IndexData7[i].Index = (ushort)(nStartIndexVect + 7);
                }
                SetLabelIndex(nStartIndexVect);
                SetIndexNumber();

                // Reads run only after the labels and array targets are updated, so the replies
                // belong to the new page.
                ReadParameters();
            }
            else
            {
                // Offline paging uses the same bounds but never touches the arrays.
                // SaveIndexParameterNext runs before SetIndexParameter, after the base has already
                // moved.
                if (nStartIndexVect >= 0x3138) return;

                nStartIndexVect += 8;

                SetLabelIndex(nStartIndexVect);
                SetIndexNumber();
                SaveIndexParameterNext();
                SetIndexParameter();

            }
        }

        private void btPrevIndex_Click(object sender, RoutedEventArgs e)
        {
            if (CommManager.IsConnection)
            {
                // 0x3100 is the first page, so Prev does nothing there. Otherwise the steps mirror
                // btNextIndex_Click, moving 8 objects down.
                if (nStartIndexVect <= 0x3100) return;

                ClearCurrentData();
                nStartIndexVect -= 8;
                for (int i = 0; i < IndexData0.Length; i++)
                {
                    IndexData0[i].Index = nStartIndexVect;
                    IndexData1[i].Index = (ushort)(nStartIndexVect + 1);
                    IndexData2[i].Index = (ushort)(nStartIndexVect + 2);
                    IndexData3[i].Index = (ushort)(nStartIndexVect + 3);
                    IndexData4[i].Index = (ushort)(nStartIndexVect + 4);
                    IndexData5[i].Index = (ushort)(nStartIndexVect + 5);
                    IndexData6[i].Index = (ushort)(nStartIndexVect + 6);
                    IndexData7[i].Index = (ushort)(nStartIndexVect + 7);
                }
                SetLabelIndex(nStartIndexVect);
                SetIndexNumber();

                ReadParameters();
            }
            else
            {
                // Offline, SaveIndexParameterPre runs after the base moves and before
                // SetIndexParameter, mirroring the Next path.
                if (nStartIndexVect <= 0x3100) return;

                nStartIndexVect -= 8;
                SetLabelIndex(nStartIndexVect);
                SetIndexNumber();
                SaveIndexParameterPre();
                SetIndexParameter();
            }
        }
    }
}
