using System;

namespace SelsaVan
{
    /// <summary>
    /// CRC-16 of the Modbus RTU frames (polynomial 0xA001 reflected, start value 0xFFFF). The
    /// result goes on the wire low byte first; VelleRia uses it for the system-servo USB frames
    /// and Modbusx for the RS-422 link. Run over a whole received frame including its two CRC
    /// bytes, the result is 0 when the frame is intact.
    /// </summary>
    public static class Crc16
    {
        public static ushort ComputeCrc(byte[] data)
        {
            ushort crc = 0xFFFF;

            for (int i = 0; i < data.Length; i++)
            {
                crc ^= data[i];
                for (int n = 0; n < 8; n++)
                {
                    if ((crc & 0x0001) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc = (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
