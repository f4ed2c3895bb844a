using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// Text objects (drive name, versions, the user's drive name 0x240D) through BaseProtocol's
    /// frame: what WriteSdoArrByte / FixedWriteSdoArrByte put in it is what GetNameFromSdo takes
    /// out of a reply of that layout, with the length the panels pass (the swapped NumberofBytes).
    /// </summary>
    public class SdoTextTests
    {
        // A written frame answered as a read: the drive sends the same layout with ProtocolCtrl 0.
        private static FRAMEUSB Reply(BaseProtocol msg)
        {
            FRAMEUSB frame = msg.DeQueueData();
            frame.sd.ProtocolCtrl = 0;
            return frame;
        }

        [Fact]
        public void A_user_drive_name_of_odd_length_written_by_the_header_is_read_back_whole()
        {
            BaseProtocol msg = new BaseProtocol();
            msg.WriteSdoArrByte(0x240D, 0, "Conveyor1".ToCharArray());

            FRAMEUSB frame = msg.DeQueueData();
            Assert.Equal(0x02, frame.CmdUsb);
            Assert.Equal(0x2B, frame.sd.FunCode);
            Assert.Equal(0x80, frame.sd.ProtocolCtrl);
            // Big-endian on the wire: 9 is sent as 00 09.
            Assert.Equal((ushort)0x0900, frame.sd.NumberofBytes);

            frame.sd.ProtocolCtrl = 0;
            Assert.Equal("Conveyor1", BaseProtocol.GetNameFromSdo(frame, msg.SWAP16(frame.sd.NumberofBytes)));
        }

        [Fact]
        public void A_name_shorter_than_the_length_the_drive_reports_ends_at_its_first_zero_byte()
        {
            BaseProtocol msg = new BaseProtocol();
            msg.FixedWriteSdoArrByte(0x1008, 0, "L7NHA004U".ToCharArray());

            // The drive answers with the whole 16-byte object, zero-filled after the name.
            FRAMEUSB frame = Reply(msg);
            frame.sd.NumberofBytes = msg.SWAP16(16);

            Assert.Equal("L7NHA004U", BaseProtocol.GetNameFromSdo(frame, msg.SWAP16(frame.sd.NumberofBytes)));
        }
    }
}
