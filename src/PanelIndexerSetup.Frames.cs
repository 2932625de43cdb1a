/*
 * Shows and backs up the parameters of eight consecutive indexer entries, with one row of controls
 * per entry. SetIndexNumber attaches each row's numeric boxes to the object index held in element
 * 0 of IndexData0 to IndexData7, to a fixed subindex and to value limits. SetLabelIndex numbers
 * the row captions, and ClearCurrentData blanks the rows. Received frames enter through
 * CheckFrameUsb. During a backup it appends a text line per frame to sw and offers a save after
 * 704 frames; it then writes the value into the row and control picked by index and subindex. The
 * IPanel members forward queue calls to msg.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelIndexerSetup.xaml
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel 
    {
        /// <summary>
        /// Attaches each of the eight rows' numeric boxes to that row's object index, read from
        /// element 0 of IndexData0 to IndexData7, and to a fixed subindex with a minimum and
        /// maximum. The subindex numbers 2 to 9 are the same ones CheckFrameUsb switches on to fill
        /// these boxes, so changing the numbering on one side means changing it on the other. Every
        /// IndexDataN must hold at least one element before this runs, or the [0] access throws.
        /// Subindexes 1, 0x0A and 0x0B belong to combo boxes and get no limits here.
        /// </summary>
        void SetIndexNumber()
        {
            // Distance is subindex 2 and signed. The lower bound Int32.MinValue + 1 is
            // -2147483647, so the range is symmetric from -2147483647 to 2147483647, and
            // Int32.MinValue itself is excluded.
            txtDistance0.SetRangeSDWord(IndexData0[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            txtDistance1.SetRangeSDWord(IndexData1[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            txtDistance2.SetRangeSDWord(IndexData2[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            txtDistance3.SetRangeSDWord(IndexData3[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            txtDistance4.SetRangeSDWord(IndexData4[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            txtDistance5.SetRangeSDWord(IndexData5[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            txtDistance6.SetRangeSDWord(IndexData6[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);
            // Row 7 is the last distance box; each row uses its own IndexDataN, so a row's box
            // always pairs with that row's object index.
            txtDistance7.SetRangeSDWord(IndexData7[0].Index, 2, (Int32.MinValue + 1), Int32.MaxValue);

            // Velocity is subindex 3, with a lower bound of 0 and an upper bound of
            // Int32.MaxValue, giving 0 to 2147483647. Acceleration, deceleration and reg. velocity
            // below use the same range.
            txtVelocity0.SetRangeSDWord(IndexData0[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity1.SetRangeSDWord(IndexData1[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity2.SetRangeSDWord(IndexData2[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity3.SetRangeSDWord(IndexData3[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity4.SetRangeSDWord(IndexData4[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity5.SetRangeSDWord(IndexData5[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity6.SetRangeSDWord(IndexData6[0].Index, 3, 0, Int32.MaxValue);
            txtVelocity7.SetRangeSDWord(IndexData7[0].Index, 3, 0, Int32.MaxValue);

            // Acceleration is subindex 4, with the same 0 to 2147483647 range as velocity.
            txtAcceleration0.SetRangeSDWord(IndexData0[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration1.SetRangeSDWord(IndexData1[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration2.SetRangeSDWord(IndexData2[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration3.SetRangeSDWord(IndexData3[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration4.SetRangeSDWord(IndexData4[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration5.SetRangeSDWord(IndexData5[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration6.SetRangeSDWord(IndexData6[0].Index, 4, 0, Int32.MaxValue);
            txtAcceleration7.SetRangeSDWord(IndexData7[0].Index, 4, 0, Int32.MaxValue);

              
            // Deceleration is subindex 5, again 0 to 2147483647.
            txtDeceleration0.SetRangeSDWord(IndexData0[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration1.SetRangeSDWord(IndexData1[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration2.SetRangeSDWord(IndexData2[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration3.SetRangeSDWord(IndexData3[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration4.SetRangeSDWord(IndexData4[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration5.SetRangeSDWord(IndexData5[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration6.SetRangeSDWord(IndexData6[0].Index, 5, 0, Int32.MaxValue);
            txtDeceleration7.SetRangeSDWord(IndexData7[0].Index, 5, 0, Int32.MaxValue);

            // Reg. distance is subindex 6 and reuses the signed, symmetric range of distance,
            // -2147483647 to 2147483647.
            txtRegDistance0.SetRangeSDWord(IndexData0[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance1.SetRangeSDWord(IndexData1[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance2.SetRangeSDWord(IndexData2[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance3.SetRangeSDWord(IndexData3[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance4.SetRangeSDWord(IndexData4[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance5.SetRangeSDWord(IndexData5[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance6.SetRangeSDWord(IndexData6[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);
            txtRegDistance7.SetRangeSDWord(IndexData7[0].Index, 6, (Int32.MinValue + 1), Int32.MaxValue);

            // Reg. velocity is subindex 7, with the non-negative range 0 to 2147483647.
            txtRegVelocity0.SetRangeSDWord(IndexData0[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity1.SetRangeSDWord(IndexData1[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity2.SetRangeSDWord(IndexData2[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity3.SetRangeSDWord(IndexData3[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity4.SetRangeSDWord(IndexData4[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity5.SetRangeSDWord(IndexData5[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity6.SetRangeSDWord(IndexData6[0].Index, 7, 0, Int32.MaxValue);
            txtRegVelocity7.SetRangeSDWord(IndexData7[0].Index, 7, 0, Int32.MaxValue);

            // Repeat count (subindex 8) and dwell time (subindex 9) go through SetRangeWord
            // instead, with the 16-bit range 0 to 65535. This matches the SWAP16 word reads
            // CheckFrameUsb uses for those two fields.
            txtRepCnt0.SetRangeWord(IndexData0[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt1.SetRangeWord(IndexData1[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt2.SetRangeWord(IndexData2[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt3.SetRangeWord(IndexData3[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt4.SetRangeWord(IndexData4[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt5.SetRangeWord(IndexData5[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt6.SetRangeWord(IndexData6[0].Index, 8, 0, UInt16.MaxValue);
            txtRepCnt7.SetRangeWord(IndexData7[0].Index, 8, 0, UInt16.MaxValue);
            

            // Dwell time is subindex 9, again limited to 0 to 65535.
            txtDwellTime0.SetRangeWord(IndexData0[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime1.SetRangeWord(IndexData1[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime2.SetRangeWord(IndexData2[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime3.SetRangeWord(IndexData3[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime4.SetRangeWord(IndexData4[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime5.SetRangeWord(IndexData5[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime6.SetRangeWord(IndexData6[0].Index, 9, 0, UInt16.MaxValue);
            txtDwellTime7.SetRangeWord(IndexData7[0].Index, 9, 0, UInt16.MaxValue);
        }
       
        /// <summary>
        /// Captions the eight rows with consecutive numbers counted from 0x3100: row k shows index
        /// - 0x3100 + k. For example, index 0x3108 gives "Index 8" on row 0 and "Index 15" on row
        /// 7. UInt16 minus an int literal is computed as int, so an index below 0x3100 gives a
        /// negative number rather than wrapping. This method never reads IndexData0 to IndexData7,
        /// so the captions agree with the rows only if the caller passes the index that row 0 uses.
        /// </summary>
        void SetLabelIndex(UInt16 index)
        {
            // Row 0 gets the offset alone, so an index of 0x3100 shows "Index 0".
            lbIndex0.Content = "Index " + Convert.ToString(index - 0x3100);
 
            lbIndex1.Content = "Index " + Convert.ToString(index - 0x3100 + 1);

            lbIndex2.Content = "Index " + Convert.ToString(index - 0x3100 + 2);

            lbIndex3.Content = "Index " + Convert.ToString(index - 0x3100 + 3);

            lbIndex4.Content = "Index " + Convert.ToString(index - 0x3100 + 4);

            lbIndex5.Content = "Index " + Convert.ToString(index - 0x3100 + 5);

            lbIndex6.Content = "Index " + Convert.ToString(index - 0x3100 + 6);

            // Row 7 adds 7, so an index of 0x3100 shows "Index 7" here.
            lbIndex7.Content = "Index " + Convert.ToString(index - 0x3100 + 7);
        }
        /// <summary>
        /// Blanks what is displayed in all eight rows: the three combo boxes per row through their
        /// Text, and the seven numeric boxes through their inner tb text box. It leaves alone the
        /// limits and subindexes set by SetIndexNumber and the captions set by SetLabelIndex. Rows
        /// fill again when CheckFrameUsb handles frames for their indexes.
        /// </summary>
        void ClearCurrentData()
        {
           
            // Row 0. The numeric controls are cleared through tb, the text box inside each custom
            // control, and not through a property of the control itself.
            cbxIndexType0.Text = string.Empty;
            txtDistance0.tb.Text = string.Empty;
            txtVelocity0.tb.Text = string.Empty;
            txtAcceleration0.tb.Text = string.Empty;
            txtDeceleration0.tb.Text = string.Empty;
            txtRegDistance0.tb.Text = string.Empty;
            txtRegVelocity0.tb.Text = string.Empty;
            txtDwellTime0.tb.Text = string.Empty;
            txtRepCnt0.tb.Text = string.Empty;
            cbxAction0.Text = string.Empty;
            cbxNextIndex0.Text = string.Empty;

            // Index 1
            cbxIndexType1.Text = string.Empty;
            // Row 1 clears the same fields as row 0, using its own controls.
            txtDistance1.tb.Text = string.Empty;
            txtVelocity1.tb.Text = string.Empty;
            txtAcceleration1.tb.Text = string.Empty;
            txtDeceleration1.tb.Text = string.Empty;
            txtRegDistance1.tb.Text = string.Empty;
            txtRegVelocity1.tb.Text = string.Empty;
            txtDwellTime1.tb.Text = string.Empty;
            txtRepCnt1.tb.Text = string.Empty;
            cbxAction1.Text = string.Empty;
            cbxNextIndex1.Text = string.Empty;

            // Index2
            cbxIndexType2.Text = string.Empty;
            // Row 2 clears the same fields.
            txtDistance2.tb.Text = string.Empty;
            txtVelocity2.tb.Text = string.Empty;
            txtAcceleration2.tb.Text = string.Empty;
            txtDeceleration2.tb.Text = string.Empty;
            txtRegDistance2.tb.Text = string.Empty;
            txtRegVelocity2.tb.Text = string.Empty;
            txtDwellTime2.tb.Text = string.Empty;
            txtRepCnt2.tb.Text = string.Empty;
            cbxAction2.Text = string.Empty;
            cbxNextIndex2.Text = string.Empty;

            // Index 3
            cbxIndexType3.Text = string.Empty;
            // Row 3 clears the same fields.
            txtDistance3.tb.Text = string.Empty;
            txtVelocity3.tb.Text = string.Empty;
            txtAcceleration3.tb.Text = string.Empty;
            txtDeceleration3.tb.Text = string.Empty;
            txtRegDistance3.tb.Text = string.Empty;
            txtRegVelocity3.tb.Text = string.Empty;
            txtDwellTime3.tb.Text = string.Empty;
            txtRepCnt3.tb.Text = string.Empty;
            cbxAction3.Text = string.Empty;
            cbxNextIndex3.Text = string.Empty;

            // Index 4
            cbxIndexType4.Text = string.Empty;
            // Row 4 clears the same fields.
            txtDistance4.tb.Text = string.Empty;
            txtVelocity4.tb.Text = string.Empty;
            txtAcceleration4.tb.Text = string.Empty;
            txtDeceleration4.tb.Text = string.Empty;
            txtRegDistance4.tb.Text = string.Empty;
            txtRegVelocity4.tb.Text = string.Empty;
            txtDwellTime4.tb.Text = string.Empty;
            txtRepCnt4.tb.Text = string.Empty;
            cbxAction4.Text = string.Empty;
            cbxNextIndex4.Text = string.Empty;

            // Index 5
            cbxIndexType5.Text = string.Empty;
            // Row 5 clears the same fields.
            txtDistance5.tb.Text = string.Empty;
            txtVelocity5.tb.Text = string.Empty;
            txtAcceleration5.tb.Text = string.Empty;
            txtDeceleration5.tb.Text = string.Empty;
            txtRegDistance5.tb.Text = string.Empty;
            txtRegVelocity5.tb.Text = string.Empty;
            txtDwellTime5.tb.Text = string.Empty;
            txtRepCnt5.tb.Text = string.Empty;
            cbxAction5.Text = string.Empty;
            cbxNextIndex5.Text = string.Empty;

            // Index 6
            cbxIndexType6.Text = string.Empty;
            // Row 6 clears the same fields.
            txtDistance6.tb.Text = string.Empty;
            txtVelocity6.tb.Text = string.Empty;
            txtAcceleration6.tb.Text = string.Empty;
            txtDeceleration6.tb.Text = string.Empty;
            txtRegDistance6.tb.Text = string.Empty;
            txtRegVelocity6.tb.Text = string.Empty;
            txtDwellTime6.tb.Text = string.Empty;
            txtRepCnt6.tb.Text = string.Empty;
            cbxAction6.Text = string.Empty;
            cbxNextIndex6.Text = string.Empty;

            // Index 7
            cbxIndexType7.Text = string.Empty;
            // Row 7 clears the same fields; any field added to a row must be added to all eight
            // blocks here.
            txtDistance7.tb.Text = string.Empty;
            txtVelocity7.tb.Text = string.Empty;
            txtAcceleration7.tb.Text = string.Empty;
            txtDeceleration7.tb.Text = string.Empty;
            txtRegDistance7.tb.Text = string.Empty;
            txtRegVelocity7.tb.Text = string.Empty;
            txtDwellTime7.tb.Text = string.Empty;
            txtRepCnt7.tb.Text = string.Empty;
            cbxAction7.Text = string.Empty;
            cbxNextIndex7.Text = string.Empty;


        }
        #region IPanel Members
        /// <summary>
        /// De queue data from queue
        /// </summary>
        /// <returns></returns>
        public FRAMEUSB DeQueueData()
        {
            // Removal is done entirely by msg; nothing on this panel changes during the call.
            return msg.DeQueueData();
        }

        /// <summary>
        /// Add frame to queue
        /// </summary>
        /// <param name="fr"></param>
        public void AddtoQueue(FRAMEUSB fr)
        {
            // The frame goes into msg's queue first, and only then is UpdateChartData called, so
            // the chart refresh runs with the new frame already queued.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }
        
        public int GetNumberSendFrame()
        {
            // The count comes straight from msg, and this panel does not adjust it.
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Applies one received frame to the panel. The object index and byte count are converted
        /// through msg.SWAP16, while the subindex byte is used as received. Only frames whose
        /// ProtocolCtrl is 0 are handled; any other value leaves the panel unchanged. A handled
        /// frame first goes to the backup writer if a backup is running, and then, independently,
        /// to the display rows. So a frame read during a backup also updates a matching row.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // A row matches only when its IndexDataN[0].Index equals this converted value, so the
            // rows must hold indexes in the same converted form.
            UInt16 index = msg.SWAP16(frame.sd.Index);
            Byte  subindex = frame.sd.SubIndex;
            UInt16 size = msg.SWAP16(frame.sd.NumberofBytes);
            if (frame.sd.ProtocolCtrl == 0)
            {
                // Backup data to file
                if (bBackupToFile)
                {
                    // The counter goes up for every handled frame while the backup runs, whatever
                    // its index or subindex. This includes subindexes outside 1 to 0x0B, which
                    // write nothing.
                    nCounterBackUpObject++;
                    // The progress bar is given the raw frame count, which runs from 1 to 704 over
                    // a full backup, not a percentage.
                    pgbSaveReadFile.Value = nCounterBackUpObject;
               
                    // Each known subindex writes one "Name,value" line with the decimal value,
                    // which is why the save dialog offers both text and csv.
                    switch (subindex)
                    {
                        case 0x01:
                            // The header number comes from the counter, not from the frame's
                            // index. The counter is already incremented, so the first frame gives
                            // 1/11 = 0, "[INDEX 0]". If frames arrive in order 1 to 0x0B, the
                            // twelfth frame gives 12/11 = 1, "[INDEX 1]". A missing or extra frame
                            // shifts the numbering of every later header.
                            sw.Write("[INDEX " + nCounterBackUpObject/11 +"]");
                            sw.WriteLine();

                            // Index type is written as its numeric word, not as the text shown in
                            // the combo box.
                            sw.Write("Index type," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 0x02:
                            // The six 32-bit fields, subindexes 2 to 7, are all written from
                            // DataInt32 through SWAPI32.
                            sw.Write("Distance," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 0x03:
                            sw.Write("Velocity," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 0x04:
                            sw.Write("Acceleration," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 0x05:
                            sw.Write("Deceleration," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 0x06:
                            sw.Write("Reg. Distance," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 0x07:
                            sw.Write("Reg. Velocity," + msg.SWAPI32(frame.sd.DataInt32));
                            sw.WriteLine();
                            break;
                        case 0x08:
                            // Repeat count, dwell time, next index and action are 16-bit words
                            // read from DataWord through SWAP16.
                            sw.Write("Repeat Count," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 0x09:
                            sw.Write("Dwell Time," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 0x0A:
                            sw.Write("Next Index," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            break;
                        case 0x0B:
                            // Action is the last subindex of a group, so after its line a blank
                            // line separates one "[INDEX n]" block from the next.
                            sw.Write("Action," + msg.SWAP16(frame.sd.DataWord));
                            sw.WriteLine();
                            sw.Write("");
                            sw.WriteLine();
                            break;
                    }

                    // The save step runs once the counter reaches 704, after 704 handled frames.
                    // At 11 subindexes per group that is 64 groups.
                    if (nCounterBackUpObject >= 704)
                    {
                        Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                        sfd.Filter = "Text|*.txt|Csv |*.csv";
                        sfd.Title = "Save Index data";
                        // ShowDialog blocks until the dialog closes; its return value is ignored
                        // and only FileName is checked.
                        sfd.ShowDialog();

                        // If the dialog returns no file name, nothing is written, but the backup
                        // still ends and the buttons are still re-enabled below.
                        if (sfd.FileName != "")
                        {
                            // StreamWriter with a path creates the file or overwrites an existing
                            // one.
                            System.IO.TextWriter sr = new System.IO.StreamWriter(sfd.FileName);
                            // TextWriter.Write(object) writes sw.ToString(), so all collected text
                            // goes out in a single call.
                            sr.Write(sw);
                            // Close flushes the buffered text and releases the file.
                            sr.Close();

                        }

                        // Clearing bBackupToFile stops the backup block for later frames. The five
                        // buttons are set enabled here whether or not a file was written.
                        bBackupToFile = false;
                        btCopyIndex.IsEnabled = true;
                        btNextIndex.IsEnabled = true;
                        btPrevIndex.IsEnabled = true;
                        btRefreshIndex.IsEnabled = true;
                        btRestoreIndex.IsEnabled = true;

                    }
                }


                // The rows are tested in order from 0 to 7, and the first whose
                // IndexDataN[0].Index equals the frame's index takes the frame. If none matches,
                // nothing on screen changes. Within a row the subindex picks the control, and
                // subindexes outside 1 to 0x0B are ignored.
                if (index == IndexData0[0].Index)
                {
                    switch (subindex)
                    {
                        // The word is used directly as a zero-based item position: 0 selects the
                        // first item. So the combo items must be listed in the same order as the
                        // numbers the frame carries.
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType0.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance0.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        // Velocity, acceleration, deceleration and reg. velocity are decoded from
                        // DataDWord through SWAP32. The two distances instead use DataInt32
                        // through SWAPI32.
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity0.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration0.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration0.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance0.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity0.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        // Repeat count and dwell time show the decimal text of the 16-bit word, 0
                        // to 65535, the same range SetIndexNumber gives those boxes.
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt0.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime0.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        // Next index and action, like index type, set SelectedIndex from the raw
                        // word as an item position.
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex0.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction0.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData1[0].Index)
                {
                    // Row 1 repeats row 0's subindex-to-control mapping with its own controls. A
                    // change to the mapping must be made in all eight blocks and matched in
                    // SetIndexNumber.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType1.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance1.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity1.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration1.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration1.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance1.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity1.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex1.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction1.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData2[0].Index)
                    
                {
                    // Row 2 uses the same mapping.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType2.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance2.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity2.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration2.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration2.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance2.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity2.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime2.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex2.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction2.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData3[0].Index)
                {
                    // Row 3 uses the same mapping.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType3.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance3.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity3.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration3.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration3.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance3.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity3.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime3.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex3.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction3.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData4[0].Index)
                {
                    // Row 4 uses the same mapping.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType4.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance4.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity4.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration4.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration4.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance4.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity4.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime4.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex4.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction4.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData5[0].Index)
                {
                    // Row 5 uses the same mapping.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType5.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance5.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity5.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration5.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration5.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance5.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity5.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt5.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime5.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex5.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction5.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData6[0].Index)
                {
                    // Row 6 uses the same mapping.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType6.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance6.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity6.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration6.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration6.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance6.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity6.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt6.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime6.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex6.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction6.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
                else if (index == IndexData7[0].Index)
                {
                    // Row 7 is the last test; a frame whose index matches none of the eight rows
                    // leaves the display untouched.
                    switch (subindex)
                    {
                        case 0x01:
                            // unsigned int16: Index type
                            cbxIndexType7.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x02:
                            // signed int32: distance
                            txtDistance7.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x03:
                            // unsigned int32: velocity
                            txtVelocity7.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x04:
                            // unsigned int32: acceleration
                            txtAcceleration7.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x05:
                            // unsigned int32: deceleration
                            txtDeceleration7.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x06:
                            // signed int32: Reg. distance
                            txtRegDistance7.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                            break;
                        case 0x07:
                            // unsigned int32: Reg. velocity
                            txtRegVelocity7.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                            break;
                        case 0x08:
                            // unsigned int16: Repeat count
                            txtRepCnt7.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x09:
                            // unsigned int16: Dwell time
                            txtDwellTime7.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                            break;
                        case 0x0A:
                            // unsigned int16: Next index
                            cbxNextIndex7.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                        case 0x0B:
                            // unsigned int16: Action
                            cbxAction7.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                            break;
                    }
                }
            }
           
        }
        #endregion
    }
}
