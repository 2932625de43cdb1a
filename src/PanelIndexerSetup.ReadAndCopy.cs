/*
 * Moves index-table parameters between the panel's eight on-screen rows, an offline 8×8 grid
 * (IndexDataOffline), the device and a text backup file. SaveLsatParameter stores the visible rows
 * in the grid, ReadAllIndexData steps the IndexData0–7 arrays through eight pages of object
 * addresses and calls ReadParameters for each one, and ReadAllIndexDataOff_line writes the grid as
 * labelled blocks to a file the user picks. The Copy and Paste handlers share one IndexCopy
 * record: Copy captures a row's raw text and combo selections, and Paste checks each field, shows
 * it in the target row and sends it through msg as an SDO write. Refresh re-reads from the device
 * when CommManager reports a connection and otherwise calls InitialIndexParameter and
 * SetIndexParameter.
 */
#region " 引用 "

using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Threading;
using Microsoft.Win32;

using Abt.Controls.SciChart;
using System.Windows.Media.TextFormatting;


#endregion

namespace SelsaVan
{
    #region " 型別宣告 "

    /// <summary>
    /// PanelIndexerSetup.xaml 的互動邏輯
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {

        /// <summary>
        /// Copies the eight visible rows, controls with suffix 0 to 7, into row 7 of the offline
        /// grid, so column j of IndexDataOffline[7, j] holds on-screen row j. Text boxes are stored
        /// as raw strings with no parsing or range check. Combo boxes are stored as SelectedIndex,
        /// which WPF reports as -1 when nothing is selected.
        /// </summary>
        private void SaveLsatParameter()
        {
            {
                // The first grid dimension is fixed at 7 here, so only that row of the grid is
                // refreshed from the screen. Rows 0 to 6 keep whatever they held before.
                IndexDataOffline[7, 0].Acceleration = txtAcceleration0.tb.Text;
                IndexDataOffline[7, 0].Action = cbxAction0.SelectedIndex;
                IndexDataOffline[7, 0].Deceleration = txtDeceleration0.tb.Text;
                IndexDataOffline[7, 0].Distance = txtDistance0.tb.Text;
                IndexDataOffline[7, 0].DwellTime = txtDwellTime0.tb.Text;
                IndexDataOffline[7, 0].NextIndex = cbxNextIndex0.SelectedIndex;
                IndexDataOffline[7, 0].RegDistance = txtRegDistance0.tb.Text;
                IndexDataOffline[7, 0].RegVelocity = txtRegVelocity0.tb.Text;
                IndexDataOffline[7, 0].RepeatCnt = txtRepCnt0.tb.Text;
                IndexDataOffline[7, 0].Type = cbxIndexType0.SelectedIndex;
                IndexDataOffline[7, 0].Velocity = txtVelocity0.tb.Text;

                // Row 1 follows the same field-by-field mapping as row 0; only the control suffix
                // and the second grid index change.
                IndexDataOffline[7, 1].Acceleration = txtAcceleration1.tb.Text;
                IndexDataOffline[7, 1].Action = cbxAction1.SelectedIndex;
                IndexDataOffline[7, 1].Deceleration = txtDeceleration1.tb.Text;
                IndexDataOffline[7, 1].Distance = txtDistance1.tb.Text;
                IndexDataOffline[7, 1].DwellTime = txtDwellTime1.tb.Text;
                IndexDataOffline[7, 1].NextIndex = cbxNextIndex1.SelectedIndex;
                IndexDataOffline[7, 1].RegDistance = txtRegDistance1.tb.Text;
                IndexDataOffline[7, 1].RegVelocity = txtRegVelocity1.tb.Text;
                IndexDataOffline[7, 1].RepeatCnt = txtRepCnt1.tb.Text;
                IndexDataOffline[7, 1].Type = cbxIndexType1.SelectedIndex;
                IndexDataOffline[7, 1].Velocity = txtVelocity1.tb.Text;

                IndexDataOffline[7, 2].Acceleration = txtAcceleration2.tb.Text;
                IndexDataOffline[7, 2].Action = cbxAction2.SelectedIndex;
                IndexDataOffline[7, 2].Deceleration = txtDeceleration2.tb.Text;
                IndexDataOffline[7, 2].Distance = txtDistance2.tb.Text;
                IndexDataOffline[7, 2].DwellTime = txtDwellTime2.tb.Text;
                IndexDataOffline[7, 2].NextIndex = cbxNextIndex2.SelectedIndex;
                IndexDataOffline[7, 2].RegDistance = txtRegDistance2.tb.Text;
                IndexDataOffline[7, 2].RegVelocity = txtRegVelocity2.tb.Text;
                IndexDataOffline[7, 2].RepeatCnt = txtRepCnt2.tb.Text;
                IndexDataOffline[7, 2].Type = cbxIndexType2.SelectedIndex;
                IndexDataOffline[7, 2].Velocity = txtVelocity2.tb.Text;

                IndexDataOffline[7, 3].Acceleration = txtAcceleration3.tb.Text;
                IndexDataOffline[7, 3].Action = cbxAction3.SelectedIndex;
                IndexDataOffline[7, 3].Deceleration = txtDeceleration3.tb.Text;
                IndexDataOffline[7, 3].Distance = txtDistance3.tb.Text;
                IndexDataOffline[7, 3].DwellTime = txtDwellTime3.tb.Text;
                IndexDataOffline[7, 3].NextIndex = cbxNextIndex3.SelectedIndex;
                IndexDataOffline[7, 3].RegDistance = txtRegDistance3.tb.Text;
                IndexDataOffline[7, 3].RegVelocity = txtRegVelocity3.tb.Text;
                IndexDataOffline[7, 3].RepeatCnt = txtRepCnt3.tb.Text;
                IndexDataOffline[7, 3].Type = cbxIndexType3.SelectedIndex;
                IndexDataOffline[7, 3].Velocity = txtVelocity3.tb.Text;

                IndexDataOffline[7, 4].Acceleration = txtAcceleration4.tb.Text;
                IndexDataOffline[7, 4].Action = cbxAction4.SelectedIndex;
                IndexDataOffline[7, 4].Deceleration = txtDeceleration4.tb.Text;
                IndexDataOffline[7, 4].Distance = txtDistance4.tb.Text;
                IndexDataOffline[7, 4].DwellTime = txtDwellTime4.tb.Text;
                IndexDataOffline[7, 4].NextIndex = cbxNextIndex4.SelectedIndex;
                IndexDataOffline[7, 4].RegDistance = txtRegDistance4.tb.Text;
                IndexDataOffline[7, 4].RegVelocity = txtRegVelocity4.tb.Text;
                IndexDataOffline[7, 4].RepeatCnt = txtRepCnt4.tb.Text;
                IndexDataOffline[7, 4].Type = cbxIndexType4.SelectedIndex;
                IndexDataOffline[7, 4].Velocity = txtVelocity4.tb.Text;

                IndexDataOffline[7, 5].Acceleration = txtAcceleration5.tb.Text;
                IndexDataOffline[7, 5].Action = cbxAction5.SelectedIndex;
                IndexDataOffline[7, 5].Deceleration = txtDeceleration5.tb.Text;
                IndexDataOffline[7, 5].Distance = txtDistance5.tb.Text;
                IndexDataOffline[7, 5].DwellTime = txtDwellTime5.tb.Text;
                IndexDataOffline[7, 5].NextIndex = cbxNextIndex5.SelectedIndex;
                IndexDataOffline[7, 5].RegDistance = txtRegDistance5.tb.Text;
                IndexDataOffline[7, 5].RegVelocity = txtRegVelocity5.tb.Text;
                IndexDataOffline[7, 5].RepeatCnt = txtRepCnt5.tb.Text;
                IndexDataOffline[7, 5].Type = cbxIndexType5.SelectedIndex;
                IndexDataOffline[7, 5].Velocity = txtVelocity5.tb.Text;

                IndexDataOffline[7, 6].Acceleration = txtAcceleration6.tb.Text;
                IndexDataOffline[7, 6].Action = cbxAction6.SelectedIndex;
                IndexDataOffline[7, 6].Deceleration = txtDeceleration6.tb.Text;
                IndexDataOffline[7, 6].Distance = txtDistance6.tb.Text;
                IndexDataOffline[7, 6].DwellTime = txtDwellTime6.tb.Text;
                IndexDataOffline[7, 6].NextIndex = cbxNextIndex6.SelectedIndex;
                IndexDataOffline[7, 6].RegDistance = txtRegDistance6.tb.Text;
                IndexDataOffline[7, 6].RegVelocity = txtRegVelocity6.tb.Text;
                IndexDataOffline[7, 6].RepeatCnt = txtRepCnt6.tb.Text;
                IndexDataOffline[7, 6].Type = cbxIndexType6.SelectedIndex;
                IndexDataOffline[7, 6].Velocity = txtVelocity6.tb.Text;

                IndexDataOffline[7, 7].Acceleration = txtAcceleration7.tb.Text;
                IndexDataOffline[7, 7].Action = cbxAction7.SelectedIndex;
                IndexDataOffline[7, 7].Deceleration = txtDeceleration7.tb.Text;
                IndexDataOffline[7, 7].Distance = txtDistance7.tb.Text;
                IndexDataOffline[7, 7].DwellTime = txtDwellTime7.tb.Text;
                IndexDataOffline[7, 7].NextIndex = cbxNextIndex7.SelectedIndex;
                IndexDataOffline[7, 7].RegDistance = txtRegDistance7.tb.Text;
                IndexDataOffline[7, 7].RegVelocity = txtRegVelocity7.tb.Text;
                IndexDataOffline[7, 7].RepeatCnt = txtRepCnt7.tb.Text;
                IndexDataOffline[7, 7].Type = cbxIndexType7.SelectedIndex;
                IndexDataOffline[7, 7].Velocity = txtVelocity7.tb.Text;
            }

        }
        /// <summary>
        /// Reads every page of index parameters from the device by retargeting the eight IndexData
        /// arrays page by page, then points them back at the page selected by nStartIndexVect. Each
        /// array entry n holds one parameter of a row, and all entries of a row share the row's
        /// object index.
        /// </summary>
        private void ReadAllIndexData()
        {
            // There are 8 pages of 8 rows, so the loop covers object indexes 0x3100 through
            // 0x313F, 64 addresses in all.
            for (int nPage = 0; nPage < 8; nPage++)
            {
                for (int n = 0; n < IndexData0.Length; n++)
                {
                    // Row r on page p gets index 0x3100 + p*8 + r. For example, page 2, row 3
                    // gives 0x3100 + 16 + 3 = 0x3113. Every entry of the row's array gets the same
                    // Index, and only SubIdx tells the parameters apart.
                    IndexData0[n].Index = (ushort)(0x3100 + (nPage * 8) + 0);
                    IndexData1[n].Index = (ushort)(0x3100 + (nPage * 8) + 1);
                    IndexData2[n].Index = (ushort)(0x3100 + (nPage * 8) + 2);
                    IndexData3[n].Index = (ushort)(0x3100 + (nPage * 8) + 3);
                    IndexData4[n].Index = (ushort)(0x3100 + (nPage * 8) + 4);
                    IndexData5[n].Index = (ushort)(0x3100 + (nPage * 8) + 5);
                    IndexData6[n].Index = (ushort)(0x3100 + (nPage * 8) + 6);
                    IndexData7[n].Index = (ushort)(0x3100 + (nPage * 8) + 7);
                }

                // Called only after all eight arrays carry this page's addresses, so each call
                // works with one page's Index values in place.
                ReadParameters();
            }

            // Restores the arrays to nStartIndexVect + row, so later paste and refresh actions
            // address the page the panel was showing rather than the last page read.
            for (int n = 0; n < IndexData0.Length; n++)
            {
                IndexData0[n].Index = (ushort)(nStartIndexVect + 0);
                IndexData1[n].Index = (ushort)(nStartIndexVect + 1);
                IndexData2[n].Index = (ushort)(nStartIndexVect + 2);
                IndexData3[n].Index = (ushort)(nStartIndexVect + 3);
                IndexData4[n].Index = (ushort)(nStartIndexVect + 4);
                IndexData5[n].Index = (ushort)(nStartIndexVect + 5);
                IndexData6[n].Index = (ushort)(nStartIndexVect + 6);
                IndexData7[n].Index = (ushort)(nStartIndexVect + 7);
            }
        }
        /// <summary>
        /// Builds a text backup of the whole 8×8 offline grid in memory, then asks for a file name
        /// and writes it out. After that it clears the backup flag and counter and re-enables the
        /// index navigation and edit buttons. The arrays are retargeted the same way as in
        /// ReadAllIndexData, but no device read happens here.
        /// </summary>
        private void ReadAllIndexDataOff_line()
        {
            // Accumulates the whole file text in memory, so nothing is written to disk until the
            // user has chosen a file.
            System.IO.StringWriter sw = new System.IO.StringWriter();
            // The progress bar doubles as the running block number written into each "[INDEX n]"
            // header, so it has to start at 0.
            pgbSaveReadFile.Value = 0;

            
            // Each page pass overwrites the Index values of the previous pass, and the loop that
            // follows replaces them again with the nStartIndexVect-based values.
            for (int nPage = 0; nPage < 8; nPage++)
            {
                for (int n = 0; n < IndexData0.Length; n++)
                {
                    IndexData0[n].Index = (ushort)(0x3100 + (nPage * 8) + 0);
                    IndexData1[n].Index = (ushort)(0x3100 + (nPage * 8) + 1);
                    IndexData2[n].Index = (ushort)(0x3100 + (nPage * 8) + 2);
                    IndexData3[n].Index = (ushort)(0x3100 + (nPage * 8) + 3);
                    IndexData4[n].Index = (ushort)(0x3100 + (nPage * 8) + 4);
                    IndexData5[n].Index = (ushort)(0x3100 + (nPage * 8) + 5);
                    IndexData6[n].Index = (ushort)(0x3100 + (nPage * 8) + 6);
                    IndexData7[n].Index = (ushort)(0x3100 + (nPage * 8) + 7);
                }


            }

            // Leaves the IndexData arrays addressing the currently selected page, as
            // ReadAllIndexData does.
            for (int n = 0; n < IndexData0.Length; n++)
            {
                IndexData0[n].Index = (ushort)(nStartIndexVect + 0);
                IndexData1[n].Index = (ushort)(nStartIndexVect + 1);
                IndexData2[n].Index = (ushort)(nStartIndexVect + 2);
                IndexData3[n].Index = (ushort)(nStartIndexVect + 3);
                IndexData4[n].Index = (ushort)(nStartIndexVect + 4);
                IndexData5[n].Index = (ushort)(nStartIndexVect + 5);
                IndexData6[n].Index = (ushort)(nStartIndexVect + 6);
                IndexData7[n].Index = (ushort)(nStartIndexVect + 7);
            }



            // Walks the grid in row-major order, i from 0 to 7 and then j from 0 to 7, giving 64
            // blocks. Block order in the file therefore matches grid position i*8 + j.
            for (int i = 0; i <= 7; i++)
            {
                for (int j = 0; j <= 7; j++)
                {



                    // When bBackupToFile is false, no blocks are written, yet the dialog below
                    // still opens and can write a file containing only the empty StringWriter
                    // text.
                    if (bBackupToFile == true)
                    {
                        // The header number comes from the progress bar, not from i and j.
                        // Starting at 0 and rising by one per block, grid cell i=1, j=2 becomes
                        // "[INDEX 10]", as long as the bar's Maximum does not clamp Value before
                        // block 63.
                        sw.Write("[INDEX " + pgbSaveReadFile.Value.ToString() + "]"); sw.WriteLine();

                        // Each field is a "label,value" line. Integer fields (Type, RepeatCnt as
                        // stored, NextIndex, Action) are converted with ToString, while the text
                        // fields are written exactly as typed, including empty or non-numeric
                        // text.
                        sw.Write("Index type," + IndexDataOffline[i, j].Type.ToString()); sw.WriteLine();

                        sw.Write("Distance," + IndexDataOffline[i, j].Distance); sw.WriteLine();

                        sw.Write("Velocity,"); sw.Write(IndexDataOffline[i, j].Velocity); sw.WriteLine();

                        sw.Write("Acceleration,"); sw.Write(IndexDataOffline[i, j].Acceleration); sw.WriteLine();

                        sw.Write("Deceleration,"); sw.Write(IndexDataOffline[i, j].Deceleration); sw.WriteLine();

                        sw.Write("Reg. Distance,"); sw.Write(IndexDataOffline[i, j].RegDistance); sw.WriteLine();

                        sw.Write("Reg. Velocity,"); sw.Write(IndexDataOffline[i, j].RegVelocity); sw.WriteLine();

                        // RepeatCnt is a string in SaveLsatParameter and in the copy handlers, so
                        // ToString here leaves it unchanged.
                        sw.Write("Repeat Count,"); sw.Write(IndexDataOffline[i, j].RepeatCnt.ToString()); sw.WriteLine();

                        sw.Write("Dwell Time,"); sw.Write(IndexDataOffline[i, j].DwellTime); sw.WriteLine();

                        sw.Write("Next Index,"); sw.Write(IndexDataOffline[i, j].NextIndex.ToString()); sw.WriteLine();

                        sw.Write("Action,"); sw.Write(IndexDataOffline[i, j].Action.ToString()); sw.WriteLine();

                        // Writes a blank line that separates one index block from the next.
                        sw.Write(""); sw.WriteLine();

                        // Advancing the bar here also advances the number used in the next block's
                        // header.
                        pgbSaveReadFile.Value = pgbSaveReadFile.Value + 1;
                    }
                }
            }
            // The filter offers .txt and .csv. Either choice gets the same comma-separated text,
            // because the content does not depend on the extension.
            Microsoft.Win32.SaveFileDialog objSFileDialog = new Microsoft.Win32.SaveFileDialog();
            objSFileDialog.Filter = "Text|*.txt|Csv |*.csv";
            objSFileDialog.Title = "Save Index data";
            // The dialog result is not read. The FileName check below decides whether anything is
            // saved.
            objSFileDialog.ShowDialog();

            // A cancelled dialog leaves FileName empty, so the file write is skipped but the
            // cleanup below still runs.
            if (objSFileDialog.FileName != "")
            {
                System.IO.TextWriter tw = new System.IO.StreamWriter(objSFileDialog.FileName);
                // TextWriter.Write(object) writes the StringWriter's ToString(), so the entire
                // buffered text goes out in one call. StreamWriter replaces any existing file at
                // that path.
                tw.Write(sw);
                tw.Close();
            }

            // Resetting the counter and the backup flag means the next call writes no blocks
            // unless something sets bBackupToFile again. The buttons are re-enabled whether or not
            // a file was saved.
            nCounterBackUpObject = 0;
            bBackupToFile = false;
            btCopyIndex.IsEnabled = true;
            btNextIndex.IsEnabled = true;
            btPrevIndex.IsEnabled = true;
            btRefreshIndex.IsEnabled = true;
            btRestoreIndex.IsEnabled = true;

         

        }

        #endregion

        #region " 欄位 "



        #endregion

        #region " 屬性 "

        #endregion

        #region " 事件 "

        /// <summary>
        /// Reloads the index rows. The source depends on whether CommManager currently reports a
        /// live connection.
        /// </summary>
        private void btRefreshIndex_Click(object sender, RoutedEventArgs e)
        {
            
           

            if (CommManager.IsConnection)
            {
                // The current data is cleared before ReadParameters runs, so any field the read
                // does not fill stays cleared rather than showing stale values.
                ClearCurrentData();
                ReadParameters();
            }
            else
            {
                // Without a connection, the parameters are initialised first and then applied with
                // SetIndexParameter; that order decides what the rows end up showing.
                InitialIndexParameter();
                SetIndexParameter();
            }

            
        }

        /// <summary>
        /// Captures row 0 into the shared IndexCopy record so any row's Paste handler can apply it.
        /// Text is stored raw and unvalidated, and checking is left to Paste. A later Copy from any
        /// row overwrites the record.
        /// </summary>
        private void btCopy0_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType0.SelectedIndex;
            IndexCopy.Distance = txtDistance0.tb.Text;
            IndexCopy.Velocity = txtVelocity0.tb.Text;
            IndexCopy.Acceleration = txtAcceleration0.tb.Text;
            IndexCopy.Deceleration = txtDeceleration0.tb.Text;
            IndexCopy.RegDistance = txtRegDistance0.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity0.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt0.tb.Text;
            IndexCopy.DwellTime = txtDwellTime0.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex0.SelectedIndex;
            IndexCopy.Action = cbxAction0.SelectedIndex;
        }
        /// <summary>
        /// Pastes IndexCopy into row 0 field by field. Each accepted field is shown in its control
        /// and written to the device through msg at the row's IndexData0 entry, in array order: 0
        /// type, 1 distance, 2 velocity, 3 acceleration, 4 deceleration, 5 reg. distance, 6 reg.
        /// velocity, 7 repeat count, 8 dwell time, 9 next index, 10 action. A field that fails its
        /// check keeps its old text and sends nothing, so a paste can be partial.
        /// </summary>
        private void btPaste0_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType0.SelectedIndex = IndexCopy.Type;
            // The type is sent as a 16-bit word with no validation. A copied SelectedIndex of -1
            // becomes 65535 in the default unchecked cast.
            msg.WriteSdoWord(IndexData0[0].Index, IndexData0[0].SubIdx, (ushort)(IndexCopy.Type));

            Int32 varLayerA;
            UInt16 varLayerB;

            // Signed 32-bit fields must parse as Int32. Empty text, non-numeric text, or a value
            // outside −2147483648..2147483647 is skipped for this field only.
            if (Int32.TryParse(IndexCopy.Distance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDistance0.tb.Text = IndexCopy.Distance;
                    // The signed value is sent as a 32-bit double word by reinterpreting its bits.
                    // For example, -1 goes out as 0xFFFFFFFF and 1000 as 0x000003E8.
                    msg.WriteSdoDWord(IndexData0[1].Index, IndexData0[1].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Velocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtVelocity0.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData0[2].Index, IndexData0[2].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Acceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtAcceleration0.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData0[3].Index, IndexData0[3].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Deceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDeceleration0.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData0[4].Index, IndexData0[4].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegDistance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegDistance0.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData0[5].Index, IndexData0[5].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegVelocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegVelocity0.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData0[6].Index, IndexData0[6].SubIdx, (UInt32)(varLayerA));
                }
            }
            // Repeat count must parse as UInt16, so "70000" or "-1" is rejected by the parse
            // itself.
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out varLayerB) == true)
            {
                // The lower bound of 1 also rejects "0", leaving the row's previous repeat count
                // on screen and on the device.
                if ((varLayerB >= 1) && (varLayerB <= 65535))
                {
                    txtRepCnt0.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData0[7].Index, IndexData0[7].SubIdx, varLayerB);
                }
            }
            // Dwell time accepts any UInt16, 0 through 65535, and is sent as a 16-bit word.
            if (UInt16.TryParse(IndexCopy.DwellTime, out varLayerB) == true)
            {
                if ((varLayerB >= 0) && (varLayerB <= 65535))
                {
                    txtDwellTime0.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData0[8].Index, IndexData0[8].SubIdx, varLayerB);
                }
            }
            // Next index and action are applied with no check. The combo takes the copied
            // selection, and the same number is sent as a 16-bit word, so -1 clears the combo and
            // sends 65535.
            cbxNextIndex0.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData0[9].Index, IndexData0[9].SubIdx, (UInt16)(IndexCopy.NextIndex));
            cbxAction0.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData0[10].Index, IndexData0[10].SubIdx, (UInt16)(IndexCopy.Action));
        }
        /// <summary>
        /// Same capture as btCopy0_Click, taken from row 1's controls.
        /// </summary>
        private void btCopy1_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType1.SelectedIndex;
            IndexCopy.Distance = txtDistance1.tb.Text;
            IndexCopy.Velocity = txtVelocity1.tb.Text;
            IndexCopy.Acceleration = txtAcceleration1.tb.Text;
            IndexCopy.Deceleration = txtDeceleration1.tb.Text;
            IndexCopy.RegDistance = txtRegDistance1.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity1.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt1.tb.Text;
            IndexCopy.DwellTime = txtDwellTime1.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex1.SelectedIndex;
            IndexCopy.Action = cbxAction1.SelectedIndex;
        }
        /// <summary>
        /// Same field checks and write order as btPaste0_Click, aimed at row 1's controls and the
        /// IndexData1 entries.
        /// </summary>
        private void btPaste1_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType1.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData1[0].Index, IndexData1[0].SubIdx, (ushort)(IndexCopy.Type));

            Int32 varLayerA;
            UInt16 varLayerB;

            // Distance must parse as Int32 before it reaches txtDistance1 and IndexData1[1];
            // otherwise that field is left as it was.
            if (Int32.TryParse(IndexCopy.Distance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDistance1.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData1[1].Index, IndexData1[1].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Velocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtVelocity1.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData1[2].Index, IndexData1[2].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Acceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtAcceleration1.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData1[3].Index, IndexData1[3].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Deceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDeceleration1.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData1[4].Index, IndexData1[4].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegDistance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegDistance1.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData1[5].Index, IndexData1[5].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegVelocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegVelocity1.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData1[6].Index, IndexData1[6].SubIdx, (UInt32)(varLayerA));
                }
            }
            // As for row 0, a repeat count of 0 or a value that does not fit UInt16 is dropped
            // without changing the row.
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out varLayerB) == true)
            {
                if ((varLayerB >= 1) && (varLayerB <= 65535))
                {
                    txtRepCnt1.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData1[7].Index, IndexData1[7].SubIdx, varLayerB);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out varLayerB) == true)
            {
                if ((varLayerB >= 0) && (varLayerB <= 65535))
                {
                    txtDwellTime1.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData1[8].Index, IndexData1[8].SubIdx, varLayerB);
                }
            }
            // The combo-backed fields are written without validation, so an empty IndexCopy
            // selection sends 65535.
            cbxNextIndex1.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData1[9].Index, IndexData1[9].SubIdx, (UInt16)(IndexCopy.NextIndex));
            cbxAction1.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData1[10].Index, IndexData1[10].SubIdx, (UInt16)(IndexCopy.Action));
        }
        /// <summary>
        /// Same capture as btCopy0_Click, taken from row 2's controls.
        /// </summary>
        private void btCopy2_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType2.SelectedIndex;
            IndexCopy.Distance = txtDistance2.tb.Text;
            IndexCopy.Velocity = txtVelocity2.tb.Text;
            IndexCopy.Acceleration = txtAcceleration2.tb.Text;
            IndexCopy.Deceleration = txtDeceleration2.tb.Text;
            IndexCopy.RegDistance = txtRegDistance2.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity2.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt2.tb.Text;
            IndexCopy.DwellTime = txtDwellTime2.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex2.SelectedIndex;
            IndexCopy.Action = cbxAction2.SelectedIndex;
        }
        /// <summary>
        /// Same field checks and write order as btPaste0_Click, aimed at row 2 and the IndexData2
        /// entries.
        /// </summary>
        private void btPaste2_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType2.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData2[0].Index, IndexData2[0].SubIdx, (ushort)(IndexCopy.Type));

            Int32 varLayerA;
            UInt16 varLayerB;

            if (Int32.TryParse(IndexCopy.Distance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDistance2.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData2[1].Index, IndexData2[1].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Velocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtVelocity2.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData2[2].Index, IndexData2[2].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Acceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtAcceleration2.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData2[3].Index, IndexData2[3].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Deceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDeceleration2.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData2[4].Index, IndexData2[4].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegDistance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegDistance2.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData2[5].Index, IndexData2[5].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegVelocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegVelocity2.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData2[6].Index, IndexData2[6].SubIdx, (UInt32)(varLayerA));
                }
            }
            // Repeat count for row 2 must be between 1 and 65535 inclusive to be shown and sent.
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out varLayerB) == true)
            {
                if ((varLayerB >= 1) && (varLayerB <= 65535))
                {
                    txtRepCnt2.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData2[7].Index, IndexData2[7].SubIdx, varLayerB);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out varLayerB) == true)
            {
                if ((varLayerB >= 0) && (varLayerB <= 65535))
                {
                    txtDwellTime2.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData2[8].Index, IndexData2[8].SubIdx, varLayerB);
                }
            }
            // Next index and action for row 2 are sent as words exactly as copied.
            cbxNextIndex2.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData2[9].Index, IndexData2[9].SubIdx, (UInt16)(IndexCopy.NextIndex));
            cbxAction2.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData2[10].Index, IndexData2[10].SubIdx, (UInt16)(IndexCopy.Action));
        }
        /// <summary>
        /// Same capture as btCopy0_Click, taken from row 3's controls.
        /// </summary>
        private void btCopy3_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType3.SelectedIndex;
            IndexCopy.Distance = txtDistance3.tb.Text;
            IndexCopy.Velocity = txtVelocity3.tb.Text;
            IndexCopy.Acceleration = txtAcceleration3.tb.Text;
            IndexCopy.Deceleration = txtDeceleration3.tb.Text;
            IndexCopy.RegDistance = txtRegDistance3.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity3.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt3.tb.Text;
            IndexCopy.DwellTime = txtDwellTime3.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex3.SelectedIndex;
            IndexCopy.Action = cbxAction3.SelectedIndex;
        }
        /// <summary>
        /// Same field checks and write order as btPaste0_Click, aimed at row 3 and the IndexData3
        /// entries.
        /// </summary>
        private void btPaste3_Click(object sender, RoutedEventArgs e)
        {
            cbxIndexType3.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData3[0].Index, IndexData3[0].SubIdx, (ushort)(IndexCopy.Type));

            Int32 varLayerA;
            UInt16 varLayerB;

            if (Int32.TryParse(IndexCopy.Distance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDistance3.tb.Text = IndexCopy.Distance;
                    msg.WriteSdoDWord(IndexData3[1].Index, IndexData3[1].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Velocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtVelocity3.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData3[2].Index, IndexData3[2].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Acceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtAcceleration3.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData3[3].Index, IndexData3[3].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.Deceleration, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtDeceleration3.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData3[4].Index, IndexData3[4].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegDistance, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegDistance3.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData3[5].Index, IndexData3[5].SubIdx, (UInt32)(varLayerA));
                }
            }
            if (Int32.TryParse(IndexCopy.RegVelocity, out varLayerA) == true)
            {
                if ((varLayerA >= Int32.MinValue) && (varLayerA <= Int32.MaxValue))
                {
                    txtRegVelocity3.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData3[6].Index, IndexData3[6].SubIdx, (UInt32)(varLayerA));
                }
            }
            // Repeat count for row 3 follows the same 1..65535 rule; rejected text leaves
            // txtRepCnt3 and the device value unchanged.
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out varLayerB) == true)
            {
                if ((varLayerB >= 1) && (varLayerB <= 65535))
                {
                    txtRepCnt3.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData3[7].Index, IndexData3[7].SubIdx, varLayerB);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out varLayerB) == true)
            {
                if ((varLayerB >= 0) && (varLayerB <= 65535))
                {
                    txtDwellTime3.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData3[8].Index, IndexData3[8].SubIdx, varLayerB);
                }
            }
            cbxNextIndex3.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData3[9].Index, IndexData3[9].SubIdx, (UInt16)(IndexCopy.NextIndex));
            cbxAction3.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData3[10].Index, IndexData3[10].SubIdx, (UInt16)(IndexCopy.Action));
        }
        /// <summary>
        /// Same capture as btCopy0_Click, taken from row 4's controls. It replaces whatever an
        /// earlier Copy stored in IndexCopy.
        /// </summary>
        private void btCopy4_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType4.SelectedIndex;
            IndexCopy.Distance = txtDistance4.tb.Text;
            IndexCopy.Velocity = txtVelocity4.tb.Text;
            IndexCopy.Acceleration = txtAcceleration4.tb.Text;
            IndexCopy.Deceleration = txtDeceleration4.tb.Text;
            IndexCopy.RegDistance = txtRegDistance4.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity4.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt4.tb.Text;
            IndexCopy.DwellTime = txtDwellTime4.tb.Text;
            IndexCopy.NextIndex = cbxNextIndex4.SelectedIndex;
            IndexCopy.Action = cbxAction4.SelectedIndex;
        }

        #endregion
    }
}
