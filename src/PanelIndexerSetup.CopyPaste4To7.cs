/*
 * Copies one indexer row's settings into a shared IndexCopy clipboard and pastes them back into
 * rows 4 to 7, both on screen and to the drive. Each copy handler reads a row's combo boxes and
 * text fields into IndexCopy without checking them. Each paste handler reads IndexCopy back, sets
 * the row's controls and sends each value through msg.WriteSdoWord or WriteSdoDWord to the Index
 * and SubIdx held in that row's IndexData array. A paste only carries meaningful values after some
 * copy handler has filled IndexCopy, and any row can be pasted into any other.
 */
using DriveCM;
using System;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelIndexerSetup.xaml
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Applies the clipboard to row 4 one field at a time, in the fixed slot order 0 to 10 of
        /// IndexData4. Each text field is checked on its own, so a paste can update some fields and
        /// skip others, leaving the row partly old and partly new.
        /// </summary>
        private void btPaste4_Click(object sender, RoutedEventArgs e)
        {
        
            // The index type is not validated: the stored SelectedIndex goes straight to the combo
            // box and, cast to ushort, to slot 0. A stored -1 is written as 65535.
            cbxIndexType4.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData4[0].Index, IndexData4[0].SubIdx, (ushort)IndexCopy.Type);

            // Dat is reused by all six 32-bit fields. If parsing fails, for example on null, empty
            // or non-numeric text, that field's text box and drive value are both left as they
            // were.
            int Dat;
            if (int.TryParse(IndexCopy.Distance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    // The text box gets the copied string itself, not Dat reformatted, so text
                    // such as " 250" is shown exactly as it was copied.
                    txtDistance4.tb.Text = IndexCopy.Distance;
                    // The cast keeps the bit pattern of a signed value, so a distance of -1 is
                    // sent as 4294967295 and -100 as 4294967196.
                    msg.WriteSdoDWord(IndexData4[1].Index, IndexData4[1].SubIdx, (uint)Dat);
                }
            }

            // Velocity, acceleration, deceleration, registration distance and registration
            // velocity follow the same parse, show, then write pattern as distance, in slots 2 to
            // 6. Text beyond the Int32 range, such as "3000000000", fails to parse and is skipped.
            if (Int32.TryParse(IndexCopy.Velocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtVelocity4.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData4[2].Index, IndexData4[2].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Acceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtAcceleration4.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData4[3].Index, IndexData4[3].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Deceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDeceleration4.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData4[4].Index, IndexData4[4].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegDistance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegDistance4.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData4[5].Index, IndexData4[5].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegVelocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegVelocity4.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData4[6].Index, IndexData4[6].SubIdx, (uint)Dat);
                }
            }

            // Repeat count and dwell time are 16-bit and sent with WriteSdoWord. UInt16.TryParse
            // rejects negative text and anything above 65535, so "-1" or "70000" leave the field
            // unchanged.
            UInt16 Dat16;
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out Dat16))
            {
                // The lower bound of 1 means a copied repeat count of "0" parses but is never
                // applied, so the row keeps its current count.
                if ((Dat16 >= 1) && (Dat16 <= UInt16.MaxValue))
                {
                    txtRepCnt4.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData4[7].Index, IndexData4[7].SubIdx, Dat16);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out Dat16))
            {
                // Unlike the repeat count, a dwell time of 0 is accepted, so any value from 0 to
                // 65535 is shown and written to slot 8.
                if ((Dat16 >= 0) && (Dat16 <= UInt16.MaxValue))
                {
                    txtDwellTime4.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData4[8].Index, IndexData4[8].SubIdx, Dat16);
                }
            }

            // Like the index type, the next index and action come straight from stored combo box
            // positions, with no parse step, and are always written, to slots 9 and 10.
            cbxNextIndex4.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData4[9].Index, IndexData4[9].SubIdx, (ushort)IndexCopy.NextIndex);

            cbxAction4.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData4[10].Index, IndexData4[10].SubIdx, (ushort)IndexCopy.Action);

        }

        /// <summary>
        /// Takes a snapshot of row 5 into IndexCopy and sends nothing to the drive. The text is
        /// stored as typed, so invalid entries are only filtered out later, when a paste parses
        /// them. Each copy overwrites every IndexCopy field, so only the most recent copy can be
        /// pasted.
        /// </summary>
        private void btCopy5_Click(object sender, RoutedEventArgs e)
        {
            // Combo boxes are stored by position, which makes a paste correct only if every row
            // lists the same items in the same order.
            IndexCopy.Type          = cbxIndexType5.SelectedIndex;
            IndexCopy.Distance      = txtDistance5.tb.Text;
            IndexCopy.Velocity      = txtVelocity5.tb.Text;
            IndexCopy.Acceleration  = txtAcceleration5.tb.Text;
            IndexCopy.Deceleration  = txtDeceleration5.tb.Text;
            IndexCopy.RegDistance   = txtRegDistance5.tb.Text;
            IndexCopy.RegVelocity   = txtRegVelocity5.tb.Text;
            // Repeat count and dwell time are kept as text here and parsed as UInt16 only on
            // paste, where a repeat count must be at least 1.
            IndexCopy.RepeatCnt     = txtRepCnt5.tb.Text;
            IndexCopy.DwellTime     = txtDwellTime5.tb.Text;
            IndexCopy.NextIndex     = cbxNextIndex5.SelectedIndex;
            IndexCopy.Action        = cbxAction5.SelectedIndex;

        }

        /// <summary>
        /// Writes the clipboard into row 5 and through IndexData5 to the drive. The rules match the
        /// row 4 paste: combo values are always sent, and text fields are sent only when they
        /// parse.
        /// </summary>
        private void btPaste5_Click(object sender, RoutedEventArgs e)
        {

            cbxIndexType5.SelectedIndex = IndexCopy.Type;
            // Slot 0 of IndexData5 holds the address for the index type. Changing the slot order
            // in IndexData5 would send each value to the wrong object.
            msg.WriteSdoWord(IndexData5[0].Index, IndexData5[0].SubIdx, (ushort)IndexCopy.Type);

            int Dat;
            if (int.TryParse(IndexCopy.Distance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDistance5.tb.Text = IndexCopy.Distance;
                    // The 32-bit fields are sent as uint, so a negative entry such as -500 reaches
                    // the drive as 4294966796.
                    msg.WriteSdoDWord(IndexData5[1].Index, IndexData5[1].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Velocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtVelocity5.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData5[2].Index, IndexData5[2].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Acceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtAcceleration5.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData5[3].Index, IndexData5[3].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Deceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDeceleration5.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData5[4].Index, IndexData5[4].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegDistance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegDistance5.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData5[5].Index, IndexData5[5].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegVelocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegVelocity5.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData5[6].Index, IndexData5[6].SubIdx, (uint)Dat);
                }
            }

            UInt16 Dat16;
            // Dat16 is shared by repeat count and dwell time. A failed parse of the first still
            // lets the second be tried and written.
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out Dat16))
            {
                if ((Dat16 >= 1) && (Dat16 <= UInt16.MaxValue))
                {
                    txtRepCnt5.tb.Text = IndexCopy.RepeatCnt;
                    msg.WriteSdoWord(IndexData5[7].Index, IndexData5[7].SubIdx, Dat16);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out Dat16))
            {
                if ((Dat16 >= 0) && (Dat16 <= UInt16.MaxValue))
                {
                    txtDwellTime5.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData5[8].Index, IndexData5[8].SubIdx, Dat16);
                }
            }

            // The next index is written even if every text field above was skipped, so a paste of
            // invalid numbers can still change the row's type, next index and action.
            cbxNextIndex5.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData5[9].Index, IndexData5[9].SubIdx, (ushort)IndexCopy.NextIndex);

            cbxAction5.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData5[10].Index, IndexData5[10].SubIdx, (ushort)IndexCopy.Action);

        }


        /// <summary>
        /// Stores row 6 into the shared clipboard in the same field order as the other copy
        /// handlers, so it can be pasted into row 4, 5, 6 or 7.
        /// </summary>
        private void btCopy6_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType6.SelectedIndex;
            IndexCopy.Distance = txtDistance6.tb.Text;
            IndexCopy.Velocity = txtVelocity6.tb.Text;
            IndexCopy.Acceleration = txtAcceleration6.tb.Text;
            IndexCopy.Deceleration = txtDeceleration6.tb.Text;
            IndexCopy.RegDistance = txtRegDistance6.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity6.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt6.tb.Text;
            IndexCopy.DwellTime = txtDwellTime6.tb.Text;
            // A combo box with nothing selected stores -1, which a later paste clears on screen
            // and sends to the drive as 65535.
            IndexCopy.NextIndex = cbxNextIndex6.SelectedIndex;
            IndexCopy.Action = cbxAction6.SelectedIndex;

        }

        /// <summary>
        /// Pastes into row 6 using IndexData6 addresses. Each control is updated before its drive
        /// write, and only for values that pass their parse and range checks.
        /// </summary>
        private void btPaste6_Click(object sender, RoutedEventArgs e)
        {

            cbxIndexType6.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData6[0].Index, IndexData6[0].SubIdx, (ushort)IndexCopy.Type);

            int Dat;
            if (int.TryParse(IndexCopy.Distance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDistance6.tb.Text = IndexCopy.Distance;
                    // Distance goes to slot 1 as a 32-bit write. A failed parse of "12.5" or
                    // "1,000" leaves both the box and the drive unchanged, since only plain
                    // integer text parses.
                    msg.WriteSdoDWord(IndexData6[1].Index, IndexData6[1].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Velocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtVelocity6.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData6[2].Index, IndexData6[2].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Acceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtAcceleration6.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData6[3].Index, IndexData6[3].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Deceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDeceleration6.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData6[4].Index, IndexData6[4].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegDistance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegDistance6.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData6[5].Index, IndexData6[5].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegVelocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegVelocity6.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData6[6].Index, IndexData6[6].SubIdx, (uint)Dat);
                }
            }

            UInt16 Dat16;
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out Dat16))
            {
                if ((Dat16 >= 1) && (Dat16 <= UInt16.MaxValue))
                {
                    txtRepCnt6.tb.Text = IndexCopy.RepeatCnt;
                    // Repeat count goes to slot 7 only when it is at least 1, so 0 pastes as no
                    // change for row 6.
                    msg.WriteSdoWord(IndexData6[7].Index, IndexData6[7].SubIdx, Dat16);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out Dat16))
            {
                if ((Dat16 >= 0) && (Dat16 <= UInt16.MaxValue))
                {
                    txtDwellTime6.tb.Text = IndexCopy.DwellTime;
                    msg.WriteSdoWord(IndexData6[8].Index, IndexData6[8].SubIdx, Dat16);
                }
            }

            // The pasted next index is used as is and may point to any row, including row 6
            // itself.
            cbxNextIndex6.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData6[9].Index, IndexData6[9].SubIdx, (ushort)IndexCopy.NextIndex);

            cbxAction6.SelectedIndex = IndexCopy.Action;
            msg.WriteSdoWord(IndexData6[10].Index, IndexData6[10].SubIdx, (ushort)IndexCopy.Action);

        }

        /// <summary>
        /// Captures row 7 into IndexCopy. Because copying only reads controls, copying and pasting
        /// the same row resends its current valid values to the drive.
        /// </summary>
        private void btCopy7_Click(object sender, RoutedEventArgs e)
        {
            IndexCopy.Type = cbxIndexType7.SelectedIndex;
            IndexCopy.Distance = txtDistance7.tb.Text;
            IndexCopy.Velocity = txtVelocity7.tb.Text;
            IndexCopy.Acceleration = txtAcceleration7.tb.Text;
            IndexCopy.Deceleration = txtDeceleration7.tb.Text;
            IndexCopy.RegDistance = txtRegDistance7.tb.Text;
            IndexCopy.RegVelocity = txtRegVelocity7.tb.Text;
            IndexCopy.RepeatCnt = txtRepCnt7.tb.Text;
            IndexCopy.DwellTime = txtDwellTime7.tb.Text;
            // The next index and action are stored as combo positions, not item text, like the
            // index type.
            IndexCopy.NextIndex = cbxNextIndex7.SelectedIndex;
            IndexCopy.Action = cbxAction7.SelectedIndex;

        }

        /// <summary>
        /// Pastes into row 7, following the same field order and checks as the other paste handlers
        /// but addressing IndexData7. Eleven writes are attempted at most: three combo values,
        /// always sent, and eight parsed text values.
        /// </summary>
        private void btPaste7_Click(object sender, RoutedEventArgs e)
        {

            cbxIndexType7.SelectedIndex = IndexCopy.Type;
            msg.WriteSdoWord(IndexData7[0].Index, IndexData7[0].SubIdx, (ushort)IndexCopy.Type);

            int Dat;
            if (int.TryParse(IndexCopy.Distance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDistance7.tb.Text = IndexCopy.Distance;
                    // The uint cast keeps the bits unchanged for non-negative values, so 1000 is
                    // sent as 1000.
                    msg.WriteSdoDWord(IndexData7[1].Index, IndexData7[1].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Velocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtVelocity7.tb.Text = IndexCopy.Velocity;
                    msg.WriteSdoDWord(IndexData7[2].Index, IndexData7[2].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Acceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtAcceleration7.tb.Text = IndexCopy.Acceleration;
                    msg.WriteSdoDWord(IndexData7[3].Index, IndexData7[3].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.Deceleration, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtDeceleration7.tb.Text = IndexCopy.Deceleration;
                    msg.WriteSdoDWord(IndexData7[4].Index, IndexData7[4].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegDistance, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegDistance7.tb.Text = IndexCopy.RegDistance;
                    msg.WriteSdoDWord(IndexData7[5].Index, IndexData7[5].SubIdx, (uint)Dat);
                }
            }

            if (Int32.TryParse(IndexCopy.RegVelocity, out Dat))
            {
                if ((Dat >= Int32.MinValue) && (Dat <= Int32.MaxValue))
                {
                    txtRegVelocity7.tb.Text = IndexCopy.RegVelocity;
                    msg.WriteSdoDWord(IndexData7[6].Index, IndexData7[6].SubIdx, (uint)Dat);
                }
            }

            UInt16 Dat16;
            if (UInt16.TryParse(IndexCopy.RepeatCnt, out Dat16))
            {
                if ((Dat16 >= 1) && (Dat16 <= UInt16.MaxValue))
                {
                    txtRepCnt7.tb.Text = IndexCopy.RepeatCnt;
                    // Both 16-bit fields use WriteSdoWord with the parsed UInt16 passed directly,
                    // with no cast needed.
                    msg.WriteSdoWord(IndexData7[7].Index, IndexData7[7].SubIdx, Dat16);
                }
            }
            if (UInt16.TryParse(IndexCopy.DwellTime, out Dat16))
            {
                if ((Dat16 >= 0) && (Dat16 <= UInt16.MaxValue))
                {
                    txtDwellTime7.tb.Text = IndexCopy.DwellTime;
                    // A dwell time of "0" passes and is written here, whereas "0" for the repeat
                    // count just above is skipped.
                    msg.WriteSdoWord(IndexData7[8].Index, IndexData7[8].SubIdx, Dat16);
                }
            }

            cbxNextIndex7.SelectedIndex = IndexCopy.NextIndex;
            msg.WriteSdoWord(IndexData7[9].Index, IndexData7[9].SubIdx, (ushort)IndexCopy.NextIndex);

            cbxAction7.SelectedIndex = IndexCopy.Action;
            // The action is the last write of the paste, so if a drive write fails part way, the
            // action is the field most likely to keep its old value.
            msg.WriteSdoWord(IndexData7[10].Index, IndexData7[10].SubIdx, (ushort)IndexCopy.Action);

        }

    }

}
