/*
 * Copies one row of the two-dimensional IndexDataOffline table into the setup panel's eight
 * numbered sets of input controls, so the panel shows the stored settings for one group of eight
 * entries at a time. The value of nStartIndexVect chooses the row: the eight accepted values run
 * from 0x3100 to 0x3138 in steps of 8, and (value − 0x3100) / 8 gives the row number. Within the
 * chosen row, entry c always goes to the controls whose names end in c, with eleven properties
 * copied per entry. Nothing is written back to the table, and any other value of nStartIndexVect
 * leaves every control unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZonaTools.XPlorerBar;
using System.Xml.Serialization;
using System.Windows.Threading;

namespace SelsaVan
{
    public partial class PanelIndexerSetup : System.Windows.Controls.UserControl, IPanel
    {


        #region Set the Parameter in Setup Panel


        /// <summary>
        /// Fills the panel from IndexDataOffline using only instance state: nStartIndexVect must
        /// already hold the start value of the wanted row before this is called, and the table must
        /// have at least eight rows and eight columns, or the array access throws
        /// IndexOutOfRangeException. Each matching case makes 88 assignments (8 entries × 11
        /// properties). Because these are WPF controls, the call has to run on the thread that owns
        /// them, since WPF rejects access from other threads with an InvalidOperationException.
        /// Edits the user then makes in the controls are not copied back to the table by this
        /// method.
        /// </summary>
        private void SetIndexParameter()
        {
            // Only the eight exact values listed below are matched and there is no default branch,
            // so a value in between, such as 0x3104, or one outside the range, such as 0x3140,
            // changes no control and the panel keeps showing whatever row was loaded before. The
            // case labels step by 8, the same as the number of entries copied per row, so a new
            // row would need a new label 8 above the last one and a full set of 88 assignments.
            switch (nStartIndexVect)
            {
                // Start value 0x3100 selects row 0, since (0x3100 − 0x3100) / 8 = 0 / 8 = 0; every
                // access in this block therefore uses IndexDataOffline[0, c] for c from 0 to 7.
                case 0x3100:
                    {
                        // Entry [0, 0] goes to the controls ending in 0; the eight text values are
                        // copied exactly as stored, with no parsing or formatting, so whatever
                        // form the table holds is what the user sees.
                        txtAcceleration0.tb.Text = IndexDataOffline[0, 0].Acceleration;
                        // SelectedIndex takes the stored integer as a position in the list of
                        // items, so the stored Action value must match the order of the items in
                        // this list; reordering the items would change which choice is shown for
                        // the same stored number.
                        cbxAction0.SelectedIndex = IndexDataOffline[0, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[0, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[0, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[0, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[0, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[0, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[0, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[0, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[0, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[0, 0].Velocity;

                        // Entry [0, 1] fills the set ending in 1; if that table entry is null, the
                        // first property read throws NullReferenceException and the controls
                        // already set above keep their new values while the rest keep their old
                        // ones.
                        txtAcceleration1.tb.Text = IndexDataOffline[0, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[0, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[0, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[0, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[0, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[0, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[0, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[0, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[0, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[0, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[0, 1].Velocity;

                        // Entry [0, 2] fills the set ending in 2: eight text fields plus three
                        // selections (Action, NextIndex and Type), the same eleven properties in
                        // the same order as every other entry.
                        txtAcceleration2.tb.Text = IndexDataOffline[0, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[0, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[0, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[0, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[0, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[0, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[0, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[0, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[0, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[0, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[0, 2].Velocity;

                        // Entry [0, 3] fills the set ending in 3; the column number and the
                        // control suffix must stay equal, as in every block, or values would land
                        // in the wrong entry's controls.
                        txtAcceleration3.tb.Text = IndexDataOffline[0, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[0, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[0, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[0, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[0, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[0, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[0, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[0, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[0, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[0, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[0, 3].Velocity;

                        // Entry [0, 4] fills the set ending in 4; NextIndex, like Action and Type,
                        // is shown by list position, so its stored number is read as an item
                        // position rather than being looked up by value.
                        txtAcceleration4.tb.Text = IndexDataOffline[0, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[0, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[0, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[0, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[0, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[0, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[0, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[0, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[0, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[0, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[0, 4].Velocity;

                        // Entry [0, 5] fills the set ending in 5, using the same
                        // property-to-control pairing as entries 0 to 4.
                        txtAcceleration5.tb.Text = IndexDataOffline[0, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[0, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[0, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[0, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[0, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[0, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[0, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[0, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[0, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[0, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[0, 5].Velocity;

                        // Entry [0, 6] fills the set ending in 6; the text values overwrite
                        // whatever the user had typed in these fields, with no check for unsaved
                        // changes.
                        txtAcceleration6.tb.Text = IndexDataOffline[0, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[0, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[0, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[0, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[0, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[0, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[0, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[0, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[0, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[0, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[0, 6].Velocity;

                        // Entry [0, 7] fills the set ending in 7, the last of the eight sets, so
                        // after this group every control in the panel shows data from row 0.
                        txtAcceleration7.tb.Text = IndexDataOffline[0, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[0, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[0, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[0, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[0, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[0, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[0, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[0, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[0, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[0, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[0, 7].Velocity;

                        // C# does not let one case fall through into the next, so each block must
                        // end with break; without it the code would not compile.
                        break;
                    }



                // Start value 0x3108 selects row 1: (0x3108 − 0x3100) / 8 = 8 / 8 = 1, so this
                // block reads IndexDataOffline[1, c] into the same controls row 0 used.
                case 0x3108:
                    {
                        // Entry [1, 0] goes to the controls ending in 0; the controls are shared
                        // by all rows, so loading row 1 replaces what row 0 had put there.
                        txtAcceleration0.tb.Text = IndexDataOffline[1, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[1, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[1, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[1, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[1, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[1, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[1, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[1, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[1, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[1, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[1, 0].Velocity;

                        // Entry [1, 1] fills the set ending in 1 with the same eleven properties,
                        // text fields taking the stored values unchanged.
                        txtAcceleration1.tb.Text = IndexDataOffline[1, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[1, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[1, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[1, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[1, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[1, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[1, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[1, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[1, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[1, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[1, 1].Velocity;

                        // Entry [1, 2] fills the set ending in 2; a null entry here would stop the
                        // method after entries 0 and 1 of this row had already been shown.
                        txtAcceleration2.tb.Text = IndexDataOffline[1, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[1, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[1, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[1, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[1, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[1, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[1, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[1, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[1, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[1, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[1, 2].Velocity;

                        // Entry [1, 3] fills the set ending in 3; the three selection values are
                        // applied as item positions, not looked up by content.
                        txtAcceleration3.tb.Text = IndexDataOffline[1, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[1, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[1, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[1, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[1, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[1, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[1, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[1, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[1, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[1, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[1, 3].Velocity;

                        // Entry [1, 4] fills the set ending in 4, with the column index matching
                        // the control suffix as in every group.
                        txtAcceleration4.tb.Text = IndexDataOffline[1, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[1, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[1, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[1, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[1, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[1, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[1, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[1, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[1, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[1, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[1, 4].Velocity;

                        // Entry [1, 5] fills the set ending in 5; RepeatCnt, DwellTime and the
                        // register fields are copied as text like the motion fields.
                        txtAcceleration5.tb.Text = IndexDataOffline[1, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[1, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[1, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[1, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[1, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[1, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[1, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[1, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[1, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[1, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[1, 5].Velocity;

                        // Entry [1, 6] fills the set ending in 6, reading only from the table and
                        // leaving it unchanged.
                        txtAcceleration6.tb.Text = IndexDataOffline[1, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[1, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[1, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[1, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[1, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[1, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[1, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[1, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[1, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[1, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[1, 6].Velocity;

                        // Entry [1, 7] fills the set ending in 7, completing all eight sets for
                        // row 1.
                        txtAcceleration7.tb.Text = IndexDataOffline[1, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[1, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[1, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[1, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[1, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[1, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[1, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[1, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[1, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[1, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[1, 7].Velocity;

                        // Leaves the switch after row 1 so no other row's values are written over
                        // it.
                        break;
                    }
                // Start value 0x3110 selects row 2: 0x10 is 16, and 16 / 8 = 2, so every access
                // here uses IndexDataOffline[2, c].
                case 0x3110:
                    {
                        // Entry [2, 0] goes to the controls ending in 0; the eight text
                        // assignments and three SelectedIndex assignments follow the same order as
                        // the other rows.
                        txtAcceleration0.tb.Text = IndexDataOffline[2, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[2, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[2, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[2, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[2, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[2, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[2, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[2, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[2, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[2, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[2, 0].Velocity;

                        // Entry [2, 1] fills the set ending in 1; if a stored text value is null,
                        // the text field is simply left empty by WPF rather than throwing.
                        txtAcceleration1.tb.Text = IndexDataOffline[2, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[2, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[2, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[2, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[2, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[2, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[2, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[2, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[2, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[2, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[2, 1].Velocity;

                        // Entry [2, 2] fills the set ending in 2, with Type, Action and NextIndex
                        // taken as list positions.
                        txtAcceleration2.tb.Text = IndexDataOffline[2, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[2, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[2, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[2, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[2, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[2, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[2, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[2, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[2, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[2, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[2, 2].Velocity;

                        // Entry [2, 3] fills the set ending in 3; changing which property goes to
                        // which control here would need the same change in all eight row blocks to
                        // stay consistent.
                        txtAcceleration3.tb.Text = IndexDataOffline[2, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[2, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[2, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[2, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[2, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[2, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[2, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[2, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[2, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[2, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[2, 3].Velocity;

                        // Entry [2, 4] fills the set ending in 4 with the stored values unchanged.
                        txtAcceleration4.tb.Text = IndexDataOffline[2, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[2, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[2, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[2, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[2, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[2, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[2, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[2, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[2, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[2, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[2, 4].Velocity;

                        // Entry [2, 5] fills the set ending in 5; like every group, it depends on
                        // entry [2, 5] being non-null.
                        txtAcceleration5.tb.Text = IndexDataOffline[2, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[2, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[2, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[2, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[2, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[2, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[2, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[2, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[2, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[2, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[2, 5].Velocity;

                        // Entry [2, 6] fills the set ending in 6, keeping column number and
                        // control suffix equal.
                        txtAcceleration6.tb.Text = IndexDataOffline[2, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[2, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[2, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[2, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[2, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[2, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[2, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[2, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[2, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[2, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[2, 6].Velocity;

                        // Entry [2, 7] fills the set ending in 7, so after this group the whole
                        // panel reflects row 2.
                        txtAcceleration7.tb.Text = IndexDataOffline[2, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[2, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[2, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[2, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[2, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[2, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[2, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[2, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[2, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[2, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[2, 7].Velocity;

                        // Ends the row 2 block; required because C# cases cannot fall through.
                        break;
                    }

                // Start value 0x3118 selects row 3: 0x18 is 24, and 24 / 8 = 3, so this block
                // reads IndexDataOffline[3, c].
                case 0x3118:
                    {
                        // Entry [3, 0] goes to the controls ending in 0, replacing whatever row
                        // was shown before.
                        txtAcceleration0.tb.Text = IndexDataOffline[3, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[3, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[3, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[3, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[3, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[3, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[3, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[3, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[3, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[3, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[3, 0].Velocity;

                        // Entry [3, 1] fills the set ending in 1; the eleven properties are the
                        // same in every entry of every row.
                        txtAcceleration1.tb.Text = IndexDataOffline[3, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[3, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[3, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[3, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[3, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[3, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[3, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[3, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[3, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[3, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[3, 1].Velocity;

                        // Entry [3, 2] fills the set ending in 2; selection values are positions
                        // in each list, so the lists must already hold their items for the
                        // positions to mean anything.
                        txtAcceleration2.tb.Text = IndexDataOffline[3, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[3, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[3, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[3, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[3, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[3, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[3, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[3, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[3, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[3, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[3, 2].Velocity;

                        // Entry [3, 3] fills the set ending in 3 with text copied as stored.
                        txtAcceleration3.tb.Text = IndexDataOffline[3, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[3, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[3, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[3, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[3, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[3, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[3, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[3, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[3, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[3, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[3, 3].Velocity;

                        // Entry [3, 4] fills the set ending in 4; a null entry would throw here,
                        // leaving entries 0 to 3 of row 3 on screen beside older values.
                        txtAcceleration4.tb.Text = IndexDataOffline[3, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[3, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[3, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[3, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[3, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[3, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[3, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[3, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[3, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[3, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[3, 4].Velocity;

                        // Entry [3, 5] fills the set ending in 5, with the column index matching
                        // the suffix.
                        txtAcceleration5.tb.Text = IndexDataOffline[3, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[3, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[3, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[3, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[3, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[3, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[3, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[3, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[3, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[3, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[3, 5].Velocity;

                        // Entry [3, 6] fills the set ending in 6, reading the table without
                        // changing it.
                        txtAcceleration6.tb.Text = IndexDataOffline[3, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[3, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[3, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[3, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[3, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[3, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[3, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[3, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[3, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[3, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[3, 6].Velocity;

                        // Entry [3, 7] fills the set ending in 7, the last set for row 3.
                        txtAcceleration7.tb.Text = IndexDataOffline[3, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[3, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[3, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[3, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[3, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[3, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[3, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[3, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[3, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[3, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[3, 7].Velocity;

                        // Ends the row 3 block so execution leaves the switch.
                        break;
                    }

                // Start value 0x3120 selects row 4: 0x20 is 32, and 32 / 8 = 4, so this block
                // reads IndexDataOffline[4, c].
                case 0x3120:
                    {
                        // Entry [4, 0] goes to the controls ending in 0; row 4 is the first of the
                        // upper four rows and uses the same controls as rows 0 to 3.
                        txtAcceleration0.tb.Text = IndexDataOffline[4, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[4, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[4, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[4, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[4, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[4, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[4, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[4, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[4, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[4, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[4, 0].Velocity;

                        // Entry [4, 1] fills the set ending in 1, with the eight text fields
                        // taking the stored text as is.
                        txtAcceleration1.tb.Text = IndexDataOffline[4, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[4, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[4, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[4, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[4, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[4, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[4, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[4, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[4, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[4, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[4, 1].Velocity;

                        // Entry [4, 2] fills the set ending in 2; Action, NextIndex and Type are
                        // applied by list position.
                        txtAcceleration2.tb.Text = IndexDataOffline[4, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[4, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[4, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[4, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[4, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[4, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[4, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[4, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[4, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[4, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[4, 2].Velocity;

                        // Entry [4, 3] fills the set ending in 3, keeping the column-to-suffix
                        // pairing.
                        txtAcceleration3.tb.Text = IndexDataOffline[4, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[4, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[4, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[4, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[4, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[4, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[4, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[4, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[4, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[4, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[4, 3].Velocity;

                        // Entry [4, 4] fills the set ending in 4; the table must have at least
                        // five rows for this block to run without IndexOutOfRangeException.
                        txtAcceleration4.tb.Text = IndexDataOffline[4, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[4, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[4, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[4, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[4, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[4, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[4, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[4, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[4, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[4, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[4, 4].Velocity;

                        // Entry [4, 5] fills the set ending in 5 from the stored values.
                        txtAcceleration5.tb.Text = IndexDataOffline[4, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[4, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[4, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[4, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[4, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[4, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[4, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[4, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[4, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[4, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[4, 5].Velocity;

                        // Entry [4, 6] fills the set ending in 6; earlier typed values in these
                        // fields are overwritten.
                        txtAcceleration6.tb.Text = IndexDataOffline[4, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[4, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[4, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[4, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[4, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[4, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[4, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[4, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[4, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[4, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[4, 6].Velocity;

                        // Entry [4, 7] fills the set ending in 7, completing row 4 across all
                        // eight sets.
                        txtAcceleration7.tb.Text = IndexDataOffline[4, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[4, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[4, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[4, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[4, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[4, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[4, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[4, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[4, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[4, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[4, 7].Velocity;

                        // Ends the row 4 block; needed because C# cases cannot fall through.
                        break;
                    }

                // Start value 0x3128 selects row 5: 0x28 is 40, and 40 / 8 = 5, so this block
                // reads IndexDataOffline[5, c].
                case 0x3128:
                    {
                        // Entry [5, 0] goes to the controls ending in 0, in the same property
                        // order as every other entry.
                        txtAcceleration0.tb.Text = IndexDataOffline[5, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[5, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[5, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[5, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[5, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[5, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[5, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[5, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[5, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[5, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[5, 0].Velocity;

                        // Entry [5, 1] fills the set ending in 1; a null entry here throws
                        // NullReferenceException after entry 0 has already been shown.
                        txtAcceleration1.tb.Text = IndexDataOffline[5, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[5, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[5, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[5, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[5, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[5, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[5, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[5, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[5, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[5, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[5, 1].Velocity;

                        // Entry [5, 2] fills the set ending in 2, with text copied exactly and
                        // selections set by position.
                        txtAcceleration2.tb.Text = IndexDataOffline[5, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[5, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[5, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[5, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[5, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[5, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[5, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[5, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[5, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[5, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[5, 2].Velocity;

                        // Entry [5, 3] fills the set ending in 3, with the column index equal to
                        // the control suffix.
                        txtAcceleration3.tb.Text = IndexDataOffline[5, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[5, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[5, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[5, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[5, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[5, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[5, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[5, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[5, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[5, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[5, 3].Velocity;

                        // Entry [5, 4] fills the set ending in 4 from the stored record.
                        txtAcceleration4.tb.Text = IndexDataOffline[5, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[5, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[5, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[5, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[5, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[5, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[5, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[5, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[5, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[5, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[5, 4].Velocity;

                        // Entry [5, 5] fills the set ending in 5; the stored Type number must be a
                        // position that exists in that list for a choice to show.
                        txtAcceleration5.tb.Text = IndexDataOffline[5, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[5, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[5, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[5, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[5, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[5, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[5, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[5, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[5, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[5, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[5, 5].Velocity;

                        // Entry [5, 6] fills the set ending in 6, reading only from the table.
                        txtAcceleration6.tb.Text = IndexDataOffline[5, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[5, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[5, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[5, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[5, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[5, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[5, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[5, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[5, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[5, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[5, 6].Velocity;

                        // Entry [5, 7] fills the set ending in 7, so the whole panel now shows row
                        // 5.
                        txtAcceleration7.tb.Text = IndexDataOffline[5, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[5, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[5, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[5, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[5, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[5, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[5, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[5, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[5, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[5, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[5, 7].Velocity;

                        // Ends the row 5 block and leaves the switch.
                        break;
                    }

                // Start value 0x3130 selects row 6: 0x30 is 48, and 48 / 8 = 6, so this block
                // reads IndexDataOffline[6, c].
                case 0x3130:
                    {
                        // Entry [6, 0] goes to the controls ending in 0, replacing the previous
                        // row's values in that set.
                        txtAcceleration0.tb.Text = IndexDataOffline[6, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[6, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[6, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[6, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[6, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[6, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[6, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[6, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[6, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[6, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[6, 0].Velocity;

                        // Entry [6, 1] fills the set ending in 1 with the stored text and
                        // selection positions.
                        txtAcceleration1.tb.Text = IndexDataOffline[6, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[6, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[6, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[6, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[6, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[6, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[6, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[6, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[6, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[6, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[6, 1].Velocity;

                        // Entry [6, 2] fills the set ending in 2; the table needs at least seven
                        // rows for this block.
                        txtAcceleration2.tb.Text = IndexDataOffline[6, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[6, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[6, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[6, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[6, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[6, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[6, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[6, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[6, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[6, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[6, 2].Velocity;

                        // Entry [6, 3] fills the set ending in 3, keeping the column-to-suffix
                        // pairing.
                        txtAcceleration3.tb.Text = IndexDataOffline[6, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[6, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[6, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[6, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[6, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[6, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[6, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[6, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[6, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[6, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[6, 3].Velocity;

                        // Entry [6, 4] fills the set ending in 4, copying text without parsing or
                        // checking the values.
                        txtAcceleration4.tb.Text = IndexDataOffline[6, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[6, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[6, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[6, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[6, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[6, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[6, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[6, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[6, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[6, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[6, 4].Velocity;

                        // Entry [6, 5] fills the set ending in 5; a null entry would stop the copy
                        // here.
                        txtAcceleration5.tb.Text = IndexDataOffline[6, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[6, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[6, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[6, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[6, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[6, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[6, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[6, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[6, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[6, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[6, 5].Velocity;

                        // Entry [6, 6] fills the set ending in 6 from the stored record.
                        txtAcceleration6.tb.Text = IndexDataOffline[6, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[6, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[6, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[6, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[6, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[6, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[6, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[6, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[6, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[6, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[6, 6].Velocity;

                        // Entry [6, 7] fills the set ending in 7, finishing row 6.
                        txtAcceleration7.tb.Text = IndexDataOffline[6, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[6, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[6, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[6, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[6, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[6, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[6, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[6, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[6, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[6, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[6, 7].Velocity;

                        // Ends the row 6 block; C# requires a break because cases cannot fall
                        // through.
                        break;
                    }

                // Start value 0x3138 selects row 7, the highest handled: 0x38 is 56, and 56 / 8 =
                // 7, so this block reads IndexDataOffline[7, c] and the table must have at least
                // eight rows.
                case 0x3138:
                    {
                        // Entry [7, 0] goes to the controls ending in 0, with the same eleven
                        // properties as every other entry.
                        txtAcceleration0.tb.Text = IndexDataOffline[7, 0].Acceleration;
                        cbxAction0.SelectedIndex = IndexDataOffline[7, 0].Action;
                        txtDeceleration0.tb.Text = IndexDataOffline[7, 0].Deceleration;
                        txtDistance0.tb.Text = IndexDataOffline[7, 0].Distance;
                        txtDwellTime0.tb.Text = IndexDataOffline[7, 0].DwellTime;
                        cbxNextIndex0.SelectedIndex = IndexDataOffline[7, 0].NextIndex;
                        txtRegDistance0.tb.Text = IndexDataOffline[7, 0].RegDistance;
                        txtRegVelocity0.tb.Text = IndexDataOffline[7, 0].RegVelocity;
                        txtRepCnt0.tb.Text = IndexDataOffline[7, 0].RepeatCnt;
                        cbxIndexType0.SelectedIndex = IndexDataOffline[7, 0].Type;
                        txtVelocity0.tb.Text = IndexDataOffline[7, 0].Velocity;

                        // Entry [7, 1] fills the set ending in 1, text copied as stored.
                        txtAcceleration1.tb.Text = IndexDataOffline[7, 1].Acceleration;
                        cbxAction1.SelectedIndex = IndexDataOffline[7, 1].Action;
                        txtDeceleration1.tb.Text = IndexDataOffline[7, 1].Deceleration;
                        txtDistance1.tb.Text = IndexDataOffline[7, 1].Distance;
                        txtDwellTime1.tb.Text = IndexDataOffline[7, 1].DwellTime;
                        cbxNextIndex1.SelectedIndex = IndexDataOffline[7, 1].NextIndex;
                        txtRegDistance1.tb.Text = IndexDataOffline[7, 1].RegDistance;
                        txtRegVelocity1.tb.Text = IndexDataOffline[7, 1].RegVelocity;
                        txtRepCnt1.tb.Text = IndexDataOffline[7, 1].RepeatCnt;
                        cbxIndexType1.SelectedIndex = IndexDataOffline[7, 1].Type;
                        txtVelocity1.tb.Text = IndexDataOffline[7, 1].Velocity;

                        // Entry [7, 2] fills the set ending in 2; Action, NextIndex and Type are
                        // set by list position.
                        txtAcceleration2.tb.Text = IndexDataOffline[7, 2].Acceleration;
                        cbxAction2.SelectedIndex = IndexDataOffline[7, 2].Action;
                        txtDeceleration2.tb.Text = IndexDataOffline[7, 2].Deceleration;
                        txtDistance2.tb.Text = IndexDataOffline[7, 2].Distance;
                        txtDwellTime2.tb.Text = IndexDataOffline[7, 2].DwellTime;
                        cbxNextIndex2.SelectedIndex = IndexDataOffline[7, 2].NextIndex;
                        txtRegDistance2.tb.Text = IndexDataOffline[7, 2].RegDistance;
                        txtRegVelocity2.tb.Text = IndexDataOffline[7, 2].RegVelocity;
                        txtRepCnt2.tb.Text = IndexDataOffline[7, 2].RepeatCnt;
                        cbxIndexType2.SelectedIndex = IndexDataOffline[7, 2].Type;
                        txtVelocity2.tb.Text = IndexDataOffline[7, 2].Velocity;

                        // Entry [7, 3] fills the set ending in 3, with the column index matching
                        // the suffix.
                        txtAcceleration3.tb.Text = IndexDataOffline[7, 3].Acceleration;
                        cbxAction3.SelectedIndex = IndexDataOffline[7, 3].Action;
                        txtDeceleration3.tb.Text = IndexDataOffline[7, 3].Deceleration;
                        txtDistance3.tb.Text = IndexDataOffline[7, 3].Distance;
                        txtDwellTime3.tb.Text = IndexDataOffline[7, 3].DwellTime;
                        cbxNextIndex3.SelectedIndex = IndexDataOffline[7, 3].NextIndex;
                        txtRegDistance3.tb.Text = IndexDataOffline[7, 3].RegDistance;
                        txtRegVelocity3.tb.Text = IndexDataOffline[7, 3].RegVelocity;
                        txtRepCnt3.tb.Text = IndexDataOffline[7, 3].RepeatCnt;
                        cbxIndexType3.SelectedIndex = IndexDataOffline[7, 3].Type;
                        txtVelocity3.tb.Text = IndexDataOffline[7, 3].Velocity;

                        // Entry [7, 4] fills the set ending in 4 from the stored record.
                        txtAcceleration4.tb.Text = IndexDataOffline[7, 4].Acceleration;
                        cbxAction4.SelectedIndex = IndexDataOffline[7, 4].Action;
                        txtDeceleration4.tb.Text = IndexDataOffline[7, 4].Deceleration;
                        txtDistance4.tb.Text = IndexDataOffline[7, 4].Distance;
                        txtDwellTime4.tb.Text = IndexDataOffline[7, 4].DwellTime;
                        cbxNextIndex4.SelectedIndex = IndexDataOffline[7, 4].NextIndex;
                        txtRegDistance4.tb.Text = IndexDataOffline[7, 4].RegDistance;
                        txtRegVelocity4.tb.Text = IndexDataOffline[7, 4].RegVelocity;
                        txtRepCnt4.tb.Text = IndexDataOffline[7, 4].RepeatCnt;
                        cbxIndexType4.SelectedIndex = IndexDataOffline[7, 4].Type;
                        txtVelocity4.tb.Text = IndexDataOffline[7, 4].Velocity;

                        // Entry [7, 5] fills the set ending in 5; a null entry here would leave
                        // entries 0 to 4 of row 7 shown beside older values.
                        txtAcceleration5.tb.Text = IndexDataOffline[7, 5].Acceleration;
                        cbxAction5.SelectedIndex = IndexDataOffline[7, 5].Action;
                        txtDeceleration5.tb.Text = IndexDataOffline[7, 5].Deceleration;
                        txtDistance5.tb.Text = IndexDataOffline[7, 5].Distance;
                        txtDwellTime5.tb.Text = IndexDataOffline[7, 5].DwellTime;
                        cbxNextIndex5.SelectedIndex = IndexDataOffline[7, 5].NextIndex;
                        txtRegDistance5.tb.Text = IndexDataOffline[7, 5].RegDistance;
                        txtRegVelocity5.tb.Text = IndexDataOffline[7, 5].RegVelocity;
                        txtRepCnt5.tb.Text = IndexDataOffline[7, 5].RepeatCnt;
                        cbxIndexType5.SelectedIndex = IndexDataOffline[7, 5].Type;
                        txtVelocity5.tb.Text = IndexDataOffline[7, 5].Velocity;

                        // Entry [7, 6] fills the set ending in 6, without writing anything back to
                        // the table.
                        txtAcceleration6.tb.Text = IndexDataOffline[7, 6].Acceleration;
                        cbxAction6.SelectedIndex = IndexDataOffline[7, 6].Action;
                        txtDeceleration6.tb.Text = IndexDataOffline[7, 6].Deceleration;
                        txtDistance6.tb.Text = IndexDataOffline[7, 6].Distance;
                        txtDwellTime6.tb.Text = IndexDataOffline[7, 6].DwellTime;
                        cbxNextIndex6.SelectedIndex = IndexDataOffline[7, 6].NextIndex;
                        txtRegDistance6.tb.Text = IndexDataOffline[7, 6].RegDistance;
                        txtRegVelocity6.tb.Text = IndexDataOffline[7, 6].RegVelocity;
                        txtRepCnt6.tb.Text = IndexDataOffline[7, 6].RepeatCnt;
                        cbxIndexType6.SelectedIndex = IndexDataOffline[7, 6].Type;
                        txtVelocity6.tb.Text = IndexDataOffline[7, 6].Velocity;

                        // Entry [7, 7] is the last entry of the last row; it fills the set ending
                        // in 7, the final assignments of the switch.
                        txtAcceleration7.tb.Text = IndexDataOffline[7, 7].Acceleration;
                        cbxAction7.SelectedIndex = IndexDataOffline[7, 7].Action;
                        txtDeceleration7.tb.Text = IndexDataOffline[7, 7].Deceleration;
                        txtDistance7.tb.Text = IndexDataOffline[7, 7].Distance;
                        txtDwellTime7.tb.Text = IndexDataOffline[7, 7].DwellTime;
                        cbxNextIndex7.SelectedIndex = IndexDataOffline[7, 7].NextIndex;
                        txtRegDistance7.tb.Text = IndexDataOffline[7, 7].RegDistance;
                        txtRegVelocity7.tb.Text = IndexDataOffline[7, 7].RegVelocity;
                        txtRepCnt7.tb.Text = IndexDataOffline[7, 7].RepeatCnt;
                        cbxIndexType7.SelectedIndex = IndexDataOffline[7, 7].Type;
                        txtVelocity7.tb.Text = IndexDataOffline[7, 7].Velocity;

                        // Ends the row 7 block; after it the method returns with the panel showing
                        // row 7.
                        break;
                    }

            }


        }

        #endregion


    }
}
