/*
 * Exchanges frames with a device over a TCP socket and implements IHw. Callers set the IP and
 * port, call OpenConnection, then add frames with AddQueueFrameToSend. Each ReadAndWriteToDevice
 * call takes one queued frame, sends it, waits for one reply and queues that reply for
 * GetFrameFromQueueToRcv. Both frame queues are FrameUsbQueue instances shared by these methods,
 * which use two static locks. When debug is on, hex dumps of each exchange build up in a string
 * queue that GetMessageDebug drains.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Collections.Generic;

namespace SelsaVan
{
    class EthernetTCP : IHw
    {

        /// <summary>
        /// Debug text lines waiting to be read by GetMessageDebug, filled only while bSetDebug is
        /// true.
        /// </summary>
        private Queue<string> lstMessage = new Queue<string>();
        /// <summary>
        /// Replies read from the socket, one frame per ReadAndWriteToDevice call.
        /// </summary>
        private FrameUsbQueue rcvData = new FrameUsbQueue();
        private FrameUsbQueue sendData = new FrameUsbQueue();


        private string IpModule = "";
        private string PortModule = "";


        /// <summary>
        /// Set by OpenConnection and CloseConnection, and cleared when any exception occurs inside
        /// ReadAndWriteToDevice.
        /// </summary>
        private bool isOpen;

        private Socket sck;
        private bool bSetDebug = false;
        private ulong nCntRx, nCntTx = 0;

        public void SetIPEtherNetModule(string IpAddressModule) { IpModule = IpAddressModule; }
        public void SetPortEthernetModule(string PortNumberModule) { PortModule = PortNumberModule; }

        /// <summary>
        /// Connects synchronously, so the calling thread blocks until the connect finishes or
        /// fails.
        /// </summary>
        public bool OpenConnection()
        {
            try
            {
                // IPAddress.Parse and Convert.ToInt32 throw on malformed text, so bad settings end
                // up in the catch below.
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(IpModule), Convert.ToInt32(PortModule));

                sck = new Socket(AddressFamily.InterNetwork, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                // A later Receive that waits more than 1500 ms throws, and ReadAndWriteToDevice
                // treats that as a lost connection.
                sck.ReceiveTimeout = 1500;
                sck.Connect(endPoint);
                isOpen = true;

                return true;
            }
            catch (Exception ex)
            {
                // Picks the text of the warning from ParserFile.Culture, and any culture other
                // than the two listed gets the default text.
                switch (ParserFile.Culture)
                {
                    case "ko-KR":
                        MessageBoxResult rs = MessageBox.Show("DLL 가져 오기 오류!", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        break;
                    case "zh-CN":
                        MessageBoxResult rs1 = MessageBox.Show("DLL读取错误.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        break;
                    default:
                        MessageBoxResult rs2 = MessageBox.Show("DLL import exception!", "Confirmation", MessageBoxButton.YesNo,MessageBoxImage.Exclamation);
                        break;
                }
                isOpen = false;

                return false;
            }
        }

        public void CloseConnection()
        {
                try
                {
                    // Takes the same lock as ReadAndWriteToDevice, so the socket is never closed
                    // in the middle of an exchange.
                    lock (lockObj1)
                    {
                        sendData.ClearQueue();
                        rcvData.ClearQueue();
                        sck.Close();
                        
                        isOpen = false;
                    }

                }
                catch(Exception ex)
                {

                }
                finally
                {

                }
            
        }

        //------------------------------------------------------------------
        //  Message  to Display
        //-------------------------------------------------------------------
        private void MyMarshalToForm(string textToDisplay)
        {

            // The lock is static, so it is shared by every EthernetTCP instance.
            lock (lockObj)
            {
                lstMessage.Enqueue(textToDisplay);
            }
        } // MyMarshalToForm


        //------------------------------------------------------------------
        //  Read And Write to Device
        //  Precessing all the Queue
        //
        //-------------------------------------------------------------------
        public void ReadAndWriteToDevice()
        {
            // Runs one full request and reply cycle under lockObj1.
            lock (lockObj1)
            {
                try
                {

                    byte[] outBuffer = sendData.getBytes(sendData.DeToQueue());
                    // Sends 28 bytes starting at offset 1 of the frame's byte form, so byte 0 is
                    // left out.
                    sck.Send(outBuffer,1,28,SocketFlags.None);


                    /***************************************************/
                    //
                    //         Only for DEBUG
                    //
                    //
                    if (bSetDebug)
                    {
                        String str = "";
                        for (int i = 0; i < outBuffer.Length; i++)
                        {
                            // Each byte becomes two uppercase hex digits and a space, for example
                            // 10 becomes "0A ".
                            str += String.Format("{0:X2} ", outBuffer[i]);
                        }
                        MyMarshalToForm(" Write: " + str);
                    }

                    nCntTx++;

                    byte[] rcvBuffer = new byte[200];
                    // Blocks until data arrives or the 1500 ms receive timeout expires, and reads
                    // at most 200 bytes.
                    int nBytes = sck.Receive(rcvBuffer, 0, rcvBuffer.Length, SocketFlags.None);

                    nCntRx++;
                    byte[] buff1 = new byte[200];

                    // Shifts the reply up by one byte. With nBytes = 10, rcvBuffer[0..9] lands in
                    // buff1[1..10] and buff1[0] stays 0.
                    for (int nIndex = 1; nIndex <= nBytes; nIndex++) buff1[nIndex] = rcvBuffer[(nIndex - 1)];

                    // The whole 200-byte buffer is converted, so any unused tail is zeros.
                    rcvData.AddToQueue(rcvData.fromBytes(buff1, 0, buff1.Length));

                    if (bSetDebug)
                    {
                        String str = "";
                        for (int i = 0; i < buff1.Length; i++)
                        {
                            str += String.Format("{0:X2} ", buff1[i]);
                        }
                        MyMarshalToForm(" Input: " + str);
                    }
                }
                catch (Exception ex)
                { isOpen = false; }
            }
        }

        /// <summary>
        /// The count is cast to ushort without taking a lock.
        /// </summary>
        public ushort nCountRcvQueue()
        {
            return (ushort)rcvData.nCount();
        }

        public void AddQueueFrameToSend(FRAMEUSB fr)
        {
            lock (lockObj)
            {
                sendData.AddToQueue(fr);
            }
        }

        /// <summary>
        /// Returns the oldest queued reply when one is available.
        /// </summary>
        public FRAMEUSB GetFrameFromQueueToRcv()
        {

            FRAMEUSB? frame;
            frame = null;

            if (rcvData.nCount() > 0) return rcvData.DeToQueue();
            
            return (FRAMEUSB)frame;
        }

        /// <summary>
        /// Static fields, so all instances share these two locks.
        /// </summary>
        private static readonly object lockObj = new object();
        private static readonly object lockObj1 = new object();

        /// <summary>
        /// Returns an empty string when no debug text is waiting.
        /// </summary>
        public string GetMessageDebug()
        {
            if (lstMessage.Count > 0) return lstMessage.Dequeue();
            else
                return "";
        }

        public int nMsgDebug()
        {
            return lstMessage.Count;
        }

        public void ResetMsgDebug()
        {
            if (lstMessage.Count > 0) lstMessage.Clear();
        }

        /// <summary>
        /// Uses lockObj, not lockObj1, so it does not wait for a running ReadAndWriteToDevice call.
        /// </summary>
        public void CleanQueues()
        {
            lock (lockObj)
            {
                if (rcvData.nCount() > 0) rcvData.ClearQueue();
                if (sendData.nCount() > 0) sendData.ClearQueue();
            }
        }

        /// <summary>
        /// Reports only the stored flag and does not probe the socket.
        /// </summary>
        public bool isOpenConnection()
        {
            return isOpen;
        }

        public void SetDebug(bool val)
        {
            bSetDebug = val;
        }
    }
}
