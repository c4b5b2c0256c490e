using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Device.Xsi.Tests
{
    /// <summary>Runs one of the stand-in servers under stubs/ from its build output, on a free loopback port.</summary>
    public sealed class StandInProcess : IDisposable
    {
        public static readonly string Root = FindRoot();
        readonly Process _process;
        readonly ConcurrentQueue<string> _output = new ConcurrentQueue<string>();

        /// <summary>Starts stubs/{name} with the arguments made for the port, and waits until it prints <paramref name="started"/>.</summary>
        public StandInProcess(string name, Func<int, string> arguments, string started)
        {
            Port = FreePort();

            var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            var dll = Path.Combine(Root, "stubs", name, "bin", configuration, "net10.0", name + ".dll");
            _process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments(Port)}")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            });
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) _output.Enqueue(e.Data); };
            _process.ErrorDataReceived += (s, e) => { };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            if (!Printed(started))
            {
                Dispose();
                throw new InvalidOperationException($"The stand-in {name} did not start");
            }
        }

        public int Port { get; }

        /// <summary>A loopback port that nothing listens on now.</summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Waits up to 30 s for the server to print a line containing <paramref name="text"/>.</summary>
        public bool Printed(string text) => SpinWait.SpinUntil(() => _output.Any(line => line.Contains(text)), TimeSpan.FromSeconds(30));

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        public void Dispose()
        {
            try
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
