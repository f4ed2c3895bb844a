// Stand-in for the outside UsbHid library (assembly UsbHid), which no registry serves. Only what
// part 001's USB link (VelleRia.cs) calls. It stands for a USB HID device. With the environment
// variable USBHID_DEVICE unset no device is attached: Connect raises nothing, IsDeviceConnected stays
// false and SendMessageBytes sends nothing. USBHID_DEVICE=HOST:PORT attaches the drive's stand-in
// started with -usb (stubs/drive) as the device: Connect opens a TCP connection to it and raises
// OnConnected; SendMessageBytes writes the 65-byte output report; each 65-byte input report that comes
// back is raised through DataReceived on a reader thread, as a device's reports arrive; Disconnect, or
// the far end closing, closes it and raises OnDisConnected.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace UsbHid
{
    public class UsbHidDevice
    {
        public delegate void ConnectedDelegate();
        public delegate void DisConnectedDelegate();
        public delegate void DataReceivedDelegate(byte[] data);

        public event ConnectedDelegate OnConnected;
        public event DisConnectedDelegate OnDisConnected;
        public event DataReceivedDelegate DataReceived;

        const int ReportSize = 65;
        TcpClient link;
        NetworkStream stream;

        // The vendor and product id would select the device; USBHID_DEVICE names it here.
        public UsbHidDevice(int vendorId, int productId)
        {
        }

        public bool IsDeviceConnected { get; private set; }

        /// <summary>Attaches the device USBHID_DEVICE names; with none named nothing happens.</summary>
        public void Connect()
        {
            string device = Environment.GetEnvironmentVariable("USBHID_DEVICE");
            if (string.IsNullOrEmpty(device)) return;
            string[] hostPort = device.Split(':');
            TcpClient client = new TcpClient(hostPort[0], int.Parse(hostPort[1]));
            link = client;
            stream = client.GetStream();
            IsDeviceConnected = true;
            new Thread(() => Read(client)) { IsBackground = true }.Start();
            if (OnConnected != null) OnConnected();
        }

        void Read(TcpClient client)
        {
            try
            {
                while (true)
                {
                    byte[] report = new byte[ReportSize];
                    for (int got = 0, n; got < ReportSize; got += n)
                        if ((n = client.GetStream().Read(report, got, ReportSize - got)) <= 0) throw new IOException();
                    if (DataReceived != null) DataReceived(report);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            Disconnect(client);
        }

        public void Disconnect()
        {
            Disconnect(link);
        }

        void Disconnect(TcpClient client)
        {
            lock (this)
            {
                if (client == null || client != link) return;
                link = null;
            }
            client.Close();
            IsDeviceConnected = false;
            if (OnDisConnected != null) OnDisConnected();
        }

        /// <summary>Writes one output report to the device; false when none is attached.</summary>
        public bool SendMessageBytes(byte[] data)
        {
            if (!IsDeviceConnected) return false;
            stream.Write(data, 0, data.Length);
            return true;
        }
    }
}
