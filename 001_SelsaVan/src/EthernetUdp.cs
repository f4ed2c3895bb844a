/*
 * Carries frames between the application and a drive over UDP, and can first bring up an EtherCAT
 * kernel through API_EtherCAT.dll. OpenConnection must succeed first. It reads the registry to
 * decide whether to start the kernel, then binds a UDP socket to the master address and connects
 * it to the slave address, both on port 7000. Callers fill the send queue with
 * AddQueueFrameToSend. Each ReadAndWriteToDevice call sends one queued frame, waits for one reply
 * and stores it in the receive queue, which GetFrameFromQueueToRcv drains. With debugging on, hex
 * dumps of both directions collect in a string queue that GetMessageDebug reads.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using System.Runtime.InteropServices;

namespace SelsaVan
{
    class EthernetUdp : IHw
    {
        /// <summary>
        /// Hex dump lines added by MyMarshalToForm while bSetDebug is true, and read or emptied by
        /// GetMessageDebug, nMsgDebug and ResetMsgDebug.
        /// </summary>
        private Queue<string> lstMessage = new Queue<string>();
        /// <summary>
        /// rcvData holds decoded replies and sendData holds frames waiting to go out. FrameUsbQueue
        /// has no locking of its own, so the locks are taken in this class.
        /// </summary>
        private FrameUsbQueue rcvData = new FrameUsbQueue();
        private FrameUsbQueue sendData = new FrameUsbQueue();
        /// <summary>
        /// Each counts one per sent frame or received reply, and nothing in this class resets them.
        /// </summary>
        ulong nCntRx, nCntTx;
        /// <summary>
        /// Both locks are static, so every EthernetUdp instance shares them. lockObj guards the
        /// debug queue and the queue calls made by other callers, while lockObj1 covers a whole
        /// send/receive exchange and closing.
        /// </summary>
        private static readonly object lockObj = new object();
        private static readonly object lockObj1 = new object();
        private bool isOpen = false;
        System.Net.Sockets.Socket sck;
        /// <summary>
        /// IpMaster is the local address the socket binds to and IpSlave is the peer it connects
        /// to; both must be set before OpenConnection parses them.
        /// </summary>
        string IpMaster = "";
        string IpSlave;
        string nDebugString;
        bool bUseExtMaster;
        bool bSetDebug = false;

        /// <summary>
        /// OpenConnection treats 0 from RMC_InitKernel as success, and 0 or 1 from
        /// RMC_SetOnlineMode.
        /// </summary>
        [DllImport("API_EtherCAT.dll", EntryPoint = "RMC_InitKernel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        static extern int RMC_InitKernel([MarshalAs(UnmanagedType.BStr)] ref String s, [MarshalAs(UnmanagedType.I4)] ref int iNumOfScannedNode);

        [DllImport("API_EtherCAT.dll", EntryPoint = "RMC_SetOnlineMode", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        static extern int RMC_SetOnlineMode([MarshalAs(UnmanagedType.I4)] int iMode);

        [DllImport("API_EtherCAT.dll", EntryPoint = "RMC_Stop", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        static extern int RMC_Stop();

        public void SetIPEtherNetMaster(string IpAddressMaster) { IpMaster = IpAddressMaster; }
        public void SetIPEthernetSlave(string IpSlaveAddress) { IpSlave = IpSlaveAddress; }

        /// <summary>
        /// Returns true only when the socket has been set up. Every other path shows a localized
        /// message box and leaves isOpen false.
        /// </summary>
        public bool OpenConnection()
        { 
            try
            {

                int rt, n = 0, iMode = 2;
                // The setup file name is passed by reference to RMC_InitKernel, which also reports
                // the number of scanned nodes in n.
                String pEoEXmlFile = gConst.EoESetupFileName;
                global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
                myRegistry.SubKey += "\\Setup";

                // If the UseExtMaster value under Setup is "False" or "0", the built-in kernel is
                // started. Any other value assumes an external master and skips both kernel calls
                // by forcing rt to 0.
                if (myRegistry.Read("UseExtMaster") == "False" || myRegistry.Read("UseExtMaster") == "0")
                    bUseExtMaster = false;
                else
                    bUseExtMaster = true;

                if (bUseExtMaster)
                    rt = 0;
                else
                    rt = RMC_InitKernel(ref pEoEXmlFile, ref n);
                if (rt == 0)
                {
                    if (bUseExtMaster)
                        rt = 0;
                    else
                        rt = RMC_SetOnlineMode(iMode);
                    // Mode 2 is requested, and a result of 0 or 1 is accepted before the socket is
                    // opened.
                    if (rt == 0 || rt == 1)
                    {
                        // Waits half a second after the kernel comes online before the socket is
                        // bound.
                        System.Threading.Thread.Sleep(500);
                        sck = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                        // The local endpoint is fixed at IpMaster:7000 and Connect fixes the peer
                        // at IpSlave:7000, so later Send and Receive calls use only that peer.
                        // Receive throws a SocketException after 1500 ms without data.
                        sck.Bind(new IPEndPoint(IPAddress.Parse(IpMaster), 7000));
                        sck.ReceiveTimeout = 1500;
                        sck.Connect(IPAddress.Parse(IpSlave), 7000);
                        isOpen = true;
                        return true;
                    }
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR": System.Windows.MessageBox.Show("드라이브가 올바른 상태로 전환 할 수 없습니다!", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                        case "zh-CN": System.Windows.MessageBox.Show("驱动器无法转换为正常状态.", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                        default: System.Windows.MessageBox.Show("Drive could not switch to right status!", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                    }
                }
                else
                {
                    switch (ParserFile.Culture)
                    {
                        case "ko-KR": System.Windows.MessageBox.Show("이더넷 네트워크 설정을 먼저 구성해야합니다!", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                        case "zh-CN": System.Windows.MessageBox.Show("需设定网络连接.", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                        default: System.Windows.MessageBox.Show("Need to configure Ethernet network first!", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                    }
                }
            }
            catch (System.Exception)
            {

                // Any exception in the try block ends here with the same message, whether it came
                // from the DLL calls, the registry read, address parsing or the socket.
                switch (ParserFile.Culture)
                {
                    case "ko-KR": System.Windows.MessageBox.Show("DLL 가져 오기 오류!", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                    case "zh-CN": System.Windows.MessageBox.Show("DLL读取错误.", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                    default: System.Windows.MessageBox.Show("DLL import exception!", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning); break;
                }

                isOpen = false;
                return false;
            }
            isOpen = false;
            return false;
        }

        /// <summary>
        /// Takes lockObj1, so the socket cannot close in the middle of an exchange. Errors such as
        /// a socket that was never created are swallowed, and RMC_Stop runs in every case, even
        /// with an external master.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                lock (lockObj1)
                {
                    sendData.ClearQueue();
                    rcvData.ClearQueue();
                    sck.Close();
                    isOpen = false;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                RMC_Stop();
            }
            
        }


        private void MyMarshalToForm(string textToDisplay)
        {
            lock (lockObj)
            {
                lstMessage.Enqueue(textToDisplay);
            }
        }

        /// <summary>
        /// Does one request/reply exchange per call and holds lockObj1 for up to the 1500 ms
        /// receive timeout.
        /// </summary>
        public void ReadAndWriteToDevice()
        {
            lock (lockObj1)
            {
                
                try{
                    byte[] arr = sendData.getBytes(sendData.DeToQueue());
                    // Sends 28 bytes starting at offset 1 of the marshalled frame, so the first
                    // byte of the structure is not sent.
                    sck.Send(arr, 1, 28, SocketFlags.None);

                if (bSetDebug)
                {
                    String strBuf = "";
                    for (int i = 0; i < arr.Length; i++)
                    {
                        strBuf += string.Format("{0:X2} ", arr[i]);
                    }
                    MyMarshalToForm(" Write: " + strBuf);
                }
                nCntTx++;

                byte[] recBuff = new byte[200];
                // Waits for one datagram; a timeout throws a SocketException, which the catch
                // below handles.
                int bytes = sck.Receive(recBuff, 0, recBuff.Length, SocketFlags.None);
                nCntRx++;
                byte[] r = new byte[200];

                // Shifts the reply one byte to the right so r[0] stays zero, matching the
                // structure byte that Send left out. For example, reply bytes 0x10 0x20 become
                // r[1]=0x10 and r[2]=0x20.
                for (int i = 1; i <= bytes; i++)
                    r[i] = recBuff[i - 1];

                // fromBytes uses only as many of the 200 bytes as the structure's marshalled size.
                rcvData.AddToQueue(rcvData.fromBytes(r, 0, r.Length));

                if (bSetDebug)
                {
                    String strBuf = "";
                    for (int i = 0; i < r.Length; i++)
                    {
                        strBuf += string.Format("{0:X2} ", r[i]);
                    }
                    MyMarshalToForm(" Input: " + strBuf);
                }
                } 
                catch (SocketException se)
                {
                    // A send or receive failure, including a timeout, shows the exception text and
                    // marks the connection closed, which callers can see through isOpenConnection.
                    // The frame already taken from the send queue is not put back.
                    System.Windows.MessageBox.Show(se.ToString());
                    isOpen = false;
                }
            }
            
        }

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
        /// Returns the oldest reply under lockObj. On an empty queue, reading Value of the null
        /// nullable throws InvalidOperationException, so check nCountRcvQueue first.
        /// </summary>
        public FRAMEUSB GetFrameFromQueueToRcv()
        {
            FRAMEUSB? frData = null;
            lock (lockObj)
            {
                if (rcvData.nCount() > 0)
                    return rcvData.DeToQueue();
            }
            return frData.Value;
        }

        /// <summary>
        /// Removes and returns the oldest debug line, or an empty string when none is waiting.
        /// </summary>
        public string GetMessageDebug()
        {
            if (lstMessage.Count > 0)
                return lstMessage.Dequeue();
            return "";
        }

        public int nMsgDebug()
        {
            return lstMessage.Count;
        }
        public void ResetMsgDebug()
        {
            if (lstMessage.Count > 0)
                lstMessage.Clear();
        }

        /// <summary>
        /// Empties both frame queues under lockObj but leaves the socket open, unlike
        /// CloseConnection.
        /// </summary>
        public void CleanQueues()
        {
            lock (lockObj)
            {
                if (rcvData.nCount() > 0)
                    rcvData.ClearQueue();
                if (sendData.nCount() > 0)
                    sendData.ClearQueue();
            }
        }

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
