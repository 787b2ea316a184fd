using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace win_iap_ymodem.Tests
{
    /// <summary>
    /// Runs stubs/device on one end of a fresh socat pseudo-terminal pair, as stubs/start.sh does,
    /// and keeps what it prints.
    /// </summary>
    public sealed class DeviceStandIn : IDisposable
    {
        readonly Process socat;
        readonly Process device;
        readonly List<string> lines = new List<string>();

        public string Dir { get; } = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public string ToolPort => Path.Combine(Dir, "tool");
        public string Flash => Path.Combine(Dir, "flash");

        public DeviceStandIn(params string[] options)
        {
            Directory.CreateDirectory(Dir);
            socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={Dir}/device pty,raw,echo=0,link={ToolPort}") { UseShellExecute = false });
            while (!File.Exists(Path.Combine(Dir, "device")) || !File.Exists(ToolPort)) Thread.Sleep(50);

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.exe");
            device = new Process
            {
                StartInfo = new ProcessStartInfo("mono", $"{exe} {Dir}/device {ToolPort} {Flash} {string.Join(" ", options)}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };
            device.OutputDataReceived += (s, e) => { lock (lines) lines.Add(e.Data); };
            device.Start();
            device.BeginOutputReadLine();
            if (!WaitFor("ready")) throw new TimeoutException("the device stand-in did not start");
        }

        public string Output
        {
            get { lock (lines) return string.Join("\n", lines); }
        }

        /// <summary>Writes bytes to the tool as if the device had sent them.</summary>
        public void Send(params byte[] bytes)
        {
            using (var port = new FileStream(Path.Combine(Dir, "device"), FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                port.Write(bytes, 0, bytes.Length);
            }
        }

        public bool WaitFor(string text, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!Output.Contains(text))
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            foreach (var process in new[] { device, socat })
            {
                if (!process.HasExited) process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(Dir, true);
        }
    }
}
