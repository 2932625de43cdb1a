/*
 * Saves and restores the trace panel's settings: which of the four traces are shown, their colour,
 * channel and CiA402 monitor selections, auto-plot flags, Y ranges, X range, sampling time and
 * trigger options. The values go to registry-style storage through ModifyRegistry, each under a
 * name made of the control name plus a slot letter. Choosing an entry in the config selector stops
 * logging and queues ReadSciConfig on the dispatcher. ReadSciConfig either loads one of four saved
 * slots or applies hard-coded defaults, then always recalculates the time span. WriteConfigD is
 * the only writer shown here, and it fills slot d.
 */
using System;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTraceSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Writes the current panel state into slot d, one value per control, named by the control
        /// name plus the suffix "d" (e.g. ckShow1 becomes "ckShow1d"). ReadConfigD reads back
        /// exactly these names, so a key added or renamed here must change there as well.
        /// </summary>
        private void WriteConfigD()
        {
            // A new ModifyRegistry instance is made per call, so appending "\\Setup" below happens
            // exactly once; reusing one instance would append the suffix again.
            global::Utility.ModifyRegistry.ModifyRegistry m_pRegistryEdit = new global::Utility.ModifyRegistry.ModifyRegistry();
            // Scopes every following Write under the Setup subkey, the same subkey the read
            // methods append before reading.
            m_pRegistryEdit.SubKey += "\\Setup";
            // IsChecked is a nullable bool; the readers turn the stored text back with
            // Convert.ToBoolean, so what is written must be text that parses as True or False.
            m_pRegistryEdit.Write("ckShow1d", ckShow1.IsChecked);
            m_pRegistryEdit.Write("ckShow2d", ckShow2.IsChecked);
            m_pRegistryEdit.Write("ckShow3d", ckShow3.IsChecked);
            m_pRegistryEdit.Write("ckShow4d", ckShow4.IsChecked);
            // Combo boxes are stored by SelectedIndex, not by item text, so reordering or
            // inserting items in a list shifts what a saved index means.
            m_pRegistryEdit.Write("cbxCol1d", cbxCol1.SelectedIndex);
            m_pRegistryEdit.Write("cbxCol2d", cbxCol2.SelectedIndex);
            m_pRegistryEdit.Write("cbxCol3d", cbxCol3.SelectedIndex);
            m_pRegistryEdit.Write("cbxCol4d", cbxCol4.SelectedIndex);
            m_pRegistryEdit.Write("cbxChan1d", cbxChan1.SelectedIndex);
            m_pRegistryEdit.Write("cbxChan2d", cbxChan2.SelectedIndex);
            m_pRegistryEdit.Write("cbxChan3d", cbxChan3.SelectedIndex);
            m_pRegistryEdit.Write("cbxChan4d", cbxChan4.SelectedIndex);
            // CiA402 monitor selections are saved and restored per slot, but SetConfigDef does not
            // touch them, so after defaults they keep their previous values.
            m_pRegistryEdit.Write("cbxCiA402Mon1d", cbxCiA402Mon1.SelectedIndex);
            m_pRegistryEdit.Write("cbxCiA402Mon2d", cbxCiA402Mon2.SelectedIndex);
            m_pRegistryEdit.Write("cbxCiA402Mon3d", cbxCiA402Mon3.SelectedIndex);
            m_pRegistryEdit.Write("cbxCiA402Mon4d", cbxCiA402Mon4.SelectedIndex);
            m_pRegistryEdit.Write("ckAutoPlot1d", ckAutoPlot1.IsChecked);
            m_pRegistryEdit.Write("ckAutoPlot2d", ckAutoPlot2.IsChecked);
            m_pRegistryEdit.Write("ckAutoPlot3d", ckAutoPlot3.IsChecked);
            m_pRegistryEdit.Write("ckAutoPlot4d", ckAutoPlot4.IsChecked);
            // Range and trigger text boxes are stored as raw text from the inner tb box, with no
            // parsing, so whatever the user typed, valid number or not, is saved and restored
            // unchanged.
            m_pRegistryEdit.Write("txtRangeYmax1d", txtRangeYmax1.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmax2d", txtRangeYmax2.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmax3d", txtRangeYmax3.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmax4d", txtRangeYmax4.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmin1d", txtRangeYmin1.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmin2d", txtRangeYmin2.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmin3d", txtRangeYmin3.tb.Text);
            m_pRegistryEdit.Write("txtRangeYmin4d", txtRangeYmin4.tb.Text);
            // Trigger mode, sampling time, X range, trigger source and edge are single controls
            // shared by all four traces, so each slot holds one value for each of them.
            m_pRegistryEdit.Write("cbxSelectTrigContd", cbxSelectTrigCont.SelectedIndex);
            m_pRegistryEdit.Write("cbxSamplingTimed", cbxSamplingTime.SelectedIndex);
            m_pRegistryEdit.Write("txtRangeX1d", txtRangeX1.tb.Text);
            m_pRegistryEdit.Write("cbxTriggerSourced", cbxTriggerSource.SelectedIndex);
            m_pRegistryEdit.Write("cbxTriggerEdged", cbxTriggerEdge.SelectedIndex);
            // Both radio buttons are stored separately; on read each IsChecked is set in turn, so
            // the second assignment can affect the first if they share a group.
            m_pRegistryEdit.Write("rbSingleTriggerd", rbSingleTrigger.IsChecked);
            m_pRegistryEdit.Write("rbAutoTriggerd", rbAutoTrigger.IsChecked);
            m_pRegistryEdit.Write("chKFFTd", chKFFT.IsChecked);
            // The trigger level and trigger position are written last, and they are also read last
            // in ReadConfigD.
            m_pRegistryEdit.Write("txTriggerLeveld", this.txTriggerLevel.tb.Text);
            m_pRegistryEdit.Write("txtSetPositionTriggerd", this.txtSetPositionTrigger.tb.Text);
        }
        /// <summary>
        /// Loads the slot chosen in cbConfigSelect, or the defaults, then recalculates the time
        /// span. It runs on the dispatcher, queued by cbConfig_SelectionChanged.
        /// </summary>
        private void ReadSciConfig()
        {
            // This instance only probes whether a slot's first key exists; each ReadConfig method
            // makes its own instance to read values.
            global::Utility.ModifyRegistry.ModifyRegistry ReadRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            ReadRegistry.SubKey += "\\Setup";  //Attention: "\\Setup" need to be read
            // Only indexes 0 to 3 pick a slot. With no selection (-1) or any other index, nothing
            // is loaded and only CalcuateTimeSpan runs, so the controls keep their current values.
            switch (cbConfigSelect.SelectedIndex)
            {
                case 0:
                    // The slot's ckShow1 key is used as the probe for the whole slot: when
                    // SearchRegistry returns false the slot is loaded, otherwise SetConfigDef
                    // fills in defaults. No other key in the slot is checked first.
                    if (!ReadRegistry.SearchRegistry("ckShow1A"))
                        ReadConfigA();
                    else
                        SetConfigDef();
                    break;
                case 1:
                    // Same probe as slot 0, using the key name ckShow1B.
                    if (!ReadRegistry.SearchRegistry("ckShow1B"))
                        ReadConfigB();
                    else
                        SetConfigDef();
                    break;
                case 2:
                    // Same probe, using the key name ckShow1C.
                    if (!ReadRegistry.SearchRegistry("ckShow1C"))
                        ReadConfigC();
                    else
                        SetConfigDef();
                    break;
                case 3:
                    // Same probe, using the key name ckShow1D.
                    if (!ReadRegistry.SearchRegistry("ckShow1D"))
                        ReadConfigD();
                    else
                        SetConfigDef();
                    break;
            }
            // Runs after every branch, including the case where no slot matched, so the time-span
            // display always follows the sampling time and X range now shown.
            CalcuateTimeSpan();
        }
        /// <summary>
        /// Restores slot A into the controls, reading the key names with the suffix "A". The order
        /// matters: channel selections must be set before the checks at the end, which decide from
        /// them whether to run the OK handlers.
        /// </summary>
        private void ReadConfigA()
        {
            // A fresh instance with "\\Setup" appended once, matching the subkey used for writing.
            global::Utility.ModifyRegistry.ModifyRegistry ReadRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            ReadRegistry.SubKey += "\\Setup";  //Attention: "\\Setup" need to be read
            // Convert.ToBoolean on a string returns false for null and accepts "True" or "False"
            // in any case; any other text, including an empty string, throws FormatException,
            // which is not caught here.
            ckShow1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow1A"));
            ckShow2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow2A"));
            ckShow3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow3A"));
            ckShow4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow4A"));
            // Setting SelectedIndex can raise each combo box's SelectionChanged, so any handlers
            // on these controls run during the restore, while later controls still hold their old
            // values.
            cbxCol1.SelectedIndex = ReadRegistry.ReadInt32("cbxCol1A");
            cbxCol2.SelectedIndex = ReadRegistry.ReadInt32("cbxCol2A");
            cbxCol3.SelectedIndex = ReadRegistry.ReadInt32("cbxCol3A");
            cbxCol4.SelectedIndex = ReadRegistry.ReadInt32("cbxCol4A");
            cbxChan1.SelectedIndex = ReadRegistry.ReadInt32("cbxChan1A");
            cbxChan2.SelectedIndex = ReadRegistry.ReadInt32("cbxChan2A");
            cbxChan3.SelectedIndex = ReadRegistry.ReadInt32("cbxChan3A");
            cbxChan4.SelectedIndex = ReadRegistry.ReadInt32("cbxChan4A");
            // The CiA402 monitor indexes are restored here even though the defaults path leaves
            // them alone.
            cbxCiA402Mon1.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon1A");
            cbxCiA402Mon2.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon2A");
            cbxCiA402Mon3.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon3A");
            cbxCiA402Mon4.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon4A");
            ckAutoPlot1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot1A"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot2A"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot3A"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot4A"));
            // The tb.Text values are assigned as read, with no check that they parse as numbers.
            txtRangeYmax1.tb.Text = ReadRegistry.Read("txtRangeYmax1A");
            txtRangeYmax2.tb.Text = ReadRegistry.Read("txtRangeYmax2A");
            txtRangeYmax3.tb.Text = ReadRegistry.Read("txtRangeYmax3A");
            txtRangeYmax4.tb.Text = ReadRegistry.Read("txtRangeYmax4A");
            txtRangeYmin1.tb.Text = ReadRegistry.Read("txtRangeYmin1A");
            txtRangeYmin2.tb.Text = ReadRegistry.Read("txtRangeYmin2A");
            txtRangeYmin3.tb.Text = ReadRegistry.Read("txtRangeYmin3A");
            txtRangeYmin4.tb.Text = ReadRegistry.Read("txtRangeYmin4A");
            // Trigger settings are shared by all traces and are restored after the per-trace
            // values.
            cbxSelectTrigCont.SelectedIndex = ReadRegistry.ReadInt32("cbxSelectTrigContA");
            cbxSamplingTime.SelectedIndex = ReadRegistry.ReadInt32("cbxSamplingTimeA");
            txtRangeX1.tb.Text = ReadRegistry.Read("txtRangeX1A");
            cbxTriggerSource.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerSourceA");
            cbxTriggerEdge.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerEdgeA");
            // The single and auto trigger radio buttons are restored one after the other; if they
            // share a group, checking one may uncheck the other.
            rbSingleTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbSingleTriggerA"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbAutoTriggerA"));
            chKFFT.IsChecked = Convert.ToBoolean(ReadRegistry.Read("chKFFTA"));
            txTriggerLevel.tb.Text = ReadRegistry.Read("txTriggerLevelA");
            txtSetPositionTrigger.tb.Text = ReadRegistry.Read("txtSetPositionTriggerA");
            // When a restored channel index equals the last item of its list, the matching OK
            // handler is called with null sender and args, so those handlers must not use either.
            // If a list is empty, Count - 1 is -1, which equals SelectedIndex with no selection,
            // so the handler runs then too.
            if (cbxChan1.SelectedIndex == (cbxChan1.Items.Count - 1))
                btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == (cbxChan2.Items.Count - 1))
                btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == (cbxChan3.Items.Count - 1))
                btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == (cbxChan4.Items.Count - 1))
                btOK4_Click(null, null);
        }
        /// <summary>
        /// Restores slot B, using the lowercase suffix "b" in its key names; otherwise the same
        /// sequence as ReadConfigA, ending with the OK handler checks.
        /// </summary>
        private void ReadConfigB()
        {
            global::Utility.ModifyRegistry.ModifyRegistry ReadRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            ReadRegistry.SubKey += "\\Setup";  //Attention: "\\Setup" need to be read
            // Restores slot B's per-trace visibility flags; the same Convert.ToBoolean parsing
            // rules apply as for slot A.
            ckShow1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow1b"));
            ckShow2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow2b"));
            ckShow3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow3b"));
            ckShow4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow4b"));
            cbxCol1.SelectedIndex = ReadRegistry.ReadInt32("cbxCol1b");
            cbxCol2.SelectedIndex = ReadRegistry.ReadInt32("cbxCol2b");
            cbxCol3.SelectedIndex = ReadRegistry.ReadInt32("cbxCol3b");
            cbxCol4.SelectedIndex = ReadRegistry.ReadInt32("cbxCol4b");
            cbxChan1.SelectedIndex = ReadRegistry.ReadInt32("cbxChan1b");
            cbxChan2.SelectedIndex = ReadRegistry.ReadInt32("cbxChan2b");
            cbxChan3.SelectedIndex = ReadRegistry.ReadInt32("cbxChan3b");
            cbxChan4.SelectedIndex = ReadRegistry.ReadInt32("cbxChan4b");
            cbxCiA402Mon1.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon1b");
            cbxCiA402Mon2.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon2b");
            cbxCiA402Mon3.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon3b");
            cbxCiA402Mon4.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon4b");
            ckAutoPlot1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot1b"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot2b"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot3b"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot4b"));
            txtRangeYmax1.tb.Text = ReadRegistry.Read("txtRangeYmax1b");
            txtRangeYmax2.tb.Text = ReadRegistry.Read("txtRangeYmax2b");
            txtRangeYmax3.tb.Text = ReadRegistry.Read("txtRangeYmax3b");
            txtRangeYmax4.tb.Text = ReadRegistry.Read("txtRangeYmax4b");
            txtRangeYmin1.tb.Text = ReadRegistry.Read("txtRangeYmin1b");
            txtRangeYmin2.tb.Text = ReadRegistry.Read("txtRangeYmin2b");
            txtRangeYmin3.tb.Text = ReadRegistry.Read("txtRangeYmin3b");
            txtRangeYmin4.tb.Text = ReadRegistry.Read("txtRangeYmin4b");
            cbxSelectTrigCont.SelectedIndex = ReadRegistry.ReadInt32("cbxSelectTrigContb");
            cbxSamplingTime.SelectedIndex = ReadRegistry.ReadInt32("cbxSamplingTimeb");
            txtRangeX1.tb.Text = ReadRegistry.Read("txtRangeX1b");
            cbxTriggerSource.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerSourceb");
            cbxTriggerEdge.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerEdgeb");
            rbSingleTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbSingleTriggerb"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbAutoTriggerb"));
            chKFFT.IsChecked = Convert.ToBoolean(ReadRegistry.Read("chKFFTb"));
            txTriggerLevel.tb.Text = ReadRegistry.Read("txTriggerLevelb");
            txtSetPositionTrigger.tb.Text = ReadRegistry.Read("txtSetPositionTriggerb");
            // The same last-item check as in slot A; it runs after all text boxes are restored, so
            // the handlers see the restored ranges.
            if (cbxChan1.SelectedIndex == (cbxChan1.Items.Count - 1))
                btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == (cbxChan2.Items.Count - 1))
                btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == (cbxChan3.Items.Count - 1))
                btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == (cbxChan4.Items.Count - 1))
                btOK4_Click(null, null);
        }
        /// <summary>
        /// Restores slot C, using the suffix "c" in its key names, in the same order as the other
        /// slots.
        /// </summary>
        private void ReadConfigC()
        {
            global::Utility.ModifyRegistry.ModifyRegistry ReadRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            ReadRegistry.SubKey += "\\Setup";  //Attention: "\\Setup" need to be read
            // Each slot keeps its own copy of every setting; only the final letter of the key name
            // tells them apart.
            ckShow1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow1c"));
            ckShow2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow2c"));
            ckShow3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow3c"));
            ckShow4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow4c"));
            cbxCol1.SelectedIndex = ReadRegistry.ReadInt32("cbxCol1c");
            cbxCol2.SelectedIndex = ReadRegistry.ReadInt32("cbxCol2c");
            cbxCol3.SelectedIndex = ReadRegistry.ReadInt32("cbxCol3c");
            cbxCol4.SelectedIndex = ReadRegistry.ReadInt32("cbxCol4c");
            cbxChan1.SelectedIndex = ReadRegistry.ReadInt32("cbxChan1c");
            cbxChan2.SelectedIndex = ReadRegistry.ReadInt32("cbxChan2c");
            cbxChan3.SelectedIndex = ReadRegistry.ReadInt32("cbxChan3c");
            cbxChan4.SelectedIndex = ReadRegistry.ReadInt32("cbxChan4c");
            cbxCiA402Mon1.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon1c");
            cbxCiA402Mon2.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon2c");
            cbxCiA402Mon3.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon3c");
            cbxCiA402Mon4.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon4c");
            ckAutoPlot1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot1c"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot2c"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot3c"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot4c"));
            txtRangeYmax1.tb.Text = ReadRegistry.Read("txtRangeYmax1c");
            txtRangeYmax2.tb.Text = ReadRegistry.Read("txtRangeYmax2c");
            txtRangeYmax3.tb.Text = ReadRegistry.Read("txtRangeYmax3c");
            txtRangeYmax4.tb.Text = ReadRegistry.Read("txtRangeYmax4c");
            txtRangeYmin1.tb.Text = ReadRegistry.Read("txtRangeYmin1c");
            txtRangeYmin2.tb.Text = ReadRegistry.Read("txtRangeYmin2c");
            txtRangeYmin3.tb.Text = ReadRegistry.Read("txtRangeYmin3c");
            txtRangeYmin4.tb.Text = ReadRegistry.Read("txtRangeYmin4c");
            cbxSelectTrigCont.SelectedIndex = ReadRegistry.ReadInt32("cbxSelectTrigContc");
            cbxSamplingTime.SelectedIndex = ReadRegistry.ReadInt32("cbxSamplingTimec");
            txtRangeX1.tb.Text = ReadRegistry.Read("txtRangeX1c");
            cbxTriggerSource.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerSourcec");
            cbxTriggerEdge.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerEdgec");
            rbSingleTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbSingleTriggerc"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbAutoTriggerc"));
            chKFFT.IsChecked = Convert.ToBoolean(ReadRegistry.Read("chKFFTc"));
            txTriggerLevel.tb.Text = ReadRegistry.Read("txTriggerLevelc");
            txtSetPositionTrigger.tb.Text = ReadRegistry.Read("txtSetPositionTriggerc");
            // Runs the OK handlers for channels whose restored index is the last list entry,
            // exactly as in the other slots.
            if (cbxChan1.SelectedIndex == (cbxChan1.Items.Count - 1))
                btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == (cbxChan2.Items.Count - 1))
                btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == (cbxChan3.Items.Count - 1))
                btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == (cbxChan4.Items.Count - 1))
                btOK4_Click(null, null);
        }
        /// <summary>
        /// Restores slot D, reading the "d" key names that WriteConfigD writes, so this is the slot
        /// the shown writer fills.
        /// </summary>
        private void ReadConfigD()
        {
            global::Utility.ModifyRegistry.ModifyRegistry ReadRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            ReadRegistry.SubKey += "\\Setup";  //Attention: "\\Setup" need to be read
            // The key names match WriteConfigD one to one; a mismatch would silently read a
            // different or missing value.
            ckShow1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow1d"));
            ckShow2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow2d"));
            ckShow3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow3d"));
            ckShow4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckShow4d"));
            cbxCol1.SelectedIndex = ReadRegistry.ReadInt32("cbxCol1d");
            cbxCol2.SelectedIndex = ReadRegistry.ReadInt32("cbxCol2d");
            cbxCol3.SelectedIndex = ReadRegistry.ReadInt32("cbxCol3d");
            cbxCol4.SelectedIndex = ReadRegistry.ReadInt32("cbxCol4d");
            cbxChan1.SelectedIndex = ReadRegistry.ReadInt32("cbxChan1d");
            cbxChan2.SelectedIndex = ReadRegistry.ReadInt32("cbxChan2d");
            cbxChan3.SelectedIndex = ReadRegistry.ReadInt32("cbxChan3d");
            cbxChan4.SelectedIndex = ReadRegistry.ReadInt32("cbxChan4d");
            cbxCiA402Mon1.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon1d");
            cbxCiA402Mon2.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon2d");
            cbxCiA402Mon3.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon3d");
            cbxCiA402Mon4.SelectedIndex = ReadRegistry.ReadInt32("cbxCiA402Mon4d");
            ckAutoPlot1.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot1d"));
            ckAutoPlot2.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot2d"));
            ckAutoPlot3.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot3d"));
            ckAutoPlot4.IsChecked = Convert.ToBoolean(ReadRegistry.Read("ckAutoPlot4d"));
            txtRangeYmax1.tb.Text = ReadRegistry.Read("txtRangeYmax1d");
            txtRangeYmax2.tb.Text = ReadRegistry.Read("txtRangeYmax2d");
            txtRangeYmax3.tb.Text = ReadRegistry.Read("txtRangeYmax3d");
            txtRangeYmax4.tb.Text = ReadRegistry.Read("txtRangeYmax4d");
            txtRangeYmin1.tb.Text = ReadRegistry.Read("txtRangeYmin1d");
            txtRangeYmin2.tb.Text = ReadRegistry.Read("txtRangeYmin2d");
            txtRangeYmin3.tb.Text = ReadRegistry.Read("txtRangeYmin3d");
            txtRangeYmin4.tb.Text = ReadRegistry.Read("txtRangeYmin4d");
            cbxSelectTrigCont.SelectedIndex = ReadRegistry.ReadInt32("cbxSelectTrigContd");
            cbxSamplingTime.SelectedIndex = ReadRegistry.ReadInt32("cbxSamplingTimed");
            txtRangeX1.tb.Text = ReadRegistry.Read("txtRangeX1d");
            cbxTriggerSource.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerSourced");
            cbxTriggerEdge.SelectedIndex = ReadRegistry.ReadInt32("cbxTriggerEdged");
            rbSingleTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbSingleTriggerd"));
            rbAutoTrigger.IsChecked = Convert.ToBoolean(ReadRegistry.Read("rbAutoTriggerd"));
            chKFFT.IsChecked = Convert.ToBoolean(ReadRegistry.Read("chKFFTd"));
            txTriggerLevel.tb.Text = ReadRegistry.Read("txTriggerLeveld");
            txtSetPositionTrigger.tb.Text = ReadRegistry.Read("txtSetPositionTriggerd");
            // The channel-based OK handler calls come last, after every control of slot D has been
            // set.
            if (cbxChan1.SelectedIndex == (cbxChan1.Items.Count - 1))
                btOK1_Click(null, null);
            if (cbxChan2.SelectedIndex == (cbxChan2.Items.Count - 1))
                btOK2_Click(null, null);
            if (cbxChan3.SelectedIndex == (cbxChan3.Items.Count - 1))
                btOK3_Click(null, null);
            if (cbxChan4.SelectedIndex == (cbxChan4.Items.Count - 1))
                btOK4_Click(null, null);
        }
        /// <summary>
        /// Applies fixed defaults: traces 1 and 2 shown, 3 and 4 hidden, auto-plot on for all, Y
        /// range -100 to 100, X range 250, sampling index 15, single trigger, FFT off, trigger
        /// level 0.5 and position 50. Nothing is written back, so the next ReadSciConfig for the
        /// same slot probes storage again.
        /// </summary>
        private void SetConfigDef()
        {
            global::Utility.ModifyRegistry.ModifyRegistry ReadRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            ReadRegistry.SubKey += "\\Setup";  //Attention: "\\Setup" need to be read
            // Only the first two traces are shown by default.
            ckShow1.IsChecked = true;
            ckShow2.IsChecked = true;
            ckShow3.IsChecked = false;
            ckShow4.IsChecked = false;
            // Colour indexes 0, 1, 6 and 7 assume each colour list has at least eight entries.
            cbxCol1.SelectedIndex = 0;
            cbxCol2.SelectedIndex = 1;
            cbxCol3.SelectedIndex = 6;
            cbxCol4.SelectedIndex = 7;
            // Channel indexes 1 and 4 for traces 1 and 2 assume at least five channel entries. No
            // OK handler runs here, unlike in the slot readers.
            cbxChan1.SelectedIndex = 1;
            cbxChan2.SelectedIndex = 4;
            cbxChan3.SelectedIndex = 0;
            cbxChan4.SelectedIndex = 0;
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
            // Default Y limits are symmetric, from -100 up to 100, for all four traces.
            txtRangeYmax1.tb.Text = "100";
            txtRangeYmax2.tb.Text = "100";
            txtRangeYmax3.tb.Text = "100";
            txtRangeYmax4.tb.Text = "100";
            txtRangeYmin1.tb.Text = "-100";
            txtRangeYmin2.tb.Text = "-100";
            txtRangeYmin3.tb.Text = "-100";
            txtRangeYmin4.tb.Text = "-100";
            cbxSelectTrigCont.SelectedIndex = 0;
            // Index 15 assumes the sampling-time list has at least sixteen entries; ReadSciConfig
            // then calls CalcuateTimeSpan with this value.
            cbxSamplingTime.SelectedIndex = 15;
            txtRangeX1.tb.Text = "250";
            cbxTriggerSource.SelectedIndex = 0;
            cbxTriggerEdge.SelectedIndex = 0;
            // Single trigger is set to true before auto is set to false, so single ends up chosen.
            rbSingleTrigger.IsChecked = true;
            rbAutoTrigger.IsChecked = false;
            chKFFT.IsChecked = false;
            // Trigger level and trigger position are set as text, like the other range boxes.
            txTriggerLevel.tb.Text = "0.5";
            txtSetPositionTrigger.tb.Text = "50";
        }
        /// <summary>
        /// Reacts to a new config choice: stops the function log now and queues ReadSciConfig
        /// instead of calling it directly.
        /// </summary>
        private void cbConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Logging is stopped before any control is rewritten, so it does not run against a
            // half-restored configuration.
            this.StopFunctionLog();
            // BeginInvoke returns at once; ReadSciConfig runs later on the UI thread, after this
            // handler and the selection change have finished, and then reads
            // cbConfigSelect.SelectedIndex.
            Dispatcher.BeginInvoke(new Action(this.ReadSciConfig));
        }
    }
}
