/*
 * Moves queued samples for four channels into SciChart series and scrolls each chart so the newest
 * samples stay in view. Each channel method runs the same steps on its own index. It returns early
 * for an unconfigured channel and drains only the samples counted on entry. It appends each sample
 * at x = baseTime times a running sample counter nX, then sets the x-axis window to the last
 * _xRangePlot samples. All four methods take one static lock, so their updates never interleave.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;

/// SciChart
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using DriveCM;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTraceSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        #region DataLog2

        /// <summary>
        /// Static, so this one lock is shared by every PanelTraceSciChart instance and by all four
        /// channel methods.
        /// </summary>
        private static readonly object lockObj = new object();


        /// <summary>
        /// Channel 0 works only on Plot[0], _dataSeries[0], dataLogCh[0] and nX[0]; the other three
        /// methods do the same on their own index.
        /// </summary>
        private void nProcessNewDataCh0()
        {
            lock (lockObj)
            {
                int nFramesCnt = 0;
                // The count is read once here, so samples queued after this point stay for the
                // next call rather than lengthening this loop.
                if (bIsCfgChConfigured[0])
                    nFramesCnt = dataLogCh[0].Count;
                else
                    return;
                // nX holds the sample index where the previous call stopped, so x values keep
                // increasing across calls.
                uint nXStart = nX[0];
                if (nFramesCnt > 0)
                {
                    int nFramesToAdd = nFramesCnt;
                    // SuspendUpdates holds back redrawing until the block is disposed, so all
                    // appends and the range change show up in one redraw.
                    using (Plot[0].SuspendUpdates())
                    {
                        nX[0] = nXStart;
                        for (int i = 0; i < nFramesToAdd; i++)
                        {
                            float yValue = dataLogCh[0].Dequeue();
                            // X is in time units: with baseTime 0.001 and nX 1000, the sample
                            // lands at x = 1.0.
                            _dataSeries[0].Append((double)baseTime * nX[0], yValue);
                            nX[0]++;
                        }
                        // x-Range 
                        Plot[0].XAxes[0].VisibleRange =
                                new DoubleRange((double)((nXStart + (uint)nFramesToAdd) - _xRangePlot) * baseTime,
                                                (double)(nXStart + (uint)nFramesToAdd) * baseTime);
                    }

                    // After the loop the counter equals nXStart plus the frames added. For
                    // example, starting at 1000 with 50 frames and _xRangePlot 500, the window
                    // above spans samples 550 to 1050, and the next call starts at 1050.
                    nX[0] = nXStart + (uint)nFramesToAdd;

                    using (Plot[4].SuspendUpdates())
                    {

                    }
                }
            }
        }


        /// <summary>
        /// Same steps as channel 0, driving Plot[1] from dataLogCh[1]; the window is set per chart,
        /// so channels that receive different sample counts scroll independently.
        /// </summary>
        private void nProcessNewDataCh1()
        {
            lock (lockObj)
            {
                int nFramesCnt = 0;
                if (bIsCfgChConfigured[1])
                    nFramesCnt = dataLogCh[1].Count;
                else
                    return;
                uint nXStart = nX[1];
                if (nFramesCnt > 0)
                {
                    int nFramesToAdd = nFramesCnt;
                    using (Plot[1].SuspendUpdates())
                    {
                        nX[1] = nXStart;
                        for (int i = 0; i < nFramesToAdd; i++)
                        {
                            float yValue = dataLogCh[1].Dequeue();
                            _dataSeries[1].Append((double)baseTime * nX[1], yValue);
                            nX[1]++;
                        }
                        // x-Range 
                        Plot[1].XAxes[0].VisibleRange =
                                new DoubleRange((double)((nXStart + (uint)nFramesToAdd) - _xRangePlot) * baseTime,
                                                (double)(nXStart + (uint)nFramesToAdd) * baseTime);
                    }

                    nX[1] = nXStart + (uint)nFramesToAdd;

                    using (Plot[4].SuspendUpdates())
                    {

                    }
                }
            }
        }


        /// <summary>
        /// Channel 2 counterpart; an unconfigured channel returns before touching its counter or
        /// its queue.
        /// </summary>
        private void nProcessNewDataCh2()
        {
            lock (lockObj)
            {
                int nFramesCnt = 0;
                if (bIsCfgChConfigured[2])
                    nFramesCnt = dataLogCh[2].Count;
                else
                    return;
                uint nXStart = nX[2];
                if (nFramesCnt > 0)
                {
                    int nFramesToAdd = nFramesCnt;
                    using (Plot[2].SuspendUpdates())
                    {
                        nX[2] = nXStart;
                        for (int i = 0; i < nFramesToAdd; i++)
                        {
                            float yValue = dataLogCh[2].Dequeue();
                            _dataSeries[2].Append((double)baseTime * nX[2], yValue);
                            nX[2]++;
                        }
                        // x-Range 
                        Plot[2].XAxes[0].VisibleRange =
                                new DoubleRange((double)((nXStart + (uint)nFramesToAdd) - _xRangePlot) * baseTime,
                                                (double)(nXStart + (uint)nFramesToAdd) * baseTime);
                    }

                    nX[2] = nXStart + (uint)nFramesToAdd;

                    using (Plot[4].SuspendUpdates())
                    {

                    }
                }
            }
        }



        /// <summary>
        /// Channel 3 counterpart; with an empty queue the method changes nothing and leaves the
        /// axis range as it was.
        /// </summary>
        private void nProcessNewDataCh3()
        {
            lock (lockObj)
            {
                int nFramesCnt = 0;
                if (bIsCfgChConfigured[3])
                    nFramesCnt = dataLogCh[3].Count;
                else
                    return;
                uint nXStart = nX[3];
                if (nFramesCnt > 0)
                {
                    int nFramesToAdd = nFramesCnt;
                    using (Plot[3].SuspendUpdates())
                    {
                        nX[3] = nXStart;
                        for (int i = 0; i < nFramesToAdd; i++)
                        {
                            // Dequeuing keeps samples in arrival order, matching the increasing x
                            // values.
                            float yValue = dataLogCh[3].Dequeue();
                            _dataSeries[3].Append((double)baseTime * nX[3], yValue);
                            nX[3]++;
                        }
                        // x-Range 
                        Plot[3].XAxes[0].VisibleRange =
                                new DoubleRange((double)((nXStart + (uint)nFramesToAdd) - _xRangePlot) * baseTime,
                                                (double)(nXStart + (uint)nFramesToAdd) * baseTime);
                    }

                    nX[3] = nXStart + (uint)nFramesToAdd;

                    using (Plot[4].SuspendUpdates())
                    {

                    }
                }
            }
        }





        #endregion
    }
}
