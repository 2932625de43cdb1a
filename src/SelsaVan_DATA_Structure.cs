/*
 * Defines the byte layouts of the 200-byte FRAMEUSB frames that IHw queues for sending and
 * receiving and that IPanel checks. Every struct uses explicit offsets with Pack 1, so fields sit
 * at fixed byte positions with no padding. Multi-byte values can therefore start at odd offsets
 * and are stored in host byte order. FRAMEUSB puts a command byte at offset 0 and overlays every
 * payload struct at offset 1, so writing through one view changes the bytes that all the other
 * views read.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace SelsaVan
{
    #region Structures
    /// <summary>
    /// SDO request or reply: a 12-byte header, then one data area at offset 12 that every Data
    /// field overlays, so setting DataWord to 0x1234 makes DataByte read 0x34 on a little-endian
    /// host; the 40-byte Data array makes the struct 52 bytes, frame bytes 1 to 52.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct SDOREADWRITE
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte MEIType;

        [FieldOffset(2)]
        public byte ProtocolCtrl;

        [FieldOffset(3)]
        public byte Reserved;
        [FieldOffset(4)]
        public byte NodeId;

        /// <summary>
        /// Sits at the odd offset 5, unaligned, because the explicit layout places it directly
        /// after NodeId.
        /// </summary>
        [FieldOffset(5)]
        public UInt16 Index;

        [FieldOffset(7)]
        public byte SubIndex;

        [FieldOffset(8)]
        public UInt16 StartAddress;

        [FieldOffset(10)]
        public UInt16 NumberofBytes;

        [FieldOffset(12)]
        public byte DataByte;

        [FieldOffset(12)]
        public UInt16 DataWord;

        [FieldOffset(12)]
        public UInt32 DataDWord;

        [FieldOffset(12)]
        public sbyte DataSByte;

        [FieldOffset(12)]
        public Int16 DataInt16;

        [FieldOffset(12)]
        public Int32 DataInt32;

        [FieldOffset(12)]
        public float DataFloat;

        [FieldOffset(12)]
        public UInt64 DataLDWord;

        [FieldOffset(12)]
        public fixed byte Data[40];
    };

	/// <summary>
	/// Four object selections, where Index k pairs with Subindex k; indices fill offsets 2 to 9 and
	/// subindices 10 to 13, 14 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct MONITOROBJECTS
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public UInt16 Index1;

        [FieldOffset(4)]
        public UInt16 Index2;

        [FieldOffset(6)]
        public UInt16 Index3;

        [FieldOffset(8)]
        public UInt16 Index4;

        [FieldOffset(10)]
        public byte Subindex1;

        [FieldOffset(11)]
        public byte Subindex2;

        [FieldOffset(12)]
        public byte Subindex3;

        [FieldOffset(13)]
        public byte Subindex4;
    };

    /// <summary>
    /// Eight bytes: cycle time at offset 2, then one byte per channel at offsets 4 to 7.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct TRACECONFIGURATION
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public UInt16 nCycleTime;

        [FieldOffset(4)]
        public byte Channel1;

        [FieldOffset(5)]
        public byte Channel2;

        [FieldOffset(6)]
        public byte Channel3;

        [FieldOffset(7)]
        public byte Channel4; 
    };

    /// <summary>
    /// Four header bytes followed by 15 floats, 64 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct TRACECONFIGURATIONDATA
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public byte Status;

        [FieldOffset(3)]
        public byte nLen;

        [FieldOffset(4)]
        public fixed float data[15];
    };

    /// <summary>
    /// Begins with the same eight bytes as TRACECONFIGURATION, so those fields read the same
    /// through either view; TriggerLevel and nNumOfData then sit unaligned at offsets 11 and 15, 17
    /// bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct TRACECONFIGURATIONTRIGGER
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public UInt16 nCycleTime;

        [FieldOffset(4)]
        public byte Channel1;

        [FieldOffset(5)]
        public byte Channel2;

        [FieldOffset(6)]
        public byte Channel3;

        [FieldOffset(7)]
        public byte Channel4; 

        [FieldOffset(8)]
        public  byte TriggerSource;

        [FieldOffset(9)]
        public  byte TriggerEdge;

        [FieldOffset(10)]
        public  byte TriggerPosition;

        [FieldOffset(11)]
        public  float TriggerLevel;
        
        [FieldOffset(15)]
        public  UInt16 nNumOfData;
    };

    /// <summary>
    /// Seven header bytes followed by 14 floats starting at offset 7, 63 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct TRACETRIGGERDATARESPONSE
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public byte Status;

        [FieldOffset(3)]
        public byte ChannelSelect;

        [FieldOffset(4)]
        public UInt16 Address;

        [FieldOffset(6)]
        public byte Len;

        [FieldOffset(7)]
        public fixed float data[14];
    };
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public unsafe struct TRACETRIGGERDATARESPONSEDEBUG
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public byte Status;

        [FieldOffset(3)]
        public byte ChannelSelect;

        [FieldOffset(4)]
        public UInt16 Address;

        [FieldOffset(6)]
        public byte Len;

        /// <summary>
        /// 192 raw bytes after the 7-byte header make 199 bytes, which at frame offset 1 fill the
        /// 200-byte frame exactly.
        /// </summary>
        [FieldOffset(7)]
        public fixed byte data[192];
    };

    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct TRACETRIGGERDATAREQUEST
    {
        [FieldOffset(0)]
        public byte FunCode;

        [FieldOffset(1)]
        public byte Control;

        [FieldOffset(2)]
        public byte ChannelSelect;

        [FieldOffset(3)]
        public UInt16 Address;
    }

    /// <summary>
    /// Size 200 fixes the frame length whatever view is used; bytes past the end of the chosen view
    /// keep their earlier content, which is zero in a newly created frame.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 200)]
    public unsafe struct FRAMEUSB
    {
        /// <summary>
        /// G5 is the dual-axis family 4, whose axes are 2048 object indices apart.
        /// </summary>
        public enum DriveType : ushort
        {
            G5 = 4,
        };

        /// <summary>
        /// Command byte ahead of every payload view; the overlay itself does not mark which view
        /// holds valid data, so the code building or reading a frame must choose it.
        /// </summary>
        [FieldOffset(0)]
        public byte CmdUsb;
        [FieldOffset(1)]
        public SDOREADWRITE sd;
        [FieldOffset(1)]
        public TRACECONFIGURATION tc;
        [FieldOffset(1)]
        public TRACECONFIGURATIONDATA tcData;
        [FieldOffset(1)]
        public TRACECONFIGURATIONTRIGGER trigger;
        [FieldOffset(1)]
        public TRACETRIGGERDATARESPONSE trigDataResp;
        [FieldOffset(1)]
        public TRACETRIGGERDATAREQUEST trigDataReq;
        [FieldOffset(1)]
        public TRACETRIGGERDATARESPONSEDEBUG trigDebugResp;
        [FieldOffset(1)]
        public MONITOROBJECTS monOBJ;
    };
    #endregion
}
