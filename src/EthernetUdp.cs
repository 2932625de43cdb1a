/*
 * Exchanges fixed-size frames with one device over UDP, after optionally starting an EtherCAT
 * kernel through a native library. OpenConnection reads a registry flag to decide whether the
 * native kernel is started. It then binds a socket on the master address and connects it to the
 * slave, both on port 7000. Callers queue outgoing frames with AddQueueFrameToSend, and each
 * ReadAndWriteToDevice call sends one queued frame, waits for one reply and queues the decoded
 * reply for GetFrameFromQueueToRcv. The frame queues and the debug message queue are shared
 * between these callers, and CloseConnection empties the frame queues and stops the kernel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Runtime.InteropServices;
using Utility.ModifyRegistry;

namespace SelsaVan
{
    /// <summary>
    /// isOpenConnection reports isOpen, which becomes false on a failed open, on any exception
    /// during an exchange and on close.
    /// </summary>
    class EthernetUdp : IHw
    {
        /// <summary>
        /// Guards the two frame queues and the debug message queue; being static, it is shared by
        /// every EthernetUdp instance.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Held for a whole send-and-receive exchange and during CloseConnection, so the socket is
        /// not closed while an exchange is under way. Also static and shared across instances.
        /// </summary>
        private static readonly object lockObj1 = new object();
        /// <summary>
        /// Local address the socket binds to; it must be set with SetIPEtherNetMaster before
        /// OpenConnection, since IPAddress.Parse throws on the empty default.
        /// </summary>
        private string IpMaster = "";
        /// <summary>
        /// Remote address the socket connects to; it must be set with SetIPEthernetSlave before
        /// OpenConnection.
        /// </summary>
        private string IpSlave;
        /// <summary>
        /// Hex dumps produced while debug is on, read back one at a time with GetMessageDebug.
        /// </summary>
        private Queue<string> lstMessage = new Queue<string>();
        /// <summary>
        /// nCntTx is raised before the Receive call, so an exchange that times out counts as sent
        /// but not as received.
        /// </summary>
        private ulong nCntRx = 0;
        private ulong nCntTx = 0;
        /// <summary>
        /// Decoded replies waiting to be taken by GetFrameFromQueueToRcv.
        /// </summary>
        private FrameUsbQueue rcvData = new FrameUsbQueue();

        /// <summary>
        /// Frames waiting to be sent, one taken per ReadAndWriteToDevice call.
        /// </summary>
        private FrameUsbQueue sendData = new FrameUsbQueue();
        private bool isOpen = false;
        private Socket sck;
        private bool bSetDebug = false;
        private string nDebugString = "";
        /// <summary>
        /// Set from the registry in OpenConnection; when true, no native kernel call is made,
        /// neither to start nor to stop.
        /// </summary>
        private bool bUseExtMaster = false;

        public EthernetUdp()
        {
        }

        public void SetIPEtherNetMaster(string IpAddressMaster)
        {
            IpMaster = IpAddressMaster;
        }

        public void SetIPEthernetSlave(string IpSlaveAddress)
        {
            IpSlave = IpSlaveAddress;
        }

        /// <summary>
        /// P/Invoke loads the library on the first call, so a missing DLL shows up as an exception
        /// inside OpenConnection rather than at construction.
        /// </summary>
        [DllImport("API_EtherCAT.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int RMC_InitKernel([param: MarshalAs(UnmanagedType.BStr)] ref String s, [param: MarshalAs(UnmanagedType.I4)] ref int iNumOfScannedNode);

        [DllImport("API_EtherCAT.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int RMC_SetOnlineMode([param: MarshalAs(UnmanagedType.I4)] int iMode);

        [DllImport("API_EtherCAT.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int RMC_Stop();

        /// <summary>
        /// Returns true only after the socket is bound and connected. With the external master both
        /// native steps are skipped and ret is forced to 0. Otherwise the kernel is initialised
        /// from the setup file and switched online. Each failure path shows a warning and returns
        /// false, whatever button the user presses.
        /// </summary>
        public bool OpenConnection()
        {
            int ret;
            int iNumOfScannedField;
            string strDefaultDir;
            ModifyRegistry myRegistry;
            MessageBoxResult result;
            
            try
            {
                iNumOfScannedField = 0;
                ret = 2;
                strDefaultDir = gConst.EoESetupFileName;
                myRegistry = new ModifyRegistry();
                myRegistry.SubKey += "\\Setup";
                // Any value other than the exact strings False or 0 turns the external master on;
                // for example True or 1 both skip the native kernel.
                bUseExtMaster = myRegistry.Read("UseExtMaster") == "False" || myRegistry.Read("UseExtMaster") == "0" ? false : true;

                if (bUseExtMaster)
                    ret = 0;
                else
                    ret = RMC_InitKernel(ref (strDefaultDir), ref (iNumOfScannedField));
                
                // A nonzero result from RMC_InitKernel leads to the message that the network must
                // be configured first.
                if (ret == 0)
                {
                    if (bUseExtMaster)
                        ret = 0;
                    else
                        ret = RMC_SetOnlineMode(2);

                    // Results 0 and 1 from RMC_SetOnlineMode are both accepted; any other value
                    // shows the drive-status warning.
                    if (ret == 0 || ret == 1)
                    {
                        // Waits half a second after the mode switch before the socket is opened.
                        System.Threading.Thread.Sleep(500);
                        sck = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                        sck.Bind(new IPEndPoint(IPAddress.Parse(IpMaster), 7000));
                        // Receive in ReadAndWriteToDevice throws after 1.5 seconds without a
                        // reply, which ends that exchange with isOpen set to false.
                        sck.ReceiveTimeout = 1500;
                        // Connecting a UDP socket only sets the default peer, so Send needs no
                        // address and Receive accepts datagrams only from the slave endpoint.
                        sck.Connect(IPAddress.Parse(IpSlave), 7000);
                        isOpen = true;
                        return true;
                    }
                    else
                    {
                        // The warning language follows ParserFile.Culture, with English for any
                        // culture not listed.
                        switch (ParserFile.Culture)
                        {
                            case ("en-US"):
                                result = MessageBox.Show("Drive could not switch to right status!", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                                break;
                            case ("ko-KR"):
                                result = MessageBox.Show("드라이브가 올바른 상태로 전환 할 수 없습니다!", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                                break;
                            case ("zh-CN"):
                                result = MessageBox.Show("驱动器无法转换为正常状态.", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                                break;
                            default:
                                result = MessageBox.Show("Drive could not switch to right status!", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                                break;
                        }
                    }
                }
                else
                {
                    switch (ParserFile.Culture)
                    {
                        case ("en-US"):
                            result = MessageBox.Show("Need to configure Ethernet network first!", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                            break;
                        case ("ko-KR"):
                            result = MessageBox.Show("이더넷 네트워크 설정을 먼저 구성해야합니다!", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                            break;
                        case ("zh-CN"):
                            result = MessageBox.Show("需设定网络连接.", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                            break;
                        default:
                            result = MessageBox.Show("Need to configure Ethernet network first!", "Confirmation", MessageBoxButton.YesNo,
                                                    MessageBoxImage.Warning);
                            break;
                    }                    
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block lands here, including a parse or bind error, and
                // shows this same message.
                switch (ParserFile.Culture)
                {
                    case ("en-US"):
                        result = MessageBox.Show("DLL import exception!", "Confirmation", MessageBoxButton.YesNo,
                                            MessageBoxImage.Warning);
                        break;
                    case ("ko-KR"):
                        result = MessageBox.Show("DLL 가져 오기 오류!", "Confirmation", MessageBoxButton.YesNo,
                                            MessageBoxImage.Warning);
                        break;
                    case ("zh-CN"):
                        result = MessageBox.Show("DLL读取错误.", "Confirmation", MessageBoxButton.YesNo,
                                            MessageBoxImage.Warning);
                        break;
                    default:
                        result = MessageBox.Show("DLL import exception!", "Confirmation", MessageBoxButton.YesNo,
                                            MessageBoxImage.Warning);
                        break;
                }
                // The socket is closed here only if it was created and is not connected.
                if (sck != null && !sck.Connected) sck.Close();
                isOpen = false;
                return false;
            }

            // Reached after either warning branch, with no socket opened.
            isOpen = false;
            return false;
        }

        /// <summary>
        /// Holds lockObj1 so the socket is not closed in the middle of an exchange. Exceptions
        /// while clearing or closing are swallowed, for example when no socket was ever created,
        /// and the finally block still runs.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                lock (lockObj1)
                {
                    sendData.ClearQueue();
                    rcvData.ClearQueue();
                    sck.Close();
                    isOpen = false;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The kernel is stopped only where OpenConnection started it: with the external
                // master no EtherCAT library is loaded. Without API_EtherCAT.dll OpenConnection showed
                // its DLL-import message and no kernel runs, so there is none to stop.
                try
                {
                    if (!bUseExtMaster) RMC_Stop();
                }
                catch (DllNotFoundException)
                {
                }
            }            
        }

        /// <summary>
        /// Only queues the line under lockObj; the caller reads it later through GetMessageDebug.
        /// </summary>
        private void MyMarshalToForm(string textToDisplay)
        {
            lock(lockObj)
            {
                lstMessage.Enqueue(textToDisplay);
            }
        }

        /// <summary>
        /// Performs one exchange: it takes the oldest queued frame, sends it, blocks for one reply
        /// and queues the decoded reply. lockObj1 is held for the whole exchange, and lockObj only
        /// around queue access, so frames can still be added while a reply is awaited. Any
        /// exception, such as a receive timeout, sets isOpen to false and drops the exchange.
        /// </summary>
        public void ReadAndWriteToDevice()
        {
            byte[] sendingBytes;
            string strData;
            int i;
            byte[] buffer;
            byte[] rcvPacket;
            int j;

            lock (lockObj1)
            {

                try
                {
                    lock (lockObj)
                    {
                        sendingBytes = sendData.getBytes(sendData.DeToQueue());
                    }

                    // Sends 28 bytes starting at index 1 of the marshalled frame, so byte 0 is not
                    // transmitted.
                    sck.Send(sendingBytes, 1, 28, SocketFlags.None);
                    if (bSetDebug)
                    {
                        strData = "";
                        // Each byte is written as two hex digits and a space; for example, 10
                        // becomes "0A ".
                        for (i = 0; i < sendingBytes.Length; i++)
                        {
                            strData += string.Format("{0:X2} ", sendingBytes[i]);
                        }
                        MyMarshalToForm(" Write: " + strData);
                    }
                    nCntTx++;
                    buffer = new byte[200];
                    int nRcvByte = sck.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                    nCntRx++;
                    rcvPacket = new byte[200];
                    // Received bytes move up by one, leaving rcvPacket[0] zero and mirroring the
                    // send that skips byte 0; a 28-byte reply fills indices 1 to 28.
                    for (j = 1; j <= nRcvByte; j++) rcvPacket[j] = buffer[j - 1];
                    lock (lockObj)
                    {
                        // fromBytes decodes only the first Marshal.SizeOf(FRAMEUSB) bytes of the
                        // 200.
                        rcvData.AddToQueue(rcvData.fromBytes(rcvPacket, 0, rcvPacket.Length));
                    }
                    if (bSetDebug)
                    {
                        strData = "";
                        // The input dump covers all 200 bytes, including the zero at index 0 and
                        // the unfilled tail.
                        for (i = 0; i < rcvPacket.Length; i++)
                        {
                            strData += string.Format("{0:X2} ", rcvPacket[i]);
                        }
                        MyMarshalToForm(" Input: " + strData);
                    }
                }
                catch (Exception ex)
                {
                    isOpen = false;
                }
            }
        }
        
        /// <summary>
        /// The count is cast to ushort, so 65536 waiting frames would read as 0.
        /// </summary>
        public ushort nCountRcvQueue()
        {
            return ((ushort)(rcvData.nCount()));
        }
        /// <summary>
        /// Queued under lockObj, so it can run while ReadAndWriteToDevice waits for a reply.
        /// </summary>
        public void AddQueueFrameToSend(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                sendData.AddToQueue(fr);
            }
        }
        
        public FRAMEUSB GetFrameFromQueueToRcv()
        {
            FRAMEUSB? fr = null;
            lock (lockObj)
            {
                // With an empty queue an empty frame is returned.
                if (rcvData.nCount() > 0) return (rcvData.DeToQueue());
                return (fr.GetValueOrDefault());
            }
        }

        public string GetMessageDebug()
        {
            // Returns the oldest debug line, or an empty string when none is waiting.
            if (lstMessage.Count > 0) return (lstMessage.Dequeue());
            else return "";
        }

        public int nMsgDebug()
        {
            return (lstMessage.Count);
        }

        public void ResetMsgDebug()
        {
            if (lstMessage.Count > 0) lstMessage.Clear();
        }
        
        /// <summary>
        /// Empties both frame queues under lockObj and leaves the socket and the debug messages as
        /// they are.
        /// </summary>
        public void CleanQueues()
        {
            lock(lockObj)
            {
                if (rcvData.nCount() > 0) rcvData.ClearQueue();
                if (sendData.nCount() > 0) sendData.ClearQueue();
            }
        }
        
        public bool isOpenConnection()
        {
            return (isOpen);
        }

        /// <summary>
        /// Turns the hex dumps in ReadAndWriteToDevice on or off; the change applies from the next
        /// exchange.
        /// </summary>
        public void SetDebug(bool val)
        {
            this.bSetDebug = val;
        }

    }
}
