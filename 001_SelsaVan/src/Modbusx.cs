using System;
using System.IO.Ports;
using System.Windows;
using System.Collections.Generic;
using Utility.ModifyRegistry;

namespace SelsaVan
{
    /// <summary>
    /// RS-422 link (Modbus RTU framing). Each request is the same 28 bytes the TCP and UDP links
    /// send (FRAMEUSB[1..28]), led by the node address and followed by its CRC-16, low byte
    /// first. The port and speed come from the registry key Setup, values RS422Port and
    /// RS422BaudRate (written by PanelSetupConfigDialog).
    /// </summary>
    class Modbusx : IHw
    {
        private Queue<string> lstMessage = new Queue<string>();
        private FrameUsbQueue rcvData = new FrameUsbQueue();
        private FrameUsbQueue sendData = new FrameUsbQueue();

        private string sNodeAddress = "1";
        private byte nNodeAddress = 1;

        private bool isOpen;

        private SerialPort port;
        private bool bSetDebug = false;
        private ulong nCntRx, nCntTx = 0;

        public const string DefaultPortName = "COM1";
        public const string DefaultBaudRate = "115200";

        public void SetNodeAddress(string sAddress) { sNodeAddress = sAddress; }

        public bool OpenConnection()
        {
            try
            {
                ModifyRegistry reg = new ModifyRegistry();
                reg.SubKey += "\\Setup";
                string sPort = reg.Read("RS422Port");
                string sBaud = reg.Read("RS422BaudRate");
                if (string.IsNullOrEmpty(sPort)) sPort = DefaultPortName;
                if (string.IsNullOrEmpty(sBaud)) sBaud = DefaultBaudRate;

                // A node address or speed that is not a number throws, so bad settings end in the
                // error dialog and a false return, as on the TCP link.
                nNodeAddress = Convert.ToByte(sNodeAddress);

                port = new SerialPort(sPort, Convert.ToInt32(sBaud), Parity.None, 8, StopBits.One);
                // The same 1500 ms a reply may take on the TCP link.
                port.ReadTimeout = 1500;
                port.WriteTimeout = 1500;
                port.Open();
                port.DiscardInBuffer();
                isOpen = true;

                return true;
            }
            catch (Exception)
            {
                ShowOpenError();
                isOpen = false;

                return false;
            }
        }

        private void ShowOpenError()
        {
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    MessageBox.Show("RS-422 포트를 열 수 없습니다!", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
                case "zh-CN":
                    MessageBox.Show("无法打开RS-422端口.", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
                default:
                    MessageBox.Show("RS-422 port could not be opened!", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
            }
        }

        public void CloseConnection()
        {
            try
            {
                lock (lockObj1)
                {
                    sendData.ClearQueue();
                    rcvData.ClearQueue();
                    port.Close();

                    isOpen = false;
                }
            }
            catch (Exception)
            {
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
        /// Sends one request and reads its one reply. A reply that does not come within 1500 ms
        /// marks the link closed, as on the TCP link; a reply from another node or with a wrong
        /// CRC is dropped.
        /// </summary>
        public void ReadAndWriteToDevice()
        {
            lock (lockObj1)
            {
                try
                {
                    byte[] outBuffer = sendData.getBytes(sendData.DeToQueue());

                    // 주소 + 28 바이트 + CRC(하위 바이트 먼저)
                    byte[] txFrame = new byte[31];
                    txFrame[0] = nNodeAddress;
                    Array.Copy(outBuffer, 1, txFrame, 1, 28);
                    byte[] pkCRC = new byte[29];
                    Array.Copy(txFrame, pkCRC, 29);
                    ushort crc = Crc16.ComputeCrc(pkCRC);
                    txFrame[29] = (byte)(crc & 0xFF);
                    txFrame[30] = (byte)(crc >> 8);

                    port.DiscardInBuffer();
                    port.Write(txFrame, 0, txFrame.Length);

                    if (bSetDebug)
                    {
                        String str = "";
                        for (int i = 0; i < txFrame.Length; i++)
                        {
                            str += String.Format("{0:X2} ", txFrame[i]);
                        }
                        MyMarshalToForm(" Write: " + str);
                    }

                    nCntTx++;

                    // The first bytes may take up to 1500 ms; a time-out throws and is handled as
                    // a lost connection. The rest of the frame follows without a pause: an SDO
                    // reply is complete at 15 + NumberofBytes bytes, any other reply ends when the
                    // line stays silent for 50 ms.
                    byte[] rcvBuffer = new byte[200];
                    int nBytes = port.Read(rcvBuffer, 0, rcvBuffer.Length);
                    port.ReadTimeout = 50;
                    try
                    {
                        while (nBytes < rcvBuffer.Length && !IsSdoReplyComplete(rcvBuffer, nBytes))
                        {
                            nBytes += port.Read(rcvBuffer, nBytes, rcvBuffer.Length - nBytes);
                        }
                    }
                    catch (TimeoutException)
                    {
                    }
                    finally
                    {
                        port.ReadTimeout = 1500;
                    }

                    byte[] rxFrame = new byte[nBytes];
                    Array.Copy(rcvBuffer, rxFrame, nBytes);

                    if (bSetDebug)
                    {
                        String str = "";
                        for (int i = 0; i < rxFrame.Length; i++)
                        {
                            str += String.Format("{0:X2} ", rxFrame[i]);
                        }
                        MyMarshalToForm(" Input: " + str);
                    }

                    // CRC 가 맞지 않거나 다른 노드의 응답이면 버린다
                    if (nBytes < 4 || rxFrame[0] != nNodeAddress || Crc16.ComputeCrc(rxFrame) != 0)
                    {
                        if (bSetDebug)
                            MyMarshalToForm(" CRC/Address error: reply dropped");
                        return;
                    }

                    nCntRx++;

                    // As on the TCP link the reply goes to FRAMEUSB[1..]; the address byte's
                    // place, byte 0, stays zero and the CRC is left out.
                    byte[] buff1 = new byte[200];
                    Array.Copy(rxFrame, 1, buff1, 1, nBytes - 3);

                    rcvData.AddToQueue(rcvData.fromBytes(buff1, 0, buff1.Length));
                }
                catch (Exception)
                { isOpen = false; }
            }
        }

        /// <summary>
        /// rx[0] is the address, rx[1..] the SDO reply: FunCode 0x2B, its NumberofBytes
        /// (big-endian) at rx[11..12] and the data, then two CRC bytes.
        /// </summary>
        private static bool IsSdoReplyComplete(byte[] rx, int nBytes)
        {
            if (nBytes < 13 || rx[1] != 0x2B)
                return false;
            return nBytes >= 15 + ((rx[11] << 8) | rx[12]);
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
        /// With nothing queued this throws InvalidOperationException; check nCountRcvQueue first.
        /// </summary>
        public FRAMEUSB GetFrameFromQueueToRcv()
        {
            return rcvData.DeToQueue();
        }

        private static readonly object lockObj = new object();
        private static readonly object lockObj1 = new object();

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

        public void CleanQueues()
        {
            lock (lockObj)
            {
                if (rcvData.nCount() > 0) rcvData.ClearQueue();
                if (sendData.nCount() > 0) sendData.ClearQueue();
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
