/*
 * Copies what the user has entered in eight sets of input controls into one row of the
 * two-dimensional table IndexDataOffline. The row is picked by the current value of
 * nStartIndexVect. Each case of the switch names one row from 0 to 7 and fills columns 0 to 7,
 * taking column N from the controls whose names end in N. Text inputs are stored as raw strings
 * and list inputs as their SelectedIndex, with no checking or conversion. The row is read from
 * nStartIndexVect at call time, so if that field changes before this runs, the same control values
 * land in a different row.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// PanelIndexerSetup.xaml 的交互逻辑
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// Takes no arguments and returns nothing. All input comes from nStartIndexVect and the
        /// controls, and all output goes into IndexDataOffline. A matching call overwrites all
        /// eleven properties on each of the eight entries in the chosen row, 88 assignments in all,
        /// with no merging. A value already stored is replaced even when its control is now blank.
        /// Calling it twice without changing the controls writes the same values again. Control
        /// properties are read directly, so with WPF controls this has to run on the thread that
        /// owns them; WPF raises InvalidOperationException otherwise.
        /// </summary>
        private void SaveIndexParameterNext()
        {
            // The cases step by 0x08 from 0x3108 to 0x3140, and the row written is
            // (nStartIndexVect − 0x3108) / 8. For example, 0x3108 gives row 0, 0x3128 gives 0x20 /
            // 8 = 4, and 0x3140 gives 0x38 / 8 = 7. Only these eight exact values match. A value
            // between two of them, such as 0x310C, or any other number goes to default and nothing
            // is saved.
            switch (nStartIndexVect)
            {
                // Row 0. Every block follows the same pattern: entry [row, N] is filled from the
                // controls ending in N, with the properties in alphabetical order. Because the
                // order is the same in every block, the blocks can be compared line by line when a
                // property is added or renamed.
                case 0x3108:
                    // Text values are taken exactly as the Text of each control's tb holds them.
                    // Nothing here parses, trims or range-checks them, so blank or non-numeric
                    // text is stored in Acceleration as it stands.
                    IndexDataOffline[0, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    // Action is stored as the position of the chosen item in cbxAction0, not as
                    // its text. The saved number therefore depends on the order of that list's
                    // items; reordering them changes what earlier saved numbers refer to. Under
                    // the WPF selector convention, no selection gives -1, which is stored like any
                    // other position.
                    IndexDataOffline[0, 0].Action = this.cbxAction0.SelectedIndex;
                    // Deceleration is read from its own box and is not compared with Acceleration
                    // or any other field, so any pair of values is accepted together.
                    IndexDataOffline[0, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    // Distance is copied as text like the other numeric-looking fields. No sign,
                    // size or format limit is applied here, so a negative or very large entry is
                    // stored unchanged.
                    IndexDataOffline[0, 0].Distance = this.txtDistance0.tb.Text;
                    // DwellTime follows the same rule: the string is saved without conversion, so
                    // a value typed with a unit suffix or a decimal comma is kept exactly as
                    // typed.
                    IndexDataOffline[0, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    // NextIndex, like Action and Type, is a list position, here from
                    // cbxNextIndex0. Nothing checks that it lies within 0 to 7 or that it differs
                    // from this entry's own column. Whatever position the list allows, including
                    // -1 for no selection, is stored.
                    IndexDataOffline[0, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    // RegDistance is saved whatever Type or Action is chosen for the same entry.
                    // No property is skipped or cleared because of another property's value, so
                    // all eleven are always written together.
                    IndexDataOffline[0, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    // RegVelocity comes from txtRegVelocity0 and, like RegDistance, is kept even
                    // when other choices in this entry might make it irrelevant; the code draws no
                    // such distinction.
                    IndexDataOffline[0, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    // RepeatCnt is kept as text like the distance and speed fields. A value such
                    // as "3.5" or "-1" passes through untouched. Its control is txtRepCnt0, a
                    // shortened name, so searching for the full property name will not find the
                    // control.
                    IndexDataOffline[0, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    // Type reads cbxIndexType0. Together with RepeatCnt, it is one of the two
                    // properties whose control name differs from the property name. Keep both
                    // mappings in mind when editing, since a search for "Type" alone also matches
                    // every cbxIndexType control.
                    IndexDataOffline[0, 0].Type = this.cbxIndexType0.SelectedIndex;
                    // Velocity is the last of the eleven assignments for entry [0, 0]. Every other
                    // entry repeats the same eleven. A new property therefore has to be added to
                    // all 64 blocks (8 rows × 8 columns) to be saved for every entry.
                    IndexDataOffline[0, 0].Velocity = this.txtVelocity0.tb.Text;

                    // Column 1 of row 0 uses the controls ending in 1. In every block of this
                    // method, the control suffix equals the second index. Breaking that, for
                    // example by reading txtVelocity2 into [0, 1], would silently swap data
                    // between entries, with no error to reveal it.
                    IndexDataOffline[0, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[0, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[0, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[0, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[0, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[0, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[0, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[0, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[0, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[0, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[0, 1].Velocity = this.txtVelocity1.tb.Text;

                    // Entries in a row are written in ascending column order, 0 to 7. If one
                    // assignment throws, for example because a control reference is null, the
                    // earlier columns keep their new values and the later ones keep their old
                    // ones. Nothing is rolled back, so the row can end up half updated.
                    IndexDataOffline[0, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[0, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[0, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[0, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[0, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[0, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[0, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[0, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[0, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[0, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[0, 2].Velocity = this.txtVelocity2.tb.Text;

                    // Column 3. Each entry reads only its own eleven controls. A blank column 3
                    // does not stop columns 4 to 7 from being saved, and one entry's values never
                    // fill in another's.
                    IndexDataOffline[0, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[0, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[0, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[0, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[0, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[0, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[0, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[0, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[0, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[0, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[0, 3].Velocity = this.txtVelocity3.tb.Text;

                    // Column 4. When this block starts, 44 of the row's 88 assignments are done
                    // (four entries × eleven properties). The remaining four entries follow the
                    // same layout.
                    IndexDataOffline[0, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[0, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[0, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[0, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[0, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[0, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[0, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[0, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[0, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[0, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[0, 4].Velocity = this.txtVelocity4.tb.Text;

                    // Column 5, traced: with nStartIndexVect = 0x3108 and "250" typed in
                    // txtVelocity5, IndexDataOffline[0, 5].Velocity becomes the string "250". The
                    // same input with 0x3130 would instead set [5, 5].Velocity, because the
                    // controls carry no row of their own.
                    IndexDataOffline[0, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[0, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[0, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[0, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[0, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[0, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[0, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[0, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[0, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[0, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[0, 5].Velocity = this.txtVelocity5.tb.Text;

                    // Column 6. The same txt…6 and cbx…6 controls are read in all eight cases;
                    // only the first index changes. That is why the choice of row rests entirely
                    // on nStartIndexVect.
                    IndexDataOffline[0, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[0, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[0, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[0, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[0, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[0, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[0, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[0, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[0, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[0, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[0, 6].Velocity = this.txtVelocity6.tb.Text;

                    // Column 7 is the highest second index written. With row 7 written in the last
                    // case, the table must accept [7, 7], so both of its dimensions need at least
                    // eight positions.
                    IndexDataOffline[0, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[0, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[0, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[0, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[0, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[0, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[0, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[0, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[0, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[0, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[0, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 0. C# allows no fall-through between non-empty case sections, so
                    // each call writes exactly one row and never spills into the next.
                    break;
                // Row 1: (0x3110 − 0x3108) / 8 = 8 / 8 = 1. The body is row 0's with the first
                // index changed to 1; the control names are identical.
                case 0x3110:
                    // Saving row 1 leaves row 0 alone. Entries [0, 0] to [0, 7] keep whatever an
                    // earlier call with 0x3108 stored, or whatever they held before any such call.
                    IndexDataOffline[1, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[1, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[1, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[1, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[1, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[1, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[1, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[1, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[1, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[1, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[1, 0].Velocity = this.txtVelocity0.tb.Text;

                    // When a line is changed in one case, the same change is needed in the other
                    // seven. The eight bodies differ only in the first index, and a property left
                    // out of one case is simply never saved for that row.
                    IndexDataOffline[1, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[1, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[1, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[1, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[1, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[1, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[1, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[1, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[1, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[1, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[1, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[1, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[1, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[1, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[1, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[1, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[1, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[1, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[1, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[1, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[1, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[1, 2].Velocity = this.txtVelocity2.tb.Text;

                    // Entry [1, 3] reads from exactly the same controls as [0, 3] did in the first
                    // case. Whichever case runs decides which of the two receives the current
                    // input.
                    IndexDataOffline[1, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[1, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[1, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[1, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[1, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[1, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[1, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[1, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[1, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[1, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[1, 3].Velocity = this.txtVelocity3.tb.Text;

                    IndexDataOffline[1, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[1, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[1, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[1, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[1, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[1, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[1, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[1, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[1, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[1, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[1, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[1, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[1, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[1, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[1, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[1, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[1, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[1, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[1, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[1, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[1, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[1, 5].Velocity = this.txtVelocity5.tb.Text;

                    IndexDataOffline[1, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[1, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[1, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[1, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[1, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[1, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[1, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[1, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[1, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[1, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[1, 6].Velocity = this.txtVelocity6.tb.Text;

                    // Entry [1, 7], the last of row 1. After it, the row holds a full snapshot of
                    // all eight control sets taken at the moment of the call.
                    IndexDataOffline[1, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[1, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[1, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[1, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[1, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[1, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[1, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[1, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[1, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[1, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[1, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Leaves the switch after row 1, with no other row touched.
                    break;
                // Row 2: (0x3118 − 0x3108) / 8 = 0x10 / 8 = 16 / 8 = 2.
                case 0x3118:
                    // As in every case, the text properties get strings and Action, NextIndex and
                    // Type get integers. The split is fixed by the control used, not by the case.
                    IndexDataOffline[2, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[2, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[2, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[2, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[2, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[2, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[2, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[2, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[2, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[2, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[2, 0].Velocity = this.txtVelocity0.tb.Text;

                    IndexDataOffline[2, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[2, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[2, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[2, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[2, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[2, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[2, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[2, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[2, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[2, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[2, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[2, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[2, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[2, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[2, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[2, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[2, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[2, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[2, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[2, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[2, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[2, 2].Velocity = this.txtVelocity2.tb.Text;

                    IndexDataOffline[2, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[2, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[2, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[2, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[2, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[2, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[2, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[2, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[2, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[2, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[2, 3].Velocity = this.txtVelocity3.tb.Text;

                    // Entry [2, 4]. An index into the second position is never computed from data
                    // here; every index is a literal written in the source. A wrong literal is
                    // therefore not caught until the data is read back.
                    IndexDataOffline[2, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[2, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[2, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[2, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[2, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[2, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[2, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[2, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[2, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[2, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[2, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[2, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[2, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[2, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[2, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[2, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[2, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[2, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[2, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[2, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[2, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[2, 5].Velocity = this.txtVelocity5.tb.Text;

                    IndexDataOffline[2, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[2, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[2, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[2, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[2, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[2, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[2, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[2, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[2, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[2, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[2, 6].Velocity = this.txtVelocity6.tb.Text;

                    IndexDataOffline[2, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[2, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[2, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[2, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[2, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[2, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[2, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[2, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[2, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[2, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[2, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 2.
                    break;
                // Row 3: (0x3120 − 0x3108) / 8 = 0x18 / 8 = 24 / 8 = 3.
                case 0x3120:
                    // Traced for this case: with "1000" in txtAcceleration0 and the third item
                    // chosen in cbxAction0, [3, 0].Acceleration becomes "1000" and [3, 0].Action
                    // becomes 2, because SelectedIndex counts from 0.
                    IndexDataOffline[3, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[3, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[3, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[3, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[3, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[3, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[3, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[3, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[3, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[3, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[3, 0].Velocity = this.txtVelocity0.tb.Text;

                    IndexDataOffline[3, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[3, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[3, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[3, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[3, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[3, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[3, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[3, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[3, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[3, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[3, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[3, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[3, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[3, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[3, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[3, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[3, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[3, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[3, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[3, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[3, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[3, 2].Velocity = this.txtVelocity2.tb.Text;

                    IndexDataOffline[3, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[3, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[3, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[3, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[3, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[3, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[3, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[3, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[3, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[3, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[3, 3].Velocity = this.txtVelocity3.tb.Text;

                    IndexDataOffline[3, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[3, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[3, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[3, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[3, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[3, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[3, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[3, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[3, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[3, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[3, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[3, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[3, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[3, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[3, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[3, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[3, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[3, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[3, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[3, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[3, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[3, 5].Velocity = this.txtVelocity5.tb.Text;

                    IndexDataOffline[3, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[3, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[3, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[3, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[3, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[3, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[3, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[3, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[3, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[3, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[3, 6].Velocity = this.txtVelocity6.tb.Text;

                    IndexDataOffline[3, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[3, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[3, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[3, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[3, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[3, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[3, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[3, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[3, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[3, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[3, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 3.
                    break;
                // Row 4: (0x3128 − 0x3108) / 8 = 0x20 / 8 = 32 / 8 = 4.
                case 0x3128:
                    IndexDataOffline[4, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[4, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[4, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[4, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[4, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[4, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[4, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[4, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[4, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[4, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[4, 0].Velocity = this.txtVelocity0.tb.Text;

                    IndexDataOffline[4, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[4, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[4, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[4, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[4, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[4, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[4, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[4, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[4, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[4, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[4, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[4, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[4, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[4, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[4, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[4, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[4, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[4, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[4, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[4, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[4, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[4, 2].Velocity = this.txtVelocity2.tb.Text;

                    IndexDataOffline[4, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[4, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[4, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[4, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[4, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[4, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[4, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[4, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[4, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[4, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[4, 3].Velocity = this.txtVelocity3.tb.Text;

                    // Entry [4, 4], one of the eight diagonal entries whose row and column are
                    // equal. They are handled no differently from the others.
                    IndexDataOffline[4, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[4, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[4, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[4, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[4, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[4, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[4, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[4, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[4, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[4, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[4, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[4, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[4, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[4, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[4, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[4, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[4, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[4, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[4, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[4, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[4, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[4, 5].Velocity = this.txtVelocity5.tb.Text;

                    IndexDataOffline[4, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[4, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[4, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[4, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[4, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[4, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[4, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[4, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[4, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[4, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[4, 6].Velocity = this.txtVelocity6.tb.Text;

                    IndexDataOffline[4, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[4, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[4, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[4, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[4, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[4, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[4, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[4, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[4, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[4, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[4, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 4.
                    break;
                // Row 5: (0x3130 − 0x3108) / 8 = 0x28 / 8 = 40 / 8 = 5.
                case 0x3130:
                    IndexDataOffline[5, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[5, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[5, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[5, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[5, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[5, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[5, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[5, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[5, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[5, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[5, 0].Velocity = this.txtVelocity0.tb.Text;

                    IndexDataOffline[5, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[5, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[5, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[5, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[5, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[5, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[5, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[5, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[5, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[5, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[5, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[5, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[5, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[5, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[5, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[5, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[5, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[5, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[5, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[5, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[5, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[5, 2].Velocity = this.txtVelocity2.tb.Text;

                    IndexDataOffline[5, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[5, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[5, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[5, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[5, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[5, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[5, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[5, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[5, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[5, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[5, 3].Velocity = this.txtVelocity3.tb.Text;

                    IndexDataOffline[5, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[5, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[5, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[5, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[5, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[5, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[5, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[5, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[5, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[5, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[5, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[5, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[5, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[5, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[5, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[5, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[5, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[5, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[5, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[5, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[5, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[5, 5].Velocity = this.txtVelocity5.tb.Text;

                    IndexDataOffline[5, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[5, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[5, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[5, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[5, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[5, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[5, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[5, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[5, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[5, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[5, 6].Velocity = this.txtVelocity6.tb.Text;

                    // Entry [5, 7]. If a ninth control set were ever added, each case would also
                    // need an [r, 8] block, and the table would need a ninth column position.
                    IndexDataOffline[5, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[5, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[5, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[5, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[5, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[5, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[5, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[5, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[5, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[5, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[5, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 5.
                    break;
                // Row 6: (0x3138 − 0x3108) / 8 = 0x30 / 8 = 48 / 8 = 6.
                case 0x3138:
                    IndexDataOffline[6, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[6, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[6, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[6, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[6, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[6, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[6, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[6, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[6, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[6, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[6, 0].Velocity = this.txtVelocity0.tb.Text;

                    IndexDataOffline[6, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[6, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[6, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[6, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[6, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[6, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[6, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[6, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[6, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[6, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[6, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[6, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[6, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[6, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[6, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[6, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[6, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[6, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[6, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[6, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[6, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[6, 2].Velocity = this.txtVelocity2.tb.Text;

                    IndexDataOffline[6, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[6, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[6, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[6, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[6, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[6, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[6, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[6, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[6, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[6, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[6, 3].Velocity = this.txtVelocity3.tb.Text;

                    IndexDataOffline[6, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[6, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[6, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[6, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[6, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[6, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[6, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[6, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[6, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[6, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[6, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[6, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[6, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[6, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[6, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[6, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[6, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[6, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[6, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[6, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[6, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[6, 5].Velocity = this.txtVelocity5.tb.Text;

                    // Entry [6, 6]. Its NextIndex is stored even if it selects position 6, the
                    // entry's own column; no check compares the two.
                    IndexDataOffline[6, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[6, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[6, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[6, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[6, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[6, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[6, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[6, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[6, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[6, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[6, 6].Velocity = this.txtVelocity6.tb.Text;

                    IndexDataOffline[6, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[6, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[6, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[6, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[6, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[6, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[6, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[6, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[6, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[6, 7].Type = this.cbxIndexType7.SelectedIndex;
                    IndexDataOffline[6, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 6.
                    break;
                // Row 7: (0x3140 − 0x3108) / 8 = 0x38 / 8 = 56 / 8 = 7. This is the last
                // recognised value; 0x3148 or anything higher goes to default.
                case 0x3140:
                    // Row 7 is filled in the same column order as all the others. After it, every
                    // position from [0, 0] to [7, 7] has been reachable through one of the eight
                    // cases.
                    IndexDataOffline[7, 0].Acceleration = this.txtAcceleration0.tb.Text;
                    IndexDataOffline[7, 0].Action = this.cbxAction0.SelectedIndex;
                    IndexDataOffline[7, 0].Deceleration = this.txtDeceleration0.tb.Text;
                    IndexDataOffline[7, 0].Distance = this.txtDistance0.tb.Text;
                    IndexDataOffline[7, 0].DwellTime = this.txtDwellTime0.tb.Text;
                    IndexDataOffline[7, 0].NextIndex = this.cbxNextIndex0.SelectedIndex;
                    IndexDataOffline[7, 0].RegDistance = this.txtRegDistance0.tb.Text;
                    IndexDataOffline[7, 0].RegVelocity = this.txtRegVelocity0.tb.Text;
                    IndexDataOffline[7, 0].RepeatCnt = this.txtRepCnt0.tb.Text;
                    IndexDataOffline[7, 0].Type = this.cbxIndexType0.SelectedIndex;
                    IndexDataOffline[7, 0].Velocity = this.txtVelocity0.tb.Text;

                    IndexDataOffline[7, 1].Acceleration = this.txtAcceleration1.tb.Text;
                    IndexDataOffline[7, 1].Action = this.cbxAction1.SelectedIndex;
                    IndexDataOffline[7, 1].Deceleration = this.txtDeceleration1.tb.Text;
                    IndexDataOffline[7, 1].Distance = this.txtDistance1.tb.Text;
                    IndexDataOffline[7, 1].DwellTime = this.txtDwellTime1.tb.Text;
                    IndexDataOffline[7, 1].NextIndex = this.cbxNextIndex1.SelectedIndex;
                    IndexDataOffline[7, 1].RegDistance = this.txtRegDistance1.tb.Text;
                    IndexDataOffline[7, 1].RegVelocity = this.txtRegVelocity1.tb.Text;
                    IndexDataOffline[7, 1].RepeatCnt = this.txtRepCnt1.tb.Text;
                    IndexDataOffline[7, 1].Type = this.cbxIndexType1.SelectedIndex;
                    IndexDataOffline[7, 1].Velocity = this.txtVelocity1.tb.Text;

                    IndexDataOffline[7, 2].Acceleration = this.txtAcceleration2.tb.Text;
                    IndexDataOffline[7, 2].Action = this.cbxAction2.SelectedIndex;
                    IndexDataOffline[7, 2].Deceleration = this.txtDeceleration2.tb.Text;
                    IndexDataOffline[7, 2].Distance = this.txtDistance2.tb.Text;
                    IndexDataOffline[7, 2].DwellTime = this.txtDwellTime2.tb.Text;
                    IndexDataOffline[7, 2].NextIndex = this.cbxNextIndex2.SelectedIndex;
                    IndexDataOffline[7, 2].RegDistance = this.txtRegDistance2.tb.Text;
                    IndexDataOffline[7, 2].RegVelocity = this.txtRegVelocity2.tb.Text;
                    IndexDataOffline[7, 2].RepeatCnt = this.txtRepCnt2.tb.Text;
                    IndexDataOffline[7, 2].Type = this.cbxIndexType2.SelectedIndex;
                    IndexDataOffline[7, 2].Velocity = this.txtVelocity2.tb.Text;

                    IndexDataOffline[7, 3].Acceleration = this.txtAcceleration3.tb.Text;
                    IndexDataOffline[7, 3].Action = this.cbxAction3.SelectedIndex;
                    IndexDataOffline[7, 3].Deceleration = this.txtDeceleration3.tb.Text;
                    IndexDataOffline[7, 3].Distance = this.txtDistance3.tb.Text;
                    IndexDataOffline[7, 3].DwellTime = this.txtDwellTime3.tb.Text;
                    IndexDataOffline[7, 3].NextIndex = this.cbxNextIndex3.SelectedIndex;
                    IndexDataOffline[7, 3].RegDistance = this.txtRegDistance3.tb.Text;
                    IndexDataOffline[7, 3].RegVelocity = this.txtRegVelocity3.tb.Text;
                    IndexDataOffline[7, 3].RepeatCnt = this.txtRepCnt3.tb.Text;
                    IndexDataOffline[7, 3].Type = this.cbxIndexType3.SelectedIndex;
                    IndexDataOffline[7, 3].Velocity = this.txtVelocity3.tb.Text;

                    IndexDataOffline[7, 4].Acceleration = this.txtAcceleration4.tb.Text;
                    IndexDataOffline[7, 4].Action = this.cbxAction4.SelectedIndex;
                    IndexDataOffline[7, 4].Deceleration = this.txtDeceleration4.tb.Text;
                    IndexDataOffline[7, 4].Distance = this.txtDistance4.tb.Text;
                    IndexDataOffline[7, 4].DwellTime = this.txtDwellTime4.tb.Text;
                    IndexDataOffline[7, 4].NextIndex = this.cbxNextIndex4.SelectedIndex;
                    IndexDataOffline[7, 4].RegDistance = this.txtRegDistance4.tb.Text;
                    IndexDataOffline[7, 4].RegVelocity = this.txtRegVelocity4.tb.Text;
                    IndexDataOffline[7, 4].RepeatCnt = this.txtRepCnt4.tb.Text;
                    IndexDataOffline[7, 4].Type = this.cbxIndexType4.SelectedIndex;
                    IndexDataOffline[7, 4].Velocity = this.txtVelocity4.tb.Text;

                    IndexDataOffline[7, 5].Acceleration = this.txtAcceleration5.tb.Text;
                    IndexDataOffline[7, 5].Action = this.cbxAction5.SelectedIndex;
                    IndexDataOffline[7, 5].Deceleration = this.txtDeceleration5.tb.Text;
                    IndexDataOffline[7, 5].Distance = this.txtDistance5.tb.Text;
                    IndexDataOffline[7, 5].DwellTime = this.txtDwellTime5.tb.Text;
                    IndexDataOffline[7, 5].NextIndex = this.cbxNextIndex5.SelectedIndex;
                    IndexDataOffline[7, 5].RegDistance = this.txtRegDistance5.tb.Text;
                    IndexDataOffline[7, 5].RegVelocity = this.txtRegVelocity5.tb.Text;
                    IndexDataOffline[7, 5].RepeatCnt = this.txtRepCnt5.tb.Text;
                    IndexDataOffline[7, 5].Type = this.cbxIndexType5.SelectedIndex;
                    IndexDataOffline[7, 5].Velocity = this.txtVelocity5.tb.Text;

                    IndexDataOffline[7, 6].Acceleration = this.txtAcceleration6.tb.Text;
                    IndexDataOffline[7, 6].Action = this.cbxAction6.SelectedIndex;
                    IndexDataOffline[7, 6].Deceleration = this.txtDeceleration6.tb.Text;
                    IndexDataOffline[7, 6].Distance = this.txtDistance6.tb.Text;
                    IndexDataOffline[7, 6].DwellTime = this.txtDwellTime6.tb.Text;
                    IndexDataOffline[7, 6].NextIndex = this.cbxNextIndex6.SelectedIndex;
                    IndexDataOffline[7, 6].RegDistance = this.txtRegDistance6.tb.Text;
                    IndexDataOffline[7, 6].RegVelocity = this.txtRegVelocity6.tb.Text;
                    IndexDataOffline[7, 6].RepeatCnt = this.txtRepCnt6.tb.Text;
                    IndexDataOffline[7, 6].Type = this.cbxIndexType6.SelectedIndex;
                    IndexDataOffline[7, 6].Velocity = this.txtVelocity6.tb.Text;

                    // Entry [7, 7], the highest pair of indices written anywhere in the method.
                    IndexDataOffline[7, 7].Acceleration = this.txtAcceleration7.tb.Text;
                    IndexDataOffline[7, 7].Action = this.cbxAction7.SelectedIndex;
                    IndexDataOffline[7, 7].Deceleration = this.txtDeceleration7.tb.Text;
                    IndexDataOffline[7, 7].Distance = this.txtDistance7.tb.Text;
                    IndexDataOffline[7, 7].DwellTime = this.txtDwellTime7.tb.Text;
                    IndexDataOffline[7, 7].NextIndex = this.cbxNextIndex7.SelectedIndex;
                    IndexDataOffline[7, 7].RegDistance = this.txtRegDistance7.tb.Text;
                    IndexDataOffline[7, 7].RegVelocity = this.txtRegVelocity7.tb.Text;
                    IndexDataOffline[7, 7].RepeatCnt = this.txtRepCnt7.tb.Text;
                    IndexDataOffline[7, 7].Type = this.cbxIndexType7.SelectedIndex;
                    // The final assignment of row 7. Once it returns, the whole row reflects the
                    // controls as they were during this single call.
                    IndexDataOffline[7, 7].Velocity = this.txtVelocity7.tb.Text;
                    // Ends row 7 and the last matching case.
                    break;
                // Any other value of nStartIndexVect, including 0, ends the call with no writes,
                // no exception and no message. The caller has no return value to tell whether
                // anything was saved.
                default:
                    break;
            }
        }
    }
}
