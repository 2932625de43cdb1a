using System;
using System.Collections.Concurrent;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Utility.ModifyRegistry;
using Microsoft.Win32;

using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;

using System.Windows.Ink;
using System.Windows.Controls;


namespace SelsaVan 
{ 
    public partial class PanelTraceSciChart : System.Windows.Controls.UserControl, IPanel
    {
        private void PlotAutoRange()
        {
            for (int i = 0; i < Plot.Length - 1; i++)
            {
                Plot[i].YAxes[0].AutoRange = AutoRange.Always;
                Plot[i].IsEnabled = true;
            }
            //Plot FFT
            Plot[4].IsEnabled = true;
            for (int i = 0; i < 4; i++)
            {
                Plot[4].YAxes[i].AutoRange = AutoRange.Always;
            }
        }

        // click to storage reg and prepare to start request
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            //Write Reg
            ModifyRegistry myReg = new ModifyRegistry();
            myReg.SubKey += "\\Setup";
            myReg.Write("cbxConfigSelection", cbConfigSelect.SelectedIndex);


            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.WaitForFullGCComplete();

            // reset trace param
            for (int i = 0; i < nX.Length;i++) nX[i] = 0;
            
            // wait order by comm thread
            btStart.IsEnabled = false;
            nSendFrames = 0;
            nRcvFrames = 0;

            // reset file log
            if (dataLog.Count > 0) dataLog.Clear();
            for (int i = 0; i < dataLogCh.Length; i++)
            {
                if (dataLogCh[i].Count > 0) dataLogCh[i].Clear();
            }

            for (int i = 0; i < _dataSeries.Length; i++)
            {
                bIsCfgChConfigured[i] = true;
            }
                
            lock (lockObj)
            {
                // *** CONTINUOUS
                if (cbxSelectTrigCont.SelectedIndex == 0)
                {
                    bLogStart = true;
                    bLogTrigStart = false;
                    ResetDataTrace();
                    SendCmdStop();
                    Thread.Sleep(100);
                    ApplyCFG();
                    SendCmdStart();
                }
                // *** TRIGGER
                else if (cbxSelectTrigCont.SelectedIndex == 1)
                {
                    bLogTrigStart = true;
                    bLogStart = false;
                    SendCmdTriggerStop();
                    Thread.Sleep(100);
                    ApplyCFG();
                }
                // *** CONTINUOUS + E/O
                else if (cbxSelectTrigCont.SelectedIndex == 2)
                {
                   
                }
            }
        }

        private void ResetDataTrace()
        {
            for (int i = 0; i < _dataSeries.Length;i++)
            {
                _dataSeries[i].Clear();
                 _dataSeriesFFT[i].Clear();
            }
        }

        // click to stop function
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            StopFunctionLog();
        }

        // send command to stop
        public void StopFunctionLog()
        {
            GC.Collect();
            GC.WaitForFullGCComplete();
            bLogStart = false;
            bLogTrigStart = false;
            btStart.IsEnabled = true;
            lock (lockObj)
            {
                StopTread();
                SendCmdTriggerStop();
                msg.queueSendReq.ClearQueue();
                SendCmdStop();
            }
        }

        private void RefreshStopPlot(bool bOpenFile)
        {
            int i;
            
            if (!bOpenFile)
            {
                if (IsFrequencyDomain && cbxSelectTrigCont.SelectedIndex == 1)
                {
                    for (i = 0; i < Plot.Length;i++)Plot[i].XAxis.AxisTitle = "FFT : Frequency (Hz)";
                    Plot[4].XAxis.AxisTitle = "FFT : Frequency (Hz)";
                    Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
                    Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
                    Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
                    Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;
                }
                else
                {
                    for (i = 0; i < Plot.Length; i++)Plot[i].XAxis.AxisTitle = "Time (sec)";
                    Plot[4].XAxis.AxisTitle = "Time (sec)";
                    Plot[0].ChartTitle = "CH1 : " + cbxChan1.Text;
                    Plot[1].ChartTitle = "CH2 : " + cbxChan2.Text;
                    Plot[2].ChartTitle = "CH3 : " + cbxChan3.Text;
                    Plot[3].ChartTitle = "CH4 : " + cbxChan4.Text;
                }
            }

            for (i = 0; i < (Plot.Length - 1); i++)
            {
                if (bIsCfgChConfigured[i] == true)
                {
                    using (Plot[i].SuspendUpdates())
                    {
                        //// X axis
                        double deltaXMin = 0;
                        double deltaXMax = 0;
                        if (Math.Abs(_dataSeries[i].XMin) < 0.9)
                            deltaXMin = 2;
                        else
                            deltaXMin = Math.Abs(_dataSeries[i].XMin); 
                        if (Math.Abs(_dataSeries[i].XMax) < 0.9) 
                            deltaXMax = 2;
                        else
                            deltaXMax = Math.Abs(_dataSeries[i].XMax); 
                        
                        Plot[i].XAxis.VisibleRange = new DoubleRange(_dataSeries[i].XMin - 0.5 * deltaXMin, _dataSeries[i].XMax + 0.5 * deltaXMax);

                        ////Y axis 
                        double deltaYMin = 0;
                        double deltaYMax = 0;
                        if (Math.Abs(_dataSeries[i].YMin) < 0.9)
                            deltaYMin = 2;
                        else
                            deltaYMin = Math.Abs(_dataSeries[i].YMin);
                        if (Math.Abs(_dataSeries[i].YMax) < 0.9)
                            deltaYMax = 2;
                        else
                            deltaYMax = Math.Abs(_dataSeries[i].YMax);

                        if ((i == 0) && ckAutoPlot1.IsChecked == true || (i == 1) && ckAutoPlot2.IsChecked == true ||
                            (i == 2) && ckAutoPlot3.IsChecked == true || (i == 3) && ckAutoPlot4.IsChecked == true)
                        {
                            Plot[i].YAxes[0].VisibleRange = new DoubleRange(_dataSeries[i].YMin - 0.5 * deltaYMin, _dataSeries[i].YMax + 0.5 * deltaYMax);
                        }
                    }
                }
            }


            for (i = 0; i < _dataSeries.Length; i++)
            {
                if (bIsCfgChConfigured[i] == true)
                {
                    if ((_dataSeries[i].XMin < _dataSeries[i].XMax))
                    {
                        pViewModel.SharedXVisibleRange.SetMinMax(_dataSeries[i].XMin, _dataSeries[i].XMax);
                    }
                    break;
                }
            }
            
        }

        public FRAMEUSB DeQueueData()
        {
            FRAMEUSB? temp = null;
            lock (lockObj)
            {
                if (msg.queueSendReq.nCount() > 0) return msg.queueSendReq.DeToQueue();
            }
            return temp.GetValueOrDefault();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                msg.queueRcvReq.AddToQueue(fr);
                UpdateChartData();
            }
        }

        public void UpdateChartData()
        {
            int i;
            lock (lockObj)
            {
                for (i = msg.queueRcvReq.nCount(); i > 0; i--)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            CtrlFuncCode fOper = (CtrlFuncCode)(byte)(frame.tc.FunCode - FCOffset);
            lock (lockObj)
            {
                if (fOper == CtrlFuncCode.CONTINUOS || fOper == CtrlFuncCode.CONTINUOSEOE)
                {
                    CheckFrameContinousTrace(frame);
                }
                if (fOper == CtrlFuncCode.TRIGGERED || fOper == CtrlFuncCode.ALARM_HISOTRY)
                {
                    CheckFrameTriggeredTrace(frame);
                }
            }
        }

        public int GetNumberSendFrame()
        {
            return msg.queueSendReq.nCount();
        }

        public void StopCommandAndHidePanel()
        {
        }

        public void ShowCmdPanel()
        {          
        }

        public void EnterPanel()
        {
            FCOffset = 0;
            if (nDrvFamily == 4) FCOffset = (byte)(MainWindow.nGemnAxis * 100);
            isActive = true;
            ClearQueue();
            btStart.IsEnabled = true;
            RefreshDbase(xmlParser.GetObjectList(nDrvFamily));
            ReadSciConfig();        
        }

        public void ExitPanel()
        {
            isActive = false;
            StopFunctionLog();
            btStart.IsEnabled = true;
        }

        public void SaveSetting2Registry()
        {
            ModifyRegistry myReg = new ModifyRegistry();
            myReg.SubKey += "\\Setup";
            //Chanels
            myReg.Write("Ch1Select", Convert.ToString(cbxChan1.SelectedIndex));
            myReg.Write("Ch2Select", Convert.ToString(cbxChan2.SelectedIndex));
            myReg.Write("Ch3Select", Convert.ToString(cbxChan3.SelectedIndex));
            myReg.Write("Ch4Select", Convert.ToString(cbxChan4.SelectedIndex));

            //Color
            myReg.Write("Ch1Color", Convert.ToString(cbxCol1.SelectedIndex));
            myReg.Write("Ch2Color", Convert.ToString(cbxCol2.SelectedIndex));
            myReg.Write("Ch3Color", Convert.ToString(cbxCol3.SelectedIndex));
            myReg.Write("Ch4Color", Convert.ToString(cbxCol4.SelectedIndex));

            //Range
            myReg.Write("Ch1RangeMin", txtRangeYmin1.tb.Text);
            myReg.Write("Ch2RangeMin", txtRangeYmin2.tb.Text);
            myReg.Write("Ch3RangeMin", txtRangeYmin3.tb.Text);
            myReg.Write("Ch4RangeMin", txtRangeYmin4.tb.Text);
            myReg.Write("Ch1RangeMax", txtRangeYmax1.tb.Text);
            myReg.Write("Ch2RangeMax", txtRangeYmax2.tb.Text);
            myReg.Write("Ch3RangeMax", txtRangeYmax3.tb.Text);
            myReg.Write("Ch4RangeMax", txtRangeYmax4.tb.Text);
            
            //Monitor Mode
            myReg.Write("MonitorMode", Convert.ToString(cbxSelectTrigCont.SelectedIndex));
            myReg.Write("SampTime", Convert.ToString( cbxSamplingTime.SelectedIndex));
            myReg.Write("TimeRange", txtRangeX1.tb.Text);

            //Trigger
            myReg.Write("TrigSource", Convert.ToString(cbxTriggerSource.SelectedIndex));
            myReg.Write("TrigEdge", Convert.ToString( cbxTriggerEdge.SelectedIndex));
            myReg.Write("TrigLevel", txTriggerLevel.tb.Text);
            myReg.Write("TrigPosition", txtSetPositionTrigger.tb.Text);

            //Show Plot * Plot auto scale flag
            myReg.Write("Ch1Show", Convert.ToString(ckShow1.IsChecked));
            myReg.Write("Ch2Show", Convert.ToString(ckShow2.IsChecked));
            myReg.Write("Ch3Show", Convert.ToString(ckShow3.IsChecked));
            myReg.Write("Ch4Show", Convert.ToString(ckShow4.IsChecked));
            myReg.Write("Ch1Auto", Convert.ToString(ckAutoPlot1.IsChecked));
            myReg.Write("Ch2Auto", Convert.ToString(ckAutoPlot2.IsChecked));
            myReg.Write("Ch3Auto", Convert.ToString(ckAutoPlot3.IsChecked));
            myReg.Write("Ch4Auto", Convert.ToString(ckAutoPlot4.IsChecked));
            myReg.Write("SingleTrig", Convert.ToString(rbSingleTrigger.IsChecked));
            myReg.Write("NormalTrig", Convert.ToString(rbAutoTrigger.IsChecked));
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(UInt16 index) 
        {
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        unsafe private void CheckFrameContinousTrace(FRAMEUSB frame)
        {
            int nDataCh;
            int i;
            int nChannel;
            float control;
            TraceContinuos fControl = (TraceContinuos)frame.tc.Control;

            switch (fControl)
            {
                case TraceContinuos.STOP:
                    {
                   
                        break;
                    }
                case TraceContinuos.START:
                    {                                                                   
                        lock (lockObj)
                        {
                            if (bLogStart)
                            {
                                nRcvFrames = nRcvFrames + 1;
                                nChannel = 0;

                                nDataCh = frame.tcData.nLen/nChannelCfg;
                                for (nDataCh = 0, i = 0; nDataCh < bIsCfgChConfigured.Length;nDataCh++)
                                {
                                   
                                    if (bIsCfgChConfigured[nDataCh] == true)
                                    {
                                        for (int j = 0; j < frame.tcData.nLen / nChannelCfg; j++)
                                        {
                                            control = frame.tcData.data[i];
                                            dataLogCh[nDataCh].Enqueue(frame.tcData.data[i]);
                                            i = i + 1;
                                        }
                                    } 
                                }
                            }
                            break;
                        }
                    }
                case TraceContinuos.CFG:
                    {
                        break;
                    }
            }
        }

        private void CheckFrameTriggeredTrace(FRAMEUSB frame)
        {
            TraceTriggered control = (TraceTriggered)frame.trigger.Control;
            switch (control)
            {
                case TraceTriggered.STOP:
                    {
                        break;
                    }
                case TraceTriggered.STARTANDCHECK:
                    {
                        if (TrigStatus.Fill == Brushes.Green) TrigStatus.Fill = Brushes.LightGray;
                        else
                        {
                            TrigStatus.Fill = Brushes.Green;
                        }
                        
                        //REQUEST TRIGGER STATUS
                        if (bLogTrigStart == true)
                        {
                            if (frame.trigDataResp.Status == 1)
                                CheckFrameAndRequestTriggerData(frame);
                            else
                                SendCmdTriggerStart();
                        }
                        break;
                    }
                case TraceTriggered.CFG:
                    {
                        SendCmdTriggerStart();
                        break;
                    }
                case TraceTriggered.REQUESTDATA:
                    {
                        TrigStatus.Fill = Brushes.Green;
  
                        CheckFrameAndRequestTriggerData(frame);
                        break;
                    }

            }
        
        } // CheckFrameTriggeredTrace

        unsafe private void CheckFrameAndRequestTriggerData(FRAMEUSB frame)
        {
            FRAMEUSB txRequestData = new FRAMEUSB();
            txRequestData.CmdUsb = (byte)CMD.CMD_USB_SEND_FRAME;
            txRequestData.trigDataReq.FunCode = (byte)(CommFunction.CTRL_TRIGGER + FCOffset);
            if (bALARM_HISTORY) txRequestData.trigDataReq.FunCode = (byte)(txRequestData.trigDataReq.FunCode + 4); //CTRL_ALARM_HISTORY
            
            txRequestData.trigDataReq.Control = (byte)TraceTriggered.REQUESTDATA;
            UInt32 startAddress = 0;

            if (bLogTrigStart == false) return;

            //***** CH1
            // *** CHECK DATA CONFIG - (ALL CH DATA NOT RECEIVE)
            if (bIsCfgChConfigured[0] == true && bIsChTrigAllData[0] == false)
            {
                if (frame.trigDataResp.ChannelSelect == 0)
                {
                    for (int i = 0; i < frame.trigDataResp.Len; i++) dataLog.Enqueue(frame.trigDataResp.data[i]);
                    startAddress = (UInt32)frame.trigDataResp.Len + (UInt32)Convert.ToUInt16(msg.queueSendReq.SWAP16(frame.trigDataResp.Address)); //add phase(of timing loop) or adress m objects
                    nPointsTriggerLog += frame.trigDataResp.Len;
                }
                else startAddress = 0;

                if ((long)startAddress == NUMBUFFERFFT)
                {
                    bIsChTrigAllData[0] = true;
                }

                txRequestData.trigDataReq.ChannelSelect = 0;
                txRequestData.trigDataReq.Address = msg.queueSendReq.SWAP16((UInt16)startAddress);
                if ((long)startAddress < NUMBUFFERFFT) msg.queueSendReq.AddToQueue(txRequestData);
            }

            //***** CH2
            if ( bIsCfgChConfigured[1] == true && bIsChTrigAllData[1] == false && bIsChTrigAllData[0] == true )
            {
                if (frame.trigDataResp.ChannelSelect == 1)
                {
                    for (int i = 0; i < frame.trigDataResp.Len; i++) dataLog.Enqueue(frame.trigDataResp.data[i]);
                    startAddress = (UInt32)frame.trigDataResp.Len + (UInt32)Convert.ToUInt16(msg.queueSendReq.SWAP16(frame.trigDataResp.Address)); //add phase(of timing loop) or adress m objects
                    nPointsTriggerLog += frame.trigDataResp.Len;
                }
                else startAddress = 0;

                if ((long)startAddress == NUMBUFFERFFT)
                {
                    bIsChTrigAllData[1] = true;
                }

                txRequestData.trigDataReq.ChannelSelect = 1;
                txRequestData.trigDataReq.Address = msg.queueSendReq.SWAP16((UInt16)startAddress);
                if ((long)startAddress < NUMBUFFERFFT) msg.queueSendReq.AddToQueue(txRequestData);
            }

            //***** CH3
            if (bIsCfgChConfigured[2] == true && bIsChTrigAllData[2] == false && bIsChTrigAllData[0] == true && bIsChTrigAllData[1] == true)
            {
                if (frame.trigDataResp.ChannelSelect == 2)
                {
                    for (int i = 0; i < frame.trigDataResp.Len; i++) dataLog.Enqueue(frame.trigDataResp.data[i]);
                    startAddress = (UInt32)frame.trigDataResp.Len + (UInt32)Convert.ToUInt16(msg.queueSendReq.SWAP16(frame.trigDataResp.Address)); //add phase(of timing loop) or adress m objects
                    nPointsTriggerLog += frame.trigDataResp.Len;
                }
                else startAddress = 0;

                if ((long)startAddress == NUMBUFFERFFT)
                {
                    bIsChTrigAllData[2] = true;
                }

                txRequestData.trigDataReq.ChannelSelect = 2;
                txRequestData.trigDataReq.Address = msg.queueSendReq.SWAP16((UInt16)startAddress); 
                if ((long)startAddress < NUMBUFFERFFT) msg.queueSendReq.AddToQueue(txRequestData);
            }

            //***** CH4
            if (bIsCfgChConfigured[3] == true && bIsChTrigAllData[3] == false &&
                                            bIsChTrigAllData[0] == true &&
                                            bIsChTrigAllData[1] == true &&
                                            bIsChTrigAllData[2] == true)
            {
                if (frame.trigDataResp.ChannelSelect == 3)
                {
                    for (int i = 0; i < frame.trigDataResp.Len; i++) dataLog.Enqueue(frame.trigDataResp.data[i]);
                    startAddress = (UInt32)frame.trigDataResp.Len + (UInt32)Convert.ToUInt16(msg.queueSendReq.SWAP16(frame.trigDataResp.Address)); //add phase(of timing loop) or adress m objects
                    nPointsTriggerLog += frame.trigDataResp.Len;
                }
                else startAddress = 0;

                if ((long)startAddress == NUMBUFFERFFT)
                {
                    bIsChTrigAllData[3] = true;
                }

                txRequestData.trigDataReq.ChannelSelect = 3;
                txRequestData.trigDataReq.Address = msg.queueSendReq.SWAP16((UInt16)startAddress); 
                if ((long)startAddress < NUMBUFFERFFT) msg.queueSendReq.AddToQueue(txRequestData);
            }

            if (nPointsTriggerLog <= progressBar1.Maximum)
            {
                progressBar1.Value = nPointsTriggerLog;
            }

            bool bIsAllConfiguredChDataReceived;
            bIsAllConfiguredChDataReceived = bIsChTrigAllData[0] && 
                                             bIsChTrigAllData[1] && 
                                             bIsChTrigAllData[2] && 
                                             bIsChTrigAllData[3];

            if (bIsAllConfiguredChDataReceived == true)
            {      
                RefreshTrigPointsAddPoints();
                SendCmdTriggerStop();
                btStart.IsEnabled = true;
                bLogTrigStart = false;
                StopFunctionLog();
                TrigStatus.Fill = Brushes.LightGray;
                RefreshStopPlot(false);
                if (chKFFT.IsChecked == true)
                {
                    switch (NUMBUFFERFFT)
                    {
                        case 256: _transform.init(8);
                                break;
                        case 512: _transform.init(9);
                                break;
                        case 1024: _transform.init(10);
                                break;
                        default: return;
                    }   
                        ShowFFT();
                        RefreshStopPlot(false);
                  
                }
            }
            if (rbAutoTrigger.IsChecked == true && bIsAllConfiguredChDataReceived == true)
            {
                btStart_Click(null, null); // trigger new 
            }
        }

        // void SendCmdStart() - start log data plot signal 
        private void SendCmdStart()
        {
            FRAMEUSB txCfgUsbContTrace = new FRAMEUSB();
            txCfgUsbContTrace.CmdUsb = (byte)CMD.CMD_USB_SEND_FRAME;
            if (isHwInterfaceUSB)
            {
                txCfgUsbContTrace.tc.FunCode = (byte)((byte)CommFunction.CTRL_USB_DATA + FCOffset);
            }
            else
            {
                txCfgUsbContTrace.tc.FunCode = (byte)((byte)CommFunction.CTRL_TRACE + FCOffset);
            }
            txCfgUsbContTrace.tc.Control = (byte)TraceContinuos.START;
            nSendFrames = nSendFrames + 1;
            msg.queueSendReq.AddToQueue(txCfgUsbContTrace);
        }

        // void SendCmdStop() - stop log data plot signal 
        private void SendCmdStop()
        {
            FRAMEUSB txCfgUsbContTrace = new FRAMEUSB();
            txCfgUsbContTrace.CmdUsb = (byte)CMD.CMD_USB_SEND_FRAME;
            if (isHwInterfaceUSB)
            {
                txCfgUsbContTrace.tc.FunCode = (byte)((byte)CommFunction.CTRL_USB_DATA + FCOffset);
            }
            else
            {
                txCfgUsbContTrace.tc.FunCode = (byte)((byte)CommFunction.CTRL_TRACE + FCOffset);
            }
            txCfgUsbContTrace.tc.Control = (byte)TraceContinuos.STOP;

            msg.queueSendReq.AddToQueue(txCfgUsbContTrace);
        }

        // void SendCmdCfg() - config channel to log
        private void SendCmdCfg()
        {
            FRAMEUSB txCfgUsbContTrace = new FRAMEUSB();
            txCfgUsbContTrace.CmdUsb = (byte)CMD.CMD_USB_SEND_FRAME;
            if(isHwInterfaceUSB) 
            {
                txCfgUsbContTrace.tc.FunCode = (byte)((byte)CommFunction.CTRL_USB_DATA + FCOffset);
            }
            else
            {
                txCfgUsbContTrace.tc.FunCode = (byte)((byte)CommFunction.CTRL_TRACE + FCOffset);
            }
            
            txCfgUsbContTrace.tc.Control = (byte)TraceContinuos.CFG;
            txCfgUsbContTrace.tc.nCycleTime = msg.queueSendReq.SWAP16(Convert.ToUInt16(nCycle * (cbxSamplingTime.SelectedIndex + 5)));

            nChannelCfg = 0;
            progressBar1.Value = 0;

            nChannelOffsetLog[0] = 15;
            nChannelOffsetLog[1] = 7;
            nChannelOffsetLog[2] = 5;
            nChannelOffsetLog[3] = 3;


            baseTime = Convert.ToDouble(cbxSamplingTime.SelectedIndex + 5) / 1000;

            for (int i = 0; i < _dataSeries.Length; i++ ) _dataSeries[i].FifoCapacity = FifoSize;

            for (int i = 0; i < Plot.Length;i++)Plot[i].XAxis.AxisTitle = "Time (sec)";
            Plot[4].XAxis.AxisTitle = "Time (sec)";
            Plot[0].ChartTitle      = "CH1 : " + cbxChan1.Text;
            Plot[1].ChartTitle      = "CH2 : " + cbxChan2.Text;
            Plot[2].ChartTitle      = "CH3 : " + cbxChan3.Text;
            Plot[3].ChartTitle      = "CH4 : " + cbxChan4.Text;

            if ((((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text.Equals("Not Selected") == false) && 
                (ckShow1.IsChecked != false))
            {
                txCfgUsbContTrace.tc.Channel1 = Convert.ToByte(((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Value);
                bIsCfgChConfigured[0] = true;
                ShowPlot(0);
                ckShow1.IsChecked = true;
                nChannelCfg++;
            }
            else
            {
                txCfgUsbContTrace.tc.Channel1 = 255; // for file check;
                HidePlot(0);
                ckShow1.IsChecked = false;
            }

            if ((((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text.Equals("Not Selected") == false) && 
                (ckShow2.IsChecked != false))
            {
                txCfgUsbContTrace.tc.Channel2 = Convert.ToByte(((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Value);
                bIsCfgChConfigured[1] = true;
                nChannelCfg++;
                ShowPlot(1);
                ckShow2.IsChecked = true;
            }
            else
            {
                txCfgUsbContTrace.tc.Channel2 = 255; // for file check;
                HidePlot(1);
                ckShow2.IsChecked = false;
            }

            if ((((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text.Equals("Not Selected") == false) && 
                (ckShow3.IsChecked != false))
            {
                txCfgUsbContTrace.tc.Channel3 = Convert.ToByte(((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Value);
                bIsCfgChConfigured[2] = true;
                nChannelCfg++;
                ShowPlot(2);
                ckShow3.IsChecked = true;
            }
            else
            {
                txCfgUsbContTrace.tc.Channel3 = 255; // for file check;
                HidePlot(2);
                ckShow3.IsChecked = false;
            }

            if ((((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text.Equals("Not Selected") == false) && 
                (ckShow4.IsChecked != false))
            {
                txCfgUsbContTrace.tc.Channel4 = Convert.ToByte(((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Value);
                bIsCfgChConfigured[3] = true; 
                nChannelCfg++;
                ShowPlot(3);
                ckShow4.IsChecked = true;
            }
            else
            {
                txCfgUsbContTrace.tc.Channel4 = 255; // for file check;
                HidePlot(3);
                ckShow4.IsChecked = false;
            }

            if (bIsSinglePanel == false)
            {
                 ShowSinglePlot();
            }
            else 
            {
                 ShowMultiPlot();
            }

            if ((nChannelCfg > 0)) 
            {
                msg.queueSendReq.AddToQueue(txCfgUsbContTrace);
            }
            else
            {
                bLogStart = false;
                btStart.IsEnabled = true;
                return;
            }
   
            SendCmdStart();
        }

        private void SendCmdTriggerStop()
        {
            FRAMEUSB txCfgUsbContTrace = new FRAMEUSB();
            txCfgUsbContTrace.CmdUsb = (byte)CMD.CMD_USB_SEND_FRAME;
            txCfgUsbContTrace.trigger.FunCode = (byte)(CommFunction.CTRL_TRIGGER + FCOffset);
            if (bALARM_HISTORY) txCfgUsbContTrace.trigger.FunCode = (byte)(txCfgUsbContTrace.trigger.FunCode + 4); //CTRL_ALARM_HISTORY
            txCfgUsbContTrace.trigger.Control = (byte)TraceTriggered.STOP;
            msg.queueSendReq.AddToQueue(txCfgUsbContTrace);
        }

        private void SendCmdTriggerStart()
        {
            FRAMEUSB txCfgUsbContTrace = new FRAMEUSB();
            txCfgUsbContTrace.CmdUsb = (byte)CMD.CMD_USB_SEND_FRAME;
            txCfgUsbContTrace.trigger.FunCode = (byte)(CommFunction.CTRL_TRIGGER + FCOffset);
            if (bALARM_HISTORY) txCfgUsbContTrace.trigger.FunCode = (byte)(txCfgUsbContTrace.trigger.FunCode + 4); //CTRL_ALARM_HISTORY
            txCfgUsbContTrace.trigger.Control = (byte)TraceTriggered.START;
            msg.queueSendReq.AddToQueue(txCfgUsbContTrace);
        }

        // Second dataLogCh: PanelTraceSciChart.xaml.cs declares it as Queue<float>[] (Dequeue is used); only that one is built.
#if PIECE_DUPLICATE_FIELDS
        // members

        private ConcurrentQueue<float>[] dataLogCh = new ConcurrentQueue<float>[4]; // for 4 channels - logging
#endif


    }
}
