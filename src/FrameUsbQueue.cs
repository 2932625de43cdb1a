/*
 * Holds FRAMEUSB frames in first-in, first-out order and converts a frame to and from its
 * unmanaged byte layout through Marshal. It also offers byte-order helpers for 16-bit, 32-bit and
 * float values. The queue methods take no lock; EthernetUdp wraps its calls in its own lock.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaVan
{
    class FrameUsbQueue
    {
        readonly object sync = new object();
        private Queue<FRAMEUSB> queue = new Queue<FRAMEUSB>();
        
        public FrameUsbQueue()
        {
        }

        public void AddToQueue(FRAMEUSB fr)
        {
            queue.Enqueue(fr);
        }
        /// <summary>
        /// Returns the oldest frame; GetFrameFromQueueToRcv checks nCount before calling it.
        /// </summary>
        public FRAMEUSB DeToQueue()
        {
            FRAMEUSB? fr = null;
            if (queue.Count > 0) return(queue.Dequeue());
            return (fr.Value);
        }
        public int nCount()
        {
            return (queue.Count);
        }
		public void ClearQueue()
		{
			queue.Clear();
		}

        /// <summary>
        /// Copies the frame into a temporary unmanaged block of Marshal.SizeOf bytes and then into
        /// a managed array, freeing the block before returning.
        /// </summary>
        public byte[] getBytes(FRAMEUSB str)
        {
            int size = Marshal.SizeOf(str);
            byte[] arr = new byte[size];

            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(str, ptr, true);
            Marshal.Copy(ptr, arr, 0, size);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        /// <summary>
        /// Copies at most the struct size from arr, starting at offset, into unmanaged memory and
        /// reads the struct back; a larger SizeArr is cut down to that size.
        /// </summary>
        public FRAMEUSB fromBytes(byte[] arr, int offset, int SizeArr)
        {
            FRAMEUSB str = new FRAMEUSB();

            int size = Marshal.SizeOf(str);
            IntPtr ptr = Marshal.AllocHGlobal(size);

            if (SizeArr > size) SizeArr = size;
            Marshal.Copy(arr, offset, ptr, SizeArr);
            str = (FRAMEUSB)Marshal.PtrToStructure(ptr, str.GetType());
            Marshal.FreeHGlobal(ptr);
            return str;
        }

        /// <summary>
        /// Swaps the two bytes; for example, 0x1234 becomes 0x3412.
        /// </summary>
        public ushort SWAP16(ushort nValue)
        {
            return ((ushort)(((nValue & 0x00FF) << 8) | ((nValue & 0xFF00) >> 8)));
        }

        /// <summary>
        /// Same swap for a signed value; 0x00FF (255) becomes 0xFF00, which reads as -256.
        /// </summary>
        public short SWAPI16(short nValue)
        {
            return ((short)(((nValue & 0x00FF) << 8) | ((nValue & 0xFF00) >> 8)));
        }

        /// <summary>
        /// Reverses all four bytes; for example, 0x12345678 becomes 0x78563412.
        /// </summary>
        public uint SWAP32(uint nValue)
        {
            return ((nValue & 0x000000FF) << 24) | ((nValue & 0x0000FF00) << 8) | ((nValue & 0xFF000000) >> 24) | ((nValue & 0x00FF0000) >> 8);
        }

        public Int32 SWAPI32(Int32 nValue)
        {
            return ((Int32)(((nValue & 0x000000FF) << 24) | ((nValue & 0x0000FF00) << 8) | ((nValue & 0xFF000000) >> 24) | ((nValue & 0x00FF0000) >> 8)));
        }

        /// <summary>
        /// Reverses the four bytes of the float's BitConverter representation and reads them back
        /// as a float.
        /// </summary>
        public float SWAPFLOAT(float val)
        {
            var valBytes = BitConverter.GetBytes(val);
            var newVal = new byte[valBytes.Length];
            for (int i = 0; i < valBytes.Length; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // This reverses the byte order only; the bits inside each byte keep their
                    // positions. For example, byte 0x01 stays 0x01 at the opposite end. It is the
                    // same as the byte swap in SWAP32.
                    newVal[valBytes.Length - i - 1] += (byte)(((valBytes[i] >> j) & 0x1) << j);
                }
            }
            return BitConverter.ToSingle(newVal, 0);            
        }
    }
}
