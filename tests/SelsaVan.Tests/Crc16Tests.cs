using System;
using Xunit;

namespace SelsaVan.Tests
{
    public class Crc16Tests
    {
        [Fact]
        public void The_crc_of_a_modbus_request_is_the_one_its_frame_carries_and_the_whole_frame_checks_to_zero()
        {
            // Read holding registers 0..9 of slave 1; on the wire: 01 03 00 00 00 0A C5 CD.
            byte[] request = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A };

            // Low byte first, as VelleRia and Modbusx put it after the frame.
            Assert.Equal(new byte[] { 0xC5, 0xCD }, BitConverter.GetBytes(Crc16.ComputeCrc(request)));
            Assert.Equal(0, Crc16.ComputeCrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD }));
        }
    }
}
