// The Ethernet link through the program's own transport: EthernetUdp and BaseProtocol, joined as CommManager joins
// them (SetIPEtherNetMaster, SetIPEthernetSlave, OpenConnection, then per frame AddQueueFrameToSend +
// ReadAndWriteToDevice + GetFrameFromQueueToRcv), against the stand-in drive of stubs/DriveStandIn on 127.0.0.2.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SelsaVan;
using Xunit;

namespace DriveSupportTool.Tests
{
    // EthernetUdp binds 127.0.0.1:7000: tests that open it must not run at the same time (xunit runs a collection in turn).
    [Collection("UDP port 7000")]
    public class EthernetDriveTests
    {
        const string PcIp = "127.0.0.1", DriveIp = "127.0.0.2";

        static EthernetUdp Open()
        {
            EthernetUdp hw = new EthernetUdp();
            hw.SetIPEtherNetMaster(PcIp);
            hw.SetIPEthernetSlave(DriveIp);
            Assert.True(hw.OpenConnection());
            return hw;
        }

        // With the external master (the setting is missing here) closing calls no EtherCAT library, which is not here.
        static void Close(EthernetUdp hw)
        {
            hw.CloseConnection();
            Assert.False(hw.isOpenConnection());
        }

        // One exchange as CommManager's timer tick makes it: the panel's next frame out, the drive's reply back.
        static FRAMEUSB Exchange(EthernetUdp hw, BaseProtocol msg)
        {
            hw.AddQueueFrameToSend(msg.DeQueueData());
            hw.ReadAndWriteToDevice();
            Assert.True(hw.isOpenConnection());
            Assert.Equal(1, hw.nCountRcvQueue());
            return hw.GetFrameFromQueueToRcv();
        }

        // Reads may ask for another width than the object's (PanelManual reads the word 0x2600 as a dword); the reply
        // carries the object's own width and is decoded as the panels decode it.
        [Fact]
        public unsafe void ParameterWrittenIsReadBack()
        {
            using (Process drive = StartStandIn())
            {
                EthernetUdp hw = null;
                try
                {
                    hw = Open();
                    BaseProtocol msg = new BaseProtocol();
                    msg.WriteSdoWord(0x2600, 0, 0x1234);
                    msg.ReadSdoDWord(0x2600, 0);
                    msg.WriteSdoSDWord(0x6064, 0, -100000);
                    msg.ReadSdoWord(0x6064, 0);
                    msg.WriteSdoArrByte(0x240D, 0, "Axis-7".ToCharArray());
                    msg.ReadSdoWordLen(0x240D, 0, 2);
                    msg.ReadSdoWord(0x100A, 0);

                    FRAMEUSB ack = Exchange(hw, msg);
                    Assert.Equal(43, ack.sd.FunCode);
                    Assert.Equal(0x80, ack.sd.ProtocolCtrl);

                    FRAMEUSB word = Exchange(hw, msg);
                    Assert.Equal(0, word.sd.ProtocolCtrl);
                    Assert.Equal(0x2600, msg.SWAP16(word.sd.Index));
                    Assert.Equal(0x1234, msg.SWAP16(word.sd.DataWord));

                    Exchange(hw, msg);
                    FRAMEUSB dword = Exchange(hw, msg);
                    Assert.Equal(0x6064, msg.SWAP16(dword.sd.Index));
                    Assert.Equal(-100000, msg.SWAPI32(dword.sd.DataInt32));

                    Exchange(hw, msg);
                    Assert.Equal("Axis-7", Text(msg, Exchange(hw, msg)));
                    Assert.Equal("B01.03", Text(msg, Exchange(hw, msg)));   // the dictionary's boot version
                    Assert.Equal(0, msg.GetNumberSendFrame());
                }
                finally
                {
                    if (hw != null) Close(hw);
                    drive.Kill();
                    drive.WaitForExit(5000);
                }
            }
        }

        static unsafe string Text(BaseProtocol msg, FRAMEUSB text)
        {
            char[] name = new char[msg.SWAP16(text.sd.NumberofBytes)];
            for (int i = 0; i < name.Length; i++) name[i] = (char)text.sd.Data[i];
            return new string(name);
        }

        [Fact]
        public void NoAnswerMarksTheLinkClosed()
        {
            // Something holds the drive's port but never answers, as a drive that is switched off behind a switch.
            using (Socket silent = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                silent.Bind(new IPEndPoint(IPAddress.Parse(DriveIp), 7000));
                EthernetUdp hw = Open();
                BaseProtocol msg = new BaseProtocol();
                msg.ReadSdoWord(0x2004, 0);
                Stopwatch watch = Stopwatch.StartNew();
                hw.AddQueueFrameToSend(msg.DeQueueData());
                hw.ReadAndWriteToDevice();
                Assert.InRange(watch.ElapsedMilliseconds, 1000, 10000);   // the 1.5 s receive timeout, not a hang
                Assert.False(hw.isOpenConnection());
                Assert.Equal(0, hw.nCountRcvQueue());
                Close(hw);
            }
        }

        // The stand-in's build output is copied beside the tests (DriveSupportTool.Tests.csproj, target CopyDriveStandIn).
        // It prints one line once its socket is bound, and ends when its standard input closes (--stdin). It is product 0
        // of the device dictionary the program's build copies beside the tests.
        static Process StartStandIn()
        {
            string dll = Path.Combine(AppContext.BaseDirectory, "DriveStandIn", "DriveStandIn.dll");
            ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
            string dictionary = Path.Combine(AppContext.BaseDirectory, "Drives_e.xml");
            foreach (string arg in new[] { dll, DriveIp, "0", dictionary, "--stdin" }) start.ArgumentList.Add(arg);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            Process drive = Process.Start(start);
            var ready = drive.StandardOutput.ReadLineAsync();
            if (!ready.Wait(TimeSpan.FromSeconds(30)) || ready.Result == null || !ready.Result.StartsWith("listening"))
            {
                drive.Kill();
                throw new InvalidOperationException("stand-in drive did not start: " + dll);
            }
            return drive;
        }
    }
}
