using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Win32;
using Utility.ModifyRegistry;
using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The RS-422 link as CommManager drives it: a panel's request (built by BaseProtocol) is queued,
    /// ReadAndWriteToDevice sends it and takes the one reply, the reply comes out of the receive queue.
    /// The two ends are a pseudo-terminal pair made by socat; the program's end is set as the
    /// RS422Port setting (restored afterwards), the test plays the drive on the other end.
    /// </summary>
    public class ModbusxTests : IDisposable
    {
        // Mono 6.8 cannot open a pseudo-terminal as a serial port on Linux 5.13 and later: opening
        // sets DTR/RTS through MonoPosixHelper's set_signal, whose TIOCMGET now fails with ENOTTY
        // where Mono expects EINVAL for a pseudo-terminal (fixed after Mono 6.8). A
        // pseudo-terminal has no modem lines, so, as the fixed Mono does, set_signal is made to
        // succeed: this process maps it to libc's abs (a non-negative result is success).
        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        static ModbusxTests()
        {
            // The later entry is looked at first: MonoPosixHelper stays itself but for set_signal.
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libc.so.6", "abs");
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", null, "libMonoPosixHelper.so", null);
        }

        private const byte Node = 5;
        private readonly Process socat;
        private readonly string drivePort;
        private readonly string savedPort;

        public ModbusxTests()
        {
            socat = Process.Start(new ProcessStartInfo("socat", "-d -d pty,raw,echo=0 pty,raw,echo=0")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            });
            string[] ports = new string[2];
            for (int n = 0; n < 2;)
            {
                Match m = Regex.Match(socat.StandardError.ReadLine() ?? throw new Exception("socat ended"), @"PTY is (\S+)");
                if (m.Success)
                    ports[n++] = m.Groups[1].Value;
            }
            drivePort = ports[1];

            ModifyRegistry reg = Setup();
            savedPort = reg.Read("RS422Port");
            reg.Write("RS422Port", ports[0]);
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();

            ModifyRegistry reg = Setup();
            if (savedPort != null)
                reg.Write("RS422Port", savedPort);
            else
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(reg.SubKey, true))
                    key.DeleteValue("RS422Port", false);
        }

        private static ModifyRegistry Setup()
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey += "\\Setup";
            return reg;
        }

        private static Modbusx OpenLink()
        {
            Modbusx link = new Modbusx();
            link.SetNodeAddress(Node.ToString());
            Assert.True(link.OpenConnection());
            return link;
        }

        /// <summary>
        /// Reads one request of the given length on the drive's end and writes the answer made from it.
        /// </summary>
        private Task<byte[]> Drive(int nRequest, Func<byte[], byte[]> answer)
        {
            SerialPort port = new SerialPort(drivePort, 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 5000 };
            port.Open();
            return Task.Run(() =>
            {
                using (port)
                {
                    byte[] request = new byte[nRequest];
                    for (int n = 0; n < nRequest;)
                        n += port.Read(request, n, nRequest - n);
                    byte[] reply = answer(request);
                    port.Write(reply, 0, reply.Length);
                    return request;
                }
            });
        }

        private static byte[] WithCrc(params byte[] frame)
        {
            ushort crc = Crc16.ComputeCrc(frame);
            byte[] rtu = new byte[frame.Length + 2];
            frame.CopyTo(rtu, 0);
            rtu[frame.Length] = (byte)(crc & 0xFF);
            rtu[frame.Length + 1] = (byte)(crc >> 8);
            return rtu;
        }

        // SDO reply to a read of 0x2101:0, a word of 250 (0x00FA), addressed from the node.
        private static readonly byte[] Reply = WithCrc(Node, 0x2B, 0x0D, 0x00, 0x80, 0x00, 0x21, 0x01, 0x00, 0x00, 0x00, 0x00, 0x02, 0x00, 0xFA);

        private static FRAMEUSB PanelRequest()
        {
            BaseProtocol msg = new BaseProtocol();
            msg.ReadSdoWord(0x2101, 0);
            return msg.DeQueueData();
        }

        [Fact]
        public void A_panel_request_goes_to_the_node_with_its_crc_and_the_reply_comes_back_as_a_frame()
        {
            FRAMEUSB request = PanelRequest();
            Modbusx link = OpenLink();
            Task<byte[]> drive = Drive(31, rq => Reply);

            link.AddQueueFrameToSend(request);
            link.ReadAndWriteToDevice();
            byte[] sent = drive.Result;

            // Address, the 28 bytes the TCP link sends (FRAMEUSB[1..28]), CRC.
            byte[] frame = new FrameUsbQueue().getBytes(request);
            Assert.Equal(Node, sent[0]);
            Assert.Equal(new ArraySegment<byte>(frame, 1, 28), new ArraySegment<byte>(sent, 1, 28));
            Assert.Equal(0, Crc16.ComputeCrc(sent));

            Assert.Equal(1, link.nCountRcvQueue());
            FRAMEUSB reply = link.GetFrameFromQueueToRcv();
            FrameUsbQueue q = new FrameUsbQueue();
            Assert.Equal(0x2B, reply.tcData.FunCode);
            Assert.Equal(0x2101, q.SWAP16(reply.sd.Index));
            Assert.Equal(2, q.SWAP16(reply.sd.NumberofBytes));
            Assert.Equal(250, q.SWAP16(reply.sd.DataWord));
            Assert.True(link.isOpenConnection());
            link.CloseConnection();
        }

        [Fact]
        public void A_reply_with_a_wrong_crc_is_dropped_and_the_link_stays_open()
        {
            byte[] broken = (byte[])Reply.Clone();
            broken[broken.Length - 1] ^= 0xFF;
            Modbusx link = OpenLink();
            Task<byte[]> drive = Drive(31, rq => broken);

            link.AddQueueFrameToSend(PanelRequest());
            link.ReadAndWriteToDevice();
            drive.Wait();

            Assert.Equal(0, link.nCountRcvQueue());
            Assert.True(link.isOpenConnection());
            link.CloseConnection();
        }

        [Fact]
        public void When_nothing_answers_the_link_gives_up_after_the_time_out_and_reports_closed()
        {
            Modbusx link = OpenLink();
            link.AddQueueFrameToSend(PanelRequest());

            Stopwatch sw = Stopwatch.StartNew();
            link.ReadAndWriteToDevice();
            sw.Stop();

            Assert.False(link.isOpenConnection());
            Assert.Equal(0, link.nCountRcvQueue());
            Assert.InRange(sw.ElapsedMilliseconds, 1400, 5000);
            link.CloseConnection();
        }
    }
}
