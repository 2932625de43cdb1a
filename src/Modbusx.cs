/*
 * Wraps the native Modbusx.dll serial library behind the IHw interface, passing queued outgoing
 * frames to one device node and queuing the replies. The constructor initializes the library and
 * saves the enumerated port list to the registry. OpenConnection reads ComPort and Baudrate from
 * the same registry subkey. Callers add frames with AddQueueFrameToSend; each ReadAndWriteToDevice
 * call takes one frame, sends it through Modbusx_MEI and queues the reply, which
 * GetFrameFromQueueToRcv returns. With debug on, hex dumps of each exchange are queued as text for
 * a UI to poll with GetMessageDebug.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Runtime.InteropServices;
using Utility.ModifyRegistry;

namespace SelsaVan
{
    class Modbusx : IHw
    {
        /// <summary>
        /// Static, so every instance shares it; it is taken around frame queue adds and removes and
        /// around debug message enqueues.
        /// </summary>
        private static readonly object lockObj = new object();   // lock object
        /// <summary>
        /// Static and shared by all instances; it lets only one ReadAndWriteToDevice exchange run
        /// at a time.
        /// </summary>
        private static readonly object lockObj1 = new object();   // lock object
        /// <summary>
        /// Debug text lines, oldest first, filled by MyMarshalToForm and drained by
        /// GetMessageDebug.
        /// </summary>
        private Queue<string> lstMessage = new Queue<string>();
        private FrameUsbQueue rcvData = new FrameUsbQueue();
        private FrameUsbQueue sendData = new FrameUsbQueue();
	/// <summary>
	/// Both counters go up by one per exchange, whatever the reply length.
	/// </summary>
	private ulong nCntRx;
        private ulong nCntTx;
        private bool isOpen;
        private bool bSetDebug = false;
        /// <summary>
        /// Its SubKey gets "\Setup" appended in the constructor, so every Read and Write here uses
        /// that subkey.
        /// </summary>
        private ModifyRegistry reg = new ModifyRegistry();
        private byte NodeId;
        private string sNodeAddress;
        /// <summary>
        /// Counts consecutive exchanges that read zero bytes; any reply with bytes resets it to 0.
        /// </summary>
        private int ErrCnt = 0;

#region  API LAN
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_Init();

        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_PortClose();
  
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_DllVersion(
            [MarshalAs(UnmanagedType.I4)] out int Version);
    
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_GetEnumPortList(StringBuilder s,
            [MarshalAs(UnmanagedType.I4)] out int resultSize);

        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_PortOpen(
            [MarshalAs(UnmanagedType.LPStr)] String s,   
            [MarshalAs(UnmanagedType.I4)] int nBaud,   
            [MarshalAs(UnmanagedType.U1)] byte bParity,   
            [MarshalAs(UnmanagedType.U1)] byte bStopBit);
   
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_IsConnect(
            [MarshalAs(UnmanagedType.I4)] out int  nConnect);

        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_Delay(
            [MarshalAs(UnmanagedType.I4)] int dwWait);

        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_SetRetryCount(
            [MarshalAs(UnmanagedType.I4)] int nCount);

        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_SetNodeAddr(
            [MarshalAs(UnmanagedType.I1)] byte NodeId);
  
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_GetStatus(
            [MarshalAs(UnmanagedType.I4)] out int nState);
  
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_GetPacketString(
            [MarshalAs(UnmanagedType.LPStr)] String pTxBuf,
            [MarshalAs(UnmanagedType.LPStr)] String pRxBuf);
    
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_StringToHex(
            [MarshalAs(UnmanagedType.LPStr)] String s,
            [MarshalAs(UnmanagedType.LPArray), Out] byte[] pTarget, 
            [MarshalAs(UnmanagedType.I4)] out int nSize);
  
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_Hex2String(
            StringBuilder cData,
            [MarshalAs(UnmanagedType.LPArray), Out] byte[] pHexData, 
            [MarshalAs(UnmanagedType.I4)] int nLen);
  
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_ReadBytes(
            [MarshalAs(UnmanagedType.LPArray), In, Out] byte[] pBuf,  
            [MarshalAs(UnmanagedType.I4)] out int nSize);
  
        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_WriteBytes(
            [MarshalAs(UnmanagedType.LPArray), In, Out] byte[] pBuf, 
            [MarshalAs(UnmanagedType.I4)] int nSize);

        [DllImport("Modbusx.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern void Modbusx_MEI(
            [MarshalAs(UnmanagedType.I4)] int nEnCapSize,
            [MarshalAs(UnmanagedType.LPArray), In, Out] byte[] pTxBuf,
            [MarshalAs(UnmanagedType.LPArray), Out] byte[] pRxBuf,
            [MarshalAs(UnmanagedType.I4)] out int pRxSize);
#endregion
  
  	
        public Modbusx()
        {
            // Appended before the first registry write so the port list lands in the Setup subkey
            // that OpenConnection later reads.
            reg.SubKey += "\\Setup";

            try
            {
                Modbusx_Init();
                // The object starts with no port open; only OpenConnection opens one.
                Modbusx_PortClose();
                Modbusx_SetRetryCount(3);
                int Cnt;
                // The library writes the port list text into this 256-capacity builder; only the
                // text is stored, the count in Cnt is not.
                StringBuilder Buf = new StringBuilder(256);
                Modbusx_GetEnumPortList(Buf, out Cnt);  // para saber cuantos puertos están disponibles
                reg.Write("AllOfTheComPortList", Buf.ToString());
            }
            // Without Modbusx.dll the object is still made, with no port: the RS-422 link stays offline.
            catch (Exception ex) when (ex is System.IO.IOException || ex is DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// escribe cuál va a ser la el id o la dirección del nodo que vamos a consultar
        /// </summary>
        /// <param name="sNode"></param>
        public void SetNodeAddress(string sNode)
        {
            sNodeAddress = sNode;
            // Convert.ToByte accepts 0 to 255. A null string gives 0, "300" throws
            // OverflowException and "abc" throws FormatException, neither of which is caught here.
            NodeId = Convert.ToByte(sNodeAddress);
            try
            {
                // A missing DLL is ignored, so NodeId is still stored and is sent again on each
                // exchange in ReadAndWriteToDevice.
                Modbusx_SetNodeAddr(NodeId);
            }
            catch (DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// configura la conxion con el puerto serial
        /// </summary>
        /// <returns></returns>
        public bool OpenConnection()
        {
            try
            {
                // Closing first empties both frame queues and the old port, so a reopen starts
                // with no pending frames.
                CloseConnection();
                
                string NamePort = reg.Read("ComPort");
                string Baudrate = reg.Read("Baudrate");
                // The two trailing arguments are passed as 0 for parity and stop bit. A
                // non-numeric Baudrate makes Convert.ToInt32 throw FormatException, which this
                // catch does not handle.
                Modbusx_PortOpen(NamePort, Convert.ToInt32(Baudrate), 0, 0);

                int Cnt;
                // Any positive value from the library counts as connected; zero or negative leaves
                // isOpen false.
                Modbusx_IsConnect(out Cnt);
                if (Cnt > 0)
                    isOpen = true;
                else
                    isOpen = false;
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is DllNotFoundException)
            {
                isOpen = false;
                return false;
            }

            return isOpen;
        }

        /// <summary>
        /// cierra la conexion con el puerto
        /// </summary>
        public void CloseConnection()
        {
            // Cleared before the native close, so the state reads closed even if the close throws.
            isOpen = false;
            try
            {
                sendData.ClearQueue();
                rcvData.ClearQueue();
                Modbusx_PortClose();
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is DllNotFoundException)
            {
                isOpen = false;
            }
        }

        /// <summary>
        /// nuestro thread, en el cual se escribe, se lee y se administra los datos del puerto
        /// </summary>
        public void ReadAndWriteToDevice()
        {
            // lockObj is taken only briefly around queue access, so other threads can add frames
            // while the native call is running.
            lock (lockObj1)
            {
                try
                {
                    // Receives the reply written by Modbusx_MEI.
                    byte[] ch = new byte[262];
                    
                    FRAMEUSB fr1;
                    lock (lockObj)
                    {
                        fr1 = sendData.DeToQueue();
                    }
                    Byte[] data = sendData.getBytes(fr1);
 
                    // remueve el primer byte del array, si no envia mal  
                    for (int i = 1; i < data.Count(); ++i)
                      data[i - 1] = data[i];

                    // Shifting left and then shrinking by one drops the leading byte. For example,
                    // a serialized frame {A,B,C,D,E} is sent as the four bytes {B,C,D,E}.
                    System.Array.Resize<byte>(
                        ref data, data.Count() - 1);

                    int m_nFuncode = 18;
                    // The node address is set again before every exchange, so a SetNodeAddress
                    // call takes effect on the next frame.
                    Modbusx_SetNodeAddr(NodeId);
                    Modbusx_MEI(m_nFuncode, data, ch, out int nCountRead);
                    nCntTx++;
                    nCntRx++;
                    
                    byte[] rcvBytes = new byte[262];

                    // Clamping to 262 keeps the Array.Copy below within rcvBytes.
                    if (nCountRead > rcvBytes.Length)
                        nCountRead = rcvBytes.Length;

                    if (bSetDebug)
                    {
                        string sCh = "";
                        for (int nX = 0; nX < data.Length; nX++)
                        {
                            sCh += String.Format("{0:X2} ", data[nX]);
                        }
                        MyMarshalToForm(" Write: " + sCh);
                    }

                    if (nCountRead == 0)
                        ErrCnt++;
                    else
                        ErrCnt = 0;
                    // The port closes on the 31st consecutive empty read. The frame just taken
                    // from sendData is not put back, and isOpenConnection then reports false.
                    if(ErrCnt>30)
                    {
                        Modbusx_PortClose();
                        isOpen = false;
                        return;
                    }

                    // lo copiamos al arreglo
                    Array.Copy(ch, rcvBytes, nCountRead);

                    lock (lockObj)
                    {
                        // Only the first nCountRead bytes form the frame. Below the error
                        // threshold, an empty read still queues a frame built from zero bytes.
                        rcvData.AddToQueue(rcvData.fromBytes(rcvBytes, 0, nCountRead));
                    }
                    int nX2;
                    if (bSetDebug)
                    {
                        string sCh = "";
                        // The dump covers all 262 bytes of rcvBytes, so bytes past nCountRead show
                        // as 00.
                        for (nX2 = 0; nX2 < rcvBytes.Length; nX2++)
                        {
                            sCh += String.Format("{0:X2} ", rcvBytes[nX2]);
                        }

                        MyMarshalToForm(" Input: " + sCh);
                    }

                }
                catch (System.IO.IOException)
                {
                    // Only IOException is handled here; any other exception reaches the caller
                    // with the port left as it was.
                    Modbusx_PortClose();
                    isOpen = false;
                }
         }
        }

        // Marshals data from a non-UI thread to a form
        private void MyMarshalToForm(string textToDisplay)
        {
            // Uses the same lock as the frame queues, so debug enqueues from the exchange thread
            // do not overlap queue access.
            lock (lockObj)   // lock it
            {
                lstMessage.Enqueue(textToDisplay);
            }
        }

	public ushort nCountRcvQueue()
        {
            // The count is cast to ushort for the IHw caller.
            return (ushort)rcvData.nCount();
        }
        public void AddQueueFrameToSend(FRAMEUSB fr)
        {
            lock (lockObj)  // lock it
            {
                sendData.AddToQueue(fr);
            }
        }
        public FRAMEUSB GetFrameFromQueueToRcv()
        {
            lock (lockObj)  // lock it 
            {
                // With an empty queue this returns default(FRAMEUSB), all fields zeroed, so
                // callers should check nCountRcvQueue first to tell it from a real frame.
                FRAMEUSB? frAux = default(FRAMEUSB?);
                if (rcvData.nCount() > 0)
                    return rcvData.DeToQueue();
                return frAux.GetValueOrDefault();
            }
        }
        /// <summary>
        /// Returns the oldest message first, or an empty string when none are queued.
        /// </summary>
        public string GetMessageDebug()
        {
            if (lstMessage.Count > 0)
                return lstMessage.Dequeue();
            else
                return ""; // si no, retorna nada
        }
        public int nMsgDebug()
        {
            return lstMessage.Count;
        }
        public void ResetMsgDebug()
        {
            if (lstMessage.Count > 0)
                lstMessage.Clear();
        }
        /// <summary>
        /// Clears both frame queues under lockObj, unlike CloseConnection, and leaves the port
        /// state and debug messages untouched.
        /// </summary>
        public void CleanQueues()
        {
            lock (lockObj)   // lock it
            {
                if (rcvData.nCount() > 0)
                    rcvData.ClearQueue();
                if (sendData.nCount() > 0)
                    sendData.ClearQueue();
            }
        }
        /// <summary>
        /// Becomes false after CloseConnection, a failed open, an IOException during an exchange,
        /// or 31 consecutive empty reads.
        /// </summary>
        public bool isOpenConnection()
        {
            return isOpen;
        }

        /// <summary>
        /// The flag is read during each exchange, so a change applies from the next
        /// ReadAndWriteToDevice call.
        /// </summary>
        public void SetDebug(bool val)
        {
            bSetDebug = val;
        }
    }
}
