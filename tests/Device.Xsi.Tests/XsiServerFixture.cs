using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace Device.Xsi.Tests
{
    /// <summary>
    /// Runs the stand-in XSI server (stubs/XsiServer) on a free loopback port with a copy of its
    /// data file, which <see cref="Edit"/> may change before the server starts.
    /// </summary>
    public class XsiServerFixture : IDisposable
    {
        static readonly string Root = FindRoot();
        readonly Process _server;

        public XsiServerFixture()
        {
            var data = XDocument.Load(Path.Combine(Root, "stubs", "XsiServer", "users.xml"));
            Edit(data);
            DataFile = Path.Combine(Path.GetTempPath(), "xsi-" + Guid.NewGuid().ToString("N") + ".xml");
            data.Save(DataFile);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var dll = Path.Combine(Root, "stubs", "XsiServer", "bin", Configuration, "net10.0", "XsiServer.dll");
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://localhost:{Port} --data \"{DataFile}\" {Arguments}")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            });
            var listening = new ManualResetEventSlim();
            _server.OutputDataReceived += (s, e) =>
            {
                if (e.Data?.Contains("Now listening") == true)
                {
                    listening.Set();
                }
            };
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();
            if (!listening.Wait(TimeSpan.FromSeconds(30)))
            {
                Dispose();
                throw new InvalidOperationException("The stand-in XSI server did not start");
            }
        }

        public int Port { get; }

        public string DataFile { get; }

        /// <summary>The server URL a host gives the plug-in.</summary>
        public string Url => $"http://localhost:{Port}/com.broadsoft.xsi-actions";

        static string Configuration => new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;

        /// <summary>More options for the server's command line.</summary>
        protected virtual string Arguments => string.Empty;

        /// <summary>Changes the data the server loads; the base class leaves it as shipped.</summary>
        protected virtual void Edit(XDocument data)
        {
        }

        protected static XElement User(XDocument data, string id) => data.Root.Elements("user").Single(u => (string)u.Attribute("id") == id);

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
                _server.Kill();
                _server.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            File.Delete(DataFile);
        }
    }
}
