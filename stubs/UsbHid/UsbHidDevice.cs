// Stand-in for the outside UsbHid library (assembly UsbHid), which no registry serves. Only what
// part 001's USB link (VelleRia.cs) calls. It stands for a USB HID device that is not attached to
// this machine: Connect finds none, so no event is raised, IsDeviceConnected stays false and
// SendMessageBytes sends nothing.
using System;

namespace UsbHid
{
    public class UsbHidDevice
    {
        public delegate void ConnectedDelegate();
        public delegate void DisConnectedDelegate();
        public delegate void DataReceivedDelegate(byte[] data);

#pragma warning disable 0067 // raised by a real device only
        public event ConnectedDelegate OnConnected;
        public event DisConnectedDelegate OnDisConnected;
        public event DataReceivedDelegate DataReceived;
#pragma warning restore 0067

        // The vendor and product id would select the device; there is none to select here.
        public UsbHidDevice(int vendorId, int productId)
        {
        }

        public bool IsDeviceConnected { get; private set; }

        /// <summary>Looks for the device; none is attached here, so it stays disconnected.</summary>
        public void Connect()
        {
            IsDeviceConnected = false;
        }

        public void Disconnect()
        {
            bool wasConnected = IsDeviceConnected;
            IsDeviceConnected = false;
            if (wasConnected && OnDisConnected != null) OnDisConnected();
        }

        /// <summary>Returns false: with no device attached nothing is sent.</summary>
        public bool SendMessageBytes(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            return IsDeviceConnected;
        }
    }
}
