/*
 * Each test sends BaseProtocol requests over an EthernetTCP link to a drive process on the
 * loopback address and checks the reply frames. Connect sets the static drive family, starts the
 * drive process for a product code, then points the link at its port and opens it. Exchange moves
 * one queued request onto the link, runs one read/write pass and returns the single reply. Dispose
 * resets the shared index offset and drive family, which is why parallel runs are disabled.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The link tests set statics the program shares (ParserFile.DriveFamily, BaseProtocol.IdxOffset).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelsaVan.Tests
{
    /// <summary>
    /// The "TCP/IP" network as CommManager joins it: a panel's BaseProtocol queues a request; the timer
    /// tick hands it to the link (AddQueueFrameToSend, ReadAndWriteToDevice) and takes the reply back
    /// (nCountRcvQueue, GetFrameFromQueueToRcv). The drive is the stand-in in stubs/drive.
    /// </summary>
    public class TcpLinkTests : IDisposable
    {
        private readonly BaseProtocol msg = new BaseProtocol();
        private DriveStandInProcess drive;
        private EthernetTCP link;

        /// <summary>
        /// DriveFamily is static and decides which indices CheckIndexOffset moves to the second
        /// axis, so it is set before any request is built.
        /// </summary>
        private void Connect(string productCode, ushort driveFamily)
        {
            ParserFile.DriveFamily = driveFamily;
            drive = new DriveStandInProcess(productCode);
            link = new EthernetTCP();
            link.SetIPEtherNetModule("127.0.0.1");
            link.SetPortEthernetModule(Convert.ToString(drive.Port));
            Assert.True(link.OpenConnection());
        }

        /// <summary>
        /// Each call takes only the oldest frame queued by msg, so every Write/Read call on msg
        /// needs exactly one Exchange before the next. A reply count other than one fails the test.
        /// </summary>
        private FRAMEUSB Exchange()
        {
            IHw hw = link;
            hw.AddQueueFrameToSend(msg.DeQueueData());
            hw.ReadAndWriteToDevice();
            Assert.True(hw.isOpenConnection());
            Assert.Equal(1, hw.nCountRcvQueue());
            return hw.GetFrameFromQueueToRcv();
        }

        public void Dispose()
        {
            // Without this reset a later test would still address axis 2, because the offset
            // outlives this instance.
            msg.SetIndexOffset(0);
            ParserFile.DriveFamily = 0;
            if (link != null) link.CloseConnection();
            if (drive != null) drive.Dispose();
        }

        [Fact]
        public void A_signed_word_written_to_the_drive_is_read_back()
        {
            Connect("0x00010005", 12);

            msg.WriteSdoSWord(0x221D, 0, -1234);
            FRAMEUSB ack = Exchange();
            Assert.Equal(0x2B, ack.sd.FunCode);
            Assert.Equal(0x80, ack.sd.ProtocolCtrl);

            msg.ReadSdoWord(0x221D, 0);
            FRAMEUSB reply = Exchange();
            Assert.Equal(0x00, reply.sd.ProtocolCtrl);
            Assert.Equal(0x221D, msg.SWAP16(reply.sd.Index));
            Assert.Equal(2, msg.SWAP16(reply.sd.NumberofBytes));
            // The drive answers big-endian; SWAPI16 turns the two swapped bytes back into the
            // signed -1234.
            Assert.Equal(-1234, msg.SWAPI16(reply.sd.DataInt16));
        }

        [Fact]
        public void A_float_written_to_the_drive_is_read_back()
        {
            Connect("0x00010005", 12);

            msg.WriteSdoFloat(0x280D, 0, 12.5f);
            Assert.Equal(0x80, Exchange().sd.ProtocolCtrl);

            msg.ReadSdoDWord(0x280D, 0);
            FRAMEUSB reply = Exchange();
            Assert.Equal(4, msg.SWAP16(reply.sd.NumberofBytes));
            Assert.Equal(12.5f, msg.SWAPFLOAT(reply.sd.DataFloat));
        }

        [Fact]
        public void On_axis_two_a_request_addresses_the_second_axis_and_a_fixed_request_does_not()
        {
            Connect("0x00010015", 13);   // two axes
            // Offset 1 on family 13 adds 0x800, so 0x2100 is sent as 0x2900.
            msg.SetIndexOffset(1);

            msg.WriteSdoWord(0x2100, 0, 321);
            Assert.Equal(0x2900, msg.SWAP16(Exchange().sd.Index));

            // Fixed requests skip the offset: 0x2900 is read as given and holds the 321 written
            // above.
            msg.FixedReadSdoWord(0x2900, 0);
            Assert.Equal(321, msg.SWAP16(Exchange().sd.DataWord));
            msg.FixedReadSdoWord(0x2100, 0);
            // Reading 0x2100 unshifted reaches axis 1, whose value is still 100.
            Assert.Equal(100, msg.SWAP16(Exchange().sd.DataWord));   // axis 1 keeps its default
        }

        [Fact]
        public void Which_indices_follow_the_axis_depends_on_the_drive_family()
        {
            msg.SetIndexOffset(1);

            // Family 12 shifts 0x2100 and 0x6064 by 0x800 but leaves 0x4009, 0x2605 and 0x1010 as
            // they are.
            ParserFile.DriveFamily = 12;
            Assert.Equal(0x2900, msg.CheckIndexOffset(0x2100));
            Assert.Equal(0x6864, msg.CheckIndexOffset(0x6064));
            Assert.Equal(0x4009, msg.CheckIndexOffset(0x4009));
            Assert.Equal(0x2605, msg.CheckIndexOffset(0x2605));
            Assert.Equal(0x1010, msg.CheckIndexOffset(0x1010));

            ParserFile.DriveFamily = 13;
            // Family 13 also shifts 0x4009 to 0x4809, while 0x2605 and 0x1010 still stay
            // unchanged.
            Assert.Equal(0x4809, msg.CheckIndexOffset(0x4009));
            Assert.Equal(0x2605, msg.CheckIndexOffset(0x2605));
            Assert.Equal(0x1010, msg.CheckIndexOffset(0x1010));
        }

        [Fact]
        public void A_drive_that_does_not_answer_in_time_leaves_the_link_closed()
        {
            // Port 0 lets the system pick a free port; the peer accepts the connection but never
            // answers.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                link = new EthernetTCP();
                link.SetIPEtherNetModule("127.0.0.1");
                link.SetPortEthernetModule(Convert.ToString(((IPEndPoint)silent.LocalEndpoint).Port));
                Assert.True(link.OpenConnection());
                using (TcpClient peer = silent.AcceptTcpClient())
                {
                    IHw hw = link;
                    msg.ReadSdoWord(0x2100, 0);
                    hw.AddQueueFrameToSend(msg.DeQueueData());
                    hw.ReadAndWriteToDevice();
                    // After one pass with no answer the link reports itself closed and its receive
                    // queue is empty.
                    Assert.False(hw.isOpenConnection());   // the watchdog of CommManager then disconnects
                    Assert.Equal(0, hw.nCountRcvQueue());
                }
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
