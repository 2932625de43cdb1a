/*
 * Checks the SDO frames BaseProtocol queues, byte by byte. Each test queues requests on a fresh
 * BaseProtocol, then NextDatagram dequeues them in order, turns each into a 200-byte frame and
 * cuts out the 28-byte datagram. Sdo builds the expected datagram for the same request so the two
 * can be compared whole. The axis offset and RW_Object are static, so the test that changes them
 * restores both in a finally block.
 */
using System.Linq;
using SelsaVan;
using Xunit;

// Tests share the program's static state (BaseProtocol's axis offset, the working folder): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DriveSupportTool.Tests
{
    public class BaseProtocolTests
    {
        /// <summary>
        /// Only its getBytes is used here, to turn a dequeued frame into bytes.
        /// </summary>
        private static readonly FrameUsbQueue Frames = new FrameUsbQueue();

        /// <summary>The 28 bytes EthernetUdp puts on the wire for the next queued frame: bytes 1 to 28.</summary>
        private static byte[] NextDatagram(BaseProtocol protocol)
        {
            byte[] frame = Frames.getBytes(protocol.DeQueueData());
            Assert.Equal(200, frame.Length);
            Assert.Equal(2, frame[0]);
            // Byte 0 is the frame's lead byte (2), not part of the datagram.
            return frame.Skip(1).Take(28).ToArray();
        }

        /// <summary>
        /// Layout: 43 at byte 0, 13 at byte 1, ctrl at 2 (0x80 write, 0x00 read), index high byte
        /// first at 5-6, sub at 7, length high byte first at 10-11, data from 12; other bytes stay
        /// zero. For example, 0x2101 gives 0x21, 0x01.
        /// </summary>
        private static byte[] Sdo(byte ctrl, int index, byte sub, int length, params byte[] data)
        {
            byte[] expected = new byte[28];
            expected[0] = 43;
            expected[1] = 13;
            expected[2] = ctrl;
            expected[5] = (byte)(index >> 8);
            expected[6] = (byte)index;
            expected[7] = sub;
            expected[10] = (byte)(length >> 8);
            expected[11] = (byte)length;
            data.CopyTo(expected, 12);
            return expected;
        }

        [Fact]
        public void WritesPutIndexLengthAndValueBigEndianOnTheWire()
        {
            var protocol = new BaseProtocol();
            protocol.WriteSdoByte(0x6060, 0, 6);
            protocol.WriteSdoWord(0x2101, 0, 0x1234);
            protocol.WriteSdoDWord(0x1010, 1, 0x65766173);
            protocol.WriteSdoFloat(0x2300, 2, 1.5f);
            protocol.WriteSdoArrByte(0x240D, 0, "AXIS".ToCharArray());
            protocol.WriteSdoArrByte(0x240D, 0, "Axis-7".ToCharArray());

            Assert.Equal(Sdo(0x80, 0x6060, 0, 1, 6), NextDatagram(protocol));
            Assert.Equal(Sdo(0x80, 0x2101, 0, 2, 0x12, 0x34), NextDatagram(protocol));
            Assert.Equal(Sdo(0x80, 0x1010, 1, 4, 0x65, 0x76, 0x61, 0x73), NextDatagram(protocol));
            // 1.5f is the IEEE 754 single 0x3FC00000, sent high byte first.
            Assert.Equal(Sdo(0x80, 0x2300, 2, 4, 0x3F, 0xC0, 0x00, 0x00), NextDatagram(protocol));
            Assert.Equal(Sdo(0x80, 0x240D, 0, 4, (byte)'A', (byte)'X', (byte)'I', (byte)'S'), NextDatagram(protocol));
            // The length follows the character count: 4 for "AXIS", 6 for "Axis-7".
            Assert.Equal(Sdo(0x80, 0x240D, 0, 6, (byte)'A', (byte)'x', (byte)'i', (byte)'s', (byte)'-', (byte)'7'), NextDatagram(protocol));
            // Each write queued exactly one frame, so six dequeues leave none.
            Assert.Equal(0, protocol.GetNumberSendFrame());
        }

        [Fact]
        public void ReadAsksForTheWidthWithNoData()
        {
            var protocol = new BaseProtocol();
            protocol.ReadSdoDWord(0x6064, 0);
            protocol.ReadSdoWordLen(0x1008, 0, 2);

            // A read sends the requested width and no data bytes.
            Assert.Equal(Sdo(0x00, 0x6064, 0, 4), NextDatagram(protocol));
            Assert.Equal(Sdo(0x00, 0x1008, 0, 2), NextDatagram(protocol));
        }

        [Fact]
        public void AxisOffsetShiftsDriveAndProfileObjectsOnly()
        {
            var protocol = new BaseProtocol();
            BaseProtocol.IdxOffset = 0x800;
            try
            {
                // With offset 0x800, indexes 0x2100, 0x3100 and 0x6041 shift; 0x2605, 0x1008 and
                // 0x4009 do not.
                Assert.Equal(0x2900, protocol.CheckIndexOffset(0x2100));
                Assert.Equal(0x3900, protocol.CheckIndexOffset(0x3100));
                Assert.Equal(0x6841, protocol.CheckIndexOffset(0x6041));
                Assert.Equal(0x2605, protocol.CheckIndexOffset(0x2605));
                Assert.Equal(0x1008, protocol.CheckIndexOffset(0x1008));
                Assert.Equal(0x4009, protocol.CheckIndexOffset(0x4009));

                // The offset is applied when the read is queued: 0x2121 goes out as 0x2921.
                protocol.ReadSdoWord(0x2121, 0);
                Assert.Equal(Sdo(0x00, 0x2921, 0, 2), NextDatagram(protocol));

                // With RW_Object set, no index is shifted, even with the offset still 0x800.
                BaseProtocol.RW_Object = true;
                Assert.Equal(0x2100, protocol.CheckIndexOffset(0x2100));
            }
            finally
            {
                BaseProtocol.IdxOffset = 0;
                BaseProtocol.RW_Object = false;
            }
        }

        [Fact]
        public void DriveCommandWritesArgumentThenCommand()
        {
            var protocol = new BaseProtocol();
            protocol.SendCmdDriveMov(9, 1);

            // Command 9 with argument 1 becomes two writes, the argument to 0x2701 before the
            // command to 0x2700.
            Assert.Equal(Sdo(0x80, 0x2701, 0, 2, 0x00, 0x01), NextDatagram(protocol));
            Assert.Equal(Sdo(0x80, 0x2700, 0, 2, 0x00, 0x09), NextDatagram(protocol));
        }
    }
}
