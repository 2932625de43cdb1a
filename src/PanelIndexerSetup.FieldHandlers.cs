/*
 * Sends each edit in an indexer table of rows 0 to 7 to an Index/SubIdx entry through the shared
 * msg object. Every edit is its own immediate write; nothing is batched or rolled back. Combo-box
 * handlers first check that the box is loaded and has a selection. They then send its
 * SelectedIndex as a 16-bit word to the address held in row N's IndexDataN array at slot 0, 9 or
 * 10. Text-box handlers use the Index and SubIdx carried by the box itself and send oprVal
 * whenever IsChanged() returns true. TextBox_GotFocus selects the whole text of a box when it
 * takes focus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup.xaml 的互動邏輯
    ///</summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        #region Indexer0

        /// <summary>
        /// Writes row 0's type choice. The value sent is the position of the chosen item in the
        /// list, not its text, so reordering the combo box items changes the number written for the
        /// same visible choice.
        /// </summary>
        private void cbxIndexType0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // WPF can raise SelectionChanged while the control is still being built, for example
            // when XAML sets an initial SelectedIndex. Checking IsLoaded keeps that start-up
            // selection from being written back. SelectedIndex is -1 when nothing is selected or
            // the selection is cleared. Without the second test, the unchecked ushort cast on the
            // next line would turn -1 into 65535 and send that value.
            if (!cbxIndexType0.IsLoaded || cbxIndexType0.SelectedIndex < 0) return;
            // Slot 0 of IndexData0 supplies the address for the type field. The cast is needed
            // because WriteSdoWord takes a 16-bit value while SelectedIndex is an int. After the
            // guard, any index from 0 upward is written unchanged.
            msg.WriteSdoWord(IndexData0[0].Index, IndexData0[0].SubIdx, (ushort)cbxIndexType0.SelectedIndex);
        }
        #endregion

        #region Indexer1

        /// <summary>
        /// Same steps as row 0. The only link between a combo box and its row is the pairing of
        /// cbxIndexType1 with IndexData1, so copying a handler without renaming both would write
        /// one row's choice into another row's entry.
        /// </summary>
        private void cbxIndexType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType1.IsLoaded || cbxIndexType1.SelectedIndex < 0) return;
            // Selecting the second item, for example, gives SelectedIndex 1, and 1 is written to
            // the address in IndexData1[0].
            msg.WriteSdoWord(IndexData1[0].Index, IndexData1[0].SubIdx, (ushort)cbxIndexType1.SelectedIndex);
        }

        #endregion

        #region Indexer2

        /// <summary>
        /// Row 2 follows the same guard-then-write pattern, paired with IndexData2.
        /// </summary>
        private void cbxIndexType2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType2.IsLoaded || cbxIndexType2.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData2[0].Index, IndexData2[0].SubIdx, (ushort)cbxIndexType2.SelectedIndex);
        }

        #endregion

        #region Indexer3

        /// <summary>
        /// Row 3, paired with IndexData3. Reselecting the item that is already chosen does not
        /// raise SelectionChanged, so no duplicate write is sent for it.
        /// </summary>
        private void cbxIndexType3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType3.IsLoaded || cbxIndexType3.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData3[0].Index, IndexData3[0].SubIdx, (ushort)cbxIndexType3.SelectedIndex);
        }

        #endregion

        #region Indexer4

        /// <summary>
        /// Row 4, paired with IndexData4.
        /// </summary>
        private void cbxIndexType4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType4.IsLoaded || cbxIndexType4.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData4[0].Index, IndexData4[0].SubIdx, (ushort)cbxIndexType4.SelectedIndex);
        }

        #endregion

        #region Indexer5

        /// <summary>
        /// Row 5, paired with IndexData5.
        /// </summary>
        private void cbxIndexType5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType5.IsLoaded || cbxIndexType5.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData5[0].Index, IndexData5[0].SubIdx, (ushort)cbxIndexType5.SelectedIndex);
        }

        #endregion

        #region Indexer6

        /// <summary>
        /// Row 6, paired with IndexData6.
        /// </summary>
        private void cbxIndexType6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType6.IsLoaded || cbxIndexType6.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData6[0].Index, IndexData6[0].SubIdx, (ushort)cbxIndexType6.SelectedIndex);
        }

        #endregion

        #region Indexer7

        /// <summary>
        /// Row 7, paired with IndexData7, the last row handled here.
        /// </summary>
        private void cbxIndexType7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxIndexType7.IsLoaded || cbxIndexType7.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData7[0].Index, IndexData7[0].SubIdx, (ushort)cbxIndexType7.SelectedIndex);
        }

        #endregion

        #region 位置模式 Distance Indexer0

        /// <summary>
        /// Unlike the combo boxes, text boxes do not look up IndexData0. The target Index and
        /// SubIdx are properties of the text box control itself, so its address is set wherever
        /// that control is configured.
        /// </summary>
        private void txtDistance0_KeyDown(object sender, KeyEventArgs e)
        {
            // This handler runs for every KeyDown that reaches it, including keys that do not
            // alter the text, such as arrows or Tab. Whether a key press turns into a write
            // therefore rests entirely on what IsChanged() returns.
            if (txtDistance0.IsChanged())
            {
                // DATA32S is sent through WriteSdoSDWord, the signed 32-bit write, so negative
                // distances travel as signed values. WPF raises KeyDown before the key's character
                // is inserted as text input, so the text read here does not yet include the
                // character typed by this key press.
                msg.WriteSdoSDWord(txtDistance0.Index, txtDistance0.SubIdx, txtDistance0.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer1

        /// <summary>
        /// Rows 1 to 7 repeat the row 0 distance handler. Each reads and writes only through its
        /// own txtDistanceN, so the row is fixed by the control the handler is wired to.
        /// </summary>
        private void txtDistance1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance1.IsChanged())
            {
                msg.WriteSdoSDWord(txtDistance1.Index, txtDistance1.SubIdx, txtDistance1.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer2

        private void txtDistance2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance2.IsChanged())
            {
                msg.WriteSdoSDWord(txtDistance2.Index, txtDistance2.SubIdx, txtDistance2.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer3

        private void txtDistance3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance3.IsChanged())
            {
                msg.WriteSdoSDWord(txtDistance3.Index, txtDistance3.SubIdx, txtDistance3.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer4

        private void txtDistance4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance4.IsChanged())
            {
                msg.WriteSdoSDWord(txtDistance4.Index, txtDistance4.SubIdx, txtDistance4.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer5

        private void txtDistance5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance5.IsChanged())
            {
                msg.WriteSdoSDWord(txtDistance5.Index, txtDistance5.SubIdx, txtDistance5.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer6

        private void txtDistance6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance6.IsChanged())
            {
                msg.WriteSdoSDWord(txtDistance6.Index, txtDistance6.SubIdx, txtDistance6.oprVal.DATA32S);
            }
        }
        #endregion

        #region Distance Indexer7

        private void txtDistance7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDistance7.IsChanged())
            {
                // Last distance row. Like the others, it sends nothing when IsChanged() returns
                // false.
                msg.WriteSdoSDWord(txtDistance7.Index, txtDistance7.SubIdx, txtDistance7.oprVal.DATA32S);
            }
        }
        #endregion

        #region 速度模式

        /// <summary>
        /// Velocity fields use the same path as distance: their own Index/SubIdx, a write gated by
        /// IsChanged(), and the value sent as signed 32-bit DATA32S.
        /// </summary>
        private void txtVelocity0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity0.IsChanged())
            {
                // A negative velocity entered here is sent as a negative signed 32-bit value,
                // because the SDWord write is used rather than the unsigned word write used for
                // counts.
                msg.WriteSdoSDWord(txtVelocity0.Index, txtVelocity0.SubIdx, txtVelocity0.oprVal.DATA32S);
            }
        }

        private void txtVelocity1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity1.IsChanged())
            {
                msg.WriteSdoSDWord(txtVelocity1.Index, txtVelocity1.SubIdx, txtVelocity1.oprVal.DATA32S);
            }
        }

        private void txtVelocity2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity2.IsChanged())
            {
                msg.WriteSdoSDWord(txtVelocity2.Index, txtVelocity2.SubIdx, txtVelocity2.oprVal.DATA32S);
            }
        }

        private void txtVelocity3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity3.IsChanged())
            {
                msg.WriteSdoSDWord(txtVelocity3.Index, txtVelocity3.SubIdx, txtVelocity3.oprVal.DATA32S);
            }
        }

        private void txtVelocity4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity4.IsChanged())
            {
                msg.WriteSdoSDWord(txtVelocity4.Index, txtVelocity4.SubIdx, txtVelocity4.oprVal.DATA32S);
            }
        }

        private void txtVelocity5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity5.IsChanged())
            {
                msg.WriteSdoSDWord(txtVelocity5.Index, txtVelocity5.SubIdx, txtVelocity5.oprVal.DATA32S);
            }
        }

        private void txtVelocity6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity6.IsChanged())
            {
                msg.WriteSdoSDWord(txtVelocity6.Index, txtVelocity6.SubIdx, txtVelocity6.oprVal.DATA32S);
            }
        }

        private void txtVelocity7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtVelocity7.IsChanged())
            {
                // Row 7 velocity. This and the other velocity handlers do not touch the combo-box
                // IndexData arrays.
                msg.WriteSdoSDWord(txtVelocity7.Index, txtVelocity7.SubIdx, txtVelocity7.oprVal.DATA32S);
            }
        }
        #endregion

        #region 加速度

        /// <summary>
        /// Acceleration rows also send DATA32S through WriteSdoSDWord with the box's own address.
        /// Only the bound control differs from row to row.
        /// </summary>
        private void txtAcceleration0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration0.IsChanged())
            {
                // Pressing a key that does not change the value writes nothing, as long as
                // IsChanged() reports no change. Repeated presses on an unchanged field therefore
                // produce no extra traffic.
                msg.WriteSdoSDWord(txtAcceleration0.Index, txtAcceleration0.SubIdx, txtAcceleration0.oprVal.DATA32S);
            }
        }

        private void txtAcceleration1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration1.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration1.Index, txtAcceleration1.SubIdx, txtAcceleration1.oprVal.DATA32S);
            }
        }

        private void txtAcceleration2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration2.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration2.Index, txtAcceleration2.SubIdx, txtAcceleration2.oprVal.DATA32S);
            }
        }

        private void txtAcceleration3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration3.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration3.Index, txtAcceleration3.SubIdx, txtAcceleration3.oprVal.DATA32S);
            }
        }

        private void txtAcceleration4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration4.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration4.Index, txtAcceleration4.SubIdx, txtAcceleration4.oprVal.DATA32S);
            }
        }

        private void txtAcceleration5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration5.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration5.Index, txtAcceleration5.SubIdx, txtAcceleration5.oprVal.DATA32S);
            }
        }

        private void txtAcceleration6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration6.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration6.Index, txtAcceleration6.SubIdx, txtAcceleration6.oprVal.DATA32S);
            }
        }

        private void txtAcceleration7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtAcceleration7.IsChanged())
            {
                msg.WriteSdoSDWord(txtAcceleration7.Index, txtAcceleration7.SubIdx, txtAcceleration7.oprVal.DATA32S);
            }
        }
        #endregion

        #region 减速度 Deceleration

        /// <summary>
        /// Deceleration rows mirror the acceleration rows exactly: a signed 32-bit value sent to
        /// the box's own Index/SubIdx when IsChanged() is true.
        /// </summary>
        private void txtDeceleration0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration0.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration0.Index, txtDeceleration0.SubIdx, txtDeceleration0.oprVal.DATA32S);
            }
        }

        private void txtDeceleration1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration1.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration1.Index, txtDeceleration1.SubIdx, txtDeceleration1.oprVal.DATA32S);
            }
        }

        private void txtDeceleration2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration2.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration2.Index, txtDeceleration2.SubIdx, txtDeceleration2.oprVal.DATA32S);
            }
        }

        private void txtDeceleration3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration3.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration3.Index, txtDeceleration3.SubIdx, txtDeceleration3.oprVal.DATA32S);
            }
        }

        private void txtDeceleration4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration4.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration4.Index, txtDeceleration4.SubIdx, txtDeceleration4.oprVal.DATA32S);
            }
        }

        private void txtDeceleration5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration5.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration5.Index, txtDeceleration5.SubIdx, txtDeceleration5.oprVal.DATA32S);
            }
        }

        private void txtDeceleration6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration6.IsChanged())
            {
                msg.WriteSdoSDWord(txtDeceleration6.Index, txtDeceleration6.SubIdx, txtDeceleration6.oprVal.DATA32S);
            }
        }

        private void txtDeceleration7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDeceleration7.IsChanged())
            {
                // Row 7 deceleration completes the run of signed 32-bit motion parameters. Counts
                // and times below use the 16-bit write instead.
                msg.WriteSdoSDWord(txtDeceleration7.Index, txtDeceleration7.SubIdx, txtDeceleration7.oprVal.DATA32S);
            }
        }
        #endregion

        #region 循环模式 步距
        /// <summary>
        /// Step-distance fields for the cycle mode share the signed 32-bit write used by the motion
        /// fields above.
        /// </summary>
        private void txtRegDistance0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance0.IsChanged())
            {
                // The value comes from oprVal.DATA32S rather than from the raw text, so whatever
                // conversion oprVal applies decides the number sent.
                msg.WriteSdoSDWord(txtRegDistance0.Index, txtRegDistance0.SubIdx, txtRegDistance0.oprVal.DATA32S);
            }
        }
        private void txtRegDistance1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance1.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance1.Index, txtRegDistance1.SubIdx, txtRegDistance1.oprVal.DATA32S);
            }
        }
        private void txtRegDistance2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance2.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance2.Index, txtRegDistance2.SubIdx, txtRegDistance2.oprVal.DATA32S);
            }
        }
        private void txtRegDistance3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance3.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance3.Index, txtRegDistance3.SubIdx, txtRegDistance3.oprVal.DATA32S);
            }
        }
        private void txtRegDistance4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance4.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance4.Index, txtRegDistance4.SubIdx, txtRegDistance4.oprVal.DATA32S);
            }
        }
        private void txtRegDistance5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance5.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance5.Index, txtRegDistance5.SubIdx, txtRegDistance5.oprVal.DATA32S);
            }
        }
        private void txtRegDistance6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance6.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance6.Index, txtRegDistance6.SubIdx, txtRegDistance6.oprVal.DATA32S);
            }
        }
        private void txtRegDistance7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegDistance7.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegDistance7.Index, txtRegDistance7.SubIdx, txtRegDistance7.oprVal.DATA32S);
            }
        }
        #endregion

        #region 循环模式 速度
        /// <summary>
        /// Cycle-mode velocity fields follow the same signed 32-bit, IsChanged()-gated write as the
        /// plain velocity fields.
        /// </summary>
        private void txtRegVelocity0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity0.IsChanged())
            {
                // The address comes from txtRegVelocity0 itself, so it may differ from the plain
                // velocity field of the same row.
                msg.WriteSdoSDWord(txtRegVelocity0.Index, txtRegVelocity0.SubIdx, txtRegVelocity0.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity1.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity1.Index, txtRegVelocity1.SubIdx, txtRegVelocity1.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity2.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity2.Index, txtRegVelocity2.SubIdx, txtRegVelocity2.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity3.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity3.Index, txtRegVelocity3.SubIdx, txtRegVelocity3.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity4.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity4.Index, txtRegVelocity4.SubIdx, txtRegVelocity4.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity5.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity5.Index, txtRegVelocity5.SubIdx, txtRegVelocity5.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity6.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity6.Index, txtRegVelocity6.SubIdx, txtRegVelocity6.oprVal.DATA32S);
            }
        }
        private void txtRegVelocity7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRegVelocity7.IsChanged())
            {
                msg.WriteSdoSDWord(txtRegVelocity7.Index, txtRegVelocity7.SubIdx, txtRegVelocity7.oprVal.DATA32S);
            }
        }
        #endregion

        #region 循环模式 循环纪录
        /// <summary>
        /// Repeat-count fields switch to the 16-bit write. They send oprVal.DATA16 through
        /// WriteSdoWord rather than DATA32S through WriteSdoSDWord.
        /// </summary>
        private void txtRepCnt0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt0.IsChanged())
            {
                // Only the 16-bit DATA16 member is sent here, so whatever oprVal holds beyond a
                // word is not part of this write.
                msg.WriteSdoWord(txtRepCnt0.Index, txtRepCnt0.SubIdx, txtRepCnt0.oprVal.DATA16);
            }
        }
        private void txtRepCnt1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt1.IsChanged())
            {
                msg.WriteSdoWord(txtRepCnt1.Index, txtRepCnt1.SubIdx, txtRepCnt1.oprVal.DATA16);
            }
        }
        private void txtRepCnt2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt2.IsChanged())
            {
                msg.WriteSdoWord(txtRepCnt2.Index, txtRepCnt2.SubIdx, txtRepCnt2.oprVal.DATA16);
            }
        }
        private void txtRepCnt3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt3.IsChanged())
            {
                msg.WriteSdoWord(txtRepCnt3.Index, txtRepCnt3.SubIdx, txtRepCnt3.oprVal.DATA16);
            }
        }
        private void txtRepCnt4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt4.IsChanged())
            {
                msg.WriteSdoWord(txtRepCnt4.Index, txtRepCnt4.SubIdx, txtRepCnt4.oprVal.DATA16);
            }
        }
        private void txtRepCnt5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt5.IsChanged())
            {
                msg.WriteSdoWord(txtRepCnt5.Index, txtRepCnt5.SubIdx, txtRepCnt5.oprVal.DATA16);
            }
        }
        private void txtRepCnt6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt6.IsChanged())
            {
                msg.WriteSdoWord(txtRepCnt6.Index, txtRepCnt6.SubIdx, txtRepCnt6.oprVal.DATA16);
            }
        }
        private void txtRepCnt7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRepCnt7.IsChanged())
            {
                // Row 7 repeat count. It uses the same 16-bit write as the other repeat-count
                // rows.
                msg.WriteSdoWord(txtRepCnt7.Index, txtRepCnt7.SubIdx, txtRepCnt7.oprVal.DATA16);
            }
        }
        #endregion

        #region 循环模式 时间
        /// <summary>
        /// Dwell-time fields use the same 16-bit DATA16 write as the repeat counts, addressed
        /// through each box's own Index/SubIdx.
        /// </summary>
        private void txtDwellTime0_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime0.IsChanged())
            {
                // The write fires on the key press that IsChanged() flags, not on focus loss. A
                // value typed and then left by clicking elsewhere goes out only if a KeyDown after
                // the edit made IsChanged() return true.
                msg.WriteSdoWord(txtDwellTime0.Index, txtDwellTime0.SubIdx, txtDwellTime0.oprVal.DATA16);
            }
        }
        private void txtDwellTime1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime1.IsChanged())
            {
                msg.WriteSdoWord(txtDwellTime1.Index, txtDwellTime1.SubIdx, txtDwellTime1.oprVal.DATA16);
            }
        }
        private void txtDwellTime2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime2.IsChanged())
            {
                msg.WriteSdoWord(txtDwellTime2.Index, txtDwellTime2.SubIdx, txtDwellTime2.oprVal.DATA16);
            }
        }
        private void txtDwellTime3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime3.IsChanged())
            {
                msg.WriteSdoWord(txtDwellTime3.Index, txtDwellTime3.SubIdx, txtDwellTime3.oprVal.DATA16);
            }
        }
        private void txtDwellTime4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime4.IsChanged())
            {
                msg.WriteSdoWord(txtDwellTime4.Index, txtDwellTime4.SubIdx, txtDwellTime4.oprVal.DATA16);
            }
        }
        private void txtDwellTime5_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime5.IsChanged())
            {
                msg.WriteSdoWord(txtDwellTime5.Index, txtDwellTime5.SubIdx, txtDwellTime5.oprVal.DATA16);
            }
        }
        private void txtDwellTime6_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime6.IsChanged())
            {
                msg.WriteSdoWord(txtDwellTime6.Index, txtDwellTime6.SubIdx, txtDwellTime6.oprVal.DATA16);
            }
        }
        private void txtDwellTime7_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtDwellTime7.IsChanged())
            {
                // Last dwell-time row, again the 16-bit write.
                msg.WriteSdoWord(txtDwellTime7.Index, txtDwellTime7.SubIdx, txtDwellTime7.oprVal.DATA16);
            }
        }
        #endregion

        #region 下一个索引号
        /// <summary>
        /// Next-index choices are written to slot 9 of each row's IndexData array. The same
        /// IsLoaded and non-negative checks used by the type boxes guard the write.
        /// </summary>
        private void cbxNextIndex0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex0.IsLoaded || cbxNextIndex0.SelectedIndex < 0) return;
            // The list position is the number sent. Choosing the third entry gives SelectedIndex
            // 2, so 2 goes to IndexData0[9]. The list order must therefore match the numbering the
            // target expects.
            msg.WriteSdoWord(IndexData0[9].Index, IndexData0[9].SubIdx, (ushort)cbxNextIndex0.SelectedIndex);
        }
        private void cbxNextIndex1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex1.IsLoaded || cbxNextIndex1.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData1[9].Index, IndexData1[9].SubIdx, (ushort)cbxNextIndex1.SelectedIndex);
        }
        private void cbxNextIndex2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex2.IsLoaded || cbxNextIndex2.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData2[9].Index, IndexData2[9].SubIdx, (ushort)cbxNextIndex2.SelectedIndex);
        }
        private void cbxNextIndex3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex3.IsLoaded || cbxNextIndex3.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData3[9].Index, IndexData3[9].SubIdx, (ushort)cbxNextIndex3.SelectedIndex);
        }
        private void cbxNextIndex4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex4.IsLoaded || cbxNextIndex4.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData4[9].Index, IndexData4[9].SubIdx, (ushort)cbxNextIndex4.SelectedIndex);
        }
        private void cbxNextIndex5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex5.IsLoaded || cbxNextIndex5.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData5[9].Index, IndexData5[9].SubIdx, (ushort)cbxNextIndex5.SelectedIndex);
        }
        private void cbxNextIndex6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex6.IsLoaded || cbxNextIndex6.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData6[9].Index, IndexData6[9].SubIdx, (ushort)cbxNextIndex6.SelectedIndex);
        }
        private void cbxNextIndex7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxNextIndex7.IsLoaded || cbxNextIndex7.SelectedIndex < 0) return;
            // Row 7 next index, written to IndexData7[9].
            msg.WriteSdoWord(IndexData7[9].Index, IndexData7[9].SubIdx, (ushort)cbxNextIndex7.SelectedIndex);
        }
        #endregion

        #region Action
        /// <summary>
        /// Action choices use slot 10 of each row's IndexData array. Otherwise they follow the same
        /// steps as the type and next-index combo boxes.
        /// </summary>
        private void cbxAction0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction0.IsLoaded || cbxAction0.SelectedIndex < 0) return;
            // As with the other combo boxes, the guard above means only indices from 0 upward
            // reach the ushort cast, so the value written equals the selected position.
            msg.WriteSdoWord(IndexData0[10].Index, IndexData0[10].SubIdx, (ushort)cbxAction0.SelectedIndex);
        }
        private void cbxAction1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction1.IsLoaded || cbxAction1.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData1[10].Index, IndexData1[10].SubIdx, (ushort)cbxAction1.SelectedIndex);
        }
        private void cbxAction2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction2.IsLoaded || cbxAction2.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData2[10].Index, IndexData2[10].SubIdx, (ushort)cbxAction2.SelectedIndex);
        }
        private void cbxAction3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction3.IsLoaded || cbxAction3.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData3[10].Index, IndexData3[10].SubIdx, (ushort)cbxAction3.SelectedIndex);
        }
        private void cbxAction4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction4.IsLoaded || cbxAction4.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData4[10].Index, IndexData4[10].SubIdx, (ushort)cbxAction4.SelectedIndex);
        }
        private void cbxAction5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction5.IsLoaded || cbxAction5.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData5[10].Index, IndexData5[10].SubIdx, (ushort)cbxAction5.SelectedIndex);
        }
        private void cbxAction6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction6.IsLoaded || cbxAction6.SelectedIndex < 0) return;
            msg.WriteSdoWord(IndexData6[10].Index, IndexData6[10].SubIdx, (ushort)cbxAction6.SelectedIndex);
        }
        private void cbxAction7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxAction7.IsLoaded || cbxAction7.SelectedIndex < 0) return;
            // Row 7 action, written to IndexData7[10].
            msg.WriteSdoWord(IndexData7[10].Index, IndexData7[10].SubIdx, (ushort)cbxAction7.SelectedIndex);
        }
        #endregion

        private void btSaveEEPROM_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Works only as a handler on TextBox controls; any other sender makes the cast throw
        /// InvalidCastException. Selecting all the text on focus lets the first keystroke replace
        /// the whole old value instead of inserting into it, and that replaced text is what the
        /// KeyDown handlers then check with IsChanged().
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
    }
}
