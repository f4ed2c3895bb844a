// Stand-in for the servo drive on the program's "TCP/IP" link (EthernetTCP), USB and EoE: a plain console program, not
// the drive's firmware. It listens on 127.0.0.1 at the port given on its command line, keeps an object
// store (index, subindex -> value) seeded from the object dictionary the program ships, and answers each
// 28-byte request with exactly one reply, in the frame layouts of Drive.cs and SelsaVan_WPF.cs (the
// payload after CmdUsb):
//   SDO read (FunCode 0x2B, ProtocolCtrl 0x00)  -> the stored value, big-endian, with its real length in
//                                                  NumberofBytes (strings: their ASCII length)
//   SDO write (ProtocolCtrl 0x80)               -> stores the value and echoes the request
//   an object the drive lacks                   -> the error reply: the request's header with FunCode 0xAB
//                                                  and NumberofBytes 0
//   trace (FunCode 100/103 continuous, 101/105/106 triggered, plus the per-axis offsets 16/32/48/100;
//   104 maps the four "object monitor" channels) -> samples of the objects the trace configured
//   anything else                               -> the request echoed
// The store holds exactly the objects the product's device lists (a multi-axis device lists its own axes'
// copies, 0x800 apart), so an object the product lacks answers the error reply. The values only change
// when written: nothing moves, so trace samples are the stored values.
//
// The same handler answers the USB link (-usb: the port speaks 65-byte HID reports instead, for the UsbHid
// stand-in: the request is the report from byte 1, the reply goes back from byte 1 after the request's
// byte 0) and the Ethernet (EoE) link (-udp ADDRESS: one 28-byte datagram in, one reply out, on
// ADDRESS:7000, the port EthernetUdp uses at both ends).
//
// Usage: mono DriveStandIn.exe PORT [PRODUCTCODE [DICTIONARY]] [-usb] [-udp ADDRESS]
//   PRODUCTCODE defaults to 0x00010005 (a TCP/IP family); DICTIONARY to ObjectDictionary_e.xml beside the exe.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace DriveStandIn
{
    /// <summary>
    /// One object (or one subindex of a structured object). Numbers are kept big-endian, as they travel;
    /// strings as their bytes.
    /// </summary>
    class DriveObject
    {
        public string Type;
        public int Size;            // bytes; for a string its largest length
        public bool IsString, IsSigned, IsReal;
        public byte[] Value;

        /// <summary>
        /// A write carries n big-endian bytes. A number is widened (sign-extended for signed types) or cut
        /// to the object's size; a string takes the bytes as they are.
        /// </summary>
        public void Store(byte[] data)
        {
            if (IsString)
            {
                int n = Math.Min(data.Length, Size);
                Value = new byte[n];
                Array.Copy(data, Value, n);
                return;
            }
            if (IsReal && data.Length == 4)
            {
                Value = (byte[])data.Clone();
                return;
            }
            long v = 0;
            foreach (byte b in data) v = (v << 8) | b;
            if (IsSigned && data.Length > 0 && data.Length < 8 && (data[0] & 0x80) != 0)
                v -= 1L << (8 * data.Length);
            Value = new byte[Size];
            for (int i = 0; i < Size; i++) Value[Size - 1 - i] = (byte)(v >> (8 * i));
        }

        public double AsNumber()
        {
            if (IsString || Value.Length == 0) return 0;
            if (IsReal)
            {
                byte[] le = (byte[])Value.Clone();
                Array.Reverse(le);
                return BitConverter.ToSingle(le, 0);
            }
            long v = 0;
            foreach (byte b in Value) v = (v << 8) | b;
            if (IsSigned && Value.Length < 8 && (Value[0] & 0x80) != 0) v -= 1L << (8 * Value.Length);
            return v;
        }
    }

    class Drive
    {
        public string Name = "";
        readonly Dictionary<int, DriveObject> store = new Dictionary<int, DriveObject>();

        // Trace state: the channels of the last configuration, the four monitored objects (FunCode 104)
        // and, for a triggered trace, the capture.
        byte[] contChannels = { 0xFF, 0xFF, 0xFF, 0xFF };
        byte[] trigChannels = { 0xFF, 0xFF, 0xFF, 0xFF };
        byte trigSource = 0xFF, trigEdge;
        float trigLevel;
        int trigCount = 256;
        float[][] capture;
        readonly ushort[] monIndex = new ushort[4];
        readonly byte[] monSub = new byte[4];

        static int Key(int index, int sub) { return (index << 8) | sub; }
        public int Count { get { return store.Count; } }

        static int SizeOf(string type)
        {
            switch (type)
            {
                case "BOOL": case "BYTE": case "USINT": case "SINT": return 1;
                case "UINT": case "INT": return 2;
                case "UDINT": case "DINT": case "REAL": return 4;
            }
            return 2;
        }

        /// <summary>
        /// Dictionary data is hex: numbers little-endian, strings as their bytes in order.
        /// </summary>
        static DriveObject Make(string type, string hex)
        {
            DriveObject o = new DriveObject { Type = type };
            byte[] raw = new byte[(hex ?? "").Length / 2];
            for (int i = 0; i < raw.Length; i++) raw[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            Match m = Regex.Match(type, @"^STRING\((\d+)\)$");
            if (m.Success)
            {
                o.IsString = true;
                o.Size = Math.Max(int.Parse(m.Groups[1].Value), raw.Length);
                o.Value = raw;
                return o;
            }
            o.Size = SizeOf(type);
            o.IsSigned = type == "SINT" || type == "INT" || type == "DINT";
            o.IsReal = type == "REAL";
            o.Value = new byte[o.Size];
            for (int i = 0; i < o.Size && i < raw.Length; i++) o.Value[o.Size - 1 - i] = raw[i];
            return o;
        }

        static string Text(XmlNode node, string path)
        {
            XmlNode n = node.SelectSingleNode(path);
            return n == null ? null : n.InnerText;
        }

        public bool Load(string file, string productCode)
        {
            uint wanted = uint.Parse(productCode.Replace("0x", "").Replace("#x", ""), NumberStyles.HexNumber);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            foreach (XmlNode device in doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device"))
            {
                XmlElement type = device["Type"];
                uint code = uint.Parse(type.GetAttribute("ProductCode").Substring(2), NumberStyles.HexNumber);
                if (code != wanted) continue;

                Name = type.InnerText;

                Dictionary<string, XmlNodeList> dataTypes = new Dictionary<string, XmlNodeList>();
                foreach (XmlNode dt in device.SelectNodes("Profile/Dictionary/DataTypes/DataType"))
                    dataTypes[dt["Name"].InnerText] = dt.SelectNodes("SubItem");

                foreach (XmlNode obj in device.SelectNodes("Profile/Dictionary/Objects/Object"))
                {
                    int index = int.Parse(obj["Index"].InnerText.Substring(2), NumberStyles.HexNumber);
                    string objType = obj["Type"].InnerText;
                    XmlNodeList subs;
                    if (dataTypes.TryGetValue(objType, out subs))
                    {
                        // Subitem defaults sit in the object's own Info/SubItem list, by position.
                        XmlNodeList defaults = obj.SelectNodes("Info/SubItem");
                        for (int j = 0; j < subs.Count; j++)
                        {
                            int sub = int.Parse(subs[j]["SubIdx"].InnerText);
                            string hex = j < defaults.Count ? Text(defaults[j], "Info/DefaultData") : null;
                            DriveObject o = Make(subs[j]["Type"].InnerText, hex);
                            if (hex == null && sub == 0) o.Store(new byte[] { (byte)(subs.Count - 1) });
                            store[Key(index, sub)] = o;
                        }
                    }
                    else
                    {
                        store[Key(index, 0)] = Make(objType, Text(obj, "Info/DefaultData"));
                    }
                }

                return true;
            }
            return false;
        }

        static ushort BE16(byte[] b, int at) { return (ushort)((b[at] << 8) | b[at + 1]); }
        static void PutBE16(byte[] b, int at, int v) { b[at] = (byte)(v >> 8); b[at + 1] = (byte)v; }
        static void PutBEFloat(byte[] b, int at, float v)
        {
            byte[] le = BitConverter.GetBytes(v);
            for (int i = 0; i < 4; i++) b[at + i] = le[3 - i];
        }
        static byte[] Head(byte[] req, int n)
        {
            byte[] r = new byte[n];
            Array.Copy(req, r, Math.Min(n, req.Length));
            return r;
        }

        /// <summary>
        /// One request (the 28 bytes after CmdUsb) in, one reply out.
        /// </summary>
        public byte[] Handle(byte[] req)
        {
            byte fc = req[0];
            if (fc == 0x2B) return Sdo(req);
            if (fc == 104) return Monitor(req);
            foreach (int offset in new[] { 0, 16, 32, 48, 100 })
            {
                int code = fc - offset;
                int axis = offset == 100 ? 1 : offset / 16;
                if (code == 100 || code == 103) return Continuous(req, axis);
                if (code == 101 || code == 105 || code == 106) return Triggered(req, axis);
            }
            return Head(req, req.Length);
        }

        byte[] Sdo(byte[] req)
        {
            int index = BE16(req, 5);
            int sub = req[7];
            int n = BE16(req, 10);
            DriveObject o;
            if (!store.TryGetValue(Key(index, sub), out o))
            {
                byte[] err = Head(req, 12);
                err[0] = 0xAB;
                PutBE16(err, 10, 0);
                return err;
            }
            if ((req[2] & 0x80) != 0)
            {
                int m = Math.Min(n, req.Length - 12);
                byte[] data = new byte[m];
                Array.Copy(req, 12, data, 0, m);
                o.Store(data);
                return Head(req, 12 + m);
            }
            byte[] reply = Head(req, 12 + o.Value.Length);
            reply[2] = 0x00;
            PutBE16(reply, 10, o.Value.Length);
            Array.Copy(o.Value, 0, reply, 12, o.Value.Length);
            return reply;
        }

        byte[] Monitor(byte[] req)
        {
            // MONITOROBJECTS: four indices as they lie in memory (little-endian), then four subindices.
            for (int i = 0; i < 4; i++)
            {
                monIndex[i] = (ushort)(req[2 + 2 * i] | (req[3 + 2 * i] << 8));
                monSub[i] = req[10 + i];
            }
            return Head(req, 14);
        }

        double Value(int index, int sub, int axis)
        {
            DriveObject o;
            if (index >= 0x2000 && store.TryGetValue(Key(index + axis * 0x800, sub), out o)) return o.AsNumber();
            return store.TryGetValue(Key(index, sub), out o) ? o.AsNumber() : 0;
        }

        /// <summary>
        /// The value of one trace signal: the four object monitors (250-253), the controlword and
        /// statusword bits (164-179, 180-195), and the signals that name a monitor object of the drive.
        /// Signals without an object here sample as 0.
        /// </summary>
        double Sample(byte signal, int axis)
        {
            if (signal >= 250 && signal <= 253)
            {
                int k = signal - 250;
                return monIndex[k] == 0 ? 0 : Value(monIndex[k], monSub[k], 0);   // the index as the program sent it
            }
            if (signal >= 164 && signal <= 179) return ((long)Value(0x6040, 0, axis) >> (signal - 164)) & 1;
            if (signal >= 180 && signal <= 195) return ((long)Value(0x6041, 0, axis) >> (signal - 180)) & 1;
            switch (signal)
            {
                case 0: return Value(0x2600, 0, axis);   // feedback speed
                case 1: return Value(0x2601, 0, axis);   // command speed
                case 3: return Value(0x6077, 0, axis);   // torque actual
                case 4: return Value(0x6074, 0, axis);   // torque demand
                case 5: return Value(0x2602, 0, axis);   // following error [pulse]
                case 6: return Value(0x2603, 0, axis);   // accumulated operation overload
                case 7: return Value(0x2605, 0, axis);   // DC-link voltage
                case 8: return Value(0x2606, 0, axis);   // accumulated regeneration overload
                case 9: return Value(0x2607, 0, axis);   // single-turn data
                case 10: return Value(0x2100, 0, axis);  // inertia ratio
                case 11: return Value(0x60F4, 0, axis);  // following error actual value
                case 12: return Value(0x260B, 0, axis);  // drive temperature 1
                case 13: return Value(0x260C, 0, axis);  // drive temperature 2
                case 14: return Value(0x260D, 0, axis);  // encoder temperature
                case 15: return Value(0x2612, 0, axis);  // hall signal
                case 19: return Value(0x6064, 0, axis);  // position actual value
                case 20: return Value(0x6062, 0, axis);  // position demand value
                case 27: return Value(0x2609, 0, axis);  // electrical angle
            }
            return 0;
        }

        /// <summary>
        /// TRACECONFIGURATION: Control 2 configures (echoed), 3 asks for data, 0 stops (echoed). A data
        /// reply is TRACECONFIGURATIONDATA: FunCode, 3, Status (1 = data), nLen (floats that follow), then
        /// as many whole sample rows (channel 1..4 in order, unused channels left out) as fit 15 floats,
        /// each float big-endian like SDO data.
        /// </summary>
        byte[] Continuous(byte[] req, int axis)
        {
            byte control = req[1];
            if (control == 2) Array.Copy(req, 4, contChannels, 0, 4);
            if (control != 3) return Head(req, 8);

            List<byte> used = new List<byte>();
            foreach (byte ch in contChannels) if (ch != 0xFF) used.Add(ch);
            int rows = used.Count == 0 ? 0 : 15 / used.Count;
            byte[] reply = new byte[64];
            reply[0] = req[0];
            reply[1] = 3;
            reply[2] = (byte)(rows > 0 ? 1 : 0);
            reply[3] = (byte)(rows * used.Count);
            int at = 4;
            for (int r = 0; r < rows; r++)
                foreach (byte ch in used) { PutBEFloat(reply, at, (float)Sample(ch, axis)); at += 4; }
            return reply;
        }

        /// <summary>
        /// TRACECONFIGURATIONTRIGGER: Control 2 configures (echoed, so the client starts); 1 starts and
        /// asks whether it triggered: the reply is FunCode, 1, Status (1 = triggered and captured); 3 asks
        /// for captured data (TRACETRIGGERDATAREQUEST: ChannelSelect 1..4, Address = first sample, big-endian)
        /// and gets TRACETRIGGERDATARESPONSE: FunCode, 3, Status, ChannelSelect, Address, Len, then Len
        /// (at most 14) big-endian floats; 0 stops (echoed). Trigger source 255 triggers at once; another
        /// signal triggers when its value is at or above the level (edge 0) or at or below it (other edges).
        /// </summary>
        byte[] Triggered(byte[] req, int axis)
        {
            byte control = req[1];
            switch (control)
            {
                case 2:
                    Array.Copy(req, 4, trigChannels, 0, 4);
                    trigSource = req[8];
                    trigEdge = req[9];
                    trigLevel = BitConverter.ToSingle(new[] { req[11], req[12], req[13], req[14] }, 0);
                    trigCount = Math.Max(1, Math.Min(2048, (int)BE16(req, 15)));
                    capture = null;
                    return Head(req, 17);
                case 1:
                    if (capture == null)
                    {
                        bool fired = trigSource == 0xFF;
                        if (!fired)
                        {
                            double v = Sample(trigSource, axis);
                            fired = trigEdge == 0 ? v >= trigLevel : v <= trigLevel;
                        }
                        if (fired)
                        {
                            capture = new float[4][];
                            for (int c = 0; c < 4; c++)
                            {
                                capture[c] = new float[trigCount];
                                if (trigChannels[c] == 0xFF) continue;
                                for (int k = 0; k < trigCount; k++) capture[c][k] = (float)Sample(trigChannels[c], axis);
                            }
                        }
                    }
                    byte[] status = new byte[7];
                    status[0] = req[0];
                    status[1] = 1;
                    status[2] = (byte)(capture != null ? 1 : 0);
                    return status;
                case 3:
                    int channel = req[2];
                    int address = BE16(req, 3);
                    int len = 0;
                    if (capture != null && channel >= 1 && channel <= 4 && address < trigCount)
                        len = Math.Min(14, trigCount - address);
                    byte[] data = new byte[7 + 4 * len];
                    data[0] = req[0];
                    data[1] = 3;
                    data[2] = (byte)(capture != null ? 1 : 0);
                    data[3] = (byte)channel;
                    PutBE16(data, 4, address);
                    data[6] = (byte)len;
                    for (int k = 0; k < len; k++) PutBEFloat(data, 7 + 4 * k, capture[channel - 1][address + k]);
                    return data;
                default:
                    capture = null;
                    return Head(req, 17);
            }
        }
    }

    class Program
    {
        const int RequestSize = 28;
        const int ReportSize = 65;

        static int Main(string[] args)
        {
            List<string> rest = new List<string>(args);
            bool usb = rest.Remove("-usb");
            int at = rest.IndexOf("-udp");
            string udp = at >= 0 && at + 1 < rest.Count ? rest[at + 1] : null;
            if (udp != null) rest.RemoveRange(at, 2);
            int port;
            if (rest.Count < 1 || !int.TryParse(rest[0], out port))
            {
                Console.Error.WriteLine("usage: DriveStandIn PORT [PRODUCTCODE [DICTIONARY]] [-usb] [-udp ADDRESS]");
                return 2;
            }
            string productCode = rest.Count > 1 ? rest[1] : "0x00010005";
            string file = rest.Count > 2 ? rest[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObjectDictionary_e.xml");

            Drive drive = new Drive();
            if (!drive.Load(file, productCode))
            {
                Console.Error.WriteLine("no device with product code {0} in {1}", productCode, file);
                return 1;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            if (udp != null)
            {
                UdpClient eoe = new UdpClient(new IPEndPoint(IPAddress.Parse(udp), 7000));
                new Thread(() => ServeUdp(eoe, drive)) { IsBackground = true }.Start();
            }
            Console.WriteLine("drive stand-in \"{0}\" ({1} objects) listening on 127.0.0.1:{2}{3}{4}", drive.Name, drive.Count, port,
                usb ? " (USB reports)" : "", udp != null ? ", UDP " + udp + ":7000" : "");
            Console.Out.Flush();

            // One client at a time, as the program opens one link; the store keeps its values across links.
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Serve(client.GetStream(), drive, usb);
                }
            }
        }

        static byte[] Answer(Drive drive, byte[] req)
        {
            lock (drive) return drive.Handle(req);
        }

        static void ServeUdp(UdpClient eoe, Drive drive)
        {
            IPEndPoint from = null;
            while (true)
            {
                try
                {
                    byte[] reply = Answer(drive, eoe.Receive(ref from));
                    eoe.Send(reply, reply.Length, from);
                }
                catch (SocketException)
                {
                    // Windows reports a reply to a socket already closed on the next receive.
                }
            }
        }

        static void Serve(NetworkStream stream, Drive drive, bool usb)
        {
            int size = usb ? ReportSize : RequestSize;
            byte[] frame = new byte[size];
            try
            {
                while (true)
                {
                    int got = 0;
                    while (got < size)
                    {
                        int n = stream.Read(frame, got, size - got);
                        if (n <= 0) return;
                        got += n;
                    }
                    byte[] req = frame;
                    if (usb)
                    {
                        req = new byte[ReportSize - 1];
                        Array.Copy(frame, 1, req, 0, req.Length);
                    }
                    byte[] reply = Answer(drive, req);
                    if (usb)
                    {
                        byte[] report = new byte[ReportSize];
                        report[0] = frame[0];
                        Array.Copy(reply, 0, report, 1, Math.Min(reply.Length, ReportSize - 1));
                        reply = report;
                    }
                    stream.Write(reply, 0, reply.Length);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
