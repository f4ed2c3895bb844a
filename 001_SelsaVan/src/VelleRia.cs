/*
 * Wraps a USB HID device (fixed vendor and product IDs) as a frame-based link. Outgoing FRAMEUSB
 * frames queue in sendData, and each ReadAndWriteToDevice call sends one as a 65-byte report.
 * Device callbacks parse incoming 65-byte reports into rcvData, where GetFrameFromQueueToRcv picks
 * them up. lockObj1 serializes the receive callback, the send path and both frame queues. Debug
 * text goes through a separate lockObj-guarded string queue that a caller polls with
 * GetMessageDebug. OpenConnection must run before the send, close or connected-state methods,
 * since they use Device or the flag its handlers set.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using UsbHid;


namespace SelsaVan
{
    public class VelleRia : IHw
    {
        /// <summary>
        /// Set by the connected and disconnected handlers and cleared by CloseConnection;
        /// OpenConnection and isOpenConnection only report it.
        /// </summary>
        private bool myDeviceDetected;
        public UsbHidDevice Device;
        /// <summary>
        /// Debug lines waiting to be polled, guarded by lockObj; filled by MyMarshalToForm and
        /// drained by GetMessageDebug or ResetMsgDebug.
        /// </summary>
        private Queue<String> lstMessage = new Queue<String>();

        private static readonly object lockObj = new object();
        private static readonly object lockObj1 = new object();
        private static readonly object lockObjRead = new object();

        private int ProductID = 0x5710;
        private int VendorID = 0x483;
        private ulong nCntRx;
        private ulong nCntTx;
        /// <summary>
        /// Received frames wait in rcvData and outgoing frames in sendData; both are reached under
        /// lockObj1.
        /// </summary>
        private FrameUsbQueue rcvData = new FrameUsbQueue();
        private FrameUsbQueue sendData = new FrameUsbQueue();
        private delegate void MarshalToForm(String action, string textToAdd);
        private bool bSetDebug = false;

        public VelleRia()
        {
        }
        /// <summary>
        /// The result is whatever the connection handlers have set by the time Connect returns. A
        /// failure while creating or connecting is queued as a debug line even when debug is off.
        /// </summary>
        public bool OpenConnection()
        {

            try
            {
                Device = new UsbHidDevice(VendorID, ProductID);
                Device.OnConnected += new UsbHidDevice.ConnectedDelegate(DeviceOnConnected);
                Device.OnDisConnected += new UsbHidDevice.DisConnectedDelegate(DeviceOnDisConnected);
                Device.DataReceived += new UsbHidDevice.DataReceivedDelegate(DeviceDataReceived);

                Device.Connect();
            }
            catch (Exception ex)
            {

                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " " + ex.ToString());

            }

            return myDeviceDetected;
        }

        /// <summary>
        /// Runs on the device's data callback. nCntRx counts every call, including null or
        /// wrong-length reports that are not queued.
        /// </summary>
        private void DeviceDataReceived(byte[] data)
        {
            lock (lockObj1)
            {
                try
                {
                    nCntRx++;
                    if (data != null)
                    {
                        // Only full 65-byte reports become frames; any other length is dropped.
                        if (data.Length == 65)
                        {
                            if (bSetDebug) 
                            {
                                string msg = "";
                                for (int i = 0; i < data.Length; i++)
                                {
                                    // Each byte becomes two hex digits and a space, e.g. 0x0A
                                    // gives "0A ".
                                    msg = msg + string.Format("{0:X2} ", data[i]);
                                }
                                MyMarshalToForm(" Input: " + msg);
                            }
                            // In servo mode the frame is built from bytes 1 to 63 (offset 1,
                            // length 65 - 2 = 63), which skips the first and last byte; otherwise
                            // all 65 bytes are used.
                            if (ParserFile.isSystemServo)
                            {
                                rcvData.AddToQueue(rcvData.fromBytes(data, 1, data.Length - 2));
                            }
                            else
                            {
                                rcvData.AddToQueue(rcvData.fromBytes(data, 0, data.Length));
                            }
                        }
                        else
                        {
                            if (bSetDebug)
                            {
                                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Rcv Data Wrong Len");
                            }
                        }
                    }
                    else
                    {
                        if (bSetDebug)
                        {
                            MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Rcv Data Null");
                        }
                    }
                }
                catch (Exception)
                {
                    // Parse errors are swallowed, so a bad report is just lost.
                    if (bSetDebug)
                    {
                    }
                }
            }
        }

        private void DeviceOnDisConnected()
        {
            myDeviceDetected = false;
            if (bSetDebug)
            {
                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Disconnected");

            }
        }


        private void DeviceOnConnected()
        {
            myDeviceDetected = true;
            if (bSetDebug)
            {
                MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " Connected");

            }
        }
        /// <summary>
        /// Sends at most one queued frame per call; the caller decides how often to call it. Under
        /// lockObj1 it cannot interleave with a received report being queued.
        /// </summary>
        public void ReadAndWriteToDevice()
        {
            lock (lockObj1)
            {
                try
                {
                    if (Device.IsDeviceConnected)
                    {
                        byte[] data = new byte[65];
                        // getBytes must give at least 65 bytes, or Array.Copy throws and the catch
                        // below drops the send.
                        Array.Copy(sendData.getBytes(sendData.DeToQueue()), data, 65);

                        if (ParserFile.isSystemServo)
                        {
                            // In servo mode a CRC-16 over bytes 0 to 61 goes into bytes 62 and 63,
                            // in the byte order BitConverter uses on this machine.
                            byte[] pkCRC = new byte[62]; byte[] CRCCMD = new byte[2];
                            Array.Copy(data, pkCRC, 62);

                            ushort CrcCMD = Crc16.ComputeCrc(pkCRC);
                            CRCCMD = BitConverter.GetBytes(CrcCMD);
                            data[62] = CRCCMD[0];
                            data[63] = CRCCMD[1];
                        }
                        if (bSetDebug)
                        {
                            String msg = "";
                            for (int i = 0; i < data.Length; i++)
                            {
                                msg = msg + string.Format("{0:X2} ", data[i]);
                            }
                            MyMarshalToForm(" Write: " + msg);
                        }
                        nCntTx++;
                        Device.SendMessageBytes(data);
                    }
                    else
                    {
                        if (bSetDebug)
                        {
                            MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + "  Device is Not Connected!!!!");
                        }
                    }
                }
                catch (Exception writeAndReadException)
                {
                    if (bSetDebug)
                    {
                        MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + " " + writeAndReadException.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Empties both queues, then unhooks the handlers; removal with new delegate instances
        /// works because delegates compare equal by target and method.
        /// </summary>
        public void CloseConnection()
        {
            sendData.ClearQueue();
            rcvData.ClearQueue();
            try
            {
                myDeviceDetected = false;
                Device.OnConnected -= new UsbHidDevice.ConnectedDelegate(DeviceOnConnected);
                Device.OnDisConnected -= new UsbHidDevice.DisConnectedDelegate(DeviceOnDisConnected);
                Device.DataReceived -= new UsbHidDevice.DataReceivedDelegate(DeviceDataReceived);

                Device.Disconnect();

            }
            catch (Exception ex)
            {
                if (bSetDebug)
                {
                    MyMarshalToForm(DateTime.Now.ToString("HH:mm:ss.ffffff") + "  " + ex.ToString());
                }

            }

        }

        /// <summary>
        /// Only queues the text; nothing is shown until a caller polls GetMessageDebug.
        /// </summary>
        private void MyMarshalToForm(String textToDisplay)
        {
            lock (lockObj)
            {
                lstMessage.Enqueue(textToDisplay);
            }

        }
        public void SetDebug(bool val)
        {
            bSetDebug = val;
        }
        public ushort nCountRcvQueue()
        {
            return (ushort)rcvData.nCount();

        }
        public void AddQueueFrameToSend(FRAMEUSB fr)
        {
            lock (lockObj1)
            {
                sendData.AddToQueue(fr);
            }

        }
        /// <summary>
        /// Returns the oldest received frame. With an empty queue, reading Value of the null
        /// nullable throws InvalidOperationException, so callers check nCountRcvQueue first.
        /// </summary>
        public FRAMEUSB GetFrameFromQueueToRcv()
        {
            lock (lockObj1)
            {
                FRAMEUSB? var;
                var = null;
                if (rcvData.nCount() > 0) return rcvData.DeToQueue();
                return (var.Value);
            }
        }
        /// <summary>
        /// Returns "" when no debug line is waiting, so an empty string also means an empty queue.
        /// </summary>
        public String GetMessageDebug()
        {

            lock (lockObj)
            {
                if (lstMessage.Count > 0) return lstMessage.Dequeue();
                else
                    return "";
            }

        }
        public int nMsgDebug()
        {
            return lstMessage.Count;
        }
        public void ResetMsgDebug()
        {
            lock (lockObj)
            {
                if (lstMessage.Count > 0) lstMessage.Clear();
            }
        }
        /// <summary>
        /// Takes lockObj1 so no frame is added or sent while the queues are cleared.
        /// </summary>
        public void CleanQueues()
        {
            lock (lockObj1)
            {
                if (rcvData.nCount() > 0) rcvData.ClearQueue();
                if (sendData.nCount() > 0) sendData.ClearQueue();
            }
        }
        public bool isOpenConnection()
        {
            return myDeviceDetected;
        }
    }
}
