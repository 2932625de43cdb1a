/*
 * Connects the program to one drive over USB, Ethernet or RS-422 and moves frames between that
 * link and a fixed array of UI panels. Each ONLINE_ method validates its address, closes any
 * earlier link, stores the chosen link object in hw, opens it, records a slave node, sets every
 * panel's drive family and starts a 10 ms timer. On every tick, while holding lockObj, the timer
 * sends queued frames from the panels to hw and routes received frames back to panels by function
 * code and index. It also counts traffic for the diagnostics panel. CloseConnection stops the
 * timer, empties queues, sets hw to null and marks all slaves disconnected. SetPanel must run
 * before any connection, because every step reads pPanel.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Threading;
using DriveCM;
using System.Windows.Threading;

namespace SelsaVan 
{
    public class CommManager
    {
        /// <summary>
        /// Runs dispatcherTimer_Tick every 10 ms. Each ONLINE_ method starts it after a successful
        /// open, and CloseConnection stops it.
        /// </summary>
        DispatcherTimer tClock1 = null;
        /// <summary>
        /// Frame counters for one 25-tick report window. They are sent to panel 17 and then zeroed
        /// together.
        /// </summary>
        uint nTx = 0;
        uint nRx = 0;
        /// <summary>
        /// Counts received frames with function code 171. Those frames are also counted in nRx.
        /// </summary>
        uint nErrRx = 0;

        /// <summary>
        /// Index of the trace panel in pPanel. The loops that serve the other panels start at
        /// ePanelTrace + 2, which skips the trace panel and panel 1.
        /// </summary>
        const int ePanelTrace = 0;

        /// <summary>
        /// Set in SetPanel to the panel in slot 18. It stays null until SetPanel runs.
        /// </summary>
        PanelStatusBar DiagStatus;


        /// <summary>
        /// This class only reads this flag. If it is false when a received frame is waiting, the
        /// tick closes the link.
        /// </summary>
        public static Boolean DrvMatch = false;
        public static Boolean IsConnection = false;

        /// <summary>
        /// Holds 34 slots. SetPanel fills them, and every loop here runs over all 34, so each slot
        /// must hold a panel.
        /// </summary>
        private IPanel[] pPanel = new IPanel[34];
        
        /// <summary>
        /// One object per link type. hw points to one of these three, or to null.
        /// </summary>
        VelleRia hid = new VelleRia();
        
        EthernetUdp ethNet = new EthernetUdp();

        Modbusx modBus = new Modbusx();

        FrameUsbQueue csUsb = new FrameUsbQueue();

        ParserFile xmlParser = new ParserFile();

        /// <summary>
        /// Each NetworkHw also sits in HwNet, so a slave added through these fields appears in
        /// HwNet as well.
        /// </summary>
        NetworkHw netUsb = null;

        NetworkHw netEthernet = null;

        NetworkHw netModbus = null;

        /// <summary>
        /// Its order sets the meaning of the nHwNetSelected and nNetworkType indices: 0 is USB, 1
        /// is Ethernet, 2 is RS-422.
        /// </summary>
        List<NetworkHw> HwNet = new List<NetworkHw>();

        /// <summary>
        /// The tick, CloseConnection and OpenConnection share this lock. A Monitor lock can be
        /// taken again by the thread that holds it, so the tick can call CloseConnection without
        /// blocking itself.
        /// </summary>
        private static readonly Object lockObj = new Object();

        /// <summary>
        /// The active link. When it is null, the tick returns at once.
        /// </summary>
        IHw hw = null;

        /// <summary>
        /// Counts ticks with an open link, up to the 25-tick report. At 10 ms per tick, that is
        /// roughly 250 ms.
        /// </summary>
        uint nTickTimer = 0;
        /// <summary>
        /// Counts ticks in a row on which the link reports closed. An open tick sets it back to
        /// zero.
        /// </summary>
        uint nWDTimer = 0;

        /// <summary>
        /// Goes up by one for each received frame. This class never resets it.
        /// </summary>
        public int nRcvProgress = 0;

        IPAddress[] localIPs;

        /// <summary>
        /// Holds, for each device, the part of its name before the first '-', with trailing spaces
        /// trimmed. For example, "X200 - B" becomes "X200".
        /// </summary>
        List<string> SlaveDevName = new List<string>();
        /// <summary>
        /// The IPv4 addresses of the local host, filled by InitNetworkAdapter.
        /// </summary>
        List<string> NICIpAddress = new List<string>();

        /// <summary>
        /// Chooses the language of the validation message boxes. Unknown cultures fall back to
        /// English.
        /// </summary>
        string sCulture = "";
        public CommManager()
        {
            sCulture = ParserFile.Culture;

            // The XML device data is parsed first, so that AddNodeObject can later look up object
            // lists by model position.
            InitXmlParse();
            InitHwNet();
            InitNetworkAdapter();

            tClock1 = new DispatcherTimer(DispatcherPriority.Loaded);

            tClock1.Tick += new EventHandler(dispatcherTimer_Tick);
            // The interval is 10 ms. This is the base of the 25-tick report cycle and the 6-tick
            // watchdog.
            tClock1.Interval = new TimeSpan(0, 0, 0, 0, 10);

            
        }


        /// <summary>
        /// Starts the parser, builds the object list for each device index, and then collects the
        /// short device names in the same index order.
        /// </summary>
        private void InitXmlParse()
        {
            xmlParser.StartParser();

            for (int i = 0; i < xmlParser.GetNumDevices(); i++)
            {
                xmlParser.SetObjectList(i);
            }


            for (int i = 0; i < xmlParser.GetNumDevices(); i++)
            {
                SlaveDevName.Add(xmlParser.GetSlaveDeviceName(i).Split('-')[0].TrimEnd(' '));
            }
            
        }


        /// <summary>
        /// Creates the three link descriptors, all enabled, and adds them in the order that sets
        /// the HwNet indices.
        /// </summary>
        private void InitHwNet()
        {
            netUsb = new NetworkHw();
            netUsb.MasterName = "USB";
            netUsb.ImagePath = "/Images/UsbLogo.bmp";
            netUsb.IsEn = true;

            netEthernet = new NetworkHw();
            netEthernet.MasterName = "Ethernet";
            netEthernet.ImagePath = "/Images/Ethernet.bmp";
            netEthernet.IsEn = true;

            netModbus = new NetworkHw();
            netModbus.MasterName = "RS-422";
            netModbus.ImagePath = "/Images/EtherCatLogo.bmp";
            netModbus.IsEn = true;

            HwNet.Add(netUsb);
            HwNet.Add(netEthernet);
            HwNet.Add(netModbus);


        }

        /// <summary>
        /// Resolves the host's own name and keeps only IPv4 (InterNetwork) addresses, so IPv6
        /// entries are dropped.
        /// </summary>
        private void InitNetworkAdapter()
        {
            IPHostEntry iphostentry = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ipaddress in iphostentry.AddressList)
            {
                if (ipaddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    NICIpAddress.Add(ipaddress.ToString());
                }
            }
        }


        /// <summary>
        /// Copies the panels in and calls ExitPanel on each. It then enters only the PTP (12),
        /// trace (0) and status bar (18) panels. More than 34 panels would overflow pPanel.
        /// </summary>
        public void SetPanel(IPanel[] PanelAutomation)
        {
            
            for (int i = 0; i < PanelAutomation.Length; i++)
            {
                pPanel[i] = PanelAutomation[i];
                pPanel[i].ExitPanel();
            }


            DiagStatus = (PanelStatusBar)pPanel[18];//텍스트메시지
            

            ((PanelPTP)pPanel[12]).EnterPanel();

            ((PanelTraceSciChart)pPanel[ePanelTrace]).EnterPanel();
            ((PanelStatusBar)pPanel[18]).EnterPanel();

            // Shows the closed state at start-up, before any link exists.
            DiagStatus.SetStatus("Connection Closed", true);

            ((PanelFirmwarePopDialog)pPanel[28]).evtCloseUSBConnection += PanelNetwork_evtCloseUSBConnection;
        }

        /// <summary>
        /// The firmware dialog raises this event to drop the active link, whatever its type.
        /// </summary>
        private void PanelNetwork_evtCloseUSBConnection(object sender, EventArgs e)
        {
            CloseConnection();
        }

            

        /// <summary>
        /// Sends the same drive family to all 34 panels. Each ONLINE_ method calls it once the link
        /// is open.
        /// </summary>
        private void SetPanelDriveType(UInt16 nDrvType)
        {
            for (int i = 0; i < pPanel.Length; i++)
            {
                pPanel[i].SetDriveFamily(nDrvType);
            }
        }






        /// <summary>
        /// One cycle of traffic: send the queued Tx frames, pass on debug messages, route the
        /// received frames, then update the counters. If the link stays closed, a watchdog shuts it
        /// down.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            int j;

            FRAMEUSB canRxFrame;
            string sTmp;

            UInt16 macid;

            bool bOW = false;


            try
            {
                // Passing bOW by ref lets the finally block release the lock only when it was
                // actually taken. The early return below also passes through that finally block.
                Monitor.Enter(lockObj, ref bOW);
                if (hw == null) return;

                if (hw.isOpenConnection())
                {
                    IsConnection = true;
                    // An open tick clears the watchdog, so only closed ticks in a row count toward
                    // the shutdown.
                    nWDTimer = 0;

                    

                    nTickTimer++;
                    // Queue Tx
                    while (pPanel[ePanelTrace].GetNumberSendFrame() > 0)
                    {
                        if (hw.isOpenConnection())
                        {
                            hw.AddQueueFrameToSend(pPanel[ePanelTrace].DeQueueData());
                            hw.ReadAndWriteToDevice();
                            
                            nTx++;
                        }
                        else
                        {
                            break;
                        }
                    }

                   

                    // Queue Tx
                    j = 0;
                    // Panel 1 is served only while it is active, and at most 19 frames per tick. j
                    // goes up before the test, so frames go out at j = 1 to 19 and the loop stops
                    // at j = 20.
                    if (pPanel[1].isPanelActive())
                        while (pPanel[1].GetNumberSendFrame() > 0)
                        {
                            j++;
                            if (hw.isOpenConnection() && j < 20)
                            {
                                hw.AddQueueFrameToSend(pPanel[1].DeQueueData());
                                hw.ReadAndWriteToDevice();
                              
                                nTx++;
                            }
                            else
                            {
                                break;
                            }
                        }


                    // Queue Tx
                    for (j = ePanelTrace + 2; j < pPanel.Length; j++)
                    {
                        // The other panels send at most one frame each per tick. An inactive panel
                        // still sends a frame it has waiting. A closed link ends the loop for all
                        // later panels.
                        if (pPanel[j].isPanelActive() || pPanel[j].GetNumberSendFrame() > 0)
                            if (hw.isOpenConnection())
                            {

                                {
                                    if (pPanel[j].GetNumberSendFrame() > 0)
                                    {
                                        hw.AddQueueFrameToSend(pPanel[j].DeQueueData());
                                        hw.ReadAndWriteToDevice();
                               
                                        nTx++;
                                    }
                                    
                                }
                            }
                            else
                            {
                                break;
                            }
                    }


                    // Check if debug is active
                    if (pPanel[17].isPanelActive())
                    {
                        // Debug capture in hw follows whether panel 17 is active, and is switched
                        // off when it is not.
                        hw.SetDebug(true);

                        // Check la quantita dei debug
                        if (hw.nMsgDebug() > 0)
                        {
                            // The count is taken once, so every waiting message is shown this
                            // tick although GetMessageDebug removes them one by one.
                            for (j = hw.nMsgDebug(); j > 0; j--)
                            {
                                ((PanelComDiag)pPanel[17]).UpdateList(hw.GetMessageDebug());

                            }


                        }
                    }
                    else
                    {
                        hw.SetDebug(false);
                    }


                    // Queue Rx
                    while (hw.nCountRcvQueue() > 0)
                    {
                        // The first frame that arrives while DrvMatch is false closes the link and
                        // toggles the Online button. The return is needed because CloseConnection
                        // has set hw to null.
                        if (!DrvMatch) 
                        {
                            IsConnection = false;
                            
                            CloseConnection();

                            MainWindow.AppWindow.Online_Click();
                            return;
                        }

                        canRxFrame = hw.GetFrameFromQueueToRcv();
                        nRx++;
                        nRcvProgress++;

                        // These function codes belong to the trace and go only to the trace panel.
                        if (canRxFrame.tcData.FunCode == 100 ||
                            canRxFrame.tcData.FunCode == 101 ||
                            canRxFrame.tcData.FunCode == 103 ||

                            canRxFrame.tcData.FunCode == 200 ||
                            canRxFrame.tcData.FunCode == 201 ||
                            canRxFrame.tcData.FunCode == 203 ||
                            canRxFrame.tcData.FunCode == 105 )
                        {

                            pPanel[ePanelTrace].AddtoQueue(canRxFrame);

                        }
                        else if (canRxFrame.tcData.FunCode == 43)
                        {

                            // Code 43 reaches panel 1 only when no trace is running and panel 1 is
                            // active. The chart is then redrawn.
                            if (!((PanelTraceSciChart)pPanel[ePanelTrace]).IsTraceRunning())
                            {
                                if (pPanel[1].isPanelActive())
                                {
                                    pPanel[1].AddtoQueue(canRxFrame);
                                    ((PanelDataBaseModel)pPanel[1]).UpdateChartData();
                                }

                            }


                            sTmp = System.Convert.ToString(csUsb.SWAP16(canRxFrame.sd.Index), 16);
                            // The swapped Index decides routing. A panel from slot 2 up gets the
                            // frame only if it is active and isObjectListed accepts this value.
                            macid = csUsb.SWAP16(canRxFrame.sd.Index);


                            for (j = ePanelTrace + 2; j < pPanel.Length; j++)
                            {
                                if (pPanel[j].isPanelActive())
                                {
                                    if (pPanel[j].isObjectListed(macid)) pPanel[j].AddtoQueue(canRxFrame);
                                    
                                }
                            }

                        }

                        // This is a separate if, not part of the chain above. A code 171 frame
                        // therefore adds to both nRx and nErrRx, so one such frame counts twice in
                        // the reported Rx total.
                        if (canRxFrame.tcData.FunCode == 171)
                        {
                            nErrRx++;
                        }
                    }

                    // On tick 25 the counts are reported and reset and the receive LED turns on.
                    // On tick 12 it turns off, so the LED blinks once about every 250 ms.
                    if (nTickTimer >= 25)
                    {

                        ((PanelComDiag)pPanel[17]).SetProgrRxTX(((int)nTx), ((int)(nRx + nErrRx))); // consloe debug 
                        nTickTimer = 0;

                        nTx = 0;
                        nRx = 0;
                        nErrRx = 0;
                        DiagStatus.SetLedRcv(1);
                    }
                    else if (nTickTimer == 12)
                    {
                        DiagStatus.SetLedRcv(0);
                    }


                }
                else
                {
                    // The check is a pre-increment with > 5, so the sixth closed tick in a row
                    // closes the link and toggles the Online button.
                    if (++nWDTimer > 5)
                    {
                        IsConnection = false;
                        CloseConnection();

                        MainWindow.AppWindow.Online_Click();
                    }
                }
            }
            finally
            {

                if (bOW) Monitor.Exit(lockObj);
            }
        }


        /// <summary>
        /// Does nothing when no link exists. The timer is stopped before the queues are cleaned and
        /// the link is closed. Setting hw to null makes any tick that still runs return at once.
        /// Every slave is marked disconnected at the end.
        /// </summary>
        public void CloseConnection()
        {
            bool bOW = false;

            try
            {
                Monitor.Enter(lockObj, ref bOW);
                if (hw != null)
                {
                    ((PanelTraceSciChart)pPanel[ePanelTrace]).StopFunctionLog();
                    nWDTimer = 0;

                    tClock1.Stop();
                    hw.CleanQueues();
                    hw.CloseConnection();
                    hw = null;

                    DiagStatus.SetStatus("Connection Closed", true);

                    ClearAllQueuesPanel();
                    DiagStatus.SetLedRcv(0);
                    ResetConnectionFlag();

                    
                }
            }
            finally
            {
                if (bOW) Monitor.Exit(lockObj);
            }
        }

        /// <summary>
        /// Opens nothing itself. It only calls EnterPanel again on each active panel once a link is
        /// set, under the shared lock.
        /// </summary>
        private void OpenConnection()
        {
            int i;
            bool bOW = false;

            try
            {
                Monitor.Enter(lockObj, ref bOW);
                if (hw != null)
                {
                    for (i = 0; i < pPanel.Length; i++)
                    {
                        if (pPanel[i].isPanelActive())
                        {
                            pPanel[i].EnterPanel();
                        }
                    }
                }
            }
            finally
            {
                if (bOW) Monitor.Exit(lockObj);
            }

        }

        /// <summary>
        /// Returns true for the decimal strings 0 to 255. Input that is not one to three digits
        /// returns false without a message.
        /// </summary>
        private Boolean CheckModbusAddress(string sAddr)
        {
            // The pattern is anchored, so only one to three digits pass it and Convert.ToInt16
            // cannot throw. Input that does not match returns false.
            Match match1 = Regex.Match(sAddr, @"^[0-9]{1,3}$");

            if (match1.Success)
            {
                // Three digits allow values up to 999. For example, "300" shows the range message
                // and returns false.
                if (Convert.ToInt16(sAddr) < 0 || Convert.ToInt16(sAddr) >= 256)
                {
                    switch (sCulture)
                    {
                        case ("en-US"):
                            MessageBox.Show("Modbus Address : Range invalid! (0~255)");
                            break;
                        case ("ko-KR"):
                            MessageBox.Show("모드버스 주소 : 범위 설정 오류! (0~255)");
                            break;
                        case ("zh-CN"):
                            MessageBox.Show("所有的Bus, 范围出错 (0~255)");
                            break;
                        default:
                            MessageBox.Show("Modbus Address : Range invalid! (0~255)");
                            break;
                    }
                    return false;
                }
            }
            return match1.Success;
        }


        /// <summary>
        /// Returns true only for four dot-separated parts that are each 0 to 255. Unlike the Modbus
        /// check, a string of the wrong shape also shows a message.
        /// </summary>
        private Boolean CheckIpSlaveAddress(string sIpAddr)
        {
            // The pattern is anchored, so only four dot-separated parts of one to three digits
            // reach the split, and Convert.ToInt16 cannot throw on them.
            Match match1 = Regex.Match(sIpAddr, @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$");

            if (match1.Success)
            {
                string[] arrIpAdress = sIpAddr.Split('.');
                for (int i = 0; i < arrIpAdress.Length; i++)
                {
                    if (Convert.ToInt16(arrIpAdress[i]) < 0 || Convert.ToInt16(arrIpAdress[i]) >= 256)
                    {
                        switch (sCulture)
                        {
                            case ("en-US"):
                                MessageBox.Show("Ip Address : not correct format => ex ... 172.16.17.145");
                                break;
                            case ("ko-KR"):
                                MessageBox.Show("Ip 주소 : 올바른 형식이 아닙니다. => 예 ... 172.16.17.145");
                                break;
                            case ("zh-CN"):
                                MessageBox.Show("IP地址：格式不正确=>是 ... 172.16.17.145.");
                                break;
                            default:
                                MessageBox.Show("Ip Address : not correct format => ex ... 172.16.17.145");
                                break;
                        }

                        return false;
                    }
                }
            }
            else
            {
                switch (sCulture)
                {
                    case ("en-US"):
                        MessageBox.Show("Ip Address : not correct format => ex ... 172.16.17.145");
                        break;
                    case ("ko-KR"):
                        MessageBox.Show("Ip 주소 : 올바른 형식이 아닙니다. => 예 ... 172.16.17.145");
                        break;
                    case ("zh-CN"):
                        MessageBox.Show("IP地址：格式不正确=>是 ... 172.16.17.145.");
                        break;
                    default:
                        MessageBox.Show("Ip Address : not correct format => ex ... 172.16.17.145");
                        break;
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Marks every slave on all three networks as disconnected and paints it red. The ONLINE_
        /// methods run it before switching links.
        /// </summary>
        private void ResetConnectionFlag()
        {
            for (int i = 0; i < netUsb.Slaves.Count; i++)
            {
                netUsb.Slaves[i].isConnected = false;
                netUsb.Slaves[i].Background = Brushes.Red;
            }

            for (int i = 0; i < netEthernet.Slaves.Count; i++)
            {
                netEthernet.Slaves[i].isConnected = false;
                netEthernet.Slaves[i].Background = Brushes.Red;
            }

            for (int i = 0; i < netModbus.Slaves.Count; i++)
            {
                netModbus.Slaves[i].isConnected = false;
                netModbus.Slaves[i].Background = Brushes.Red;
            }


        }

        /// <summary>
        /// Empties the queue of all 34 panels, so frames from one link are not sent or shown on the
        /// next.
        /// </summary>
        private void ClearAllQueuesPanel()
        {
            for (int i = 0; i < pPanel.Length; i++)
            {
                pPanel[i].ClearQueue();
            }

        }
      

        void btApplyMaster_Click(string sIp)
        {
            ethNet.SetIPEtherNetMaster(sIp);
        }

        /// <summary>
        /// Looks only at the first slave of the selected network. It is false when HwNet or that
        /// network's slave list is empty.
        /// </summary>
        public Boolean IsOnline(int nHwNetSelected)
        {
            if (HwNet.Count == 0 || HwNet[nHwNetSelected].Slaves.Count == 0) return false;


            return HwNet[nHwNetSelected].Slaves[0].isConnected;
        }

        /// <summary>
        /// Closes the active link, whatever its type, and then removes the selected network's
        /// slaves. It does nothing when that network has no slaves.
        /// </summary>
        public void CloseChannel(int nHwNetSelected, int nDriveFamily)
        {
            if (HwNet.Count == 0 || HwNet[nHwNetSelected].Slaves.Count == 0) return;


            CloseConnection();
            HwNet[nHwNetSelected].Slaves.Clear();

        }



        /// <summary>
        /// Builds a slave for product nProductSelected, with a 1-based nPos and a NetType that
        /// matches its HwNet index. It adds the slave only when the network's rule allows, and then
        /// reloads panel 1 with that model's object list.
        /// </summary>
        public void AddNodeObject(int nHwNetSelected, int nProductSelected, string sInfo)
        {

            NetworkHw net = HwNet[nHwNetSelected];
            if (net != null)
            {
                string sTemp = gConst.ProductTypeArray[nProductSelected];
                SlaveElement s = new SlaveElement();
                s.SlaveName = sTemp;
                s.nPosXmlModel = nProductSelected;

                // A USB slave is added only to an empty list, so USB keeps at most one. Ethernet
                // and RS-422 add a new slave on each call with a valid address.
                if (net.MasterName.StartsWith("USB") & net.Slaves.Count == 0)
                {

                    s.nPos = netUsb.Slaves.Count + 1;
                    s.NetType = 0;
                    netUsb.Slaves.Add(s);

                    ((PanelDataBaseModel)pPanel[1]).RefreshDbase(xmlParser.GetObjectList(s.nPosXmlModel));
                }
                else if (net.MasterName.StartsWith("Ethernet"))
                {
                    s.nPos = netEthernet.Slaves.Count + 1;
                    s.NetType = 1;

                    // An invalid address adds nothing and only shows the check's message.
                    if (CheckIpSlaveAddress(sInfo))
                    {
                        s.IpAddress = sInfo;

                        ethNet.SetIPEthernetSlave(s.IpAddress);

                        netEthernet.Slaves.Add(s);

                        ((PanelDataBaseModel)pPanel[1]).RefreshDbase(xmlParser.GetObjectList(s.nPosXmlModel));
                    }
                }
                else if (net.MasterName.StartsWith("RS-422"))
                {
                    s.nPos = netModbus.Slaves.Count + 1;
                    s.NetType = 2;

                    if (CheckModbusAddress(sInfo))
                    {
                        s.Rs422NodeID = sInfo;

                        modBus.SetNodeAddress(s.Rs422NodeID);

                        netModbus.Slaves.Add(s);

                        ((PanelDataBaseModel)pPanel[1]).RefreshDbase(xmlParser.GetObjectList(s.nPosXmlModel));
                    }


                }



            }
        }

        /// <summary>
        /// An invalid node ID returns false before anything changes. Otherwise it replaces any
        /// earlier link with modBus, sets the node address, and opens the link. It returns true
        /// only if the open succeeds.
        /// </summary>
        public Boolean ONLINE_MODBUS(int nNetworkType, int nDriveFamily, String sTargetId)
        {

            Boolean status = false;

            if (!CheckModbusAddress(sTargetId)) return status;

            ResetConnectionFlag();
            if (hw == null) hw = modBus;
            else if (hw != null)
            {

                ((PanelTraceSciChart)pPanel[ePanelTrace]).ExitPanel();
                // The earlier link is closed under the lock before hw is replaced, so no tick sees
                // the old link half torn down.
                CloseConnection();
                hw = modBus;
            }

            modBus.SetNodeAddress(sTargetId);
            if (hw.OpenConnection())
            {
                
                AddNodeObject(nNetworkType, nDriveFamily, sTargetId);

                // Slaves[0] is taken on the assumption that AddNodeObject added a node. If the
                // list was already populated, this reads an older node.
                SlaveElement s = HwNet[nNetworkType].Slaves[0];
                s.nPosXmlModel = nDriveFamily;

                SetPanelDriveType((UInt16)s.nPosXmlModel);

                ClearAllQueuesPanel();

                ((PanelTraceSciChart)pPanel[ePanelTrace]).SetHwInterfaceType(nNetworkType, false);

                // The timer starts before the active panels are entered again, and the slave is
                // then shown as connected.
                tClock1.Start();
                OpenConnection();

                // A gold background marks an RS-422 or Ethernet connection, and green marks USB.
                s.Background = Brushes.Gold;
                DiagStatus.SetStatus("RS-422 Connected", false);
                s.isConnected = true;
                status = s.isConnected;

            }

            return status;
        }

        /// <summary>
        /// Follows the same order as ONLINE_MODBUS. Only the target IP is checked here. sLocalIp
        /// goes to the master unchecked.
        /// </summary>
        public Boolean ONLINE_ENET(int nNetworkType, int nDriveFamily, String sLocalIp, String sTargetIp)
        {
            Boolean status = false;

            if (!CheckIpSlaveAddress(sTargetIp)) return status;

            ResetConnectionFlag();

            if (hw == null) hw = ethNet;
            else if (hw != null)
            {
                ((PanelTraceSciChart)pPanel[ePanelTrace]).ExitPanel();
                CloseConnection();
                hw = ethNet;
            }

            ethNet.SetIPEtherNetMaster(sLocalIp);
            ethNet.SetIPEthernetSlave(sTargetIp);
            if (hw.OpenConnection())
            {
                
                AddNodeObject(nNetworkType, nDriveFamily, sTargetIp);

                SlaveElement s = HwNet[nNetworkType].Slaves[0];
                s.nPosXmlModel = nDriveFamily;

                SetPanelDriveType((UInt16)s.nPosXmlModel);

                ClearAllQueuesPanel();

                ((PanelTraceSciChart)pPanel[ePanelTrace]).SetHwInterfaceType(nNetworkType, false);

                tClock1.Start();
                OpenConnection();

                s.Background = Brushes.Gold;
                DiagStatus.SetStatus("Ethernet Connected", false);
                s.isConnected = true;
                status = s.isConnected;
            }

            return status;
        }

        /// <summary>
        /// USB needs no address, so nothing is checked before the switch, and an empty string is
        /// passed to AddNodeObject.
        /// </summary>
        public Boolean ONLINE_USB(int nNetworkType, int nDriveFamily)
        {

            Boolean status = false;

            ResetConnectionFlag();
            if (hw == null) hw = hid;
            else if (hw != null)
            {

                ((PanelTraceSciChart)pPanel[ePanelTrace]).ExitPanel();
                CloseConnection();
                hw = hid;
            }

            if (hw.OpenConnection())
            {             
                AddNodeObject(nNetworkType, nDriveFamily, "");

                SlaveElement s = HwNet[nNetworkType].Slaves[0];
                s.nPosXmlModel = nDriveFamily;

                SetPanelDriveType((UInt16)s.nPosXmlModel);

                ClearAllQueuesPanel();

                ((PanelTraceSciChart)pPanel[ePanelTrace]).SetHwInterfaceType(nNetworkType, true);

                tClock1.Start();
                OpenConnection();

                s.Background = Brushes.Green;
                DiagStatus.SetStatus("USB Connected", false);
                s.isConnected = true;
                status = s.isConnected;
            }

            return status;
        }
    }
}
