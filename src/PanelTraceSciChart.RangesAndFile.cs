/*
 * Handles the trace panel's X range and sampling-time settings, its trigger inputs, the
 * per-channel Y ranges, loading of saved .ph trace files and the two-point cursor readouts.
 * _xRangePlot and NUMBUFFERFFT hold the X range; Reload_SamplingTime and the step buttons set
 * them, and the step buttons and the range box then call CalcuateTimeSpan. Channels 1 to 4 each
 * have their own plot, Plot[0] to Plot[3], plus one Y axis in the combined Plot[4], and every Y
 * range change updates both. bIsCfgChConfigured marks which channel slots hold data. The file
 * loader sets it, and the loader and the measurement methods both use it to map entries to slots
 * in ascending order. nClickScope chooses which cursor point is written, and the reset methods set
 * it back to 0.
 */
#region "Imports"
using System;

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.Globalization;


using ZonaTools.XPlorerBar;

using Abt.Controls.SciChart;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Model.DataSeries;
using System.Windows.Controls.Primitives;

using Microsoft.Win32;


#endregion

namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        #region "Method"

        #region "Control events"

        /// <summary>
        /// Reload_SamplingTime
        /// </summary>
        ///
        private void Reload_SamplingTime()
        {
            // Rebuilds the sampling-time list and the X range for the mode chosen in
            // cbxSelectTrigCont. Only indexes 0 and 1 are handled; any other index leaves
            // everything unchanged.
            string s;
            if(cbxSelectTrigCont.SelectedIndex == 1)
            {
                // In mode 1 the range box is locked and must hold 256, 512 or 1024. Any other
                // text, including an empty box, is replaced by 256 before it is parsed into both
                // _xRangePlot and NUMBUFFERFFT.
                txtRangeX1.IsEnabled = false;
                if(txtRangeX1.tb.Text != "256" && txtRangeX1.tb.Text != "512" && txtRangeX1.tb.Text != "1024")
                {
                    txtRangeX1.tb.Text = "256";
                }
                _xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);
                NUMBUFFERFFT = Convert.ToInt16(txtRangeX1.tb.Text);
                cbxSamplingTime.IsEnabled = true;
                gpBox2.IsEnabled = true;
                // The items are cleared first so that switching modes never stacks a second list
                // on top of the first.
                cbxSamplingTime.Items.Clear();
                // The first three entries are fractions of nCycle. With nCycle 8 they read 0.125,
                // 0.250 and 0.500 ms, because in that case the third entry uses 4/nCycle instead
                // of 3/nCycle.
                s = String.Format("{0:0.000} ms", 1d / nCycle);
                cbxSamplingTime.Items.Add(s);
                s = String.Format("{0:0.000} ms", 2d / nCycle);
                cbxSamplingTime.Items.Add(s);
                s = nCycle == 8 ? String.Format("{0:0.000} ms", 4d / nCycle) : String.Format("{0:0.000} ms", 3d / nCycle);
                cbxSamplingTime.Items.Add(s);
                // Whole milliseconds from 1 through 32 follow, so the list has 35 entries and
                // entry 3 is 1 ms. btOpen_Click relies on this layout when it maps a file's period
                // back to an index.
                for (var i = 1; i < 33; i++)
                {
                    s = String.Format("{0:0.000} ms", i);
                    cbxSamplingTime.Items.Add(s);
                }
                
                // Index 4 is the "2.000 ms" entry, which matches the 0.002 factor below: 256
                // points give a time span of 0.512.
                cbxSamplingTime.SelectedIndex = 4;
                txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.002));
            }
            
            if (cbxSelectTrigCont.SelectedIndex == 0)
            {
                txtRangeX1.IsEnabled = true;
                // bInitStart forces the default of 250 points; otherwise the current text is kept
                // and parsed into _xRangePlot.
                if(bInitStart == true) txtRangeX1.tb.Text = "250";
                _xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);
                cbxSamplingTime.IsEnabled = true;
                gpBox2.IsEnabled = false;
                cbxSamplingTime.Items.Clear();
                // Mode 0 lists whole milliseconds from 5 through 64, which is 60 entries, so entry
                // n is n+5 ms.
                for (var i = 5; i < 65; i++)
                {
                    s = String.Format("{0:0.000} ms", i);
                    cbxSamplingTime.Items.Add(s);
                }
                // Index 15 is the "20.000 ms" entry, the same step as the 0.02 factor below: 250
                // points give a time span of 5.
                cbxSamplingTime.SelectedIndex = 15;
                txtTimeSpanX1.Text = Convert.ToString(Convert.ToDouble(_xRangePlot * 0.02));
            }
        }
        /// <summary>
        /// cbxTriggerSource_SelectionChanged
        /// </summary>
        ///
        private void cbxTriggerSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The item's Value, not its position, decides the state. Value 255 disables the edge,
            // level and trigger position inputs, and values from 100 through 199 pin the level at
            // "0.5" and make it read-only.
            ComboboxItem itm = (ComboboxItem)cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex];
            if (itm.Value == 255)
            {
                cbxTriggerEdge.IsEnabled = false;
                txTriggerLevel.IsEnabled = false;
                txtSetPositionTrigger.IsEnabled = false;
            }
            else
            {
                cbxTriggerEdge.IsEnabled = true;
                txTriggerLevel.IsEnabled = true;
                txtSetPositionTrigger.IsEnabled = true;
                // Both branches set IsReadOnly explicitly, because an earlier selection in the 100
                // to 199 band may have left the level box read-only.
                if (itm.Value >= 100 && itm.Value < 200)
                {
                    txTriggerLevel.tb.Text = "0.5";
                    txTriggerLevel.tb.IsReadOnly = true;
                }
                else
                {
                    txTriggerLevel.tb.IsReadOnly = false;
                }
            }
        }
        /// <summary>
        /// cbxTriggerEdge_SelectionChanged
        /// </summary>
        ///
        private void cbxTriggerEdge_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // The edge handler reapplies the level rule using the trigger source's current item.
            // The level therefore stays pinned to "0.5" whenever that source is in the 100 to 199
            // band, whichever edge is chosen.
            ComboboxItem itm = (ComboboxItem)cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex];
            if (itm.Value >= 100 && itm.Value < 200)
            {
                txTriggerLevel.tb.Text = "0.5";
                txTriggerLevel.tb.IsReadOnly = true;
            }
            else
            {
                txTriggerLevel.tb.IsReadOnly = false;
            }
        }
        /// <summary>
        /// txTriggerLevel_KeyDown
        /// </summary>
        ///
        private void txTriggerLevel_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is acted on; when IsChanged reports false, the level text falls back to
            // "0.0".
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (!txTriggerLevel.IsChanged())
                {
                    txTriggerLevel.tb.Text = "0.0";
                }
            }
        }
        /// <summary>
        /// txtRangeX1_KeyDown
        /// </summary>
        ///
        private void txtRangeX1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // When IsChanged reports false, the range stays as it was and a message is shown
                // in the language named by ParserFile.Culture. ko-KR and zh-CN have their own
                // text, and every other culture gets English.
                if(!txtRangeX1.IsChanged())
                {
                    switch(ParserFile.Culture)
                    {
                        case "ko-KR":
                            System.Windows.MessageBox.Show("데이터 타입 확인하십시오!");
                            break;
                        case "zh-CN":
                            System.Windows.MessageBox.Show("请确认数据类型.!");
                            break;
                        case "en-US":
                        default:
                            System.Windows.MessageBox.Show("Please check a data type!");
                            break;
                    }
                }
                else 
                {
                    // An accepted entry updates only _xRangePlot and leaves NUMBUFFERFFT alone.
                    // This fits mode 1, where this box is disabled and the step buttons set both
                    // values.
                    _xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);
                    CalcuateTimeSpan();
                }
                
            }
        }
        /// <summary>
        /// ckAutoPlot1_Checked
        /// </summary>
        ///
        private void ckAutoPlot1_Checked(object sender, RoutedEventArgs e)
        {
            // Plot[4] has one Y axis per channel, so channel 1's auto-range is set on its own plot
            // and on axis 0 of Plot[4].
            Plot[0].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[0].AutoRange = AutoRange.Always;
        }
        /// <summary>
        /// ckAutoPlot1_Unchecked
        /// </summary>
        ///
        private void ckAutoPlot1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking freezes both axes of the channel's own plot but only the Y axis of
            // Plot[4]. It then applies whatever limits the two text boxes hold.
            Plot[0].XAxes[0].AutoRange = AutoRange.Never;
            Plot[0].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[0].AutoRange = AutoRange.Never;
            UpdateYRangePlot1();
        }
        /// <summary>
        /// UpdateYRangePlot1
        /// </summary>
        ///
        private void UpdateYRangePlot1()
        {
            double outputYMin;
            double outputYMax;
            // Both boxes must parse before anything changes; if either one fails, the axes keep
            // their current range.
            bool canConvertMin = double.TryParse(txtRangeYmin1.tb.Text, out outputYMin);
            bool canConvertMax = double.TryParse(txtRangeYmax1.tb.Text, out outputYMax);
            if (!canConvertMin || !canConvertMax)
                return;

            if (Convert.ToDouble(txtRangeYmin1.tb.Text) < Convert.ToDouble(txtRangeYmax1.tb.Text))
            {
                Plot[0].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin1.tb.Text), Convert.ToDouble(txtRangeYmax1.tb.Text));
                Plot[4].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin1.tb.Text), Convert.ToDouble(txtRangeYmax1.tb.Text));
            }
        }
        /// <summary>
        /// txtRangeYmax1_KeyDown
        /// </summary>
        ///
        private void txtRangeYmax1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return applies the new limit when IsChanged reports true. Otherwise the box
                // reverts to sTextConfirmed, so a rejected edit does not stay visible next to an
                // axis that ignored it.
                if (txtRangeYmax1.IsChanged())
                {
                    UpdateYRangePlot1();
                }
                else
                {
                    txtRangeYmax1.tb.Text = txtRangeYmax1.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// txtRangeYmin1_KeyDown
        /// </summary>
        ///
        private void txtRangeYmin1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Same accept-or-revert rule as the max box. Either box can trigger the update,
                // because UpdateYRangePlot1 rereads both.
                if (txtRangeYmin1.IsChanged())
                {
                    UpdateYRangePlot1();
                }
                else
                {
                    txtRangeYmin1.tb.Text = txtRangeYmin1.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// ckAutoPlot2_Checked
        /// </summary>
        ///
        private void ckAutoPlot2_Checked(object sender, RoutedEventArgs e)
        {
            // Channel 2 maps to Plot[1] and to axis 1 of Plot[4].
            Plot[1].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[1].AutoRange = AutoRange.Always;
        }
        /// <summary>
        /// ckAutoPlot2_Unchecked
        /// </summary>
        ///
        private void ckAutoPlot2_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same freeze-then-apply order as channel 1, using the channel 2 limit boxes.
            Plot[1].XAxes[0].AutoRange = AutoRange.Never;
            Plot[1].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[1].AutoRange = AutoRange.Never;
            UpdateYRangePlot2();
        }
        /// <summary>
        /// UpdateYRangePlot2
        /// </summary>
        ///
        private void UpdateYRangePlot2()
        {
            double outputYMin;
            double outputYMax;
            bool canConvertMin = double.TryParse(txtRangeYmin2.tb.Text, out outputYMin);
            bool canConvertMax = double.TryParse(txtRangeYmax2.tb.Text, out outputYMax);
            if (!canConvertMin || !canConvertMax)
                return;

            // Same strict min-below-max rule as channel 1; an unparsable box returns above without
            // touching either axis.
            if (Convert.ToDouble(txtRangeYmin2.tb.Text) < Convert.ToDouble(txtRangeYmax2.tb.Text))
            {
                Plot[1].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin2.tb.Text), Convert.ToDouble(txtRangeYmax2.tb.Text));
                Plot[4].YAxes[1].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin2.tb.Text), Convert.ToDouble(txtRangeYmax2.tb.Text));
            }
        }
        /// <summary>
        /// txtRangeYmin2_KeyDown
        /// </summary>
        ///
        private void txtRangeYmin2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Accepts the limit, or restores sTextConfirmed when IsChanged reports false.
                if (txtRangeYmin2.IsChanged())
                {
                    UpdateYRangePlot2();
                }
                else
                {
                    txtRangeYmin2.tb.Text = txtRangeYmin2.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// txtRangeYmax2_KeyDown
        /// </summary>
        ///
        private void txtRangeYmax2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax2.IsChanged())
                {
                    UpdateYRangePlot2();
                }
                else
                {
                    txtRangeYmax2.tb.Text = txtRangeYmax2.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// ckAutoPlot3_Checked
        /// </summary>
        ///
        private void ckAutoPlot3_Checked(object sender, RoutedEventArgs e)
        {
            // Channel 3 maps to Plot[2] and to axis 2 of Plot[4].
            Plot[2].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[2].AutoRange = AutoRange.Always;
        }
        /// <summary>
        /// ckAutoPlot3_Unchecked
        /// </summary>
        ///
        private void ckAutoPlot3_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same freeze-then-apply order, using the channel 3 limit boxes.
            Plot[2].XAxes[0].AutoRange = AutoRange.Never;
            Plot[2].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[2].AutoRange = AutoRange.Never;
            UpdateYRangePlot3();
        }
        /// <summary>
        /// UpdateYRangePlot3
        /// </summary>
        ///
        private void UpdateYRangePlot3()
        {
            double outputYMin;
            double outputYMax;
            bool canConvertMin = double.TryParse(txtRangeYmin3.tb.Text, out outputYMin);
            bool canConvertMax = double.TryParse(txtRangeYmax3.tb.Text, out outputYMax);
            if (!canConvertMin || !canConvertMax)
                return;

            // Limits are applied only when they parse and min is strictly below max.
            if (Convert.ToDouble(txtRangeYmin3.tb.Text) < Convert.ToDouble(txtRangeYmax3.tb.Text))
            {
                Plot[2].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin3.tb.Text), Convert.ToDouble(txtRangeYmax3.tb.Text));
                Plot[4].YAxes[2].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin3.tb.Text), Convert.ToDouble(txtRangeYmax3.tb.Text));
            }
        }
        /// <summary>
        /// txtRangeYmin3_KeyDown
        /// </summary>
        ///
        private void txtRangeYmin3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmin3.IsChanged())
                {
                    UpdateYRangePlot3();
                }
                else
                {
                    txtRangeYmin3.tb.Text = txtRangeYmin3.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// txtRangeYmax3_KeyDown
        /// </summary>
        ///
        private void txtRangeYmax3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax3.IsChanged())
                {
                    UpdateYRangePlot3();
                }
                else
                {
                    txtRangeYmax3.tb.Text = txtRangeYmax3.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// ckAutoPlot4_Checked
        /// </summary>
        ///
        private void ckAutoPlot4_Checked(object sender, RoutedEventArgs e)
        {
            // Channel 4 maps to Plot[3] and to axis 3, the last of Plot[4]'s per-channel axes.
            Plot[3].YAxes[0].AutoRange = AutoRange.Always;
            Plot[4].YAxes[3].AutoRange = AutoRange.Always;
        }
        /// <summary>
        /// ckAutoPlot4_Unchecked
        /// </summary>
        ///
        private void ckAutoPlot4_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same freeze-then-apply order, using the channel 4 limit boxes.
            Plot[3].XAxes[0].AutoRange = AutoRange.Never;
            Plot[3].YAxes[0].AutoRange = AutoRange.Never;
            Plot[4].YAxes[3].AutoRange = AutoRange.Never;
            UpdateYRangePlot4();
        }
        /// <summary>
        /// UpdateYRangePlot4
        /// </summary>
        ///
        private void UpdateYRangePlot4()
        {
            double outputYMin;
            double outputYMax;
            bool canConvertMin = double.TryParse(txtRangeYmin4.tb.Text, out outputYMin);
            bool canConvertMax = double.TryParse(txtRangeYmax4.tb.Text, out outputYMax);
            if (!canConvertMin || !canConvertMax)
                return;

            // Limits are applied only when they parse and min is strictly below max.
            if (Convert.ToDouble(txtRangeYmin4.tb.Text) < Convert.ToDouble(txtRangeYmax4.tb.Text))
            {
                Plot[3].YAxes[0].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin4.tb.Text), Convert.ToDouble(txtRangeYmax4.tb.Text));                
                Plot[4].YAxes[3].VisibleRange = new DoubleRange(Convert.ToDouble(txtRangeYmin4.tb.Text), Convert.ToDouble(txtRangeYmax4.tb.Text));
            }
        }
        /// <summary>
        /// txtRangeYmin4_KeyDown
        /// </summary>
        ///
        private void txtRangeYmin4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmin4.IsChanged())
                {
                    UpdateYRangePlot4();
                }
                else
                {
                    txtRangeYmin4.tb.Text = txtRangeYmin4.sTextConfirmed;
                }
            }
        }
        /// <summary>
        /// txtRangeYmax4_KeyDown
        /// </summary>
        ///
        private void txtRangeYmax4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtRangeYmax4.IsChanged())
                {
                    UpdateYRangePlot4();
                }
                else
                {
                    txtRangeYmax4.tb.Text = txtRangeYmax4.sTextConfirmed;
                }
            }
        }

        private void txtSetPositionTrigger_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // An unchanged entry resets the trigger position to 50. An accepted entry must lie
                // from 0 through 100, so "150" or "-5" also fall back to 50.
                if (!txtSetPositionTrigger.IsChanged())
                {
                    txtSetPositionTrigger.tb.Text = "50";
                }
                else
                {
                    short value;
                    bool canConvert = short.TryParse(txtSetPositionTrigger.tb.Text, out value);
                    if(value < 0 || value > 100) txtSetPositionTrigger.tb.Text = "50";
                }
            }
        }
        /// <summary>
        /// btIncrDeltaXPlot_Click
        /// </summary>
        ///
        private void btIncrDeltaXPlot_Click(object sender, RoutedEventArgs e)
        {
            // Mode 0 grows the range in steps of 100 up to 8000; for example, 7950 becomes 8050
            // and is then clamped to 8000.
            if (cbxSelectTrigCont.SelectedIndex == 0)
            {
                _xRangePlot += 100;
                if (_xRangePlot > 8000) _xRangePlot = 8000;
            }
            else if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                // Mode 1 steps through 256, 512 and 1024 and then stays at 1024; any other current
                // value also lands on 1024. _xRangePlot and NUMBUFFERFFT are stepped separately,
                // so they stay equal only if they were equal before.
                _xRangePlot = _xRangePlot == 256 ? 512 : _xRangePlot == 512 ? 1024 : 1024;
                NUMBUFFERFFT = NUMBUFFERFFT == 256 ? 512 : NUMBUFFERFFT == 512 ? 1024 : 1024; 
            }
            // The text box is rewritten from the stepped value before CalcuateTimeSpan runs, so
            // the box and _xRangePlot show the same range.
            txtRangeX1.tb.Text = Convert.ToString(_xRangePlot);
            CalcuateTimeSpan();
        }
        /// <summary>
        /// btDecDeltaXPlot_Click
        /// </summary>
        /// 
        private void btDecDeltaXPlot_Click(object sender, RoutedEventArgs e)
        {
            if (cbxSelectTrigCont.SelectedIndex == 0)
            {
                // Mode 0 shrinks the range by 100 but never reaches zero: 100 becomes 0 and 50
                // becomes -50, and both results are reset to 100.
                _xRangePlot -= 100;
                if (_xRangePlot <= 0.0) _xRangePlot = 100;
            }
            else if (cbxSelectTrigCont.SelectedIndex == 1)
            {
                // Mode 1 steps down through 1024, 512 and 256 and then stays at 256; any other
                // value lands on 256.
                _xRangePlot = _xRangePlot == 1024 ? 512 : _xRangePlot == 512 ? 256 : 256;
                NUMBUFFERFFT = NUMBUFFERFFT == 1024 ? 512 : NUMBUFFERFFT == 512 ? 256 : 256;
            }
            txtRangeX1.tb.Text = Convert.ToString(_xRangePlot);

            CalcuateTimeSpan();
        }
        /// <summary>
        /// btOpenGainWindow_Click
        /// </summary>
        ///
        private void btOpenGainWindow_Click(object sender, RoutedEventArgs e)
        {
            // The gain window request is forwarded with the original sender and arguments. The
            // null check skips the call when nothing has subscribed.
            if (evtOpenGainWindow != null)
                evtOpenGainWindow.Invoke(sender, e);
        }
        #endregion

        #region "Save file"
        /// <summary>
        /// btOpen_Click
        /// </summary>
        /// 
        private void btOpen_Click(object sender, RoutedEventArgs e)
        {
            // Loads a .ph trace file. Its first line names the channels, and each following line
            // holds one sample per configured channel.
            System.Windows.Forms.OpenFileDialog openFileDialog0 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog0.Filter = "ph|*.ph";
            openFileDialog0.Title = "Open saved image data";
            string cbLine = " ";
            Int32 nLines = 0;
            // StopFunctionLog runs before the lock is taken. The dialog and the whole load then
            // run inside the lock on lockObj, so any other code that locks the same object waits
            // until the file has been read.
            StopFunctionLog();
            lock (lockObj)
            {
                try
                {
                    openFileDialog0.ShowDialog(); 
                    // A cancelled dialog leaves FileName empty, so nothing is cleared or loaded.
                    if (openFileDialog0.FileName != "")
                    {
                        TextReader tr = new StreamReader(openFileDialog0.FileName);

                        ///////// Clear data
                        for (int i = 0; i < bIsCfgChConfigured.Length; i++)
                        {
                            // Every slot is reset before the header is read, so channels missing
                            // from the new file keep no old data. An empty file returns at the
                            // null check below with the panel already blank.
                            bIsCfgChConfigured[i] = false;
                            _dataSeries[i].Clear();
                            _dataSeriesFFT[i].Clear();
                            Plot[i].ChartTitle = "";
                            HidePlot(i);
                        }
                        ckShow1.IsChecked = ckShow2.IsChecked = ckShow3.IsChecked = ckShow4.IsChecked = (false);
                        cbLine = tr.ReadLine();
                        if (cbLine == null)
                        {
                            tr.Close();
                            return;
                        }
                        // The mode is reset to 0 first; it switches to 1 further down only when
                        // the sample count is 256, 512 or 1024.
                        cbxSelectTrigCont.SelectedIndex = 0;
                        // The header is split on ';' into "CHn:title" pairs. Each pair marks slot
                        // n-1 as configured, sets its plot title, shows the plot and checks its
                        // show box.
                        string[] setting = cbLine.Split(';');
                        for (int i = 0; i < setting.Length; i++)
                        {
                            string[] temp = setting[i].Split(':');
                            if(temp.Length > 0)
                            {
                                if (temp[0].Contains("CH1"))
                                {
                                    bIsCfgChConfigured[0] = true;
                                    Plot[0].ChartTitle = temp[1];
                                    ShowPlot(0);
                                    ckShow1.IsChecked = true;
                                    // Every channel combo item whose text appears in the title is
                                    // tested, and the loop does not stop at the first match. When
                                    // several items match, the last one stays selected.
                                    for (int cbi = 0; cbi < cbxChan1.Items.Count; cbi++)
                                    {
                                        if (temp[1].Contains(cbxChan1.Items[cbi].ToString()))
                                        {
                                            cbxChan1.SelectedIndex = cbi;
                                        }
                                    }
                                }
                                else if (temp[0].Contains("CH2"))
                                {
                                    bIsCfgChConfigured[1] = true;
                                    Plot[1].ChartTitle = temp[1];
                                    ShowPlot(1);
                                    ckShow2.IsChecked = true;
                                    for (int cbi = 0; cbi < cbxChan2.Items.Count; cbi++)
                                    {
                                        if (temp[1].Contains(cbxChan2.Items[cbi].ToString()))
                                        {
                                            cbxChan2.SelectedIndex = cbi;
                                        }
                                    }
                                }
                                else if (temp[0].Contains("CH3"))
                                {
                                    bIsCfgChConfigured[2] = true;
                                    Plot[2].ChartTitle = temp[1];
                                    ShowPlot(2);
                                    ckShow3.IsChecked = true;
                                    for (int cbi = 0; cbi < cbxChan3.Items.Count; cbi++)
                                    {
                                        if (temp[1].Contains(cbxChan3.Items[cbi].ToString()))
                                        {
                                            cbxChan3.SelectedIndex = cbi;
                                        }
                                    }
                                }
                                else if (temp[0].Contains("CH4"))
                                {
                                    bIsCfgChConfigured[3] = true;
                                    Plot[3].ChartTitle = temp[1];
                                    ShowPlot(3);
                                    ckShow4.IsChecked = true;
                                    for (int cbi = 0; cbi < cbxChan4.Items.Count; cbi++)
                                    {
                                        if (temp[1].Contains(cbxChan4.Items[cbi].ToString()))
                                        {
                                            cbxChan4.SelectedIndex = cbi;
                                        }
                                    }
                                }
                            }
                        }
                        // Data lines hold ';'-separated "x y" pairs, one per configured channel,
                        // in ascending channel order.
                        cbLine = tr.ReadLine();
                        int indexCfgCh = 0;
                        int count = 0;
                        while (cbLine != null)
                        {
                            string[] dataTemp = cbLine.Split(';');
                            indexCfgCh = 0;
                            // Each pair goes to the next configured slot after the previous one.
                            // With CH1 and CH3 configured, "0 1.2;0 3.4" puts (0, 1.2) into slot 0
                            // and (0, 3.4) into slot 2. A pair beyond the last configured channel
                            // finds no slot and is dropped.
                            for (int i = 0; i < dataTemp.Length; i++)
                            {
                                string[] result = dataTemp[i].Split(' ');
                                for (count = indexCfgCh; count < bIsCfgChConfigured.Length; count++)
                                {
                                    if (bIsCfgChConfigured[count])
                                    {
                                        _dataSeries[count].Append(Convert.ToDouble(result[0]), Convert.ToDouble(result[1]));
                                        // The same points fill the FFT series, so both views start
                                        // from identical data.
                                        _dataSeriesFFT[count].Append(Convert.ToDouble(result[0]), Convert.ToDouble(result[1]));
                                        break;
                                    }
                                }
                                indexCfgCh = count + 1;
                            }
                            cbLine = tr.ReadLine();
                            nLines++;
                        }
                        // Sample period is the X step between the first two points of channel slot
                        // 0. A file whose first configured channel is not CH1 leaves slot 0 empty,
                        // and a file with fewer than two samples has no second point, so the load
                        // ends there without a period. FreqFFTRes is 1 / (period * count); for
                        // example 0.00025 s and 1024 points give about 3.906.
                        if (_dataSeries[0].Count < 2)
                        {
                            tr.Close();
                            RefreshStopPlot(true);
                            return;
                        }
                        baseTime = _dataSeries[0].XValues[1] - _dataSeries[0].XValues[0];
                        FreqFFTRes = 1 / baseTime / _dataSeries[0].Count;
                        // If slot 0 holds 256, 512 or 1024 points, the loader switches to mode 1
                        // and sets NUMBUFFERFFT and the range box to that count. Any other count
                        // stays in mode 0.
                        if (_dataSeries[0].XValues.Count == 256 ||
                            _dataSeries[0].XValues.Count == 512 ||
                            _dataSeries[0].XValues.Count == 1024)
                        {
                            cbxSelectTrigCont.SelectedIndex = 1;
                            NUMBUFFERFFT = _dataSeries[0].XValues.Count;
                            txtRangeX1.tb.Text = Convert.ToString(NUMBUFFERFFT);
                            if(baseTime < 0.001) 
                            {
                                // Periods below 1 ms map to the three fractional entries by exact
                                // comparison: 0.000125 picks index 0, 0.00025 picks index 1, and
                                // any other value picks index 2.
                                cbxSamplingTime.SelectedIndex = baseTime == 0.000125 ? 0 : baseTime == 0.00025 ? 1 : 2;
                            }
                            else
                            {
                                // FFT list entries from index 3 onward are 1 ms, 2 ms, and so on.
                                // So a 1 ms period gives (int)(0.001/0.001)+2 = 3. The division is
                                // rounded so a result just under a whole number still maps to it.
                                cbxSamplingTime.SelectedIndex = (int)Math.Round(baseTime / 0.001) + 2;
                            }
                        }
                        else
                        {
                            // The mode 0 list starts at 5 ms, so a 20 ms period gives Round(20) -
                            // 5 = 15, which is the "20.000 ms" entry.
                            cbxSelectTrigCont.SelectedIndex = 0;
                            cbxSamplingTime.SelectedIndex = (int)Math.Round(baseTime / 0.001) - 5;
                        }
                        // The reader is closed and the plots are refreshed only after the mode and
                        // sampling index have been set.
                        tr.Close();
                        RefreshStopPlot(true);
                    }
                    
                }
                catch (IOException ex)
                {
                    // Only IO and format errors are caught and shown as a message. The series keep
                    // any points appended before the error, and the plots are not refreshed.
                    System.Windows.MessageBox.Show(ex.ToString());
                }
                catch (FormatException ex)
                {
                    System.Windows.MessageBox.Show(ex.ToString());
                }
            }
        }
        /// <summary>
        /// CalDistanceScope
        /// </summary>
        ///
        private void CalDistanceScope()
        {
            // Only configured channels are measured, and only when both X points hold numbers. The
            // reset methods write "###.###", which the "##" prefix test catches.
            for(int i = 0; i < bIsCfgChConfigured.Length; i++)
            {
                if (bIsCfgChConfigured[i])
                {
                    if (!pViewModel.X1Measure[i].StartsWith("##") && !pViewModel.X2Measure[i].StartsWith("##"))
                    {
                        // Each delta is the second point minus the first, parsed with the
                        // invariant culture and shown to four decimals. For example, X1 "0.0100"
                        // and X2 "0.0350" give "0.0250".
                        string temp = String.Format("{0:0.0000}",
                        (Convert.ToDouble(pViewModel.X2Measure[i], CultureInfo.InvariantCulture) - Convert.ToDouble(pViewModel.X1Measure[i], CultureInfo.InvariantCulture)));
                        pViewModel.SetDeltaX(temp, i);
                        temp = String.Format("{0:0.0000}",
                        (Convert.ToDouble(pViewModel.Y2Measure[i], CultureInfo.InvariantCulture) - Convert.ToDouble(pViewModel.Y1Measure[i], CultureInfo.InvariantCulture)));
                        pViewModel.SetDeltaY(temp, i);
                    }
                }
            }
        }
        /// <summary>
        /// ResDistanceScopeMulti
        /// </summary>
        /// 
        private void ResDistanceScopeMulti()
        {
            // All six readouts of each configured channel go back to the "###.###" placeholder,
            // which CalDistanceScope then skips.
            for (int i = 0; i < bIsCfgChConfigured.Length; i++)
            {
                if (bIsCfgChConfigured[i])
                {
                    pViewModel.SetDeltaX("###.###", i);
                    pViewModel.SetDeltaY("###.###", i);
                    pViewModel.SetX1("###.###", i);
                    pViewModel.SetY1("###.###", i);
                    pViewModel.SetX2("###.###", i);
                    pViewModel.SetY2("###.###", i);
                }
            }
            // Resetting nClickScope makes the next SetDistanceChMulti call write the first point
            // again.
            nClickScope = 0;
        }
        /// <summary>
        /// ResDistanceScopeSingle
        /// </summary>
        /// 
        private void ResDistanceScopeSingle(int nCh)
        {
            // Resets the readouts of one channel. nClickScope returns to 0 even when nCh is not
            // configured, which also decides the next point written for every other channel.
            if (bIsCfgChConfigured[nCh])
            {
                pViewModel.SetDeltaX("###.###", nCh);
                pViewModel.SetDeltaY("###.###", nCh);
                pViewModel.SetX1("###.###", nCh);
                pViewModel.SetY1("###.###", nCh);
                pViewModel.SetX2("###.###", nCh);
                pViewModel.SetY2("###.###", nCh);
            }
            nClickScope = 0;
        }
        /// <summary>
        /// SetDistanceChMulti
        /// </summary>
        /// 
        private void SetDistanceChMulti(CursorModifier CursorPlot)
        {
            int indexCfgCh = 0;
            int count = 0;
            int i = 0;
            // Series info entries are matched to configured channels in ascending order, the same
            // mapping the file loader uses. With slots 1 and 3 configured, entry 0 goes to slot 1
            // and entry 1 goes to slot 3.
            for(i = 0; i < CursorPlot.SeriesData.SeriesInfo.Count; i++)
            {
                for (count = indexCfgCh; count < bIsCfgChConfigured.Length; count++)
                {
                    if (bIsCfgChConfigured[count])
                    {
                        double valueY = CursorPlot.SeriesData.SeriesInfo[i].Value;
                        double valueX = (double)CursorPlot.SeriesData.SeriesInfo[i].XValue;
                        // nClickScope picks the point: 0 fills X1 and Y1, and any other value
                        // fills X2 and Y2. This method never changes nClickScope itself.
                        if (nClickScope == 0)
                        {
                            pViewModel.SetY1(String.Format("{0:0.0000}", valueY), count);
                            pViewModel.SetX1(String.Format("{0:0.0000}", valueX), count);
                        }
                        else
                        {
                            pViewModel.SetY2(String.Format("{0:0.0000}", valueY), count);
                            pViewModel.SetX2(String.Format("{0:0.0000}", valueX), count);
                        }
                        break;
                    }
                }
                // Once count has reached the end of bIsCfgChConfigured, any later entries find no
                // configured slot and are skipped.
                indexCfgCh = count + 1;
            }
        }
        #endregion
        #endregion
    }

}
