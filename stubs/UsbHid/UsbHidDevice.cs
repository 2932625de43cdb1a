// Stand-in for the UsbHid library the USB link (src/VelleRia.cs) was written against; no registry serves it.
// It hands the work on to HidSharp: Connect opens the device with the given ids, each input report arrives
// through DataReceived, SendMessageBytes writes one report. With no such device, Connect leaves it disconnected.
using System;
using System.Threading;
using HidSharp;

namespace UsbHid
{
    public class UsbHidDevice
    {
        public delegate void ConnectedDelegate();
        public delegate void DisConnectedDelegate();
        public delegate void DataReceivedDelegate(byte[] data);

        public event ConnectedDelegate OnConnected;
        public event DisConnectedDelegate OnDisConnected;
        public event DataReceivedDelegate DataReceived;

        private readonly int vendorId, productId;
        private HidStream stream;

        public UsbHidDevice(int vendorId, int productId)
        {
            this.vendorId = vendorId;
            this.productId = productId;
        }

        public bool IsDeviceConnected
        {
            get { return stream != null; }
        }

        public bool Connect()
        {
            HidDevice device = DeviceList.Local.GetHidDeviceOrNull(vendorId, productId);
            HidStream opened;
            if (device == null || !device.TryOpen(out opened))
                return false;
            opened.ReadTimeout = Timeout.Infinite;
            stream = opened;
            new Thread(() => ReadReports(opened)) { IsBackground = true }.Start();
            if (OnConnected != null) OnConnected();
            return true;
        }

        private void ReadReports(HidStream from)
        {
            try
            {
                while (true)
                {
                    byte[] report = from.Read();
                    if (DataReceived != null) DataReceived(report);
                }
            }
            catch (Exception)
            {
                if (stream == from) Disconnect();
            }
        }

        public bool Disconnect()
        {
            HidStream closing = stream;
            if (closing == null)
                return false;
            stream = null;
            closing.Dispose();
            if (OnDisConnected != null) OnDisConnected();
            return true;
        }

        public bool SendMessageBytes(byte[] data)
        {
            HidStream to = stream;
            if (to == null)
                return false;
            to.Write(data);
            return true;
        }
    }
}
