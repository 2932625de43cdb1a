/*
 * Builds fixed-layout request frames that read or write an indexed, sub-indexed parameter, and
 * queues them for a sender to drain. Every Write and Read method fills a FRAMEUSB under lockObj
 * with the same header (command 2, function code 43, MEI type 13, node 0). It byte-swaps the
 * multi-byte fields with the SWAP helpers, maps the index through CheckIndexOffset, and appends
 * the frame to queueSendReq. Writes set bit 7 of ProtocolCtrl and carry data, while reads leave it
 * clear and carry only a byte count. DeQueueData hands the frames out in queue order, and
 * AddtoQueue and ClearAllQueue manage the receive queue under the same lock.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace SelsaVan
{
    class BaseProtocol
    {
        /// <summary>
        /// ProtocolCtrl of a read request and of its reply.
        /// </summary>
        public enum _PROTOCOL_ : byte
        {
            /// <summary>
            /// The only member, with value 0, which is the ProtocolCtrl that the Read methods below
            /// put in their frames.
            /// </summary>
            SDO = 0,
        };

        /// <summary>
        /// Queues a one-byte write: NumberofBytes is 1 and the value goes in DataByte, which needs
        /// no swapping.
        /// </summary>
        public void WriteSdoByte(UInt16 Idx, byte SubIdx, byte Value)
        {
             lock (lockObj)
             {
                 FRAMEUSB fMessage = new FRAMEUSB();
                 fMessage.CmdUsb = 2;
                 fMessage.sd.FunCode = 43;
                 fMessage.sd.MEIType = 13;
                 // Bit 7 set (0x80) marks the frame as a write; the Read methods leave
                 // ProtocolCtrl at 0.
                 fMessage.sd.ProtocolCtrl = (byte)(1 << 7);
                 fMessage.sd.NodeId = (byte)0;
                 fMessage.sd.Reserved = (byte)0;
                 // Every multi-byte header field is byte-swapped, so the count 1 is stored as
                 // 0x0100.
                 fMessage.sd.NumberofBytes = SWAP16(1);
                 // The index is offset first and swapped second: with an offset of 2048, 0x2700
                 // becomes 0x2F00 and is stored as 0x002F.
                 fMessage.sd.Index = SWAP16((UInt16)CheckIndexOffset(Idx));
                 fMessage.sd.SubIndex = (byte)SubIdx;
                 fMessage.sd.DataByte = (byte)Value;

                 queueSendReq.AddToQueue(fMessage);        
             }
        }

        /// <summary>
        /// The cast keeps the two's-complement bits, so -1 is sent as 0xFF.
        /// </summary>
        public void WriteSdoSByte(UInt16 Idx, byte SubIdx, sbyte Value)
        {
            WriteSdoByte(Idx, SubIdx, (byte)Value);
        }

        /// <summary>
        /// Same frame as WriteSdoByte but with two data bytes in DataWord, which is swapped too
        /// (0x1234 is stored as 0x3412).
        /// </summary>
        public void WriteSdoWord(UInt16 Idx, byte SubIdx, UInt16 Value)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = 43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)(1 << 7);
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = SWAP16(2);
                fMessage.sd.Index = SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;
                fMessage.sd.DataWord = SWAP16((UInt16)Value);

                queueSendReq.AddToQueue(fMessage);
            }
        }

        public void WriteSdoSWord(UInt16 Idx, byte SubIdx, Int16 Value)
        {
             // The cast keeps the bits, so -2 becomes 0xFFFE before swapping.
             WriteSdoWord(Idx, SubIdx, (UInt16)Value);
        }

        /// <summary>
        /// Four-byte write; SWAP32 fully reverses DataDWord.
        /// </summary>
        public void WriteSdoDWord(UInt16 Idx, byte SubIdx, UInt32 Value)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = 43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)(1 << 7);
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = SWAP16(4);
                fMessage.sd.Index = SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;
                fMessage.sd.DataDWord = SWAP32((UInt32)Value);

                queueSendReq.AddToQueue(fMessage);
            }
        }

        public void WriteSdoSDWord(UInt16 Idx, byte SubIdx, Int32 Value)
        {
             // Reinterprets the bits, so -1 is sent as 0xFFFFFFFF.
             WriteSdoDWord(Idx, SubIdx, (uint)Value);
        }

        /// <summary>
        /// Float write: SWAPFLOAT reverses the four IEEE-754 bytes, and the length is 4.
        /// </summary>
        public void WriteSdoFloat(UInt16 Idx, byte SubIdx, Single Value)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = 43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)(1 << 7);
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = SWAP16(4);
                fMessage.sd.Index = SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;
                fMessage.sd.DataFloat = SWAPFLOAT(Value);

                queueSendReq.AddToQueue(fMessage);
            }
        }


        /// <summary>
        /// Writes a character array byte by byte into Data, and the length field is the array
        /// length. Convert.ToByte throws OverflowException for a char above 255, and the exception
        /// leaves the lock without queuing anything.
        /// </summary>
        public unsafe void WriteSdoArrByte(UInt16 Idx, byte SubIdx, char[] Value)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = 43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)(1 << 7);
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = SWAP16((ushort)Value.Length);
                fMessage.sd.Index = SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;

                for (int i = 0; i < Value.Length; i++)
                    fMessage.sd.Data[i] = Convert.ToByte(Value[i]);

                queueSendReq.AddToQueue(fMessage);
            }
        }

        /// <summary>
        /// Read request: ProtocolCtrl 0 and no data, only the number of bytes wanted (1 here, 2 and
        /// 4 in the next two methods).
        /// </summary>
        public void ReadSdoByte(UInt16 Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = (byte)43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)0;  // 76543210-> 명령어분류(00), 상세진단(00), 명령종류(00)
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = (ushort)SWAP16(1);
                fMessage.sd.Index = (ushort)SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;

                queueSendReq.AddToQueue(fMessage);
            }
        }

        public void ReadSdoWord(UInt16 Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = (byte)43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)0;  // 76543210-> 명령어분류(00), 상세진단(00), 명령종류(00)
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = (ushort)SWAP16(2);
                fMessage.sd.Index = (ushort)SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;

                queueSendReq.AddToQueue(fMessage);
            }
        }

        public void ReadSdoDWord(UInt16 Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = 43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)0;  // 76543210-> 명령어분류(00), 상세진단(00), 명령종류(00)
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = (ushort)SWAP16(4);
                fMessage.sd.Index = (ushort)SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;

                queueSendReq.AddToQueue(fMessage);
            }
        }

        /// <summary>
        /// Same read request, but the byte count comes from the caller.
        /// </summary>
        public void ReadSdoWordLen(UInt16 Idx, byte SubIdx, ushort Len)
        {
            lock (lockObj)
            {
                FRAMEUSB fMessage = new FRAMEUSB();
                fMessage.CmdUsb = 2;
                fMessage.sd.FunCode = 43;
                fMessage.sd.MEIType = 13;
                fMessage.sd.ProtocolCtrl = (byte)0;  // 76543210-> 명령어분류(00), 상세진단(00), 명령종류(00)
                fMessage.sd.NodeId = (byte)0;
                fMessage.sd.Reserved = (byte)0;
                fMessage.sd.NumberofBytes = (ushort)SWAP16(Len);
                fMessage.sd.Index = (ushort)SWAP16((UInt16)CheckIndexOffset(Idx));
                fMessage.sd.SubIndex = (byte)SubIdx;

                queueSendReq.AddToQueue(fMessage);
            }
        }

        /// <summary>
        /// Queues two word writes in order, argument to 0x2701 first and command to 0x2700 second,
        /// so the command frame follows its argument in the send queue.
        /// </summary>
        public void SendCmdDriveMov(UInt16 nCmd, UInt16 nArg) 
        {
            WriteSdoWord(0x2701, 0x00, nArg);
            WriteSdoWord(0x2700, 0x00, nCmd);
        }

        /// <summary>
        /// Returns the oldest queued send frame, or default(FRAMEUSB) with all fields zero when the
        /// queue is empty, because GetValueOrDefault on a null Nullable yields the default value.
        /// GetNumberSendFrame tells those two cases apart.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            FRAMEUSB? out_fm = null;

            lock (lockObj)
            {
                if(queueSendReq.nCount()>0)
                   return queueSendReq.DeToQueue();
            }
     
            return out_fm.GetValueOrDefault();
        }

        public int GetNumberSendFrame()
        {
            return queueSendReq.nCount();
        }

        /// <summary>
        /// Appends to the receive queue, not the send queue, under the same lock as the send side.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                queueRcvReq.AddToQueue(fr);
            }
        }

        /// <summary>
        /// Both queues are cleared under one lock, so no locked method can add a frame between the
        /// two clears.
        /// </summary>
        public void ClearAllQueue()
        {
            lock (lockObj)
            {
                if (queueSendReq.nCount() > 0)
                    queueSendReq.ClearQueue();

                if (queueRcvReq.nCount() > 0)
                    queueRcvReq.ClearQueue();
            }
        }

        /// <summary>
        /// Computes the offset as 2048 per unit of MainWindow.nGemnAxis, so 3 gives 6144. Because
        /// IdxOffset is static, the offset applies to every BaseProtocol instance.
        /// </summary>
        public void SetIndexOffset(UInt16 offset)
        {
            IdxOffset = (UInt16)(MainWindow.nGemnAxis * 2048);
        }

        /// <summary>
        /// Swaps the two bytes: 0x1234 becomes 0x3412, and applying it twice restores the value.
        /// </summary>
        public ushort SWAP16(ushort nValue)
        {
            return (ushort)(((nValue & 0x00FF) << 8) | ((nValue & 0xFF00) >> 8));
        }
        public short SWAPI16(short nValue)
        {
            return (short)(((nValue & 0x00FF) << 8) | ((nValue & 0xFF00) >> 8));
        }

        /// <summary>
        /// Reverses all four bytes: 0x11223344 becomes 0x44332211.
        /// </summary>
        public UInt32 SWAP32(UInt32 nValue)
        {
            return (UInt32)(((nValue & 0xFF) << 24) | 
                           ((nValue & 0xFF00) << 8) | 
                           ((nValue & 0xFF000000) >> 24) | 
                           ((nValue & 0xFF0000) >> 8));
        }

        public Int32 SWAPI32(Int32 nValue)
        {
            return (Int32)(((nValue & 0xFF) << 24) |
                           ((nValue & 0xFF00) << 8) |
                           ((nValue & 0xFF000000) >> 24) |
                           ((nValue & 0xFF0000) >> 8));
        }
        /// <summary>
        /// Reverses the four bytes of the float's binary form. The returned Single is meant as raw
        /// bytes to send, not as a number. BitConverter works in host byte order, so on a
        /// little-endian host the result holds the bytes in big-endian order.
        /// </summary>
        public Single SWAPFLOAT(Single val)
        {
            byte[] bytes = BitConverter.GetBytes(val);
            byte[] swapbytes = new byte[bytes.Length];
            
            swapbytes[0] = bytes[3];
            swapbytes[1] = bytes[2];
            swapbytes[2] = bytes[1];
            swapbytes[3] = bytes[0];

            return BitConverter.ToSingle(swapbytes, 0);
        }
        /// <summary>
        /// In default mode (RW_Object false), indices 8192 to 16383 except 0x2605, and all indices
        /// from 24576 up, are shifted by IdxOffset. All other indices pass through, and so does
        /// every index when RW_Object is true. With IdxOffset 2048, 0x2700 (9984) becomes 12032 and
        /// 0x1000 stays as it is. In an unchecked context the UInt16 cast wraps sums above 65535,
        /// so 65000 plus 2048 gives 1512.
        /// </summary>
        public UInt16 CheckIndexOffset(UInt16 Idx)
        {
            if (RW_Object == false)
            { // Default mode
                if ((8192 <= Idx && Idx < 16384 && Idx != 0x2605) || (24576 <= Idx))
                {
                    return (UInt16)(Idx + IdxOffset);
                }
                else
                {
                    return Idx;
                }
            }
            else
            {
                return Idx;
            }
        }

        /// <summary>
        /// Serializes access to both queues across threads.
        /// </summary>
        public readonly object lockObj = new Object();
        public FrameUsbQueue queueSendReq = new FrameUsbQueue();
        public FrameUsbQueue queueRcvReq = new FrameUsbQueue();
        /// <summary>
        /// Shared by every instance: SetIndexOffset writes it and CheckIndexOffset reads it.
        /// </summary>
        public static UInt16 IdxOffset = 0;
        /// <summary>
        /// When true, CheckIndexOffset passes every index through unchanged.
        /// </summary>
        public static bool RW_Object = false;

    }
}
