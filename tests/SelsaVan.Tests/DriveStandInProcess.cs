using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The drive stand-in (stubs/drive, copied beside the tests) run as its own process on a free port of
    /// 127.0.0.1, emulating the device of the given product code; options are added to its command line
    /// (-usb, -udp ADDRESS). It is ready once it prints its "listening" line.
    /// </summary>
    public sealed class DriveStandInProcess : IDisposable
    {
        public readonly int Port;
        private readonly Process process;

        public DriveStandInProcess(string productCode, string options = "")
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriveStandIn.exe");
            bool onMono = Type.GetType("Mono.Runtime") != null;
            string args = Port + " " + productCode + " " + options;
            ProcessStartInfo start = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + args : args);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            process = Process.Start(start);

            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening on 127.0.0.1:" + Port))
                throw new InvalidOperationException("the drive stand-in did not start: " + line + process.StandardError.ReadToEnd());
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }
}
