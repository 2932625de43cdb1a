using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;
using System.IO;
using DriveCM;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Diagnostics;
using System.Globalization;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using System.Runtime;

namespace SelsaVan
{
    public partial class PanelTraceSciChart : System.Windows.Controls.UserControl, IPanel
    {
        // Second copies of fields that PanelTraceSciChart.xaml.cs declares; only those are built.
#if PIECE_DUPLICATE_FIELDS
        ushort nChannelCfg;
        bool bLogStart;   
        bool isHwInterfaceUSB;
        bool[] bIsCfgChConfigured;
        bool[] bIsChTrigAllData;
        bool[] bIsPanelVisible;
        bool bIsSinglePanel;
        Thread addDataSendCmd;
        
        double baseTime;
        FFT2 _transform;
        double FreqFFTRes;
#endif


        void SendCmdCfgTrig()
        {
            FRAMEUSB tx;
            tx = new FRAMEUSB();

            tx.CmdUsb = 0x02;//New Cmd Type
            tx.trigger.FunCode = (byte)(0x65 + FCOffset);//101         
            if (bALARM_HISTORY) tx.trigger.FunCode +=  0x04;              
            tx.trigger.Control = 0x02;// start            
            if (cbxSamplingTime.SelectedIndex == 0)
            {
                tx.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(0x01));//1ms
                // nCycle is taken as samples per millisecond, so one sample spans 1 / nCycle ms;
                // with nCycle 8 the 1 ms setting gives 0.125 ms per sample.
                baseTime = (double)1 / ((double)nCycle) * 0.001;
            }
            else if (cbxSamplingTime.SelectedIndex == 1)
            {
                tx.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(0x02));//2ms
                baseTime = (double)2 / ((double)nCycle) * 0.001;
            }
            else if (cbxSamplingTime.SelectedIndex == 2)
            {
                // With nCycle 8 this choice becomes a 4 ms cycle; any other nCycle gives 3 ms.
                // baseTime below must pick the same branch, or the time axis will not match the
                // cycle sent to the drive.
                tx.trigger.nCycleTime = nCycle == 8 ? msg.queueSendReq.SWAP16(Convert.ToUInt16(0x04)) : msg.queueSendReq.SWAP16(Convert.ToUInt16(0x03));
                baseTime = nCycle == 8 ? (double)4 / ((double)nCycle) * 0.001 : (double)3 / ((double)nCycle) * 0.001; 
            }
            else
            {
                // From index 3 on the cycle field carries nCycle times the millisecond count,
                // while baseTime is just that count in seconds, so each sample is one full period
                // here rather than a fraction of one.
                tx.trigger.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex - 2)));
                // Index 3 gives 1 / 1000 = 0.001 s per point and index 5 gives 0.003 s.
                baseTime = (double)(cbxSamplingTime.SelectedIndex - 2) / 1000f;
            }

            nChannelCfg = 0;
            nPointsTriggerLog = 0;
            progressBar1.Value = 0;

            if (IsFrequencyDomain)
            {
                for (int i = 0; i < Plot.Length; i++)
                    Plot[i].XAxis.AxisTitle = "FFT : Frequency (Hz)";
            }
            else
            {
                for (int i = 0; i < Plot.Length; i++)
                    Plot[i].XAxis.AxisTitle = "Time (sec)";
            }


            Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
            Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;

            // The integer division runs before the cast to double, so a rate that does not divide
            // evenly is cut down. With nCycle 10 and a 3 ms cycle this gives 3333 rather than
            // 3333.33.
            if (cbxSamplingTime.SelectedIndex == 0)
            { FreqFFTRes = (double)(1000 * nCycle / 1); }
            else if (cbxSamplingTime.SelectedIndex == 1)
            { FreqFFTRes = (double)(1000 * nCycle / 2); }
            else if (cbxSamplingTime.SelectedIndex == 2)
            { FreqFFTRes = nCycle == 8 ? (double)(1000 * nCycle / 4) : (double)(1000 * nCycle / 3) ; }
            else
            { FreqFFTRes = (double)(1000 / (cbxSamplingTime.SelectedIndex - 2)); }

            // The sample rate divided by the FFT length gives the width of one bin in hertz. For
            // example, 8000 / 1024 = 7.8125 Hz per bin.
            FreqFFTRes /= (double)NUMBUFFERFFT;

            ComboboxItem item;




            item = (ComboboxItem)(cbxChan1.Items[cbxChan1.SelectedIndex]);
            // A channel is left out of the capture when it is set to "Not Selected" or when its
            // Show box is unchecked. The drive gets 0xFF in its slot, and no point count is added
            // for it.
            if (((ComboboxItem)this.cbxChan1.Items[this.cbxChan1.SelectedIndex]).Text.Equals("Not Selected") || (ckShow1.IsChecked == false))
            {
                // Note that bIsCfgChConfigured is never set back to false here. A channel that was
                // configured in an earlier capture keeps that flag.
                tx.trigger.Channel1 = (byte)0xFF;
                bIsChTrigAllData[0] = true;//CH1 is trigger all data         
                // HidePlot is called before the check box is cleared. Clearing the box then raises
                // Unchecked, which calls HidePlot a second time.
                HidePlot(0);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow1).IsChecked = false;
            }
            else
            {
                tx.trigger.Channel1 = Convert.ToByte(item.Value);
                bIsCfgChConfigured[0] = true;
                bIsPanelVisible[0] = true;
                bIsChTrigAllData[0] = false;
                // ShowPlot only acts when bIsCfgChConfigured[0] is already true, so that flag must
                // be set above before this call.
                ShowPlot(0);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow1).IsChecked = true;
                // nChannelCfg counts the channels that are actually captured. The progress bar
                // maximum below is built from this count.
                nChannelCfg = (byte)(nChannelCfg + 1);
            }

            item = (ComboboxItem)(cbxChan2.Items[cbxChan2.SelectedIndex]);
            if (((ComboboxItem)this.cbxChan2.Items[this.cbxChan2.SelectedIndex]).Text.Equals("Not Selected") || (ckShow2.IsChecked == false))
            {
                tx.trigger.Channel2 = (byte)0xFF;
                bIsChTrigAllData[1] = true;//CH2 is trigger all data         
                HidePlot(1);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow2).IsChecked = false;
            }
            else
            {
                tx.trigger.Channel2 = Convert.ToByte(item.Value);
                bIsCfgChConfigured[1] = true;
                bIsPanelVisible[1] = true;
                bIsChTrigAllData[1] = false;
                ShowPlot(1);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow2).IsChecked = true;
                nChannelCfg = (byte)(nChannelCfg + 1);
            }

            item = (ComboboxItem)(cbxChan3.Items[cbxChan3.SelectedIndex]);
            if (((ComboboxItem)this.cbxChan3.Items[this.cbxChan3.SelectedIndex]).Text.Equals("Not Selected") || (ckShow3.IsChecked == false))
            {
                tx.trigger.Channel3 = (byte)0xFF;
                bIsChTrigAllData[2] = true;//CH3 is trigger all data         
                HidePlot(2);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow3).IsChecked = false;
            }
            else
            {
                tx.trigger.Channel3 = Convert.ToByte(item.Value);
                bIsCfgChConfigured[2] = true;
                bIsPanelVisible[2] = true;
                bIsChTrigAllData[2] = false;
                ShowPlot(2);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow3).IsChecked = true;
                nChannelCfg = (byte)(nChannelCfg + 1);
            }

            item = (ComboboxItem)(cbxChan4.Items[cbxChan4.SelectedIndex]);
            if (((ComboboxItem)this.cbxChan4.Items[this.cbxChan4.SelectedIndex]).Text.Equals("Not Selected") || (ckShow4.IsChecked == false))
            {
                tx.trigger.Channel4 = (byte)0xFF;
                bIsChTrigAllData[3] = true;//CH4 is trigger all data         
                HidePlot(3);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow4).IsChecked = false;
            }
            else
            {
                tx.trigger.Channel4 = Convert.ToByte(item.Value);
                bIsCfgChConfigured[3] = true;
                bIsPanelVisible[3] = true;
                bIsChTrigAllData[3] = false;
                ShowPlot(3);
                ((System.Windows.Controls.Primitives.ToggleButton)this.ckShow4).IsChecked = true;
                nChannelCfg = (byte)(nChannelCfg + 1);
            }            

            // The flag reads backwards. When bIsSinglePanel is false, each channel gets its own
            // chart. When it is true, the merged chart Plot[4] is shown.
            if (bIsSinglePanel == false)
            {                
                ShowSinglePlot();
            }
            else
            {                      
                ShowMultiPlot();
            }

            // Each captured channel adds NUMBUFFERFFT points to the bar. If no channel is
            // captured, the maximum is 0.
            progressBar1.Maximum = (double)(NUMBUFFERFFT * nChannelCfg);
               

            item = (ComboboxItem)(cbxTriggerSource.Items[cbxTriggerSource.SelectedIndex]);
            tx.trigger.TriggerSource = Convert.ToByte(item.Value);

            tx.trigger.TriggerEdge = Convert.ToByte(cbxTriggerEdge.SelectedIndex);

            // Text outside 0–255, or text that is not a number, is reported and no command is sent.
            byte triggerPosition;
            if (!byte.TryParse(txtSetPositionTrigger.tb.Text, out triggerPosition))
            {
                System.Windows.MessageBox.Show("Trigger position must be a number from 0 to 255.");
                return;
            }
            tx.trigger.TriggerPosition = triggerPosition;

            tx.trigger.TriggerLevel = Convert.ToSingle(txTriggerLevel.tb.Text, CultureInfo.InvariantCulture);

            // The value is read with the invariant culture, so the user must type digits with no
            // group separators.
            tx.trigger.nNumOfData = Convert.ToUInt16(txtRangeX1.tb.Text, CultureInfo.InvariantCulture);// 256 min

            // The point count is clamped to the range 256..1024 before it is swapped to the
            // drive's byte order. The swap must come after the clamp, because the comparisons need
            // the host value.
            if (tx.trigger.nNumOfData < 256) tx.trigger.nNumOfData = 256;
            if (tx.trigger.nNumOfData > 1024) tx.trigger.nNumOfData = 1024;

            // The field is swapped in place, so after this line tx.trigger.nNumOfData no longer
            // holds a number that can be compared.
            tx.trigger.nNumOfData = msg.queueSendReq.SWAP16(tx.trigger.nNumOfData);
            msg.queueSendReq.AddToQueue(tx);//main        
        }



        /// <summary>
        /// Each configured channel is transformed only once its FFT buffer holds exactly
        /// NUMBUFFERFFT points. A partial buffer is left as it is.
        /// </summary>
        void ShowFFT()
        {
            for (int i = 0; i < _dataSeriesFFT.Length; i++)
            {
                if (bIsCfgChConfigured[i] && (IsFrequencyDomain == true) &&
                    ((_dataSeriesFFT[i].XValues.Count == NUMBUFFERFFT)))
                {
                    double[] VarData = _dataSeriesFFT[i].YValues.ToArray();

                    for (int j = 0; j < VarData.Length; j++)
                    {
                        // This applies a Hann window before the transform. Its ends go to zero,
                        // which reduces spectral leakage. The divisor is Length - 1, so the last
                        // sample is also weighted 0.
                        VarData[j] = VarData[j] * 0.5 * (1.0 - Math.Cos(2.0 * 3.141592 * j / (VarData.Length - 1)));
                    }

                    double[] imag = new double[NUMBUFFERFFT];

                    for (int j = 0; j < imag.Length; j++) imag[j] = 0.0;

                    // The transform works in place, so VarData and imag hold the real and
                    // imaginary parts afterwards. The transform length must match the init order
                    // set in chKFFT_Checked.
                    _transform.run(VarData, imag, false);


                    for (int j = 0; j < NUMBUFFERFFT; j++)
                    {
                        double mag = Math.Sqrt(VarData[j] * VarData[j] + imag[j] * imag[j]);
                        VarData[j] = mag;
                        // After the magnitude is taken, imag is reused to hold the frequency of
                        // each bin, j times FreqFFTRes.
                        imag[j] = (double)j * FreqFFTRes;

                    }

                    _dataSeries[i].Clear();

                    using (Plot[i].SuspendUpdates())
                    {
                        // Only the lower half of the bins is plotted, since the upper half mirrors
                        // it for real input. Bins at or below the low-frequency limit are dropped.
                        for (int k = 0; k < (NUMBUFFERFFT / 2); k++)
                        {
                            // The text box is parsed once for every bin. Text that is not a
                            // number, or that lies outside the UInt16 range, throws here.
                            if (imag[k] > Convert.ToUInt16(txtLowFreqLimit.tb.Text))
                                _dataSeries[i].Append(imag[k], VarData[k]);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// This rebuilds the time-domain view from the stored raw samples, so turning FFT off
        /// restores the signal without a new capture.
        /// </summary>
        void HideFFT()
        {
            for (int i = 0; i < _dataSeriesFFT.Length; i++)
            {
                if (bIsCfgChConfigured[i] && (IsFrequencyDomain == false) &&
                    ((_dataSeriesFFT[i].XValues.Count == NUMBUFFERFFT)))
                {
                    double[] data = _dataSeriesFFT[i].YValues.ToArray();
                    double[] timedata = new double[NUMBUFFERFFT];

                    for (int j = 0; j < NUMBUFFERFFT; j++)
                    {
                        // The point times depend on the baseTime set by the last SendCmdCfgTrig.
                        // If the sampling time is changed without a new capture, the axis is
                        // scaled wrongly.
                        timedata[j] = j * baseTime;
                    }

                    _dataSeries[i].Clear();

                    using (Plot[i].SuspendUpdates())
                    {
                        _dataSeries[i].Append(timedata, data);
                    }
                }
            }
        }
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfdData = new System.Windows.Forms.SaveFileDialog();
            sfdData.Filter = "ph|*.ph";
            sfdData.Title = "Save image as data";

            String s = " ";
            int nMaxLine = 0;
            try
            {
                // Logging is stopped while the lock is held, so the data queue is not changed
                // during the save.
                System.Threading.Monitor.Enter(lockObj);
                StopFunctionLog();

                sfdData.ShowDialog();

                if (sfdData.FileName != "")
                {
                    // If writing throws, the stream is never closed. Only IOException is caught
                    // here.
                    System.IO.TextWriter tw = new System.IO.StreamWriter(sfdData.FileName);

                    UpgradeListPointsFromCharts();

                    nMaxLine = dataFile.Count;

                    // The count is taken before the loop because Dequeue shrinks the queue. Any
                    // lines left afterwards are cleared.
                    for (int j = 0; j < nMaxLine; j++)
                    {
                        s = dataFile.Dequeue();
                        tw.WriteLine(s);
                    }

                    if (dataFile.Count > 0) dataFile.Clear();

                    tw.Close();
                }
            }
            catch (System.IO.IOException exc)
            {
                System.Windows.MessageBox.Show(exc.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(lockObj);
            }
        }

        private void btSaveImge_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfdData = new System.Windows.Forms.SaveFileDialog();
            sfdData.DefaultExt = ".png";
            sfdData.Filter = "PNG Files (.png)|*.png";

            try
            {
                sfdData.ShowDialog();

                if (sfdData.FileName != "")
                {
                    string fileName = sfdData.FileName;
                    ScreenshotUtil.ExportElementToPng(LayOutPlot, fileName);
                    // The saved PNG is opened right away with the handler the shell has registered
                    // for that file type.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true });
                }
            }
            catch (System.IO.IOException exc)
            {
                System.Windows.MessageBox.Show(exc.ToString());
            }
        }

        public bool IsTraceRunning()
        {
            return (bLogStart);
        }

        void RealTimeSample_Load()
        {
            ThreadStart threadDelegate = new ThreadStart(AddDataThreadSendCmd);
            addDataSendCmd = new Thread(threadDelegate);
            addDataSendCmd.IsBackground = true;
            addDataSendCmd.Priority = ThreadPriority.Normal;
        }

        void StartTread()
        {
            // An alive thread is taken to be suspended and is resumed. A thread that has finished
            // cannot be started again, and Start would throw.
            if (addDataSendCmd.IsAlive)
            {
                addDataSendCmd.Resume();
            }
            else
            {
                addDataSendCmd.Start();
            }

        }

        void StopTread()
        {
        }


        void AddDataThreadSendCmd()
        {
            try
            {
                while (true)
                {
                    if (bLogStart)
                    {
                        // All channel updates and the start command run at the same time, and the
                        // call waits until all of them have finished. The handlers must not depend
                        // on one another's order.
                        Parallel.Invoke(
                         () => OnNewData_1(0),
                         () => OnNewData_2(1),
                         () => OnNewData_3(2),
                         () => OnNewData_4(3),
                         () => OnNewData_5(),
                         () => SendCmdStart()
                         );

                        // The wait is multiplied for the slower links, which are set in
                        // SetHwInterfaceType.
                        Thread.Sleep(ThreadWaitingTime * nMulFactorPlotThread);
                    }
                    else
                    {
                        Thread.Sleep(1000);//sleep to release CPU load time when idle
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }


        public void SetHwInterfaceType(int nNetworkType, bool isUsb)
        {
            isHwInterfaceUSB = isUsb;
        
            // A network type not listed here leaves nMulFactorPlotThread at its earlier value.
            switch (nNetworkType)
            {
                case (int)TYPENETWORK.USBSTANDARD:
                    nMulFactorPlotThread = 1;
                    break;
                case (int)TYPENETWORK.RS232:
                    nMulFactorPlotThread = 3;
                    break;
                case (int)TYPENETWORK.TCPIP:
                    nMulFactorPlotThread = 3;
                    break;
            
            }
        }      

        /// <summary>
        /// Only the merged chart Plot[4] is given a size. The four single charts are collapsed to
        /// zero and not removed, so their data series remain.
        /// </summary>
        void ShowMultiPlot()
        {
            Plot[4].Width = 1500;
            Plot[4].Height = 700;

            for (int i = 0; i < (Plot.Length - 1); i++)
            {
                Plot[i].Width = 0;
                Plot[i].Height = 0;
            }

            s33.Orientation = System.Windows.Controls.Orientation.Horizontal;
            s33.Visibility = Visibility.Visible;

            s11.Visibility = Visibility.Hidden;
            s22.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Channels 1–2 live in the s11 stack and channels 3–4 in s22. The size of each chart
        /// depends on how many visible charts each stack holds.
        /// </summary>
        void ShowSinglePlot()
        {
            int Panel1PlotNmb = 0;
            int Panel2PlotNmb = 0;

            for (int i = 0; i < 2; i++)
            {
                if (bIsCfgChConfigured[i])
                {
                    if (bIsPanelVisible[i]) Panel1PlotNmb++;
                }
            }

            for (int i = 2; i < 4; i++)
            {
                if (bIsCfgChConfigured[i])
                {
                    if (bIsPanelVisible[i]) Panel2PlotNmb++;
                }
            }

            // With two charts in each stack, the four charts form a 2×2 grid of 750×350 cells laid
            // out horizontally.
            if (Panel1PlotNmb == 2 && Panel2PlotNmb == 2)
            {
                for (int i = 0; i <(Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 750;
                            Plot[i].Height = 350;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }


                s11.Orientation = System.Windows.Controls.Orientation.Horizontal;
                s22.Orientation = System.Windows.Controls.Orientation.Horizontal;

                s11.Visibility = Visibility.Visible;
                s22.Visibility = Visibility.Visible;

            }
            else if (Panel1PlotNmb == 2 && Panel2PlotNmb == 1)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            // Three charts stacked vertically share 700 px of height, so each gets
                            // 233.
                            Plot[i].Height = 233;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }


                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Visible;
                s22.Visibility = Visibility.Visible;
            }
            else if (Panel1PlotNmb == 2 && Panel2PlotNmb == 0)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            Plot[i].Height = 350;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }

                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Visible;
                s22.Visibility = Visibility.Hidden;

            }
            else if (Panel1PlotNmb == 0 && Panel2PlotNmb == 2)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            Plot[i].Height = 350;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }



                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Hidden;
                s22.Visibility = Visibility.Visible;
            }
            else if (Panel1PlotNmb == 1 && Panel2PlotNmb == 2)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            Plot[i].Height = 233;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }


                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Visible;
                s22.Visibility = Visibility.Visible;
            }
            else if (Panel1PlotNmb == 1 && Panel2PlotNmb == 1)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            Plot[i].Height = 350;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }



                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Visible;
                s22.Visibility = Visibility.Visible;
            }
            else if (Panel1PlotNmb == 0 && Panel2PlotNmb == 1)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            Plot[i].Height = 700;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }
                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Hidden;
                s22.Visibility = Visibility.Visible;
            }
            else if (Panel1PlotNmb == 1 && Panel2PlotNmb == 0)
            {
                for (int i = 0; i < (Plot.Length - 1); i++)
                {
                    if (bIsCfgChConfigured[i])
                    {
                        if (bIsPanelVisible[i])
                        {
                            Plot[i].Width = 1500;
                            Plot[i].Height = 700;
                        }
                        else
                        {
                            Plot[i].Width = 0;
                            Plot[i].Height = 0;
                        }
                    }
                    else
                    {
                        Plot[i].Width = 0;
                        Plot[i].Height = 0;
                    }
                }
                s11.Orientation = System.Windows.Controls.Orientation.Vertical;
                s22.Orientation = System.Windows.Controls.Orientation.Vertical;
                s11.Visibility = Visibility.Visible;
                s22.Visibility = Visibility.Hidden;
            }
            else if (Panel1PlotNmb == 0 && Panel2PlotNmb == 0)
            {
                s11.Visibility = Visibility.Hidden;
                s22.Visibility = Visibility.Hidden;
            }

            s33.Visibility = Visibility.Hidden;
        }

        void ShowPlot(int nChn)
        {
            // A chart can only be shown once its channel has been configured by a trigger setup.
            // Otherwise only the layout is refreshed.
            if (bIsCfgChConfigured[nChn])
            {
                bIsPanelVisible[nChn] = true;
                // The merged chart holds one series and one Y axis for each channel, in channel
                // order from 0 to 3.
                Plot[4].RenderableSeries[nChn].IsVisible = true;
                Plot[4].YAxes[nChn].Visibility = Visibility.Visible;
            }

            if (bIsSinglePanel == false) ShowSinglePlot();
        }

        void HidePlot(int nChn)
        {
            bIsPanelVisible[nChn] = false;
            Plot[4].RenderableSeries[nChn].IsVisible = false;
            Plot[4].YAxes[nChn].Visibility = Visibility.Hidden;

            if (bIsSinglePanel == false) ShowSinglePlot();
        }

        private void ckShow1_Checked(object sender, RoutedEventArgs e)
        {
            ShowPlot(0);
        }

        private void ckShow2_Checked(object sender, RoutedEventArgs e)
        {
            ShowPlot(1);
        }

        private void ckShow3_Checked(object sender, RoutedEventArgs e)
        {
            ShowPlot(2);
        }
        private void ckShow4_Checked(object sender, RoutedEventArgs e)
        {
            ShowPlot(3);
        }

        private void ckShow1_Unchecked(object sender, RoutedEventArgs e)
        {
            HidePlot(0);
        }

        private void ckShow2_Unchecked(object sender, RoutedEventArgs e)
        {
            HidePlot(1);
        }

        private void ckShow3_Unchecked(object sender, RoutedEventArgs e)
        {
            HidePlot(2);
        }

        private void ckShow4_Unchecked(object sender, RoutedEventArgs e)
        {
            HidePlot(3);
        }

        private void btGraphMergeAll_Checked(object sender, RoutedEventArgs e)
        {
            bIsSinglePanel = true;
            ShowMultiPlot();
            btGraphMergeAll.Background = System.Windows.Media.Brushes.LightSkyBlue;
            cbCursor.IsEnabled = false;
        }

        private void btGraphMergeAll_Unchecked(object sender, RoutedEventArgs e)
        {
            bIsSinglePanel = false;
            ShowSinglePlot();
            btGraphMergeAll.Background = System.Windows.Media.Brushes.AliceBlue;
            cbCursor.IsEnabled = true;
        }

        private void chKFFT_Checked(object sender, RoutedEventArgs e)
        {
            // The FFT order is the base-2 log of the buffer length, for example 2^10 = 1024. For
            // any other length FFT mode is not entered at all.
            if (NUMBUFFERFFT == 256)
            {
                _transform.init(8);
            }
            else if (NUMBUFFERFFT == 512)
            {
                _transform.init(9);
            }
            else if (NUMBUFFERFFT == 1024)
            {
                _transform.init(10);
            }
            else
            {
                return;
            }

            IsFrequencyDomain = true;//will be triggered when uset click button FFT
            ShowFFT();
            RefreshStopPlot(false);
        }

        private void chKFFT_Unchecked(object sender, RoutedEventArgs e)
        {
            IsFrequencyDomain = false;//will be triggered when uset click button FFT
            HideFFT();
            RefreshStopPlot(false);
        }

        /// <summary>
        /// The index follows the item order in the colour combo boxes. Any index outside 0–14,
        /// including -1 when nothing is selected, falls back to white.
        /// </summary>
        System.Windows.Media.Color GetColorPlot(int index)
        {
            switch (index)
            {
                
                case 0:
                    return Colors.Red;                    
                case 1:
                    return Colors.Cyan;                    
                case 2:
                    return Colors.Blue;                    
                case 3:
                    return Colors.DarkBlue;
                case 4:
                    return Colors.LightBlue;                    
                case 5:
                    return Colors.Purple;                    
                case 6:
                    return Colors.Yellow;                    
                case 7:
                    return Colors.Lime;                    
                case 8:
                    return Colors.Magenta;                    
                case 9:
                    return Colors.White;
                case 10:
                    return Colors.Orange;                    
                case 11:
                    return Colors.Brown;                    
                case 12:
                    return Colors.Maroon;                    
                case 13:
                    return Colors.Green;                    
                case 14:
                    return Colors.Olive;                    

                default:
                    return Colors.White;
                    
            }
        }

        private void cbxCol1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each colour is applied both to the channel's own chart and to its series in the
            // merged chart, so the two views stay matched.
            Plot[0].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);

            Plot[4].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol1.SelectedIndex);
        }

        private void cbxCol2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Plot[1].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);

            Plot[4].RenderableSeries[1].SeriesColor = GetColorPlot(cbxCol2.SelectedIndex);
        }

        private void cbxCol3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Plot[2].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);

            Plot[4].RenderableSeries[2].SeriesColor = GetColorPlot(cbxCol3.SelectedIndex);
        }

        private void cbxCol4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Plot[3].RenderableSeries[0].SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);

            Plot[4].RenderableSeries[3].SeriesColor = GetColorPlot(cbxCol4.SelectedIndex);
        }

        public void cbxSelectTrigCont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Reload_SamplingTime();
        }
    }
}
