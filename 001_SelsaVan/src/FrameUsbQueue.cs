/*
 * Holds a FIFO of FRAMEUSB structures and converts them to and from their marshalled byte layout,
 * along with byte-order swap helpers. The queue does no locking itself, so callers that share it
 * across threads must lock around it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace SelsaVan
{
    class FrameUsbQueue
    {
        Queue<FRAMEUSB> queue = new Queue<FRAMEUSB>();
        private readonly object sync = new object();

        public FrameUsbQueue()
        {
        }

        public void AddToQueue(FRAMEUSB fr)
        {
            queue.Enqueue(fr);
        }

        /// <summary>
        /// Returns the oldest frame. On an empty queue, reading Value of the null nullable throws
        /// InvalidOperationException, so check nCount first.
        /// </summary>
        public FRAMEUSB DeToQueue()
        {
            FRAMEUSB? frData = null;
            if( queue.Count > 0)
                return queue.Dequeue();
           return frData.Value; 
        }
        public int nCount()
        {
            return queue.Count;
        }
        public void ClearQueue()
        {
            queue.Clear();
        }
        
        /// <summary>
        /// Copies the structure into unmanaged memory in its marshalled layout, then into an array
        /// of exactly Marshal.SizeOf bytes.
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

        public FRAMEUSB fromBytes(byte[] arr, int offset, int SizeArr)
        {
            FRAMEUSB str = new FRAMEUSB();
            int size = Marshal.SizeOf(str);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            // Caps the copy at the structure size, so a 200-byte receive buffer fills only the
            // first size bytes of the structure.
            if(  SizeArr > size)
            SizeArr = size;
            Marshal.Copy(arr, offset, ptr, SizeArr);
            str = (FRAMEUSB)Marshal.PtrToStructure(ptr, str.GetType());
            Marshal.FreeHGlobal(ptr);
            return str;
        }


        /// <summary>
        /// These reverse byte order: SWAP16(0x1234) gives 0x3412 and SWAP32(0x12345678) gives
        /// 0x78563412.
        /// </summary>
        public ushort SWAP16(ushort nValue) { return (ushort)(((nValue & 0xFF) << 8) | ((nValue & 0xFF00) >> 8)); }
        public short SWAPI16(short nValue) { return (short)(((nValue & 0xFF) << 8) | ((nValue & 0xFF00) >> 8)); }
        public uint SWAP32(uint nValue) { return (uint)(((nValue & 0xFF) << 24) | ((nValue & 0xFF00) << 8) | ((nValue & 0xFF000000) >> 24) | ((nValue & 0xFF0000) >> 8)); }
        public int SWAPI32(int nValue) { return (Int32)(((nValue & 0xFF) << 24) | ((nValue & 0xFF00) << 8) | ((nValue & 0xFF000000) >> 24) | ((nValue & 0xFF0000) >> 8)); }
        /// <summary>
        /// Reverses the four bytes of the float's representation, the same swap as SWAP32 applied
        /// to its bits.
        /// </summary>
        public float SWAPFLOAT(float val)
        {
            Byte[] tmpVal = BitConverter.GetBytes(val);
            Byte[] retVal = new Byte[tmpVal.Length];
            for (int i = 0; i < tmpVal.Length; ++i)
            {
                retVal[tmpVal.Length - i - 1] = tmpVal[i];
            }
            return BitConverter.ToSingle(retVal, 0);
        }
    }
}
