using System;
using System.Threading;
using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The "USB" (VelleRia over the UsbHid stand-in) and "Ethernet (EoE)" (EthernetUdp) networks as
    /// CommManager joins them (see TcpLinkTests), each to the drive stand-in in stubs/drive.
    /// </summary>
    public class UsbEoeLinkTests : IDisposable
    {
        private readonly BaseProtocol msg = new BaseProtocol();
        private DriveStandInProcess drive;

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("USBHID_DEVICE", null);
            drive.Dispose();
        }

        private FRAMEUSB Exchange(IHw hw)
        {
            hw.AddQueueFrameToSend(msg.DeQueueData());
            hw.ReadAndWriteToDevice();
            // A USB report comes in on the device's own thread; CommManager takes it on a later tick.
            for (int i = 0; i < 300 && hw.nCountRcvQueue() == 0; i++) Thread.Sleep(10);
            Assert.Equal(1, hw.nCountRcvQueue());
            return hw.GetFrameFromQueueToRcv();
        }

        private void WriteAndReadBack(IHw hw)
        {
            msg.WriteSdoSWord(0x221D, 0, -1234);
            Assert.Equal(0x80, Exchange(hw).sd.ProtocolCtrl);

            msg.ReadSdoWord(0x221D, 0);
            FRAMEUSB reply = Exchange(hw);
            Assert.Equal(0x221D, msg.SWAP16(reply.sd.Index));
            Assert.Equal(2, msg.SWAP16(reply.sd.NumberofBytes));
            Assert.Equal(-1234, msg.SWAPI16(reply.sd.DataInt16));
        }

        [Fact]
        public void Over_USB_an_object_written_to_the_drive_is_read_back()
        {
            drive = new DriveStandInProcess("0x00010005", "-usb");
            Environment.SetEnvironmentVariable("USBHID_DEVICE", "127.0.0.1:" + drive.Port);
            VelleRia link = new VelleRia();
            Assert.True(link.OpenConnection());
            try
            {
                WriteAndReadBack(link);
            }
            finally
            {
                link.CloseConnection();
            }
        }

        [Fact]
        public void Over_EoE_an_object_written_to_the_drive_is_read_back_and_the_link_closes()
        {
            drive = new DriveStandInProcess("0x00010005", "-udp 127.0.0.2");
            EthernetUdp link = new EthernetUdp();
            link.SetIPEtherNetMaster("127.0.0.1");
            link.SetIPEthernetSlave("127.0.0.2");
            Assert.True(link.OpenConnection());

            WriteAndReadBack(link);

            link.CloseConnection();   // stops the EtherCAT master, the stand-in of stubs/API_EtherCAT
            Assert.False(((IHw)link).isOpenConnection());
        }
    }
}
