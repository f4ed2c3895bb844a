/*
 * Builds request frames that read or write indexed drive parameters, and holds them on an outgoing
 * queue until DeQueueData takes them off. Each builder fills a fresh, zero-initialized FRAMEUSB
 * under lockObj and then enqueues it on queueSendReq. It uses the sys layout, addressed to
 * ParserFile.SysServoNode, when ParserFile.isSystemServo is set, and the sd layout otherwise.
 * Multi-byte fields are stored byte-swapped. The plain builders pass the index through
 * CheckIndexOffset, which may add the static IdxOffset that SetIndexOffset stores, while the Fixed
 * builders send the index as given. Received frames are parked on queueRcvReq by AddtoQueue.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelsaVan
{
    internal class BaseProtocol
    {
        /// <summary>
        /// One lock for both queues: the builders, DeQueueData, AddtoQueue and ClearAllQueue all
        /// take it, so building, taking and clearing frames never interleave.
        /// </summary>
        public readonly object lockObj = new object();
        /// <summary>
        /// Static, so one offset applies to every instance of the class. Zero leaves every index as
        /// given. SetIndexOffset stores multiples of 0x800 here.
        /// </summary>
        public static ushort IdxOffset = 0x0;
        /// <summary>
        /// Outgoing frames: the Write and Read builders add to it and DeQueueData takes from it.
        /// </summary>
        public FrameUsbQueue queueSendReq = new FrameUsbQueue();
        /// <summary>
        /// Incoming frames handed in through AddtoQueue.
        /// </summary>
        public FrameUsbQueue queueRcvReq = new FrameUsbQueue();

        /// <summary>
        /// Queues a one-byte write with NumberofBytes 1 and the value in DataByte, with the index
        /// mapped by CheckIndexOffset. ProtocolCtrl is 0x80 in every write builder here and 0x00 in
        /// every read builder; the other header fields match between the two kinds.
        /// </summary>
        public void WriteSdoByte(ushort Idx, byte SubIdx, byte Value)
        {
            lock (lockObj)
            {
                // FRAMEUSB is a struct, so new gives every field zero, and any byte not set below
                // goes out as 0.
                FRAMEUSB Frame = new FRAMEUSB();
                // CmdUsb is 0x02 in every frame this class builds.
                Frame.CmdUsb = 0x02;

                // The sys layout carries sysNodeId taken from ParserFile.SysServoNode and sends
                // Reserved 0. The sd layout is given no node from ParserFile and sends Reserved
                // 0x80.
                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    // FunCode 0x2B and MEIType 0x0D are the same in every frame this class builds,
                    // read or write.
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    // Two-byte fields are stored with their bytes swapped, so SWAP16(1) is stored
                    // as 0x0100.
                    Frame.sys.NumberofBytes = SWAP16(1);
                    // Example: with IdxOffset 0x800 and a default drive family, Idx 0x2100 maps to
                    // 0x2900 and is stored swapped as 0x0029.
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataByte = Value;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(1);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataByte = Value;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Same byte write as WriteSdoByte, but the index is sent exactly as given, so neither
        /// IdxOffset nor the drive family affects it.
        /// </summary>
        public void FixedWriteSdoByte(ushort Idx, byte SubIdx, byte Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(1);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataByte = Value;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(1);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataByte = Value;
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// The cast keeps the two's-complement bits, so -1 goes out as 0xFF.
        /// </summary>
        public void WriteSdoSByte(ushort Idx, byte SubIdx, sbyte Value)
        {
            WriteSdoByte(Idx, SubIdx, (byte)Value);
        }

        /// <summary>
        /// Same cast as WriteSdoSByte, with the index left unmapped.
        /// </summary>
        public void FixedWriteSdoSByte(ushort Idx, byte SubIdx, sbyte Value)
        {
            FixedWriteSdoByte(Idx, SubIdx, (byte)Value);
        }

        /// <summary>
        /// Two-byte write: NumberofBytes 2 and the value swapped into DataWord, so 0x1234 is stored
        /// as 0x3412. The index goes through CheckIndexOffset.
        /// </summary>
        public void WriteSdoWord(ushort Idx, byte SubIdx, ushort Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(2);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataWord = SWAP16(Value);
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(2);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataWord = SWAP16(Value);
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Fixed variant of WriteSdoWord; the index bypasses CheckIndexOffset.
        /// </summary>
        public void FixedWriteSdoWord(ushort Idx, byte SubIdx, ushort Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(2);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataWord = SWAP16(Value);
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(2);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataWord = SWAP16(Value);
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// -2 becomes 0xFFFE through the cast, which WriteSdoWord stores swapped as 0xFEFF.
        /// </summary>
        public void WriteSdoSWord(ushort Idx, byte SubIdx, short Value)
        {
            WriteSdoWord(Idx, SubIdx, (ushort)Value);
        }

        /// <summary>
        /// Same signed-to-unsigned cast as WriteSdoSWord, with no index mapping.
        /// </summary>
        public void FixedWriteSdoSWord(ushort Idx, byte SubIdx, short Value)
        {
            FixedWriteSdoWord(Idx, SubIdx, (ushort)Value);
        }

        /// <summary>
        /// Four-byte write with NumberofBytes 4. SWAP32 reverses all four bytes, so 0x11223344 is
        /// stored as 0x44332211.
        /// </summary>
        public void WriteSdoDWord(ushort Idx, byte SubIdx, uint Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(4);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataDWord = SWAP32(Value);
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(4);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataDWord = SWAP32(Value);
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Fixed variant of WriteSdoDWord; the index is sent unmapped.
        /// </summary>
        public void FixedWriteSdoDWord(ushort Idx, byte SubIdx, uint Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(4);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataDWord = SWAP32(Value);
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(4);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataDWord = SWAP32(Value);
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// -1 becomes 0xFFFFFFFF, which the byte reversal leaves unchanged.
        /// </summary>
        public void WriteSdoSDWord(ushort Idx, byte SubIdx, int Value)
        {
            WriteSdoDWord(Idx, SubIdx, (uint)Value);
        }

        /// <summary>
        /// Same cast as WriteSdoSDWord, with the index left as given.
        /// </summary>
        public void FixedWriteSdoSDWord(ushort Idx, byte SubIdx, int Value)
        {
            FixedWriteSdoDWord(Idx, SubIdx, (uint)Value);
        }

        /// <summary>
        /// Four-byte float write: SWAPFLOAT reverses the byte order of the value's IEEE 754 bit
        /// pattern, as SWAP32 does for an integer.
        /// </summary>
        public void WriteSdoFloat(ushort Idx, byte SubIdx, float Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(4);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataFloat = SWAPFLOAT(Value);
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(4);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataFloat = SWAPFLOAT(Value);
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Fixed variant of WriteSdoFloat; the index skips CheckIndexOffset.
        /// </summary>
        public void FixedWriteSdoFloat(ushort Idx, byte SubIdx, float Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(4);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                    Frame.sys.DataFloat = SWAPFLOAT(Value);
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(4);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                    Frame.sd.DataFloat = SWAPFLOAT(Value);
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Text goes out one byte per character, in order, with NumberofBytes = its length (no
        /// terminating 0). Data holds 40 bytes, so a longer text is cut there.
        /// </summary>
        public void WriteSdoArrByte(ushort Idx, byte SubIdx, char[] Value)
        {
            // The index is mapped here once, and the Fixed variant it calls adds no offset of its
            // own.
            FixedWriteSdoArrByte(CheckIndexOffset(Idx), SubIdx, Value);
        }

        /// <summary>
        /// A null Value throws NullReferenceException at Value.Length before anything is queued;
        /// the lock is still released. An empty array queues a frame with NumberofBytes 0 and no
        /// data.
        /// </summary>
        public unsafe void FixedWriteSdoArrByte(ushort Idx, byte SubIdx, char[] Value)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;
                int Len = Math.Min(Value.Length, 40);

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x80;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16((ushort)Len);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                    // The (byte) cast keeps only the low eight bits of each UTF-16 char: 'A' stays
                    // 0x41, U+00E9 becomes 0xE9 and U+0100 becomes 0x00.
                    for (int i = 0; i < Len; i++)
                        Frame.sys.Data[i] = (byte)Value[i];
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x80;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16((ushort)Len);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                    for (int i = 0; i < Len; i++)
                        Frame.sd.Data[i] = (byte)Value[i];
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// The text a read reply carries (the panels call it without a receiver, through
        /// "using static"): Len bytes of Data, one character each, ending early at a 0 byte. Len
        /// is the reply's NumberofBytes, already swapped by the caller.
        /// </summary>
        public static unsafe string GetNameFromSdo(FRAMEUSB frame, ushort Len)
        {
            // Example: Len 5 with bytes 'R','U','N',0,'X' in the sd layout's Data gives "RUN". A
            // Len above 40 is cut to 40, so the loop stays within the 40 data bytes.
            char[] text = new char[Math.Min((int)Len, 40)];
            int n = 0;
            while (n < text.Length && frame.sd.Data[n] != 0)
            {
                text[n] = (char)frame.sd.Data[n];
                n++;
            }
            return new string(text, 0, n);
        }

        /// <summary>
        /// Queues a one-byte read: the same header as the write but with ProtocolCtrl 0x00 and no
        /// data, so the data bytes stay zero. NumberofBytes gives the size asked for. The reply
        /// arrives separately; nothing here waits for it.
        /// </summary>
        public void ReadSdoByte(ushort Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(1);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(1);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Fixed variant of ReadSdoByte; the index is sent unmapped.
        /// </summary>
        public void FixedReadSdoByte(ushort Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(1);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(1);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                }
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Two-byte read request with NumberofBytes 2; the index goes through CheckIndexOffset.
        /// </summary>
        public void ReadSdoWord(ushort Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;
                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(2);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(2);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Fixed variant of ReadSdoWord; the index is sent as given.
        /// </summary>
        public void FixedReadSdoWord(ushort Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;
                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(2);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(2);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Four-byte read request with NumberofBytes 4 and a mapped index.
        /// </summary>
        public void ReadSdoDWord(ushort Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(4);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(4);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Four-byte read with the index sent unmapped, like the other Fixed builders.
        /// </summary>
        public void fixedReadSdoDWord(ushort Idx, byte SubIdx)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(4);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(4);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Read request whose size comes from the caller: in the sd layout, Len goes out swapped as
        /// NumberofBytes, and the index is mapped.
        /// </summary>
        public void ReadSdoWordLen(ushort Idx, byte SubIdx, ushort Len)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(2);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(Len);
                    Frame.sd.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Fixed variant: Len goes out as NumberofBytes in both layouts, and the index is unmapped.
        /// </summary>
        public void FixedReadSdoWordLen(ushort Idx, byte SubIdx, ushort Len)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(Len);
                    Frame.sys.Index = SWAP16(Idx);
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(Len);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// In the sd layout this sends the index unmapped with Len as NumberofBytes. In the sys
        /// layout the index goes through CheckIndexOffset.
        /// </summary>
        public void SearchReadSdoWordLen(ushort Idx, byte SubIdx, ushort Len)
        {
            lock (lockObj)
            {
                FRAMEUSB Frame = new FRAMEUSB();
                Frame.CmdUsb = 0x02;

                if (ParserFile.isSystemServo)
                {
                    Frame.sys.sysNodeId = (byte)ParserFile.SysServoNode;
                    Frame.sys.FunCode = 0x2B;
                    Frame.sys.MEIType = 0x0D;
                    Frame.sys.ProtocolCtrl = 0x00;
                    Frame.sys.NodeId = 0;
                    Frame.sys.Reserved = 0;
                    Frame.sys.NumberofBytes = SWAP16(2);
                    Frame.sys.Index = SWAP16(CheckIndexOffset(Idx));
                    Frame.sys.SubIndex = SubIdx;
                }
                else
                {
                    Frame.sd.FunCode = 0x2B;
                    Frame.sd.MEIType = 0x0D;
                    Frame.sd.ProtocolCtrl = 0x00;
                    Frame.sd.NodeId = 0;
                    Frame.sd.Reserved = 0x80;
                    Frame.sd.NumberofBytes = SWAP16(Len);
                    Frame.sd.Index = SWAP16(Idx);
                    Frame.sd.SubIndex = SubIdx;
                }
                
                queueSendReq.AddToQueue(Frame);
            }
        }

        /// <summary>
        /// Queues two word writes: the argument to 0x2701 first, then the command to 0x2700. Both
        /// indexes go through CheckIndexOffset, so with IdxOffset 0x800 they become 0x2F01 and
        /// 0x2F00. Each write takes the lock on its own.
        /// </summary>
        public void SendCmdDriveMov(ushort nCmd, ushort nArg)
        {
            WriteSdoWord(0x2701, 0, nArg);
            WriteSdoWord(0x2700, 0, nCmd);
        }

        /// <summary>
        /// Takes one frame off queueSendReq under the lock. On an empty queue buff stays null, and
        /// reading buff.Value then throws InvalidOperationException, so a nonzero
        /// GetNumberSendFrame count tells whether a frame is there to take.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            FRAMEUSB? buff = null;
            lock (lockObj)
            {
                if (queueSendReq.nCount() > 0)
                    return (FRAMEUSB)queueSendReq.DeToQueue();
            }
            return buff.Value;
        }

        /// <summary>
        /// Number of frames still waiting on queueSendReq.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return queueSendReq.nCount();
        }

        /// <summary>
        /// Despite the name, this stores into queueRcvReq, the incoming queue, not the send queue.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                queueRcvReq.AddToQueue(fr);
            }
        }

        /// <summary>
        /// Empties both queues under one lock, so no builder can add a frame between the two
        /// clears.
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
        /// Example: offset 1 gives 0x800 and 3 gives 0x1800. The product is cut to 16 bits, so 32
        /// gives 0x10000, which is stored as 0.
        /// </summary>
        public void SetIndexOffset(ushort offset)
        {
            IdxOffset = (ushort)(offset * 0x800);
        }

        /// <summary>
        /// 0x1234 becomes 0x3412, and applying the swap twice gives the original value back.
        /// </summary>
        public ushort SWAP16(ushort nValue)
        {
            return (ushort)(((nValue & 0xFF) << 8) | ((nValue & 0xFF00) >> 8));
        }

        /// <summary>
        /// Same swap on a signed value: 255 (0x00FF) becomes 0xFF00, which reads as -256.
        /// </summary>
        public Int16 SWAPI16(Int16 nValue)
        {
            return (Int16)(((nValue & 0xFF) << 8) | ((nValue & 0xFF00) >> 8));
        }

        /// <summary>
        /// 0x11223344 becomes 0x44332211.
        /// </summary>
        public uint SWAP32(uint nValue)
        {
            return ((nValue & 0xFF) << 24) |
            ((nValue & 0xFF00) << 8) |
            ((nValue & 0xFF0000) >> 8) |
            ((nValue & 0xFF000000) >> 24);
        }

        /// <summary>
        /// Signed counterpart of SWAP32: 1 becomes 0x01000000, which is 16777216.
        /// </summary>
        public Int32 SWAPI32(Int32 nValue)
        {
            return (Int32)(((nValue & 0xFF) << 24) |
            ((nValue & 0xFF00) << 8) |
            ((nValue & 0xFF0000) >> 8) |
            ((nValue & 0xFF000000) >> 24));
        }

        /// <summary>
        /// Reverses the four bytes that BitConverter gives for val and rebuilds a float from them,
        /// so the frame field holds them in the opposite order. Applying it twice restores the
        /// original bytes.
        /// </summary>
        public float SWAPFLOAT(float val)
        {
            var valBytes = BitConverter.GetBytes(val);
            byte[] uintValueBytes = new byte[valBytes.Length];
            uintValueBytes[0] = valBytes[3];
            uintValueBytes[1] = valBytes[2];
            uintValueBytes[2] = valBytes[1];
            uintValueBytes[3] = valBytes[0];
            return BitConverter.ToSingle(uintValueBytes, 0);
        }

        /// <summary>
        /// Chooses whether an index moves by IdxOffset, based on ParserFile.DriveFamily. Families
        /// 13 to 15 shift every index from 0x2000 up except 0x2605. Other families shift 0x2000 to
        /// 0x3FFF (except 0x2605) and everything from 0x6000 up, and leave 0x4000 to 0x5FFF and
        /// anything below 0x2000 as given.
        /// </summary>
        public ushort CheckIndexOffset(ushort Idx)
        {
            switch (ParserFile.DriveFamily)
            {
                case 13:
                case 14:
                case 15:
                    {
                        // Example with IdxOffset 0x800: 0x5000 becomes 0x5800 and 0x1018 stays as
                        // it is. The ushort sum wraps, so 0xF900 would become 0x0100.
                        if (Idx >= 0x2000 && Idx != 0x2605)
                            return (ushort)(Idx + IdxOffset);
                        else
                            return Idx;
                    }
                default:
                    {
                        // && binds tighter than ||, so this reads as (0x2000 <= Idx < 0x4000 and
                        // Idx != 0x2605) or Idx >= 0x6000. Example with IdxOffset 0x800: 0x6040
                        // becomes 0x6840, while 0x5000 stays.
                        if ((Idx >= (0x2000) && Idx < (0x4000)) && (Idx != 0x2605) || (Idx >= (0x6000)))
                            return (ushort)(Idx + IdxOffset);
                        else
                            return Idx;
                    }
            }
        }
    }
}
