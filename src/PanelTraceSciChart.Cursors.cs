/*
 * Mouse and control handlers for four single-channel plots and one combined plot turn cursor
 * positions into numbers, shown through pViewModel and through per-channel text boxes. Moving the
 * mouse copies the X and Y under the cursor into the actual-value fields. Left clicks alternate,
 * through the shared nClickScope flag, between storing a first point and a second point; the
 * second click calls CalDistanceScope and resets the flag. Right clicks hand the channel to the
 * reset routines. When cbCursor_Checked shows each plot's pair of vertical slice lines, releasing
 * a line writes x, y, their differences and 1/dx into that channel's boxes. The left-click and
 * mouse-move handlers do nothing while bLogStart is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;
using Microsoft.Win32;


using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.ChartModifiers;




namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Zero-based channel indices used for bIsCfgChConfigured, bIsPanelVisible and the channel
        /// argument of pViewModel setters; CH1 pairs with Cur0, sliceModifier0 and PlotCh1, and so
        /// on up to CH4.
        /// </summary>
        private const int CH1 = 0;
        private const int CH2 = 1;
        private const int CH3 = 2;
        private const int CH4 = 3;

        // Distance

        private void SetDistanceChSingle(CursorModifier CursorPlot, int nCh)
        {
            // With no series under the cursor there is nothing to read, and the point slot keeps
            // its previous value.
            if (CursorPlot.SeriesData.SeriesInfo.Count <= 0)
            {
                return;
            }

            // Only the first series entry is used, since a single-channel plot is read for one
            // value per channel.
            double dDataVal = (double)CursorPlot.SeriesData.SeriesInfo[0].Value;
            double dXVal = (double)CursorPlot.SeriesData.SeriesInfo[0].XValue;

            // The values are formatted to four decimals, so 1.23456 is stored as "1.2346".
            if (nClickScope == 0)
            {
                pViewModel.SetY1(string.Format("{0:0.0000}", dDataVal), nCh);
                pViewModel.SetX1(string.Format("{0:0.0000}", dXVal), nCh);
            }
            else
            {
                pViewModel.SetY2(string.Format("{0:0.0000}", dDataVal), nCh);
                pViewModel.SetX2(string.Format("{0:0.0000}", dXVal), nCh);
            }
         }

         /// <summary>
         /// Spreads the combined plot's series entries over the configured channels in order: entry
         /// i goes to the i-th channel whose bIsCfgChConfigured flag is true. For example, flags
         /// [true, false, true, true] and three entries send entries 0, 1 and 2 to channels 0, 2
         /// and 3.
         /// </summary>
         private void ShowActualValues(CursorModifier CursorPlot)
         {
            int nFrom = 0;
            int nTo = 0;

            for (int i = 0; i < CursorPlot.SeriesData.SeriesInfo.Count; ++i)
            {
                // The search for the next configured channel starts just past the channel used by
                // the previous entry, so no channel receives two entries.
                nTo = nFrom;

                for (; nTo < bIsCfgChConfigured.Length; ++nTo)
                {
                    if (bIsCfgChConfigured[nTo] == true)
                    {
                        double dDataVal = (double)CursorPlot.SeriesData.SeriesInfo[i].Value;
                        double dXVal = (double)CursorPlot.SeriesData.SeriesInfo[i].XValue;
                        pViewModel.SetActualValY(string.Format("{0:0.0000}", dDataVal), nTo);
                        pViewModel.SetActualValX(string.Format("{0:0.0000}", dXVal), nTo);
                        break;
                    }
                }

                // If no configured channel was found, nTo equals the array length, and every later
                // entry also finds none and is dropped.
                nFrom = nTo + 1;
            }
        }        

        /// <summary>
        /// Shows the first series value under a single-channel cursor as that channel's current X
        /// and Y; an empty cursor leaves the old text in place.
        /// </summary>
        private void ShowActualValue(CursorModifier CursorPlot, int nCh)
        {
            if (CursorPlot.SeriesData.SeriesInfo.Count <= 0)
            {
                return;
            }

            double dDataVal = (double)CursorPlot.SeriesData.SeriesInfo[0].Value;
            double dXVal = (double)CursorPlot.SeriesData.SeriesInfo[0].XValue;

            pViewModel.SetActualValY(string.Format("{0:0.0000}", dDataVal), nCh);
            pViewModel.SetActualValX(string.Format("{0:0.0000}", dXVal), nCh);
        }

        /// <summary>
        /// Left click on the combined plot takes part in the same two-click cycle as the single
        /// plots, because all of them share nClickScope.
        /// </summary>
        private void PlotMulti_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }

            SetDistanceChMulti(CurMulti); // multi annotation

            // The first click only arms the second one. The second click lets CalDistanceScope use
            // both stored points, then returns to 0 so the next click starts a new pair.
            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }

            // An unconfigured channel stores no point, but the click still advances nClickScope,
            // so the cycle stays in step with the other plots.
            if (bIsCfgChConfigured[CH1])
            {
                SetDistanceChSingle(Cur0, CH1);
            }

            // The toggle runs after SetDistanceChSingle, so the point just stored went into slot 1
            // or slot 2 according to the old flag value.
            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }

            if (bIsCfgChConfigured[CH2])
            {
                SetDistanceChSingle(Cur1, CH2);
            }

            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh3_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }

            if (bIsCfgChConfigured[CH3])
            {
                SetDistanceChSingle(Cur2, CH3);
            }

            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        private void PlotCh4_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }

            if (bIsCfgChConfigured[CH4])
            {
                SetDistanceChSingle(Cur3, CH4);
            }

            if (nClickScope == 0) nClickScope = 1;
            else
            {
                CalDistanceScope();
                nClickScope = 0;
            }
        }

        /// <summary>
        /// The first added item must be a string naming a SourceMode member. The parse ignores
        /// case, and a name that matches no member makes Enum.Parse throw.
        /// </summary>
        private void rolloverModes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            rolloverModifier.SourceMode =
                (SourceMode)Enum.Parse(typeof(SourceMode), (string)e.AddedItems[0], true);
        }

        /// <summary>
        /// Unlike the single plots, the combined plot is not checked against one channel flag here,
        /// because ShowActualValues does its own per-channel lookup.
        /// </summary>
        private void PlotMulti_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }

            ShowActualValues(CurMulti);
        }

        private void PlotCh1_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }
            // Only configured channels update their actual-value fields, so an unconfigured plot
            // never overwrites them.
            if (bIsCfgChConfigured[CH1])
            {
                ShowActualValue(Cur0, CH1);
            }
        }

        private void PlotCh2_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }
            if (bIsCfgChConfigured[CH2])
            {
                ShowActualValue(Cur1, CH2);
            }
        }
        
        private void PlotCh3_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }
            if (bIsCfgChConfigured[CH3])
            {
                ShowActualValue(Cur2, CH3);
            }
        }

        private void PlotCh4_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (bLogStart)
            {
                return;
            }
            if (bIsCfgChConfigured[CH4])
            {
                ShowActualValue(Cur3, CH4);
            }
        }

        /// <summary>
        /// Right-button handlers are not gated by bLogStart, so the reset also runs while it is
        /// set.
        /// </summary>
        private void PlotCh1_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(CH1);
        }

        private void PlotCh2_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(CH2);
        }

        private void PlotCh3_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(CH3);
        }

        private void PlotCh4_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeSingle(CH4);
        }

        private void PlotMulti_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResDistanceScopeMulti();
        }

        private void cbxSamplingTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CalcuateTimeSpan();
        }

        #region TextBox
        /// <summary>
        /// Selecting the whole text on focus lets a new value replace the old one as it is typed.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }
        #endregion

        #region ToggleButtons

        /// <summary>
        /// The toggle state is shown only by the background colour: LightSkyBlue when checked,
        /// AliceBlue when unchecked.
        /// </summary>
        private void tbZoom_Checked(object sender, RoutedEventArgs e)
        {
            tbZoom.Background = Brushes.LightSkyBlue;
        }

        private void tbPan_Checked(object sender, RoutedEventArgs e)
        {
            tbPan.Background = Brushes.LightSkyBlue;
        }

        private void tbZoom_Unchecked(object sender, RoutedEventArgs e)
        {
            tbZoom.Background = Brushes.AliceBlue;
        }

        private void tbPan_Unchecked(object sender, RoutedEventArgs e)
        {
            tbPan.Background = Brushes.AliceBlue;
        }
        #endregion

        /// <summary>
        /// Testing e.Source keeps SelectionChanged events that bubble up from selectors inside the
        /// tabs apart from the tab control's own changes.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is TabControl)
            {
            }
        }

        /// <summary>
        /// Runs when a slice line of the first plot is released and fills the ch1 boxes. The two
        /// lines give x1 and x2, the two series hits give y1 and y2, and the differences are x2
        /// minus x1 and y2 minus y1.
        /// </summary>
        private void VerticalLineAnnotation_MouseLeftButtonUp_0(object sender, MouseButtonEventArgs e)
        {
            // Exactly two series hits are needed, one per vertical line, before both Y values can
            // be read.
            if (sliceModifier0.SeriesData.SeriesInfo.Count != 2)
            {
                return;
            }

            // X values keep four decimals, while Y values and the frequency keep three.
            ch1_x1.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier0.VerticalLines[0].LabelValue));
            ch1_x2.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier0.VerticalLines[1].LabelValue));

            ch1_y1.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier0.SeriesData.SeriesInfo[0].Value));
            ch1_y2.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier0.SeriesData.SeriesInfo[1].Value));

            ch1_dx.Text = string.Format("{0:0.0000}", Convert.ToDouble(sliceModifier0.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier0.VerticalLines[0].LabelValue));
            ch1_dy.Text = string.Format("{0:0.000}", Convert.ToDouble(sliceModifier0.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier0.SeriesData.SeriesInfo[0].Value));

            // The frequency is the reciprocal of the X gap: lines at 0.001 and 0.003 give dx =
            // 0.002 and a frequency of 500.000. A negative dx, with the second line to the left,
            // gives a negative frequency.
            ch1_freq.Text = string.Format("{0:0.000}", 1 / (Convert.ToDouble(sliceModifier0.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier0.VerticalLines[0].LabelValue)));
        }

        /// <summary>
        /// Same computation as the first plot's handler, using sliceModifier1 and the ch2 boxes.
        /// </summary>
        private void VerticalLineAnnotation_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            if (sliceModifier1.SeriesData.SeriesInfo.Count != 2)
            {
                return;
            }

            ch2_x1.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier1.VerticalLines[0].LabelValue));
            ch2_x2.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier1.VerticalLines[1].LabelValue));

            ch2_y1.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier1.SeriesData.SeriesInfo[0].Value));
            ch2_y2.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier1.SeriesData.SeriesInfo[1].Value));

            ch2_dx.Text = string.Format("{0:0.0000}", Convert.ToDouble(sliceModifier1.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier1.VerticalLines[0].LabelValue));
            ch2_dy.Text = string.Format("{0:0.000}", Convert.ToDouble(sliceModifier1.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier1.SeriesData.SeriesInfo[0].Value));

            ch2_freq.Text = string.Format("{0:0.000}", 1 / (Convert.ToDouble(sliceModifier1.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier1.VerticalLines[0].LabelValue)));
        }

        /// <summary>
        /// Same computation, using sliceModifier2 and the ch3 boxes.
        /// </summary>
        private void VerticalLineAnnotation_MouseLeftButtonUp_2(object sender, MouseButtonEventArgs e)
        {
            if (sliceModifier2.SeriesData.SeriesInfo.Count != 2)
            {
                return;
            }

            ch3_x1.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier2.VerticalLines[0].LabelValue));
            ch3_x2.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier2.VerticalLines[1].LabelValue));

            ch3_y1.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier2.SeriesData.SeriesInfo[0].Value));
            ch3_y2.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier2.SeriesData.SeriesInfo[1].Value));

            ch3_dx.Text = string.Format("{0:0.0000}", Convert.ToDouble(sliceModifier2.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier2.VerticalLines[0].LabelValue));
            ch3_dy.Text = string.Format("{0:0.000}", Convert.ToDouble(sliceModifier2.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier2.SeriesData.SeriesInfo[0].Value));

            ch3_freq.Text = string.Format("{0:0.000}", 1 / (Convert.ToDouble(sliceModifier2.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier2.VerticalLines[0].LabelValue)));
        }

        /// <summary>
        /// Same computation, using sliceModifier3 and the ch4 boxes.
        /// </summary>
        private void VerticalLineAnnotation_MouseLeftButtonUp_3(object sender, MouseButtonEventArgs e)
        {
            if (sliceModifier3.SeriesData.SeriesInfo.Count != 2)
            {
                return;
            }

            ch4_x1.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier3.VerticalLines[0].LabelValue));
            ch4_x2.Text = Convert.ToString(string.Format("{0:0.0000}", sliceModifier3.VerticalLines[1].LabelValue));

            ch4_y1.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier3.SeriesData.SeriesInfo[0].Value));
            ch4_y2.Text = Convert.ToString(string.Format("{0:0.000}", sliceModifier3.SeriesData.SeriesInfo[1].Value));


            ch4_dx.Text = string.Format("{0:0.0000}", Convert.ToDouble(sliceModifier3.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier3.VerticalLines[0].LabelValue));
            ch4_dy.Text = string.Format("{0:0.000}", Convert.ToDouble(sliceModifier3.SeriesData.SeriesInfo[1].Value) - Convert.ToDouble(sliceModifier3.SeriesData.SeriesInfo[0].Value));

            ch4_freq.Text = string.Format("{0:0.000}", 1 / (Convert.ToDouble(sliceModifier3.VerticalLines[1].LabelValue) - Convert.ToDouble(sliceModifier3.VerticalLines[0].LabelValue)));
        }

        /// <summary>
        /// Shows both slice lines on every plot and places them 25 pixels on either side of the
        /// horizontal centre. It then disables the four cursor modifiers so that they no longer
        /// update the point readouts.
        /// </summary>
        private void cbCursor_Checked(object sender, RoutedEventArgs e)
        {
            // If no panel is visible, the centre stays 0 and the lines go to -25 and +25 pixels.
            int nSetCenter = 0;

            // The shift halves the width of the first visible panel, in CH1-to-CH4 order, to get
            // its centre. That one pixel centre is then used for all four plots.
            if (bIsPanelVisible[CH1] == true) nSetCenter = PlotCh1.GridLinesPanel.Width >> 1;
            else if (bIsPanelVisible[CH2] == true) nSetCenter = PlotCh2.GridLinesPanel.Width >> 1;
            else if (bIsPanelVisible[CH3] == true) nSetCenter = PlotCh3.GridLinesPanel.Width >> 1;
            else if (bIsPanelVisible[CH4] == true) nSetCenter = PlotCh4.GridLinesPanel.Width >> 1;

            sliceModifier0.VerticalLines[0].IsHidden = false;
            sliceModifier0.VerticalLines[1].IsHidden = false;
            sliceModifier1.VerticalLines[0].IsHidden = false;
            sliceModifier1.VerticalLines[1].IsHidden = false;
            sliceModifier2.VerticalLines[0].IsHidden = false;
            sliceModifier2.VerticalLines[1].IsHidden = false;
            sliceModifier3.VerticalLines[0].IsHidden = false;
            sliceModifier3.VerticalLines[1].IsHidden = false;

            // GetDataValue turns a pixel offset into an X data value on each plot's own axis. With
            // a width of 600, the lines sit at pixels 275 and 325.
            sliceModifier0.VerticalLines[0].X1 = PlotCh1.XAxis.GetDataValue(nSetCenter - 25);
            sliceModifier0.VerticalLines[1].X1 = PlotCh1.XAxis.GetDataValue(nSetCenter + 25);
            sliceModifier1.VerticalLines[0].X1 = PlotCh2.XAxis.GetDataValue(nSetCenter - 25);
            sliceModifier1.VerticalLines[1].X1 = PlotCh2.XAxis.GetDataValue(nSetCenter + 25);
            sliceModifier2.VerticalLines[0].X1 = PlotCh3.XAxis.GetDataValue(nSetCenter - 25);
            sliceModifier2.VerticalLines[1].X1 = PlotCh3.XAxis.GetDataValue(nSetCenter + 25);
            sliceModifier3.VerticalLines[0].X1 = PlotCh4.XAxis.GetDataValue(nSetCenter - 25);
            sliceModifier3.VerticalLines[1].X1 = PlotCh4.XAxis.GetDataValue(nSetCenter + 25);

            // The Cur0 to Cur3 modifiers are only turned off here; nothing in this method enables
            // them again.
            Cur0.IsEnabled = false;
            Cur1.IsEnabled = false;
            Cur2.IsEnabled = false;
            Cur3.IsEnabled = false;
        }

    }
}
