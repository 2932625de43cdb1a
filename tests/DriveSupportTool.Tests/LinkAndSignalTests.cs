using System;
using System.Linq;
using SelsaVan;
using Xunit;

namespace DriveSupportTool.Tests
{
    public class LinkAndSignalTests
    {
        [Fact]
        public void UsbLinkWithoutTheDriveStaysClosed()
        {
            var usb = new VelleRia();
            Assert.False(usb.OpenConnection());
            Assert.False(usb.isOpenConnection());

            // Frames queued for a drive that is not there are dropped, not sent.
            usb.AddQueueFrameToSend(new FRAMEUSB());
            usb.ReadAndWriteToDevice();
            usb.CloseConnection();
            Assert.Equal(0, usb.nCountRcvQueue());
        }

        [Fact]
        public void Rs422LinkWithoutModbusxDllStaysClosed()
        {
            // As CommManager makes it and ONLINE_MODBUS / CloseConnection use it; Modbusx.dll is not here.
            var modBus = new Modbusx();
            modBus.SetNodeAddress("1");
            Assert.False(modBus.OpenConnection());
            modBus.CloseConnection();
            Assert.False(modBus.isOpenConnection());
        }

        [Fact]
        public void TraceSpectrumPeaksAtTheSignalsBin()
        {
            // The trace panel's FFT view: 256 samples (init(8)) of a sine of 5 periods.
            const int n = 256;
            double[] re = Enumerable.Range(0, n).Select(i => Math.Sin(2 * Math.PI * 5 * i / n)).ToArray();
            double[] im = new double[n];
            var fft = new FFT2();
            fft.init(8);
            fft.run(re, im, false);

            double[] magnitude = re.Zip(im, (r, i) => Math.Sqrt(r * r + i * i)).ToArray();
            Assert.Equal(n / 2, magnitude[5], 6);
            Assert.Equal(n / 2, magnitude[n - 5], 6);
            Assert.All(magnitude.Where((m, k) => k != 5 && k != n - 5), m => Assert.True(m < 1e-6));
        }
    }
}
