/*
 * Wraps one USB HID device as a frame queue pair. OpenConnection builds the device and subscribes
 * three callbacks: connect and disconnect set the myDeviceDetected flag, and data arrival turns
 * each 65-byte report into a frame in rcvData. Callers queue outgoing frames with
 * AddQueueFrameToSend, send them one per ReadAndWriteToDevice call, and pull received frames with
 * GetFrameFromQueueToRcv. lockObj1 guards both frame queues and lockObj guards the log text queue
 * that callers poll with GetMessageDebug.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using UsbHid;


namespace SelsaVan
{
    public class VelleRia: IHw
    { 

        //-------------- variables for USB interface
        private bool myDeviceDetected = false;
        /// <summary>
        /// Counters of receive callbacks and send attempts; nCntRx also counts null and
        /// wrong-length reports.
        /// </summary>
        private ulong nCntRx = 0, nCntTx = 0;
        public UsbHid.UsbHidDevice Device;

        /// <summary>
        /// Guards lstMessage only.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Shared by the receive callback and every method that touches rcvData or sendData, so
        /// enqueue and dequeue never interleave.
        /// </summary>
        private static readonly object lockObj1 = new object();
        private static readonly object lockObjRead = new object();
        private delegate void MarshalToForm(string action, string textToAdd);
        //-------------- variables for USB interface

        private Queue<String> lstMessage = new Queue<string>();
        /// <summary>
        /// Both IDs go unchanged into the UsbHidDevice constructor in OpenConnection.
        /// </summary>
        private int ProductID = 0x5710;
        private int VendorID = 0x483;
        FrameUsbQueue rcvData = new FrameUsbQueue();
        FrameUsbQueue sendData = new FrameUsbQueue();
        /// <summary>
        /// When false, most log lines are dropped. Exceptions from OpenConnection are logged either
        /// way.
        /// </summary>
        private Boolean bSetDebug = false;

        public VelleRia()
        {

        }

        /// <summary>
        /// Returns the flag as it stands right after Connect, so the result is true only if
        /// DeviceOnConnected has already run by then.
        /// </summary>
        public bool OpenConnection()
        {
         // Initialize the device for USB

            try
            {

                Device = new UsbHidDevice(VendorID, ProductID);
                Device.OnConnected +=
                    new UsbHidDevice.ConnectedDelegate(DeviceOnConnected);
                Device.OnDisConnected +=
                    new UsbHidDevice.DisConnectedDelegate(DeviceOnDisConnected);
                Device.DataReceived +=
                    new UsbHidDevice.DataReceivedDelegate(DeviceDataReceived);
                Device.Connect();

            }
            catch (Exception ex)
            {
                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " " + ex.ToString());

            }
            return (myDeviceDetected);

        }


        /// <summary>
        /// Reports of any length other than 65 bytes, and null reports, are dropped; with debug on
        /// they leave only a log line. Exceptions are swallowed.
        /// </summary>
        private void DeviceDataReceived(byte[] data)
        {
            string line;
	        lock(lockObj1)
            {
                try
                {
                    nCntRx++;
                    if (data != null)
                    {
                        if (data.Length == 65)
                        {
                            if (bSetDebug)
                            {
                                line = "";
                                for (int i = 0; i < data.Length; i++)
                                {
                                    // Each byte becomes two hex digits and a space, for example
                                    // 0x01 then 0xA0 gives "01 A0 ".
                                    line += String.Format("{0:X2} ", data[i]);
                                }
                                MyMarshalToForm(" Input: " + line);
                            }
                            rcvData.AddToQueue(rcvData.fromBytes(data, 0, data.Length));
                        }
                        else
                        {
                            if (bSetDebug)
                            {
                                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Rcv Data Wrong Len");
                            }
                        }
                    }
                    else
                    {
                        if (bSetDebug)
                        {
                            MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Rcv Data Null");
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void DeviceOnDisConnected()
        {
            myDeviceDetected = false;
             if (bSetDebug)
            {
                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Disconnected");
            }

        }

        private void DeviceOnConnected()
        {
            myDeviceDetected = true;
             if (bSetDebug)
            {
               MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Connected");
            }

        }

        /// <summary>
        /// Write the next queued frame to USB
        /// </summary>
        public void ReadAndWriteToDevice()
        {
            Byte[] dataTx;
            // Holding the same lock as the receive callback keeps the dequeue from racing a
            // concurrent enqueue.
            lock (lockObj1)
            {
                try
                {
                    if (Device.IsDeviceConnected)
                    {
                        dataTx = new byte[65];
                        // Takes exactly one frame per call. If getBytes yields fewer than 65
                        // bytes, Array.Copy throws, and the catch below logs it only in debug
                        // mode.
                        Array.Copy(sendData.getBytes(sendData.DeToQueue()), dataTx, 65);
                        string line;
                        if (bSetDebug)
                        {
                            line = "";
                            for (int i = 0; i < dataTx.Length; i++)
                            {
                                line += String.Format("{0:X2} ", dataTx[i]);
                            }
                            MyMarshalToForm(" Write: " + line);
                        }                      
                        // Counted before the send, so a send that throws is still counted.
                        nCntTx++;
                        Device.SendMessageBytes(dataTx);
                    }
                    else
                    {
                        if (bSetDebug)
                        {
                            MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + "  Device is Not Connected!!!!");
                        }
                    }

                }
                catch (Exception ex)
                {
                    if (bSetDebug)
                    {
                        MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " " + ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Expects Device to have been created by OpenConnection; otherwise the exception is caught
        /// and logged in debug mode.
        /// </summary>
        public void CloseConnection()
        {
            sendData.ClearQueue();
            rcvData.ClearQueue();
            try
            {
                myDeviceDetected = false;
                // A freshly built delegate on the same method and instance compares equal, so this
                // removes the handler added in OpenConnection.
                Device.OnConnected -= new UsbHidDevice.ConnectedDelegate(DeviceOnConnected);
                Device.OnDisConnected -= new UsbHidDevice.DisConnectedDelegate(DeviceOnDisConnected);
                Device.DataReceived -= new UsbHidDevice.DataReceivedDelegate(DeviceDataReceived);
                Device.Disconnect();
            }
            catch (Exception Ex)
            {
                if (bSetDebug)
                {
                    MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + "  " +  Ex.ToString());
                }
            }
        }

        /// <summary>
        /// Lines accumulate until read with GetMessageDebug or dropped with ResetMsgDebug.
        /// </summary>
        private void MyMarshalToForm(string textToDisplay)
        {
            // Log lines can come from the USB callback thread, hence the lock. The readers below
            // take it too.
            lock (lockObj)
            {
                lstMessage.Enqueue(textToDisplay);
            }
        }
        
        public void SetDebug (Boolean val)
        {
            bSetDebug = val;
        }

        public UInt16 nCountRcvQueue()
        {
            // The cast wraps in an unchecked context, so a count of 65536 reads as 0.
            return (UInt16) rcvData.nCount();
        }

        public void AddQueueFrameToSend (FRAMEUSB fr)
        {
            lock (lockObj1)
            {
                sendData.AddToQueue(fr);
            }
        }

        public FRAMEUSB GetFrameFromQueueToRcv () 
        {
            lock(lockObj1)
            {
                // An empty receive queue gives an empty frame.
                FRAMEUSB? frameData = null;
                // FRAMEUSB is a value type here. Check nCountRcvQueue first to tell a real frame
                // from the default one.
                if (rcvData.nCount() > 0) return rcvData.DeToQueue();
                else return frameData.GetValueOrDefault();
            }
        }

        public string GetMessageDebug()
        {
            lock (lockObj)
            {
                // Returns "" when empty. Callers can loop while nMsgDebug is above zero.
                if (lstMessage.Count > 0) return lstMessage.Dequeue();
                else return "";
            }
        }
        public int nMsgDebug()
        {
            lock (lockObj)
            {
                return lstMessage.Count;
            }
        }

        public void ResetMsgDebug()
        {
            lock (lockObj)
            {
                if (lstMessage.Count > 0) lstMessage.Clear();
            }
        }

        public void CleanQueues()
        {
            lock (lockObj1)
            {
                // Runs under lockObj1, so no frame from the receive callback lands midway through
                // the clear.
                if (rcvData.nCount() > 0) rcvData.ClearQueue();
                if (sendData.nCount() > 0) sendData.ClearQueue();
            }
        }

        public Boolean isOpenConnection()
        {
            // Reflects the last connect or disconnect callback, and CloseConnection clears it.
            return (myDeviceDetected);
        }

    }

}
