/*
 * Shows a drive's object dictionary in a WPF DataGrid. Users can read, edit, range-check and write
 * its entries, and back the values up to, or restore them from, a comma-separated text file.
 * RefreshDbase turns ObjectIndx data into rows and binds them. ShowRowsParameters then filters the
 * grid to one index group and, while online, queues read requests through msg. Replies come in
 * through AddtoQueue, which drains the receive queue into CheckFrameUsb; it decodes each frame
 * into its row and drives backup and restore progress. Grid edits go through OnKeyDownHandlerDec
 * or OnKeyDownHandlerHex before WriteSelectedObject sends them, and the drive family from
 * SetDriveFamily plus the current group prefix shape the filters.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization;
using System.Reflection;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelDataBaseModel.xaml
    /// </summary>
    public partial class PanelDataBaseModel : UserControl, IPanel
    {
        
        #region colIdx
        /// <summary>
        /// Column positions in dBase. Each value serves as an index into dBase.Columns and is also
        /// compared with the current column's DisplayIndex, so the members must follow the grid's
        /// column order. If the grid's columns are reordered without changing this enum, the radio
        /// buttons hide the wrong columns and Enter is routed to the wrong handler.
        /// </summary>
        private enum Col
        {
            /// <summary>
            /// INDEX is pinned to 0, so the later members count up from the first column and
            /// PARAMSET ends up at 14, the fifteenth column.
            /// </summary>
            INDEX = 0,
            SUBIDX,
            NAME,
            /// <summary>
            /// VALUE (3) and VALUEHEX (4) are the only columns whose Enter key dBase_PreviewKeyDown
            /// turns into a validated write.
            /// </summary>
            VALUE,
            VALUEHEX,
            DEFAULT,
            DEFAULTDEC,
            RW,
            TYPE,
            UNIT,
            MIN,
            MAX,
            MINDEC,
            MAXDEC,
            PARAMSET
        }
        #endregion
        /// <summary>
        /// Static, so a single lock object is shared by every instance of the panel. It serialises
        /// access to msg's send and receive queues in DeQueueData, AddtoQueue and UpdateChartData.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Default collection view over listDs402.ObjList, created once in AdjustColumn. Every
        /// group filter is assigned to it, so it must exist before ShowRowsParameters or
        /// btOpen_Click set a Filter.
        /// </summary>
        private ICollectionView grpView;
        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported by isPanelActive.
        /// </summary>
        bool isActive = false;
        Boolean[] bRenderTab = new bool[10];
        /// <summary>
        /// Protocol object for all SDO traffic. Its write and read calls produce request frames
        /// that DeQueueData hands out, and AddtoQueue feeds reply frames back in through its
        /// receive queue.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Holds one row per object and sub-object; its ObjList is the grid's ItemsSource. Rows are
        /// matched to reply frames and to backup file lines by their ObjecIndex and SubIndex text.
        /// </summary>
        ViewModelCiaDs402 listDs402 = new ViewModelCiaDs402();
        /// <summary>
        /// Both flags gate ShowRowsParameters: bStartDbase is set by the constructor and
        /// bStartDbaseXml only by RefreshDbase. No group filter or group read happens before a
        /// dictionary has been loaded.
        /// </summary>
        bool bStartDbase = false;
        bool bStartDbaseXml = false;
        /// <summary>
        /// Drive family from SetDriveFamily. Family 4 adds a second index block, 8 higher, to
        /// groups 0 to 6; families 4 and 5 change which indexes are backed up, restored and shown
        /// on the motor tab.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Last tab number passed to ShowRowsParameters, reused by btRefreshData_Click and checked
        /// by chkShowMotorDB_Unchecked.
        /// </summary>
        private ushort nCurrentIndexTab;
        // The panel starts on group 0 (nCurrentIndexTab = 0), whose filter is "0x20".
        private string sCurrentIndexFilterTab = "0x20";
        /// <summary>
        /// Set by SetOnlineStatus. Only ReadTabsParameter checks it, so backup reads and all writes
        /// are queued whatever its value.
        /// </summary>
        bool bOnline = false;
        private uint drive_enabled;
        /// <summary>
        /// Backup and restore are both driven by incoming frames. btSave_Click raises bBackupToFile
        /// and btOpen_Click raises bRestoreFromFile; CheckFrameUsb advances and ends them.
        /// EnterPanel and ExitPanel clear both, which abandons any run in progress.
        /// </summary>
        bool bBackupToFile;
        bool bRestoreFromFile;
        /// <summary>
        /// Counts data replies during a backup, and values accepted from the file during a restore.
        /// CheckFrameUsb compares it with the row count to decide when the backup file is written.
        /// </summary>
        uint nCounterBackUpObject;
        /// <summary>
        /// Culture name taken once in the constructor. Message boxes switch on it: "en-US", "ko-KR"
        /// and "zh-CN" have their own text, and any other value falls back to the English text.
        /// </summary>
        string sCulture = "";

        public uint Drive_Enabled
        {
            get { return drive_enabled; }
            set { drive_enabled = value; }
        }

        /// <summary>
        /// Builds the panel with group 0 selected and the decimal layout shown; no rows exist until
        /// RefreshDbase is called.
        /// </summary>
        public PanelDataBaseModel()
        {
            // Must come first: the controls used on the following lines only exist after the XAML
            // is loaded.
            InitializeComponent();
            // AdjustColumn re-enables both buttons once the grid is bound to the row list.
            btRestoreToDefault.IsEnabled = false;
            btReadSelected.IsEnabled = false;
            nCurrentIndexTab = 0;
            // Checking the radio button raises rbtDec_Checked, so the grid starts with the decimal
            // columns visible and the hex ones hidden.
            rbtDec.IsChecked = true;

            // No backup or restore runs at start; CheckFrameUsb only counts frames while one of
            // these flags is set.
            bBackupToFile = false;
            bRestoreFromFile = false;
            // ShowRowsParameters still waits for RefreshDbase to set bStartDbaseXml before it
            // filters or reads anything.
            bStartDbase = true;
            // Read once here; later changes to ParserFile.Culture do not change the language of
            // this panel's message boxes.
            sCulture = ParserFile.Culture;
        }

        /// <summary>
        /// Checking the box sends the SetWriteEEPROMSoon request. EnterPanel and ExitPanel clear
        /// the box, which raises the Unchecked handler below when it was checked.
        /// </summary>
        private void chkSaveEEPROMSoon_Checked(object sender, RoutedEventArgs e)
        {
            SetWriteEEPROMSoon();
        }

        /// <summary>
        /// Sends the release request that undoes SetWriteEEPROMSoon. WPF raises this only when the
        /// box changes from checked to unchecked.
        /// </summary>
        private void chkSaveEEPROMSoon_Unchecked(object sender, RoutedEventArgs e)
        {
            RealeseWriteEEPROMSoon();
        }

        private void btSaveToEEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Sends one fixed 32-bit value to object 0x1010 sub-index 1; btSaveEEPROM_Click sends
            // the identical request.
            msg.WriteSdoDWord(0x1010, 0x01, 0x65766173);
        }

        /// <summary>
        /// Decimal mode shows VALUE, MIN, MAX and DEFAULTDEC and hides their counterparts. Hidden
        /// still reserves the hidden columns' space in the layout, unlike Collapsed. This handler
        /// and rbtHex_Checked must stay exact mirror images, or a column would end up shown twice
        /// or not at all.
        /// </summary>
        private void rbtDec_Checked(object sender, RoutedEventArgs e)
        {
            dBase.Columns[(byte)Col.VALUE].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.MIN].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.MAX].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.DEFAULTDEC].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.VALUEHEX].Visibility = System.Windows.Visibility.Hidden;
            dBase.Columns[(byte)Col.DEFAULT].Visibility = System.Windows.Visibility.Hidden;
            dBase.Columns[(byte)Col.MINDEC].Visibility = System.Windows.Visibility.Hidden;
            dBase.Columns[(byte)Col.MAXDEC].Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Exact complement of rbtDec_Checked: VALUEHEX, DEFAULT, MINDEC and MAXDEC become visible
        /// and the decimal set is hidden.
        /// </summary>
        private void rbtHex_Checked(object sender, RoutedEventArgs e)
        {
            dBase.Columns[(byte)Col.VALUEHEX].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.DEFAULT].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.MINDEC].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.MAXDEC].Visibility = System.Windows.Visibility.Visible;
            dBase.Columns[(byte)Col.VALUE].Visibility = System.Windows.Visibility.Hidden;
            dBase.Columns[(byte)Col.MIN].Visibility = System.Windows.Visibility.Hidden;
            dBase.Columns[(byte)Col.MAX].Visibility = System.Windows.Visibility.Hidden;
            dBase.Columns[(byte)Col.DEFAULTDEC].Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Resets the current group to its default values after a Yes answer. Any other answer,
        /// including closing the box, leaves rows and drive untouched.
        /// </summary>
        private void btRestoreToDefault_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult mbResult =MessageBoxResult.None;

            // The question's language follows sCulture; every branch asks the same Yes/No
            // question.
            switch (sCulture)
            {
                case "en-US":
                    mbResult = System.Windows.MessageBox.Show("Do you want to reset parameters?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;

                case "ko-KR":
                    mbResult = System.Windows.MessageBox.Show("파라메터 초기화 하시겠습니까?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;

                case "zh-CN":
                    mbResult = System.Windows.MessageBox.Show("要初始化参数吗？", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;
                default:
                    mbResult = System.Windows.MessageBox.Show("Do you want to reset parameters?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    break;
            
            }
            // Defaults are copied into the rows first because WriteAllObjects sends each row's
            // ValDec. Both calls get the same sCurrentIndexFilterTab, so the rows reset are the
            // rows written. After loading a dictionary this is group 0, "0x20".
            if( mbResult == MessageBoxResult.Yes)
            {
                ReWriteDefaultValue(sCurrentIndexFilterTab);
                WriteAllObjects(sCurrentIndexFilterTab, true);
            }
        }

        /// <summary>
        /// Re-applies the current tab's filter and, while online, re-reads its rows.
        /// </summary>
        private void btRefreshData_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(nCurrentIndexTab);
        }

        /// <summary>
        /// Copies each matching row's default into its value cells without sending anything;
        /// WriteAllObjects does the sending. A row qualifies when it is "rw", has a non-empty
        /// DefValue, and its index starts with FilterTap (or, for family 4, with the alternate
        /// block). DefValue is read as base-16 text, so "0xFFFE" on an INT row gives ValDec "-2".
        /// Types WriteValueDecFromHex does not handle, such as REAL, get an empty ValDec and are
        /// then skipped by WriteAllObjects.
        /// </summary>
        private void ReWriteDefaultValue(string FilterTap)
        {
            ushort nLen=0;
            byte Val1=0;
            ushort Val2=0;
            uint Val3=0;
            bool bValid = false;
            string sFilterAltern;
            // The alternate block adds 8 to the two hex digits after "0x": "0x21" reads "21" as
            // 0x21, adds 8 to get 0x29 and becomes "0x29". This is the same pairing
            // ShowRowsParameters uses for family 4. Filters shorter than four characters, such as
            // "0x1" or "0x6", are used unchanged.
            if (FilterTap.Length >= 4)
            {
                bool bRes;
                short nIntValue;
                bRes = short.TryParse(FilterTap.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.CurrentCulture , out nIntValue);
                nIntValue += 8;
                sFilterAltern = FilterTap.Substring(0, 2) + nIntValue.ToString("X");
            }
            else
                sFilterAltern = FilterTap;            
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                // Only family 4 also accepts rows from the alternate block; other families match
                // the filter prefix alone.
                if (nDrvFamily == 4)
                    bValid= listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].DefValue.Equals("") && (listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(FilterTap) || listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(sFilterAltern));
                else
                    bValid = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].DefValue.Equals("") && listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(FilterTap);
                if(bValid)
                {
                    // ValDec gets the decimal text and ValHex the default's own text, so both
                    // cells agree before the write.
                    listDs402.ObjList[i].ValDec = WriteValueDecFromHex(listDs402.ObjList[i].DefValue, listDs402.ObjList[i].DataType);
                    listDs402.ObjList[i].ValHex = listDs402.ObjList[i].DefValue;
                    // Red marks rows changed locally but not yet written, the same colour
                    // dBase_PreviewKeyDown gives a row being typed into.
                    listDs402.ObjList[i].ColorRes = Brushes.Red;
                }
            }
          }

        /// <summary>
        /// Sends each qualifying row's ValDec to the drive, one SDO write per row. With bWithFilter
        /// false, every "rw" row with a non-empty ValDec is sent. Otherwise the index must also
        /// match FilterTap, or the alternate block for family 4, as in ReWriteDefaultValue. Index
        /// and sub-index are parsed as hex after their two-character prefix, so "0x2010" and "0x1"
        /// address object 0x2010 sub-index 1.
        /// </summary>
        private void WriteAllObjects(string FilterTap, bool bWithFilter)
        {
            ushort nLen = 0;
            byte Val1 = 0;
            ushort Val2 = 0;
            uint Val3 = 0;
            bool bValid = false;
            string sFilterAltern;
            // Alternate block built as in ReWriteDefaultValue; for example "0x26" gives "0x2E".
            if (FilterTap.Length >= 4)
            {
                bool bRes;
                short nIntValue;
                bRes=short.TryParse(FilterTap.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nIntValue);
                nIntValue += 8;
                sFilterAltern = FilterTap.Substring(0, 2) + nIntValue.ToString("X");
            }
            else
                sFilterAltern = FilterTap;
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                // Unfiltered mode ignores both the prefix and the drive family.
                if (!bWithFilter)
                    bValid = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].ValDec.Equals("");
                else {
                    if (nDrvFamily == 4)
                        bValid = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].ValDec.Equals("") && (listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(FilterTap) || listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(sFilterAltern));
                    else
                        bValid = listDs402.ObjList[i].RW.Equals("rw") && !listDs402.ObjList[i].ValDec.Equals("") && listDs402.ObjList[i].ObjecIndex.ToString().StartsWith(FilterTap);

                }
                if (bValid)
                {
                    // Rows whose type is not a 1, 2 or 4 byte integer leave nLen at 0, so no
                    // write is sent for them.
                    nLen = 0;
                    // WriteValueFromDb throws on text outside the type's range, such as "300" for
                    // a BYTE. Nothing here catches it, so rows after that one are not sent.
                    WriteValueFromDb(listDs402.ObjList[i].ValDec, listDs402.ObjList[i].DataType, ref nLen, ref Val1, ref Val2, ref Val3);
                    if (nLen == 1)
                    {
                        msg.WriteSdoByte(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), Val1);
                    }
                    else if (nLen == 2)
                    {
                        msg.WriteSdoWord(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), Val2);
                    }
                    else if (nLen == 4)
                    {
                        msg.WriteSdoDWord(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), Val3);
                    }
                    // The row turns green as soon as the write call returns, before any reply from
                    // the drive.
                    listDs402.ObjList[i].ColorRes = Brushes.Green;
                    // Pauses 50 ms after each qualifying row on the calling thread, which is the
                    // UI thread when this is reached from a button; 40 rows block it for about 2
                    // seconds.
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Sends one row's ValDec. STRING is checked before the length, so its text goes out as a
        /// char array. REAL is converted with Convert.ToSingle in the current culture and sent as a
        /// float. Other types use the 1, 2 or 4 byte value from WriteValueFromDb. Read-only rows
        /// and empty values are ignored.
        /// </summary>
        private void WriteSelectedObject(CiaDs402 ItemToWrite)
        {
            ushort nLen = 0;
            byte Val1 = 0;
            ushort Val2 = 0;
            uint Val3 = 0;


            if (ItemToWrite.RW.Equals("rw") && !ItemToWrite.ValDec.Equals(""))
            {
                // Called for every type first. STRING and REAL match none of its branches, so it
                // only fills the length and raw values used by the integer cases below.
                WriteValueFromDb(ItemToWrite.ValDec, ItemToWrite.DataType, ref nLen, ref Val1, ref Val2, ref Val3);
                if (ItemToWrite.DataType.StartsWith("STRING"))
                {
                    char[] val = ItemToWrite.ValDec.ToCharArray();
                    msg.WriteSdoArrByte(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), val);
                }
                else if (ItemToWrite.DataType == "REAL")
                {
                    // Convert.ToSingle throws on text that does not parse in the current culture;
                    // OnKeyDownHandlerDec checks REAL text with GetValueConv<float> before calling
                    // here.
                    float val = Convert.ToSingle(ItemToWrite.ValDec);
                    msg.WriteSdoFloat(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), val);

                }
                else if (nLen == 1)
                {
                    msg.WriteSdoByte(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), Val1);
                }
                else if (nLen == 2)
                {
                    msg.WriteSdoWord(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), Val2);
                }
                else if (nLen == 4)
                {
                    msg.WriteSdoDWord(Convert.ToUInt16(ItemToWrite.ObjecIndex.Substring(2), 16), Convert.ToByte(ItemToWrite.SubIndex.Substring(2), 16), Val3);
                }
                // Green is set whenever the row passed the "rw" and non-empty test, including a
                // type that matched no branch above.
                ItemToWrite.ColorRes = Brushes.Green;
            }
        }

        /// <summary>
        /// Same request as btSaveToEEPROM_Click.
        /// </summary>
        private void btSaveEEPROM_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(0x1010, 0x01, 0x65766173);
        }

        private void btRestoreEEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Sends one fixed 32-bit value to object 0x1011 sub-index 1; the grid is not re-read
            // afterwards.
            msg.WriteSdoDWord(0x1011, 0x01, 0x64616F6C);
        }

        /// <summary>
        /// Starts a backup: a read request is queued for every row, and CheckFrameUsb counts the
        /// replies and writes the file once the last row answers. When MainWindow.nGemnAxis is 1, a
        /// message is shown and nothing is read.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.nGemnAxis == 1)
            {
                MessageBox.Show("A축으로 변경 후 파일 저장을 실행하십시오");
                return;
            }
            // RW_Object is raised around the queued reads and lowered afterwards, the same bracket
            // used by dBase_PreviewKeyDown and ShowRowsParameters.
            BaseProtocol.RW_Object = true;
            ReadAllObjects();
            // Raised after the reads are queued. CheckFrameUsb counts replies toward the backup
            // only while this flag is set.
            bBackupToFile = true;
            // The counter starts from zero for each backup, whatever a previous run left in it.
            nCounterBackUpObject = 0;
            // The bar gets 20 steps of headroom over the row count: 300 rows give a maximum of
            // 320. CheckFrameUsb stops moving the bar once the counter passes that maximum.
            brBackUpParam.Maximum = listDs402.ObjList.Count+20;
            BaseProtocol.RW_Object = false;
        }

        /// <summary>
        /// Asks for a file name and writes one line per kept row in the form
        /// index,sub-index,name,decimal value, which btOpen_Click reads back. Cancelling the dialog
        /// leaves FileName empty and only updates the status label. Only IOException is caught and
        /// shown.
        /// </summary>
        private void BackUpToFile()
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog;

            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // Both filter entries accept the same comma-separated content; the extension does not
            // change the format written.
            saveFileDialog.Filter = "Text|*.txt|Csv |*.csv";
            saveFileDialog.Title = "Save Database Objects";
            try
            {

                saveFileDialog.ShowDialog();

                // ShowDialog's result is not checked; an empty FileName is what marks a cancelled
                // dialog.
                if (saveFileDialog.FileName != "")
                {
                    System.IO.TextWriter tw;
                    tw = new System.IO.StreamWriter(saveFileDialog.FileName);
                    for (int i = 0; i < listDs402.ObjList.Count; i++)
                    {

                        // For families other than 4 and 5, rows under 0x1, 0x27 and 0x28 are left
                        // out, and the next branch adds the 0x28 rows back when chkShowMotorDB is
                        // checked. Families 4 and 5 instead leave out only 0x1, 0x270 and 0x2F0,
                        // so the rest of their 0x27 and 0x2F blocks is saved.
                        if (nDrvFamily != 4 && nDrvFamily != 5 && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x27") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x28"))
                        {
                            // Both branches write the same line, so REAL rows are saved as their
                            // ValDec text like any other type.
                            if (listDs402.ObjList[i].DataType == "REAL")
                            {
                                tw.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                tw.WriteLine();
                            }
                            else
                            {
                                tw.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                tw.WriteLine();
                            }
                        }
                        else if (nDrvFamily != 4 && nDrvFamily != 5 && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x27") && chkShowMotorDB.IsChecked == true && listDs402.ObjList[i].ObjecIndex.StartsWith("0x28"))
                        {
                            if (listDs402.ObjList[i].DataType == "REAL")
                            {
                                tw.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                tw.WriteLine();
                            }
                            else
                            {
                                tw.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                tw.WriteLine();
                            }
                        }
                        else if ((nDrvFamily == 4 || nDrvFamily == 5) && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x1") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x270") && !listDs402.ObjList[i].ObjecIndex.StartsWith("0x2F0"))
                        {
                            if (listDs402.ObjList[i].DataType == "REAL")
                            {
                                tw.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                tw.WriteLine();
                            }
                            else
                            {
                                tw.Write(listDs402.ObjList[i].ObjecIndex + "," + listDs402.ObjList[i].SubIndex + "," + listDs402.ObjList[i].Name + "," + listDs402.ObjList[i].ValDec);
                                tw.WriteLine();
                            }
                        }
                    }
                    // Reached only after every row has been written; the writer is closed before
                    // the label reports success.
                    tw.Close();
                    lbProgress.Content = "File saved.";
                }
                else
                {
                    lbProgress.Content = "File not saved.";
                }
            }
            catch (System.IO.IOException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }

           
        }

        /// <summary>
        /// Restores values from a file written by BackUpToFile. The file is read twice: once to
        /// count its lines for the progress bar, then to apply them. Each line is matched by exact
        /// index and sub-index text. Accepted values go through OnKeyDownHandlerDec, so each is
        /// range-checked and written on its own. When MainWindow.nGemnAxis is 1, a message is shown
        /// and nothing is read.
        /// </summary>
        private void btOpen_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog;
            string strLine;
            uint nLineCount;
            string[] splitLine;
            int i1;
            string index_obj;
            string sRW;
            string sCurrentIndexFilterTab1 = "";
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Text|*.txt|Csv |*.csv";
            openFileDialog.Title = "Read Database Objects";
            nLineCount = 0;
            if (MainWindow.nGemnAxis == 1)
            {
                MessageBox.Show("A축으로 변경 후 파일 불러오기 실행하십시오");
                return;
            }
            try
            {
                if (listDs402 == null) return;

                openFileDialog.ShowDialog();


                // An empty FileName means the dialog was cancelled, and nothing is read or
                // written.
                if (openFileDialog.FileName != "")
                {
                    System.IO.TextReader tr;
                    tr = new System.IO.StreamReader(openFileDialog.FileName);
                    nCounterBackUpObject = 0;
                    // The restore flag is raised before any value is written, so CheckFrameUsb
                    // counts write replies from the first one on.
                    bRestoreFromFile = true;
                    brBackUpParam.Value = 0;
                    brBackUpParam.Maximum = 0;
                    // First pass: the bar's maximum becomes the number of lines. Lines skipped
                    // later each take one step off it, so the write replies can still bring the
                    // bar to its end.
                    while ((strLine = tr.ReadLine()) != null)
                    {
                        brBackUpParam.Maximum += 1;
                    }
                    // Second pass over the same file with a new reader, starting again from the
                    // first line.
                    tr = new System.IO.StreamReader(openFileDialog.FileName);
                    while ((strLine = tr.ReadLine()) != null)
                    {
                        splitLine = strLine.Split(',');
                        // A line with fewer than four comma-separated fields stops the restore at
                        // that point. Values already applied from earlier lines stay written, and
                        // bRestoreFromFile stays set, so later write replies still move the bar.
                        if (splitLine.Length < 4)
                        {
                            switch (sCulture)
                            {
                                case "en-US":
                                    System.Windows.MessageBox.Show("Error File Content : No Correct line " + nLineCount);
                                    break;

                                case "ko-KR":
                                    System.Windows.MessageBox.Show("오류 파일 내용 : 형식에 맞지 않는 줄. " + nLineCount);
                                    break;

                                case "zh-CN":
                                    System.Windows.MessageBox.Show("错误文件内容：行不符合格式. " + nLineCount);
                                    break;

                                default:
                                    System.Windows.MessageBox.Show("Error File Content : No Correct line " + nLineCount);
                                    break;
                            }
                            return;
                        }
                        // Linear search over all rows for every line. The comparison is exact
                        // text, so an index written with different letter case or leading zeros in
                        // the file finds no row.
                        for (i1 = 0; i1 < listDs402.ObjList.Count; i1++)
                        {
                            if (listDs402.ObjList[i1].ObjecIndex.Equals(splitLine[0]) && listDs402.ObjList[i1].SubIndex.Equals(splitLine[1]))
                            {
                                index_obj = listDs402.ObjList[i1].ObjecIndex;
                                sRW = listDs402.ObjList[i1].RW;
                                // Read-only rows, rows under 0x1 or 0x27, and empty values are not
                                // written from the file. For families 4 and 5, a non-empty value
                                // is still applied when the index starts with 0x278 or 0x2F8.
                                if (listDs402.ObjList[i1].RW.Equals("ro") || listDs402.ObjList[i1].ObjecIndex.StartsWith("0x1") || listDs402.ObjList[i1].ObjecIndex.StartsWith("0x27") || splitLine[3].Equals(""))
                                {
                                    if (nDrvFamily == 4 || nDrvFamily == 5)
                                    {
                                        if (!splitLine[3].Equals("") && (listDs402.ObjList[i1].ObjecIndex.StartsWith("0x278") || listDs402.ObjList[i1].ObjecIndex.StartsWith("0x2F8")))
                                        {
                                            listDs402.ObjList[i1].ValDec = splitLine[3];
                                            // Goes through the same validation and write path as
                                            // an Enter in the decimal column; a rejected value
                                            // clears the row and advances the bar itself.
                                            OnKeyDownHandlerDec(listDs402.GetElementAt(i1));
                                            nCounterBackUpObject += 1;
                                            break;
                                        }
                                        else
                                        {
                                            // Skipped lines lower the bar's maximum so it stays
                                            // reachable by the replies of the lines actually
                                            // written.
                                            brBackUpParam.Maximum -= 1;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        brBackUpParam.Maximum -= 1;
                                        break;
                                    }
                                }
                                else
                                {
                                    // Ordinary case: the file's fourth field becomes the row's
                                    // decimal text and is validated and written at once.
                                    listDs402.ObjList[i1].ValDec = splitLine[3];
                                    OnKeyDownHandlerDec(listDs402.GetElementAt(i1));
                                    nCounterBackUpObject += 1;
                                    // The first matching row ends the search for this line.
                                    break;
                                }
                            }
                            else if (i1 == listDs402.ObjList.Count - 1)
                            {

                                // Reached when the last row has been compared without a match; the
                                // line is reported and skipped. With an empty row list, no line is
                                // ever reported.
                                switch (sCulture)
                                {
                                    case "en-US":
                                        System.Windows.MessageBox.Show("Object : " + splitLine[0] + " " + "SubIndex : " + splitLine[1] + " Not found in the xml file");
                                        break;

                                    case "ko-KR":
                                        System.Windows.MessageBox.Show("파라메터 : " + splitLine[0] + " " + "서브파라메터 : " + splitLine[1] + " 데이터 베이스에서 찾을 수 없음.");
                                        break;

                                    case "zh-CN":
                                        System.Windows.MessageBox.Show("在参数 : " + splitLine[0] + " " + "伺服参数 : " + splitLine[1] + " Database上无法找出.");
                                        break;

                                    default:
                                        System.Windows.MessageBox.Show("Object : " + splitLine[0] + " " + "SubIndex : " + splitLine[1] + " Not found in the xml file");
                                    break;
                                }
                            }
                        }

                    }
                    tr.Close();
                    // Binds the grid if it is not bound yet and re-enables the row buttons.
                    AdjustColumn();
                    // Alternate prefix built as in ReWriteDefaultValue: "0x20" gives "0x28".
                    if (sCurrentIndexFilterTab.Length >= 4)
                    {
                        bool bRes;
                        short nIntValue1;
                        bRes = short.TryParse(sCurrentIndexFilterTab.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nIntValue1);
                        nIntValue1 += 8;
                        sCurrentIndexFilterTab1 = sCurrentIndexFilterTab.Substring(0, 2) + nIntValue1.ToString("X");
                    }
                    else
                        sCurrentIndexFilterTab1 = sCurrentIndexFilterTab;
                    // For family 4, the view is narrowed to the current prefix and its alternate,
                    // each followed by "8": on tab "0x20" only indexes starting "0x208" or "0x288"
                    // stay visible. Other families get back the plain tab prefix.
                    if (nDrvFamily == 4)
                        grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith(sCurrentIndexFilterTab + "8") | ((CiaDs402)o).ObjecIndex.StartsWith(sCurrentIndexFilterTab1 + "8");
                    else
                        grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith(sCurrentIndexFilterTab);
                    
                }
            }
            catch (System.IO.IOException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
          

        }

        

        /// <summary>
        /// Enter in the VALUE column validates and writes the row as decimal, and Enter in VALUEHEX
        /// as hex. Any other key marks the row red as being edited. The column is identified by
        /// DisplayIndex, so the check follows the on-screen order, which the Col values must match.
        /// RW_Object is raised while the key is handled.
        /// </summary>
        private void dBase_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            BaseProtocol.RW_Object = true;
            int nCol = dBase.CurrentColumn.DisplayIndex;
            // The edited row is taken from the current cell, not from the selection.
            CiaDs402 item=(CiaDs402)dBase.CurrentCell.Item;

            if (e.Key == Key.Return || e.Key == Key.Enter)
            {
                if (nCol == (int)Col.VALUE)
                    OnKeyDownHandlerDec(item);
                else if( nCol== (int)Col.VALUEHEX)
                    OnKeyDownHandlerHex(item);
            }
            else
            {
                // Every non-Enter key, including navigation keys, colours the current row red.
                item.ColorRes = Brushes.Red;
            }
            BaseProtocol.RW_Object = false; 
        }

        /// <summary>
        /// Validates the hex cell and, if it is in range, writes it. Read-only rows are ignored.
        /// Input must start with "0x", except for STRING and REAL, whose hex cell holds the same
        /// text as the decimal cell.
        /// </summary>
        private void OnKeyDownHandlerHex(CiaDs402 item)
        {
            // The test is exact and case-sensitive, so an access text other than lower-case "rw"
            // leaves the row untouched.
            if (item.RW.Equals("rw"))
            {
                string strRead = item.ValHex;
                string strMinRead = item.MinHex;
                string strMaxRead = item.MaxHex;
                // Title for the message boxes: the index text, ":0", and the sub-index digits
                // after the prefix. "0x2010" with "0x1" gives "0x2010:01".
                string strIndx = item.ObjecIndex.ToString() + ":0" + item.SubIndex.Substring(2);
                // Without the prefix, both cells are cleared and a message shown. Unlike the later
                // failures, no read-back is requested, so the cells stay empty until the group is
                // read again.
                if (!strRead.StartsWith("0x") && !item.DataType.StartsWith("STRING") && !item.DataType.Equals("REAL"))
                {
                    item.ValDec = "";
                    item.ValHex = "";
                    switch (sCulture)
                    { 
                        case "en-US":	
                            MessageBox.Show("Hex decimal value need to start with 0x", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            break;
                        case "ko-KR":
                            MessageBox.Show("16진수는 0x 형식으로 설정하십시오.", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            break;
                        case "zh-CN":
                            MessageBox.Show("16位数要以0x格式设定.", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            break;
                        default:
                            MessageBox.Show("Hex decimal value need to start with 0x", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            break;
                    }
                }
                else
                {
                    // STRING text is sent without any check; the decimal cell is made to hold the
                    // same text first because WriteSelectedObject sends ValDec.
                    if (item.DataType.StartsWith("STRING"))
                    {
                        item.ValDec = item.ValHex;
                        WriteSelectedObject(item);
                    }
                    else if (item.DataType.Equals("REAL"))
                    {
                        // Validated as the decimal cell is, which also mirrors the text back.
                        item.ValDec = item.ValHex;
                        OnKeyDownHandlerDec(item);
                    }
                    else if (item.DataType.Equals("UINT"))
                    {
                        // Early check that the digits after "0x" fit in 16 bits. On failure, a
                        // read of the object is requested so its reply refills the cleared cells,
                        // and the handler returns.
                        string conv = GetValueConvHex<UInt16>(strRead.Substring(2), NumberStyles.HexNumber, null);
                        if (conv.Equals(""))
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":                                 
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("请确认数据类型!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                default:
                                     MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            return;
                        }
                        bool bResult;
                        UInt16 nUIntValue;
                        // NumberStyles.HexNumber does not accept the "0x" prefix, which is why
                        // every parse here starts at Substring(2).
                        bResult = UInt16.TryParse(strRead.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nUIntValue);

                        if (bResult)
                        {
                            // MinHex and MaxHex must hold prefixed hex text; Parse throws if
                            // either is empty or malformed, and nothing here catches it.
                            UInt16 nMinValue = UInt16.Parse(strMinRead.Substring(2), NumberStyles.HexNumber);
                            UInt16 nMaxValue = UInt16.Parse(strMaxRead.Substring(2), NumberStyles.HexNumber);
                            // The range is inclusive: with min 0x0 and max 0x3E8, "0x3E8" is
                            // accepted and becomes ValDec "1000", while "0x3E9" is rejected.
                            if (nUIntValue >= nMinValue && nUIntValue <= nMaxValue)
                            {
                                // The decimal cell is filled before writing because
                                // WriteSelectedObject sends ValDec, not the hex text.
                                item.ValDec = Convert.ToString(nUIntValue);
                                WriteSelectedObject(item);
                            }
                            else
                            {
                                item.ValDec = "";
                                item.ValHex = "";
                                switch (sCulture)
                                {
                                    case "en-US":
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                         break;
                                    case "ko-KR":
                                         MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "zh-CN":
                                        MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    default:
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                }
                                // After a range failure the object is read back, so the cells show
                                // the drive's current value again.
                                msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            }
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                   MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                   MessageBox.Show("请确认数据类型!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                   MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                      break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else if (item.DataType.Equals("INT"))
                    {
                        // INT is pre-checked as an unsigned 16-bit hex number, so any four hex
                        // digits pass here and the sign is applied by Int16.TryParse below.
                        string conv = GetValueConvHex<UInt16>(strRead.Substring(2), NumberStyles.HexNumber, null);
                        if (conv.Equals(""))
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                           switch (sCulture)
                           {
                               case "en-US":
                                   MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                   break;
                               case "ko-KR":
                                   MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                   break;
                               case "zh-CN":
                                  MessageBox.Show("请确认数据类型!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                   break;
                               default:
                                  MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                   break;
                           }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            return;
                        }
                        bool bResult;
                        short nIntValue;
                        // Hex parsing into a signed type reads the digits as two's complement:
                        // "0xFFFE" becomes -2 and is stored as ValDec "-2". The bounds are parsed
                        // the same way, so a signed min such as "0xFF38" means -200.
                        bResult = Int16.TryParse(strRead.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nIntValue);
                        if (bResult)
                        {
                            short nMinValue = Int16.Parse(strMinRead.Substring(2), NumberStyles.HexNumber);
                            short nMaxValue = Int16.Parse(strMaxRead.Substring(2), NumberStyles.HexNumber);
                            if (nIntValue >= nMinValue && nIntValue <= nMaxValue)
                            {
                                item.ValDec = Convert.ToString(nIntValue);
                                    WriteSelectedObject(item);
                            }
                            else
                            {
                                item.ValDec = "";
                                item.ValHex = "";
                                switch (sCulture)
                                {
                                    case "en-US":
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "ko-KR":
                                        MessageBox.Show("최소/최대 값을 벗어난 값입니다.", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "zh-CN":
                                        MessageBox.Show("此数据超过了最少/最大值.", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    default:
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;
                                }
                                msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            }
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                     MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else if (item.DataType.Equals("DINT"))
                    {
                        // DINT is pre-checked as int with hex style, which also accepts eight
                        // digits with the top bit set, such as "FFFFFFFF", read as -1.
                        string conv = GetValueConvHex<int>(strRead.Substring(2), NumberStyles.HexNumber, null);
                        if (conv.Equals(""))
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                   MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                   MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                   MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;


                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            return;
                        }
                        bool bResult;
                        int nIntValue;
                        bResult = Int32.TryParse(strRead.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nIntValue);
                        if (bResult)
                        {
                            int nMinValue = Int32.Parse(strMinRead.Substring(2), NumberStyles.HexNumber);
                            int nMaxValue = Int32.Parse(strMaxRead.Substring(2), NumberStyles.HexNumber);
                            if (nIntValue >= nMinValue && nIntValue <= nMaxValue)
                            {
                                item.ValDec = Convert.ToString(nIntValue);
                                    WriteSelectedObject(item);
                            }
                            else
                            {
                                item.ValDec = "";
                                item.ValHex = "";
                                switch (sCulture)
                                {
                                    case "en-US":
                                         MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "ko-KR":
                                         MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "zh-CN":
                                         MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    default:
                                         MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;
                                }
                                msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            }
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                default:
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else if (item.DataType.Equals("UDINT"))
                    {
                        // UDINT accepts up to eight hex digits; "0x1FFFFFFFF" fails the pre-check,
                        // and the object is read back.
                        string conv = GetValueConvHex<uint>(strRead.Substring(2), NumberStyles.HexNumber, null);
                        if (conv.Equals(""))
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                           switch (sCulture)
                           {
                               case "en-US":
                                  MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                   break;
                               case "ko-KR":
                                   MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                   break;
                               case "zh-CN":
                                    MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                   break;
                               default:
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                   break;
                           }

                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            return;
                        }
                        bool bResult;
                        uint nUIntValue;
                        bResult = UInt32.TryParse(strRead.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nUIntValue);
                        if (bResult)
                        {
                            uint nMinValue = UInt32.Parse(strMinRead.Substring(2), NumberStyles.HexNumber);
                            uint nMaxValue = UInt32.Parse(strMaxRead.Substring(2), NumberStyles.HexNumber);
                            if (nUIntValue >= nMinValue && nUIntValue <= nMaxValue)
                            {
                                item.ValDec = Convert.ToString(nUIntValue);
                                    WriteSelectedObject(item);
                            }
                            else
                            {
                                item.ValDec = "";
                                item.ValHex = "";
                                switch (sCulture)
                                {
                                    case "en-US":
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "ko-KR":
                                        MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "zh-CN":
                                       MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    default:
                                         MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                        
                                }
                                msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            }
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                   MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else if (item.DataType.Equals("BYTE") || item.DataType.Equals("USINT"))
                    {
                        // BYTE and USINT share one branch with a ceiling of 0xFF, so "0x100" fails
                        // the pre-check.
                        string conv = GetValueConvHex<byte>(strRead.Substring(2), NumberStyles.HexNumber, null);
                        if (conv.Equals(""))
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                     MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                     MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                     MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            return;
                        }
                        bool bResult;
                        byte nUIntValue;
                        bResult = byte.TryParse(strRead.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nUIntValue);
                        if (bResult)
                        {
                            byte nMinValue = byte.Parse(strMinRead.Substring(2), NumberStyles.HexNumber);
                            byte nMaxValue = byte.Parse(strMaxRead.Substring(2), NumberStyles.HexNumber);
                            if (nUIntValue >= nMinValue && nUIntValue <= nMaxValue)
                            {
                                item.ValDec = Convert.ToString(nUIntValue);
                                    WriteSelectedObject(item);
                            }
                            else
                            {
                                item.ValDec = "";
                                item.ValHex = "";
                                switch (sCulture)
                                {
                                    case "en-US":
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "ko-KR":
                                        MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;
                                    case "zh-CN":
                                        MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;
                                    default:
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;
                                        
                                }
                                msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            }
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                    MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                default:
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else if (item.DataType.Equals("SINT"))
                    {
                        // SINT reads two hex digits as a signed byte: "0x80" is -128 and "0xFF" is
                        // -1, and the bounds are read the same way.
                        string conv = GetValueConvHex<sbyte>(strRead.Substring(2), NumberStyles.HexNumber, null); 
                        if (conv.Equals(""))
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                     MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                      MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                    MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                      MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            return;
                        }
                        bool bResult;
                        sbyte nIntValue;
                        bResult = sbyte.TryParse(strRead.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nIntValue);
                        if (bResult)
                        {
                            // Signed bounds compare numerically: with min "0x80" and max "0x7F"
                            // the full range -128 to 127 is accepted.
                            sbyte nMinValue = sbyte.Parse(strMinRead.Substring(2), NumberStyles.HexNumber);
                            sbyte nMaxValue = sbyte.Parse(strMaxRead.Substring(2), NumberStyles.HexNumber);
                            if (nIntValue >= nMinValue && nIntValue <= nMaxValue)
                            {
                                item.ValDec = Convert.ToString(nIntValue);
                                    WriteSelectedObject(item);
                            }
                            else
                            {
                                item.ValDec = "";
                                item.ValHex = "";
                                switch (sCulture)
                                {
                                    case "en-US":
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "ko-KR":
                                        MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                        break;
                                    case "zh-CN":
                                        MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;
                                    default:
                                        MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        break;   
                                }
                                msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            }
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                     MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                     MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                   MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                    MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        }
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Validates the decimal cell of a "rw" row. If it parses as the row's type and lies within
        /// MinDec to MaxDec, it fills the hex cell and writes the row through WriteSelectedObject.
        /// STRING is written without checks, and REAL only has to parse as a float. Every rejection
        /// clears both cells, shows a message titled with the index, requests a read-back and
        /// advances brBackUpParam by one. That step lets a file restore that hits a bad value still
        /// reach the bar's maximum. Other rows are ignored.
        /// </summary>
        private void OnKeyDownHandlerDec(CiaDs402 item)
        {
            if (item.RW.Equals("rw"))
            {
                string strRead = item.ValDec;
                string strMinRead = item.MinDec;
                string strMaxRead = item.MaxDec;
                // Same title format as in OnKeyDownHandlerHex, for example "0x2010:01".
                string strIndx = item.ObjecIndex.ToString() + ":0" + item.SubIndex.Substring(2);
                if (item.DataType.StartsWith("STRING"))
                {
                    // STRING text is copied into the hex cell unchanged and sent as characters.
                    item.ValHex = item.ValDec;
                    WriteSelectedObject(item);
                }
                else if (item.DataType.Equals("REAL"))
                {
                    // Text that Convert.ToSingle in WriteSelectedObject cannot read is rejected.
                    if (GetValueConv<float>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        // GetNumberOfBytes returns 0 for REAL, so the read-back is requested with
                        // a byte count of 0.
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    // REAL has no min/max check; its hex cell just mirrors the decimal text.
                    item.ValHex = item.ValDec;
                    WriteSelectedObject(item);
                }
                else if (item.DataType.Equals("UINT"))
                {
                    // GetValueConv fails on anything that is not a whole number from 0 to 65535,
                    // including "1.5", "-1" and "70000".
                    if (GetValueConv<UInt16>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                               MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    bool bResult;
                    UInt16 nUIntValue;
                    // TryParse here uses the current culture, as GetValueConv does, so the
                    // pre-check and this parse accept the same text.
                    bResult = UInt16.TryParse(strRead, out nUIntValue);

                    if (bResult)
                    {
                        // MinDec and MaxDec must hold decimal text valid for this type; Parse
                        // throws on an empty or malformed bound.
                        UInt16 nMinValue = UInt16.Parse(strMinRead);
                        UInt16 nMaxValue = UInt16.Parse(strMaxRead);
                        if (nUIntValue >= nMinValue && nUIntValue <= nMaxValue)
                        {
                            // Uppercase hex without padding: 1000 becomes "0x3E8".
                            item.ValHex = "0x" + nUIntValue.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                   MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                       break;
                                case "ko-KR":
                                      MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                      break;
                                case "zh-CN":
                                  MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                      break;
                                default:
                                       MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                      break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                                  MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            case "ko-KR":
                                  MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            case "zh-CN":
                                  MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            default:
                                  MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("INT"))
                {
                    if (GetValueConv<Int16>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                       System.Windows.MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    bool bResult;
                    short nIntValue;
                    // Accepts -32768 to 32767; "40000" fails both here and in the pre-check.
                    bResult = Int16.TryParse(strRead, out nIntValue);
                    if (bResult)
                    {
                        short nMinValue = Int16.Parse(strMinRead);
                        short nMaxValue = Int16.Parse(strMaxRead);
                        if (nIntValue >= nMinValue && nIntValue <= nMaxValue)
                        {
                            // Negative values print as their 16-bit two's complement: -2 becomes
                            // "0xFFFE", which OnKeyDownHandlerHex reads back as -2.
                            item.ValHex = "0x" + nIntValue.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            System.Windows.MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        System.Windows.MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("DINT"))
                {
                    if (GetValueConv<int>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        { 
                            
                            case "en-US":
                               MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                       
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    bool bResult;
                    int nIntValue;
                    // Accepts the full Int32 range; "3000000000" fails.
                    bResult = Int32.TryParse(strRead, out nIntValue);
                    if (bResult)
                    {
                        int nMinValue = Int32.Parse(strMinRead);
                        int nMaxValue = Int32.Parse(strMaxRead);
                        if (nIntValue >= nMinValue && nIntValue <= nMaxValue)
                        {
                            // Int32 negatives print as eight hex digits: -1 becomes "0xFFFFFFFF".
                            item.ValHex = "0x" + nIntValue.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            { 
                                case "en-US":
                                   MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                case "ko-KR":
                                     MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                case "zh-CN":
                                     MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                default:
                                       MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("UDINT"))
                {
                    if (GetValueConv<uint>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            
                            case "en-US":
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                 MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    bool bResult;
                    uint nUIntValue;
                    // Accepts 0 to 4294967295; a leading minus sign fails.
                    bResult = UInt32.TryParse(strRead, out nUIntValue);
                    if (bResult)
                    {
                        uint nMinValue = UInt32.Parse(strMinRead);
                        uint nMaxValue = UInt32.Parse(strMaxRead);
                        if (nUIntValue >= nMinValue && nUIntValue <= nMaxValue)
                        {
                            // 4000000000 becomes "0xEE6B2800".
                            item.ValHex = "0x" + nUIntValue.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                    MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                case "ko-KR":
                                    MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                case "zh-CN":
                                    MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                default:
                                     MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break; 
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                               MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                break;
                            case "ko-KR":
                               MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("BYTE") || item.DataType.Equals("USINT"))
                {
                    // Accepts 0 to 255; "256" or "-1" fail here.
                    if (GetValueConv<byte>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    bool bResult;
                    byte nUIntValue;
                    bResult = byte.TryParse(strRead, out nUIntValue);
                    if (bResult)
                    {
                        byte nMinValue = byte.Parse(strMinRead);
                        byte nMaxValue = byte.Parse(strMaxRead);
                        if (nUIntValue >= nMinValue && nUIntValue <= nMaxValue)
                        {
                            // 255 becomes "0xFF" and 10 becomes "0xA", with no leading zero.
                            item.ValHex = "0x" + nUIntValue.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                   MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                case "ko-KR":
                                     MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                case "zh-CN":
                                     MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                                default:
                                    MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                     break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                            case "en-US":
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else if (item.DataType.Equals("SINT"))
                {
                    // Accepts -128 to 127; "200" fails here.
                    if (GetValueConv<sbyte>(strRead).Equals(""))
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {
                           case "en-US":
                               MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                             break;
                           case "ko-KR":
                               MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                             break;
                           case "zh-CN":
                              MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                             break;
                           default:
                               MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                             break;
                        }

                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                        return;
                    }
                    bool bResult;
                    sbyte nIntValue;
                    bResult = sbyte.TryParse(strRead, out nIntValue);
                    if (bResult)
                    {
                        sbyte nMinValue = sbyte.Parse(strMinRead);
                        sbyte nMaxValue = sbyte.Parse(strMaxRead);
                        if (nIntValue >= nMinValue && nIntValue <= nMaxValue)
                        {
                            // SByte.ToString("X") gives two digits for negatives: -1 becomes
                            // "0xFF" and -128 becomes "0x80".
                            item.ValHex = "0x" + nIntValue.ToString("X");
                            WriteSelectedObject(item);
                        }
                        else
                        {
                            item.ValDec = "";
                            item.ValHex = "";
                            switch (sCulture)
                            {
                                case "en-US":
                                   MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "ko-KR":
                                   MessageBox.Show("최소/최대 값을 벗어난 값입니다!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                case "zh-CN":
                                   MessageBox.Show("此数据超过了最少/最大值!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                                default:
                                   MessageBox.Show("Out of min/max range!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation );
                                    break;
                            }
                            msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                            brBackUpParam.Value += 1;
                        }
                    }
                    else
                    {
                        item.ValDec = "";
                        item.ValHex = "";
                        switch (sCulture)
                        {

                            case "en-US":
                                 MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "ko-KR":
                                 MessageBox.Show("데이터 타입 확인하십시오!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            case "zh-CN":
                                MessageBox.Show("请确认数据类型.!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            default:
                                 MessageBox.Show("Check data type!", strIndx, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                        }
                        msg.ReadSdoWordLen(Convert.ToUInt16(item.ObjecIndex.Substring(2), 16), Convert.ToByte(item.SubIndex.Substring(2), 16), GetNumberOfBytes(item.DataType));
                        brBackUpParam.Value += 1;
                    }
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Generic parse check. It finds T's static TryParse(string, out T) by reflection and
        /// invokes it; the out value is written back into args[1]. It returns the parsed value's
        /// ToString, or "" when parsing fails: GetValueConv&lt;byte&gt;("12") gives "12" and
        /// GetValueConv&lt;byte&gt;("300") gives "". An empty input also returns "", which callers
        /// treat as a failure. A type without that overload throws InvalidOperationException.
        /// </summary>
        private string GetValueConv<T>(string s)
        {
            var parse = typeof(T).GetMethod("TryParse", new Type[] { typeof(string), typeof(T).MakeByRefType() });
            if (parse == null)
                throw new InvalidOperationException();

            // The boxed default(T) only fills the out slot; Invoke replaces it with the parsed
            // value.
            var args = new object[] { s, default(T) };
            var retVal = (bool)parse.Invoke(null, args);
            return retVal ? ((T)args[1]).ToString() : "";
        }
        /// <summary>
        /// Same as GetValueConv, but through the TryParse overload taking NumberStyles and
        /// IFormatProvider, so the out value lands in args[3]. A null provider means the current
        /// culture. GetValueConvHex&lt;byte&gt;("FF", NumberStyles.HexNumber, null) gives "255",
        /// and "1FF" gives "".
        /// </summary>
        private string GetValueConvHex<T>(string s, NumberStyles style, IFormatProvider provider)
        {
            var parse = typeof(T).GetMethod("TryParse", new Type[] { typeof(string), typeof(System.Globalization.NumberStyles),typeof(System.IFormatProvider),typeof(T).MakeByRefType() });
            if (parse == null)
                throw new InvalidOperationException();

            var args = new object[] { s, style,provider, default(T) };
            var retVal = (bool)parse.Invoke(null, args);
            return retVal ? ((T)args[3]).ToString() : "";
        }
  
        /// <summary>
        /// Queues a read of every row under the filter prefix, clearing its cells first so they
        /// stay empty until the reply arrives through CheckFrameUsb. Nothing is queued while
        /// offline. The byte count comes from GetNumberOfBytes.
        /// </summary>
        private void ReadTabsParameter(string filter)
        {
            if (!bOnline)
                return;
            string sFilterAltern;
            // Alternate block as in ReWriteDefaultValue: "0x27" gives "0x2F".
            if (filter.Length >= 4)
            {
                bool bRes;
                short nIntValue;
                bRes=short.TryParse(filter.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out nIntValue);
                nIntValue += 8;
                sFilterAltern = filter.Substring(0, 2) + nIntValue.ToString("X");
            }
            else
                sFilterAltern = filter;
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                // && binds tighter than ||, so the alternate block is added only for family 4.
                if (listDs402.ObjList[i].ObjecIndex.StartsWith(filter)|| nDrvFamily == 4 && listDs402.ObjList[i].ObjecIndex.StartsWith(sFilterAltern))
                {
                    listDs402.ObjList[i].ValDec = listDs402.ObjList[i].ValHex = "";
                    msg.ReadSdoWordLen(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), GetNumberOfBytes(listDs402.ObjList[i].DataType));
                }
            }
           
        }

        /// <summary>
        /// Queues a read for every row, whatever the online state or the current tab. btSave_Click
        /// relies on these replies to fill all cells before the file is written.
        /// </summary>
        private void ReadAllObjects()
        {
       
            for (int i = 0; i < listDs402.ObjList.Count; i++)
            {
                msg.ReadSdoWordLen(Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex.Substring(2), 16), Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16), GetNumberOfBytes(listDs402.ObjList[i].DataType));
            }
           
        }
        /// <summary>
        /// refresh the database fill the data and update the datagrid
        /// </summary>
        public void RefreshDbase(ObjectIndx[] objList1)
        {
            if (listDs402 == null)
                return;
            if (listDs402.ObjList.Count > 0)
                listDs402.DeleteAllItems();
            // Set before SetListToDataGrid, or its ShowRowsParameters(0) call would return early
            // and set no filter.
            bStartDbaseXml = true;
            // Rows are added first; SetListToDataGrid then binds the grid and shows group 0.
            FillDataGrid(objList1);
            SetListToDataGrid();
            brBackUpParam.Value = 0;
            lbProgress.Content = "";    
            // Bar maximum is the row count plus 20, the same headroom btSave_Click uses.
            brBackUpParam.Maximum = listDs402.ObjList.Count+20;
        }

        /// <summary>
        /// delete datagrid and database in the class 
        /// </summary>
        public void DeleteDbase()
        {
            if (listDs402 == null)
                return;
            if (listDs402.ObjList.Count > 0)
                listDs402.DeleteAllItems();
            // After clearing, ShowRowsParameters(0) only runs if a dictionary was loaded before;
            // the bar maximum drops to 20 for an empty list.
            SetListToDataGrid();
            brBackUpParam.Maximum = listDs402.ObjList.Count+20;
        }

        /// <summary>
        /// Byte count sent with each read request: 1 for BYTE, SINT and USINT; 2 for UINT and INT;
        /// 4 for DINT and UDINT. Any other type name gives 0, including REAL, STRING, BOOL and
        /// UINT48.
        /// </summary>
        private ushort GetNumberOfBytes(string s)
        {
            ushort nBytes = 0;
            if (s.Equals("BYTE") || s.Equals("SINT") || s.Equals("USINT"))
                nBytes = 1;
            else if (s.Equals("UINT") || s.Equals("INT"))
                nBytes = 2;
            else if (s.Equals("DINT") || s.Equals("UDINT"))
                nBytes = 4;
            return nBytes;

        }

        /// <summary>
        /// Parses the digits after the two-character prefix as hex: "0x2010" gives 8208.
        /// </summary>
        private ushort GetIndexNumber(string s)
        {
            return ushort.Parse(s.Substring(2), System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Decodes a reply frame into the row's two value cells according to its data type, then
        /// colours the row against its default. Integer types fill ValDec in decimal and ValHex as
        /// "0x" plus uppercase hex. UINT48, STRING and REAL put the same text in both cells. A type
        /// with no branch leaves the cells as they are but is still compared.
        /// </summary>
        private unsafe void SetTypeValueToDb(FRAMEUSB frame, ushort RowIdx, ushort nLen)
        {
            // BOOL is decoded as a single byte, like BYTE and USINT.
            if (listDs402.ObjList[RowIdx].DataType.Equals("BOOL") || listDs402.ObjList[RowIdx].DataType.Equals("BYTE") || listDs402.ObjList[RowIdx].DataType.Equals("USINT"))
            {
                listDs402.ObjList[RowIdx].ValDec = Convert.ToString(frame.sd.DataByte);
                listDs402.ObjList[RowIdx].ValHex = "0x" + Convert.ToString(frame.sd.DataByte, 16).ToUpper();
            }
            else if (listDs402.ObjList[RowIdx].DataType.Equals("SINT"))
            {
                listDs402.ObjList[RowIdx].ValDec = Convert.ToString(frame.sd.DataSByte);
                // The decimal cell uses the signed field and the hex cell the unsigned one, so a
                // SINT shows its sign in decimal but not in hex.
                listDs402.ObjList[RowIdx].ValHex = "0x" + Convert.ToString(frame.sd.DataByte, 16).ToUpper();
            }
            else if (listDs402.ObjList[RowIdx].DataType.Equals("UINT"))
            {
                // Multi-byte fields pass through msg's SWAP helpers before formatting, for both
                // the decimal and the hex text.
                listDs402.ObjList[RowIdx].ValDec = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                listDs402.ObjList[RowIdx].ValHex = "0x" + Convert.ToString(msg.SWAP16(frame.sd.DataWord), 16).ToUpper();
            }
            else if (listDs402.ObjList[RowIdx].DataType.Equals("INT"))
            {
                listDs402.ObjList[RowIdx].ValDec = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                // Convert.ToString with base 16 prints a negative Int16 as two's complement, so -2
                // shows as "0xFFFE".
                listDs402.ObjList[RowIdx].ValHex = "0x" + Convert.ToString(msg.SWAPI16(frame.sd.DataInt16), 16).ToUpper();
            }
            else if (listDs402.ObjList[RowIdx].DataType.Equals("UDINT"))
            {
                listDs402.ObjList[RowIdx].ValDec = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                listDs402.ObjList[RowIdx].ValHex = "0x" + Convert.ToString(msg.SWAP32(frame.sd.DataDWord), 16).ToUpper();
            }
            else if (listDs402.ObjList[RowIdx].DataType.Equals("DINT"))
            {
                listDs402.ObjList[RowIdx].ValDec = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                listDs402.ObjList[RowIdx].ValHex = "0x" + Convert.ToString(msg.SWAPI32(frame.sd.DataInt32), 16).ToUpper();
            }
            else if (listDs402.ObjList[RowIdx].DataType.Equals("UINT48"))
            {
                // Six bytes in order, each as two uppercase hex digits, joined by colons: bytes 1,
                // 2, 10, 11, 255, 0 give "01:02:0A:0B:FF:00".
                string s = "";
                if (frame.sd.Data[0] < 0x10)
                    s += '0';
                s += Convert.ToString(frame.sd.Data[0], 16).ToUpper();
                s += ":";
                if (frame.sd.Data[1] < 0x10)
                    s += '0';
                s += Convert.ToString(frame.sd.Data[1], 16).ToUpper();
                s += ":";
                if (frame.sd.Data[2] < 0x10)
                    s += '0';
                s += Convert.ToString(frame.sd.Data[2], 16).ToUpper();
                s += ":";
                if (frame.sd.Data[3] < 0x10)
                    s += '0';
                s += Convert.ToString(frame.sd.Data[3], 16).ToUpper();
                s += ":";
                if (frame.sd.Data[4] < 0x10)
                    s += '0';
                s += Convert.ToString(frame.sd.Data[4], 16).ToUpper();
                s += ":";
                if (frame.sd.Data[5] < 0x10)
                    s += '0';
                s += Convert.ToString(frame.sd.Data[5], 16).ToUpper();
                listDs402.ObjList[RowIdx].ValHex = listDs402.ObjList[RowIdx].ValDec = s;
            }
            else if (listDs402.ObjList[RowIdx].DataType.StartsWith("STRING"))
            {
                string strRead = "";
                // Takes the first nLen bytes and keeps only letters, digits, punctuation and white
                // space, so padding bytes such as 0 are dropped: 'A', 'B', 0, 0 gives "AB".
                for (int i = 0; i < nLen; i++)
                {
                    char cR = Convert.ToChar(frame.sd.Data[i]);
                    if ((Char.IsLetterOrDigit(cR) || Char.IsPunctuation(cR) || Char.IsWhiteSpace(cR)))
                        strRead += (char)(frame.sd.Data[i]);
                }
                listDs402.ObjList[RowIdx].ValHex = listDs402.ObjList[RowIdx].ValDec = strRead;
            }
            else if (listDs402.ObjList[RowIdx].DataType == "REAL")
            {

                // The float's text uses the current culture's decimal separator.
                listDs402.ObjList[RowIdx].ValHex = listDs402.ObjList[RowIdx].ValDec = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));

            }
            // Runs for every decoded reply, so the colour always reflects the newest value.
            CompareDefaultPara(RowIdx);
        }

        /// <summary>
        /// Green when the row has no value or no default to compare, or is REAL or STRING.
        /// Otherwise both hex texts are parsed after their prefix and compared as numbers, and a
        /// difference turns the row orange. Because the comparison is numeric, "0x0064" and "0x64"
        /// count as equal.
        /// </summary>
        private void CompareDefaultPara(ushort RowIdx)
        {
            int nValue = 0, nDefValue = 0;
            if (listDs402.ObjList[RowIdx].DataType == "REAL" || listDs402.ObjList[RowIdx].ValHex.Equals("") || listDs402.ObjList[RowIdx].DefValue.Equals("") || listDs402.ObjList[RowIdx].DataType.StartsWith("STRING"))
            {
                listDs402.ObjList[RowIdx].ColorRes = Brushes.Green;
            }
            else
            {
                nValue = int.Parse(listDs402.ObjList[RowIdx].ValHex.Substring(2), NumberStyles.HexNumber);
                nDefValue = int.Parse(listDs402.ObjList[RowIdx].DefValue.Substring(2), NumberStyles.HexNumber);
                if (nValue != nDefValue)
                    listDs402.ObjList[RowIdx].ColorRes = Brushes.Orange;
                else
                    listDs402.ObjList[RowIdx].ColorRes = Brushes.Green;
            }
        }

        /// <summary>
        /// Despite its name, turns prefixed hex text into decimal text for the row's type: ("0xFF",
        /// "BYTE") gives "255" and ("0xFF", "SINT") gives "-1". Other types, such as REAL or
        /// STRING, return "". For the integer types, Val must be two prefix characters followed by
        /// valid hex digits, or Parse throws.
        /// </summary>
        private string SetDecValueToDb(string Val, string typeValHex, string index)
        {
            string sTmp = "";
            if (typeValHex.Equals("BOOL") || typeValHex.Equals("BYTE") || typeValHex.Equals("USINT"))
            {
                sTmp = Convert.ToString(byte.Parse(Val.Substring(2), NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("SINT"))
            {
                sTmp = Convert.ToString(SByte.Parse(Val.Substring(2), NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("UINT"))
            {
                sTmp = Convert.ToString(UInt16.Parse(Val.Substring(2), NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("INT"))
            {
                sTmp = Convert.ToString(Int16.Parse(Val.Substring(2), NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("UDINT"))
            {
                sTmp = Convert.ToString(UInt32.Parse(Val.Substring(2), NumberStyles.HexNumber));
            }
            else if (typeValHex.Equals("DINT"))
            {
                sTmp = Convert.ToString(Int32.Parse(Val.Substring(2), NumberStyles.HexNumber));
            }
            return sTmp;
        }

        /// <summary>
        /// Switches the grid to one index group. It sets the view filter, queues reads of the group
        /// while online, and stores the prefix in sCurrentIndexFilterTab for restore-to-default and
        /// file loading. Tabs 0 to 6 cover 0x20 to 0x26, with family 4 also showing the block 8
        /// higher. Tabs 7 to 10 cover 0x1, 0x6, 0x30 and 0x31, and tab 11 is the motor group. Any
        /// other number, such as 12, sets nCurrentIndexTab but keeps the old filter and prefix.
        /// </summary>
        public void ShowRowsParameters(ushort TabNum)
        {
            BaseProtocol.RW_Object = true;
            if (!bStartDbase || !bStartDbaseXml)
                return;
            // Stored only after the start check, so calls made before a dictionary is loaded do
            // not change the remembered tab.
            nCurrentIndexTab = TabNum;

            if (TabNum == 0)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x20") | ((CiaDs402)o).ObjecIndex.StartsWith("0x28");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x20");

                // The read uses only the base prefix; for family 4, ReadTabsParameter adds the
                // 0x28 block itself.
                ReadTabsParameter("0x20");
                sCurrentIndexFilterTab = "0x20";

            }
            else if (TabNum == 1)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x21") | ((CiaDs402)o).ObjecIndex.StartsWith("0x29");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x21");
                ReadTabsParameter("0x21");
                sCurrentIndexFilterTab = "0x21";
            }

            else if (TabNum == 2)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x22") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2A");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x22");
                ReadTabsParameter("0x22");
                sCurrentIndexFilterTab = "0x22";
            }
            else if (TabNum == 3)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x23") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2B");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x23");
                ReadTabsParameter("0x23");
                sCurrentIndexFilterTab = "0x23";
            }
            else if (TabNum == 4)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x24") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2C");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x24");
                ReadTabsParameter("0x24");
                sCurrentIndexFilterTab = "0x24";
            }
            else if (TabNum == 5)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x25") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2D");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x25");
                ReadTabsParameter("0x25");
                sCurrentIndexFilterTab = "0x25";
            }
            else if (TabNum == 6)
            {
                if (nDrvFamily == 4)
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x26") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2E");
                else
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x26");
                ReadTabsParameter("0x26");
                sCurrentIndexFilterTab = "0x26";
            }
            else if (TabNum == 7)
            {
                // "0x1" matches every index text starting with those three characters, so 0x1000
                // to 0x1FFF in four-digit form.
                grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x1");
                ReadTabsParameter("0x1");
                sCurrentIndexFilterTab = "0x1";
            }
            else if (TabNum == 8)
            {
                grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x6");
                ReadTabsParameter("0x6");
                sCurrentIndexFilterTab = "0x6";
            }
            else if (TabNum == 9)
            {
                // For family 4, ReadTabsParameter also reads the 0x38 block, which this filter
                // does not show; tab 10 likewise reads 0x39.
                grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x30");
                ReadTabsParameter("0x30");
                sCurrentIndexFilterTab = "0x30";
            }
            else if (TabNum == 10)
            {
                grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x31");
                ReadTabsParameter("0x31");
                sCurrentIndexFilterTab = "0x31";
            }
            else if (TabNum == 11)
            {
                if (nDrvFamily == 4 || nDrvFamily == 5)
                {
                    // For families 4 and 5 the motor tab shows 0x278, 0x229, 0x2F8 and 0x2F9. The
                    // reads cover all of 0x27, plus 0x2F for family 4, so the 0x229 rows are shown
                    // but not read by this tab.
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x278") | ((CiaDs402)o).ObjecIndex.StartsWith("0x229") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2F8") | ((CiaDs402)o).ObjecIndex.StartsWith("0x2F9");
                    ReadTabsParameter("0x27");
                    sCurrentIndexFilterTab = "0x27";
                }
                else
                {
                    // Other families show and read the whole 0x28 block.
                    grpView.Filter = o => ((CiaDs402)o).ObjecIndex.StartsWith("0x28");
                    ReadTabsParameter("0x28");
                    sCurrentIndexFilterTab = "0x28";
                }
            }

            BaseProtocol.RW_Object = false;
            lbProgress.Content = "";
            // The progress bar and label are reset on every tab change, including when a backup or
            // restore is still counting.
            brBackUpParam.Value = 0;
        }
       
      
        /// <summary>
        /// Turns the loaded dictionary into grid rows: one row per sub-object, or a single
        /// sub-index 0 row for an object without sub-objects. Each row keeps its default and bounds
        /// both as given and as converted by SetDecValueToDb, and starts blue. Rows whose access
        /// text starts with "RO", in any case, are disabled. The caller's array is modified: each
        /// Index has its first character replaced with '0'.
        /// </summary>
        private void FillDataGrid(ObjectIndx[] objList)
        {
            bool bEnabled;
            string uiDefaultValue;
            string uiDefValueHex;
            for (int i = 0; i < objList.Length; i++)
            {
                // Forces the first character to '0', so the "0x" prefix filters and the
                // Substring(2) parsing elsewhere see a two-character prefix.
                objList[i].Index = "0" + objList[i].Index.Substring(1);
                if (objList[i].nSubItems > 0)
                {
                    for (int j = 0; j < objList[i].nSubItems; j++)
                    {
                        uiDefaultValue = objList[i].subObject[j].DefaultData;
                        Visibility Vis=Visibility.Visible;
                        // An empty default stays empty rather than being converted, since
                        // SetDecValueToDb would throw on it. Min and max are converted
                        // unconditionally, so they must be valid prefixed hex for the integer
                        // types.
                        if (uiDefaultValue.Equals(""))
                        {
                            uiDefaultValue = "";
                            uiDefValueHex = "";
                        }
                        else
                        {
                            uiDefValueHex = SetDecValueToDb(uiDefaultValue, objList[i].subObject[j].Type, objList[i].Index); 
                        }
                        // SubIdx is decimal text; rows for sub-indexes above 0 are created with
                        // hidden visibility.
                        if (Convert.ToByte(objList[i].subObject[j].SubIdx) > 0)
                        {
                            Vis = Visibility.Hidden;
                        }
                        bEnabled = true;
                        if (objList[i].subObject[j].AccessRW.ToUpper().StartsWith("RO"))
                        {
                            bEnabled = false;
                        }
                        string sName;
                        // The first sub-object row carries the parent object's name; later rows
                        // carry their own.
                        if (j == 0)
                            sName = objList[i].Name;
                        else
                            sName = objList[i].subObject[j].Name;
                        // The sub-index is stored as "0x" plus uppercase hex of the decimal text,
                        // so "10" becomes "0xA" and "0" becomes "0x0".
                        listDs402.AddCiaObject(objList[i].Index, "0x" + Convert.ToString(Convert.ToByte(objList[i].subObject[j].SubIdx), 16).ToUpper(),
                            sName, "", "0x", uiDefaultValue, uiDefValueHex, 
                            objList[i].subObject[j].AccessRW, objList[i].subObject[j].Type,
                            objList[i].subObject[j].Comment, SetDecValueToDb(objList[i].subObject[j].MinValue, objList[i].subObject[j].Type, objList[i].Index),
                            SetDecValueToDb(objList[i].subObject[j].MaxValue, objList[i].subObject[j].Type, objList[i].Index),
                            objList[i].subObject[j].MinValue, objList[i].subObject[j].MaxValue, Vis, bEnabled, Brushes.Blue, objList[i].ParamSet);
                    }
                }
                else
                {
                    uiDefaultValue = objList[i].DefaultValue;
                    if (uiDefaultValue.Equals(""))
                    {
                        uiDefaultValue = "";
                        uiDefValueHex = "";
                    }
                    else
                    {
                        uiDefValueHex = SetDecValueToDb(uiDefaultValue, objList[i].Type, objList[i].Index);
                    }
                    bEnabled = true;
                    if (objList[i].AccessRW.ToUpper().StartsWith("RO"))
                    {
                        bEnabled = false;
                    }
                    // Objects without sub-objects always get sub-index "0x0".
                    listDs402.AddCiaObject(objList[i].Index, "0x" + Convert.ToString(Convert.ToByte("0"), 16).ToUpper(),
                        objList[i].Name, "", "0x", objList[i].DefaultValue, uiDefValueHex,
                        objList[i].AccessRW, objList[i].Type,
                        objList[i].Comment, SetDecValueToDb(objList[i].MinValue, objList[i].Type, objList[i].Index),
                        SetDecValueToDb(objList[i].MaxValue, objList[i].Type, objList[i].Index), objList[i].MinValue, objList[i].MaxValue,
                        Visibility.Visible, bEnabled, Brushes.Blue, objList[i].ParamSet);
                }
            }
          
        }

       
     
        /// <summary>
        /// Converts decimal text into the raw value sent for the type and sets nLen to 1, 2 or 4.
        /// Signed values are cast to their unsigned container: SINT "-1" gives 0xFF, INT "-2" gives
        /// 0xFFFE and DINT "-1" gives 0xFFFFFFFF. Other types leave every reference unchanged.
        /// Out-of-range or non-numeric text makes the Convert call throw.
        /// </summary>
        private void WriteValueFromDb(string Value, string Type, ref ushort nLen, ref byte Val1, ref ushort Val2, ref uint Val3)
        {
            if (Type == "BYTE" || Type == "USINT")
            {
                nLen = 1;
                Val1 = Convert.ToByte(Value);
            }
            else if (Type == "SINT")
            {
                nLen = 1;
                Val1 = (byte)Convert.ToSByte(Value);
            }
            else if (Type == "UINT")
            {
                nLen = 2;
                Val2 = Convert.ToUInt16(Value);
            }
            else if (Type == "INT")
            {
                nLen = 2;
                Val2 = (ushort)Convert.ToInt16(Value);
            }
            else if (Type == "UDINT")
            {
                nLen = 4;
                Val3 = Convert.ToUInt32(Value);
            }
            else if (Type == "DINT")
            {
                nLen = 4;
                Val3 = (uint)Convert.ToInt32(Value);
            }
        }

        /// <summary>
        /// Turns base-16 text into decimal text for the type. Convert's base-16 parsing accepts an
        /// optional "0x" prefix, so ("0xFFFE", "INT") gives "-2" and ("0x64", "UINT") gives "100".
        /// Other types return "".
        /// </summary>
        private string WriteValueDecFromHex(string Value, string Type)
        {
            string sTmp = "";
            if (Type == "BYTE" || Type == "USINT")
            {
                sTmp = Convert.ToString(Convert.ToByte(Value, 16));
            }
            else if (Type == "SINT")
            {
                sTmp = Convert.ToString(Convert.ToSByte(Value, 16));
            }
            else if (Type == "UINT")
            {
                sTmp = Convert.ToString(Convert.ToUInt16(Value, 16));
            }
            else if (Type == "INT")
            {
                sTmp = Convert.ToString(Convert.ToInt16(Value, 16));
            }
            else if (Type == "UDINT")
            {
                sTmp = Convert.ToString(Convert.ToUInt32(Value, 16));
            }
            else if (Type == "DINT")
            {
                sTmp = Convert.ToString(Convert.ToInt32(Value, 16));
            }
            return sTmp;
        }

        /// <summary>
        /// AdjustColumn runs first so grpView exists before ShowRowsParameters sets a filter on it.
        /// </summary>
        private void SetListToDataGrid()
        {
            AdjustColumn();
            ShowRowsParameters(0);

        }

        /// <summary>
        /// The grid is bound only once, while it has no DataContext; later calls reuse the same
        /// view, so listDs402.ObjList must stay the same list object. Filters set on grpView apply
        /// to dBase because it is the default view of the grid's ItemsSource.
        /// </summary>
        private void AdjustColumn()
        {
            if (dBase.DataContext == null)
            { 
                dBase.ItemsSource = listDs402.ObjList;
                grpView = CollectionViewSource.GetDefaultView(listDs402.ObjList);
                dBase.DataContext=grpView;
            }
            // Both row buttons are enabled on every call, including after the list has been
            // emptied.
            btRestoreToDefault.IsEnabled = true;
            btReadSelected.IsEnabled = true;
        }

        /// <summary>
        /// Writes 1 to object 9230 sub-index 0; RealeseWriteEEPROMSoon writes 0 to the same object.
        /// </summary>
        private void SetWriteEEPROMSoon()
        {
            msg.WriteSdoWord(9230, 0, 1);
        }

        private void RealeseWriteEEPROMSoon()
        {
            msg.WriteSdoWord(9230, 0, 0); 
        }

        /// <summary>
        /// Hands the next queued request frame to the caller under lockObj. When the send queue is
        /// empty it returns default(FRAMEUSB). Callers that need to tell an empty queue apart from
        /// a real frame can check nCntSendFrame first.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            lock (lockObj)
            {
                if (msg.queueSendReq.nCount() > 0)
                    return msg.queueSendReq.DeToQueue();
            }
            // GetValueOrDefault on a null nullable yields a FRAMEUSB with every field at its
            // default value.
            FRAMEUSB? frame = null;
            return frame.GetValueOrDefault();
        }
        
        /// <summary>
        /// Number of request frames waiting in msg's send queue.
        /// </summary>
        public int nCntSendFrame()
        {
            return msg.queueSendReq.nCount();
            
        }

        /// <summary>
        /// Stores a received frame and processes the whole receive queue at once, under lockObj.
        /// UpdateChartData takes the same lock again, which works because C# lock can be re-entered
        /// by the thread that holds it. Processing updates WPF controls, so this must be called on
        /// the panel's UI thread.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
                lock (lockObj)
                {
                    msg.queueRcvReq.AddToQueue(fr);
                    UpdateChartData();
                }
        }

        /// <summary>
        /// Takes the queue count once and dequeues exactly that many frames, passing each to
        /// CheckFrameUsb in arrival order.
        /// </summary>
        public void UpdateChartData()
        {
            int nItems=0;
            lock (lockObj)
            {
                for (nItems = msg.queueRcvReq.nCount(); nItems > 0; nItems--)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Routes one received frame. A frame whose ProtocolCtrl is 0 carries data: it is decoded
        /// into the first row with the same index and sub-index, and during a backup it advances
        /// the counter. Any other frame only advances the restore bar while a restore runs, and
        /// ends the restore when the bar reaches its maximum. Index and byte count pass through
        /// msg.SWAP16 before use.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort thisIdx;
            byte thisSubIdx;
            ushort nLen;
            ushort data_idx=0;
            thisIdx = msg.SWAP16(frame.sd.Index);
            thisSubIdx = frame.sd.SubIndex;
            // nLen limits how many bytes a STRING reply contributes to the decoded text.
            nLen = msg.SWAP16(frame.sd.NumberofBytes);
            if (frame.sd.ProtocolCtrl == 0)
            {
                for (ushort i = 0; i < listDs402.ObjList.Count; i++)
                {
                    // Convert.ToUInt16 with base 16 accepts the "0x" prefix, so "0x2010" compares
                    // as 0x2010.
                    data_idx = Convert.ToUInt16(listDs402.ObjList[i].ObjecIndex, 16);
                    if (thisIdx == data_idx && thisSubIdx == Convert.ToByte(listDs402.ObjList[i].SubIndex.Substring(2), 16))
                    {
                        SetTypeValueToDb(frame, i, nLen);
                        if (bBackupToFile)
                        {
                            lbProgress.Content = "Reading (Drive --> File)";
                            nCounterBackUpObject += 1;
                            // The bar only moves while the counter stays within its maximum, the
                            // row count plus 20.
                            if(nCounterBackUpObject <= brBackUpParam.Maximum)
                                brBackUpParam.Value = nCounterBackUpObject;
                            // The file is written when the reply for the last row arrives and at
                            // least half the rows have been counted. With 301 rows that is 150
                            // replies, since the division truncates. If the last row answers
                            // earlier than that, the backup flag stays set.
                            if (i == listDs402.ObjList.Count - 1 && nCounterBackUpObject >= listDs402.ObjList.Count/2)
                            {
                                // Cleared before the save dialog opens, so later replies no longer
                                // count toward a backup.
                                bBackupToFile = false;
                                brBackUpParam.Value = 0;
                                BackUpToFile();
                            }
                        }
                        // Only the first row with a matching index and sub-index receives the
                        // frame.
                        break;
                    }
                }
            }
            else
            {
                if (bRestoreFromFile)
                {
                    lbProgress.Content = "Writing (File --> Drive)";
                    brBackUpParam.Value += 1;
                    // Equality only: the restore ends on the frame that brings the bar exactly to
                    // its maximum.
                    if (brBackUpParam.Value == brBackUpParam.Maximum)
                    {
                        bRestoreFromFile = false;
                        lbProgress.Content = "Writing completed.";
                    }
                }
            }

        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void StopCommandAndHidePanel()
        {
        }
        
        public void ShowCmdPanel()
        {
        }
        
        /// <summary>
        /// Resets the panel on entry. Clearing the EEPROM and motor check boxes raises their
        /// Unchecked handlers if they were checked, and any backup or restore in progress is
        /// dropped. Controls are then shown per drive family: 2, 3 and 9 show the index buttons, 4
        /// and 5 show the motor button instead of the motor check box, and unknown families hide
        /// the note and all optional controls.
        /// </summary>
        public void EnterPanel()
        {
            isActive = true;
            chkSaveEEPROMSoon.IsChecked = false;
            bBackupToFile = false;
            bRestoreFromFile = false;
            // Unchecking may move the grid from the motor tab back to tab 0 through
            // chkShowMotorDB_Unchecked.
            chkShowMotorDB.IsChecked = false;
            // The motor button starts collapsed for every family; only the 4 and 5 case makes it
            // visible again below.
            btMotorParam.Visibility =System.Windows.Visibility.Collapsed;
            switch (nDrvFamily)
            {
                case 1:
                    lbNote.Visibility = System.Windows.Visibility.Visible;
                    chkShowMotorDB.Visibility = System.Windows.Visibility.Visible;
                    btIndexParam.Visibility = System.Windows.Visibility.Collapsed;
                    btSetIndex.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 2:
                case 3:
                    lbNote.Visibility = System.Windows.Visibility.Visible;
                    chkShowMotorDB.Visibility = System.Windows.Visibility.Visible;
                    btIndexParam.Visibility = System.Windows.Visibility.Visible;
                    btSetIndex.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 4:
                case 5:
                    lbNote.Visibility = System.Windows.Visibility.Visible;
                    chkShowMotorDB.Visibility = System.Windows.Visibility.Collapsed;
                     btMotorParam.Visibility = System.Windows.Visibility.Visible;
                    btIndexParam.Visibility = System.Windows.Visibility.Collapsed;
                    btSetIndex.Visibility = System.Windows.Visibility.Collapsed;
                    if (nDrvFamily == 4 && MainWindow.nGemnAxis ==1 )
                    {
                        this.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case 9:
                    lbNote.Visibility = System.Windows.Visibility.Visible;
                    chkShowMotorDB.Visibility = System.Windows.Visibility.Visible;
                    btIndexParam.Visibility = System.Windows.Visibility.Visible;
                    btSetIndex.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    lbNote.Visibility = System.Windows.Visibility.Collapsed;
                    chkShowMotorDB.Visibility = System.Windows.Visibility.Collapsed;
                    btIndexParam.Visibility = System.Windows.Visibility.Collapsed;
                    btSetIndex.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }
        
        /// <summary>
        /// Always sends the release write. If the box was checked, unchecking it raises
        /// chkSaveEEPROMSoon_Unchecked and sends the release a second time.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            RealeseWriteEEPROMSoon();
            chkSaveEEPROMSoon.IsChecked = false;
            bBackupToFile = false;
            bRestoreFromFile = false;
        }
        public bool isPanelActive()
        {
            return isActive;
        }
        /// <summary>
        /// Reports every index as not listed, whatever the argument.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            return false;
        }
        public void ClearQueue()
        {
            // Drops every queued request and reply held by msg.
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Read by the filters, the reads and the file handling each time they run. A change takes
        /// effect on the next tab switch, backup or restore, not on the rows already shown.
        /// </summary>
        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Only the group reads check this; backup reads and writes are sent regardless.
        /// </summary>
        public void SetOnlineStatus(bool OnlineStatus)
        {
            bOnline = OnlineStatus;
        }       
        
        /// <summary>
        /// Each group button maps to a fixed tab in ShowRowsParameters: Grp_Obj_Basic 0,
        /// Grp_Obj_Gain 1, Grp_Obj_IO 2, Grp_Obj_Vel 3, Grp_Obj_Misc 4, Grp_Obj_Enhanced 5 and
        /// Grp_Obj_Monitoring 6.
        /// </summary>
        private void Grp_Obj_Basic_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(0);
        }

        private void Grp_Obj_Gain_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(1);
        }

        private void Grp_Obj_IO_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(2);
        }

        private void Grp_Obj_Vel_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(3);
        }

        private void Grp_Obj_Misc_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(4);
        }

        private void Grp_Obj_Enhanced_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(5);
        }

        private void Grp_Obj_Monitoring_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(6);
        }

        /// <summary>
        /// Grp_Obj_General, Grp_Obj_btCiaDs402, Grp_Obj_btIndex and Grp_Obj_btSetIndex map to tabs
        /// 7 to 10.
        /// </summary>
        private void Grp_Obj_General_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(7);
        }

        private void Grp_Obj_btCiaDs402_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(8);
        }

        private void Grp_Obj_btIndex_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(9);
        }

        private void Grp_Obj_btSetIndex_Click(object sender, RoutedEventArgs e)
        {
            ShowRowsParameters(10);
        }

        /// <summary>
        /// Family 7 asks for tab 12, which no branch of ShowRowsParameters handles, so the filter
        /// stays as it was; every other family gets tab 11.
        /// </summary>
        private void Grp_Obj_btMotorDB_Click(object sender, RoutedEventArgs e)
        {
            if(nDrvFamily == 7)
                ShowRowsParameters(12);
            else
                ShowRowsParameters(11);
        }

        /// <summary>
        /// Only the button appears here. The check box also decides whether BackUpToFile saves the
        /// 0x28 rows for families other than 4 and 5.
        /// </summary>
        private void chkShowMotorDB_Checked(object sender, RoutedEventArgs e)
        {
            btMotorParam.Visibility = System.Windows.Visibility.Visible;
        }

        private void chkShowMotorDB_Unchecked(object sender, RoutedEventArgs e)
        {
            // If the motor tab is showing, the grid returns to tab 0 before the button that leads
            // to it is hidden.
            if (nCurrentIndexTab == 11)
            {

                nCurrentIndexTab = 0;
                ShowRowsParameters(0);
            }
            btMotorParam.Visibility = System.Windows.Visibility.Collapsed;
        }  
      
    }
}
