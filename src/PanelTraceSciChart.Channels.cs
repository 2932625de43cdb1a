/*
 * Builds the channel setup of a four-channel trace panel and stores it. RefreshDbase fills four
 * monitor-object lists from an object dictionary. Choosing the last entry of a channel list
 * reveals that channel's object picker and OK button. The OK handler writes an "[index:subindex]"
 * tag into the channel entry and into the matching trigger-source entry, and SendMonObjectCFG
 * parses that tag back out of the channel text into a frame that it queues for sending. Other
 * handlers reset the cursor readouts, turn auto-plot back on, and save the panel's controls to the
 * registry in one of several named slots.
 */
using System;
using System.IO.Ports;
using System.Globalization;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Media.Effects;

using System.Linq.Expressions;

using System.Xml.Serialization ;
using Microsoft.Win32;
using System.Management;





using Abt.Controls.SciChart;


using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.ChartModifiers;


using SelsaVan ;

namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Cursor-off handler: it hides both vertical slice lines on each of the four chart
        /// modifiers. The lines are only hidden, not removed, so they can be shown again without
        /// being created anew.
        /// </summary>
        private void cbCursor_Unchecked(object sender, RoutedEventArgs e)
        {
            // SciChartSurface Line Marker
            sliceModifier0.VerticalLines[0].IsHidden = true;
            sliceModifier0.VerticalLines[1].IsHidden = true;

            sliceModifier1.VerticalLines[0].IsHidden = true;
            sliceModifier1.VerticalLines[1].IsHidden = true;

            sliceModifier2.VerticalLines[0].IsHidden = true;
            sliceModifier2.VerticalLines[1].IsHidden = true;
            
            sliceModifier3.VerticalLines[0].IsHidden = true;
            sliceModifier3.VerticalLines[1].IsHidden = true;

            // Each channel's seven readouts (two points, their differences and the frequency)
            // return to the "#.###" placeholder, so no stale measurement stays visible while the
            // cursors are off.
            ch1_x1.Text = ch1_y1.Text = ch1_x2.Text = ch1_y2.Text = ch1_dx.Text = ch1_dy.Text = ch1_freq.Text = "#.###" ;
            ch2_x1.Text = ch2_y1.Text = ch2_x2.Text = ch2_y2.Text = ch2_dx.Text = ch2_dy.Text = ch2_freq.Text = "#.###";
            ch3_x1.Text = ch3_y1.Text = ch3_x2.Text = ch3_y2.Text = ch3_dx.Text = ch3_dy.Text = ch3_freq.Text = "#.###";
            ch4_x1.Text = ch4_y1.Text = ch4_x2.Text = ch4_y2.Text = ch4_dx.Text = ch4_dy.Text = ch4_freq.Text = "#.###";
            
            // The five cursor-mode controls become usable again once the cursor is off.
            Cur0.IsEnabled = true;
            Cur1.IsEnabled = true;
            Cur2.IsEnabled = true;
            Cur3.IsEnabled = true;
            CurMulti.IsEnabled = true ;
        }

        /// <summary>
        /// A double-click on any plot checks all four auto-plot boxes, whichever plot sent the
        /// event.
        /// </summary>
        private void PlotChx_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;
        }

        public void InitSamplingTime() 
        {
            
        }

        /// <summary>
        /// Fills the four monitor-object combo boxes with identical lists in the same order, so one
        /// selected index means the same object in every channel. Entries that pass the index
        /// filter are added; all others are dropped.
        /// </summary>
        public void RefreshDbase(ObjectIndx[] objList) 
        {
            // The lists are cleared first so that calling this again with a new dictionary
            // replaces the entries rather than appending duplicates.
            cbxCiA402Mon1.Items.Clear();
            cbxCiA402Mon2.Items.Clear();
            cbxCiA402Mon3.Items.Clear();
            cbxCiA402Mon4.Items.Clear();

            for (int i = 0; i < objList.Length; i++)
            {
                // The first character of Index is replaced with '0', and the result is written
                // back into the caller's array. For example, "0x6041" stays "0x6041". The filter
                // below then depends on the second character being 'x'.
                objList[i].Index = "0" + (objList[i].Index.Substring(1));
                // Only indexes beginning 0x6 or 0x26 are kept. Indexes beginning 0x2E are also
                // kept, but only when nDrvFamily is 4.
                if (objList[i].Index.StartsWith("0x6") || 
                    objList[i].Index.StartsWith("0x26") ||
                    
                        ( nDrvFamily == 4 && objList[i].Index.StartsWith("0x2E"))
                    ) 
                {
                    if (objList[i].nSubItems > 0)
                    {
                        // The loop starts at 1, so subObject[0] never appears in the list. An
                        // object with nSubItems equal to 1 therefore adds no entries at all.
                        for (int j = 1; j < objList[i].nSubItems; j++)
                        {
                            // The entry text is "Index:SS (Name)SubName", with SubIdx left-padded
                            // to two characters. For example, "0x6041:01 (Name)Sub". With a
                            // six-character index, the first nine characters are "0x6041:01",
                            // which is the part btOK*_Click copies.
                            cbxCiA402Mon1.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                            cbxCiA402Mon2.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                            cbxCiA402Mon3.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                            cbxCiA402Mon4.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                        }
                    }
                    else
                    {
                        // Objects without sub-objects are listed with sub-index 00, in the form
                        // "Index:00 Name". That keeps the same nine-character "index:sub" prefix
                        // as the entries above.
                        cbxCiA402Mon1.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                        cbxCiA402Mon2.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                        cbxCiA402Mon3.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                        cbxCiA402Mon4.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                    }
                }
            }
        }

        /// <summary>
        /// The object picker and its OK button appear only while the last channel entry is
        /// selected. An empty list also matches, because SelectedIndex -1 equals Count - 1. The
        /// btOK1 handler sets SelectedIndex to -1 and back, so this handler runs twice during that
        /// handler.
        /// </summary>
        private void cbxChan1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan1.SelectedIndex == cbxChan1.Items.Count - 1)
            {
                cbxCiA402Mon1.Visibility = Visibility.Visible;
                btOK1.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the controls' layout space, so the panel does
                // not reflow when the picker toggles.
                cbxCiA402Mon1.Visibility = Visibility.Hidden;
                btOK1.Visibility = Visibility.Hidden;
            }
        }

        private void cbxChan2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan2.SelectedIndex == cbxChan2.Items.Count - 1)
            {
                cbxCiA402Mon2.Visibility = Visibility.Visible;
                btOK2.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon2.Visibility = Visibility.Hidden;
                btOK2.Visibility = Visibility.Hidden;
            }
        }

        private void cbxChan3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan3.SelectedIndex == cbxChan3.Items.Count - 1)
            {
                cbxCiA402Mon3.Visibility = Visibility.Visible;
                btOK3.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon3.Visibility = Visibility.Hidden;
                btOK3.Visibility = Visibility.Hidden;
            }
        }

        private void cbxChan4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan4.SelectedIndex == cbxChan4.Items.Count - 1)
            {
                cbxCiA402Mon4.Visibility = Visibility.Visible;
                btOK4.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon4.Visibility = Visibility.Hidden;
                btOK4.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Tags the selected channel entry with the chosen monitor object, then mirrors the new
        /// text into the trigger-source list.
        /// </summary>
        private void btOK1_Click(object sender, RoutedEventArgs e)
        {
            // Without a chosen object there is nothing to tag, so the channel text is left
            // unchanged.
            if (cbxCiA402Mon1.SelectedIndex == -1) return;

            // The new text is the first 16 characters of the channel entry, then "[", the first
            // nine characters of the object entry, and "]". Because only 16 characters are kept,
            // pressing OK again replaces an earlier tag instead of stacking tags. The layout puts
            // the hex digits at offsets 19–22 and the sub-index at 24–25, which are the offsets
            // SendMonObjectCFG parses. Both source strings must be at least as long as the lengths
            // cut from them.
            string tmp = cbxChan1.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon1.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text = tmp;
            // The selection is cleared, the items are refreshed and the old index is restored.
            // This makes the closed combo box redraw the selected entry with its new text.
            int selIdx = cbxChan1.SelectedIndex;
            cbxChan1.SelectedIndex = -1;
            cbxChan1.Items.Refresh();
            cbxChan1.SelectedIndex = selIdx;
            ((ComboboxItem)cbxTriggerSource.Items[cbxChan1.SelectedIndex]).Text = tmp;
            // The line above writes the same text into cbxTriggerSource at this channel's selected
            // index. For channels 2, 3 and 4 the offset is +1, +2 and +3. Refresh makes the
            // trigger list show the change.
            cbxTriggerSource.Items.Refresh();
        }

        /// <summary>
        /// Same steps as btOK1_Click for channel 2. The trigger-source entry is one past the
        /// channel's index, so selected index 5 updates trigger item 6.
        /// </summary>
        private void btOK2_Click(object sender, RoutedEventArgs e)
        {
            if (cbxCiA402Mon2.SelectedIndex == -1) return;

            string tmp = cbxChan2.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon2.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text = tmp;
            int selIdx = cbxChan2.SelectedIndex;
            cbxChan2.SelectedIndex = -1;
            cbxChan2.Items.Refresh();
            cbxChan2.SelectedIndex = selIdx;
            ((ComboboxItem)cbxTriggerSource.Items[cbxChan2.SelectedIndex + 1]).Text = tmp;
            // Refreshes the trigger-source list so the entry changed at selected index + 1 is
            // redrawn.
            cbxTriggerSource.Items.Refresh(); 
        }

        /// <summary>
        /// Same steps as btOK1_Click for channel 3. The trigger-source entry is at the channel's
        /// selected index plus 2.
        /// </summary>
        private void btOK3_Click(object sender, RoutedEventArgs e)
        {
            if (cbxCiA402Mon3.SelectedIndex == -1) return;

            string tmp = cbxChan3.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon3.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text = tmp;
            int selIdx = cbxChan3.SelectedIndex;
            cbxChan3.SelectedIndex = -1;
            cbxChan3.Items.Refresh();
            cbxChan3.SelectedIndex = selIdx;
            ((ComboboxItem)cbxTriggerSource.Items[cbxChan3.SelectedIndex + 2]).Text = tmp;
            cbxTriggerSource.Items.Refresh(); 
        }

        /// <summary>
        /// Same steps as btOK1_Click for channel 4. The trigger-source entry is at the channel's
        /// selected index plus 3.
        /// </summary>
        private void btOK4_Click(object sender, RoutedEventArgs e)
        {
            if (cbxCiA402Mon4.SelectedIndex == -1) return;

            string tmp = cbxChan4.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon4.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text = tmp;
            int selIdx = cbxChan4.SelectedIndex;
            cbxChan4.SelectedIndex = -1;
            cbxChan4.Items.Refresh();
            cbxChan4.SelectedIndex = selIdx;
            ((ComboboxItem)cbxTriggerSource.Items[cbxChan4.SelectedIndex + 3]).Text = tmp;
            cbxTriggerSource.Items.Refresh(); 
        }

        /// <summary>
        /// Builds one frame that holds an index and sub-index pair for each of the four channels
        /// and queues it. A channel that does not qualify contributes 0/0 rather than being left
        /// out, so the frame always carries four pairs.
        /// </summary>
        private void SendMonObjectCFG() 
        {
            FRAMEUSB data = new FRAMEUSB();

            // The command, function and control codes are the same on every call; only the four
            // index pairs differ between frames.
            data.CmdUsb = 2;


            data.monOBJ.FunCode = 104;
            data.monOBJ.Control = 2;

            string tmp;
            // A channel counts only if its selection is among the last four entries and its text
            // is longer than 16 characters. In practice that means it carries the bracket tag
            // added by btOK1_Click.
            if (cbxChan1.SelectedIndex >= cbxChan1.Items.Count - 4 && cbxChan1.SelectedItem.ToString().Length>16)
            {
                // For "…16 chars…[0x6041:01]", offsets 17–18 hold "0x", 19–22 hold "6041", which
                // is parsed as hex to 0x6041, 23 holds ':', and 24–25 hold "01".
                tmp = cbxChan1.SelectedItem.ToString().Substring(19, 4);
                data.monOBJ.Index1 = UInt16.Parse(tmp, NumberStyles.HexNumber);
                tmp = cbxChan1.SelectedItem.ToString().Substring(24, 2);
                // The sub-index is parsed as a decimal number, not hex, so "01" gives 1. Non-digit
                // characters would make byte.Parse throw.
                data.monOBJ.Subindex1 = byte.Parse(tmp);
            }
            else
            {
                // Untagged channels send zero for both the index and the sub-index.
                data.monOBJ.Index1 = 0;
                data.monOBJ.Subindex1 = 0;
            }

            if (cbxChan2.SelectedIndex >= cbxChan2.Items.Count - 4 && cbxChan2.SelectedItem.ToString().Length > 16)
            {
                tmp = cbxChan2.SelectedItem.ToString().Substring(19, 4);
                data.monOBJ.Index2 = UInt16.Parse(tmp, NumberStyles.HexNumber);
                tmp = cbxChan2.SelectedItem.ToString().Substring(24, 2);
                data.monOBJ.Subindex2 = byte.Parse(tmp);
            }
            else
            {
                data.monOBJ.Index2 = 0;
                data.monOBJ.Subindex2 = 0;
            }


            if (cbxChan3.SelectedIndex >= cbxChan3.Items.Count - 4 && cbxChan3.SelectedItem.ToString().Length > 16)
            {
                tmp = cbxChan3.SelectedItem.ToString().Substring(19, 4);
                data.monOBJ.Index3 = UInt16.Parse(tmp, NumberStyles.HexNumber);
                tmp = cbxChan3.SelectedItem.ToString().Substring(24, 2);
                data.monOBJ.Subindex3 = byte.Parse(tmp);
            }
            else
            {
                data.monOBJ.Index3 = 0;
                data.monOBJ.Subindex3 = 0;
            }


            if (cbxChan4.SelectedIndex >= cbxChan4.Items.Count - 4 && cbxChan4.SelectedItem.ToString().Length > 16)
            {
                 tmp = cbxChan4.SelectedItem.ToString().Substring(19, 4);
                 data.monOBJ.Index4 = UInt16.Parse(tmp, NumberStyles.HexNumber);
                 tmp = cbxChan4.SelectedItem.ToString().Substring(24, 2);
                 data.monOBJ.Subindex4 = byte.Parse(tmp);
            }
            else
            {
                data.monOBJ.Index4 = 0;
                data.monOBJ.Subindex4 = 0;
            }

            // The frame is only queued here; sending happens wherever msg.queueSendReq is drained.
            msg.queueSendReq.AddToQueue(data);
        }

        /// <summary>
        /// Saves the panel to the slot chosen in cbConfigSelect, where 0–3 map to A–D, then
        /// confirms in the current UI language. Any other index, including -1 for no selection,
        /// saves nothing and shows nothing.
        /// </summary>
        private void btConfigSave_Click(object sender, RoutedEventArgs e)
        {
            switch (cbConfigSelect.SelectedIndex)
            {
                case 0:
                    WriteConfigA();
                    // "en-US" and any unrecognised culture share the English message. Only "ko-KR"
                    // and "zh-CN" get a translated one.
                    switch (ParserFile.Culture) 
                    {
                        case "en-US":
                        default:
                        MessageBox.Show("Configuration was saved as 'Config A' sucessfully!");
                        break;
                        case "ko-KR":
                        MessageBox.Show("'설정A'에 정상적으로 저장되었습니다!");
                        break;
                        case "zh-CN":
                        MessageBox.Show("'已正常保存在设定A.");
                        break;
                    }
                    break;
                case 1:
                    WriteConfigB();
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            MessageBox.Show("Configuration was saved as 'Config B' sucessfully!");
                            break;
                        case "ko-KR":
                            MessageBox.Show("'설정B'에 정상적으로 저장되었습니다!");
                            break;
                        case "zh-CN":
                            MessageBox.Show("'已正常保存在设定B.");
                            break;
                    }
                    break;
                case 2:
                    WriteConfigC();
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            MessageBox.Show("Configuration was saved as 'Config C' sucessfully!");
                            break;
                        case "ko-KR":
                            MessageBox.Show("'설정C'에 정상적으로 저장되었습니다!");
                            break;
                        case "zh-CN":
                            MessageBox.Show("'已正常保存在设定C.");
                            break;
                    }
                    break;
                case 3:
                    WriteConfigD();
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            MessageBox.Show("Configuration was saved as 'Config D' sucessfully!");
                            break;
                        case "ko-KR":
                            MessageBox.Show("'설정D'에 정상적으로 저장되었습니다!");
                            break;
                        case "zh-CN":
                            MessageBox.Show("'已正常保存在设定D.");
                            break;
                    }
                    break;
            } 
        }

        /// <summary>
        /// Writes every channel, range and trigger setting to the registry under names ending in
        /// "A". Loading code must use exactly these names for slot A.
        /// </summary>
        void WriteConfigA() 
        {
            global::Utility.ModifyRegistry.ModifyRegistry rr = new global::Utility.ModifyRegistry.ModifyRegistry();
            // The "\Setup" suffix is added to a fresh instance each time, so repeated saves do not
            // grow the key path.
            rr.SubKey += "\\Setup";

            // IsChecked is a nullable bool, so what is stored for these four values depends on how
            // Write handles it.
            rr.Write("ckShow1A", ckShow1.IsChecked);
            rr.Write("ckShow2A", ckShow2.IsChecked);
            rr.Write("ckShow3A", ckShow3.IsChecked);
            rr.Write("ckShow4A", ckShow4.IsChecked);

            // Colour, channel and monitor-object settings are stored as selected indexes. They
            // only restore correctly if the lists have the same items in the same order when
            // loaded, for example after RefreshDbase has filled the monitor lists again.
            rr.Write("cbxCol1A", cbxCol1.SelectedIndex);
            rr.Write("cbxCol2A", cbxCol2.SelectedIndex);
            rr.Write("cbxCol3A", cbxCol3.SelectedIndex);
            rr.Write("cbxCol4A", cbxCol4.SelectedIndex);
            rr.Write("cbxChan1A", cbxChan1.SelectedIndex);
            rr.Write("cbxChan2A", cbxChan2.SelectedIndex);
            rr.Write("cbxChan3A", cbxChan3.SelectedIndex);
            rr.Write("cbxChan4A", cbxChan4.SelectedIndex);

            rr.Write("cbxCiA402Mon1A", cbxCiA402Mon1.SelectedIndex);
            rr.Write("cbxCiA402Mon2A", cbxCiA402Mon2.SelectedIndex);
            rr.Write("cbxCiA402Mon3A", cbxCiA402Mon3.SelectedIndex);
            rr.Write("cbxCiA402Mon4A", cbxCiA402Mon4.SelectedIndex);
            
            rr.Write("ckAutoPlot1A", ckAutoPlot1.IsChecked);
            rr.Write("ckAutoPlot2A", ckAutoPlot2.IsChecked);
            rr.Write("ckAutoPlot3A", ckAutoPlot3.IsChecked);
            rr.Write("ckAutoPlot4A", ckAutoPlot4.IsChecked);

            // The range fields are saved as the raw text typed, with no number check, so an
            // invalid entry is stored as it is.
            rr.Write("txtRangeYmax1A", txtRangeYmax1.tb.Text);
            rr.Write("txtRangeYmax2A", txtRangeYmax2.tb.Text);
            rr.Write("txtRangeYmax3A", txtRangeYmax3.tb.Text);
            rr.Write("txtRangeYmax4A", txtRangeYmax4.tb.Text);
            rr.Write("txtRangeYmin1A", txtRangeYmin1.tb.Text);
            rr.Write("txtRangeYmin2A", txtRangeYmin2.tb.Text);
            rr.Write("txtRangeYmin3A", txtRangeYmin3.tb.Text);
            rr.Write("txtRangeYmin4A", txtRangeYmin4.tb.Text);


            // The trigger mode, sampling time and horizontal range are saved under the same "A"
            // suffix as the channel settings.
            rr.Write("cbxSelectTrigContA", cbxSelectTrigCont.SelectedIndex);
            rr.Write("cbxSamplingTimeA", cbxSamplingTime.SelectedIndex);
            rr.Write("txtRangeX1A", txtRangeX1.tb.Text);

            rr.Write("cbxTriggerSourceA", cbxTriggerSource.SelectedIndex);
            rr.Write("cbxTriggerEdgeA", cbxTriggerEdge.SelectedIndex);

            // Both radio-button states are saved, even though the UI lets only one be checked at a
            // time.
            rr.Write("rbSingleTriggerA", rbSingleTrigger.IsChecked);
            rr.Write("rbAutoTriggerA", rbAutoTrigger.IsChecked);
            rr.Write("chKFFTA", chKFFT.IsChecked);

            // The trigger level and position are saved as text, like the range fields above.
            rr.Write("txTriggerLevelA", txTriggerLevel.tb.Text);
            rr.Write("txtSetPositionTriggerA", txtSetPositionTrigger.tb.Text);
        }

        /// <summary>
        /// Same values as WriteConfigA, but the names end in lowercase "b" for slot B.
        /// </summary>
        void WriteConfigB()
        {
            global::Utility.ModifyRegistry.ModifyRegistry rr = new global::Utility.ModifyRegistry.ModifyRegistry();
            rr.SubKey += "\\Setup";

            rr.Write("ckShow1b", ckShow1.IsChecked);
            rr.Write("ckShow2b", ckShow2.IsChecked);
            rr.Write("ckShow3b", ckShow3.IsChecked);
            rr.Write("ckShow4b", ckShow4.IsChecked);

            rr.Write("cbxCol1b", cbxCol1.SelectedIndex);
            rr.Write("cbxCol2b", cbxCol2.SelectedIndex);
            rr.Write("cbxCol3b", cbxCol3.SelectedIndex);
            rr.Write("cbxCol4b", cbxCol4.SelectedIndex);
            rr.Write("cbxChan1b", cbxChan1.SelectedIndex);
            rr.Write("cbxChan2b", cbxChan2.SelectedIndex);
            rr.Write("cbxChan3b", cbxChan3.SelectedIndex);
            rr.Write("cbxChan4b", cbxChan4.SelectedIndex);

            rr.Write("cbxCiA402Mon1b", cbxCiA402Mon1.SelectedIndex);
            rr.Write("cbxCiA402Mon2b", cbxCiA402Mon2.SelectedIndex);
            rr.Write("cbxCiA402Mon3b", cbxCiA402Mon3.SelectedIndex);
            rr.Write("cbxCiA402Mon4b", cbxCiA402Mon4.SelectedIndex);

            rr.Write("ckAutoPlot1b", ckAutoPlot1.IsChecked);
            rr.Write("ckAutoPlot2b", ckAutoPlot2.IsChecked);
            rr.Write("ckAutoPlot3b", ckAutoPlot3.IsChecked);
            rr.Write("ckAutoPlot4b", ckAutoPlot4.IsChecked);

            rr.Write("txtRangeYmax1b", txtRangeYmax1.tb.Text);
            rr.Write("txtRangeYmax2b", txtRangeYmax2.tb.Text);
            rr.Write("txtRangeYmax3b", txtRangeYmax3.tb.Text);
            rr.Write("txtRangeYmax4b", txtRangeYmax4.tb.Text);
            rr.Write("txtRangeYmin1b", txtRangeYmin1.tb.Text);
            rr.Write("txtRangeYmin2b", txtRangeYmin2.tb.Text);
            rr.Write("txtRangeYmin3b", txtRangeYmin3.tb.Text);
            rr.Write("txtRangeYmin4b", txtRangeYmin4.tb.Text);


            rr.Write("cbxSelectTrigContb", cbxSelectTrigCont.SelectedIndex);
            rr.Write("cbxSamplingTimeb", cbxSamplingTime.SelectedIndex);
            rr.Write("txtRangeX1b", txtRangeX1.tb.Text);

            rr.Write("cbxTriggerSourceb", cbxTriggerSource.SelectedIndex);
            rr.Write("cbxTriggerEdgeb", cbxTriggerEdge.SelectedIndex);

            rr.Write("rbSingleTriggerb", rbSingleTrigger.IsChecked);
            rr.Write("rbAutoTriggerb", rbAutoTrigger.IsChecked);
            rr.Write("chKFFTb", chKFFT.IsChecked);
            
            rr.Write("txTriggerLevelb", txTriggerLevel.tb.Text);
            rr.Write("txtSetPositionTriggerb", txtSetPositionTrigger.tb.Text);
        }

        /// <summary>
        /// Same values as WriteConfigA, but the names end in lowercase "c" for slot C.
        /// </summary>
        void WriteConfigC()
        {
            global::Utility.ModifyRegistry.ModifyRegistry rr = new global::Utility.ModifyRegistry.ModifyRegistry();
            rr.SubKey += "\\Setup";

            rr.Write("ckShow1c", ckShow1.IsChecked);
            rr.Write("ckShow2c", ckShow2.IsChecked);
            rr.Write("ckShow3c", ckShow3.IsChecked);
            rr.Write("ckShow4c", ckShow4.IsChecked);

            rr.Write("cbxCol1c", cbxCol1.SelectedIndex);
            rr.Write("cbxCol2c", cbxCol2.SelectedIndex);
            rr.Write("cbxCol3c", cbxCol3.SelectedIndex);
            rr.Write("cbxCol4c", cbxCol4.SelectedIndex);
            rr.Write("cbxChan1c", cbxChan1.SelectedIndex);
            rr.Write("cbxChan2c", cbxChan2.SelectedIndex);
            rr.Write("cbxChan3c", cbxChan3.SelectedIndex);
            rr.Write("cbxChan4c", cbxChan4.SelectedIndex);

            rr.Write("cbxCiA402Mon1c", cbxCiA402Mon1.SelectedIndex);
            rr.Write("cbxCiA402Mon2c", cbxCiA402Mon2.SelectedIndex);
            rr.Write("cbxCiA402Mon3c", cbxCiA402Mon3.SelectedIndex);
            rr.Write("cbxCiA402Mon4c", cbxCiA402Mon4.SelectedIndex);

            rr.Write("ckAutoPlot1c", ckAutoPlot1.IsChecked);
            rr.Write("ckAutoPlot2c", ckAutoPlot2.IsChecked);
            rr.Write("ckAutoPlot3c", ckAutoPlot3.IsChecked);
            rr.Write("ckAutoPlot4c", ckAutoPlot4.IsChecked);

            rr.Write("txtRangeYmax1c", txtRangeYmax1.tb.Text);
            rr.Write("txtRangeYmax2c", txtRangeYmax2.tb.Text);
            rr.Write("txtRangeYmax3c", txtRangeYmax3.tb.Text);
            rr.Write("txtRangeYmax4c", txtRangeYmax4.tb.Text);
            rr.Write("txtRangeYmin1c", txtRangeYmin1.tb.Text);
            rr.Write("txtRangeYmin2c", txtRangeYmin2.tb.Text);
            rr.Write("txtRangeYmin3c", txtRangeYmin3.tb.Text);
            rr.Write("txtRangeYmin4c", txtRangeYmin4.tb.Text);


            rr.Write("cbxSelectTrigContc", cbxSelectTrigCont.SelectedIndex);
            rr.Write("cbxSamplingTimec", cbxSamplingTime.SelectedIndex);
            rr.Write("txtRangeX1c", txtRangeX1.tb.Text);

            rr.Write("cbxTriggerSourcec", cbxTriggerSource.SelectedIndex);
            rr.Write("cbxTriggerEdgec", cbxTriggerEdge.SelectedIndex);

            rr.Write("rbSingleTriggerc", rbSingleTrigger.IsChecked);
            rr.Write("rbAutoTriggerc", rbAutoTrigger.IsChecked);
            rr.Write("chKFFTc", chKFFT.IsChecked);
            
            rr.Write("txTriggerLevelc", txTriggerLevel.tb.Text);
            rr.Write("txtSetPositionTriggerc", txtSetPositionTrigger.tb.Text);
        }
    }
}
